using System;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
    /// <summary>
    /// Represents an abstract class for boolean entities (e.g., flags, sensors, inputs, outputs)
    /// </summary>
    public abstract class CBitEntity : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CBitEntity"/> class
        /// </summary>
        public CBitEntity()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CBitEntity"/> class
        /// </summary>
        ~CBitEntity()
        {
        }

        /// <summary>
        /// Bit items report DI_BASE; the concrete input, output and flag classes override this with
        /// their own kind.
        /// </summary>
        public override DataItemType GetDIType()
        {
            return DataItemType.Null;
        }

        /// <summary>
        /// Bit values range from 0 to 1.
        /// </summary>
        public override int GetMinVal()
        {
            return 0;
        }

        public override int GetMaxVal()
        {
            return 1;
        }
    }

    public abstract class CShortEntity : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CShortEntity"/> class
        /// </summary>
        public CShortEntity()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CShortEntity"/> class
        /// </summary>
        ~CShortEntity()
        {
        }

        /// <summary>
        /// Short items report DI_BASE; counters and registers override this with their own kind.
        /// </summary>
        public override DataItemType GetDIType()
        {
            return DataItemType.Null;
        }

        /// <summary>
        /// The range is the full 16-bit signed range, -32768 to 32767, unless a subclass narrows
        /// it.
        /// </summary>
        public override int GetMinVal()
        {
            return short.MinValue;
        }

        public override int GetMaxVal()
        {
            return short.MaxValue;
        }
    }

    public abstract class CLongEntity : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CLongEntity"/> class
        /// </summary>
        public CLongEntity()
        {
        }

        /// <summary>
        /// Constructs an instance of the <see cref="CLongEntity"/> class with the specified attributes
        /// </summary>
        /// <param name="Index">The data item index to assign</param>
        /// <param name="TagName">The tag name to assign to the data item</param>
        public CLongEntity(uint Index, string TagName)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CLongEntity"/> class
        /// </summary>
        ~CLongEntity()
        {
        }

        /// <summary>
        /// Long items report DI_BASE; numbers, floats and system items override this with their own
        /// kind.
        /// </summary>
        public override DataItemType GetDIType()
        {
            return DataItemType.Null;
        }

        /// <summary>
        /// The range is the full 32-bit signed range.
        /// </summary>
        public override int GetMinVal()
        {
            return int.MinValue;
        }

        public override int GetMaxVal()
        {
            return int.MaxValue;
        }
    }

    public class CInput : CBitEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CInput"/> class
        /// </summary>
        public CInput()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CInput"/> class
        /// </summary>
        ~CInput()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Input;
        }
    }

    /// <summary>
    /// An output is a bit item that can also carry a pulse time, held in the timer field of its
    /// initial value.
    /// </summary>
    public class COutput : CBitEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="COutput"/> class
        /// </summary>
        public COutput()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="COutput"/> class
        /// </summary>
        ~COutput()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Output;
        }

        public bool IsValueValid()
        {
            return true;
        }

        public bool IsPulsed()
        {
            // Any nonzero stored value counts as pulsed, including negative ints that stand for
            // pulse times above int.MaxValue.
            return _initialDataValue.lNumberTimerValue != 0;
        }

        public uint GetPulseTime()
        {
            // The unchecked cast reinterprets the stored int's bits as a uint, so a stored -1
            // comes back as 4294967295 and never throws.
            return unchecked((uint)_initialDataValue.lNumberTimerValue);
        }

        public void SetPulseTime(uint Pulsetime)
        {
            // Pulse times above int.MaxValue are stored as negative ints, and GetPulseTime returns
            // the same uint. For example, 3000000000 is stored as -1294967296.
            _initialDataValue.lNumberTimerValue = unchecked((int)Pulsetime);
        }

        /// <summary>
        /// Null or unparsable text sets the pulse time to 0, which turns the pulse off, and the
        /// method always returns true. Negative text is kept as it is, so "-5" reads back from
        /// GetPulseTime as 4294967291.
        /// </summary>
        public bool SetPulseTime(string buffer)
        {
            bool b = false;

            if (buffer == null) unchecked { _initialDataValue.lNumberTimerValue = (int)0; b = true; }
            else
            {
                if (int.TryParse(buffer, out int li)) _initialDataValue.lNumberTimerValue = li;
                else _initialDataValue.lNumberTimerValue = 0;
                b = true;
            }
            return b;
        }
    }

    /// <summary>
    /// Represents the BitFlag entity
    /// </summary>
    public class CFlag : CBitEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CFlag"/> class
        /// </summary>
        public CFlag()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CFlag"/> class
        /// </summary>
        ~CFlag()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Flag;
        }
    }

    /// <summary>
    /// Represents the Counter entity
    /// </summary>
    public class CCounter : CShortEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CCounter"/> class
        /// </summary>
        public CCounter()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CCounter"/> class
        /// </summary>
        ~CCounter()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Counter;
        }
    }

    /// <summary>
    /// A register is a short item limited to the range 0 through 9999.
    /// </summary>
    public class CRegister : CShortEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CRegister"/> class
        /// </summary>
        public CRegister()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CRegister"/> class
        /// </summary>
        ~CRegister()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Register;
        }

        /// <summary>
        /// Registers narrow the inherited short range to 0 through 9999.
        /// </summary>
        public override int GetMinVal()
        {
            return (0);
        }

        public override int GetMaxVal()
        {
            return (9999);
        }

        private static bool ValidateValue(string csVal, ushort wValue)
        {
            bool b = true;
            return (b);
        }

        static bool DecimalToBCDString(ushort wBcdValue, string lpszValue)
        {
            long wTempValue = (long)wBcdValue;

            if (wTempValue > 39321)
                wTempValue = 39321;

            if (wTempValue < 0)
                wTempValue = 0;

            lpszValue = wTempValue.ToString();
            return (true);
        }
    }

    public class CNumber : CLongEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CNumber"/> class
        /// </summary>
        public CNumber()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CNumber"/> class
        /// </summary>
        ~CNumber()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Number;
        }
    }

    public class CFloat : CLongEntity
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CFloat"/> class
        /// </summary>
        public CFloat()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CFloat"/> class
        /// </summary>
        ~CFloat()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Float;
        }

        /// <summary>
        /// Float items report double bounds for float values and still inherit the int bounds from
        /// CLongEntity for integer checks.
        /// </summary>
        public override double GetMinFloatVal()
        {
            return double.MinValue;
        }

        public override double GetMaxFloatVal()
        {
            return double.MaxValue;
        }

        public bool FormatValue(double dValue, out string csFormattedValue)
        {
            bool b = true;

            csFormattedValue = "";
            try
            {
                csFormattedValue = dValue.ToString("G15");
            }
            catch (Exception e)
            {
                LantalorError.CException(e, false);
                b = false;
            }

            return (b);
        }
    }

    public class CAscii : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CAscii"/> class
        /// </summary>
        public CAscii()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CAscii"/> class
        /// </summary>
        ~CAscii()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Ascii;
        }

        /// <summary>
        /// Characters range from 0 to 255.
        /// </summary>
        public override int GetMinVal()
        {
            return (0);
        }

        public override int GetMaxVal()
        {
            return (0xFF);
        }
    }

    public class CLantalorByte : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CLantalorByte"/> class
        /// </summary>
        public CLantalorByte()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CLantalorByte"/> class
        /// </summary>
        ~CLantalorByte()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Byte;
        }

        /// <summary>
        /// Bytes range from 0 to 255.
        /// </summary>
        public override int GetMinVal()
        {
            return (0);
        }

        public override int GetMaxVal()
        {
            return (0xFF);
        }

        public bool FormatValue(byte btValue, out string csFormattedValue)
        {
            bool b = true;

            csFormattedValue = "";

            char c = (char)btValue;

            if (!char.IsControl(c))
                csFormattedValue += c;
            else
            {
                if (btValue == 0)
                    csFormattedValue = "0x00";
                else
                    csFormattedValue = "0x" + btValue.ToString("x2");
            }

            return (b);
        }
    }

    /// <summary>
    /// Represents the Axis data item
    /// </summary>
    public class CAxis : CDataItem
    {
        /// <summary>
        /// Constructs an instance of the <see cref="CAxis"/> class
        /// </summary>
        public CAxis()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CAxis"/> class
        /// </summary>
        ~CAxis()
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.Axis;
        }
    }

    public class CSystem : CLongEntity
    {
        /// <summary>
        /// Gets the description of a System Data Item
        /// </summary>
        /// <param name="wIndex">The index of the variable to get</param>
        /// <returns></returns>
        public static string GetSystemDataItemDescription(ushort wIndex)
        {
            // This always reports an internal error and returns an empty string, whatever the
            // index.
            LantalorError.CError32(LantalorError.Severity.Severe, "IDS_INTERNAL_ERROR", false, "D:\\.DALSALIA\\LANTALOR.Net\\DataWorks\\DataItemDerived.cs", 462, "GetSystemDataItemDescription");
            return "";
        }

        /// <summary>
        /// Gets the tag name of a System Data Item
        /// </summary>
        /// <param name="wIndex">The index of the variable to return</param>
        /// <returns></returns>
        public static string GetSystemDataItemTag(ushort wIndex)
        {
            // This always reports an internal error and returns an empty string, whatever the
            // index.
            LantalorError.CError32(LantalorError.Severity.Severe, "IDS_INTERNAL_ERROR", false, "D:\\.DALSALIA\\LANTALOR.Net\\DataWorks\\DataItemDerived.cs", 468, "GetSystemDataItemTag");
            return ("");
        }

        /// <summary>
        /// Constructs an instance of the <see cref="CSystem"/> class
        /// </summary>
        public CSystem()
        {
        }

        /// <summary>
        /// Constructs an instance of the <see cref="CSystem"/> class with the specified index and tag name
        /// </summary>
        /// <param name="index">The index to assign to the system data item</param>
        /// <param name="tagName">The tag name to asign to the system data item</param>
        public CSystem(int index, string tagName)
        {
        }

        public override DataItemType GetDIType()
        {
            return DataItemType.System;
        }
    }

    /// <summary>
    /// A flowchart parameter is backed by a data item row, and its field indicator marks which kind
    /// of parameter it is.
    /// </summary>
    public class CParam : CDataItem
    {
        #region Private Fields
        /// <summary>
        /// No constructor sets this field, so it holds the enum's zero value until
        /// SetFieldIndicator is called.
        /// </summary>
        private FieldType _fieldIndicator; // (For a parameter) indicates whether its a _TAG_FC_PARAM or a _TAG_FC_TYPE_PARAM
        #endregion

        #region Public Properties
        /// <summary>
        /// These properties expose the underlying data item's members under local names; each
        /// getter and setter goes straight to that member.
        /// </summary>
        public COID LocalOID { get => OID; set => OID = value; }
        public COID FlowchartOID { get => FCOID; set => FCOID = value; }
        public int LocalIndex { get => LogicalIndex; set => LogicalIndex = value; }
        public string LocalTagname { get => Tagname; set => Tagname = value; }
        /// <summary>
        /// The type is read-only here and comes from the underlying data item.
        /// </summary>
        public DataItemType LocalType => DataType;
        public int LocalStringLength { get => MaxStringLen; set => MaxStringLen = value; }
        /// <summary>
        /// For a string local this reads 0. For any other type the getter parses InitValueString as
        /// a long, so it throws if the text is not integer text. The setter writes decimal text
        /// whatever the type.
        /// </summary>
        public long LocalDefaultValue { get => DataType == DataItemType.String ? 0 : long.Parse(InitValueString); set => InitValueString = value.ToString(); }
        /// <summary>
        /// The getter gives "" for any type other than a string local, but the setter writes
        /// InitValueString for every type. A numeric local set here must still hold integer text,
        /// or LocalDefaultValue will throw.
        /// </summary>
        public string LocalDefaultStringValue { get => DataType == DataItemType.String ? InitValueString : ""; set => InitValueString = value; }
        public DataItemType ParamArrayType { get => ArrayType; set => ArrayType = value; }
        public int ParamArrayNumberDims => ArrayDims;
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructs an instance of the <see cref="CParam"/> class
        /// </summary>
        public CParam(LantalorDataSet.DV_DataItemRow row) : base(row) { }

        public override DataItemType GetDIType() { return DataItemType.Param; }

        /// <summary>
        /// GetDIType always reports DI_PARM, while this gives the parameter's actual type, taken
        /// from its OID's root type.
        /// </summary>
        public DataItemType GetTypeOfParam() { return OID.RootType; }

        public FieldType GetFieldIndicator() { return _fieldIndicator; }

        public void SetFieldIndicator(FieldType fieldType) => _fieldIndicator = fieldType;
        #endregion
    }

    /// <summary>
    /// A flowchart local is backed by a data item row.
    /// </summary>
    public class CLocal : CDataItem
    {
        #region Public Properties
        /// <summary>
        /// These properties expose the underlying data item's members under local names; each
        /// getter and setter goes straight to that member.
        /// </summary>
        public COID LocalOID { get => OID; set => OID = value; }
        public COID FlowchartOID { get => FCOID; set => FCOID = value; }
        public int LocalIndex { get => LogicalIndex; set => LogicalIndex = value; }
        public string LocalTagname { get => Tagname; set => Tagname = value; }
        public DataItemType LocalType => DataType;
        public int LocalStringLength { get => MaxStringLen; set => MaxStringLen = value; }
        /// <summary>
        /// Same rule as for parameters: the default is parsed as a long for every type except a
        /// string local, which reads 0.
        /// </summary>
        public long LocalDefaultValue { get => DataType == DataItemType.String ? 0 : long.Parse(InitValueString); set => InitValueString = value.ToString(); }
        /// <summary>
        /// The setter writes InitValueString for every type. A numeric local given non-integer text
        /// makes LocalDefaultValue throw.
        /// </summary>
        public string LocalDefaultStringValue { get => DataType == DataItemType.String ? InitValueString : ""; set => InitValueString = value; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Constructs an instance of the <see cref="CLocal"/> class
        /// </summary>
        public CLocal(LantalorDataSet.DV_DataItemRow row) : base(row) { }

        public override DataItemType GetDIType() { return DataItemType.Local; }

        /// <summary>
        /// GetDIType always reports DI_LOCAL, while this gives the local's actual type, taken from
        /// its OID's root type.
        /// </summary>
        public DataItemType GetTypeOfLocal() { return OID.RootType; }
        #endregion
    }

    /// <summary>
    /// A user type definition is backed by a type definition row, and every property except OID
    /// reads and writes that row directly.
    /// </summary>
    public class CDataTypeDef
    {
        private readonly LantalorDataSet.DV_TypeDefRow _typeRow;
        private COID _oid;

        private string _oidValue { get => _typeRow.OID; set => _typeRow.OID = value; }

        public string TypeName { get => _typeRow.TypeName; set => _typeRow.TypeName = value; }
        public int FieldCount { get => _typeRow.FieldCount; set => _typeRow.FieldCount = value; }
        public int MinValue { get => _typeRow.MinValue; set => _typeRow.MinValue = value; }
        public int MaxValue { get => _typeRow.MaxValue; set => _typeRow.MaxValue = value; }
        public int CurrentIndex { get => _typeRow.CurrentIndex; set => _typeRow.CurrentIndex = value; }
        public uint NextRTIndex { get => _typeRow.NextRTIndex; set => _typeRow.NextRTIndex = value; }

        public COID OID
        {
            get => _oid;
            set
            {
                // An equal OID returns early, so the row is not rewritten.
                if (_oid == value)
                    return;

                _oid = value;
                // The row stores the OID as its hex text, and that text is parsed back when an
                // instance is built from the row.
                _oidValue = value.HexValue;
            }
        }
        /// <summary>
        /// Constructs an instance of the <see cref="CDataTypeDef"/> class
        /// </summary>
        public CDataTypeDef() { _typeRow = null; }
        /// <summary>
        /// Constructs an instance of the <see cref="CDataTypeDef"/> class
        /// </summary>
        public CDataTypeDef(LantalorDataSet.DV_TypeDefRow diRow)
        {
            _typeRow = diRow;
            // The OID is built once from the row's OID text as a user type OID. Later edits made
            // directly to the row column are not seen until a new instance is built. Setting OID
            // keeps the column in step.
            _oid = new COID(_oidValue, COID.OIDType.DALSALIA);
        }

        /// <summary>
        /// Formats the OID, then a space, then the type name.
        /// </summary>
        public override string ToString() { return string.Format("{0} {1}", OID, TypeName); }

        /// <summary>
        /// The base type is read from the OID's Info1 field and cast to DataItemType.
        /// </summary>
        public DataItemType BaseType => (DataItemType)(OID.Info1);

        /// <summary>
        /// The root type is read from the OID's Info2 field and cast to DataItemType.
        /// </summary>
        public DataItemType RootType => (DataItemType)(OID.Info2);
    }
}
