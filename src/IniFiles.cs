using System;
using System.Collections.Generic;
using System.IO;

namespace WindowsFormsApplication1
{
	/// <summary>
	/// Plain INI text file ([section], key=value) read and written in managed code.
	/// </summary>
	public class IniFiles
	{
		private string path;

		public IniFiles(string path)
		{
			this.path = path;
		}

		public bool ExistINIFile()
		{
			return File.Exists(path);
		}

		/// <summary>
		/// An absent file, section or key reads as an empty string.
		/// </summary>
		public string IniReadValue(string section, string key)
		{
			if (!ExistINIFile()) return "";
			string current = null;
			foreach (var raw in File.ReadAllLines(path))
			{
				var line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]")) current = line.Substring(1, line.Length - 2).Trim();
				else if (current == section && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim() == key)
					return line.Substring(line.IndexOf('=') + 1).Trim();
			}
			return "";
		}

		/// <summary>
		/// Replaces the key in its section, or adds it (and the section), keeping every other line.
		/// </summary>
		public void IniWriteValue(string section, string key, string value)
		{
			var lines = new List<string>(ExistINIFile() ? File.ReadAllLines(path) : new string[0]);
			string current = null;
			int sectionEnd = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				var line = lines[i].Trim();
				if (line.StartsWith("[") && line.EndsWith("]")) current = line.Substring(1, line.Length - 2).Trim();
				else if (current == section && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim() == key)
				{
					lines[i] = key + "=" + value;
					File.WriteAllLines(path, lines);
					return;
				}
				if (current == section && line.Length > 0) sectionEnd = i + 1;
			}
			if (sectionEnd < 0)
			{
				lines.Add("[" + section + "]");
				sectionEnd = lines.Count;
			}
			lines.Insert(sectionEnd, key + "=" + value);
			File.WriteAllLines(path, lines);
		}
	}
}
