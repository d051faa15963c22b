// Stand-in for the Unity 4 engine: assets (textures, text, audio clips) read from the Assets folder:
// Resources.Load finds src/Assets/Resources/<path>.*, WWW reads file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] _bytes;
		public string text { get { return System.Text.Encoding.UTF8.GetString (_bytes).TrimStart ('\uFEFF'); } }
	}

	public class Texture : Object
	{
		internal int _width, _height;
		public virtual int width { get { return _width; } }
		public virtual int height { get { return _height; } }
	}

	public class Texture2D : Texture
	{
		Color[] _pixels;

		public Texture2D (int width, int height)
		{
			_width = width;
			_height = height;
			_pixels = new Color[width * height];
		}

		internal Texture2D Copy ()
		{
			Texture2D t = new Texture2D (_width, _height);
			t.name = name;
			Array.Copy (_pixels, t._pixels, _pixels.Length);
			return t;
		}

		/// <summary>Decodes PNG or JPG bytes; rows are stored bottom first, as Unity does.</summary>
		public bool LoadImage (byte[] data)
		{
			ImageResult img;
			try {
				img = ImageResult.FromMemory (data, ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			_width = img.Width;
			_height = img.Height;
			_pixels = new Color[_width * _height];
			for (int y = 0; y < _height; y++)
				for (int x = 0; x < _width; x++) {
					int i = ((_height - 1 - y) * _width + x) * 4;
					_pixels[y * _width + x] = new Color (img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
				}
			return true;
		}

		public Color GetPixel (int x, int y)
		{
			// Unity clamps or repeats out-of-range coordinates by the texture's wrap mode, which
			// repeats by default; this stub always clamps.
			x = Mathf.Clamp (x, 0, _width - 1);
			y = Mathf.Clamp (y, 0, _height - 1);
			return _pixels[y * _width + x];
		}

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel (x + i, y + j);
			return block;
		}

		public void SetPixel (int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < _width && y < _height) _pixels[y * _width + x] = color;
		}

		public void SetPixels (Color[] colors) { SetPixels (0, 0, _width, _height, colors); }

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel (x + i, y + j, colors[j * blockWidth + i]);
		}

		public void Apply (bool updateMipmaps) { }
	}

	public class RenderTexture : Texture { }

	public static class Resources
	{
		static string Root { get { return Path.Combine (Application.dataPath, "Resources"); } }

		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object> ();

		static Object LoadFile (string file)
		{
			Object o;
			if (_cache.TryGetValue (file, out o) && !o._destroyed) return o;
			string ext = Path.GetExtension (file).ToLowerInvariant ();
			string name = Path.GetFileNameWithoutExtension (file);
			if (ext == ".png" || ext == ".jpg") {
				Texture2D t = new Texture2D (1, 1);
				t.LoadImage (File.ReadAllBytes (file));
				o = t;
			} else if (ext == ".wav") {
				o = AudioClip.FromWav (File.ReadAllBytes (file));
			} else if (ext == ".xml" || ext == ".txt" || ext == ".json" || ext == ".bytes") {
				o = new TextAsset { _bytes = File.ReadAllBytes (file) };
			} else return null;
			o.name = name;
			_cache[file] = o;
			return o;
		}

		static bool Fits (Object o, Type type) { return o != null && (type == null || type.IsInstanceOfType (o)); }

		public static Object Load (string path) { return Load (path, null); }

		public static Object Load (string path, Type systemTypeInstance)
		{
			string dir = Path.Combine (Root, Path.GetDirectoryName (path) ?? "");
			string name = Path.GetFileName (path);
			if (!Directory.Exists (dir)) return null;
			foreach (string file in Directory.GetFiles (dir).OrderBy (f => f, StringComparer.Ordinal)) {
				if (Path.GetFileNameWithoutExtension (file) != name) continue;
				Object o = LoadFile (file);
				if (Fits (o, systemTypeInstance)) return o;
			}
			return null;
		}

		/// <summary>Every asset in the folder and its subfolders, in name order.</summary>
		public static Object[] LoadAll (string path, Type systemTypeInstance)
		{
			string dir = Path.Combine (Root, path);
			if (!Directory.Exists (dir)) return new Object[0];
			return Directory.GetFiles (dir, "*", SearchOption.AllDirectories)
				.OrderBy (f => f, StringComparer.Ordinal)
				.Select (LoadFile).Where (o => Fits (o, systemTypeInstance)).ToArray ();
		}

		/// <summary>
		/// Frees nothing, while Unity unloads unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () { return new AsyncOperation { isDone = true }; }
	}

	/// <summary>Reads file:// URLs at once; other schemes answer with an error (there is no network).</summary>
	public class WWW
	{
		byte[] _data;
		public string error;
		public bool isDone { get { return true; } }

		public WWW (string url)
		{
			string path = url.StartsWith ("file://") ? url.Substring (7) : null;
			if (path == null) error = "No network: " + url;
			else if (!File.Exists (path)) error = "Couldn't open file " + path;
			else _data = File.ReadAllBytes (path);
		}

		public byte[] bytes { get { return _data; } }
		public string data { get { return text; } }
		public string text { get { return _data == null ? "" : System.Text.Encoding.UTF8.GetString (_data).TrimStart ('\uFEFF'); } }

		public Texture2D texture
		{
			get {
				Texture2D t = new Texture2D (8, 8);
				if (_data != null) t.LoadImage (_data);
				return t;
			}
		}
	}
}
