/*
 * Holds the options in memory and moves them to and from the registry section
 * ProjectCenter\Options through RegistryTools. The properties start at their defaults. LoadOptions
 * replaces them, using the same defaults for values that are missing, and SaveOptions writes all
 * of them back.
 */
using System;
using LANTALOR.Net.Utilities;

namespace DALSALIA
{
    /// <summary>
    /// The Project Center options (Tools > Options), kept in the registry store the Project Center
    /// gives it, in the section NewProjectDialog reads the projects directory from.
    /// </summary>
    public class ProjectCenterOptions
    {
        /// <summary>
        /// Load and save share this one section, so every value read here is the value saved here.
        /// </summary>
        private const string Section = @"ProjectCenter\Options";

        private readonly RegistryTools _registryTools;

        public string DefaultProjectDirectory { get; set; } = "";
        public bool AutoBackupEnabled { get; set; }
        public int BackupNumberSaves { get; set; } = 5;
        public int BackupMaxBackups { get; set; } = 20;
        public bool MessageTabsAtTop { get; set; }

        public ProjectCenterOptions(RegistryTools registryTools)
        {
            _registryTools = registryTools;
        }

        public void LoadOptions()
        {
            DefaultProjectDirectory = Convert.ToString(_registryTools.GetSetting(Section, "ProjectsDirectory", ""));
            // Booleans are stored as integers: any nonzero value reads as true, and SaveOptions
            // writes 1 or 0.
            AutoBackupEnabled = Convert.ToInt32(_registryTools.GetSetting(Section, "AutoBackupEnabled", 0)) != 0;
            // The backup counts fall back to 5 and 20, the same values the property initializers
            // use.
            BackupNumberSaves = Convert.ToInt32(_registryTools.GetSetting(Section, "BackupNumberSaves", 5));
            BackupMaxBackups = Convert.ToInt32(_registryTools.GetSetting(Section, "BackupMaxBackups", 20));
            MessageTabsAtTop = Convert.ToInt32(_registryTools.GetSetting(Section, "MessageTabsAtTop", 0)) != 0;
        }

        public void SaveOptions()
        {
            // A null directory is saved as an empty string.
            _registryTools.SaveSetting(Section, "ProjectsDirectory", DefaultProjectDirectory ?? "");
            _registryTools.SaveSetting(Section, "AutoBackupEnabled", AutoBackupEnabled ? 1 : 0);
            _registryTools.SaveSetting(Section, "BackupNumberSaves", BackupNumberSaves);
            _registryTools.SaveSetting(Section, "BackupMaxBackups", BackupMaxBackups);
            _registryTools.SaveSetting(Section, "MessageTabsAtTop", MessageTabsAtTop ? 1 : 0);
        }
    }
}
