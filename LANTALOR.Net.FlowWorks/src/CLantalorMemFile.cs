using System;
using System.Collections.Generic;
using System.IO;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// An in-memory file held as a growable list of bytes.
	/// </summary>
	public class CLantalorMemFile : List<byte>
    {
        public uint GetFileSize()
        {
            return (uint)Count;
        }

        /// <summary>
        /// Copies at most sz bytes from the start into buf, replacing its contents; the count is
        /// returned even when buf is null.
        /// </summary>
        public uint GetBuffer(List<byte> buf, int sz)
        {
            int count = Math.Min(sz, Count);

            if (buf != null)
            {
                buf.Clear();
                buf.AddRange(GetRange(0, count));
            }

            return (uint)count;
        }

        /// <summary>
        /// Any previous contents are discarded before reading; the whole file is read one byte at a
        /// time.
        /// </summary>
        public bool Open(string filePath)
        {
            Clear();

            // Open the file for reading.
            using (var fs = File.Open(filePath, FileMode.Open))
            using (var br = new BinaryReader(fs))
            {
                while (fs.Position < fs.Length)
                    Add(br.ReadByte());
            }

            return true;
        }

        public uint DumpMemFileToDisk(string filePath)
        {
            // Open the file for writing.
            using (var fs = File.Open(filePath, FileMode.Create))
            using (var bw = new BinaryWriter(fs))
            {                   
                // Dump the memfile contents to disk.
                bw.Write(ToArray());
            }
            // Return number of bytes written to file.
            return (uint)Count;
        }

        /// <summary>
        /// Same reading as Open, but returns the number of bytes read.
        /// </summary>
        public uint ReadDiskFileIntoMemFile(string filePath)
        {
            Clear();

            // Open the file for reading.
            using (var fs = File.Open(filePath, FileMode.Open))
            using (var br = new BinaryReader(fs))
            {
                // Read the entire file contents into the memfile.
                while (fs.Position < fs.Length)
                    Add(br.ReadByte());
            }

            // Return number of bytes read from file
            return (uint)Count;
        }

    }
}
