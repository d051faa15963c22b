using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty world and a fresh persistent data folder.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string Persistent;

		protected static string RepoRoot
		{
			get {
				string dir = AppContext.BaseDirectory;
				while (dir != null && !File.Exists (Path.Combine (dir, "Game.sln"))) dir = Path.GetDirectoryName (dir);
				return dir;
			}
		}

		protected GameTest ()
		{
			Persistent = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (Persistent);
			Environment.SetEnvironmentVariable ("UNITY_PERSISTENT_DATA", Persistent);
			Application.dataPath = Path.Combine (RepoRoot, "src", "Assets");
			Host.Reset ();
		}

		/// <summary>Copies a scene from StreamingAssets into the XML folder that FileIO names.</summary>
		protected void CopyScene (string scene)
		{
			string dest = FileIO.getXMLFilesFolderPath () + "/XML Files";
			Directory.CreateDirectory (dest);
			File.Copy (Application.streamingAssetsPath + "/Original XML Files/" + scene + ".xml", dest + "/" + scene + ".xml", true);
		}

		public void Dispose ()
		{
			Host.Reset ();
			try { Directory.Delete (Persistent, true); } catch (IOException) { }
		}
	}
}
