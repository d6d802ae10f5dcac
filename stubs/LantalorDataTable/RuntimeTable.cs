// Stands in for the shared memory of the runtime engine lantalor10rt.exe (not in the repository):
// the data table of a running project, one cell per runtime id (type byte + index), that the
// runtime owns and melriVik and the OPC plug-in read and write. Here it is a file-backed memory map
// (LANTALOR_RUNTIME_TABLE, default <temp>/lantalor10rt.table) shared between processes.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;
using LANTALOR.Net.Utilities;

namespace LantalorDataTable
{
    /// <summary>
    /// Layout: a 4 KB header (magic, valid flag, scan counter, owner process, string size, one
    /// offset/count pair per type byte, project folder and name), then one section per type:
    /// 4-byte integers, 8-byte doubles for Float, fixed-size UTF-16 strings for String, and
    /// array descriptors (element type, size, first element index) for Array.
    /// </summary>
    public sealed class RuntimeTable : IDisposable
    {
        const int Magic = 0x5452544C;       // "LTRT"
        const int OffValid = 4, OffScan = 8, OffPid = 12, OffStrChars = 16;
        const int OffSections = 64;         // 256 x (offset, count)
        const int OffProjDir = 2112, ProjDirChars = 520;
        const int OffProjName = 3160, ProjNameChars = 260;
        const int HeaderSize = 4096;
        const int ArrayDescSize = 12;

        public const int Ok = 0, NoTable = 1, NoItem = 2;

        readonly MemoryMappedFile _map;
        readonly MemoryMappedViewAccessor _view;
        readonly int _strChars;

        public string FilePath { get; }

