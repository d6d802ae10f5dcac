/*
 * Declares the fixed-layout records of a binary file: a file header, count headers for the data
 * type, pulse and string sections, and one definition record per entry. Each struct writes its
 * fields with a BinaryWriter and reads them back with a BinaryReader in the same order, so Read
 * only works on bytes laid out by the matching Write. Constructors narrow int or uint values to 16
 * bits behind a debug assertion, and ToString gives a readable dump of each record.
 */
using System;
using System.IO;
using LANTALOR.Net.Utilities;


namespace LANTALOR.Net.DataWorks
{
    /// <summary>
    /// Six bytes on disk: the 32-bit signature followed by the 16-bit version, both little-endian
    /// as BinaryWriter writes them.
    /// </summary>
    public struct CSD_Header
    {
        public UInt32 Signature;
        public UInt16 Version;

        public CSD_Header(UInt32 sig, UInt16 ver)
        {
            Signature = sig;
            Version = ver;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(Signature);
            bw.Write(Version);
        }

        public void Read(BinaryReader br)
        {
            Signature = br.ReadUInt32();
            Version = br.ReadUInt16();
        }

        public override string ToString()
        {
            // Prints the signature as eight lowercase hex digits, so 0x1F shows as 0000001f,
            // followed by the version in decimal.
            return string.Format("File Header\n  {0:x8} {1}", Signature, Version);
        }
    }

    public struct CSD_DataTypeHeader
    {
        public UInt16 Count;

        public CSD_DataTypeHeader(int count)
        {
            // If a larger count gets past the assertion, the cast keeps only its low 16 bits, so
            // 70000 would be stored as 4464. The other count and index constructors below narrow
            // the same way.
            App.DebugAssert(count >= 0 && count < 65535);
            Count = (UInt16)count;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(Count);
        }

        public void Read(BinaryReader br)
        {
            Count = br.ReadUInt16();
        }
        public override string ToString()
        {
            return string.Format("Type Header\n  Count {0}", Count);
        }
    }

    /// <summary>
    /// Three bytes on disk: a one-byte type code, then a 16-bit count. ToString right-aligns the
    /// count in four characters and shows the code as its DataItemType name.
    /// </summary>
    public struct CSD_DataTypeDef
    {
        public byte Type;
        public UInt16 Count;

        public CSD_DataTypeDef(byte type, uint count)
        {
            Type = type;
            App.DebugAssert(count >= 0 && count < 65535);
            Count = (ushort)count;
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(Type);
            bw.Write(Count);
        }

        public void Read(BinaryReader br)
        {
            Type = br.ReadByte();
            Count = br.ReadUInt16();
        }

        public override string ToString()
        {
            return string.Format("{0,4} {1}", Count, (DataItemType)Type);
        }
    }

    public struct CSD_PulseHeader
    {
        public UInt16 Count;

        public CSD_PulseHeader(int count)
        {
            App.DebugAssert(count >= 0 && count < 65535);
            Count = (UInt16)count;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(Count);
        }

        public void Read(BinaryReader br)
        {
            Count = br.ReadUInt16();
        }
        public override string ToString()
        {
            return string.Format("PulseHeader\n  Count {0}", Count);
        }
    }

    /// <summary>
    /// Six bytes on disk: the 16-bit output index, then the 32-bit pulse value.
    /// </summary>
    public struct CSD_PulseDef
    {
        public UInt16 OutputIndex;
        public UInt32 PulseValue;

        public CSD_PulseDef(int index, uint value)
        {
            App.DebugAssert(index >= 0 && index < 65535);
            OutputIndex = (ushort)index;
            PulseValue = value;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(OutputIndex);
            bw.Write(PulseValue);
        }

        public void Read(BinaryReader br)
        {
            OutputIndex = br.ReadUInt16();
            PulseValue = br.ReadUInt32();
        }
        public override string ToString()
        {
            return string.Format("  Output {0,4} Value {1}", OutputIndex, PulseValue);
        }
    }

    public struct CSD_StringHeader
    {
        public UInt16 Count;
        public CSD_StringHeader(int count)
        {
            App.DebugAssert(count >= 0 && count < 65535);
            Count = (ushort)count;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(Count);
        }

        public void Read(BinaryReader br)
        {
            Count = br.ReadUInt16();
        }
        public override string ToString()
        {
            return string.Format("StringHeader\n  Count {0}", Count);
        }
    }

    public struct CSD_StringDef
    {
        public UInt16 MaxLength;

        /// <summary>
        /// Stores one more than the given length and treats 0 as 80. Length 0 stores 81, length 20
        /// stores 21, and length 255 stores 256.
        /// </summary>
        public CSD_StringDef(int length)
        {
            App.DebugAssert(length < 256);
            if (length == 0) length = 80;
            MaxLength = (ushort)(length + 1);
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(MaxLength);
        }

        public void Read(BinaryReader br)
        {
            MaxLength = br.ReadUInt16();
        }

        public override string ToString()
        {
            return string.Format("  MaxLen {0}", MaxLength);
        }
    }
}
