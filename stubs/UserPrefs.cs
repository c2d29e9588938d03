// Stand-in for the maker's SilentImageUtilities library, which can't be had here: only the members
// that WizardControl calls. Preferences are kept as key=value lines in a plain file in the user's
// application-data folder, so a value set in one run is read in the next.
using System;
using System.Collections.Generic;
using System.IO;

namespace SilentImageUtilities
{
	public class UserPrefs
	{
		private static UserPrefs instance;
		private readonly string path = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SilentImageUtilities", "UserPrefs.txt");
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		private UserPrefs()
		{
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		public static UserPrefs GetInstance()
		{
			if (instance == null)
				instance = new UserPrefs();
			return instance;
		}

		public string Get(string key, string defaultValue)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public void Set(string key, string value)
		{
			values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
