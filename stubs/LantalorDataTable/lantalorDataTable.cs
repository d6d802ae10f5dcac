// Stands in for the runtime's data-table access class lantalorDataTable that ships with the
// runtime engine (not in the repository): melriVik (part 007) and the OPC plug-in (part 006)
// read and write the running project's data items through it. Here it works on the stand-in's
// shared table (RuntimeTable). The calls that give a status return 0 when done and non-zero
// otherwise (1 no runtime, 2 no such item); the plug-in's value-returning calls give 0, 0.0 or ""
// for an item they cannot read.
using System;
using System.IO;
using LANTALOR.Net.Utilities;

namespace LantalorDataTable
{
    /// <summary>The log the calls that take one report to (melriVik's EventLog).</summary>
    public interface IEventLog
    {
        void AddEvent(string text);
    }

    public static class lantalorDataTable
    {
        public class ArrayInfo
        {
            public int wDim1;
            public byte btType;
        }

        static readonly object _lock = new object();
        static RuntimeTable _table;

        /// <summary>
        /// The attached table: attaches on first use, and again when the table named by
        /// LANTALOR_RUNTIME_TABLE changed or its runtime has ended.
        /// </summary>
        static RuntimeTable Table
        {
            get
            {
                lock (_lock)
                {
                    if (_table == null)
                        _table = RuntimeTable.Open(RuntimeTable.DefaultPath);
                    return _table;
                }
            }
        }

        /// <summary>True when a runtime is running and its table is attached.</summary>
        public static bool IsConnected()
        {
            lock (_lock)
            {
                if (_table != null && (_table.FilePath != RuntimeTable.DefaultPath || !_table.OwnerAlive))
                {
                    _table.Dispose();
                    _table = null;
                }
                return Table != null;
            }
        }

        /// <summary>True while the runtime runs the project (its valid flag, and its process is alive).</summary>
        public static bool IsValid()
        {
            RuntimeTable table = Table;
            return table != null && table.Valid && table.OwnerAlive;
        }

        public static int WaitForScan(uint ms)
        {
            RuntimeTable table = Table;
            if (table == null)
            {
                System.Threading.Thread.Sleep((int)Math.Min(ms, int.MaxValue));
                return RuntimeTable.NoTable;
            }
            return table.WaitForScan(ms);
        }

        /// <summary>The project's runtime folder, ending with a separator ("" without a runtime).</summary>
        public static string ReadProjectDirectory()
        {
            RuntimeTable table = Table;
            if (table == null)
                return "";
            string dir = table.ProjectDirectory;
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        /// <summary>The project's name, without extension.</summary>
        public static string ReadProjectFileName()
        {
            RuntimeTable table = Table;
            return table == null ? "" : table.ProjectName;
        }

        public static string ReadProjectDirectory(IEventLog log)
        {
            if (Table == null)
                log.AddEvent("Runtime data table not found: the runtime is not running.");
            return ReadProjectDirectory();
        }

        public static string ReadProjectFileName(IEventLog log)
        {
            if (Table == null)
                log.AddEvent("Runtime data table not found: the runtime is not running.");
            return ReadProjectFileName();
        }

        #region Status calls (melriVik)

        public static int ReadDataItem(DataItemType type, int index, out int value)
        {
            value = 0;
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.Read(type, index, out value);
        }

        public static int WriteDataItem(DataItemType type, int index, int value)
        {
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.Write(type, index, value);
        }

        public static int ReadFloatDataItem(int index, out double value)
        {
            value = 0;
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.ReadFloat(index, out value);
        }

        public static int WriteFloatDataItem(int index, double value)
        {
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.WriteFloat(index, value);
        }

        public static int ReadStringDataItem(int index, out string value)
        {
            value = "";
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.ReadString(index, out value);
        }

        public static int WriteStringDataItem(int index, string value)
        {
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.WriteString(index, value, int.MaxValue);
        }

        /// <summary>Element type and count of an array (0 and Null for an unknown array).</summary>
        public static ArrayInfo GetArrayInfo(ushort array)
        {
            var info = new ArrayInfo();
            RuntimeTable table = Table;
            if (table != null && table.ReadArray(array, out DataItemType type, out int size, out int start) == RuntimeTable.Ok)
            {
                info.wDim1 = size;
                info.btType = (byte)type;
            }
            return info;
        }

        public static int ReadArrayDataItem(ushort array, ushort index, out long value)
        {
            value = 0;
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            if (cell < 0 || table.Read(type, cell, out int item) != RuntimeTable.Ok)
                return RuntimeTable.NoItem;
            value = item;
            return RuntimeTable.Ok;
        }

        public static int WriteArrayDataItem(ushort array, ushort index, long value)
        {
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            return cell < 0 ? RuntimeTable.NoItem : table.Write(type, cell, (int)value);
        }

        public static int ReadArrayFloatDataItem(int array, int index, out double value)
        {
            value = 0;
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            return cell < 0 || type != DataItemType.Float ? RuntimeTable.NoItem : table.ReadFloat(cell, out value);
        }

        public static int WriteArrayFloatDataItem(ushort array, ushort index, double value)
        {
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            return cell < 0 || type != DataItemType.Float ? RuntimeTable.NoItem : table.WriteFloat(cell, value);
        }

        public static int ReadArrayStringDataItem2W(int array, int index, out string value)
        {
            value = "";
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            return cell < 0 || type != DataItemType.String ? RuntimeTable.NoItem : table.ReadString(cell, out value);
        }

        public static int WriteArrayStringDataItemW(int array, int index, string value)
        {
            RuntimeTable table = Table;
            if (table == null)
                return RuntimeTable.NoTable;
            int cell = table.ElementIndex(array, index, out DataItemType type);
            return cell < 0 || type != DataItemType.String ? RuntimeTable.NoItem : table.WriteString(cell, value, int.MaxValue);
        }

        #endregion

        #region Value calls (OPC plug-in)

        public static int ReadDataItem(DataItemType type, int index)
        {
            ReadDataItem(type, index, out int value);
            return value;
        }

        /// <summary>By raw runtime id: type byte in bits 16-23, index in bits 0-15.</summary>
        public static int ReadDataItem2(uint rtid)
        {
            ReadDataItem((DataItemType)(byte)(rtid >> 16), (int)(rtid & 0xFFFF), out int value);
            return value;
        }

        public static int WriteDataItem2(uint rtid, int value)
        {
            return WriteDataItem((DataItemType)(byte)(rtid >> 16), (int)(rtid & 0xFFFF), value);
        }

        public static double ReadFloatDataItem(int index)
        {
            ReadFloatDataItem(index, out double value);
            return value;
        }

        public static string ReadStringDataItem(int index)
        {
            ReadStringDataItem(index, out string value);
            return value;
        }

        public static int WriteStringDataItem(int index, string value, int maxLen)
        {
            RuntimeTable table = Table;
            return table == null ? RuntimeTable.NoTable : table.WriteString(index, value, maxLen);
        }

        #endregion
    }
}
