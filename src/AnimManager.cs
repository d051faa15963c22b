using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Loads frame animations for AnimSprite. An animation is the Resources folder
/// "Animations/&lt;anim_name&gt;" of textures named "&lt;label&gt;_&lt;nnnn&gt;"; the label is the name up to its
/// last '_', and a label's frames play in name order.
/// </summary>
public class AnimManager : MonoBehaviour
{
	private const string ANIMATIONS_FOLDER = "Animations";

	/// <summary>
	/// Labels of the animated sprites created so far (SpriteManager adds them).
	/// </summary>
	public List<string> _anim_label_list = new List<string>();

	/// <summary>
	/// Level editor palette: animation name to its first frame, one entry per folder under
	/// Resources/Animations on disk.
	/// </summary>
	public Dictionary<string, Texture2D> anim_sprite_list = new Dictionary<string, Texture2D>();

	void Awake()
	{
		// The editor lists the folders as PlaceObjects lists its sprite sheets; a build without the
		// Resources folder on disk gets an empty palette.
		string folder = Application.dataPath + "/Resources/" + ANIMATIONS_FOLDER;
		if (!Directory.Exists(folder))
		{
			return;
		}
		string[] anim_folders = Directory.GetDirectories(folder);
		System.Array.Sort(anim_folders, System.StringComparer.Ordinal);
		foreach (string anim_folder in anim_folders)
		{
			string[] frame_files = Directory.GetFiles(anim_folder, "*.png");
			if (frame_files.Length <= 0)
			{
				continue;
			}
			System.Array.Sort(frame_files, System.StringComparer.Ordinal);
			string anim_name = Path.GetFileName(anim_folder);
			Texture2D first_frame = (Texture2D)Resources.Load(ANIMATIONS_FOLDER + "/" + anim_name + "/" + Path.GetFileNameWithoutExtension(frame_files[0]), typeof(Texture2D));
			if (first_frame != null)
			{
				anim_sprite_list[anim_name] = first_frame;
			}
		}
	}

	/// <summary>
	/// Every frame of the animation, by label. An unknown animation gives an empty dictionary.
	/// </summary>
	public Dictionary<string, List<Texture2D>> loadAllLabelsAndFramesInAnimation(string anim_name)
	{
		Dictionary<string, List<Texture2D>> anim_info = new Dictionary<string, List<Texture2D>>();
		foreach (Texture2D frame in loadFrames(anim_name))
		{
			int label_end = frame.name.LastIndexOf('_');
			string label = (label_end > 0) ? frame.name.Substring(0, label_end) : frame.name;
			if (!anim_info.ContainsKey(label))
			{
				anim_info.Add(label, new List<Texture2D>());
			}
			anim_info[label].Add(frame);
		}
		return anim_info;
	}

	/// <summary>
	/// Gives the AnimSprite on go all its labels and frames (setAnimInfo also plays a label that was
	/// asked for before the frames were there).
	/// </summary>
	public IEnumerator loadAllLabelsAndFramesInAnimation(string anim_name, GameObject go)
	{
		Dictionary<string, List<Texture2D>> anim_info = loadAllLabelsAndFramesInAnimation(anim_name);
		if (go != null && go.GetComponent<AnimSprite>() != null)
		{
			go.GetComponent<AnimSprite>().setAnimInfo(anim_info);
		}
		yield break;
	}

	/// <summary>
	/// Shows the animation's first frame on go's sprite until a label plays.
	/// </summary>
	public IEnumerator loadFirstFrameOfAnimation(string anim_name, GameObject go)
	{
		List<Texture2D> frames = loadFrames(anim_name);
		if (frames.Count > 0 && go != null && go.GetComponent<Sprite>() != null)
		{
			go.GetComponent<Sprite>().setTexture(frames[0]);
		}
		yield break;
	}

	/// <summary>
	/// The animation's textures in name order. Scene files name an animation like a sprite,
	/// with its file extension, which the folder name has not.
	/// </summary>
	private List<Texture2D> loadFrames(string anim_name)
	{
		anim_name = Path.GetFileNameWithoutExtension(anim_name);
		List<Texture2D> frames = new List<Texture2D>();
		foreach (Object obj in Resources.LoadAll(ANIMATIONS_FOLDER + "/" + anim_name, typeof(Texture2D)))
		{
			Texture2D frame = obj as Texture2D;
			if (frame != null)
			{
				frames.Add(frame);
			}
		}
		frames.Sort(delegate(Texture2D a, Texture2D b) { return string.CompareOrdinal(a.name, b.name); });
		return frames;
	}
}
