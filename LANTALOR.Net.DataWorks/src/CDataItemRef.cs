/*
 * Represents a reference from an expression to one data item, optionally narrowed by array index
 * expressions, a character index into a string and a field selector such as a timer's preset. A
 * reference is built from a CDataItem, from a COID, or by parsing the "$"-prefixed text that
 * GetStringForExpression writes, and type questions are answered mainly from the referenced
 * CDataItem and its OID. Validation, cross-referencing, project copying and data item collection
 * handle this item first and then each CArrayIndexExpression in ArrayIndexList. Tokenization puts
 * bytes onto a CLantalorStack: a load or save token chosen from the root type and LoadHint flags,
 * then any address-offset sequence for indexes, then the runtime ID with the field applied. When
 * the index helpers emit a sequence, they pop the byte on top of the stack and push it back
 * afterwards unless NoSaveModifiers is set, so a load or save token added just before them ends up
 * directly in front of the runtime ID.
 */
namespace LANTALOR.Net.DataWorks;

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

public partial class CDataItemRef : CItemRef
{
    /// <summary>
    /// The referenced item; null makes the reference empty. BaseType, RootType and GetOID tolerate
    /// null, but many other members, such as IsArray, DataType and TypeOID, dereference it
    /// directly, so callers test IsEmpty first.
    /// </summary>
    public CDataItem DataItem { get; set; }
    /// <summary>
    /// Index expressions applied to the item, each created with this reference as its owner.
    /// AddArrayIndex asserts the list is empty before adding, and SetIndex and SetArrayIndex
    /// replace an existing slot rather than grow the list.
    /// </summary>
    public List<CArrayIndexExpression> ArrayIndexList { get; private set; }
    /// <summary>
    /// Character index into a string item, either a CConstItemRef or another CDataItemRef.
    /// IsStringChar, the string tokenizers and both expression writers act on it only when the item
    /// is a String.
    /// </summary>
    public CItemRef StringIndexRef { get; set; }
    /// <summary>
    /// Flowchart context for locals and params. GetCopyOfBaseDataItem searches that flowchart, and
    /// the string constructor hands the same context to nested index references. The default
    /// constructor and Clear set an empty COID; the CDataItem constructor sets null.
    /// </summary>
    public COID ContextOID { get; private set; }
    /// <summary>
    /// The declared type of the item, read through DataItem, so it needs a non-empty reference.
    /// </summary>
    public COID TypeOID => DataItem.TypeOID;

    //-----------------------------------------------------------------------------------------
    // Class Constructors
    //-----------------------------------------------------------------------------------------
    // Default
    public CDataItemRef()
    {
        // An empty reference. ContextOID is an empty COID rather than null, which is what
        // GetCopyOfBaseDataItem compares against.
        DataItem = null;
        ArrayIndexList = new List<CArrayIndexExpression>();
        ContextOID = new COID();
    }

    // Construct with base DI
    public CDataItemRef(CDataItem dataItem)
    {
        // On null input every member keeps its default, including ArrayIndexList, which stays
        // null.
        if (dataItem == null)
            return;

        DataItem = dataItem;
        ArrayIndexList = new List<CArrayIndexExpression>();
        ContextOID = null;
    }

    /// <summary>
    /// Resolves the item from its OID through DataWorks. An empty OID returns at once, leaving
    /// DataItem unset and ArrayIndexList null.
    /// </summary>
    public CDataItemRef(COID diOID, COID contextOID = null)
    {
        if (diOID.IsEmpty)
            return;

        ArrayIndexList = new List<CArrayIndexExpression>();
        if (diOID.BaseType == DataItemType.Struct)
        {
            App.DebugAssert(false);
            DataWorks.FindStructInstance(diOID);
        }
        else
        {
            DataItem = DataWorks.FindByOID(diOID);
        }
        ContextOID = contextOID; // copy
    }

    /// <summary>
    /// Parses expression text of the form $&lt;oid&gt;, optionally followed by up to two bracketed
    /// indexes and, for the Append and EmbedAllButArrays encodings, by a '.' and a decimal field
    /// number. For example, "$&lt;oid&gt;[4].2" with Append gives field text "2", OID text
    /// "&lt;oid&gt;" and one bracket holding "4". If the OID's base type is Array or ArrayParam,
    /// the bracket becomes an array index; otherwise it becomes a string character index.
    /// </summary>
    public CDataItemRef(string csDI, COID.FieldEncode fieldEncoding, COID contextOID)
    {
        App.DebugAssert(csDI[0] == '$', "DataItem string does not start with '$'.");
        var csWorkDiem = csDI.Substring(1);
        ContextOID = contextOID; // copy
        FieldType = 0;
        ArrayIndexList = new List<CArrayIndexExpression>();
        StringIndexRef = null;

        var indexString = "";
        var indexStringAsString = "";
        var csFieldValue = "";
        // The field suffix is split off at the first '.', but only when that '.' is not the first
        // character. With other encodings any '.' stays part of the OID and index text.
        int iDefaultPosition = csWorkDiem.IndexOf('.');
        if ((fieldEncoding == COID.FieldEncode.Append || fieldEncoding == COID.FieldEncode.EmbedAllButArrays) && iDefaultPosition > 0)
        {
            csFieldValue = csWorkDiem.Substring(iDefaultPosition + 1);
            csWorkDiem = csWorkDiem.Substring(0, iDefaultPosition);
        }

        // Splitting on '[' gives one part for no index, two for one bracket and three for two.
        // Three or more brackets match no case and leave both index strings empty.
        var strArray = csWorkDiem.Split('[');
        var baseOid = strArray[0];

        // Create the COID for the DI
        var oid = new COID(baseOid, COID.OIDType.DALSALIA);

        switch (strArray.Length)
        {
            case 1: // No Index
                indexString = "";
                indexStringAsString = "";
                break;
            case 2:
                // A single bracket is an array index only on array-typed OIDs; on any other type
                // it is read as a character index into a string.
                if (oid.BaseType == DataItemType.Array || oid.BaseType == DataItemType.ArrayParam)
                {
                    // Index text ends at the first ']'. Without one, IndexOf returns -1 and
                    // Substring throws ArgumentOutOfRangeException.
                    indexString = strArray[1].Substring(0, strArray[1].IndexOf(']'));
                }
                else
                {
                    indexStringAsString = strArray[1].Substring(0, strArray[1].IndexOf(']'));
                }

                break;
            // With two brackets the first is the array index and the second the character index,
            // whatever the base type.
            case 3:
                indexString = strArray[1].Substring(0, strArray[1].IndexOf(']'));
                indexStringAsString = strArray[2].Substring(0, strArray[2].IndexOf(']'));
                break;
        }

        // An empty OID leaves the reference empty, and index text already parsed is discarded.
        if (oid.IsEmpty)
        {
            DataItem = null;
            return;
        }

        // Without a '.' suffix, any field travels inside the OID, as the EmbedAll writer puts it
        // there. It is moved into FieldType and cleared from the OID so that FindByOID looks up
        // the item itself.
        if (string.IsNullOrEmpty(csFieldValue))
        {
            FieldType = oid.Field;
            oid = oid.SetField(0);

            DataItem = DataWorks.FindByOID(oid);
            if (DataItem == null)
                return;
        }
        else
        {
            // A suffix is read as decimal. Convert.ToByte throws FormatException on non-numeric
            // text and OverflowException on values above 255.
            var result = int.TryParse(csFieldValue, out var _);
            App.DebugAssert(result);
            var iValue = Convert.ToByte(csFieldValue);

            DataItem = DataWorks.FindByOID(oid);
            if (DataItem == null)
                return;

            // The same suffix number means different fields for Timer and Comm items, so the item
            // must be found before GetFieldType maps it. An item that is not found leaves
            // FieldType at 0.
            FieldType = GetFieldType(DataItem, iValue);
        }

        // An index starting with '$' names another data item and becomes a nested CDataItemRef in
        // the same context. Any other text must be decimal for Convert.ToInt32, which throws on
        // anything else.
        if (indexString.Trim() != "")
        {
            CItemRef itemRef;
            if (indexString[0] == '$')
            {
                itemRef = new CDataItemRef(new COID(indexString.Substring(1), COID.OIDType.DALSALIA), contextOID);
            }
            else
            {
                itemRef = new CConstItemRef(Convert.ToInt32(indexString));
            }

            // The list was created empty above, so the assertion in AddArrayIndex holds.
            AddArrayIndex(new CArrayIndexExpression(this, itemRef));
        }

        // The character index follows the same rule as the array index: '$' text becomes a nested
        // reference, and other text becomes an integer constant.
        if (indexStringAsString.Trim() == "")
            return;

        if (indexStringAsString[0] == '$')
        {
            StringIndexRef = new CDataItemRef(new COID(indexStringAsString.Substring(1), COID.OIDType.DALSALIA), contextOID);
        }
        else
        {
            StringIndexRef = new CConstItemRef(Convert.ToInt32(indexStringAsString));
        }
    }

    /// <summary>
    /// There is no null check here: a null di gives an empty reference that still has a usable
    /// ArrayIndexList.
    /// </summary>
    public CDataItemRef(CDataItem di, COID contextOID)
    {
        DataItem = di;
        ArrayIndexList = new List<CArrayIndexExpression>();
        ContextOID = contextOID; // copy
    }

    // Copy Constructor
    public CDataItemRef(CDataItemRef diRef)
    {
        // Takes DataItem, ContextOID and FieldType from the source. The copy gets its own
        // ArrayIndexList, filled with new expressions owned by this reference.
        if (diRef == null)
            return;

        DataItem = diRef.DataItem;
        ArrayIndexList = new List<CArrayIndexExpression>();
        ContextOID = diRef.ContextOID;
        FieldType = diRef.FieldType;

        if (diRef.ArrayIndexList == null)
            return;

        foreach (var expr in diRef.ArrayIndexList)
        {
            this.AddArrayIndex(new CArrayIndexExpression(this, expr));
        }
    }

    #region Attributes
    /// <summary>
    /// These flags let callers decide whether to cast to CDataItemRef or CConstItemRef, as
    /// ValidateArrayIndex and GetIndexConstant do with IsConstRef.
    /// </summary>
    public override bool IsDIRef => true;
    public override bool IsConstRef => false;

