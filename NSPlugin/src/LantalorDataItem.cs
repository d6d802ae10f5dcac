/*
 * Each instance wraps one row of the data item map and acts as the bridge between one OPC item and
 * the runtime data table. The constructor decodes the row's identifiers, adjusts them for the
 * timer sub-fields, allocates the typed value array for array items, then derives the OPC name,
 * access and neutral starting values. The refresh loop calls ReadItem to copy runtime values into
 * OPCValue or the typed arrays, and GetInitVals picks which of those holders the server receives.
 * Client writes go through Write, which sends values back to the table. The static LicenseOK flag,
 * shared by every instance, gates both directions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LantalorDataTable;

namespace NSPlugin
{
    public class LantalorDataItem
    {
        /// <summary>
        /// AppPlugin sets this to the item's position in its item list, and WriteItems indexes that
        /// list directly with the client's handle, so the two must stay equal.
        /// </summary>
        public int OPCID;
        public string OPCName;

        public OPCAccess OPCAccess;
        public OPCQuality OPCQuality;
        public DateTime OPCTimeStamp;
        public int OPCRefreshInterval;

        /// <summary>
        /// Holds the value of a scalar item. Its boxed type follows the base type: bool for
        /// flag-like items, byte for Byte and Ascii, int for counters, registers and timers, double
        /// for Float, string for String.
        /// </summary>
        public object OPCValue;

        /// <summary>
        /// For array items the constructor allocates only one of these arrays, chosen by
        /// OID.RootType and sized ArraySize; the others stay null. ReadArray, WriteArray and
        /// GetInitVals must pick the same array for each root type, or they hit a null.
        /// </summary>
        public bool[] BoolValues;
        public byte[] ByteValues;
        public short[] ShortValues;
        public int[] IntValues;
        public double[] FloatValues;
        public string[] StringValues;
        public object[] OPCValues;

        public COID OID { get; set; }
        public string Tagname { get; set; }
        public bool ReadOnly { get; set; }
        public bool Retentive { get; set; }
        public string InitValue { get; set; }
        public int MaxStrLen { get; set; }
        /// <summary>
        /// RTID addresses a scalar item in the runtime table. For arrays, ArrRTID addresses element
        /// 0, and the other elements follow at consecutive raw values and indexes.
        /// </summary>
        public CRTID RTID { get; set; }
        public CRTID ArrRTID { get; set; }
        public int ArraySize { get; set; }
        public DataItemType ArrayType { get; set; }
        public bool InCache { get; set; }

        public uint RTIDIndex { get { return RTID.Index; }}

        /// <summary>
        /// Returns the object the server caches for this item. Scalars give OPCValue. Arrays give
        /// the typed array their root type selected, so Timer and TimerPreset arrays give
        /// IntValues, and Input or Output arrays give BoolValues. A root type with no case gives
        /// null.
        /// </summary>
        public object GetInitVals()
        {
            if (OID.BaseType != DataItemType.Array)
                return OPCValue;
            switch (OID.RootType)
            {
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                case DataItemType.TimerDone:
                case DataItemType.TimerEnable:
                    return BoolValues;                    
                case DataItemType.Byte:
                    return ByteValues;
                case DataItemType.Counter:
                case DataItemType.Register:
                    return ShortValues;
                case DataItemType.Number:
                case DataItemType.Timer:
                case DataItemType.TimerPreset:
                    return IntValues;
                case DataItemType.Float:
                    return FloatValues;
                case DataItemType.String:
                    return StringValues;
            }
            return null;
        }

        public bool IsArray { get { return OID.BaseType == DataItemType.Array; } }

        public bool IsTimer { get { return OID.RootType == DataItemType.Timer; } }

        public static int OpcHandle = 0;
        /// <summary>
        /// Static, so one assignment by AppPlugin affects every item. While it is false, reads
        /// store zero-like values and Write does nothing unless overrideLicense is set.
        /// </summary>
        public static bool LicenseOK = false;

        /// <summary>
        /// The order matters. The timer adjustment must run before allocation, naming and
        /// SetInitialValue, because all three switch on the adjusted OID types.
        /// </summary>
        public LantalorDataItem(syroDexMapDS.DataItemRow row, FieldType timerField = FieldType.None)
        {
            // Create OID object 
            OID = new COID(row.OID, COID.OIDType.DALSALIA);

            // Create RTID object
            RTID = new CRTID(row.RTID);

            // For timer elements, modify OID, RTID based on timerField.
            switch (timerField)
            {
                // Each timer field turns the item into its own type by replacing both root and
                // base type. The RTID is rebuilt with the same index, so the preset view of a
                // timer at index 5 reads TimerPreset index 5.
                case FieldType.TimerPreset:
                    OID = OID.SetRootType(DataItemType.TimerPreset);
                    OID = OID.SetBaseType(DataItemType.TimerPreset);
                    RTID = new CRTID(DataItemType.TimerPreset, RTID.Index);
                    break;
                case FieldType.TimerDone:
                    OID = OID.SetRootType(DataItemType.TimerDone);
                    OID = OID.SetBaseType(DataItemType.TimerDone);
                    RTID = new CRTID(DataItemType.TimerDone, RTID.Index);
                    break;
                case FieldType.TimerEnable:
                    OID = OID.SetRootType(DataItemType.TimerEnable);
                    OID = OID.SetBaseType(DataItemType.TimerEnable);
                    RTID = new CRTID(DataItemType.TimerEnable, RTID.Index);
                    break;
            }

            Tagname = row.Tagname;
            ReadOnly = row.ReadOnly;
            Retentive = row.Retentive;
            InitValue = row.InitialValue;
            MaxStrLen = row.MaxStrlen;

            ArrRTID = new CRTID(row.ArrayRTID);
            ArraySize = row.ArraySize;
            ArrayType = (DataItemType)row.ArrayType;

            // Allocate array values
            if (OID.BaseType == DataItemType.Array)
            {
                // A zero ArraySize gives empty arrays, so reads and writes of that item loop zero
                // times.
                switch (OID.RootType)
                {
                    case DataItemType.Flag:
                    case DataItemType.Input:
                    case DataItemType.Output:
                        BoolValues = new bool[ArraySize];
                        break;
                    case DataItemType.Byte:
                        ByteValues = new byte[ArraySize];
                        break;
                    case DataItemType.Counter:
                    case DataItemType.Register:
                        ShortValues = new short[ArraySize];
                        break;
                    case DataItemType.Number:
                        IntValues = new int[ArraySize];
                        break;
                    case DataItemType.Float:
                        FloatValues = new double[ArraySize];
                        break;
                    case DataItemType.String:
                        StringValues = new string[ArraySize];
                        break;
                    case DataItemType.Timer:
                    case DataItemType.TimerPreset:
                        IntValues = new int[ArraySize];
                        break;
                    case DataItemType.TimerDone:
                    case DataItemType.TimerEnable:
                        BoolValues = new bool[ArraySize];
                        break;
                }
            }

            // Set OPC Access.
            OPCAccess = row.ReadOnly ? OPCAccess.READABLE : OPCAccess.READWRITEABLE;

            // Initialize OPC status.
            OPCQuality = OPCQuality.NOT_CONNECTED;
            // Quality starts as NOT_CONNECTED. The refresh loop replaces it when it posts live
            // values through SetItemValue.
            OPCTimeStamp = DateTime.UtcNow;
            OPCRefreshInterval = 500;
            // Computed after the timer switch, so the timer sub-field items get the Timer prefix
            // from their adjusted base type.
            OPCName = GetOPCName();

            // Assign initial values.
            SetInitialValue();
        }

        // Call this after EFB copy.
        public void SetRTID(CRTID rtid)
        {
            RTID = rtid;
        }

        // Update Item from Runtime Table
        public void ReadItem()
        {
            // Scalars are read by the RTID raw value, except Float and String, which are read by
            // RTID index. Arrays defer to ReadArray.
            switch (OID.BaseType)
            {
                case DataItemType.Array:
                    ReadArray();
                    break;
                case DataItemType.Input:
                case DataItemType.Flag:
                case DataItemType.Output:
                case DataItemType.TimerDone:
                case DataItemType.TimerEnable:
                    // The table returns an integer. Any nonzero value reads as true.
                    OPCValue = LicenseOK ? lantalorDataTable.ReadDataItem2(RTID.RawValue) != 0 : false;
                    break;
                case DataItemType.Ascii:
                case DataItemType.Byte:
                    OPCValue = LicenseOK ? (byte)lantalorDataTable.ReadDataItem2(RTID.RawValue) : (byte)0;
                    break;
                case DataItemType.Timer:
                case DataItemType.Counter:
                case DataItemType.Register:
                case DataItemType.Number:
                case DataItemType.System:
                case DataItemType.TimerPreset:
                    OPCValue = LicenseOK ? lantalorDataTable.ReadDataItem2(RTID.RawValue) : 0;
                    break;
                case DataItemType.Float:
                    // Without a license each branch stores a zero of the same type, so the item's
                    // boxed type never changes.
                    OPCValue = LicenseOK ? lantalorDataTable.ReadFloatDataItem((int)RTIDIndex) : 0.0;
                    break;
                case DataItemType.String:
                    OPCValue = LicenseOK ? lantalorDataTable.ReadStringDataItem((int)RTIDIndex) : "";
                    break;
            }
        }

        private void ReadArray()
        {
            Debug.Assert(OID.BaseType == DataItemType.Array);
            // Element i is read from the base address plus i. With ArrRTID.Index 10 and ArraySize
            // 3, the float elements come from indexes 10, 11 and 12.
            for (var i = 0; i < ArraySize; i++)
            {
                var rawValue = (uint)(ArrRTID.RawValue + i);
                var index = (int)(ArrRTID.Index + i);

                switch (OID.RootType)
                {
                    case DataItemType.Flag:
                        // ReadArray switches on OID.RootType, while ReadItem switches on
                        // OID.BaseType.
                        BoolValues[i] = LicenseOK ? lantalorDataTable.ReadDataItem2(rawValue) != 0 : false;
                        break;
                    case DataItemType.Byte:
                        ByteValues[i] = LicenseOK ? (byte)lantalorDataTable.ReadDataItem2(rawValue) : (byte)0;
                        break;
                    case DataItemType.Counter:
                    case DataItemType.Register:
                        ShortValues[i] = LicenseOK ? (short)lantalorDataTable.ReadDataItem2(rawValue) : (short)0;
                        break;
                    case DataItemType.Number:
                        IntValues[i] = LicenseOK ? lantalorDataTable.ReadDataItem2(rawValue) : 0;
                        break;
                    case DataItemType.Float:
                        FloatValues[i] = LicenseOK ? lantalorDataTable.ReadFloatDataItem(index) : 0.0;
                        break;
                    case DataItemType.String:
                        StringValues[i] = LicenseOK ? lantalorDataTable.ReadStringDataItem(index) : "";
                        break;
                    case DataItemType.Timer:
                    case DataItemType.TimerPreset:
                        IntValues[i] = LicenseOK ? lantalorDataTable.ReadDataItem2(rawValue) : 0;
                        break;
                    case DataItemType.TimerDone:
                    case DataItemType.TimerEnable:
                        var val = LicenseOK ? lantalorDataTable.ReadDataItem2(rawValue) : 0;
                        BoolValues[i] = val != 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Every path returns 0, and WriteItems stores that as the element's HRESULT (success),
        /// including when the license blocks the write. AppPlugin passes overrideLicense only when
        /// it posts its server status item.
        /// </summary>
        public int Write(object value, bool overrideLicense = false)
        {
            if (!overrideLicense && !LicenseOK)
                return 0;

            if (OID.BaseType == DataItemType.Array)
                return WriteArray(value);

            return WriteItem(RTID, value);
        }

        int WriteArray(object value)
        {
            // The runtime type comes from ArrRTID rather than OID, and element i is written at
            // index plus i.
            var index = (int)ArrRTID.Index;
            var rootType = ArrRTID.RootType;

            // value must be an array of the element type that matches the root type, with at least
            // ArraySize entries. Otherwise the cast or indexing throws, and WriteItems turns that
            // into E_FAIL for the remaining items. The local cache array is updated as each
            // element is sent.
            for (var i = 0; i < ArraySize; i++)
            {
                switch (OID.RootType)
                {
                    case DataItemType.Flag:
                    case DataItemType.TimerDone:
                    case DataItemType.TimerEnable:
                        BoolValues[i] = ((bool[])value)[i];
                        lantalorDataTable.WriteDataItem(rootType, index + i, BoolValues[i] ? 1 : 0);
                        break;
                    case DataItemType.Byte:
                        ByteValues[i] = ((byte[])value)[i];
                        lantalorDataTable.WriteDataItem(rootType, index + i, ByteValues[i]);
                        break;
                    case DataItemType.Counter:
                        ShortValues[i] = ((short[])value)[i];
                        lantalorDataTable.WriteDataItem(rootType, index + i, ShortValues[i]);
                        break;
                    case DataItemType.Number:
                    case DataItemType.Timer:
                    case DataItemType.TimerPreset:
                        IntValues[i] = ((int[]) value)[i];
                        lantalorDataTable.WriteDataItem(rootType, index + i, IntValues[i]);
                        break;
                    case DataItemType.Float:
                        FloatValues[i] = ((double[])value)[i];
                        lantalorDataTable.WriteFloatDataItem(index + i, FloatValues[i]);
                        break;
                    case DataItemType.String:
                        var str = ((string[])value)[i];
                        // Over-long strings are cut to MaxStrLen. With MaxStrLen 4, "ABCDEF" is
                        // stored and written as "ABCD".
                        if (str.Length > MaxStrLen)
                            str = str.Substring(0, MaxStrLen);
                        StringValues[i] = str;
                        lantalorDataTable.WriteStringDataItem(index + i, StringValues[i], MaxStrLen);
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// The case is chosen by rtid.RootType. Booleans are sent as 1 or 0, and Float and String
        /// go by RTID index.
        /// </summary>
        public int WriteItem(CRTID rtid, object value, int offset = 0)
        {
            switch (rtid.RootType)
            {
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                case DataItemType.TimerDone:
                case DataItemType.TimerEnable:
                    var bval = (bool)value ? 1 : 0;
                    lantalorDataTable.WriteDataItem2(RTID.RawValue, bval);
                    break;
                case DataItemType.Timer:
                case DataItemType.Register:
                case DataItemType.Ascii:
                case DataItemType.Number:
                case DataItemType.System:
                case DataItemType.Byte:
                case DataItemType.TimerPreset:
                    // Byte, Ascii and Register items carry a byte or a short (their initial value's
                    // type), the others an int.
                    var ival = Convert.ToInt32(value);
                    lantalorDataTable.WriteDataItem2(RTID.RawValue, ival);
                    break;
                case DataItemType.Counter:
                    // Unboxing needs an exact boxed short. A boxed int here throws
                    // InvalidCastException, which WriteItems catches.
                    var cval = (short)value;
                    lantalorDataTable.WriteDataItem2(RTID.RawValue, cval);
                    break;
                case DataItemType.Float:
                    var dval = (double)value;
                    lantalorDataTable.WriteFloatDataItem((int)RTID.Index, dval);
                    break;
                case DataItemType.String:
                    var str = (string)value;
                    if (str.Length > MaxStrLen)
                        str = str.Substring(0, MaxStrLen);
                    lantalorDataTable.WriteStringDataItem((int)RTID.Index, str, MaxStrLen);
                    break;
            }

            return 0;
        }
        

        /// <summary>
        /// Decides whether AppPlugin exposes the item. System items are hidden when the tag starts
        /// with Reserved, Spare or System, or is exactly OPCStatus. Null, Comm and Axis items are
        /// never shown, and all other base types are shown.
        /// </summary>
        public bool Viewable()
        {
            switch (OID.BaseType)
            {
                case DataItemType.System:
                    return
                        !Tagname.StartsWith("Reserved") &&
                        !Tagname.StartsWith("Spare") &&
                        !Tagname.StartsWith("System") &&
                        (Tagname != "OPCStatus");

                case DataItemType.Null:
                case DataItemType.Comm:
                case DataItemType.Axis:
                    return false;
            }

            return true;
        }

        public override string ToString()
        {
            return String.Format("{0,6}, {1}, {2},  {3}", OID.RootType, RTID.HexValue, OPCID, Tagname);
        }

        /// <summary>
        /// The prefix is the base type's enum name. A Register item tagged Speed becomes
        /// "Register.Speed". Array items use "Array." and all four timer base types use "Timer.",
        /// so a timer's field items built from one row share one name.
        /// </summary>
        string GetOPCName()
        {
            switch (OID.BaseType)
            {
                case DataItemType.Array:
                    return "Array."+Tagname;

                case DataItemType.Timer:
                    return "Timer."+Tagname;

                case DataItemType.TimerPreset:
                    return "Timer."+Tagname;

                case DataItemType.TimerDone:
                    return "Timer."+Tagname;

                case DataItemType.TimerEnable:
                    return "Timer."+Tagname;
            }

            return Enum.GetName(typeof(DataItemType), OID.BaseType) + "." + Tagname;
        }

        /// <summary>
        /// Scalars take the default for their base type. Array elements take the default for their
        /// root type, with each element set in the loop.
        /// </summary>
        void SetInitialValue()
        {
            if (OID.BaseType != DataItemType.Array && OID.BaseType != DataItemType.SqlQuery)
            {
                OPCValue = TypeValueMap[OID.BaseType];
            }
            else
            {
                for (var i = 0; i < ArraySize; i++)
                {
                    switch (OID.RootType)
                    {
                        case DataItemType.Flag:
                        case DataItemType.Input:
                        case DataItemType.Output:
                            BoolValues[i] = (bool)TypeValueMap[OID.RootType];
                            break;
                        case DataItemType.Byte:
                            ByteValues[i] = (byte)TypeValueMap[OID.RootType];
                            break;
                        case DataItemType.Counter:
                        case DataItemType.Register:
                            ShortValues[i] = (short)TypeValueMap[OID.RootType];
                            break;
                        case DataItemType.Number:
                            IntValues[i] = (int)TypeValueMap[OID.RootType];
                            break;
                        case DataItemType.Float:
                            FloatValues[i] = (double)TypeValueMap[OID.RootType];
                            break;
                        case DataItemType.String:
                            StringValues[i] = (string)TypeValueMap[OID.RootType];
                            break;
                        // Timer arrays borrow the Number default and timer flag arrays borrow the
                        // Flag default, so each element gets an int or a bool matching its array.
                        case DataItemType.Timer:
                        case DataItemType.TimerPreset:
                            IntValues[i] = (int)TypeValueMap[DataItemType.Number];
                            break;
                        case DataItemType.TimerDone:
                        case DataItemType.TimerEnable:
                            BoolValues[i] = (bool)TypeValueMap[DataItemType.Flag];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each default is boxed with the exact type that SetInitialValue later unboxes. Counter
        /// and Register must stay (short) 0 and Byte (byte) 0, or those casts throw.
        /// </summary>
        readonly static Dictionary<DataItemType, Object> TypeValueMap = new Dictionary<DataItemType, object>
        {
            {DataItemType.Axis,  0},
            {DataItemType.Comm,  0},
            {DataItemType.Flag,  false},
            {DataItemType.Input,  false},
            {DataItemType.Output,  false},
            {DataItemType.TimerDone,  false},
            {DataItemType.TimerEnable,  false},
            {DataItemType.Byte,  (byte) 0},
            {DataItemType.Counter,  (short) 0},
            {DataItemType.Register,  (short) 0},
            {DataItemType.Ascii,  (byte) 0},
            {DataItemType.Float,  0.0},
            {DataItemType.Number,  0},
            {DataItemType.System,  0},
            {DataItemType.Timer,  0},
            {DataItemType.TimerPreset,  0},
            {DataItemType.String,  ""}
        };
    }
}
