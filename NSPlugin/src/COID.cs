/*
 * Packs an identifier into one 32-bit value: bits 0–15 hold an index, bits 16–23 a DataItemType,
 * and bits 24–27 a 4-bit field number. Constructors and MakeValue build the value, and the
 * properties read or rewrite one bit range while leaving the others intact. Equality, hashing and
 * ordering all compare only the raw value, so two separate instances with the same bits count as
 * the same key.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Globalization;

namespace NSPlugin
{

	public class CRTID : IEquatable<CRTID>, IComparable<CRTID>
	{
		public const int SizeOfIndex = 16;
		public const int SizeOfType = 8;
		public const int SizeOfField = 4;

		public const uint MaxIndex = 0xFFFF;
		public const uint MaxType = 0xFF;
		public const uint MaxField = 0xF;
		public const int FieldShift = 24;
		public const int TypeShift = SizeOfIndex;
		public const int IndexShift = 0;
		public const uint FieldMask = (MaxField << FieldShift);
		public const uint TypeMask = (MaxType << TypeShift);
		public const uint IndexMask = (MaxIndex << IndexShift);
		public const int TypeShiftForField = 8;

		private uint _rtidValue;

		/// <summary>
		/// Set value to 0 (empty).
		/// </summary>
		public CRTID()
		{
			_rtidValue = 0;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public CRTID(CRTID rtid)
		{
			_rtidValue = rtid.RawValue;
		}

		/// <summary>
		/// Construct an RTID from raw a raw value.
		/// </summary>
		public CRTID(uint value)
		{
			_rtidValue = value;
		}

		/// <summary>
		/// Construct an RTID from a hex string
		/// </summary>
		/// <param name="hexVal"></param>
		public CRTID(string hexVal)
		{
			// An empty string leaves the value at 0. A string that fails to parse also yields 0,
			// because TryParse zeroes its out value; it only trips the assert in debug builds.
			if (hexVal == "") return;
			bool success = uint.TryParse(hexVal, NumberStyles.HexNumber, null, out _rtidValue);
			Debug.Assert(success);
		}

		/// <summary>
		/// Construct an RTID from its component parts.
		/// </summary>
		public CRTID(DataItemType type, uint diIndex, byte fieldIndex)
		{
			_rtidValue = MakeValue(type, diIndex, fieldIndex);
		}

		/// <summary>
		/// Construct an RTID from its component parts.
		/// </summary>
		public CRTID(DataItemType type, uint index)
		{
			_rtidValue = MakeValue(type, index);
		}

		#region Value Properties

		private byte Info1
		{
			get { return (byte)((_rtidValue & FieldMask) >> FieldShift); }
		}

		private byte Info2
		{
			get { return (byte)((_rtidValue & TypeMask) >> TypeShift); }
		}

		public uint RawValue
		{
			get { return _rtidValue; }
			set { _rtidValue = value; }
		}

		public FieldType Field
		{
			get
			{
				Debug.Assert(RootType == DataItemType.Timer || RootType == DataItemType.Comm);
				if ((RootType != DataItemType.Timer) && (RootType != DataItemType.Comm))
					return FieldType.None;

				// For Timer and Comm items, the field is the 4-bit nibble plus the type byte
				// shifted up 8. For example, nibble 0x2 and type byte 0x03 give 0x302.
				uint fieldTypeLow = (_rtidValue & FieldMask) >> FieldShift;
				uint fieldTypeHigh = (_rtidValue & TypeMask) >> TypeShift;
				return (FieldType)(fieldTypeLow + (fieldTypeHigh << TypeShiftForField));
			}
			set
			{
				// Only the low 4 bits survive the FieldMask, so the type byte that the getter adds
				// back is left unchanged here.
				uint val = ((uint)value) & MaxType;
				_rtidValue = (_rtidValue & ~(FieldMask)) | ((uint)(val << FieldShift) & FieldMask);
			}

		}


		public DataItemType RootType
		{
			get { return (DataItemType)((_rtidValue & TypeMask) >> TypeShift); }
			set { _rtidValue = (_rtidValue & ~(TypeMask)) | ((uint)((byte)(value) << TypeShift) & TypeMask); }
		}

		// Extract each part of RTID
		public UInt32 Index
		{
			get { return _rtidValue & IndexMask; }
			// The value is masked before it is stored, so an index past 0xFFFF wraps. For example,
			// OffsetIndex(1) on 0xFFFF stores 0.
			set { _rtidValue = (_rtidValue & ~IndexMask) | (value & IndexMask); }
		}

		public string HexValue
		{
			get { return String.Format("{0:x8}", _rtidValue); }
		}


		public void OffsetIndex(uint offset)
		{
			// Advance the index by the specified amount
			Index += offset;
		}

		// return an offset RTID
		public CRTID GetOffsetRTID(uint offset)
		{
			// This builds through MakeValue with field 0, so the field nibble is not carried into
			// the new identifier.
			return new CRTID(RootType, Index + offset);
		}

		public bool IsEmpty
		{
			get { return _rtidValue == 0; }
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Internal method: generate the raw value from parts.
		/// </summary>

		public static uint MakeValue(DataItemType type, uint diIndex)
		{
			return MakeValue(type, diIndex, 0);
		}

		/// <summary>
		/// Each part is masked into its own range. For example, type 0x03, index 0x12 and field 2
		/// give 0x00030000 + 0x12 + 0x02000000 = 0x02030012.
		/// </summary>
		public static uint MakeValue(DataItemType type, uint diIndex, byte fieldIndex)
		{
			Debug.Assert(diIndex < MaxIndex);

			uint value = (uint)(byte)type << TypeShift;
			value += diIndex & MaxIndex;
			value += ((uint)(fieldIndex << FieldShift) & FieldMask);
			return value;
		}

		#endregion

		#region Serialize Overrides

		public override string ToString()
		{
			// The output shows the field nibble, the type byte and the index in that order, so
			// 0x02030012 prints as "2 03 0012".
			return $@"{Info1:x1} {Info2:x2} {Index:x4}";
		}

		#endregion

		#region Equality Members

		public override bool Equals(object rtid)
		{
			return Equals(rtid as CRTID);
		}

		public bool Equals(CRTID rtid)
		{
			if (ReferenceEquals(rtid, null)) return false;
			if (ReferenceEquals(rtid, this)) return true;
			return _rtidValue == rtid._rtidValue;
		}

		public static bool operator ==(CRTID lhs, CRTID rhs)
		{
			return ReferenceEquals(lhs,rhs) || (!ReferenceEquals(lhs,null) && lhs.Equals(rhs));
		}

		public static bool operator !=(CRTID lhs, CRTID rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// The hash depends only on RawValue, matching Equals so that equal identifiers hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = -55426706;
				hashCode = hashCode + RawValue.GetHashCode();
				return hashCode;
			}
		}

		#endregion
		#region "IComparable"
		//allow us to sort oids (in lists)
		public int CompareTo(CRTID other)
		{
			// Ordering is by the whole raw value. This sorts by field nibble first, then type,
			// then index.
			return _rtidValue.CompareTo(other._rtidValue);
		}
		#endregion
	}
}
