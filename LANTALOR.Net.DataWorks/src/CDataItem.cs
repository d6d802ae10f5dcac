/*
 * Wraps one typed data-set row describing a PLC-style data item and adds typed identity objects,
 * array and initial-value helpers, and static type-classification tables. Most simple properties
 * read and write the row's columns directly. The OID, FCOID, TypeOID, RTID and ArrayRTID
 * properties also keep a parsed object cached in a private field, and each write pushes its
 * HexValue string back into the row. Row-loading constructors parse those hex strings and then
 * accept changes, so HasChanges reflects only later edits. The DEBUG define keeps Debug.Assert
 * calls in this file active in every build configuration.
 */
#define DEBUG
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
	public class CDataItem
	{
		/// <summary>
		/// The backing row every column property reads from and writes to; it must be assigned
		/// before any of those properties is touched, which is why every constructor and Initialize
		/// set it first.
		/// </summary>
		public LantalorDataSet.DV_DataItemRow Row { get; private set; }

		/// <summary>
		/// Parsed identity objects cached alongside their hex-string columns; the public setters
		/// keep each pair in step.
		/// </summary>
		COID _oid;
		COID _fcOID;
		COID _typeOID;
		CRTID _rtid;
		CRTID _arrayRTID;

		/// <summary>
		/// Private views of the raw hex-string columns, used by the row constructor to rebuild the
		/// cached identity objects.
		/// </summary>
		string _oidValue { get { return Row.OID; } set { Row.OID = value; } }
		string _fcOIDValue { get { return Row.FCOID; } set { Row.FCOID = value; } }
		string _typeOIDValue { get { return Row.TypeOID; } set { Row.TypeOID = value; } }
		string _rtidValue { get { return Row.RTID; } set { Row.RTID = value; } }
		string _arrayRTIDValue { get { return Row.ArrayRTID; } set { Row.ArrayRTID = value; } }
		public int LogicalIndex { get { return Row.LogicalIndex; } set { Row.LogicalIndex = value; } }
		public string Tagname { get { return Row.Tagname; } set { Row.Tagname = value; } }
		public int DisplayOrder { get { return Row.DisplayOrder; } set { Row.DisplayOrder = value; } }
		public string InitValueString { get { return Row.InitialValue; } set { Row.InitialValue = value; } }
		public bool ReadOnly { get { return Row.ReadOnly; } set { Row.ReadOnly = value; } }
		public bool Retentive { get { return Row.Retentive; } set { Row.Retentive = value; } }
		public string Description { get { return Row.Description; } set { Row.Description = value; } }
		public string IOMapping { get { return Row.IOMapping; } set { Row.IOMapping = value; } }
		public int MaxStringLen { get { return Row.MaxStringLen; } set { Row.MaxStringLen = value; } }
		/// <summary>
		/// The enum is stored in an int column; reading narrows through byte before converting back
		/// to the enum.
		/// </summary>
		public DataItemType ArrayType { get { return (DataItemType)(byte)Row.ArrayType; } set { Row.ArrayType = (int)value; } }
		/// <summary>
		/// Array length kept in the row as text; an empty string means no size. GetArraySize and
		/// SetArraySize convert between this text and the ArraySize property.
		/// </summary>
		string _arraySize { get { return Row.ArraySize; } set { Row.ArraySize = value; } }
		public ParamPassBy PassBy { get { return (ParamPassBy)(byte)Row.PassBy; } set { Row.PassBy = (int)value; } }

        public COID OID { get { return _oid; } set
			{
				// When the new value equals the cached one, neither the field nor the row column
				// is written.
				if (_oid == value) return;
				_oid = value;
				_oidValue = value.HexValue;
			} }
		public COID FCOID
		{
			get { return _fcOID; } set
			{
				if (_fcOID == value) return;
				_fcOID = value;
				_fcOIDValue = value.HexValue;
			}
		}
		public COID TypeOID
		{
			get { return _typeOID; } set
			{
				if (_typeOID == value) return;
				_typeOID = value;
				_typeOIDValue = value.HexValue;
			}
		}
		public CRTID RTID
		{
			get { return _rtid; } set
			{
				if (_rtid == value) return;
				_rtid = value;
				_rtidValue = value.HexValue;
			}
		}
		public CRTID ArrayRTID
		{
			get { return _arrayRTID; } set
			{
				if (_arrayRTID == value) return;
				_arrayRTID = value;
				_arrayRTIDValue = value.HexValue;
			}
		}
		/// <summary>
		/// True whenever the row is not Unchanged, including a new row that has not been accepted
		/// yet.
		/// </summary>
		public bool HasChanges { get { return Row.RowState != DataRowState.Unchanged; } }		

		/// <summary>
		/// Defaults to 1; the row-less constructors overwrite it with 0 or 1, while the copy
		/// constructor leaves the default.
		/// </summary>
		public int ArrayDims { get; private set; } = 1;
		public int ArraySize { get; private set; }
		public DISubType SubType { get; set; }

        public DataItemType BaseType { get { return OID.BaseType; } }
		public DataItemType RootType { get { return OID.RootType; } }
		/// <summary>
		/// For Local and Param items the underlying data type is carried in the OID's Info3 byte
		/// rather than in its root type, so it is cast back to the enum here; for any other root
		/// type the root type itself is returned.
		/// </summary>
		public DataItemType DataType
		{
			get
			{
				if (RootType == DataItemType.Local || RootType == DataItemType.Param)
					return (DataItemType)OID.Info3;
				return RootType;
			}
		}
		/// <summary>
		/// For Param or Local roots this yields the root type itself; otherwise it yields the base
		/// type.
		/// </summary>
		public DataItemType DataType2
		{
			get
			{
				if (RootType == DataItemType.Param || RootType == DataItemType.Local)
					return OID.RootType;
				return BaseType;
			}
		}
		/// <summary>
		/// Plain dictionary lookups, so they throw KeyNotFoundException for types with no entry,
		/// such as Struct, Comm, Axis or Null.
		/// </summary>
		public DataItemFilter BaseFilter { get { return DIFilter[OID.BaseType]; } }
		public DataItemFilter RootFilter { get { return DIFilter[OID.RootType]; } }

		/// <summary>
		/// Maps item types to filter categories. The three timer kinds collapse into Timer, the
		/// four scalar constants into Constant, and StringConst keeps its own category. The
		/// dictionary is public, static and mutable, so every instance shares it.
		/// </summary>
		public static Dictionary<DataItemType, DataItemFilter> DIFilter = new Dictionary<DataItemType, DataItemFilter>
		{
			{ DataItemType.Array, DataItemFilter.Array },
			{ DataItemType.Byte, DataItemFilter.Byte },
			{ DataItemType.Flag, DataItemFilter.Flag },
			{ DataItemType.Counter, DataItemFilter.Counter },
			{ DataItemType.Float, DataItemFilter.Float },
			{ DataItemType.Input, DataItemFilter.Input },
			{ DataItemType.Local, DataItemFilter.Local },
			{ DataItemType.Number, DataItemFilter.Number },
			{ DataItemType.Output, DataItemFilter.Output },
			{ DataItemType.Param, DataItemFilter.Param },
			{ DataItemType.Register, DataItemFilter.Register },
			{ DataItemType.String, DataItemFilter.String },
			{ DataItemType.System, DataItemFilter.System },
			{ DataItemType.Timer, DataItemFilter.Timer },
			{ DataItemType.OffDelayTimer, DataItemFilter.Timer },
			{ DataItemType.OnDelayTimer, DataItemFilter.Timer },
			{ DataItemType.RetentiveTimer, DataItemFilter.Timer },
			{ DataItemType.IntegerConst, DataItemFilter.Constant },
			{ DataItemType.AsciiConst, DataItemFilter.Constant },
			{ DataItemType.ByteConst, DataItemFilter.Constant },
			{ DataItemType.FloatConst, DataItemFilter.Constant },
			{ DataItemType.StringConst, DataItemFilter.StringConst },
		};
		public CDataItem Parent { get; set; }

		/// <summary>
		/// Array geometry for up to three dimensions plus a maximum string size; only the row
		/// constructor fills these, and GetElementCount reads them.
		/// </summary>
		public ushort a_ElementCount { get; set; }
		public ushort a_DimensionCount { get; set; }
		public ushort a_SizeDimension1 { get; set; }
		public ushort a_SizeDimension2 { get; set; }
		public ushort a_SizeDimension3 { get; set; }
		public ushort a_MaxStringSize { get; set; }

		public DataItemValue InitialDataValue { get { return _initialDataValue; } }
		public double InitialFloatValue
		{
			get
			{
				// Returns 0.0 unless the item is Float and the text parses as a double in the
				// current culture; for example "2.5" gives 2.5 and "abc" gives 0.0.
				if (DataType == DataItemType.Float && double.TryParse(InitValueString, out double d))
				{
					return d;
				}
				return 0.0;
			}
			set
			{
				// Formats with the current culture, which matches the culture double.TryParse uses
				// when reading the value back.
				InitValueString = $"{value}";
			}
		}
		public int InitialIntegerValue
		{
			get
			{
				// Float and String items always read as 0, as does any text that is not a whole
				// number; for example "12" gives 12 and "1.5" gives 0.
				if (DataType != DataItemType.Float && DataType != DataItemType.String && int.TryParse(InitValueString, out int i))
				{
					return i;
				}
				return 0;
			}
			set
			{
				InitValueString = $"{value}";
			}
		}
		public string InitialStringValue
		{
			get
			{
				if (DataType == DataItemType.String)
					return InitValueString;
				return "";
			}
			set
			{
				// A null value is stored as an empty string, so the column never receives null
				// through this setter.
				InitValueString = value ?? "";
			}
		}
		#region Initial value handling

		/// <summary>
		/// Chooses by base type. Strings return the value captured when the row was loaded, not the
		/// current InitValueString. Inputs always return an empty string. Floats return "0" when
		/// the cached parsed value is zero, and all other types return the raw text.
		/// </summary>
		public string GetInitialValueString()
		{
			switch (BaseType)
			{
				case DataItemType.String:
					return _initialStringValue;
				case DataItemType.Input:
					return "";
				case DataItemType.Float:
					return _initialDataValue.IsZero() ? "0" : InitValueString;
				default:
					return InitValueString;
			}
		}

		public void UpdateInitialDataValue()
		{
			// Rebuilds the cached parsed value from the current text and root type; call it after
			// changing InitValueString so GetInitialValueString's zero test for floats sees the
			// new value.
			_initialDataValue = new DataItemValue(InitValueString, RootType);
		}

		public bool HasInitialValue()
		{
			// Only the exact texts "0" and "0.0" (after trimming) count as no value, besides empty
			// text; " 0 " gives false but "0.00" gives true.
			var val = InitValueString.Trim();
			return !String.IsNullOrEmpty(val) && val != "0.0" && val != "0";
		}
        #endregion

		/// <summary>
		/// Two items are equal when their OIDs compare equal, even if they wrap different rows; two
		/// nulls are equal and null never equals a non-null item.
		/// </summary>
		public static bool operator ==(CDataItem di1, CDataItem di2)
		{
			if (ReferenceEquals(di1, di2)) return true;
			if (di1 is null || di2 is null) return false;

			return di1.OID == di2.OID;
		}
		public static bool operator !=(CDataItem di1, CDataItem di2)
		{
			return !(di1 == di2);
		}
		public override bool Equals(object obj)
		{
			if (!(obj is CDataItem)) return false;
			var item = (CDataItem)obj;
			return this == item;
		}
		/// <summary>
		/// Hashes the OID only, consistent with the OID-based equality above.
		/// </summary>
		public override int GetHashCode()
		{
			return OID.GetHashCode();
		}

        public CDataItem()
		{
			// Do not call this outside the DataItemFactory;
		}

        /// <summary>
        /// Creates a fresh row and fills every column with an empty or zero default through the
        /// property setters, so the row holds valid hex strings for every identity column.
        /// </summary>
        public CDataItem(LantalorDataSet lantalorDS)
		{
			Row = lantalorDS.DV_DataItem.NewDV_DataItemRow();

			OID = new COID();
			FCOID = new COID();
			LogicalIndex = 0;
			Tagname = "";
			InitValueString = "";
			ReadOnly = false;
			Retentive = false;
			Description = "";
			TypeOID = new COID();
			RTID = new CRTID();
			IOMapping = "";
			MaxStringLen = 0;
			ArrayType = DataItemType.Null;
			ArrayRTID = new CRTID();
			ArrayDims = 0;
			_arraySize = "";
			ArraySize = 0;
			PassBy = ParamPassBy.Undefined;
		}

        /// <summary>
        /// Builds a new item whose OID encodes the base type, root type and index. For example,
        /// baseType Array, rootType Number and arraySize 10 give ArrayType Number, ArrayDims 1, the
        /// text "10" and ArraySize 10. A non-array with arraySize 5 still stores the text "5", but
        /// ArraySize comes out 0 because GetArraySize only counts arrays.
        /// </summary>
        public CDataItem(LantalorDataSet lantalorDS, DataItemType baseType, DataItemType rootType, int index, int arraySize = 0)
		{
			Row = lantalorDS.DV_DataItem.NewDV_DataItemRow();
			// OID must be set before GetArraySize runs further down, because that method checks
			// OID.BaseType.
			OID = new COID(ObjectType.DataItem, (byte)baseType, (byte)rootType, (uint)index);
			FCOID = new COID();
			LogicalIndex = 0;
			Tagname = "";
			InitValueString = "";
			ReadOnly = false;
			Retentive = false;
			Description = "";
			TypeOID = GenerateTypeOID(baseType);
			RTID = new CRTID();
			IOMapping = "";
			MaxStringLen = 0;
			ArrayType = baseType == DataItemType.Array ? rootType : DataItemType.Null;
			ArrayRTID = new CRTID();
			ArrayDims = arraySize == 0 ? 0 : 1;
			_arraySize = arraySize == 0 ? "" : $"{arraySize}";
			ArraySize = GetArraySize();
			PassBy = ParamPassBy.Undefined;
		}
        /// <summary>
        /// Wraps an existing row: the cached identity objects are rebuilt from the row's hex
        /// strings, and because those setters write the strings back, AcceptChanges is called so
        /// the row starts as Unchanged.
        /// </summary>
        public CDataItem(LantalorDataSet.DV_DataItemRow diRow)
		{
			Row = diRow;
			OID = new COID(_oidValue);
			FCOID = new COID(_fcOIDValue);
			TypeOID = new COID(_typeOIDValue);
			RTID = new CRTID(_rtidValue);
			ArrayRTID = new CRTID(_arrayRTIDValue);
			Row.AcceptChanges();

			// Captures the loaded initial value once; GetInitialValueString returns this copy for
			// string items even if InitValueString changes later.
			_initialStringValue = diRow.InitialValue ?? "";

			// Float items parse the text as a double and other types as an int; unparsable text
			// leaves the cached value as it was.
			if (BaseType == DataItemType.Float)
			{
                if (double.TryParse(_initialStringValue, out double d))
                    _initialDataValue.fFloatValue = d;
            }
            else { 
				if (int.TryParse(_initialStringValue, out int i))
                    _initialDataValue.lNumberTimerValue = i;
            }

			ArrayDims = 1;
			ArraySize = GetArraySize();

			// Describes the item as a single dimension of ArraySize elements. The ushort casts
			// keep only the low 16 bits, so a size of 70000 would become 4464.
			a_SizeDimension1 = (ushort)ArraySize;
			a_SizeDimension2 = 0;
			a_SizeDimension3 = 0;
			a_DimensionCount = 1;
			a_MaxStringSize = (ushort)MaxStringLen;
			// Runs after DimensionCount is set to 1, so the element count equals a_SizeDimension1.
			a_ElementCount = GetElementCount();
		}

		/// <summary>
		/// Copies the source's column values into a new row taken from the same data set's table,
		/// so edits to the copy never touch the source row. ArrayRTID is copied only when the
		/// source has one, and ArrayDims, SubType, Parent and the a_ geometry fields are not
		/// copied.
		/// </summary>
		public CDataItem(CDataItem di)
		{
			var lantalorDS = (LantalorDataSet)di.Row.Table.DataSet;
			Row = lantalorDS.DV_DataItem.NewDV_DataItemRow();

			OID = new COID(di.OID);
			LogicalIndex = di.LogicalIndex;
			Tagname = di.Tagname;
			RTID = new CRTID(di.RTID);
			IOMapping = di.IOMapping;
			if (di.ArrayRTID != null)
				ArrayRTID = new CRTID(di.ArrayRTID);
			FCOID = new COID(di.FCOID);
			InitValueString = di.InitValueString;
			ReadOnly = di.ReadOnly;
			Retentive = di.Retentive;
			Description = di.Description;
			TypeOID = new COID(di.TypeOID);
			MaxStringLen = di.MaxStringLen;
			ArrayType = di.ArrayType;
			_arraySize = di._arraySize;
			ArraySize = di.ArraySize;
			PassBy = di.PassBy;
		}

		/// <summary>
		/// Set to true once the item is deleted; IsDeleted and IsUndefined both report this flag.
		/// </summary>
		protected internal bool m_btDeleted;							// TRUE after delete is done

        protected DataItemValue _initialDataValue;
        protected string _initialStringValue;

        #region Constructor helper

        /// <summary>
        /// Attaches a row and sets the core columns in one call; Row is assigned first because
        /// every following setter writes into it.
        /// </summary>
        protected void Initialize(LantalorDataSet.DV_DataItemRow row, DataItemType eType, string csTagname, string csDescription, int logicalIndex,
            COID oid, COID oidType, string csInitialValue, bool bRetentive, bool bReadOnly)
		{
			Row = row;
            InitValueString = csInitialValue;
			Tagname = csTagname;
			Description = csDescription;
			LogicalIndex = logicalIndex;
			OID = oid;
			TypeOID = oidType;
			Retentive = bRetentive;
			ReadOnly = bReadOnly;
		}
        #endregion

        #region Virtual methods

        #region Basic utilities

        /* ////////////////////////////// Info ////////////////////////////// */
        ushort GetElementCount()
		{
			// Multiplies the dimension sizes that are in use: with 2 dimensions sized 3 and 4 it
			// gives 12. The arithmetic is unchecked ushort math, so a product above 65535 wraps,
			// for example 300 × 300 gives 24464.
			ushort awElements = a_SizeDimension1;
			if (a_DimensionCount >= 2)
				awElements *= a_SizeDimension2;
			if (a_DimensionCount == 3)
				awElements *= a_SizeDimension3;
			return awElements;
		}
		/// <summary>
		/// Struct and Comm types get a type OID whose base type is Struct and whose root type is
		/// the given type; every other type uses itself for both. The index is always 0.
		/// </summary>
		static public COID GenerateTypeOID(DataItemType diType)
		{
			if (IsStruct(diType))
				return new COID(ObjectType.DataTypeDef, (byte)DataItemType.Struct, (byte)diType, 0);
			return new COID(ObjectType.DataTypeDef, (byte)diType, (byte)diType, 0);
		}
		public string ToStringHeader()
		{
			return "OID        Index TypeOID    RTID       TagName";
		}
		/// <summary>
		/// Arrays print their start ArrayRTID, strings print MaxStringLen, and every other item
		/// prints only the OID, display order, RTID and tag name.
		/// </summary>
		public override string ToString()
		{
			if (this.IsArrayEx())
				return string.Format("OID:{0:x16} {1,5} RTID:{2:x8} Start:{3:X8} {4}",
					OID.RawValue, DisplayOrder, RTID.RawValue, ArrayRTID.RawValue, Tagname);
			if (RootType == DataItemType.String)
				return string.Format("OID:{0:x16} {1,5} RTID:{2:x8}, {3}, {4}",
					OID.RawValue, DisplayOrder, RTID.RawValue, MaxStringLen, Tagname);
			return string.Format("OID:{0:x16} {1,5} RTID:{2:x8}, {3}",
				OID.RawValue, DisplayOrder, RTID.RawValue, Tagname);
		}
        #endregion

        public virtual DataItemType GetDIType()
		{
			return BaseType;
		}
		public virtual int GetMinVal()
		{
			return 0;
		}
		public virtual int GetMaxVal()
		{
			return 0;
		}
		public virtual double GetMinFloatVal()
		{
			return 0;
		}
		public virtual double GetMaxFloatVal()
		{
			return 0;
		}
		#endregion

		#region Object-oriented Accessors

		public string GetLogicalID()
		{
			return GetLogicalID(OID);
		}
		public bool GetLogicalID(out string csLogicalID)
		{
			csLogicalID = GetLogicalID();
			return true;
		}

		/// <summary>
		/// Picks the alias by base type for Array, Param and Local OIDs and by root type for all
		/// others, then joins it with a hyphen to this item's LogicalIndex.
		/// </summary>
		public string GetLogicalID(COID oid)
		{
			string csType;
			switch (oid.BaseType)
			{
				case DataItemType.Array:
				case DataItemType.Param:
				case DataItemType.Local:
					csType = k.DIType2Alias[oid.BaseType];
					break;
				default:
					csType = k.DIType2Alias[oid.RootType];
					break;
			}
			App.DebugAssert(!string.IsNullOrEmpty(csType));
			return string.Format("{0}-{1}", csType, LogicalIndex);
		}
		public string GetAlias()
		{
			// Same alias table as GetLogicalID but keyed by base type only and joined with a plus
			// sign.
			return string.Format("{0}+{1}", k.DIType2Alias[BaseType], LogicalIndex);
		}
		public int GetArraySize()
		{
			// Non-arrays and an empty size string both give 0.
			if (OID.BaseType != DataItemType.Array || _arraySize == "")
				return 0;
			bool bRes = int.TryParse(_arraySize, out int dw);
			// If the text does not parse, the assert fires (it is active because of the DEBUG
			// define) and the method returns 0.
			Debug.Assert(bRes);
			return dw;
		}
		public void SetArraySize(int size)
		{
			// Calls on non-array items are ignored, so ArraySize and the row text stay untouched.
			if (OID.BaseType != DataItemType.Array)
				return;
			ArraySize = size;
			_arraySize = $"{size}";
		}

		/// <summary>
		/// The first character must be a letter and every later one a letter, digit or underscore;
		/// "Tank_1" passes, while "1Tank", "Tank 1" and "" fail.
		/// </summary>
		public static bool IsValidTagname(string tagname)
		{
			if (tagname == "") return false;
			if (tagname.Contains(' ')) return false;  // Early out; among the letters, digits and underscore, space is the only character that is invalid
			if (!char.IsLetter(tagname[0])) return false;
			for (int i = 1; i < tagname.Length; i++)
			{
				if (!IsValidTagnameChar(tagname[i]))
					return false;
			}
			return true;
		}

		public static bool IsValidTagnameChar(char ch)
		{
			return char.IsLetterOrDigit(ch) || ch == '_';
		}
		public bool IsDeleted()
		{
			return m_btDeleted;
		}
		public bool IsRetentive()
		{
			return Retentive;
		}
		public bool IsReadOnly()
		{
			return ReadOnly;
		}
		#endregion

		#region Static accessors
		static public bool IsArrayEx(DataItemType type)
		{
			return type == DataItemType.Array || type == DataItemType.ArrayParam;
		}

		public bool IsArray()
		{
			return BaseType == DataItemType.Array;
		}
		public bool IsArrayEx()
		{
			return BaseType == DataItemType.Array || BaseType == DataItemType.ArrayParam;
		}
		/// <summary>
		/// For Param, Local, Array and ArrayParam items the root type decides whether the item is a
		/// structure; for any other item the base type decides. Struct and Comm count in both
		/// cases.
		/// </summary>
		public bool IsStruct()
		{
			if (BaseType == DataItemType.Param || BaseType == DataItemType.Local || BaseType == DataItemType.Array ||
				BaseType == DataItemType.ArrayParam)
				return RootType == DataItemType.Struct || RootType == DataItemType.Comm;
			return BaseType == DataItemType.Struct || BaseType == DataItemType.Comm;
		}
		public bool IsStructField()
		{
			return OID.Field != 0;
		}
		public bool IsArrayOfStructs()
		{
			return IsArray() && (RootType == DataItemType.Struct || RootType == DataItemType.Comm);
		}
		public bool IsString()
		{
			if (BaseType == DataItemType.String)
				return true;
			// IsLocalOrParam also covers ArrayParam, so a string passed as an array parameter
			// counts here too.
			if (IsLocalOrParam() && RootType == DataItemType.String)
				return true;
			return false;
		}
		/// <summary>
		/// True when the OID's base type is Struct; the timer kinds share the Struct type in
		/// GetTypeString and NormalizeType.
		/// </summary>
		public bool IsTimer => OID.BaseType == DataItemType.Struct;

		public bool IsField()
		{
			Debug.Assert(BaseType != DataItemType.StructField);
			return BaseType == DataItemType.StructField;
		}
		/// <summary>
		/// Only StructField OIDs qualify; their root type must be Struct or one of the three timer
		/// kinds.
		/// </summary>
		public bool IsTimerField()
		{
			if (OID.BaseType != DataItemType.StructField)
				return false;
			return OID.RootType == DataItemType.Struct ||
				   OID.RootType == DataItemType.OffDelayTimer ||
				   OID.RootType == DataItemType.RetentiveTimer ||
				   OID.RootType == DataItemType.OnDelayTimer;
		}
		public bool IsLocal()
		{
			return BaseType == DataItemType.Local;
		}
		public bool IsParam()
		{
			return BaseType == DataItemType.Param || BaseType == DataItemType.ArrayParam;
		}
		public bool IsLocalOrParam()
		{
			return IsLocal() || IsParam();
		}
		/// <summary>
		/// Accepts every type except Axis.
		/// </summary>
		public bool IsSelroRiaCEType(DataItemType eType)
		{
			bool ok = true;
			if (ok)
			{
				switch (eType)
				{
					case DataItemType.Axis:
						ok = false;
						break;
				}
			}
			return ok;
		}

		/// <summary>
		/// Only these eight base types accept an initial value; arrays, locals, params, constants
		/// and the others return false.
		/// </summary>
		public bool CanBeInitialized()
		{
			return BaseType == DataItemType.Flag ||
				   BaseType == DataItemType.Number ||
				   BaseType == DataItemType.Register ||
				   BaseType == DataItemType.Byte ||
				   BaseType == DataItemType.Float ||
				   BaseType == DataItemType.Counter ||
				   BaseType == DataItemType.Timer ||
				   BaseType == DataItemType.String;
		}
		public void SetTagName(string tagName)
		{
			// When the argument is empty, a default of type name plus LogicalIndex is built
			// instead.
			if (tagName == "")
			{
				// If GetTypeString yields an empty string for this type, the default tag is just
				// the digits of LogicalIndex.
				GetTypeString(GetDIType(), out string csType);
				Tagname = $"{csType}{LogicalIndex}";
			}
			else
			{
				Tagname = tagName;
			}
		}
		/// <summary>
		/// Splits a logical ID into its leading non-digit prefix and trailing number; "AB17" gives
		/// prefix "AB" and index 17. An empty string, or one that starts with a digit, returns
		/// false after reporting a severe internal error.
		/// </summary>
		public bool ParseLogicalID(string csLID, out string csPrefix, out int nIndex)
		{
			// csLID = ANN | AN | A where A = any non-digit, N = digit
			csPrefix = "";
			nIndex = 0;
			if (csLID == "")
				return false;
			// First find the character in the string that is a digit
			int nFirstDigit = 0;
			while (!char.IsDigit(csLID[nFirstDigit]))
				nFirstDigit++;
			if (nFirstDigit == 0)
			{ // string starts with a digit?!
				LantalorError.CError32(LantalorError.Severity.Severe, "IDS_INTERNAL_ERROR");
				return false;
			}
			csPrefix = csLID.Substring(0, nFirstDigit);
			// chop down the number portion of csLID
			// This might be broken if there are more than 10 digits - precluded at GUI level

			string temp = csLID.Substring(nFirstDigit);
			// Convert.ToInt16 parses the digits as a 16-bit value, so only numbers from -32768 to
			// 32767 can come back.
			nIndex = System.Convert.ToInt16(temp);

			return true;
		}
		/// <summary>
		/// Trims the text, splits it at the first digit, maps the prefix through
		/// GetTypeGivenInitialString and parses the rest as an unsigned index. It returns false
		/// with type Null and index 0 when there is no digit, the prefix is unknown, or the number
		/// does not parse.
		/// </summary>
		public bool ExtractLogicalID(string csLID, out DataItemType eType, out uint dwIndex)
		{
			bool bRes = true;
			eType = DataItemType.Null;
			dwIndex = 0;
			var lidTrimmed = csLID.Trim();
			var del = lidTrimmed.Length;
			// First find the charater in the string that is a digit
			int i = 0;
			while (i < del && !char.IsDigit(lidTrimmed[i]))
				++i;
			// Trim the left off the trimmed string, from [0, i-1]
			if (i >= del)
				return false;
			var csType = lidTrimmed.Substring(0, i);
			eType = GetTypeGivenInitialString(csType);
			if (eType == DataItemType.Null)
				return false;
			// Now chop down the number portion of csLID
			var temp = lidTrimmed.Substring(i);
			if (!uint.TryParse(temp, out dwIndex))
			{
				dwIndex = 0;
				eType = DataItemType.Null;
				return false;
			}
			return bRes;
		}
		public void SetDescription(string description)
		{
			Description = description;
		}

		public void SetRetentive(bool bRetentive)
		{
			Retentive = bRetentive;
		}
		public void SetIndex(int index)
		{
			LogicalIndex = index;
		}
		/// <summary>
		/// Lists the types whose values can be watched; timer kinds, arrays, constants and Comm are
		/// among those that return false.
		/// </summary>
		static public bool IsTypeWatchable(DataItemType eType)
		{
			bool bRes = true;
			switch (eType)
			{
				case DataItemType.Output:
				case DataItemType.Input:
				case DataItemType.Struct:
				case DataItemType.Flag:
				case DataItemType.Counter:
				case DataItemType.Register:
				case DataItemType.Number:
				case DataItemType.Float:
				case DataItemType.System:
				case DataItemType.String:
				case DataItemType.Param:
				case DataItemType.Local:
				case DataItemType.Byte:
					bRes = true;
					break;
				default:
					bRes = false;
					break;
			}
			return bRes;
		}
		/// <summary>
		/// Unlike the watchable list, this one includes Comm, Axis and the three timer kinds, but
		/// excludes System, Param and Local.
		/// </summary>
		static public bool IsTypeOffsetable(DataItemType eType)
		{
			bool bRes = true;
			switch (eType)
			{
				case DataItemType.Output:
				case DataItemType.Input:
				case DataItemType.Struct:
				case DataItemType.Flag:
				case DataItemType.Counter:
				case DataItemType.Register:
				case DataItemType.Number:
				case DataItemType.Comm:
				case DataItemType.Axis:
				case DataItemType.Float:
				case DataItemType.String:
				case DataItemType.Byte:
				case DataItemType.OffDelayTimer:
				case DataItemType.OnDelayTimer:
				case DataItemType.RetentiveTimer:
					bRes = true;
					break;
				default:
					bRes = false;
					break;
			}
			return bRes;
		}
		/// <summary>
		/// Looks at the root type of a type OID; Input, Flag, Output, OnDelayTimer and
		/// RetentiveTimer count as single-bit types, while OffDelayTimer does not.
		/// </summary>
		public static bool IsBitType(COID oidType)
		{
			var rootType = oidType.RootType;
			return (rootType == DataItemType.Input || rootType == DataItemType.Flag ||
					rootType == DataItemType.Output || rootType == DataItemType.OnDelayTimer ||
					rootType == DataItemType.RetentiveTimer);
		}
		public static bool IsBitField(FieldType fieldType)
		{
			return (fieldType == FieldType.TimerDone ||
					fieldType == FieldType.TimerEnable ||
					fieldType == FieldType.ComReadDone ||
					fieldType == FieldType.ComWriteDone ||
					fieldType == FieldType.ComError);
		}
		/// <summary>
		/// Virtual types here are the parameter, local, constant, date/time and array-parameter or
		/// array-reference kinds; every other type returns false.
		/// </summary>
		public static bool IsVirtualDataType(DataItemType eType)
		{
			var bIsVirt = false;
			switch (eType)
			{
				case DataItemType.Param:
				case DataItemType.Local:
				case DataItemType.IntegerConst:
				case DataItemType.ByteConst:
				case DataItemType.AsciiConst:
				case DataItemType.FloatConst:
				case DataItemType.CurrentDate:
				case DataItemType.CurrentTime:
				case DataItemType.StringConst:
				case DataItemType.ArrayParam:
				case DataItemType.ArrayRef:
				case DataItemType.ArrayParamRef:
					bIsVirt = true;
					break;
			}
			return bIsVirt;
		}
		/// <summary>
		/// CurrentDate and CurrentTime count as constants here alongside the four scalar constants
		/// and StringConst.
		/// </summary>
		public static bool IsConstant(DataItemType eType)
		{
			var bIsVirt = false;
			switch (eType)
			{
				case DataItemType.IntegerConst:
				case DataItemType.ByteConst:
				case DataItemType.AsciiConst:
				case DataItemType.FloatConst:
				case DataItemType.CurrentDate:
				case DataItemType.CurrentTime:
				case DataItemType.StringConst:
					bIsVirt = true;
					break;
				default:
					bIsVirt = false;
					break;
			}
			return bIsVirt;
		}
		/// <summary>
		/// Excludes only plain Local and Param; ArrayParam and ArrayParamRef still count as
		/// virtual.
		/// </summary>
		public static bool IsVirtualDataTypeButNotLocalParam(DataItemType diType)
		{
			if (diType == DataItemType.Local || diType == DataItemType.Param)
				return false;
			return IsVirtualDataType(diType);
		}
		/// <summary>
		/// After the explicit exclusions, this depends on the enum's numeric order: only types
		/// whose values fall between Input and Byte inclusive can be retentive.
		/// </summary>
		public static bool CanBeRetentive(DataItemType eType)
		{
			bool bRes = true;
			switch (eType)
			{
				case DataItemType.Null:
				case DataItemType.Input:
				case DataItemType.Comm:
				case DataItemType.Axis:
				case DataItemType.System:
				case DataItemType.Array:
					bRes = false;
					break;
				default:
					if (eType < DataItemType.Input || eType > DataItemType.Byte)
					{
						bRes = false;
						break;
					}
					bRes = true;
					break;
			}
			return bRes;
		}
		public static bool IsStruct(DataItemType diType)
		{
			if (diType == DataItemType.Struct || diType == DataItemType.Comm)
				return true;
			return false;
		}
		/// <summary>
		/// Null returns false with 0; Struct allows 4096 items, Comm 255 and every other type
		/// 65535.
		/// </summary>
		public static bool GetMaxDataItemsForType(DataItemType eType, out int dVal)
		{
			bool bRes = true;
			dVal = 0;
			switch (eType)
			{
				case DataItemType.Null:
					bRes = false;
					break;
				case DataItemType.Struct:
					dVal = 4096;
					break;
				case DataItemType.Comm:
					dVal = 255;
					break;
				default:
					dVal = 65535;
					break;
			}
			return bRes;
		}
		/// <summary>
		/// Null returns false; Comm needs at least 1 item and every other type has a minimum of 0.
		/// </summary>
		public static bool GetMinDataItemsForType(DataItemType  eType, out int dVal)
		{
			bool bRes = true;
			dVal = 0;
			switch (eType)
			{
				case DataItemType.Null:
					bRes = false;
					break;
				case DataItemType.Comm:
					dVal = 1;
					break;
			}
			return bRes;
		}
		/// <summary>
		/// Returns false when the type has no display name, so callers can tell an unknown type
		/// from a valid one.
		/// </summary>
		static public bool GetTypeString(DataItemType diType, out string typeString)
		{
			typeString = GetTypeString(diType);
			return typeString != "";
		}
		/// <summary>
		/// Several types share one name, so this mapping cannot be reversed. STRUCT_DI and the
		/// three timer kinds all give the timer name, and
		/// CONSTANT_I_DI and CONSTANT_T_DI give ConstantInteger.
		/// </summary>
		static public string GetTypeString(DataItemType diType)
		{
			switch (diType)
			{
				case DataItemType.Input:
					return UIResources_Invariant.DIName_Input;
				case DataItemType.Counter:
					return UIResources_Invariant.DIName_Counter;
				case DataItemType.Register:
					return UIResources_Invariant.DIName_Register;
				case DataItemType.Flag:
					return UIResources_Invariant.DIName_Flag;
				case DataItemType.Struct:						// LANTALOR structure
				case DataItemType.OffDelayTimer:
				case DataItemType.OnDelayTimer:
				case DataItemType.RetentiveTimer:
					return UIResources_Invariant.DIName_Timer_LantaLor;
				case DataItemType.Output:
					return UIResources_Invariant.DIName_Output;
				case DataItemType.Number:
					return UIResources_Invariant.DIName_Number;
				case DataItemType.Comm:
					return UIResources_Invariant.DIName_ComPort;
				case DataItemType.Axis:
					return UIResources_Invariant.DIName_Axis;

				case DataItemType.Float:
					return UIResources_Invariant.DIName_Float;
				case DataItemType.IntegerConst:
					return UIResources_Invariant.DIName_ConstantInteger;       // 32-bit signed integer
				case DataItemType.AsciiConst:
					return UIResources_Invariant.DIName_ConstantASCII;         // 32-bit signed integer
				case DataItemType.ByteConst:
					return UIResources_Invariant.DIName_ConstantInteger;
				case DataItemType.CurrentDate:
					return UIResources_Invariant.DIName_CurrentDate;
				case DataItemType.CurrentTime:
					return UIResources_Invariant.DIName_CurrentTime;
				case DataItemType.FloatConst:
					return UIResources_Invariant.DIName_ConstantFloat;         // 32-bit IEEE float

				case DataItemType.System:
					return UIResources_Invariant.DIName_System;
				case DataItemType.Byte:                                     // DW2 Byte Type ;
					return UIResources_Invariant.DIName_Byte;
				case DataItemType.Array:
					return UIResources_Invariant.DIName_Array;
				case DataItemType.String:                                   // DW2 no-native stuff...
					return UIResources_Invariant.DIName_String;
				case DataItemType.StringConst:
					return UIResources_Invariant.DIName_StringConstant;
				case DataItemType.Local:
					return UIResources_Invariant.DIName_Local;
				case DataItemType.Param:
					return UIResources_Invariant.DIName_Parameter;
				case DataItemType.Null:
					return UIResources_Invariant.DIName_Null;
				// Types with no case here, such as ArrayParam or StructField, trigger a debug
				// assert and return an empty string.
				default:
					App.DebugAssert(false, $"Invalid diType");
					return "";
			}
		}


		/// <summary>
		/// Matches a logical-ID prefix case-insensitively against each known prefix in turn; the
		/// timer prefix maps to Struct, and anything unmatched, including an empty string, gives
		/// Null.
		/// </summary>
		static public DataItemType GetTypeGivenInitialString(string csType)
		{
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Axis, true) == 0)
				return DataItemType.Axis;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Array, true) == 0)
				return DataItemType.Array;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_ComPort, true) == 0)
				return DataItemType.Comm;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Counter, true) == 0)
				return DataItemType.Counter;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Flag, true) == 0)
				return DataItemType.Flag;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Float, true) == 0)
				return DataItemType.Float;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Input, true) == 0)
				return DataItemType.Input;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Local, true) == 0)
				return DataItemType.Local;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Number, true) == 0)
				return DataItemType.Number;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Output, true) == 0)
				return DataItemType.Output;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Parameter, true) == 0)
				return DataItemType.Param;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Register, true) == 0)
				return DataItemType.Register;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_String, true) == 0)
				return DataItemType.String;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_System, true) == 0)
				return DataItemType.System;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Byte, true) == 0)
				return DataItemType.Byte;
			if (String.Compare(csType, UIResources_Invariant.DIPrefix_Timer_LantaLor, true) == 0)
				return DataItemType.Struct;
			return DataItemType.Null;
		}
		static public DataItemType GetStructureTypeFromTypeOID(COID typeOID)
		{
			return typeOID.RootType;
		}
		static public DataItemType GetStructureTypeFromInstanceOID(COID instOID)
		{
			return instOID.RootType;
		}
		/// <summary>
		/// Same matching as GetTypeGivenInitialString but against display names rather than
		/// prefixes; constant, date/time and Null names are not matched and give Null.
		/// </summary>
		public DataItemType GetTypeGivenString(string csType)
		{
			if (String.Compare(csType, UIResources_Invariant.DIName_Axis, true) == 0)
				return DataItemType.Axis;
			if (String.Compare(csType, UIResources_Invariant.DIName_Array, true) == 0)
				return DataItemType.Array;
			if (String.Compare(csType, UIResources_Invariant.DIName_ComPort, true) == 0)
				return DataItemType.Comm;
			if (String.Compare(csType, UIResources_Invariant.DIName_Counter, true) == 0)
				return DataItemType.Counter;
			if (String.Compare(csType, UIResources_Invariant.DIName_Flag, true) == 0)
				return DataItemType.Flag;
			if (String.Compare(csType, UIResources_Invariant.DIName_Float, true) == 0)
				return DataItemType.Float;
			if (String.Compare(csType, UIResources_Invariant.DIName_Input, true) == 0)
				return DataItemType.Input;
			if (String.Compare(csType, UIResources_Invariant.DIName_Local, true) == 0)
				return DataItemType.Local;
			if (String.Compare(csType, UIResources_Invariant.DIName_Number, true) == 0)
				return DataItemType.Number;
			if (String.Compare(csType, UIResources_Invariant.DIName_Output, true) == 0)
				return DataItemType.Output;
			if (String.Compare(csType, UIResources_Invariant.DIName_Parameter, true) == 0)
				return DataItemType.Param;
			if (String.Compare(csType, UIResources_Invariant.DIName_Register, true) == 0)
				return DataItemType.Register;
			if (String.Compare(csType, UIResources_Invariant.DIName_String, true) == 0)
				return DataItemType.String;
			if (String.Compare(csType, UIResources_Invariant.DIName_System, true) == 0)
				return DataItemType.System;
			if (String.Compare(csType, UIResources_Invariant.DIName_Byte, true) == 0)
				return DataItemType.Byte;
			if (String.Compare(csType, UIResources_Invariant.DIName_Timer_LantaLor, true) == 0)
				return DataItemType.Struct;
			return DataItemType.Null;
		}

		public bool GetLogicalID(DataItemType diType, int wIndex, out string csLogID)
		{ // looks to be a duplicate
			bool bRes = true;
			// The prefix comes from this item's own root type, and the index is appended with no
			// separator, for example a prefix followed directly by 7.
			var accesPrefix = k.DIType2Alias[OID.RootType];
			App.DebugAssert(accesPrefix != null || accesPrefix != "");
			csLogID = $"{accesPrefix}{wIndex}";
			return bRes;
		}

		/// <summary>
		/// The debug assert reports an unknown type first; the dictionary indexer then throws
		/// KeyNotFoundException for it.
		/// </summary>
		static public bool GetTypeInitialString(DataItemType diType, out string typeAlias)
		{
			App.DebugAssert(k.DIType2Alias.ContainsKey(diType));

			typeAlias = k.DIType2Alias[diType];
			return true;
		}
		/// <summary>
		/// RetentiveTimer is folded into Struct and every other type is returned unchanged; Null
		/// only raises a debug assert.
		/// </summary>
		public DataItemType NormalizeType(DataItemType eType)
		{
			DataItemType eNewType = eType;
			switch (eType)
			{
				case DataItemType.Null:
					App.DebugAssert(false);
					break;
				case DataItemType.RetentiveTimer:
					eNewType = DataItemType.Struct;
					break;
			}
			return eNewType;
		}

		/// <summary>
		/// Only Array, String, Local and Param types can be addressed indirectly.
		/// </summary>
		public bool SupportsIndirectAddressing(DataItemType t)
		{
			return t == DataItemType.Array ||
				   t == DataItemType.String ||
				   t == DataItemType.Local ||
				   t == DataItemType.Param;
		}

		/// <summary>
		/// Input, Flag, Output, Number, Comm, Axis, Float and String are mappable; any other type
		/// returns false.
		/// </summary>
		public bool IsMappableType(DataItemType eType)
		{   // to enforce that only base types are mappable, change these to just say BaseTypes
			bool bRes = true;
			switch (eType)
			{
				case DataItemType.Input:
				case DataItemType.Flag:
				case DataItemType.Output:
				case DataItemType.Number:
				case DataItemType.Comm:
				case DataItemType.Axis:
				case DataItemType.Float:
				case DataItemType.String:
					break;
				default:
					bRes = false;
					break;
			}
			return bRes;
		}
		/// <summary>
		/// Reports the same deletion flag as IsDeleted.
		/// </summary>
		public bool IsUndefined()
		{
			return m_btDeleted;
		}
		/////////////////////////////////
		// Utilities

		public CRTID GenerateRTID(COID typeOID, uint nIndex)
		{
			// The RTID is built from this item's RootType and the given index.
			CRTID rtid = new CRTID(RootType, nIndex);
			return rtid;
		}


		#endregion
	}
}
