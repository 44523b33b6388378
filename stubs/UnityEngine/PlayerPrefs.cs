// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): integer settings kept in a file in
// Application.persistentDataPath, written at every change.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		private static string loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		/// <summary>
		/// Reads the file again whenever persistentDataPath has changed; one "key\tvalue" a line.
		/// </summary>
		private static Dictionary<string, int> Values
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values.Clear();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.LastIndexOf('\t');
							if (tab > 0 && int.TryParse(line.Substring(tab + 1), out int value))
							{
								values[line.Substring(0, tab)] = value;
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
