// Stands in for the runtime engine lantalor10rt.exe (not in the repository), which Project > Run
// starts with "<RuntimeDir><name>.cfg". It runs no flowchart: it owns the running project's data
// table (sized from <name>.map.xml and <name>.css beside the .cfg), marks it valid, ends a scan
// every MaxScan ms, and takes commands on its input so that a user or a test plays the running
// flowchart:
//   get <Type> <index> | get <tag> | get <tag>[i]       prints the value
//   set <Type> <index> <value> | set <tag>[[i]] <value>  writes it ("ok"; not a read-only System item)
//   valid 0|1   list   quit
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LantalorDataTable;

namespace LantalorRuntimeStandIn
{
    static class RuntimeProgram
    {
        static RuntimeTable _table;
        static Thread _ticker;
        static volatile bool _stopping;
        static string _tablePath;
        static readonly syroDexMapDS _map = new syroDexMapDS();

        static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.WriteLine("usage: lantalor10rt <RuntimeDir><name>.cfg");
                return 1;
            }
            string cfgPath = Path.GetFullPath(args[0]);
            string dir = Path.GetDirectoryName(cfgPath) + Path.DirectorySeparatorChar;
            string name = Path.GetFileNameWithoutExtension(cfgPath);

            int scan = 50;
            foreach (string line in File.ReadAllLines(cfgPath))
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2 && pair[0].Trim() == "MaxScan" && int.TryParse(pair[1].Trim(), out int ms) && ms > 0)
                    scan = ms;
            }

            var sql = new LantalorSqlDataSet();
            ReadDataSet(_map, dir + name + ".map.xml");
            ReadDataSet(sql, dir + name + ".css");

            // One cell per runtime id the project uses; a timer's preset, done and enable fields
            // sit at the timer's index under their own types.
            var counts = new int[256];
            var arrays = new List<(int array, DataItemType type, int size, int start)>();
            int stringChars = 256;
            foreach (syroDexMapDS.DataItemRow row in _map.DataItem)
            {
                Need(counts, row.RTID, 1);
                stringChars = Math.Max(stringChars, row.MaxStrlen);
                var start = new CRTID(row.ArrayRTID ?? "");
                if (row.ArraySize > 0 && !start.IsEmpty)
                {
                    Need(counts, row.ArrayRTID, row.ArraySize);
                    var rtid = new CRTID(row.RTID ?? "");
                    if (rtid.RootType == DataItemType.Array)
                        arrays.Add(((int)rtid.Index, start.RootType, row.ArraySize, (int)start.Index));
                }
            }
            foreach (LantalorSqlDataSet.QueryRow row in sql.Query)
                foreach (string rtid in new[] { row.QueryRTID, row.RetFlagRTID, row.RetNumberRTID, row.RetStringRTID, row.SelectIndexRTID, row.WhereIndexRTID })
                    Need(counts, rtid, 1);
            foreach (LantalorSqlDataSet.ParamRow row in sql.Param)
                Need(counts, row.ItemRTID, 1);
            foreach (DataItemType field in new[] { DataItemType.TimerPreset, DataItemType.TimerDone, DataItemType.TimerEnable })
                counts[(byte)field] = Math.Max(counts[(byte)field], counts[(byte)DataItemType.Timer]);

            _tablePath = RuntimeTable.DefaultPath;
            using (RuntimeTable other = RuntimeTable.Open(_tablePath))
            {
                if (other != null)
                {
                    Console.WriteLine("error: a runtime is already running (" + _tablePath + ")");
                    return 1;
                }
            }
            _table = RuntimeTable.Create(_tablePath, counts, stringChars, dir, name);
            foreach (var a in arrays)
                _table.WriteArray(a.array, a.type, a.size, a.start);
            _table.Valid = true;

            _ticker = new Thread(() => { while (!_stopping) { Thread.Sleep(scan); _table.TickScan(); } }) { IsBackground = true };
            _ticker.Start();
            Console.CancelKeyPress += (s, e) => { Stop(); Environment.Exit(0); };

            Console.WriteLine("running {0}{1}: {2} items, scan {3} ms, table {4}", dir, name, _map.DataItem.Count, scan, _tablePath);
            string command;
            while ((command = Console.ReadLine()) != null)
            {
                command = command.Trim();
                if (command == "quit")
                    break;
                if (command != "")
                    Console.WriteLine(Execute(command));
            }
            // Without an input (started from the IDE with none) it runs until it is ended.
            if (command == null)
                Thread.Sleep(Timeout.Infinite);
            Stop();
            return 0;
        }

        static void ReadDataSet(DataSet dataSet, string path)
        {
            if (!File.Exists(path))
            {
                Console.WriteLine("note: no " + path);
                return;
            }
            using (var reader = new XmlTextReader(path))
                dataSet.ReadXml(reader, XmlReadMode.ReadSchema);
        }

        static void Need(int[] counts, string hex, int size)
        {
            var rtid = new CRTID(hex ?? "");
            if (!rtid.IsEmpty)
                counts[(byte)rtid.RootType] = Math.Max(counts[(byte)rtid.RootType], (int)rtid.Index + size);
        }

        static void Stop()
        {
            // The scan ends before the table closes.
            _stopping = true;
            _ticker.Join();
            _table.Valid = false;
            _table.Dispose();
            File.Delete(_tablePath);
        }

        static string Execute(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "valid":
                        _table.Valid = rest != "0";
                        return "ok";
                    case "list":
                        return string.Join(Environment.NewLine, _map.DataItem.Cast<syroDexMapDS.DataItemRow>()
                            .Select(row => row.Tagname + " = " + Get(row.Tagname)));
                    case "get":
                        return Get(rest);
                    case "set":
                        return Set(rest);
                }
                return "error: unknown command " + words[0];
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        /// <summary>
        /// "Type index", "tag" or "tag[i]" to the cells it names: one cell for a scalar or an
        /// element, every element for an array tag. rest is what follows the item.
        /// </summary>
        static List<(DataItemType type, int index)> Resolve(string text, out string rest)
        {
            string[] words = text.Split(new[] { ' ' }, 3);
            if (words.Length >= 2 && Enum.TryParse(words[0], true, out DataItemType type) && int.TryParse(words[1], out int index))
            {
                rest = words.Length > 2 ? words[2] : "";
                return new List<(DataItemType, int)> { (type, index) };
            }
            words = text.Split(new[] { ' ' }, 2);
            rest = words.Length > 1 ? words[1] : "";
            string tag = words[0];
            int element = -1;
            if (tag.EndsWith("]") && tag.Contains("["))
            {
                element = int.Parse(tag.Substring(tag.IndexOf('[') + 1).TrimEnd(']'));
                tag = tag.Substring(0, tag.IndexOf('['));
            }
            syroDexMapDS.DataItemRow row = _map.DataItem.Cast<syroDexMapDS.DataItemRow>()
                .FirstOrDefault(r => string.Equals(r.Tagname, tag, StringComparison.OrdinalIgnoreCase));
            if (row == null)
                throw new ArgumentException("no item " + tag);
            var start = new CRTID(row.ArrayRTID ?? "");
            if (row.ArraySize > 0 && !start.IsEmpty)
            {
                if (element >= row.ArraySize)
                    throw new ArgumentException("index past the end of " + tag);
                return Enumerable.Range(0, row.ArraySize).Where(i => element < 0 || i == element)
                    .Select(i => (start.RootType, (int)start.Index + i)).ToList();
            }
            var rtid = new CRTID(row.RTID ?? "");
            return new List<(DataItemType, int)> { (rtid.RootType, (int)rtid.Index) };
        }

        static string Get(string text)
        {
            var values = new List<string>();
            foreach (var (type, index) in Resolve(text, out _))
            {
                int rc;
                if (type == DataItemType.Float)
                {
                    rc = _table.ReadFloat(index, out double d);
                    values.Add(d.ToString("R", CultureInfo.InvariantCulture));
                }
                else if (type == DataItemType.String)
                {
                    rc = _table.ReadString(index, out string s);
                    values.Add(s);
                }
                else
                {
                    rc = _table.Read(type, index, out int i);
                    values.Add(i.ToString(CultureInfo.InvariantCulture));
                }
                if (rc != RuntimeTable.Ok)
                    return "error: no item " + type + " " + index;
            }
            return string.Join(",", values);
        }

        static string Set(string text)
        {
            var cells = Resolve(text, out string value);
            if (cells.Count != 1)
                return "error: name one element: tag[i]";
            var (type, index) = cells[0];
            // The runtime's read-only System items (the licence bits among them) are its own.
            syroDexMapDS.DataItemRow row = _map.DataItem.Cast<syroDexMapDS.DataItemRow>()
                .FirstOrDefault(r => r.RTID == new CRTID(type, (uint)index).HexValue);
            if (type == DataItemType.System && row != null && row.ReadOnly)
                return "error: " + row.Tagname + " is a read-only System item";
            int rc;
            if (type == DataItemType.Float)
                rc = _table.WriteFloat(index, double.Parse(value, CultureInfo.InvariantCulture));
            else if (type == DataItemType.String)
                rc = _table.WriteString(index, value, int.MaxValue);
            else
                rc = _table.Write(type, index, value == "true" ? 1 : value == "false" ? 0 : int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture));
            return rc == RuntimeTable.Ok ? "ok" : "error: no item " + type + " " + index;
        }
    }
}
