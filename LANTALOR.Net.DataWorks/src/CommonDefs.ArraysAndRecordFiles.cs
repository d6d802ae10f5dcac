/*
 * Defines fixed-layout binary records for array definitions, initial values, record template
 * metadata and a real-time database file, each written and read field by field through
 * BinaryWriter and BinaryReader in little-endian order. Header structs carry a count that tells
 * how many definition entries follow. Each Read must consume the same fields, in the same order
 * and widths, that the matching Write emits, or every later record is misaligned. The two
 * string-value structs only write, and each ToString gives a hex or decimal dump for inspection.
 */
using System;
using System.IO;
using System.Text;

using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataWorks {
    /// <summary>
    /// Two-byte count that precedes the array definitions.
    /// </summary>
    public struct CSD_ArrayHeader {
        public ushort Count;
        
        public CSD_ArrayHeader(int count) {
            // Keeps count within ushort range so the cast below cannot wrap; 70000, for example,
            // would become 4464.
            App.DebugAssert((count >= 0) && (count < 65535));
            Count = (ushort)count;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(Count);
        }

        public void Read(BinaryReader br) {
            Count = br.ReadUInt16();
        }

        public override string ToString() {
            return $"ArrayHeader\n  Count {Count}";
        }
    }

    /// <summary>
    /// Each entry takes 12 bytes on disk: a 4-byte RTID followed by four 2-byte values.
    /// </summary>
    public struct CSD_ArrayDef {
        public CRTID RTID;
        public ushort Count;
        public ushort Dim1Size;
        public ushort Dim2Size;
        public ushort Dim3Size;


        public CSD_ArrayDef(CRTID rtid, ushort count, ushort firstDim, ushort secondDim, ushort thirdDim) {
            RTID = rtid;
            Count = count;
            Dim1Size = firstDim;
            Dim2Size = secondDim;
            Dim3Size = thirdDim;
        }

        public void Write(BinaryWriter bw) {
            // Read takes these bytes back with ReadUInt32, so this write must produce exactly 4
            // bytes.
            bw.Write(RTID.RawValue);
            bw.Write(Count);
            bw.Write(Dim1Size);
            bw.Write(Dim2Size);
            bw.Write(Dim3Size);
        }

        public void Read(BinaryReader br) {
            RTID = new CRTID(br.ReadUInt32()); 
            Count = br.ReadUInt16();
            Dim1Size = br.ReadUInt16();
            Dim2Size = br.ReadUInt16();
            Dim3Size = br.ReadUInt16();
        }

        public override string ToString() {
            return string.Format("  {0:x8} {1} [{2}][{3}][{4}]", RTID.RawValue, Count, Dim1Size, Dim2Size, Dim3Size);
        }
    }

    /// <summary>
    /// Unlike CSD_ArrayHeader, the count here is a uint and takes 4 bytes on disk, although the
    /// constructor still limits it to below 65535.
    /// </summary>
    public struct CSD_InitialValHeader {
        public uint Count;
        
        public CSD_InitialValHeader(int count) {
            App.DebugAssert((count >= 0) && (count < 65535));
            // The value is cast to ushort and then widened back to uint for the field.
            Count = (ushort)count;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(Count);
        }

        public void Read(BinaryReader br) {
            Count = br.ReadUInt32();
        }

        public override string ToString() {
            return string.Format("InitialValueHeader\n  Count {0}", Count);
        }
    }

    /// <summary>
    /// Every entry takes 12 bytes: a 4-byte RTID plus 8 value bytes, holding either a double or an
    /// int followed by 4 zero bytes.
    /// </summary>
    public struct CSD_InitialValDef {
        public CRTID RTID;
        public bool IsFloat;
        public int IntVal;
        public double FloatVal;

        public CSD_InitialValDef(CRTID rtid, int value) {
            RTID = rtid;
            IsFloat = false;
            FloatVal = 0.0;
            IntVal = value;
        }

        public CSD_InitialValDef(CRTID rtid, double value) {
            RTID = rtid;
            IsFloat = true;
            IntVal = 0;
            FloatVal = value;
        }

        /// <summary>
        /// The literal 0 in the padding write is an int, so it adds exactly 4 bytes.
        /// </summary>
        public void Write(BinaryWriter bw) {
            bw.Write(RTID.RawValue);
            if (IsFloat) {
                bw.Write(FloatVal);
            } else {
                bw.Write(IntVal);
                // add 4 bytes worth of padding to make it the same
                // size as a floating-point entry (easier than changing all
                // of the NW code)...
                bw.Write(0);
            }
        }

        /// <summary>
        /// No IsFloat flag is stored in the file, so Read chooses the form from the RTID's root
        /// type and sets IsFloat to match.
        /// </summary>
        public void Read(BinaryReader br) {
            RTID = new CRTID(br.ReadUInt32());
            // must read float value if this is the root float type, since we always save
            // the same 8 bytes anyway.
            if (RTID.RootType == DataItemType.Float) {
                FloatVal = br.ReadDouble();
                IsFloat = true;
            } else {
                IntVal = br.ReadInt32();
                IsFloat = false;
                // Padding
                br.ReadUInt32();
            }
        }

        public override string ToString() {
            // A float is shown as its stored 64-bit pattern: it is put into
            // DataItemValue.fFloatValue, and lLongFloat is printed as 16 hex digits.
            if (RTID.RootType == DataItemType.Float) {
                var un = new DataItemValue();
                un.fFloatValue = FloatVal;
                return string.Format("  {0:x8} {1:x16}", RTID.RawValue, un.lLongFloat);
            } else {
                return string.Format("  {0:x8} {1:x8}", RTID.RawValue, IntVal);
            }
        }
    }

    /// <summary>
    /// Four-byte count for the string entries; this struct has no Read.
    /// </summary>
    public struct CSD_InitialStringValHeader {
        public uint Count;

        public CSD_InitialStringValHeader(int count) {
            App.DebugAssert((count >= 0) && (count < 65535));
            Count = (ushort)count;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(Count);
        }
    }

    /// <summary>
    /// A variable-length entry made of a 4-byte RTID, a 2-byte Length and then the string's bytes.
    /// </summary>
    public struct CSD_InitialStringValDef {
        public CRTID RTID;
        public ushort Length;
        public string StringVal;

        public CSD_InitialStringValDef(CRTID rtid, string stringVal) {
            RTID = rtid;
            // Length counts UTF-16 characters, not bytes; "abc" gives Length 3 followed by 6
            // bytes. A null stringVal throws here.
            Length = (ushort)stringVal.Length;
            StringVal = stringVal;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(RTID.RawValue);
            bw.Write(Length);
            // The default UnicodeEncoding is little-endian UTF-16, and GetBytes adds no byte order
            // mark, so exactly 2 × Length bytes follow.
            var enc = new UnicodeEncoding();
            byte[] strBytes = enc.GetBytes(StringVal);
            bw.Write(strBytes);
        }
    }

    // Record Template Metadata File Header
    public struct RTM_HEADER {
        /// <summary>
        /// The header takes 8 bytes: a 4-byte signature, a 2-byte version and a 2-byte count.
        /// </summary>
        public uint Signature;
        public ushort Version;
        public ushort Count;

        public RTM_HEADER(uint sig, ushort ver, ushort count) {
            Signature = sig;
            Version = ver;
            Count = count;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(Signature);
            bw.Write(Version);
            bw.Write(Count);
        }

        public void Read(BinaryReader br) {
            Signature = br.ReadUInt32();
            Version = br.ReadUInt16();
            Count = br.ReadUInt16();
        }

        public override string ToString() {
            return string.Format("File Header\n  {0:x8} {1} {2} items", Signature, Version, Count);
        }
    }

    /// <summary>
    /// Each entry takes 10 bytes on disk: the 4-byte old OID, the 4-byte RTID and a 2-byte Count.
    /// The 64-bit OID itself is not written, and Read rebuilds it from OldOID.
    /// </summary>
    public struct RTM_DEF {
        public COID OID;
        public uint OldOID;		// place holder for right now, until we can totally convert to the new 64-bit OID...
        public CRTID RTID;
        public int Count;

        public RTM_DEF(COID oid, CRTID rtid, int maxStrLen) {
            OID = oid;
            OldOID = OID.GetOldOIDValue();
            RTID = rtid;
            // Count holds the maxStrLen argument.
            Count = maxStrLen;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(OldOID);
            bw.Write(RTID.RawValue);
            // Count is an int but is truncated to 2 bytes; 70000 would be stored as 4464.
            bw.Write((ushort) Count);
        }

        public void Read(BinaryReader br) {
            OldOID = br.ReadUInt32();
            OID = new COID(OldOID);
            RTID = new CRTID(br.ReadUInt32());
            Count = br.ReadUInt16();
        }

        public override string ToString() {
            return string.Format("File Header\n  {0:x8} {1:x8} {2}", OID.GetOldOIDValue(), RTID.RawValue, Count);
        }
    }

    // Real Time Elliptical (or Circular) Database File Header
    public struct RET_HEADER {
        public const uint RETSIG = 0x30544552;	// 'RET0';
        public const ushort RETVER = 003;
        /// <summary>
        /// The header takes 16 bytes: signature 4, version 2, time 4, date 4 and count 2. The
        /// constructor fills Signature and Version from the constants, while Read accepts whatever
        /// values are in the file without checking them.
        /// </summary>
        public uint Signature;
        public ushort Version;
        public uint Time;
        public uint Date;
        public ushort Count;

        public RET_HEADER(uint time, uint date, ushort count) {
            Signature = RET_HEADER.RETSIG;
            Version = RET_HEADER.RETVER;
            Time = time;
            Date = date;
            Count = count;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(Signature);
            bw.Write(Version);
            bw.Write(Time);
            bw.Write(Date);
            bw.Write(Count);
        }

        public void Read(BinaryReader br) {
            Signature = br.ReadUInt32();
            Version = br.ReadUInt16();
            Time = br.ReadUInt32();
            Date = br.ReadUInt32();
            Count = br.ReadUInt16();
        }

        public override string ToString() {
            // Time and Date are printed as plain decimal numbers, with no formatting.
            return string.Format("File Header\n  {0} {1} {2}:{3} {4} items", Signature, Version, Time, Date, Count);
        }
    }

    // Real Time Elliptical Database Entry in Database File
    public struct RET_ENTRY {
        /// <summary>
        /// Each entry takes 13 bytes: a 4-byte old OID, a 1-byte type and an 8-byte raw value.
        /// </summary>
        public COID OID;
        public DataItemType Type;
        public UInt64 Value;

        public RET_ENTRY(COID oid, DataItemType type, UInt64 value) {
            OID = oid;
            Type = type;
            Value = value;
        }

        public void Write(BinaryWriter bw) {
            bw.Write(OID.GetOldOIDValue());
            // Only the low 8 bits of the type are stored, and Read casts that byte back to
            // DataItemType.
            bw.Write((byte)Type);
            bw.Write(Value);
        }

        public void Read(BinaryReader br) {
            OID = new COID(br.ReadUInt32());
            Type = (DataItemType)br.ReadByte();
            Value = br.ReadUInt64();
        }

        public override string ToString() {
            return string.Format("File Header\n  {0:x8} {1} {2:x16}", OID.GetOldOIDValue(), Type, Value);
        }
    }
}
