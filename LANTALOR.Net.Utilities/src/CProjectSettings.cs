/*
 * Wraps a 64-bit set of eProjFlags project options that can be built from a raw number, a hex
 * string or flags, and raises ChangedEvent when they are altered. Callers read and write single
 * options through HasFlag, SetFlag, ClearFlag, WriteFlag or the bool properties, whose setters
 * route through WriteFlag. RawValue and HexValue expose the same bits for storage, and Dump
 * renders the set flags as readable text. LantalorExtensions adds value-returning flag helpers for
 * bare eProjFlags and character tests, and SelectorListItem pairs a text with an enabled state and
 * a description.
 */
using System;
using System.Text;

namespace LANTALOR.Net.Utilities
{
    public class CProjectSettings
    {
        public delegate void Changed(eProjFlags flags);
        /// <summary>
        /// Subscribers receive the new flag value after changes made through Update, SetFlag,
        /// ClearFlag, ClearAll or WriteFlag; the constructors do not raise it.
        /// </summary>
        public event Changed ChangedEvent;

        private eProjFlags _flags;
        public ulong RawValue { get { return (ulong)_flags; }}
        /// <summary>
        /// Always sixteen lowercase hex digits with leading zeros, e.g. a value of 0x1A gives
        /// 000000000000001a.
        /// </summary>
        public string HexValue { get { return string.Format("{0:x16}", (ulong)_flags); } }
        private readonly string[] _flagText = new string[]
        {
            "InduSoft",
            "ScreenViewG",
            "DataLog",
            "Retentive",
            "Simulation",
            "Registers",
            "Counters",
            "8.x"
        };
        public CProjectSettings(ulong rawValue)
        {
            _flags = (eProjFlags)rawValue;
        }

        public CProjectSettings(string hexValue)
        {
            ulong value;
            // AllowHexSpecifier accepts bare hex digits only, so a leading 0x fails; on any
            // failure TryParse sets value to 0 and the settings start with no flags.
            ulong.TryParse(hexValue, System.Globalization.NumberStyles.AllowHexSpecifier, null, out value);
            _flags = (eProjFlags)value;
        }

        public CProjectSettings(eProjFlags flags)
        {
            _flags = flags;
        }

        /// <summary>
        /// Use this to set the target flags to equal  rhs' flags
        /// </summary>
        public void Update(CProjectSettings settings)
        {
            // The event fires only when the bits actually differ, so copying from an identical
            // settings object is silent.
            if (RawValue == settings.RawValue)
                return;
            else
                _flags = (eProjFlags)settings.RawValue;

            ChangedEvent?.Invoke(_flags);
        }

        public bool HasFlag(eProjFlags setting)
        {
            // True when any bit of setting is set, so a multi-bit mask passes on a partial match
            // and eProjFlags.None gives false; the bool properties below use Enum.HasFlag instead,
            // which needs every bit of the mask.
            return (_flags & setting) != 0;
        }

        public void SetFlag(eProjFlags setting)
        {
            _flags |= setting;
            ChangedEvent?.Invoke(_flags);
        }

        public void ClearFlag(eProjFlags setting)
        {
            _flags &= ~(setting);
            ChangedEvent?.Invoke(_flags);
        }

        public void ClearAll()
        {
            _flags = eProjFlags.None;
            ChangedEvent?.Invoke(_flags);
        }

        /// <summary>
        /// Turns setting on for true and off for false; the bool properties below use this as their
        /// setter.
        /// </summary>
        public void WriteFlag(eProjFlags setting, bool value)
        {
            if (value)
                SetFlag(setting);
            else
                ClearFlag(setting);

            ChangedEvent?.Invoke(_flags);
        }

        public bool OPC_UA                  { get { return _flags.HasFlag(eProjFlags.OPC_UA                 ); } set { WriteFlag(eProjFlags.OPC_UA, value); } }
        public bool ScreenView              { get { return _flags.HasFlag(eProjFlags.ScreenView             ); } set { WriteFlag(eProjFlags.ScreenView, value); } }
        public bool AvevaEdge20             { get { return _flags.HasFlag(eProjFlags.AvevaEdge20            ); } set { WriteFlag(eProjFlags.AvevaEdge20, value); } }
        public bool AvevaEdge23             { get { return _flags.HasFlag(eProjFlags.AvevaEdge23            ); } set { WriteFlag(eProjFlags.AvevaEdge23, value); } }
        public bool DataLog                 { get { return _flags.HasFlag(eProjFlags.DataLogging            ); } set { WriteFlag(eProjFlags.DataLogging, value); } }
        public bool SqlProcess              { get { return _flags.HasFlag(eProjFlags.SqlProcess             ); } set { WriteFlag(eProjFlags.SqlProcess, value); } }
        public bool Retentive               { get { return _flags.HasFlag(eProjFlags.Retentive              ); } set { WriteFlag(eProjFlags.Retentive, value); } }
        public bool Simulation              { get { return _flags.HasFlag(eProjFlags.Simulation             ); } set { WriteFlag(eProjFlags.Simulation, value); } }
        public bool CountersEnabled         { get { return _flags.HasFlag(eProjFlags.EnableCounters         ); } set { WriteFlag(eProjFlags.EnableCounters, value); } }
        public bool RegistersEnabled        { get { return _flags.HasFlag(eProjFlags.EnableRegisters        ); } set { WriteFlag(eProjFlags.EnableRegisters, value); } }

