using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// Holds one preferences document per PrefType, and the installed font family names, sorted
    /// with the default comparer so that Preferences.Font can BinarySearch them.
    /// </summary>
    public class PreferencesManager
    {
        private readonly Dictionary<PrefType, Preferences> _preferences = new Dictionary<PrefType, Preferences>();

        public List<string> Fonts { get; } = new List<string>();

        public PreferencesManager()
        {
            foreach (PrefType type in Enum.GetValues(typeof(PrefType)))
                _preferences[type] = new Preferences(this, type.ToString());

            using (var installed = new InstalledFontCollection())
                foreach (FontFamily family in installed.Families)
                    Fonts.Add(family.Name);
            Fonts.Sort();
        }

        public Preferences this[PrefType type] => _preferences[type];
    }
}
