using System.IO;

/// <summary>
/// Copies a folder's files into another folder, creating it and overwriting files of the same
/// name; with copySubDirs the subfolders are copied the same way. A missing source folder throws.
/// </summary>
public static class CopyDirectory
{
	public static void DirectoryCopy(string src, string dest, bool copySubDirs)
	{
		DirectoryInfo dir = new DirectoryInfo(src);
		if (!dir.Exists)
		{
			throw new DirectoryNotFoundException("Source folder does not exist: " + src);
		}
		Directory.CreateDirectory(dest);
		foreach (FileInfo file in dir.GetFiles())
		{
			file.CopyTo(Path.Combine(dest, file.Name), true);
		}
		if (copySubDirs)
		{
			foreach (DirectoryInfo sub_dir in dir.GetDirectories())
			{
				DirectoryCopy(sub_dir.FullName, Path.Combine(dest, sub_dir.Name), true);
			}
		}
	}
}