    // This property is added to remove the need for TokenizeExpression to look at the baseclass.
    // The DataWorks Manager will call validate
    public override bool IsEmpty => this.DataItem == null;

    // "returns true if the di is a X-prefix - all X points are read-only
    public override bool IsReadOnly
    {
        // RootType is checked first and is Null for an empty reference, so DataItem is
        // dereferenced only for System items.
        get
        {
            return (RootType == DataItemType.System) && DataItem.IsReadOnly();
        }
    }

    public override bool IsDateTime => false;
    public override bool IsArray => DataItem.IsArray();

    public override bool IsArrayEx => DataItem.IsArrayEx();

    public override bool IsBaseString => DataItem.BaseType == DataItemType.String;

    /// <summary>
    /// The bit, byte and word tests use the item's DataType. IsWord also accepts Byte, so a Byte
    /// item reports true for both IsByte and IsWord.
    /// </summary>
    public override bool IsBit => DataItem.DataType == DataItemType.Flag || DataItem.DataType == DataItemType.Output || DataItem.DataType == DataItemType.Input; // TYPE_BIT

    public override bool IsByte => DataItem.DataType == DataItemType.Byte; // TYPE_BYTE
    public override bool IsDword => IsDwordType();
    public override bool IsFloat => DataItem.RootType == DataItemType.Float; // TYPE_FLOAT
    /// <summary>
    /// Returns true whatever the referenced item is.
    /// </summary>
    public override bool IsRTID => true;
    public override bool IsString => DataItem.RootType == DataItemType.String;
    public override bool IsTimer => DataItem.RootType == DataItemType.Timer;
    public override bool IsStringArray => DataItem.BaseType == DataItemType.Array && DataItem.RootType == DataItemType.String;
    /// <summary>
    /// A string reference becomes a single-character reference only once StringIndexRef is set.
    /// GetSaveToken and the string tokenizers switch on this.
    /// </summary>
    public override bool IsStringChar => DataItem.RootType == DataItemType.String && this.StringIndexRef != null;
    public override bool IsStruct => DataItem.IsStruct();
    public override bool IsStructField => this.IsStructureField();
    public override bool IsWord => (DataItem.DataType == DataItemType.Register) || (DataItem.DataType == DataItemType.Counter) || (DataItem.DataType == DataItemType.Byte);

    public override bool IsLocal => BaseType == DataItemType.Local;
    public override bool IsParam => (BaseType == DataItemType.Param) || (BaseType == DataItemType.ArrayParam);
    public override bool IsLocalOrParam => (BaseType == DataItemType.Local) || (BaseType == DataItemType.Param) || (BaseType == DataItemType.ArrayParam);
    /// <summary>
    /// Of a timer's fields, only Done and Enable are bits; Accum and Preset are not.
    /// </summary>
    public override bool IsTimerBit => ((RootType == DataItemType.Timer) && ((FieldType == FieldType.TimerDone) || (FieldType == FieldType.TimerEnable)));
    #endregion

    #region Copy
    /// <summary>
    /// Replaces this reference's item, context and field with those of another CDataItemRef. The
    /// cast throws InvalidCastException for any other CItemRef type.
    /// </summary>
    public override void CopyItemRef(CItemRef itemRef)
    {
        App.DebugAssert(itemRef is CDataItemRef);
        var ref_ = (CDataItemRef)itemRef;
        this.DataItem = ref_.DataItem;
        this.ContextOID = ref_.ContextOID;
        this.FieldType = ref_.FieldType;
        // Clearing first and re-adding with this as the owner leaves every index expression owned
        // by this reference rather than the source.
        this.ArrayIndexList.Clear();
        foreach (var expr in ref_.ArrayIndexList)
            this.AddArrayIndex(new CArrayIndexExpression(this, expr));
    }

    #endregion

    /// <summary>
    /// Get the BaseTYPE of the current DI.
    /// Final Type is: TYPE_DISCRETE_COIL
    /// Intermediate Type is : TYPE_DISCRETES
    /// Base Type is : TYPE_BIT
    /// A reference without its item (deleted) has the Null type, as its expression text is "$0".
    /// </summary>
    public override DataItemType BaseType => DataItem?.OID.BaseType ?? DataItemType.Null;

    // RootType
    public override DataItemType RootType => DataItem?.OID.RootType ?? DataItemType.Null;

    /// <summary>
    /// Unlike BaseType and RootType, these three dereference DataItem directly and so need a
    /// non-empty reference.
    /// </summary>
    public override DataItemType ArrayType => DataItem.OID.ArrayType;
    public override DataItemType DataType => DataItem.DataType;
    public override DataItemType DataType2 => DataItem.DataType2;

    /// <summary>
    /// Gets the element type when the CDataItem is an array
    /// </summary>
    /// <returns>The element type, or TYPE_NULL if the CDataItem is not an array</returns>
    public override DataItemType GetTypeOfArray()
    {
        if (DataItem == null)
            return DataItemType.Null;
        if (DataItem.IsArray())
            return DataItem.RootType;

        // A local or param declared as an array keeps its element type in the OID's Info3, which
        // is cast straight to DataItemType.
        if (DataItem.IsLocalOrParam() && DataItem.OID.RootType == DataItemType.Array)
            return (DataItemType)DataItem.OID.Info3;
        return DataItemType.Null;
    }

    /// <summary>
    /// Empties the reference, resetting ContextOID to an empty COID; FieldType and StringIndexRef
    /// are left as they are.
    /// </summary>
    public override void Clear()
    {
        DataItem = null;
        ContextOID = new COID();
        ArrayIndexList.Clear();
    }

    /// <summary>
    /// Joins the display name and the index text, so a name N with index text "[3]" gives "N[3]".
    /// The alias is discarded.
    /// </summary>
    public override string GetTagname()
    {
        GetTagnameAndIndex(out var tagname, out _, out var index);
        return tagname + index;
    }

    public override string GetLogicalID()
    {
        if (DataItem == null)
            return "";
        if (!DataItem.GetLogicalID(out var id))
            return "";

        foreach (var arrayIndex in ArrayIndexList)
        {
            var completeLogicalID = arrayIndex.GetCompleteLogicalID();
            id += $"[{completeLogicalID}]";
        }

        return id;
    }

    /// <summary>
    /// Writes the text that the string constructor parses back. The encoding decides where the
    /// field goes. EmbedAll puts it into the OID's field part. EmbedAllButArrays does the same for
    /// non-arrays but appends ".n" for arrays. Append appends ".n" whenever a field is set, and
    /// None drops the field.
    /// </summary>
    public override string GetStringForExpression(COID.FieldEncode fieldEncode)
    {
        if (DataItem == null)
        {
            return "$0";
        }

        StringBuilder result = new();
        var oid = DataItem.OID;

        // include type/field if option selected or if DWord or ArrayEx - old ALL option
        if ((fieldEncode == COID.FieldEncode.EmbedAll)
            || ((fieldEncode == COID.FieldEncode.EmbedAllButArrays) && !DataItem.IsArrayEx()))
        {
            oid = oid.SetField(FieldType);
        }

        result.Append("$" + oid.HexValue);

        // Array indexes are written only for IsArrayEx items, each in its own brackets. They come
        // before any character index and field suffix, matching the order in which the constructor
        // splits them.
        if (IsArrayEx)
        {
            foreach (var arrayIndex in ArrayIndexList)
            {
                var indexString = arrayIndex.GetStringForExpression();
                result.Append("[" + indexString + "]");
            }
        }

        if (IsString && StringIndexRef != null)
        {
            result.Append($"[{StringIndexRef.GetStringForExpression(COID.FieldEncode.None)}]");
        }

        // The suffix number comes from Field2IndexMap. For Timer and Comm items, GetFieldType maps
        // it back to a FieldType when the text is parsed.
        if ((fieldEncode == COID.FieldEncode.Append) || ((fieldEncode == COID.FieldEncode.EmbedAllButArrays) && DataItem.IsArrayEx()))
        {
            if (FieldType != 0)
                result.Append($".{Field2IndexMap[FieldType]}");
        }

        return result.ToString();
    }

    /// <summary>
    /// Used when this reference is itself an array index. If it has indexes of its own, the full
    /// tagname is used; otherwise the DataWorks display setting picks the item's tagname or its
    /// alias.
    /// </summary>
    public override string GetIndexTagname()
    {
        var di = DataItem;
        App.DebugAssert(di != null);
        App.DebugAssert(ArrayIndexList.Count <= 4);
        if (ArrayIndexList.Count > 0)
            return GetTagname();
        return DataWorks.GetFVDisplayTagnameAsIndex() ? di.Tagname : di.GetAlias();
    }

    public override string GetDisplayText()
    {
        return GetTagname();
    }

    /// <summary>
    /// Builds the runtime ID without any field. Locals and params, including param arrays, are
    /// numbered by DisplayOrder: a param array with no index becomes ArrayParamRef and with an
    /// index ArrayParam, a Comm-rooted item becomes CommParam, and the rest use BaseType. A whole
    /// array with no index becomes ArrayRef at the item's RTID index, and every other item copies
    /// the item's RTID. An empty reference gets a default CRTID.
    /// </summary>
    public override CRTID GetRTID()
    {
        var rtid = new CRTID();
        // Just return with initialized rtid
        // if the item doesn't exist.
        if (IsEmpty)
            return rtid;

        if (IsLocalOrParam || IsParamArray)
        {
            Debug.Assert(DataItem != null);
            var displayOrder = (uint)DataItem.DisplayOrder;

            // truth - local array is always formatted as local.
            if (IsParamArray)
            {
                rtid = ArrayIndexList.Count == 0
                    ? new CRTID(DataItemType.ArrayParamRef, displayOrder)
                    : new CRTID(DataItemType.ArrayParam, displayOrder);
            }
            else if (DataItem.RootType == DataItemType.Comm)
                rtid = new CRTID(DataItemType.CommParam, displayOrder);
            else
                rtid = new CRTID(BaseType, displayOrder);
        }
        else if (IsArray && ArrayIndexList.Count == 0)
        {
            rtid = new CRTID(DataItemType.ArrayRef, DataItem.RTID.Index);
        }
        else
        {
            rtid = new CRTID(DataItem.RTID);
        }

        return rtid;
    }

