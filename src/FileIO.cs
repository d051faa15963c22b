using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Where the game keeps its writable files, and the copy of starting files out of the streaming
/// assets. Callers append "/XML Files", "/Game Data" or "/Profiles" to the folder paths.
/// </summary>
public class FileIO : MonoBehaviour
{
	public static string getXMLFilesFolderPath()
	{
		return Application.persistentDataPath;
	}

	public static string getGameDataFolderPath()
	{
		return Application.persistentDataPath;
	}

	public static string getProfilesFolderPath()
	{
		return Application.persistentDataPath;
	}

	/// <summary>
	/// Copies the named files from a streaming-assets folder into dest, creating dest. Streaming
	/// assets cannot be listed on Android and are read through WWW, hence the file list. With
	/// overwrite false a file already in dest is kept. A file that cannot be read is logged and
	/// skipped.
	/// </summary>
	public IEnumerator copyFolderFromStreamingToPersistanceAndroid(string src, string dest, string[] files, bool overwrite)
	{
		Directory.CreateDirectory(dest);
		foreach (string file_name in files)
		{
			string dest_file = Path.Combine(dest, file_name);
			if (!overwrite && File.Exists(dest_file))
			{
				continue;
			}
			// On Android the streaming-assets path is already a jar:file:// URL.
			string url = src.Contains("://") ? src + "/" + file_name : "file://" + src + "/" + file_name;
			WWW www = new WWW(url);
			yield return www;
			if (www.error != null)
			{
				Debug.Log("copy from streaming assets failed: " + url + " " + www.error);
				continue;
			}
			File.WriteAllBytes(dest_file, www.bytes);
		}
	}
}
