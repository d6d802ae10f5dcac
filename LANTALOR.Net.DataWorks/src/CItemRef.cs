/*
 * Defines the abstract base for references to project items, either constants or data items. The
 * rest of the code queries these references for type, names and runtime IDs, tokenizes them into
 * load or store token streams, validates them and cross-references them. A single static DataWorks
 * project is shared by every reference and is replaced by SetDataWorksReference or by the base
 * CreateReferencedDataItems. Besides the abstract members, the class carries shared lookup tables
 * for field indexes and date and time parts, error reporting that records a BuildMessage, and a
 * mapping from data item type to load hint.
 */
using System;
using System.Collections.Generic;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.DataWorks
{
    public abstract class CItemRef
    {
        /// <summary>
        /// These kind tests decide how callers cast a reference. The array index code, for example,
        /// checks IsConstRef and IsDIRef before casting to CConstItemRef or CDataItemRef.
        /// </summary>
        public abstract bool IsDIRef { get; }
        public abstract bool IsConstRef { get; }
        public abstract bool IsEmpty { get; }
        public abstract bool IsReadOnly { get; }

        public abstract bool IsDateTime { get; }
        public abstract bool IsArray { get; }
        public abstract bool IsArrayEx { get; }
        public abstract bool IsBaseString { get; }
        public abstract bool IsBit { get; }
        public abstract bool IsByte { get; }
        public abstract bool IsDword { get; }
        public abstract bool IsFloat { get; }
        public abstract bool IsRTID { get; }
        public abstract bool IsString { get; }
        public abstract bool IsStringArray { get; }
        public abstract bool IsStringChar { get; }
        public abstract bool IsTimer { get; }
        public abstract bool IsStruct { get; }
        public abstract bool IsStructField { get; }
        public abstract bool IsWord { get; }
        public abstract bool IsLocal { get; }
        public abstract bool IsParam { get; }
        public abstract bool IsLocalOrParam { get; }
        public abstract bool IsTimerBit { get; }

        public abstract DataItemType BaseType { get; }
        public abstract DataItemType RootType { get; }
        public abstract DataItemType ArrayType { get; }

        public abstract DataItemType DataType { get; }
        public abstract DataItemType DataType2 { get; }
        public abstract DataItemType GetTypeOfArray();

        public abstract void Clear();

        public abstract string GetTagname();
        public abstract string GetLogicalID();
        public abstract string GetIndexTagname();
        public abstract string GetStringForExpression(COID.FieldEncode fieldEncode = COID.FieldEncode.None);
        public abstract string GetDisplayText();

        public abstract CRTID GetRTID();
        public abstract CRTID GetFieldAdjustedRTID();
        public abstract DataItemType GetFieldAdjustedRootType();
        public abstract int GetNumberIndexes();
        public abstract FieldType GetFieldIndicator();

        public abstract UInt32 TokenizeItemRef(CLantalorStack buf, LoadHint nHint = LoadHint.None);
        public abstract UInt32 TokenizeItemRef(CLantalorStack buf, Token loadToken, LoadHint nHint = LoadHint.None);
        public abstract UInt32 TokenizeStandardLoad(CLantalorStack buf, bool bPush = true, LoadHint nHint = LoadHint.None);
        public abstract UInt32 TokenizeStandardStore(CLantalorStack buf, bool bPush = true, LoadHint nHint = LoadHint.None);
        public abstract void TokenizeConversion(CLantalorStack tokenStack, LoadHint nHint);

        public abstract Token GetLoadToken(LoadHint nHint = LoadHint.None);

        public abstract Token GetSaveToken(LoadHint nHint = LoadHint.None);

        public abstract bool OffsetDataItems(COffsetInfo pOffsetInfo);

        public abstract void BuildListOfAllDI(List<CDataItem> pDIArray);

        public abstract bool FindDataItem(COID oid);

        public abstract bool Validate(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard);

        public abstract bool ValidateLocalsAndParams(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard);

        public abstract bool ValidateArrayIndex(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard);

        /// <summary>
        /// Static, so one project reference is shared by all item references. Whichever of
        /// SetDataWorksReference or CreateReferencedDataItems ran last decides its value.
        /// </summary>
        public static CDataWorks DataWorks = null;

        /// <summary>
        /// Each flag holds its own bit of a byte, so callers combine requirements with OR and test
        /// them with a mask or HasFlag.
        /// </summary>
        [Flags]
        public enum Validation : byte
        {
            None = 0x00,
            ArrayMustHaveIndex = 0x01,
            StructRequiresField = 0x02,
            MustBeBit = 0x04,
            StructCannotHaveField = 0x08,
            ArrayCannotHaveIndex = 0x10,
            Writable = 0x20,
            ItemAsIndex = 0x40,
            /// <summary>
            /// This is the default for every validate method: 0x03, meaning an array must be
            /// indexed and a struct must name a field.
            /// </summary>
            Standard = ArrayMustHaveIndex | StructRequiresField
        };

        public abstract bool XRefChart(CXref xref, COID fcOID, COID blkOID, int blkNum, string csAction);

        public abstract bool XRefDataSet(CXref xref, COID dataSetOID);

        public abstract bool XRefScreen(CXref xref, COID oid, string csShapeName, string csExpressionName, string csTabName, string csAdditionalInformation);

        public abstract void Refresh();

        public static void SetDataWorksReference(CDataWorks dataWorks)
        {
            DataWorks = dataWorks;
        }

        /// <summary>
        /// Each ValidateError call replaces this field, so only the latest message survives.
        /// Nothing in this class clears it.
        /// </summary>
        public BuildMessage ErrorMessage;

        /// <summary>
        /// Works out which editor to blame from the type of the document being checked. Other types
        /// keep ToolType.Unknown. The message is always stored in ErrorMessage but goes into the
        /// build output only in Build mode.
        /// </summary>
        public void ValidateError(ValidateMode mode, CompilerContext context, string message, Severity severity)
        {
            ToolType eTool = ToolType.Unknown;

            switch (context.DocOID.ObjType)
            {
                case ObjectType.Flowchart:
                    eTool = ToolType.FlowView;
                    break;
                case ObjectType.Screen:
                    eTool = ToolType.ScreenView;
                    break;
                case ObjectType.DataLogSet:
                    eTool = ToolType.DataLog;
                    break;
            }
            BuildMessage m = new BuildMessage(eTool, context, severity, message);
            ErrorMessage = m;
            if (mode == ValidateMode.Build) BuildInformation.AddMessage(m);
        }

        public FieldType FieldType { get; set; }

        /// <summary>
        /// Word and bit fields share index values, so an index means nothing without knowing which
        /// kind of field it came from. For example, TimerAccum and ComWriteDone both map to 1.
        /// </summary>
        public static Dictionary<FieldType, uint> Field2IndexMap =
        new Dictionary<FieldType, uint>
        {
            {FieldType.None, 0},
            {FieldType.TimerAccum, 1},
            {FieldType.TimerPreset, 2},
            {FieldType.TimerDone, 3},
            {FieldType.TimerEnable, 4 },
            {FieldType.ComWriteDone, 1},
            {FieldType.ComReadDone, 2},
            {FieldType.ComError, 3},
        };

        /// <summary>
        /// Date and Year share one RTID, as do Time and Hours. The parts after each pair take the
        /// next values in order: Month and Day follow Year, and Mins, Secs and DayOfWeek follow
        /// Hours. Keys use the default case-sensitive comparer, so "date" finds nothing.
        /// </summary>
        public static readonly Dictionary<string, CRTID> DateTimeToRTID =
        new Dictionary<string, CRTID>
        {
            { "Date", new CRTID(0x240000) },
            { "Year", new CRTID(0x240000) },
            { "Month", new CRTID(0x240001) },
            { "Day", new CRTID(0x240002) },

            { "Time", new CRTID(0x250000) },
            { "Hours", new CRTID(0x250000) },
            { "Mins", new CRTID(0x250001) },
            { "Secs", new CRTID(0x250002) },
            { "DayOfWeek", new CRTID(0x250003) },
        };

        /// <summary>
        /// The base version does nothing and copies no state.
        /// </summary>
        public virtual void CopyItemRef(CItemRef itemRef)
        {
        }

        /// <summary>
        /// The base version only points the shared static DataWorks at the destination project,
        /// which affects every item reference, and then reports success. It does not read
        /// sourceDataWorks or csContextString.
        /// </summary>
        public virtual bool CreateReferencedDataItems(CDataWorks destDataWorks, CDataWorks sourceDataWorks, string csContextString)
        {
            DataWorks = destDataWorks;
            return true;
        }

        /// <summary>
        /// String gives FromString, Number gives LdDword, and Byte, IntegerConst, Enum, Float and
        /// Datasource give LdWord. Any other type returns LoadHint.None unchanged.
        /// </summary>
        public LoadHint GetLoadHintFromDIType(DataItemType diType)
        {
            LoadHint retHint = LoadHint.None;

            switch (diType)
            {
                case DataItemType.String:
                    retHint |= LoadHint.FromString;
                    break;
                case DataItemType.Number:
                    retHint |= LoadHint.LdDword;
                    break;
                case DataItemType.Byte:
                case DataItemType.IntegerConst:
                case DataItemType.Enum:
                    retHint |= LoadHint.LdWord;
                    break;
                case DataItemType.Float:
                case DataItemType.Datasource:
                    retHint |= LoadHint.LdWord;
                    break;
                default:
                    break;
            }
            return retHint;
        }

    }
}