    /// <summary>
    /// Folds the timer field into the runtime ID. Arrays are returned unchanged. Param arrays keep
    /// type ArrayParam and carry the field as a third value: 1 for Accum, 2 for Preset, 3 for Done,
    /// 4 for Enable. Plain timers switch to TimerPreset, TimerDone or TimerEnable, while Accum
    /// leaves the Timer ID as it is.
    /// </summary>
    public override CRTID GetFieldAdjustedRTID()
    {
        var rtid = this.GetRTID();
        if (IsArray)
            return rtid;
        if (IsParamArray)
        {
            switch (FieldType)
            {
                case FieldType.TimerAccum:
                    rtid = new CRTID(DataItemType.ArrayParam, rtid.Index, 1);
                    break;
                case FieldType.TimerPreset:
                    rtid = new CRTID(DataItemType.ArrayParam, rtid.Index, 2);
                    break;
                case FieldType.TimerDone:
                    rtid = new CRTID(DataItemType.ArrayParam, rtid.Index, 3);
                    break;
                case FieldType.TimerEnable:
                    rtid = new CRTID(DataItemType.ArrayParam, rtid.Index, 4);
                    break;
            }

            return rtid;
        }

        if (rtid.RootType == DataItemType.Timer)
        {
            switch (FieldType)
            {
                case FieldType.TimerPreset:
                    rtid = new CRTID(DataItemType.TimerPreset, rtid.Index);
                    break;
                case FieldType.TimerDone:
                    rtid = new CRTID(DataItemType.TimerDone, rtid.Index);
                    break;
                case FieldType.TimerEnable:
                    rtid = new CRTID(DataItemType.TimerEnable, rtid.Index);
                    break;
            }
        }

        return rtid;
    }
    /// <summary>
    /// Applies the same timer mapping as GetFieldAdjustedRTID to RootType alone. Accum, no field
    /// and non-timer items return RootType unchanged.
    /// </summary>
    public override DataItemType GetFieldAdjustedRootType()
    {
        if (RootType == DataItemType.Timer)
        {
            switch (FieldType)
            {
                case FieldType.TimerPreset:
                    return DataItemType.TimerPreset;
                case FieldType.TimerDone:
                    return DataItemType.TimerDone;
                case FieldType.TimerEnable:
                    return DataItemType.TimerEnable;
            }
        }

        return RootType;
    }
    public override int GetNumberIndexes()
    {
        return this.ArrayIndexList.Count;
    }

    public override FieldType GetFieldIndicator()
    {
        return this.FieldType;
    }

    /// <summary>
    /// Emits any index offsets, then the runtime ID, and returns the bytes added since
    /// SetStartCount. An empty runtime ID throws LantalorBuildException.
    /// </summary>
    public override uint TokenizeItemRef(CLantalorStack tokenStack, LoadHint loadHint = LoadHint.None)
    {
        tokenStack.SetStartCount();
        var rtid = new CRTID(0u);

        var fld = FieldType;
        if (rtid.IsEmpty)
        {
            rtid = new CRTID(GetRTID());
            if (rtid.IsEmpty)
            {
                throw new LantalorBuildException("Error tokenizing data item 0x" + DataItem.OID.HexValue);
            }

            // Non-string arrays emit their index sequence unless NoIndex is set and keep the field
            // in the ID. Strings emit array and character offsets instead.
            if (IsArrayEx && !IsString)
            {
                if (!loadHint.HasFlag(LoadHint.NoIndex))
                    TokenizeArrayOffset(tokenStack, loadHint);

                rtid.Field = fld;
            }
            else if (IsString)
            {
                if (!loadHint.HasFlag(LoadHint.NoIndex))
                    TokenizeStringArrayOffset(tokenStack, loadHint);
            }

            // Plain timers outside arrays and locals express the field through the root type, so a
            // Preset field turns the ID into TimerPreset. Every other item stores the field number
            // in the ID.
            if (IsTimerField() && !IsArrayEx && !IsLocalOrParam)
            {
                switch (FieldType)
                {
                    case FieldType.TimerAccum:
                        // Default is TYPE_TIMER
                        break;
                    case FieldType.TimerPreset:
                        rtid.RootType = DataItemType.TimerPreset;
                        break;
                    case FieldType.TimerDone:
                        rtid.RootType = DataItemType.TimerDone;
                        break;
                    case FieldType.TimerEnable:
                        rtid.RootType = DataItemType.TimerEnable;
                        break;
                }
            }
            else
            {
                rtid.Field = fld;
            }
        }

        // The runtime ID goes last, after any index sequence, so it sits right behind the re-added
        // load or save token.
        tokenStack.AddRTID(rtid);
        return tokenStack.GetCountFromStart();
    }

    /// <summary>
    /// Puts the given load token first so that the index helpers pop it and re-add it around their
    /// sequence.
    /// </summary>
    public override uint TokenizeItemRef(CLantalorStack tokenStack, Token loadToken, LoadHint loadHint = LoadHint.None)
    {
        tokenStack.Add(loadToken);
        return TokenizeItemRef(tokenStack, loadHint);
    }

    /// <summary>
    /// A load sequence is the load token, the item reference with its indexes, an optional numeric
    /// conversion, and, when bPush is set, one of two raw push bytes chosen by IsString. The hint
    /// reaches GetLoadToken and TokenizeConversion; TokenizeItemRef runs with LoadHint.None. The
    /// result is the growth of tokenStack.Count.
    /// </summary>
    public override uint TokenizeStandardLoad(CLantalorStack tokenStack, bool bPush = true, LoadHint nHint = LoadHint.None)
    {
        var buf_count = tokenStack.Count;
        var load_tok = GetLoadToken(nHint);
        // A zero load token reports an internal-error warning and returns 0 before anything is
        // added.
        if (load_tok == 0)
        {
            LantalorError.CError32(LantalorError.Severity.Warning, Project_Resources.IDS_INTERNAL_ERROR);
            return 0;
        }

        tokenStack.Add(load_tok);
        TokenizeItemRef(tokenStack);
        TokenizeConversion(tokenStack, nHint);

        if (bPush)
        {
            if (IsString)
                tokenStack.Add(0x9a);
            else
                tokenStack.Add(0x32);
        }

        return (uint)(tokenStack.Count - buf_count);
    }
    /// <summary>
    /// A store sequence is the save token followed by the item reference, with no conversion and no
    /// push byte. A zero save token, or an item reference that adds nothing, reports an
    /// internal-error warning and returns 0.
    /// </summary>
    public override uint TokenizeStandardStore(CLantalorStack tokenStack, bool bPush = true, LoadHint nHint = LoadHint.None)
    {
        tokenStack.SetStartCount();

        // Get the appropriate SAVE token.
        var save_tok = GetSaveToken(nHint);
        if (save_tok == 0)
        {
            LantalorError.CError32(LantalorError.Severity.Warning, Project_Resources.IDS_INTERNAL_ERROR);
            return 0;
        }
        tokenStack.Add(save_tok);

        // Complete the rest of the runtime token equation.
        bool bSuccess = TokenizeItemRef(tokenStack) != 0;

        // If we were not able to build the equation
        // return an build error.
        if (!bSuccess)
        {
            LantalorError.CError32(LantalorError.Severity.Warning, Project_Resources.IDS_INTERNAL_ERROR);
            return 0;
        }

        // Return the bytes written
        return tokenStack.GetCountFromStart();
    }

