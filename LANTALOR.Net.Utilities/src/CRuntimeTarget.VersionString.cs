using System;
using System.IO;

namespace LANTALOR.Net.Utilities
{
	public partial class CRuntimeTarget
	{
		/// <summary>
		/// Reads the szINIVersionEntry value of the [szINISection] section from the project's INI
		/// file. Returns the length of the value read, or 0 when the file, the section or the entry
		/// is missing (szVersionString is then empty).
		/// </summary>
		static int GetVersionString(out string szVersionString, string csIniPath)
		{
			szVersionString = string.Empty;
			if (!File.Exists(csIniPath))
				return 0;
			bool inSection = false;
			foreach (string rawLine in File.ReadAllLines(csIniPath))
			{
				string line = rawLine.Trim();
				if (line.StartsWith("["))
				{
					inSection = string.Equals(line.Trim('[', ']').Trim(), szINISection, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int equals = line.IndexOf('=');
				if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), szINIVersionEntry, StringComparison.OrdinalIgnoreCase))
				{
					szVersionString = line.Substring(equals + 1).Trim();
					return szVersionString.Length;
				}
			}
			return 0;
		}
	}
}