        public override string ToString() 
        { 
            // Gives the same sixteen-digit hex text as HexValue, so it can be parsed back by the
            // string constructor.
            return $"{RawValue:x16}";
        }

        /// <summary>
        /// Lists set flags by name in four groups: run modes, features, build state and mapping
        /// options. Each name gets a trailing comma, and after each group the final character is
        /// turned into a newline; e.g. with only Simulation and DataLogging set the result is
        /// Simulation\nDataLogging\n. An empty group rewrites the previous newline to itself, and
        /// no flags give an empty string.
        /// </summary>
        public string Dump()
        {
            StringBuilder sb = new StringBuilder();

            if (_flags.HasFlag(eProjFlags.Simulation             )) sb.Append("Simulation,");
            if (_flags.HasFlag(eProjFlags.EnableRegisters        )) sb.Append("EnableRegisters,");
            if (_flags.HasFlag(eProjFlags.EnableCounters         )) sb.Append("EnableCounters,");
            if (_flags.HasFlag(eProjFlags.LantaLor81Compatible        )) sb.Append("LantaLor81Compatible,");
            if (_flags.HasFlag(eProjFlags.AlwaysBuildAll         )) sb.Append("AlwaysBuildAll,");
            if (sb.Length > 0) sb[sb.Length - 1] = '\n';
            if (_flags.HasFlag(eProjFlags.DataLogging            )) sb.Append("DataLogging,");
            if (_flags.HasFlag(eProjFlags.Retentive              )) sb.Append("Retentive,");
            if (_flags.HasFlag(eProjFlags.ScreenViewT            )) sb.Append("ScreenViewT,");
            if (_flags.HasFlag(eProjFlags.ScreenView             )) sb.Append("ScreenView,");
            // The displayed label differs from the enum name here.
            if (_flags.HasFlag(eProjFlags.OPC_UA                 )) sb.Append("OPC/UA Server,");
            if (_flags.HasFlag(eProjFlags.AvevaEdge20            )) sb.Append("AvevaEdge20,");
            if (_flags.HasFlag(eProjFlags.AvevaEdge23            )) sb.Append("AvevaEdge23,");
            if (sb.Length > 0) sb[sb.Length - 1] = '\n';
            if (_flags.HasFlag(eProjFlags.LastBuildGood          )) sb.Append("LastBuildGood,");
            if (_flags.HasFlag(eProjFlags.BuildAll               )) sb.Append("BuildAll,");
            if (_flags.HasFlag(eProjFlags.BuildDataItems         )) sb.Append("BuildDataItems,");
            if (_flags.HasFlag(eProjFlags.BuildAllCharts         )) sb.Append("BuildAllCharts,");
            if (_flags.HasFlag(eProjFlags.BuildDataLog           )) sb.Append("BuildDataLog,");
            if (_flags.HasFlag(eProjFlags.BuildIO                )) sb.Append("BuildIO,");
            if (sb.Length > 0) sb[sb.Length - 1] = '\n';
            if (_flags.HasFlag(eProjFlags.ShowSqlDIs             )) sb.Append("ShowSqlDIs,");
            if (_flags.HasFlag(eProjFlags.UseOldOIDsInMap        )) sb.Append("UseOldOIDsInMap,");
            if (_flags.HasFlag(eProjFlags.StickyRTIDs            )) sb.Append("StickyRTIDs,");
            if (_flags.HasFlag(eProjFlags.StickySubChartOrder    )) sb.Append("StickySubChartOrder,");
            if (_flags.HasFlag(eProjFlags.JustUpgraded           )) sb.Append("JustUpgraded,");
            if (sb.Length > 0) sb[sb.Length - 1] = '\n';

            return sb.ToString();
        }
    }

    public static class LantalorExtensions
    {
        /// <summary>
        /// Returns a new value with flag added; enums are passed by value, so the caller's variable
        /// is unchanged unless it assigns the result.
        /// </summary>
        public static eProjFlags SetFlag(this eProjFlags projSettings, eProjFlags flag)
        {
            return projSettings | flag;
        }

        public static eProjFlags ClearFlag(this eProjFlags projSettings, eProjFlags flag)
        {
            // The compound assignment alters only the local copy; the returned value is
            // projSettings without the bits of flag.
            return projSettings &= ~flag;
        }

        public static bool IsHexDigit(this char ch)
        {
            return "0123456789abcdefABCDEF".IndexOf(ch) >= 0;
        }

        public static bool IsValidFloat(this char ch)
        {
            // Accepts digits, exponent letters, signs and the decimal point, judged one character
            // at a time.
            return "0123456789eE+-.".IndexOf(ch) >= 0;
        }

        public static bool IsValidChar(this char ch)
        {
            // Treats every character from space upward as valid, rejecting only control characters
            // below 32.
            return ch >= 32;
        }
    }

    public class SelectorListItem
    {
        public string Text;
        public bool Enabled;
        public string Description;

        public SelectorListItem(string text, bool check, string description)
        {
            Text = text;
            Enabled = check;
            Description = description;
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public override string ToString()
        {
            // E.g. Text Pump, Enabled true and Description Main give "Pump, Enabled, Main".
            string enable = Enabled ? "Enabled" : "Disabled";
            return Text + ", " + enable + ", " + Description;
        }

    }

}