    /// <summary>
    /// Adds at most one raw byte: with CxFloat for bit, timer, counter, number, system, register
    /// and byte roots, or with CxDword for float roots. Comm, StructField, Array and any other root
    /// add nothing. The switch uses RootType, so locals and params, which GetLoadToken resolves to
    /// their declared type, fall to the default and add nothing.
    /// </summary>
    public override void TokenizeConversion(CLantalorStack tokenStack, LoadHint nHint)
    {
        // Casts are applied within the interpreter evaluation,
        // it is not built with additional cast tokens
        if (nHint.HasFlag(LoadHint.CxNone))
            return;

        // Generate an Token_TO_FLOAT for all floating point types
        switch (RootType)
        {
            case DataItemType.Comm:
            case DataItemType.StructField:
                break;
            case DataItemType.Output:
            case DataItemType.Flag:
            case DataItemType.Timer:
            case DataItemType.Input:
                if (nHint.HasFlag(LoadHint.CxFloat))
                    tokenStack.Add(0x78);
                break;
            case DataItemType.Counter:
            case DataItemType.Number:
            case DataItemType.System:
                if (nHint.HasFlag(LoadHint.CxFloat))
                    tokenStack.Add(0x78);

                break;
            case DataItemType.Register:
            case DataItemType.Byte:
                if (nHint.HasFlag(LoadHint.CxFloat))
                    tokenStack.Add(0x78);
                break;
            case DataItemType.Float:
                if (nHint.HasFlag(LoadHint.CxDword))
                    tokenStack.Add(0x7A);
                break;
            case DataItemType.Array:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the load token from the root type. Locals and params are first replaced by the root of
    /// their TypeOID, and arrays by their element type, so a local declared as Float loads with
    /// LoadFloat.
    /// </summary>
    public override Token GetLoadToken(LoadHint nHint = LoadHint.None)
    {
        var baseType = RootType;

        // User wants to load a type as that of the local
        if (baseType == DataItemType.Local || baseType == DataItemType.Param)
        {
            var local = (CParam)this.DataItem;
            if (local != null)
            {
                var oid = local.TypeOID;
                baseType = oid.RootType;
            }
        }

        if (baseType == DataItemType.Array)
            baseType = GetTypeOfArray();
        switch (baseType)
        {
            // Bit (1 bit)
            case DataItemType.Output:
            case DataItemType.Input:
            case DataItemType.Flag:
                // For bit types the Signed hint yields the same token as without it; the same
                // holds below for timers, numbers and system items.
                if (nHint.HasFlag(LoadHint.Signed))
                {
                    return Token.LoadBitAsDWORD;
                }

                return Token.LoadBitAsDWORD;
            case DataItemType.Timer:
                // A timer's Done and Enable fields load as bits; Accum, Preset and no field load
                // as DWORD.
                switch (FieldType)
                {
                    case FieldType.TimerEnable:
                    case FieldType.TimerDone:
                        if (nHint.HasFlag(LoadHint.Signed))
                        {
                            return Token.LoadBitAsDWORD;
                        }

                        return Token.LoadBitAsDWORD;
                }

                if (nHint.HasFlag(LoadHint.Signed))
                {
                    return Token.LoadDWORD;
                }

                return Token.LoadDWORD;
            // Only the read-done, write-done and error flags of a Comm item have a load token; any
            // other field falls out of the switch to NOOP.
            case DataItemType.Comm:
                switch (FieldType)
                {
                    case FieldType.ComReadDone:
                    case FieldType.ComWriteDone:
                    case FieldType.ComError:
                        if (nHint.HasFlag(LoadHint.Signed))
                        {
                            return Token.LoadBitAsDWORD;
                        }

                        return Token.LoadBitAsDWORD;
                }

                break;
            // Word (16 bits)
            case DataItemType.Register:
                // LdByte or LdWord widens a register load to DWORD, while a counter widens only
                // with LdWord.
                if (nHint.HasFlag(LoadHint.LdByte) || nHint.HasFlag(LoadHint.LdWord))
                {
                    return Token.LoadWORDAsDWORD;
                }

                return Token.LoadWORD;
            case DataItemType.Counter:
                if (nHint.HasFlag(LoadHint.LdWord))
                {
                    return Token.LoadWORDAsDWORD;
                }

                return Token.LoadWORD;
                
            // DWord (32 bits)
            case DataItemType.Number:
            case DataItemType.System:
                if (nHint.HasFlag(LoadHint.Signed))
                {
                    return Token.LoadDWORD;
                }
                return Token.LoadDWORD;
            // Byte (8 bits)
            case DataItemType.Byte:
                // Hints are tested in a fixed order: LdWord or LdByte win over Signed, and Signed
                // wins over LdString and SelectBit. For example, Signed together with LdString
                // gives LoadByteAsWORD, not LoadSValue.
                if (nHint.HasFlag(LoadHint.LdWord))
                {
                    return Token.LoadByteAsDWORD;
                }
                if (nHint.HasFlag(LoadHint.LdByte))
                {
                    return Token.LoadByteAsDWORD;
                }
                if (nHint.HasFlag(LoadHint.Signed))
                {
                    return Token.LoadByteAsWORD;
                }
                if (nHint.HasFlag(LoadHint.LdString))
                {
                    return Token.LoadSValue;
                }
                if (nHint.HasFlag(LoadHint.SelectBit))
                {
                    return Token.ONEBASEDBITTEST;
                }

                return Token.LoadByteAsWORD;
            // Float
            case DataItemType.Float:
                return Token.LoadFloat;
            // ToBits or LdString gives LoadSValue instead of LoadString.
            case DataItemType.String:
                if (nHint.HasFlag(LoadHint.ToBits) || nHint.HasFlag(LoadHint.LdString))
                {
                    return Token.LoadSValue;
                }

                return Token.LoadString;
            case DataItemType.Array:
                return Token.NOOP;
            // Struct fields load with LoadRef for locals and params, and with LoadDIAsDWORD
            // otherwise.
            case DataItemType.StructField:
                if (IsLocalOrParam)
                    return Token.LoadRef;
                return Token.LoadDIAsDWORD;
            default:
                return Token.NOOP;
        }

        return Token.NOOP;
    }

    /// <summary>
    /// Resolves locals, params and arrays exactly as GetLoadToken does, then picks the store token.
    /// </summary>
    public override Token GetSaveToken(LoadHint nHint = LoadHint.None)
    {
        var baseType = RootType;

        // User wants to load a type as that of the local
        if ((DataItemType.Param == baseType) || (DataItemType.Local == baseType))
        {
            var local = (CParam)DataItem;
            if (local != null)
            {
                var oid = local.TypeOID;
                baseType = oid.RootType;
            }
        }

        if ((DataItemType.Array == baseType))
            baseType = GetTypeOfArray();
        switch (baseType)
        {
            // Discrete
            case DataItemType.Output:
                return Token.SAVEBIT;

            case DataItemType.Flag:
            case DataItemType.Input:
                return Token.SAVEBIT;

            // Timer
            case DataItemType.Timer:
                // A timer's Done and Enable fields store as bits; any other timer field stores as
                // DWORD.
                switch (FieldType)
                {
                    case FieldType.TimerEnable:
                    case FieldType.TimerDone:
                        return Token.SAVEBIT;
                }
                return Token.SAVEDWORD;

            // Comm, Array, StructField and unlisted types have no store token and return NOOP.
            case DataItemType.Comm:
                return Token.NOOP;

            // Registers
            case DataItemType.Register:
                // Register and counter stores widen to DWORD only with LdDword.
                if (nHint.HasFlag(LoadHint.LdDword))
                {
                    return Token.SAVEDWORD;
                }
                return Token.SAVEWORD;

            case DataItemType.Counter:
                if (nHint.HasFlag(LoadHint.LdDword))
                {
                    return Token.SAVEDWORD;
                }

                return Token.SAVEWORD;

            case DataItemType.Number:
            case DataItemType.System:
                return Token.SAVEDWORD;

            case DataItemType.Byte:
                return Token.SAVEBYTE;
            case DataItemType.Float:
                return Token.SAVEFLOAT;

            // FILE: RUNTIME.C -> RevertiveStore()
            case DataItemType.String:
                // A string with a character index stores a single value into the string; otherwise
                // the whole string is stored.
                return IsStringChar ? Token.SAVEWORDINTOSTR : Token.SAVESTR;

            // Array
            case DataItemType.Array:
                return Token.NOOP;
            // Structures
            case DataItemType.StructField:
                return Token.NOOP;

            default:
                return Token.NOOP;
        }
    }

    #region Validation, Cross-Referencing and Project Management

    /// <summary>
    /// Adds this reference's base item, resolved through GetCopyOfBaseDataItem, and then lets each
    /// index expression add its own items. Duplicates are not filtered, and a local or param with
    /// an empty flowchart context adds nothing.
    /// </summary>
    public override void BuildListOfAllDI(List<CDataItem> diArray)
    {
        if (IsEmpty)
            return;

        var itemDI = GetCopyOfBaseDataItem();
        App.DebugAssert(itemDI != null);
        if (itemDI == null)
            return;

        diArray.Add(itemDI);

        for (var i = 0; i < ArrayIndexList.Count; i++)
        {
            var pExpr = ArrayIndexList[i];
            pExpr.BuildListOfAllDI(diArray);
        }
    }

    /// <summary>
    /// Determined whether this reference needs the provided data item
    /// </summary>
    /// <param name="oid"></param>
    /// <returns></returns>
    public override bool FindDataItem(COID oid)
    {
        // Empty references and items with an empty OID match nothing. Otherwise a match on this
        // item or on any index expression counts.
        if (IsEmpty || DataItem.OID.IsEmpty)
            return false;

        if (oid == DataItem.OID)
            return true;

        foreach (var expr in ArrayIndexList)
        {
            if (expr.FindDataItem(oid))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Validate the DI Ref
    /// </summary>
    /// <param name="ValidateMode"></param>
    /// <param name="Context"></param>
    /// <returns></returns>
    public override bool Validate(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard)
    {
        // Checks run in a fixed order, and most failures return at once after one ValidateError
        // call. A deleted item reports an error, but validation goes on.
        var bSuccess = true;

        // The DI needs to exist
        if (DataItem == null)
        {
            ValidateError(mode, context, FlowWorks_Resources.WARNING_DATA_ITEM_IS_EMPTY, Severity.Warning);
            return false;
        }

        // A deleted DI is always an error
        if (DataItem.IsDeleted())
        {
            bSuccess = false;
            ValidateError(mode, context, FlowWorks_Resources.WARNING_DELETED_DATA_ITEM, Severity.Error);
        }

        // Read-Only Check
        if (validateFlags.HasFlag(CItemRef.Validation.Writable) && IsReadOnly)
        {
            var msg = string.Format(FlowWorks_Resources.ERROR_DATA_ITEM_NEEDS_WRITABLE, GetTagname());
            ValidateError(mode, context, msg, Severity.Error);
            return false;
        }

        // Structure Validation
        if (CDataItem.IsStruct(RootType))
        {
            // Struct-typed root items need a field when StructRequiresField is set, and a bit
            // field when MustBeBit is set.
            if ((validateFlags.HasFlag(Validation.StructRequiresField)) && (FieldType == 0))
            {
                var msg = string.Format(FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NEEDS_FIELD, BaseType.ToString());
                ValidateError(mode, context, msg, Severity.Error);
                return false;
            }

            if ((validateFlags.HasFlag(Validation.MustBeBit)) && (!CDataItem.IsBitField(FieldType)))
            {
                ValidateError(mode, context, FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NEEDS_BITFIELD, Severity.Error);
                return false;
            }
        }
        else if (BaseType == DataItemType.Struct)
        {
            // A Struct base item may not have a field under StructCannotHaveField, and under
            // MustBeBit its declared type must be a bit type.
            if (validateFlags.HasFlag(Validation.StructCannotHaveField))
            {
                var msg = string.Format(FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NO_FIELDS_ALLOWED, BaseType.ToString());
                ValidateError(mode, context, msg, Severity.Error);
                return false;
            }

            if ((validateFlags.HasFlag(Validation.MustBeBit)) && (!CDataItem.IsBitType(DataItem.TypeOID)))
            {
                var msg = string.Format(FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NEEDS_BITFIELD, BaseType.ToString());
                ValidateError(mode, context, msg, Severity.Error);
                return false;
            }
        }

        // Get a COID to determine what TYPE of item this CItemRef refers to from
        // the basic runtime token
        var rootType = RootType;

        // A Null root type is reported together with the item's tagname.
        if (rootType == DataItemType.Null)
        {
            var msg = string.Format(FlowWorks_Resources.ERROR_ARRAY_TYPE_NULL, GetTagname());
            ValidateError(mode, context, msg, Severity.Error);
            return false;
        }

        // Bit Required Validation
        if (validateFlags.HasFlag(Validation.MustBeBit) && (rootType != DataItemType.Flag && rootType != DataItemType.Timer))
        {
            // MustBeBit accepts only Flag and Timer roots at this point.
            var msg = string.Format(FlowWorks_Resources.ERROR_PARSE_TYPE, GetTagname());
            ValidateError(mode, context, msg, Severity.Error);
            return false;
        }

        // Important - Bitfields that are set on structs from expressions appear to end
        // up on the struct item ref instead of the structfield,
        // so under some circumstances we need to setup a check 
        if (DataItem.IsStruct())
        {
            if ((validateFlags.HasFlag(Validation.MustBeBit)) || (validateFlags.HasFlag(Validation.StructRequiresField)))
            {
                var fieldType = GetFieldIndicator();
                var error_msg = FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NEEDS_FIELD;
                var bFoundError = fieldType == 0;

                if (!bFoundError && validateFlags.HasFlag(Validation.MustBeBit))
                {
                    if (GetFieldTypeAndNameByOffset(DataItem.TypeOID, fieldType, out _, out var oidFieldType))
                    {
                        if (!CDataItem.IsBitType(oidFieldType))
                        {
                            error_msg = FlowWorks_Resources.ERROR_DATA_ITEM_STRUCT_NEEDS_BITFIELD;
                            bFoundError = true;
                        }
                    }
                    else
                        bFoundError = true;
                }

                if (bFoundError)
                {
                    ValidateError(mode, context, error_msg, Severity.Warning);
                    return false;
                }
            }
        }

        // Last step: arrays get index checks, and plain locals and params get their own checks.
        if (IsArrayEx)
        {
            bSuccess = ValidateArrayIndex(mode, context, eTool, validateFlags);
        }
        else if ((BaseType == DataItemType.Local || BaseType == DataItemType.Param))
        {
            bSuccess = ValidateLocalsAndParams(mode, context, eTool, validateFlags);
        }

        return bSuccess;
    }

    /// <summary>
    /// Checks for locals and params. The ItemAsIndex and ArrayCannotHaveIndex failures return false
    /// without calling ValidateError.
    /// </summary>
    public override bool ValidateLocalsAndParams(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard)
    {
        if (DataItem == null)
            return false;

        // Check ItemRefs
        if (IsLocalOrParam)
        {
            // This method adds ItemAsIndex when it recurses into index expressions, so a local or
            // param used as an index must have a Number root.
            if (validateFlags.HasFlag(Validation.ItemAsIndex) && (DataItem.OID.RootType != DataItemType.Number))
            {
                return false;
            }

            if (validateFlags.HasFlag(Validation.ArrayCannotHaveIndex)
                && (DataItem.OID.RootType == DataItemType.Array)
                && (ArrayIndexList.Count != 0))
            {
                return false;
            }
        }
        // Check to see if we have an array with no index
        if (validateFlags.HasFlag(Validation.ArrayMustHaveIndex) && IsArray && ArrayIndexList.Count == 0)
        {
            ValidateError(mode, context, FlowWorks_Resources.ERROR_ARRAY_NEEDS_INDEX, Severity.Warning);
            return false;
        }

        // Check Sub areas
        foreach (var arrayIndex in ArrayIndexList)
        {
            // Every index expression is checked with ItemAsIndex added, and the first failure
            // stops the loop.
            if (!arrayIndex.ValidateLocalsAndParams(mode, context, eTool, validateFlags | Validation.ItemAsIndex))
                return false;
        }

        return true;
    }

    public override bool ValidateArrayIndex(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard)
    {
        // No Array Index validation needed for Local or Params
        if (DataItem.BaseType == DataItemType.ArrayParam)
        {
            // Only ArrayIndexList[0] is checked for type and range below; a second entry is
            // checked only for String arrays.
            return true;
        }

        var pDI = DataItem;
        // LANTALOR 802 - force all arrays to have an index 

        // No index but the process block is expecting one
        // Stop the loop because if we have no entries accessing [0] through [1] will blow something up!
        if (ArrayIndexList.Count == 0 && validateFlags.HasFlag(Validation.ArrayMustHaveIndex))
        {
            ValidateError(mode, context, FlowWorks_Resources.ERROR_ARRAY_NEEDS_INDEX, Severity.Warning);
            return false;
        }

        // Has an index, but the process block says it should
        // not declared an index
        if (ArrayIndexList.Count != 0 && validateFlags.HasFlag(Validation.ArrayCannotHaveIndex))
        {
            ValidateError(mode, context, FlowWorks_Resources.IDS_DATA_ITEM_ARRAY_CANNOT_HAVE_INDEX, Severity.Warning);
            return false;
        }

        // Nothing more to validate
        if (ArrayIndexList.Count <= 0)
            return true;

        var index = ArrayIndexList[0];
        string msg;
        if (index == null)
        {
            msg = FlowWorks_Resources.ERROR_ARRAY_INDEX_NOT_NUMBER;
            ValidateError(mode, context, msg, Severity.Warning);
            return false;
        }

        {
            // Validate the type of the array index expressions
            var indexRef = index.GetExpression();
            if (indexRef.IsConstRef)
            {
                var indexRefAssigned = (CConstItemRef)indexRef;
                // A constant index that is not an integer constant only warns, and checking
                // continues with the range test.
                if (indexRefAssigned.GetDIType() != DataItemType.IntegerConst)
                {
                    msg = FlowWorks_Resources.IDS_NON_NUMBER_INDEX;
                    ValidateError(mode, context, msg, Severity.Warning);
                }

                if (!IsParamArray)
                {
                    var data = indexRefAssigned.GetLongConstantValue();
                    // The range is zero-based against ArraySize: with ArraySize 10, an index of 9
                    // passes and 10 fails. Param arrays skip this test.
                    if (data >= pDI.ArraySize)
                    {
                        msg = FlowWorks_Resources.ERROR_MOVE_ArrayIndexOutOfRange;
                        ValidateError(mode, context, msg, Severity.Warning);
                        return false;
                    }
                }
            }
            else
            {
                // This validation may be wrong until we fix the additional typing of param/flowchartlocals.
                // might just need to test OID in addition to Root.
                var indexDataItem = (CDataItemRef)indexRef;
                // A data item index must be non-empty and Number or Register, either directly or,
                // through IsKindOfType, as a local or param array with that element type. The cast
                // takes every non-constant index to be a CDataItemRef.
                var isNumberType = indexDataItem.IsEmpty == false &&
                    (indexDataItem.IsKindOfType(DataItemType.Number) || indexDataItem.IsKindOfType(DataItemType.Register));

                if (!isNumberType)
                {
                    msg = string.Format(FlowWorks_Resources.ERROR_ARRAY_INDEX_NOT_NUMBER, 0);
                    ValidateError(mode, context, msg, Severity.Warning);
                    return false;
                }
            }

            // Valid the second array index as if we have one and the array is a string
            if (RootType == DataItemType.String && ArrayIndexList.Count > 1)
            {
                // For string arrays the second entry is a character index, checked zero-based
                // against a_MaxStringSize: a size of 20 allows 0 through 19.
                var string_index = ArrayIndexList[1].ItemRef;
                if (string_index.IsConstRef)
                {
                    var lIndex = ((CConstItemRef)string_index).GetLongConstantValue();
                    if (pDI.a_MaxStringSize <= lIndex)
                    {
                        msg = FlowWorks_Resources.ERROR_MOVE_StringIndexOutOfRange;
                        ValidateError(mode, context, msg, Severity.Warning);
                        return false;
                    }
                }
                else
                {
                    var resultIndex = (CDataItemRef)string_index;

                    // A data item character index must be non-empty, with a Number or Register
                    // base type.
                    if (resultIndex.IsEmpty || (resultIndex.BaseType != DataItemType.Number
                        && resultIndex.BaseType != DataItemType.Register))
                    {
                        msg = string.Format(FlowWorks_Resources.ERROR_ARRAY_INDEX_NOT_NUMBER, 0);
                        ValidateError(mode, context, msg, Severity.Warning);
                        return false;
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Copies what this reference needs from one project into another. The base class work runs
    /// first, then the item is created by its source tagname unless it is a local or param, then
    /// each index expression is handled. Once a step fails, the loop stops and false is returned.
    /// </summary>
    public override bool CreateReferencedDataItems(CDataWorks pDestProj, CDataWorks pSourceProj, string csContextString)
    {
        var bSuccess = base.CreateReferencedDataItems(pDestProj, pSourceProj, csContextString);
        if (IsEmpty)
            return bSuccess;

        // Create the DataItem - If inside the structure, then
        // we need to create the instance
        if (!IsLocalOrParam)
        {
            bSuccess = DataWorks.CreateDIUsingSourceTagName(pDestProj, pSourceProj, DataItem.OID, csContextString, DataItem.OID, out _, out _);
        }

        // Create all indexes
        var index_cnt = ArrayIndexList.Count;
        for (var nIndex = 0; nIndex < index_cnt && bSuccess; nIndex++)
        {
            var pExpr = ArrayIndexList[nIndex];
            bSuccess = bSuccess && pExpr.CreateReferencedDataItems(pDestProj, pSourceProj, csContextString);
        }

        return bSuccess;
    }

    /// <summary>
    /// An empty reference counts as success. Otherwise one chart record is added for this item,
    /// then each index expression adds its own, stopping at the first that reports failure.
    /// </summary>
    public override bool XRefChart(CXref xref, COID fcOID, COID blkOID, int blkNum, string csAction)
    {
        // No DataItem - No Cross-Ref
        if (IsEmpty)
            return true;

        var bSuccess = true;

        // Add Record
        xref.AddChartRecord(fcOID, DataItem.OID, blkOID, blkNum, csAction);

        // All Subreferences
        var index_cnt = ArrayIndexList.Count;
        for (var nIndex = 0; nIndex < index_cnt && bSuccess; nIndex++)
        {
            var pExpr = ArrayIndexList[nIndex];
            bSuccess = bSuccess && pExpr.XRefChart(xref, fcOID, blkOID, blkNum, csAction);
        }

        return bSuccess;
    }

    /// <summary>
    /// Follows the same pattern as XRefChart, adding data set records instead.
    /// </summary>
    public override bool XRefDataSet(CXref xref, COID dataSetOID)
    {
        if (IsEmpty)
            return true;

        var bSuccess = true;
        xref.AddDataSetRecord(dataSetOID, DataItem.OID);

        // All Subreferences
        var index_cnt = ArrayIndexList.Count;
        for (var nIndex = 0; nIndex < index_cnt && bSuccess; nIndex++)
        {
            var pExpr = ArrayIndexList[nIndex];
            bSuccess = bSuccess && pExpr.XRefDataSet(xref, dataSetOID);
        }

        return bSuccess;
    }

    public override void Refresh()
    {
        if (IsEmpty)
            return;

        // Refreshes every index expression of a non-empty reference.
        if (DataItem != null)
        {
            // All Subreferences
            var index_cnt = ArrayIndexList.Count;
            for (var nIndex = 0; nIndex < index_cnt; nIndex++)
            {
                var pExpr = ArrayIndexList[nIndex];
                pExpr.Refresh();
            }
        }
        else
        {
            DeleteAllIndexes();
        }
    }

    #endregion

    #region Overrides
    public override string ToString()
    {
        // CurrentDate and CurrentTime items print fixed names instead of a tagname.
        switch (BaseType)
        {
            case DataItemType.CurrentDate:
                return "CurrentDate";
            case DataItemType.CurrentTime:
                return "CurrentTime";
        }

        return GetTagname();
    }
    #endregion
    #region Other Public Functions
    public COID GetOID()
    {
        // An empty reference gives a new empty COID rather than null.
        return DataItem != null ? DataItem.OID : new COID();
    }

    /// <summary>
    /// A reference is DWORD-sized when it is an array of Number elements, or when its data type is
    /// Number, System, Timer or TimerPreset.
    /// </summary>
    public bool IsDwordType()
    {
        if (DataItem.IsArray())
            return GetTypeOfArray() == DataItemType.Number;
        return DataType == DataItemType.Number || DataType == DataItemType.System || DataType == DataItemType.Timer || DataType == DataItemType.TimerPreset;
    }

    public bool IsTimerField()
    {
        // Tests the OID's root type, so it holds for every timer item regardless of FieldType.
        return (DataItem.OID.RootType == DataItemType.Timer);
    }

    public bool IsParamArray => (BaseType == DataItemType.ArrayParam);

    public bool IsStructureField()
    {
        var bStructField = DataItem.RootType == DataItemType.Struct;

        // PVCS Project 493 - local struct will return false because
        // the rootype of the DI is TYPE_LOCAL with a info in .info1
        // as CTND_TYPE_STRUCTURE. the name of the structure is in the
        // previous field. An easy solution is to make that type of
        // check below. If the caller is interested in the type,
        // walk the path using the OID.
        if (!bStructField && (IsLocalOrParam || IsArray))
        {
            bStructField = GetFieldIndicator() != 0;
        }

        return bStructField;
    }

    /// <summary>
    /// Works like GetStringForExpression with no field at all. Index brackets are written for
    /// IsArray or IsParamArray items rather than IsArrayEx, and at most one array index is
    /// expected.
    /// </summary>
    public string GetStringForControlExpression()
    {
        // can't determine exact expression without dataitem
        if (DataItem == null)
        {
            return "$0";
        }

        var result = new StringBuilder();

        result.Append("$" + DataItem.OID.HexValue);

        // Add any indexes (only if array but not a string)
        // Arrays only get 1 index
        if (IsArray || IsParamArray)
        {
            Debug.Assert(ArrayIndexList.Count < 2);
            foreach (var arrayIndex in ArrayIndexList)
            {
                var indexString = arrayIndex.GetStringForExpression();
                result.Append("[" + indexString + "]");
            }
        }

        if (IsString && StringIndexRef != null)
        {
            var indexStr = StringIndexRef.GetStringForExpression(COID.FieldEncode.None);
            result.Append("[" + indexStr + "]");
        }

        return result.ToString();
    }

    /// <summary>
    /// Resolves arrays to their element type and locals or params to their declared base type. A
    /// local or param declared as an array goes one step further, through GetTypeOfParamArray. An
    /// empty reference gives Null.
    /// </summary>
    public DataItemType GetMostSpecificType()
    {
        var eDIType = DataItemType.Null;
        var pDI = DataItem;
        if (pDI != null)
        {
            // No name at all
            eDIType = pDI.GetDIType();

            switch (eDIType)
            {
                case DataItemType.Array:
                    eDIType = GetTypeOfArray();
                    break;
                case DataItemType.Local:
                case DataItemType.Param:
                    eDIType = GetLocalParamTypeBase();
                    if (DataItemType.Array == eDIType)
                        GetTypeOfParamArray(out eDIType);
                    break;
                default:
                    break;
            }
        }

        return eDIType;
    }


    /// <summary>
    /// Returns the constant value of index nIndex cast to uint. It returns 0 when nIndex is out of
    /// range or the index is not a constant, so a result of 0 alone does not tell these cases apart
    /// from a real index of 0.
    /// </summary>
    public uint GetIndexConstant(int nIndex)
    {
        uint ulIndex = 0;
        var iIndexLength = ArrayIndexList.Count;
        App.DebugAssert(iIndexLength <= 4);

        if (nIndex < iIndexLength && nIndex >= 0)
        {
            var pIndex = ArrayIndexList[nIndex];
            var pExpression = pIndex.GetExpression();
            if (pExpression.IsConstRef)
            {
                var pConstDataItem = (CConstItemRef)pExpression;
                ulIndex = (uint)pConstDataItem.GetLongConstantValue();
            }
        }

        return ulIndex;
    }

    /// <summary>
    /// Sets index nIndex to a constant. Positions 3 and up are refused. An empty list gains the
    /// index whatever nIndex is; otherwise the entry at nIndex is replaced, so nIndex must be below
    /// Count or the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public bool SetIndex(int nIndex, int lValue)
    {
        if (nIndex >= 3)
            return false;
        var pConstItem = new CConstItemRef(lValue);
        var pArrayIndex = new CArrayIndexExpression(this, pConstItem);

        if (this.ArrayIndexList.Count == 0)
        {
            AddArrayIndex(pArrayIndex);
        }
        else
        {
            ArrayIndexList[nIndex] = pArrayIndex;
        }

        return true;
    }

    /// <summary>
    /// This method and GetFirstElementRTID both return a new CRTID built from the item's ArrayRTID,
    /// and differ only in their assertion.
    /// </summary>
    public CRTID GetArrayStartingRTID()
    {
        App.DebugAssert(IsArrayEx);
        return new CRTID(DataItem.ArrayRTID);
    }

    public CRTID GetFirstElementRTID()
    {
        App.DebugAssert(IsArray);
        return new CRTID(DataItem.ArrayRTID);
    }

    /// <summary>
    /// Counts the items from this reference to endDIRef inclusively, with the sign giving the
    /// direction. Plain items use LogicalIndex: 5 to 8 gives 3, then 4; 8 to 5 gives -3, then -4;
    /// equal indexes give 0, then -1. Arrays need the same number of indexes, equal leading indexes
    /// and constant last indexes: [2] to [6] gives 5. Returns false when the range cannot be worked
    /// out this way.
    /// </summary>
    public bool ComputeRangeOfItems(CDataItemRef endDIRef, out int rangeOfItems)
    {
        var bIsConstant = true;
        rangeOfItems = 0;
        var pextRef = this;
        if (endDIRef == null)
            return false;

        // We have 2 plain jane di references no arrays
        if (pextRef.ArrayIndexList.Count <= 0)
        {
            if (pextRef.DataItem == null || endDIRef.DataItem == null)
                return false;
            var iStart = pextRef.DataItem.LogicalIndex;
            var iEnd = endDIRef.DataItem.LogicalIndex;
            rangeOfItems = iEnd - iStart;
            // Widening by one away from zero makes the count inclusive of both ends.
            rangeOfItems = (rangeOfItems > 0) ? (rangeOfItems + 1) : (rangeOfItems - 1);
            return true;
        }

        // Ok arrays now.. check if we can do a straight comparison using indexing (this will allow 10:1 10:2 indexing)
        if (pextRef.ArrayIndexList.Count != endDIRef.ArrayIndexList.Count)
            return false;

        var iLast = pextRef.ArrayIndexList.Count - 1;
        for (var i = 0; i < iLast && bIsConstant; i++)
        {
            var first = pextRef.ArrayIndexList[i];
            var end = endDIRef.ArrayIndexList[i];
            if (first != end)
                bIsConstant = false;
        }

        if (bIsConstant)
        {
            var pExpr1 = pextRef.ArrayIndexList[iLast];
            var pExpr2 = endDIRef.ArrayIndexList[iLast];
            var pRef1 = pExpr1.GetExpression();
            var pRef2 = pExpr2.GetExpression();
            if (pRef1.IsConstRef && pRef2.IsConstRef)
            {
                var pConstRef1 = (CConstItemRef)pRef1;
                var pConstRef2 = (CConstItemRef)pRef2;

                var lend = pConstRef1.GetLongConstantValue();
                var lindex = pConstRef2.GetLongConstantValue();
                // lend holds this reference's last index and lindex the end reference's, so the
                // difference runs from this reference to the end reference.
                rangeOfItems = (lindex - lend);
                rangeOfItems = rangeOfItems > 0 ? rangeOfItems + 1 : rangeOfItems - 1;

            }
            else
            {
                bIsConstant = false;
            }
        }

        return bIsConstant;
    }

    /// <summary>
    /// Gives the display name of the field, which GetTagnameAndIndex appends to timer tagnames. An
    /// empty string means no field, or a field not listed here.
    /// </summary>
    public string GetFieldString()
    {
        switch (FieldType)
        {
            case FieldType.TimerAccum:
                return "Accumulator";
            case FieldType.TimerPreset:
                return "Preset";
            case FieldType.TimerDone:
                return "Done";
            case FieldType.TimerEnable:
                return "Enabled";
            case FieldType.ComReadDone:
                return "ReadDone";
            case FieldType.ComWriteDone:
                return "WriteDone";
            case FieldType.ComError:
                return "Error";
        }

        return "";
    }

    /// <summary>
    /// If this an array ref, set the item index index to a constant.
    /// </summary>
    /// <param name="indexNumber"></param>
    /// <param name="arrayIndexRef"></param>
    /// <returns></returns>
    public bool SetArrayIndex(int indexNumber, CItemRef arrayIndexRef)
    {
        // Follows the same placement rules as SetIndex, taking any index reference instead of a
        // constant.
        App.DebugAssert(IsArrayEx);
        if (indexNumber >= 3)
            return false;
        var pArrayIndex = new CArrayIndexExpression(this, arrayIndexRef);

        if (this.ArrayIndexList.Count == 0)
        {
            AddArrayIndex(pArrayIndex);
        }
        else
        {
            ArrayIndexList[indexNumber] = pArrayIndex;
        }

        return true;
    }

    /// <summary>
    /// Writes the runtime ID as a raw 32-bit value after any index sequence and returns the bytes
    /// added. A Struct item with no field is addressed through its parent instance, using the
    /// parent's runtime ID with the item's own OID field, unless the parent is a Timer. Otherwise
    /// the normal ID is used, and a nonzero FieldType is stored after the index tokens are emitted.
    /// </summary>
    public uint TokenizeRuntimeID(CLantalorStack buf, LoadHint nHint = LoadHint.None)
    {
        var buf_count = buf.Count;

        var rtid = new CRTID();
        var field = GetFieldIndicator();
        var baseType = BaseType;

        // Handle getting to the Struct Instance Pointer directly
        if (baseType == DataItemType.Struct && field == 0)
        {
            var pstruct_di = GetStructureFieldParent();
            if (pstruct_di.BaseType != DataItemType.Timer)
            {
                var pstruct = new CDataItemRef(pstruct_di, ContextOID);
                rtid = pstruct.GetRTID();
                rtid.Field = DataItem.OID.Field;
            }
        }

        // Setup the run-time token
        // Get the default be correct for all types, then
        // change as needed
        if (rtid.IsEmpty)
        {
            rtid = GetRTID();
            if (rtid.IsEmpty)
            {
                App.DebugAssert(false);
                return 0;
            }

            if (IsString)
            {
                if (!nHint.HasFlag(LoadHint.NoIndex))
                    TokenizeStringArrayOffset(buf, nHint);
            }
            else if (IsArrayEx && !IsString)
            {
                if (!nHint.HasFlag(LoadHint.NoIndex))
                    TokenizeArrayOffset(buf, nHint);
            }

            // Must be done after the array token is put on the stack
            if (FieldType != 0)
            {
                rtid.Field = FieldType;
            }
        }

        buf.AddUInt32(rtid.RawValue);

        return (uint)(buf.Count - buf_count);
    }

    /// <summary>
    /// Tokenize array, string array and char array indexes.
    /// </summary>
    /// <param name="tokenStack"></param>
    /// <param name="nHint"></param>
    /// <returns></returns>
    public uint TokenizeArrayIndexes(CLantalorStack tokenStack, LoadHint nHint = LoadHint.None)
    {
        // Emits only the index sequence, without a runtime ID; NoIndex skips everything.
        // Non-string arrays use TokenizeArrayOffset and strings use TokenizeStringArrayOffset.
        if (nHint.HasFlag(LoadHint.NoIndex))
            return 0;

        // From Register Offset
        tokenStack.SetStartCount();

        if (IsArray && !IsString)
        {
            TokenizeArrayOffset(tokenStack, nHint);
        }
        else if (IsString)
        {
            TokenizeStringArrayOffset(tokenStack, nHint);
        }

        return tokenStack.GetCountFromStart();
    }
    #endregion

    #region Private Functions
    /// <summary>
    /// Maps a parsed field number by root type. For timers, 1 is Accum, 2 Preset, 3 Done and 4
    /// Enable; for Comm items, 1 is WriteDone, 2 ReadDone and 3 Error. Any other number or type
    /// asserts and returns 0, meaning no field.
    /// </summary>
    private static FieldType GetFieldType(CDataItem dataItem, int fieldID)
    {
        App.DebugAssert(dataItem != null);
        switch (dataItem.RootType)
        {
            case DataItemType.Timer:
                switch (fieldID)
                {
                    case 1:
                        return Utilities.FieldType.TimerAccum;
                    case 2:
                        return Utilities.FieldType.TimerPreset;
                    case 3:
                        return Utilities.FieldType.TimerDone;
                    case 4:
                        return Utilities.FieldType.TimerEnable;
                }
                break;
            case DataItemType.Comm:
                switch (fieldID)
                {
                    case 1:
                        return Utilities.FieldType.ComWriteDone;
                    case 2:
                        return Utilities.FieldType.ComReadDone;
                    case 3:
                        return Utilities.FieldType.ComError;
                }

                break;
        }

        App.DebugAssert(false, "Invalid Type/Offset for currently defined StructField");
        return 0;
    }

    /// <summary>
    /// Finds the item that owns a structure field. A Struct-rooted item asks DataWorks for its
    /// instance parent OID and looks that up; a local or param is its own parent; any other item,
    /// or an empty reference, gives null.
    /// </summary>
    private CDataItem GetStructureFieldParent()
    {
        if (IsEmpty)
            return null;
        CDataItem pstruct = null;

        var base_type = DataItem.OID.RootType;
        if (base_type == DataItemType.Struct)
        {
            DataWorks.GetStructureFieldInstanceParentOID(DataItem.OID, out var instance_oid);
            pstruct = DataWorks.FindByOID(instance_oid);
        }
        else if (base_type == DataItemType.Local || base_type == DataItemType.Param)
        {
            pstruct = DataItem;
        }

        return pstruct;
    }

    /// <summary>
    /// Builds the display name, alias and index text separately. Locals and params use their
    /// declared type and either a field name or their logical ID or tagname. Timers add their first
    /// index and field inline, struct fields combine the parent and field tagnames, and the rest
    /// use the logical ID or tagname according to the DataWorks display setting.
    /// </summary>
    private void GetTagnameAndIndex(out string csTagname, out string csAlias, out string csIndex)
    {
        // Internal error checking
        var bSuccess = true;

        // Default response is empty
        csIndex = "";
        csTagname = "";
        csAlias = "";
        // Get the source
        if (IsEmpty)
            return;

        var pBaseDI = DataItem;

        var pDI = pBaseDI;
        if (pDI == null)
            return;

        var root = pDI.OID.RootType;
        CDataItem pStruct;
        switch (root)
        {
            case DataItemType.Local:
            case DataItemType.Param:
                {
                    var oid = pDI.TypeOID;
                    // root now holds the declared type, so a local declared as an array reaches
                    // the array-of-structs branch further down.
                    root = oid.RootType;
                    // With a field, the name is '.' plus the field name, so a field named F gives
                    // ".F".
                    if (FieldType != 0)
                    {
                        if (DataWorks.GetFieldNameByOffset(oid, FieldType, out var name))
                        {
                            csTagname += ".";
                            csTagname += name;
                        }
                    }
                    else
                    {
                        var csLogicalID = pDI.GetLogicalID();
                        csAlias = csLogicalID;
                        if (DataWorks.IsFVDisplayingTags())
                            csTagname = pDI.Tagname;
                        else
                            csTagname = csAlias;
                    }
                }
                break;

            case DataItemType.Timer:
                var csLogID = pDI.GetLogicalID();
                csAlias = csLogID;
                csTagname = DataWorks.IsFVDisplayingTags() ? pDI.Tagname : csAlias;

                // Timers place their index inline and are excluded from the index text built
                // below.
                if (pDI.IsArray() && ArrayIndexList.Count > 0)
                {
                    csTagname += "[" + ArrayIndexList[0].GetIndexTagname() + "]";
                }

                if (this.GetFieldString() != "")
                    csTagname += "." + this.GetFieldString();

                break;
            case DataItemType.Struct:
                pStruct = GetStructureFieldParent();
                if (pStruct != null)
                {
                    csTagname = pStruct.Tagname + ".";
                    csTagname += pDI.Tagname;
                    csAlias = pStruct.GetLogicalID();
                }
                break;
            default:
                var csTemp = pDI.GetLogicalID();
                csAlias = csTemp;
                csTagname = DataWorks.IsFVDisplayingTags() ? pDI.Tagname : csAlias;
                break;
        }

        var sbIndex = new StringBuilder();

        if (bSuccess)
        {
            // The index text is "[" plus the index tagnames joined by "][" plus "]". Two indexes A
            // and B give "[A][B]", and an array with no indexes gives "[]". A blank index tagname
            // stops the loop and skips the character index.
            if (IsArrayEx &&
                DataItem.OID.RootType != DataItemType.Timer)
            {
                sbIndex.Append("[");
                var cnt = ArrayIndexList.Count;

                if (ArrayIndexList.Count > 0)
                {
                    for (var i = 0; i < cnt && bSuccess; i++)
                    {
                        var di = ArrayIndexList[i];
                        var indexTagname = di.GetIndexTagname();
                        if (indexTagname != "")
                        {
                            sbIndex.Append(indexTagname);
                            if (i < cnt - 1)
                                sbIndex.Append("][");
                        }
                        else
                        {
                            bSuccess = false;
                        }
                    }
                }

                sbIndex.Append("]");

                // Only one index can be used on a 2d array.
                if (bSuccess && StringIndexRef != null)
                {
                    // A character index follows the single array index in its own brackets.
                    App.DebugAssert(cnt == 1);

                    // Only One index can be used on a 2d array.
                    sbIndex.Append("[");
                    var ile = StringIndexRef.GetIndexTagname();
                    if (csTagname != "")
                        sbIndex.Append(ile + "]");
                    else
                        bSuccess = false;
                }

                // If this is an array of structs, the dataitem might be referenceing something in the struct.
                // in this case, we try to use that string.
                if (FieldType != 0 && DataItemType.Array == root)
                {
                    // For an array with a field, the element type decides. Locals and params
                    // generate a type OID from RootType, and other arrays from the item's
                    // ArrayType. If the result is a struct, the name becomes the plain tagname and
                    // ".field" is appended to the index text.
                    COID oid;
                    if (IsLocalOrParam)
                    {
                        root = RootType;
                        oid = CDataItem.GenerateTypeOID(root);
                        root = oid.RootType;
                    }
                    else
                    {
                        oid = CDataItem.GenerateTypeOID(pDI.ArrayType);
                        root = oid.BaseType;
                    }

                    if (CDataItem.IsStruct(root))
                    {
                        // DisplayOrder is the index.
                        csTagname = pDI.Tagname;

                        if (DataWorks.GetFieldNameByOffset(oid, FieldType, out var fieldName))
                            sbIndex.Append("." + fieldName);
                    }
                }

                csIndex = sbIndex.ToString();
            }
        }
    }

    private bool GetFieldTypeAndNameByOffset(COID typeOID, FieldType field, out string csName, out COID oidFieldType)
    {
        csName = "";
        oidFieldType = new COID();
        return true;
    }

    /// <summary>
    /// Add array indexes only whenever the DataItem is an array type.
    /// </summary>
    /// <param name="tokenStack"></param>
    /// <param name="nHint">Can be used to prevent tokenization of array index tokens, specifically required when a push-style load has been required</param>
    /// <returns></returns>
    public uint TokenizeArrayOffset(CLantalorStack tokenStack, LoadHint nHint = LoadHint.None)
    {
        // Wraps the index calculation in PUSH_ADDR and POP_ADDR. Unless NoSaveModifiers is set,
        // the byte on top of the stack, normally the load or save token, is popped first and
        // re-added last. Each index is tokenized with the array's starting runtime ID and its
        // 1-based position.
        App.DebugAssert((IsArray || IsParamArray) && !IsBaseString);

        tokenStack.SetStartCount();

        var index = ArrayIndexList.Count;
        // With no indexes, returns 0 without touching the stack.
        if (index == 0)
            return 0;

        byte saveModifier = 0;
        if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
            saveModifier = tokenStack.Pop();
        tokenStack.Add(Token.PUSH_ADDR);

        // Then Add all necessary index.
        var startOid = GetRTID();

        for (var i = 0; i < index; i++)
        {
            var arrayIndex = ArrayIndexList[i];
            arrayIndex.TokenizeArrayIndex(tokenStack, startOid, i + 1);
        }

        // SWAPs reorder the stacked values before IndexArray: two for three or more indexes, one
        // for two, none for one.
        if (index >= 3) tokenStack.Add(Token.SWAP);
        if (index >= 2) tokenStack.Add(Token.SWAP);

        tokenStack.Add(Token.IndexArray);
        tokenStack.Add(Token.POP_ADDR);

        // Only re-add the Save modifier when this index was to be used with an indirect load/store
        if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
            tokenStack.Add(saveModifier);

        return tokenStack.GetCountFromStart();
    }

    /// <summary>
    /// Turns the character index into a byte address by loading the index value without a push byte
    /// and then adding CALCULATE_BYTE_ADDRESS. With NoSaveModifiers, as TokenizeStringArrayOffset
    /// passes it, the PUSH_ADDR/POP_ADDR pair and the save modifier are left to the caller.
    /// </summary>
    public uint TokenizeStringIndex(CLantalorStack tokenStack, LoadHint nHint = LoadHint.None)
    {
        App.DebugAssert(IsStringChar);
        tokenStack.SetStartCount();

        // If the consumer wishes the index to be tokenized on a push-style basis
        // then nHint.HasFlag(LOADHINT_NO_SAVE_MODIFIERS) will be set - this prevents the Save Modifier
        // used for register-based addressing from being removed.
        byte saveModifier = 0;
        if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
            saveModifier = tokenStack.Pop();

        // Save START addr
        if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
            tokenStack.Add(Token.PUSH_ADDR);

        this.GetRTID();
        StringIndexRef.TokenizeStandardLoad(tokenStack, false);
        tokenStack.Add(Token.CALCULATE_BYTE_ADDRESS);

        if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
        {
            tokenStack.Add(Token.POP_ADDR);
            tokenStack.Add(saveModifier);
        }

        return tokenStack.GetCountFromStart();
    }

    /// <summary>
    /// Tokenize just the offsets of a string array. If this is a character being pointed at, then add the correct offset
    /// to get an actual byte offset. Once all the correct offsets are added, turn it back into a DI type again.
    /// </summary>
    /// <param name="tokenStack"></param>
    /// <param name="nHint">Can be used to prevent tokenization of array index tokens, specifically required when a push-style load has been required</param>
    /// <returns></returns>
    public uint TokenizeStringArrayOffset(CLantalorStack tokenStack, LoadHint nHint = LoadHint.None)
    {
        // Does nothing and returns 0 for a string with neither indexes nor a character index.
        // Otherwise one PUSH_ADDR/POP_ADDR pair surrounds both the array index step and the
        // character index step, and the popped top byte is restored afterwards unless
        // NoSaveModifiers is set.
        var iIndexLength = ArrayIndexList.Count;
        App.DebugAssert((iIndexLength >= 0) && (iIndexLength <=
                                                  4)); // Assert that we have what we should have (must be same as CTND_INDEX_EXPRESSION definition of MAX_INDEXS
        byte saveModifier = 0;

        // Optimize. Don't add the array indexes for strings without them.
        // If they do have arrays, add them, and continue on as usual. If we
        // are indexing in the middle of a string, then we need to add a
        // stringindex.
        if ((ArrayIndexList.Count > 0) || IsStringChar)
        {
            if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
                saveModifier = tokenStack.Pop();
            // The start count is taken after the pop, so the returned length includes the re-added
            // byte.
            tokenStack.SetStartCount();

            // bit type
            // TOKEN_ADDR will be the remaining
            App.DebugAssert(IsString);

            // SAVE START addr
            tokenStack.Add(Token.PUSH_ADDR);
            CArrayIndexExpression pExpr;
            var startOid = this.GetRTID();
            // If this is an array
            if (IsArrayEx)
            {
                for (var i = 0; i < ArrayIndexList.Count; i++)
                {
                    pExpr = ArrayIndexList[i];
                    pExpr.TokenizeArrayIndex(tokenStack, startOid, i + 1);
                }

                // Now we have a RTID of the literal on top of the stack
                if (ArrayIndexList.Count >= 3) tokenStack.Add(Token.SWAP);
                if (ArrayIndexList.Count >= 2) tokenStack.Add(Token.SWAP);
                tokenStack.Add(Token.IndexArray);
            }

            // String Indices are tokenized mostly like Array Indices - however, an additional
            // tokenization step is neccessary to convert the byte offset of the literal and
            // the requested character to the character's real byte offset.
            if (this.IsStringChar)
            {
                TokenizeStringIndex(tokenStack, LoadHint.NoSaveModifiers);
            }

            tokenStack.Add(Token.POP_ADDR);
            if (!nHint.HasFlag(LoadHint.NoSaveModifiers))
                tokenStack.Add(saveModifier);

            return tokenStack.GetCountFromStart();
        }

        return 0;
    }

    /// <summary>
    /// Finds the declared base type of a local or param. Struct types first switch to the root of
    /// TypeOID, and locals and params ask their CLocal or CParam for the declared type. Timer
    /// subfields then collapse: Preset to Number, Done or Enable to Flag.
    /// </summary>
    private DataItemType GetLocalParamTypeBase()
    {
        var type = DataItem.OID.RootType;
        if (CDataItem.IsStruct(type) || type == DataItemType.Struct)
        {
            type = this.TypeOID.RootType;
        }

        if ((DataItemType.Local == type) || (DataItemType.Param == type))
        {
            var pLocal = DataItem;
            if (DataItemType.Local == type)
                type = ((CLocal)pLocal).GetTypeOfLocal();
            else
                type = ((CParam)pLocal).GetTypeOfParam();
        }

        switch (type)
        {
            case DataItemType.TimerPreset:
                type = DataItemType.Number;
                break;
            case DataItemType.TimerDone:
            case DataItemType.TimerEnable:
                type = DataItemType.Flag;
                break;
        }

        return type;
    }

    /// <summary>
    /// Matches a type directly by RootType or, for local or param arrays, by the element type
    /// stored in Info3.
    /// </summary>
    private bool IsKindOfType(DataItemType eType)
    {
        if (eType == RootType)
            return true;
        return IsLocalOrParam && RootType == DataItemType.Array && (int)eType == DataItem.OID.Info3;
    }

    private void AddArrayIndex(CArrayIndexExpression arrayIndex)
    {
        // Asserts that the list is empty, so each call adds at most one index to a fresh list.
        System.Diagnostics.Debug.Assert(ArrayIndexList.Count == 0);
        this.ArrayIndexList.Add(arrayIndex);
    }

    protected void DeleteAllIndexes()
    {
        this.ArrayIndexList.Clear();
    }

    /// <summary>
    /// Finds the full item behind this reference. The type comes from TypeOID if it is set,
    /// otherwise from the item's OID. Locals and params are looked up in the flowchart named by
    /// ContextOID; every other item goes through FindByOID.
    /// </summary>
    protected CDataItem GetCopyOfBaseDataItem()
    {
        // If it doesn't exist, then we should probably just quit
        if (IsEmpty)
            return null;

        // COID for DI could have been from locals, in which case we know who we should get the actual
        // decryption of the DI to search the right pool for the raw / full item.
        CDataItem pDIbase;
        var eDIType = DataItemType.Null;
        if (!TypeOID.IsEmpty)
        {
            eDIType = TypeOID.RootType;
        }
        else if (!DataItem.OID.IsEmpty)
        {
            eDIType = DataItem.OID.RootType;
        }

        if (eDIType == DataItemType.Local || eDIType == DataItemType.Param)
        {
            // An empty context names no flowchart to search, so it returns null.
            if (this.ContextOID == new COID())
                return null;
            var flowchartOID = ContextOID;

            // sizeof = 0 ?? Local struct DI, find it, it's empty.
            if (DataWorks.FindParamOrLocalByOID(flowchartOID, DataItem.OID, eDIType, out pDIbase))
            {
                return pDIbase;
            }

            // A failed local or param lookup asserts with the type, flowchart and item OIDs and
            // returns null.
            App.DebugAssert(false,
                $"Type: type/flowchart/dataitem Invalid ({(uint)eDIType}:{flowchartOID.HexValue}:{DataItem.OID.HexValue})");
            pDIbase = null;
        }
        else
            // Normal, shouldn't fail - if destructive DelInstance or other dependecy removal techniques.
            pDIbase = DataWorks.FindByOID(DataItem.OID);

        return pDIbase;
    }
    #endregion
}
