using System;
using System.Collections.Generic;
using System.IO;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// The extended-function (EFB) definitions of a project, read from the .ini files of the EFB
    /// folder. Each enabled row of the project's ExternalFunction table names one file
    /// (EFBConfigFile, without extension). A file holds one module and its functions:
    /// <code>
    /// [Module]
    /// Name = Sample
    /// DLL = Sample.dll
    /// Description = Sample functions      (the fourth line: CProject shows it)
    /// Version = 1
    /// ModuleID = 1                        (1..127; gives the functions' chart IDs)
    ///
    /// [Function1]
    /// Name = Add2
    /// ID = 1                              (1..255, the command ID passed to the module)
    /// Timeout = 1000
    /// ReturnType = Number                 (a DataItemType name, or Null)
    /// Description = Adds two numbers
    /// Param1 = A, Number, Value           (name, DataItemType, ParamPassBy)
    /// </code>
    /// A function's chart ID is 0x8000 | ModuleID &lt;&lt; 8 | ID, so it stays the same each time
    /// the file is read and is at or above 0x8000, where the IDE looks for EFB charts.
    /// </summary>
    public class EFBFileManager
    {
        public class CFuncParam
        {
            public string Name;
            public DataItemType Type;
            public ParamPassBy PassBy;
            /// <summary>Zero-based position in the function's parameter list.</summary>
            public int Index;
            /// <summary>The parameter's data item OID: a Param of the function's chart.</summary>
            public COID OID;
        }

        public class CFuncDef
        {
            /// <summary>The function's chart OID (an external-module chart).</summary>
            public COID OID;
            public string Name;
            public string DLLPath;
            public string Desc;
            public uint Version;
            public string ModuleName;
            /// <summary>The command ID passed to the module.</summary>
            public uint ID;
            public uint Timeout;
            public DataItemType ReturnType;
            public bool Enabled = true;
            public List<CFuncParam> Params = new List<CFuncParam>();
        }

        private readonly string _projectDir;

        public List<CFuncDef> FuncList { get; } = new List<CFuncDef>();

        public EFBFileManager(string projectDir)
        {
            _projectDir = projectDir;
        }

        /// <summary>
        /// Reads the functions of every enabled EFB file of the table into FuncList (replacing
        /// what it held). A file that is missing is skipped.
        /// </summary>
        public void ReadInExternalDefs(LantalorDataSet.ExternalFunctionDataTable table)
        {
            FuncList.Clear();
            foreach (LantalorDataSet.ExternalFunctionRow row in table)
            {
                if (row.RowState == System.Data.DataRowState.Deleted || !row.Enabled)
                    continue;
                string path = FindIniFile(row.EFBConfigFile);
                if (path != null)
                    FuncList.AddRange(ReadIniFile(path));
            }
        }

        /// <summary>
        /// For the 8.x upgrade: maps each parameter of every function listed in the table (enabled
        /// or not) from its old form (a Param OID with only the index and the chart ID) to its OID
        /// now.
        /// </summary>
        public Dictionary<COID, COID> GetParamLocalMap(LantalorDataSet.ExternalFunctionDataTable table)
        {
            var map = new Dictionary<COID, COID>();
            foreach (LantalorDataSet.ExternalFunctionRow row in table)
            {
                if (row.RowState == System.Data.DataRowState.Deleted)
                    continue;
                string path = FindIniFile(row.EFBConfigFile);
                if (path == null)
                    continue;
                foreach (CFuncDef func in ReadIniFile(path))
                {
                    foreach (CFuncParam param in func.Params)
                    {
                        var oldOID = new COID(DataItemType.Param, (uint)param.Index).SetChartID(func.OID.ChartID);
                        map[oldOID] = param.OID;
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// The file in the EFB folder, or else in the project folder; null when neither has it.
        /// </summary>
        private string FindIniFile(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            foreach (string dir in new[] { App.EFBDir, _projectDir })
            {
                if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(Path.GetExtension(file), k.LANTALOR_EFB_FILE_EXT, StringComparison.OrdinalIgnoreCase))
                        return file;
                }
            }
            return null;
        }

        private static List<CFuncDef> ReadIniFile(string path)
        {
            var sections = new List<KeyValuePair<string, Dictionary<string, string>>>();
            Dictionary<string, string> current = null;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line[0] == ';')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2).Trim(), current));
                    continue;
                }
                int eq = line.IndexOf('=');
                if (current != null && eq > 0)
                    current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }

            var module = sections.Find(s => string.Equals(s.Key, "Module", StringComparison.OrdinalIgnoreCase)).Value
                         ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string moduleName = Get(module, "Name", Path.GetFileNameWithoutExtension(path));
            string dllPath = Get(module, "DLL", moduleName + ".dll");
            uint version = ParseUInt(Get(module, "Version", "1"));
            uint moduleID = ParseUInt(Get(module, "ModuleID", "0")) & 0x7F;

            var functions = new List<CFuncDef>();
            foreach (var section in sections)
            {
                if (!section.Key.StartsWith("Function", StringComparison.OrdinalIgnoreCase))
                    continue;
                var values = section.Value;
                uint id = ParseUInt(Get(values, "ID", "0")) & 0xFF;
                ushort chartID = (ushort)(0x8000 | (moduleID << 8) | id);
                var func = new CFuncDef
                {
                    OID = new COID(ObjectType.Flowchart, (byte)FCKind.ExtModule, 0, 0, chartID, 0),
                    Name = Get(values, "Name", section.Key),
                    DLLPath = dllPath,
                    Desc = Get(values, "Description", ""),
                    Version = version,
                    ModuleName = moduleName,
                    ID = id,
                    Timeout = ParseUInt(Get(values, "Timeout", "0")),
                    ReturnType = ParseType(Get(values, "ReturnType", "Null"))
                };
                for (int i = 1; values.TryGetValue("Param" + i, out string paramText); i++)
                {
                    string[] parts = paramText.Split(',');
                    var type = ParseType(parts.Length > 1 ? parts[1].Trim() : "Number");
                    var passBy = parts.Length > 2 && Enum.TryParse(parts[2].Trim(), true, out ParamPassBy pb) ? pb : ParamPassBy.Value;
                    func.Params.Add(new CFuncParam
                    {
                        Name = parts[0].Trim(),
                        Type = type,
                        PassBy = passBy,
                        Index = i - 1,
                        OID = new COID(DataItemType.Param, type, (uint)(i - 1)).SetChartID(chartID)
                    });
                }
                functions.Add(func);
            }
            return functions;
        }

        private static string Get(Dictionary<string, string> values, string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) && value.Length > 0 ? value : defaultValue;
        }

        private static uint ParseUInt(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.ToUInt32(text.Substring(2), 16);
            return uint.TryParse(text, out uint value) ? value : 0;
        }

        private static DataItemType ParseType(string text)
        {
            return Enum.TryParse(text, true, out DataItemType type) ? type : DataItemType.Null;
        }
    }
}
