/*
 * Packs a data item reference into one 32-bit unsigned value: bits 0–15 hold an index, bits 16–23
 * a DataItemType byte and bits 24–27 a four-bit field number, while bits 28–31 fall under no mask.
 * Constructors, MakeValue and the property setters build or rewrite those ranges with masks, and
 * the getters, ToString and HexValue read them back. Equality, hashing and ordering all use the
 * raw word alone, so two instances with the same bits are interchangeable.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace LANTALOR.Net.Utilities
{
    public class CRTID : IEquatable<CRTID>, IComparable<CRTID>
    {
        public const int        SizeOfIndex = 16;
        public const int        SizeOfType = 8;
        public const int        SizeOfField = 4;

        /// <summary>
        /// In hex the three limits are 0xFFFF, 0xFF and 0xF.
        /// </summary>
        public const uint       MaxIndex = (uint)(1 << SizeOfIndex) - 1; // 0x0000'0000...0000'0000'1111'1111'1111'1111
        public const uint       MaxType = (uint)(1 << SizeOfType) - 1; // 0x0000'0000...0000'0000'0000'0000'1111'1111
        public const uint       MaxField = (uint)(1 << SizeOfField) - 1; // 0x0000'0000...0000'0000'0000'0000'0000'1111
        public const int        FieldShift = 24;
        public const int        TypeShift = 16;
        public const int        IndexShift = 0;
        /// <summary>
        /// Placed at their shifts the masks are 0x0F000000, 0x00FF0000 and 0x0000FFFF, so the three
        /// ranges never overlap.
        /// </summary>
        public const uint       FieldMask = MaxField << FieldShift;
        public const uint       TypeMask = MaxType << TypeShift;
        public const uint       IndexMask = MaxIndex << IndexShift;  // 0x0000'0000...0000'0000'1111'1111'1111'1111
        /// <summary>
        /// Shift applied to the type byte when Field combines it with the four-bit field number.
        /// </summary>
        public const int        TypeShiftForField = SizeOfType;

        /// <summary>
        /// The whole identifier; every property below reads or rewrites part of this one word.
        /// </summary>
        uint                    _rtidValue;

        //Constructors
        public CRTID()
        {
            _rtidValue = 0;
        }

        public CRTID(CRTID rtid)
        {
            // Copies only the bits; a null argument throws NullReferenceException.
            _rtidValue = rtid.RawValue;
        }

        public CRTID(uint value)
        {
            _rtidValue = value;
        }

        public CRTID(string hexVal)
        {
            // An empty string leaves the value at zero, which IsEmpty reports as empty.
            if (hexVal == "") return;
            // Accepts bare hex digits with no "0x" prefix, so "1020010" gives 0x01020010; on
            // failure TryParse writes zero, and only debug builds stop at the assertion.
            bool success = UInt32.TryParse(hexVal, System.Globalization.NumberStyles.HexNumber, null, out _rtidValue);
            Debug.Assert(success);
        }

        public CRTID(DataItemType type, uint diIndex, byte fieldIndex)
        {
            _rtidValue = MakeValue(type, diIndex, fieldIndex);
        }

        public CRTID(DataItemType type, uint index)
        {
            _rtidValue = MakeValue(type, index);
        }

        //Private properties
        private byte Info1 => (byte)((_rtidValue & FieldMask) >> FieldShift);
        private byte Info2 => (byte)((_rtidValue & TypeMask) >> TypeShift);

        //Properties
        public uint RawValue
        {
            get { return _rtidValue; }
            set { _rtidValue = value; }
        }       

        public FieldType Field
        {
            get
            {
                // Only Timer and Comm items carry a field number; other types yield None in
                // release builds after the debug assertion.
                Debug.Assert(RootType == DataItemType.Timer || RootType == DataItemType.Comm);
                if (RootType != DataItemType.Timer && RootType != DataItemType.Comm) return FieldType.None;
                uint data = (_rtidValue & FieldMask) >> FieldShift;
                uint type = (_rtidValue & TypeMask) >> TypeShift;
                // The type byte is shifted left eight bits above the nibble, so type 0x05 with
                // field 3 gives FieldType 0x503.
                return (FieldType)(data + (type << TypeShiftForField));
            }
            set
            {
                // Keeps only the low four bits of value: 0x503 becomes 0x03 after the byte mask,
                // then 0x03000000 after the shift and FieldMask. Type and index are not touched.
                uint encoded = (((uint)value & MaxType) << FieldShift) & FieldMask;
                // 0xf0ffffff clears bits 24–27 and keeps every other bit, including bits 28–31.
                _rtidValue = (_rtidValue & 0xf0ffffff) | encoded;
            }
        }

        public DataItemType RootType
        {
            get { return (DataItemType)(byte)((_rtidValue & TypeMask) >> TypeShift);  } 
            set
            {
                // Clears bits 16–23 and writes the low byte of the enum there; field and index
                // bits are kept.
                unchecked { _rtidValue = (_rtidValue & 0xff00ffff) | ((uint)((byte)value << TypeShift)); }
            }
        }

        public uint Index
        {
            get { return _rtidValue & MaxIndex; }
            set
            {
                // Only the low 16 bits of value are stored, so 0x10005 becomes 5.
                unchecked { _rtidValue = (_rtidValue & 0xffff0000) | value & MaxIndex; }
            }
        }

        public string HexValue
        {
            get { return $"{_rtidValue:x8}"; }
        }

        public void OffsetIndex(uint offset)
        {
            // Goes through the Index setter, so the sum wraps within 16 bits (0xFFFF plus 2 gives
            // 1) and type and field stay as they were.
            Index += offset;
        }

        public CRTID GetOffsetRTID(uint offset)
        {
            // Builds a fresh value from type and index only, so the field nibble and bits 28–31
            // come back as zero. A sum reaching 0xFFFF trips MakeValue's debug assertion.
            return new CRTID(RootType, Index + offset);
        }

        public bool IsEmpty
        {
            // Type 0 with index 0 and no field is indistinguishable from an empty identifier.
            get { return(_rtidValue == 0); }
        }

        //Static methods
        public static uint MakeValue(DataItemType type, uint diIndex)
        {
            return MakeValue(type, diIndex, 0);
        }

        public static uint MakeValue(DataItemType type, uint diIndex, byte fieldIndex)
        {
            // Debug builds reject 0xFFFF itself as well as larger indexes; release builds mask the
            // index to 16 bits.
            Debug.Assert(diIndex < MaxIndex);
            // The parts occupy separate bit ranges, so addition acts as OR: type 2, index 0x10,
            // field 1 gives 0x01020010. The shift binds before & FieldMask, keeping the low four
            // bits of fieldIndex.
            return (((uint)(byte)type) << TypeShift) + (diIndex & MaxIndex) + ((uint)fieldIndex << FieldShift & FieldMask); 
        }

        //Overrides
        public override string ToString()
        {
            // Prints field nibble, type byte and index, so 0x01020010 shows as "1 02 0010". Bits
            // 28–31 appear only in HexValue.
            return $"{Info1:x1} {Info2:x2} {Index:x4}";
        }

        //IEquatable<CRTID> implementation
        public override bool Equals(object rtid)
        {
            // A non-CRTID argument becomes null through as, so it compares unequal.
            return Equals(rtid as CRTID);
        }

        public bool Equals(CRTID rtid)
        {
            if (rtid is null) return false;
            if (ReferenceEquals(rtid, this)) return true;
            return _rtidValue == rtid._rtidValue;
        }

        public static bool operator ==(CRTID lhs, CRTID rhs)
        {
            if (lhs is null) return rhs is null; // Four cases: one or both null
            return lhs.Equals(rhs); // One or both non-null
        }

        public static bool operator !=(CRTID lhs, CRTID rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Derived only from the raw value, matching Equals. Changing any property of an
            // instance held as a dictionary or set key changes its hash.
            return -55426706 + RawValue.GetHashCode();
        }

        //IComparable<CRTID> implementation
        public int CompareTo(CRTID other)
        {
            // Orders by raw value, so the field nibble counts most, then type, then index. other
            // must not be null.
            return _rtidValue.CompareTo(other._rtidValue);
        }
    }
}