        /// <summary>The table file the runtime and its clients share.</summary>
        public static string DefaultPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("LANTALOR_RUNTIME_TABLE");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "lantalor10rt.table") : path;
            }
        }

        RuntimeTable(string path, FileStream file, long size)
        {
            FilePath = path;
            _map = MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false);
            _view = _map.CreateViewAccessor(0, size);
            _strChars = _view.ReadInt32(OffStrChars);
        }

        /// <summary>
        /// The runtime's side: makes a new table with counts[type] cells per type byte (not yet
        /// valid). stringChars is the longest string a String cell holds.
        /// </summary>
        public static RuntimeTable Create(string path, int[] counts, int stringChars, string projectDir, string projectName)
        {
            long size = HeaderSize;
            var offsets = new long[256];
            for (int t = 0; t < 256; t++)
            {
                offsets[t] = size;
                size += (long)counts[t] * CellSize((DataItemType)t, stringChars);
            }
            File.Delete(path);
            var file = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            file.SetLength(size);
            using (var header = MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, true))
            using (var view = header.CreateViewAccessor(0, HeaderSize))
            {
                view.Write(OffPid, Process.GetCurrentProcess().Id);
                view.Write(OffStrChars, stringChars);
                for (int t = 0; t < 256; t++)
                {
                    view.Write(OffSections + t * 8, (int)offsets[t]);
                    view.Write(OffSections + t * 8 + 4, counts[t]);
                }
                WriteText(view, OffProjDir, projectDir, ProjDirChars);
                WriteText(view, OffProjName, projectName, ProjNameChars);
                view.Write(0, Magic);
                view.Flush();
            }
            return new RuntimeTable(path, file, size);
        }

        /// <summary>
        /// A client's side: attaches to the table of a running runtime, or returns null when there
        /// is none (no file, or its runtime process has ended).
        /// </summary>
        public static RuntimeTable Open(string path)
        {
            FileStream file = null;
            try
            {
                file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
                if (file.Length < HeaderSize)
                {
                    file.Dispose();
                    return null;
                }
                var table = new RuntimeTable(path, file, file.Length);
                if (table._view.ReadInt32(0) != Magic || !ProcessAlive(table._view.ReadInt32(OffPid)))
                {
                    table.Dispose();
                    return null;
                }
                return table;
            }
            catch (IOException)
            {
                file?.Dispose();
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                file?.Dispose();
                return null;
            }
        }

        static bool ProcessAlive(int pid)
        {
            try
            {
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>True while the owning runtime is alive.</summary>
        public bool OwnerAlive => ProcessAlive(_view.ReadInt32(OffPid));

        static int CellSize(DataItemType type, int stringChars)
        {
            switch (type)
            {
                case DataItemType.Float: return 8;
                case DataItemType.String: return 4 + 2 * stringChars;
                case DataItemType.Array: return ArrayDescSize;
                default: return 4;
            }
        }

        public bool Valid
        {
            get { return _view.ReadInt32(OffValid) != 0; }
            set { _view.Write(OffValid, value ? 1 : 0); }
        }

        public int ScanCount => _view.ReadInt32(OffScan);

        /// <summary>The runtime ends one scan.</summary>
        public void TickScan()
        {
            _view.Write(OffScan, unchecked(_view.ReadInt32(OffScan) + 1));
        }

        /// <summary>Waits until the runtime ends a scan, at most ms milliseconds; 0 when it did.</summary>
        public int WaitForScan(uint ms)
        {
            int start = ScanCount;
            var watch = Stopwatch.StartNew();
            while (ScanCount == start)
            {
                if (watch.ElapsedMilliseconds >= ms)
                    return NoItem;
                Thread.Sleep(1);
            }
            return Ok;
        }

        public string ProjectDirectory => ReadText(_view, OffProjDir);
        public string ProjectName => ReadText(_view, OffProjName);
        public int StringChars => _strChars;

        /// <summary>Number of cells of a type.</summary>
        public int Count(DataItemType type) => _view.ReadInt32(OffSections + (byte)type * 8 + 4);

        long Cell(DataItemType type, int index)
        {
            if (index < 0 || index >= Count(type))
                return -1;
            return _view.ReadInt32(OffSections + (byte)type * 8) + (long)index * CellSize(type, _strChars);
        }

        public int Read(DataItemType type, int index, out int value)
        {
            value = 0;
            long at = Cell(type, index);
            if (at < 0 || CellSize(type, _strChars) != 4)
                return NoItem;
            value = _view.ReadInt32(at);
            return Ok;
        }

        public int Write(DataItemType type, int index, int value)
        {
            long at = Cell(type, index);
            if (at < 0 || CellSize(type, _strChars) != 4)
                return NoItem;
            _view.Write(at, value);
            return Ok;
        }

        public int ReadFloat(int index, out double value)
        {
            value = 0;
            long at = Cell(DataItemType.Float, index);
            if (at < 0)
                return NoItem;
            value = _view.ReadDouble(at);
            return Ok;
        }

        public int WriteFloat(int index, double value)
        {
            long at = Cell(DataItemType.Float, index);
            if (at < 0)
                return NoItem;
            _view.Write(at, value);
            return Ok;
        }

        public int ReadString(int index, out string value)
        {
            value = "";
            long at = Cell(DataItemType.String, index);
            if (at < 0)
                return NoItem;
            value = ReadText(_view, at);
            return Ok;
        }

        /// <summary>Stores at most maxLen characters (and never more than a cell holds).</summary>
        public int WriteString(int index, string value, int maxLen)
        {
            long at = Cell(DataItemType.String, index);
            if (at < 0)
                return NoItem;
            WriteText(_view, at, value ?? "", Math.Min(maxLen, _strChars));
            return Ok;
        }

        /// <summary>An array's element type, element count and first element index.</summary>
        public int ReadArray(int array, out DataItemType elementType, out int size, out int start)
        {
            elementType = DataItemType.Null;
            size = start = 0;
            long at = Cell(DataItemType.Array, array);
            if (at < 0)
                return NoItem;
            elementType = (DataItemType)_view.ReadInt32(at);
            size = _view.ReadInt32(at + 4);
            start = _view.ReadInt32(at + 8);
            return Ok;
        }

        public int WriteArray(int array, DataItemType elementType, int size, int start)
        {
            long at = Cell(DataItemType.Array, array);
            if (at < 0)
                return NoItem;
            _view.Write(at, (int)elementType);
            _view.Write(at + 4, size);
            _view.Write(at + 8, start);
            return Ok;
        }

        /// <summary>Cell of element index of an array, in its element type's section; -1 past its end.</summary>
        public int ElementIndex(int array, int index, out DataItemType elementType)
        {
            if (ReadArray(array, out elementType, out int size, out int start) != Ok || index < 0 || index >= size)
                return -1;
            return start + index;
        }

        static string ReadText(UnmanagedMemoryAccessor view, long at)
        {
            int len = view.ReadInt32(at);
            var chars = new char[len];
            view.ReadArray(at + 4, chars, 0, len);
            return new string(chars);
        }

        static void WriteText(UnmanagedMemoryAccessor view, long at, string text, int maxChars)
        {
            if (text.Length > maxChars)
                text = text.Substring(0, maxChars);
            view.WriteArray(at + 4, text.ToCharArray(), 0, text.Length);
            view.Write(at, text.Length);
        }

        public void Dispose()
        {
            _view.Dispose();
            _map.Dispose();
        }
    }
}
