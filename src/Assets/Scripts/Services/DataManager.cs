using UnityEngine;
using System.IO;

// The binary records (SettingRecord, UserRecord, CubeDataRecord): a file each in the save folder.
public class DataManager
{
	private static string RecordPath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".dat");
	}

	// A record never saved is an empty array: the callers test its Length.
	public static byte[] loadRecord(string name)
	{
		string path = RecordPath(name);
		if (!File.Exists(path))
		{
			return new byte[0];
		}
		return File.ReadAllBytes(path);
	}

	public static void saveRecord(string name, byte[] data)
	{
		File.WriteAllBytes(RecordPath(name), data);
	}
}
