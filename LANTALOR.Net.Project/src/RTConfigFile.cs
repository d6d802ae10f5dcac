/*
 * Holds a runtime configuration's project name and maximum scan interval, and loads or saves them
 * as a key=value .cfg file in the project's runtime subdirectory. The setters raise HasChanges
 * only when a value really differs, and WriteRTConfigFile clears it. ReadRTConfigFile assigns the
 * fields directly, so loading never marks changes.
 */
using System;
using System.IO;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.Project
{
	class RTConfigFile
	{
		private string _configName;
		private int _scanInterval;
		public string ConfigName
		{
			get => _configName;
			set
			{
				if (_configName == value)
					return;
				_configName = value;
				HasChanges = true;
			}
		}
		public int ScanInterval
		{
			get => _scanInterval;
			set
			{
				if (_scanInterval == value)
					return;
				_scanInterval = value;
				HasChanges = true;
			}
		}
		public bool HasChanges { get; private set; }

		private readonly String _rtConfigFilePath;

		public RTConfigFile(String projPath)
		{
			// PLC RT Configuration file path
			String fileName = Path.GetFileNameWithoutExtension(projPath);
			String subDir = Path.GetDirectoryName(projPath);
			// For a project at D:\Proj\Plant.prj this gives D:\Proj\<runtime directory>\Plant.cfg,
			// with the runtime directory name taken from Project_Resources.
			_rtConfigFilePath = subDir + @"\" + Project_Resources.Directory_Runtime + @"\" + fileName + ".cfg";
		}
		public RTConfigFile(String projPath, int scanInterval)
		{
			// PLC RT Configuration file path
			String fileName = Path.GetFileNameWithoutExtension(projPath);
			String subDir = Path.GetDirectoryName(projPath);
			_rtConfigFilePath = subDir + @"\" + Project_Resources.Directory_Runtime + @"\" + fileName + ".cfg";
			// Assigned to the field, not the property, so a new instance starts with HasChanges
			// false.
			_scanInterval = scanInterval;
		}
		public void ReadRTConfigFile()
		{
			if (File.Exists(_rtConfigFilePath) == false)
			{
				_configName = "";
				// A missing file leaves the defaults of an empty name and a scan interval of 50.
				_scanInterval = 50;
				return;
			}
			// Cfg exists, read it
			using (StreamReader sr = new StreamReader(_rtConfigFilePath))
			{
				String line;
				// Read file  
				while ((line = sr.ReadLine()) != null)
				{
					string[] pair = line.Split('=');
					pair[0] = pair[0].Trim();
					// Lines with other keys, including the [Configuration] header, match no case
					// and are skipped.
					switch (pair[0])
					{
						case "ProjectName":
							_configName = pair[1].Trim();
							break;
						case "MaxScan":
							// A value such as "abc" fails to parse and falls back to 50.
							_scanInterval = int.TryParse(pair[1], out int scanInterval) ? scanInterval : 50;
							break;
					}
				}
			}
		}
		public void WriteRTConfigFile()
		{
			// Create the file.
			using (StreamWriter sw = new StreamWriter(_rtConfigFilePath))
			{
				sw.WriteLine("[Configuration]");
				sw.WriteLine($"ProjectName={_configName}");
				sw.WriteLine($"MaxScan={_scanInterval}");
				HasChanges = false;
			}
		}
	}
}
