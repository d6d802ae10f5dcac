using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;
using Resources = LANTALOR.Net.Utilities.Resources;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks.Expressions;
using static LANTALOR.Net.Utilities.COID;

namespace LANTALOR.Net.FlowWorks
    {
    //*************************************************************************
    // Move expressions operate on data items and constants passed to it
    // by Data Items (variables, timers, counters, constants, etc.).
    //
    //      1) "MoveOneToOne(inputData, constant)"
    //      2) "MoveOneToMany(Clock.Time, DI.Time.A, DI.Time.E)"
    //      3) "MoveManyToOne(DI.Status.A, DI.Status.H, DI.Int)"
    //      4) "MoveManyToMany( DI.INT.A,DI.INT.I, DI.INT.A .560, DI.INT.I .560 )"
    //*************************************************************************
    public sealed partial class CMoveExpression : CExpressionBase
        {
        /// <summary>
        /// Selects which operand fields ParseIntoExpression fills and which Validate*, Tokenize*
        /// and text branches run. Empty resets it to OneToOne.
        /// </summary>
        public MoveType             MoveType;
        /// <summary>
        /// Typed as CItemRef rather than CDataItemRef because one-to-one and one-to-many moves may
        /// take a constant source.
        /// </summary>
        public CItemRef             FromStartOperand;
        /// <summary>
        /// End of a source range. ParseIntoExpression sets it only for ManyToOne and ManyToMany, so
        /// null means a single source and GetRangeOfSourceItems then returns 1.
        /// </summary>
        public CDataItemRef         FromEndOperand;
        /// <summary>
        /// The single destination, or the start of a destination range. After parsing it is null
        /// only for Shift and Rotate, which use just the array operand.
        /// </summary>
        public CDataItemRef         ToStartOperand;
        /// <summary>
        /// End of a destination range, set only for OneToMany and ManyToMany. When it is null,
        /// GetRangeOfDestinationItems returns 1 and CheckRangeOfDestinationItems fails.
        /// </summary>
        public CDataItemRef         ToEndOperand;
        /// <summary>
        /// Used only by Shift and Rotate. Parsing leaves None when the name is not recognized,
        /// because Enum.TryParse writes the default value on failure. ToString prints every value
        /// other than Right with a left arrow.
        /// </summary>
        public Directions           Direction;
        /// <summary>
        /// Element count for Shift and Rotate. TokenizeShiftRotate writes it as a signed 16-bit
        /// value and negates it for Right. Zero passes validation with only a warning.
        /// </summary>
        public Int32                ShiftRotateAmount;
        //
        private Boolean             _fromThruSet;
        /// <summary>
        /// This flag and the one above decide whether the end operands, and the interior items of
        /// their ranges, take part in BuildListOfAllDI and XRef. Empty clears both.
        /// </summary>
        private Boolean             _toThruSet;
        /// <summary>
        /// Running element indexes for ArrayParamRef operands in TokenizeFragment. Fragment 0
        /// resets them, and each later fragment continues from where the previous one stopped.
        /// </summary>
        private Int32               _fromArrayParamIndex;
        private Int32               _toArrayParamIndex;
        //
        public readonly Int32       NumberOfOpsPerFragment  = 20;
        /// <summary>
        /// Upper limit on the item count of a many-to-many move. ValidateManyToManyMove enforces it
        /// and also passes it into its error message.
        /// </summary>
        public readonly Int32       MaxNumberItemsInMoveRange = 2500;

        // Constructors ========================================================
        public CMoveExpression(CBlockBase block) : base(block)
            {
            // A new expression starts as an empty one-to-one move until ParseIntoExpression sets
            // the real type.
            MoveType        = MoveType.OneToOne;
            FieldEncoding   = FieldEncode.EmbedAllButArrays;
            }
        //
        public CMoveExpression(CExpressionBase expression) : base(expression)
            {
            // Rebuilds this expression from the text stored on the source expression's block
            // rather than copying that expression's fields.
            var pExpression = expression.Block.ExpressionString;
            // FieldEncoding must be set before parsing, because every data item reference that
            // ParseIntoExpression builds is created with it.
            FieldEncoding   = FieldEncode.EmbedAllButArrays;
            //
            ParseIntoExpression(pExpression);
            }
        //
        public override string ToString()
            {
            // Short human-readable form. Ranges are written start-end and moves use =>, while
            // Shift and Rotate show the array, an arrow for the direction and the amount. An
            // unknown type yields an empty string.
            switch (MoveType)
                {
                case MoveType.OneToOne:
                    return string.Format("{0} => {1}",
                                         FromStartOperand,
                                         ToStartOperand);
                //
                case MoveType.ManyToMany:
                    String m2MRval = string.Format("{0}-{1} => ",
                                                   FromStartOperand,
                                                   FromEndOperand);
                    m2MRval += string.Format("{0}-{1}",
                                             ToStartOperand,
                                             ToEndOperand);
                    return m2MRval;
                //
                case MoveType.OneToMany:
                    String o2MRval = string.Format("{0} =>", FromStartOperand);
                    o2MRval += string.Format("{0}-{1}", ToStartOperand, ToEndOperand);
                    return o2MRval;
                //
                case MoveType.ManyToOne:
                    String m2ORval = string.Format("{0}-{1} =>",
                                                   FromStartOperand,
                                                   FromEndOperand);
                    m2ORval += string.Format("{0}", ToStartOperand);
                    return m2ORval;
                //
                case MoveType.Rotate:
                    // Only Right gets the right-pointing arrow, so Left and None both print R<<.
                    // The Shift branch below follows the same rule.
                    if (Direction == Directions.Right)
                        return string.Format("{0} R>> {1}",
                                             FromStartOperand,
                                             ShiftRotateAmount);
                    else
                        return string.Format("{0} R<< {1}",
                                             FromStartOperand,
                                             ShiftRotateAmount);
                //
                case MoveType.Shift:
                    if (Direction == Directions.Right)
                        return string.Format("{0} >> {1}",
                                             FromStartOperand,
                                             ShiftRotateAmount);
                    else
                        return string.Format("{0} << {1}",
                                             FromStartOperand,
                                             ShiftRotateAmount);
                }
            //
            return "";
            }
            
        // Methods =============================================================
        public override void Empty()
            {
            // Puts the object back into the state that IsEmpty detects. Direction keeps its last
            // value, and ParseIntoExpression sets it again only for Shift and Rotate.
            MoveType   = MoveType.OneToOne;
            //
            FromStartOperand = null;
            FromEndOperand   = null;
            ToStartOperand   = null;
            ToEndOperand     = null;
            //
            _fromThruSet = false;
            _toThruSet   = false;
            //
            ShiftRotateAmount = 0;
            //
            TokenStreamIsFragmented = false;
            }
        //
        public override Boolean IsEmpty()
            {
            // Only the two start operands decide emptiness, so a Shift or Rotate that has just a
            // source array counts as not empty.
            return (FromStartOperand == null && 
                    ToStartOperand   == null);
            }
        //
        public override Boolean ParseIntoExpression(String csExpression)
            {
            // Clearing first means no operand from an earlier parse survives. A null or empty
            // string then returns true and leaves the expression empty.
            Empty();
            //
            if (String.IsNullOrEmpty(csExpression))
                return true;

            // The function name is read from position 0 and the operands from positions 2, 4, 6
            // and 8 of this list, so every case below depends on that layout.
            var rlOperands = App.SplitExpressionString(csExpression);
            App.CoalesceUnaryOperatorWithConstant(rlOperands);
            //
            switch (rlOperands[0])
                {
                case "MoveOneToOne":    MoveType = MoveType.OneToOne;   break;
                case "MoveOneToMany":   MoveType = MoveType.OneToMany;  break;
                case "MoveManyToOne":   MoveType = MoveType.ManyToOne;  break;
                case "MoveManyToMany":  MoveType = MoveType.ManyToMany; break;
                case "Shift":           MoveType = MoveType.Shift;      break;
                case "Rotate":          MoveType = MoveType.Rotate;     break;
                // An unknown name only trips the debug assertion. MoveType keeps the OneToOne
                // value that Empty set, so the operands are then read as a one-to-one move.
                default:
                    App.DebugAssert(false);
                    break;
                }
            //
            switch (MoveType)
                {
                // For Shift(array,Direction,amount) the direction name is read from position 4 and
                // the amount from position 6. A failed Int32.TryParse leaves the amount at zero,
                // which validation reports as a warning.
                case MoveType.Shift:
                case MoveType.Rotate:
                    FromStartOperand = new CDataItemRef(rlOperands[2], FieldEncoding, Block.OID);
                    Enum.TryParse(rlOperands[4], out Direction);
                    Int32.TryParse(rlOperands[6], out ShiftRotateAmount);
                    ToEndOperand     = null;
                    FromEndOperand   = null;
                    ToStartOperand   = null;
                    break;
                //
                case MoveType.OneToOne:
                    // A leading $ marks a data item reference. Anything else becomes a constant
                    // with no field encoding.
                    if (rlOperands[2][0] == '$')
                        FromStartOperand = new CDataItemRef(rlOperands[2], FieldEncoding, Block.OID);
                    else
                        FromStartOperand = new CConstItemRef(rlOperands[2], FieldEncode.None);
                    FromEndOperand   = null;
                    ToStartOperand   = new CDataItemRef(rlOperands[4], FieldEncoding, Block.OID);
                    ToEndOperand     = null;
                    break;
                //
                case MoveType.OneToMany:
                    // The keywords Date and Time become current-date and current-time constants,
                    // which ValidateOneToMany and TokenizeDateTimeMove handle specially. This
                    // keyword check exists only in the one-to-many case.
                    if (rlOperands[2] == "Date")
                        FromStartOperand = new CConstItemRef(DataItemType.CurrentDate);
                    else if (rlOperands[2] == "Time")
                        FromStartOperand = new CConstItemRef(DataItemType.CurrentTime);
                    else if (rlOperands[2][0] == '$')
                        FromStartOperand = new CDataItemRef(rlOperands[2], FieldEncoding, Block.OID);
                    else
                        FromStartOperand = new CConstItemRef(rlOperands[2], FieldEncode.None);
                    FromEndOperand   = null;
                    ToStartOperand   = new CDataItemRef(rlOperands[4], FieldEncoding, Block.OID);
                    ToEndOperand     = new CDataItemRef(rlOperands[6], FieldEncoding, Block.OID);
                    break;
                //
                case MoveType.ManyToOne:
                    // Many-to-one reads a source range from positions 2 and 4 and a single
                    // destination from position 6.
                    FromStartOperand = new CDataItemRef(rlOperands[2], FieldEncoding, Block.OID);
                    FromEndOperand   = new CDataItemRef(rlOperands[4], FieldEncoding, Block.OID);
                    ToStartOperand   = new CDataItemRef(rlOperands[6], FieldEncoding, Block.OID);
                    ToEndOperand     = null;
                    break;
                //
                case MoveType.ManyToMany:
                    // Many-to-many reads both ranges: the source ends from positions 2 and 4 and
                    // the destination ends from positions 6 and 8.
                    FromStartOperand = new CDataItemRef(rlOperands[2], FieldEncoding, Block.OID);
                    FromEndOperand   = new CDataItemRef(rlOperands[4], FieldEncoding, Block.OID);
                    ToStartOperand   = new CDataItemRef(rlOperands[6], FieldEncoding, Block.OID);
                    ToEndOperand     = new CDataItemRef(rlOperands[8], FieldEncoding, Block.OID);
                    break;
                }
            //
            if (Validate(ValidateMode.Parsing) == false)
                {
                // A failed validation only shows a message box. The parsed operands are kept and
                // the method still returns true, so the return value does not report validation
                // failures.
                MessageBox.Show(ParseErrorMsg, "Parse Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            
            // Round-trip check: the expression string rebuilt from the parsed operands must equal
            // the input, and a debug assertion enforces this.
            var pExpressionString = GetExpressionString();
            //
            App.DebugAssert(pExpressionString == csExpression);
            //
            return true;
            }
        //
        public override Boolean Validate(ValidateMode mode)
            {
            // An empty expression is valid. Otherwise each type has its own checker, and an
            // unrecognized type fails.
            if (IsEmpty())
                return true;
            //
            switch (MoveType)
                {
                case MoveType.Shift:
                case MoveType.Rotate:
                    return ValidateShiftAndRotate(mode);
                //
                case MoveType.OneToOne:
                    return ValidateOneToOneMove(mode);
                //
                case MoveType.OneToMany:
                    return ValidateOneToMany(mode);
                //
                case MoveType.ManyToOne:
                    return ValidateManyToOneMove(mode);
                //
                case MoveType.ManyToMany:
                    return ValidateManyToManyMove(mode);
                }
            //
            return false;
            }
        //
        public override String GetExpressionString()
            {
            // Inverse of ParseIntoExpression. Arguments are joined with commas and no spaces, so
            // the round-trip assertion there holds only for input written in the same form. For
            // example, a right shift by 3 renders as Shift(<array>,Right,3).
            if (IsEmpty())
                return "";

            var sbRval = new StringBuilder();
            //
            switch (MoveType)
                {
                case MoveType.Shift:
                case MoveType.Rotate:
                    sbRval.Append(MoveType == MoveType.Shift ? "Shift" : "Rotate");
                    sbRval.Append('(');
                    sbRval.Append(FromStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    // Only Left is written as Left, so None is written as Right.
                    sbRval.Append(Direction == Directions.Left ? "Left" : "Right");
                    sbRval.Append(',');
                    sbRval.Append(ShiftRotateAmount.ToString());
                    sbRval.Append(")");
                    break;
                //
                case MoveType.OneToOne:
                    sbRval.Append("MoveOneToOne");
                    sbRval.Append('(');
                    sbRval.Append(FromStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(")");
                    break;
                //
                case MoveType.OneToMany:
                    sbRval.Append("MoveOneToMany");
                    sbRval.Append('(');
                    sbRval.Append(FromStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToEndOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(")");
                    break;
                //
                case MoveType.ManyToOne:
                    sbRval.Append("MoveManyToOne");
                    sbRval.Append('(');
                    sbRval.Append(FromStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(FromEndOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(")");
                    break;
                //
                case MoveType.ManyToMany:
                    sbRval.Append("MoveManyToMany");
                    sbRval.Append('(');
                    sbRval.Append(FromStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(FromEndOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToStartOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(',');
                    sbRval.Append(ToEndOperand.GetStringForExpression(FieldEncoding));
                    sbRval.Append(")");
                    break;
                }

            return sbRval.ToString();
            }
        //
        public override Boolean GetDisplayStrings(List<String> insideStrings,
                                                  List<String> outsideStrings)
            {
            // The inside list receives labelled operand text and the outside list receives the
            // matching logical IDs, one per operand. An empty expression shows only the word Move.
            insideStrings.Clear();
            outsideStrings.Clear();
            //
            if (IsEmpty())
                {
                insideStrings.Add("Move");
                return true;
                }
            //
            switch (MoveType)
                {
                case MoveType.Shift:
                case MoveType.Rotate:
                    var lName = (MoveType == MoveType.Rotate) ? "Rotate" : "Shift";
                    // Shift and Rotate produce two inside lines, the array and then the direction
                    // with its element count, but only one outside entry, for the array.
                    InsideStrings.Add(lName + ":\t " + FromStartOperand.GetDisplayText());
                    OutsideStrings.Add(FromStartOperand.GetLogicalID());
                    lName = (Direction == Directions.Right) ? "Right" : "Left";
                    InsideStrings.Add(string.Format("{0}: {1} elements", lName, ShiftRotateAmount));
                    break;
                //
                case MoveType.OneToOne:
                case MoveType.OneToMany:
                case MoveType.ManyToOne:
                case MoveType.ManyToMany:
                    InsideStrings.Add("Move: " + FromStartOperand.GetDisplayText());
                    OutsideStrings.Add(FromStartOperand.GetLogicalID());
                    // The source end, the destination and the destination end are shown only when
                    // present and not empty, so a one-to-one move yields a Move line and a To
                    // line.
                    if (FromEndOperand != null && FromEndOperand.IsEmpty == false)
                        {
                        InsideStrings.Add("Thru: " + FromEndOperand.GetDisplayText());
                        OutsideStrings.Add(FromEndOperand.GetLogicalID());
                        }
                    if (ToStartOperand != null && ToStartOperand.IsEmpty == false)
                        {
                        InsideStrings.Add("To:   " + ToStartOperand.GetDisplayText());
                        OutsideStrings.Add(ToStartOperand.GetLogicalID());
                        }
                    if (ToEndOperand != null && ToEndOperand.IsEmpty == false)
                        {
                        InsideStrings.Add("Thru: " + ToEndOperand.GetDisplayText());
                        OutsideStrings.Add(ToEndOperand.GetLogicalID());
                        }
                    break;
                }
            //
            return true;
            }
        //
        public override void Tokenize(CLantalorStack tokenStack)
            {
            // An expression without operands still contributes one NOOP token, so the block always
            // has at least one token.
            if (FromStartOperand == null && ToStartOperand == null)
                {
                tokenStack.Add(Token.NOOP);
                return;
                }
            //
            tokenStack.SetStartCount();
            // Reset on each build. Only TokenizeBlockBody sets it back to true, for many-to-many
            // moves that are split into fragments.
            TokenStreamIsFragmented = false;
            //
            try
                {
                switch (MoveType)
                    {
                    case MoveType.Shift:
                    case MoveType.Rotate:
                        TokenizeShiftRotate(tokenStack);
                        break;
                    //
                    case MoveType.OneToOne:
                        TokenizeOneToOne(tokenStack);
                        break;
                    //
                    case MoveType.OneToMany:
                        TokenizeOneToMany(tokenStack);
                        break;
                    //
                    case MoveType.ManyToOne:
                        TokenizeManyToOne(tokenStack);
                        break;
                    //
                    case MoveType.ManyToMany:
                        TokenizeManyToMany(tokenStack);
                        break;
                    }
                }
            catch (LantalorBuildException builderr)
                {
                // Build exceptions, such as an invalid timer field in a range move, are reported
                // as a fault for the current compiler context instead of propagating. Tokens added
                // before the throw stay on the stack.
                BuildInformation.AddMessageFW(CFCCompiler.Context, builderr.Message, Severity.Fault);
                }
            }
        //
        /// <summary>
        /// Adds the locals or parameters that lie between the start and the end of a "thru" range
        /// (the from side or the to side); the two ends are added by their own references.
        /// </summary>
        private void CheckAndAddRangeToLocals(List<CDataItem> pDIArray, bool from)
            {
            // A constant source gives null here and the method returns. Only ranges whose start is
            // a local or a parameter with a resolved item are expanded.
            var startRef = (from ? FromStartOperand : ToStartOperand) as CDataItemRef;
            var endRef   = from ? FromEndOperand : ToEndOperand;
            if (startRef?.DataItem == null || endRef?.DataItem == null || !startRef.IsLocalOrParam)
                return;
            //
            var list = startRef.DataItem.IsParam() ? Block.Flowchart.ParamList : Block.Flowchart.LocalList;
            // Min and Max make the order of the two ends irrelevant, so a reversed range collects
            // the same items.
            int low  = Math.Min(startRef.DataItem.LogicalIndex, endRef.DataItem.LogicalIndex);
            int high = Math.Max(startRef.DataItem.LogicalIndex, endRef.DataItem.LogicalIndex);
            foreach (var di in list)
                {
                // Both bounds are exclusive: ends at logical indexes 3 and 7 add the items at 4, 5
                // and 6. Items already in the list are skipped.
                if (di.LogicalIndex > low && di.LogicalIndex < high && !pDIArray.Contains(di))
                    pDIArray.Add(di);
                }
            }
        //
        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
            {
            // All four operand slots are passed, including those that the current move type leaves
            // null.
            return OffsetDataItems(pOffsetInfo, new CItemRef[] { FromStartOperand, FromEndOperand, ToStartOperand, ToEndOperand });
            }
        //
        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pArrays)
            {
            // Constant sources are skipped because only data item references contribute items.
            if (FromStartOperand != null &&
                FromStartOperand.IsDIRef == true)
                {
                FromStartOperand.BuildListOfAllDI(pDIArray);
                }
            //
            if (_fromThruSet && FromEndOperand != null && FromEndOperand.IsDIRef == true)
                {
                // The interior of the source range is collected before the end item itself.
                CheckAndAddRangeToLocals(pDIArray, true);
                FromEndOperand.BuildListOfAllDI(pDIArray);
                }
            //
            ToStartOperand?.BuildListOfAllDI(pDIArray);
            //
            if (_toThruSet)
                {
                // The destination range follows the same order: interior items first, then the end
                // item.
                CheckAndAddRangeToLocals(pDIArray, false);
                ToEndOperand.BuildListOfAllDI(pDIArray);
                }
            }
        //
        public override void XRef(CXref xref)
            {
            // Without a source nothing is cross-referenced, not even the destination. Source
            // operands are recorded with the move-from usage text and destination operands with
            // the move-to text.
            if (FromStartOperand == null)
                return;
            //
            String sBeingUsedAs = Resources.FlowWorks_Resources.IDS_MOVE_FROM;
            //
            if (FromStartOperand.IsDIRef == true)
                FromStartOperand.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, sBeingUsedAs);
            //
            if (_fromThruSet && FromEndOperand != null && FromEndOperand.IsDIRef == true)
                FromEndOperand.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, sBeingUsedAs);
            //
            sBeingUsedAs = Resources.FlowWorks_Resources.IDS_MOVE_TO;
            //
            if (ToStartOperand != null && ToStartOperand.IsDIRef == true)
                ToStartOperand.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, sBeingUsedAs);
            //
            if (_toThruSet && ToEndOperand != null && ToEndOperand.IsDIRef == true)
                ToEndOperand.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, sBeingUsedAs);
            }
        //
        public override Boolean Refresh()
            {
            // Holds no cached state, so there is nothing to refresh and it always reports success.
            return true;
            }

        // Validation ==========================================================
        public Boolean ValidateShiftAndRotate(ValidateMode mode)
            {
            // Checks run in order and stop at the first error: a source must exist, must be an
            // array and must not be a timer.
            if (FromStartOperand == null)
                {
                AddValidationError(mode,
                                   Resources.FlowWorks_Resources.ERROR_MOVE_MissingSource,
                                   Severity.Error);
                return false;
                }
            //
            if (FromStartOperand.IsArrayEx == false)
                {
                AddValidationError(mode,
                                   Resources.FlowWorks_Resources.ERROR_MOVE_ShiftRotateNeedsArray,
                                   Severity.Error);
                return false;
                }
            //
            if (FromStartOperand.RootType == DataItemType.Timer)
                {
                AddValidationError(mode,
                                   Resources.FlowWorks_Resources.ERROR_MOVE_ShiftRotateNoTimers,
                                   Severity.Error);
                return false;
                }
            //
            if (ShiftRotateAmount == 0)
                {
                // A zero amount is only a warning, and the method still returns true.
                AddValidationError(mode,
                                   Resources.FlowWorks_Resources.WARNING_MOVE_SR_ZERO_AMOUNT,
                                   Severity.Warning);
                }
            //
            return true;
            }
        //
        public Boolean ValidateMoveRule(ValidateMode mode,
                                        MoveType moveType)
            {
            // An operand whose item is gone (deleted) has no types to look a rule up by: its own
            // check reports it.
            if (FromStartOperand.IsEmpty || ToStartOperand.IsEmpty)
                {
                // The source is checked first, so when both operands are empty only the source
                // error is reported. Validating the operand fills its ErrorMessage, which is
                // appended to the move error.
                var lOperand = FromStartOperand.IsEmpty ? FromStartOperand : ToStartOperand;
                lOperand.Validate(mode, Block.Context, ToolType.DataView, CItemRef.Validation.None);
                var lErrMsg = lOperand == FromStartOperand ? Resources.FlowWorks_Resources.ERROR_MOVE_InvalidSource
                                                           : Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination;
                AddValidationError(mode, lErrMsg + "\n" + lOperand.ErrorMessage.Message, Severity.Error);
                return false;
                }

            // Only the load token is examined here. A NOOP load token from the rule table means
            // the source and destination types have no rule for this move type.
            var tokens  = GetTokens(moveType);
            var loadTok = tokens.Item1;
            var convTok = tokens.Item2;
            var saveTok = tokens.Item3;
            //
            if (loadTok == Token.NOOP)      // Indicates no Rule found to import data
                {
                // Builds type names for the message; for example, a Number array source becomes
                // Number Array.
                var lFromName = string.Format("{0}", FromStartOperand.RootType);
                if (FromStartOperand.IsArrayEx)
                    lFromName += " Array";
                //
                var lToName = string.Format("{0}", ToStartOperand.RootType);
                if (ToStartOperand.IsArrayEx)
                    lToName += " Array";
                //
                var lErrMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_RuleNotFound,
                                            MoveType,
                                            lFromName,
                                            lToName);
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        public Boolean ValidateOneToOneMove(ValidateMode mode)
            {
            // Source
            if (FromStartOperand == null)
                {
                // Missing operands are reported before the rule lookup, because that lookup reads
                // both start operands.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_MissingSource;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            
            // Destination
            if (ToStartOperand == null)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_MissingDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Conversions
            if (!ValidateMoveRule(mode,
                                  MoveType.OneToOne))
                return false;

            // Sanity check
            if (FromEndOperand != null || ToEndOperand != null)
                {
                // A one-to-one move with any end operand is reported with the item-count mismatch
                // message.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_ItemCountNotEqual;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Validate From
            if (FromStartOperand.Validate(mode, Block.Context, ToolType.DataView,
                                          CItemRef.Validation.None)
                                          == false)
                {
                // The operand's own validation message is appended on a new line after the generic
                // source error.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidSource;
                lErrMsg += "\n";
                lErrMsg += FromStartOperand.ErrorMessage.Message;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Validate To
            if (ToStartOperand.Validate(mode, Block.Context, ToolType.DataView,
                                        CItemRef.Validation.None) == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination;
                lErrMsg += "\n";
                lErrMsg += ToStartOperand.ErrorMessage.Message;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // More Sanity check
            if (FromStartOperand.IsString == true && ToStartOperand.IsBit == true)
                {
                // Strings and single bits cannot be moved into each other; this check and the next
                // cover both directions.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_StringToSingleBit;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // More Sanity check
            if (FromStartOperand.IsBit == true && ToStartOperand.IsString == true)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_BitsToString;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // More Sanity check
            if (ToStartOperand.BaseType == DataItemType.Input &&
                Block.Flowchart.Kind != FCKind.Standard)
                {
                // A destination whose base type is Input is allowed only in a Standard flowchart.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InputAsDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        //
        // Source may be Indexed array, or 1 element of and array,
        // but not both
        //
        // Destination may be Range or element of array, but not both
        //
        public Boolean ValidateOneToMany(ValidateMode mode)
            {
            // Conversions
            if (!ValidateMoveRule(mode,
                                  MoveType.OneToMany))
                return false;

            // Sanity check, should never occur.
            if (GetNumberOfDestinationItems() <= 1)
                {
                // GetNumberOfDestinationItems falls back to 1 when ToEndOperand is null, so a
                // one-to-many move without a destination range ends here.
                var lErrMsg = "Internal Error, OneToMany move needs 2 " +
                              "or more destinations.";
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            if (GetNumberOfSourceItems() > 1)
                {
                // A source range is not allowed. Because parsing leaves FromEndOperand null for
                // this type, the source count is 1 for parsed expressions.
                var lErrMsg = "Internal Error, OneToMany move can only " +
                              "have 1 source.";
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Validate From
            if (FromStartOperand.Validate(mode, Block.Context, ToolType.DataView,
                                          CItemRef.Validation.None) == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidSource;
                lErrMsg += "\n";
                lErrMsg += FromStartOperand.ErrorMessage.Message;
                AddValidationError(mode, lErrMsg, Severity.Error);
                // No Return as validate of copy is not till Move, and we want all error messages.
                }

            // Validate To
            if (ToStartOperand.Validate(mode, Block.Context, ToolType.DataView,
                                        CItemRef.Validation.None) == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination;
                lErrMsg += "\n";
                lErrMsg += ToStartOperand.ErrorMessage.Message;
                AddValidationError(mode, lErrMsg, Severity.Error);
                // No Return as validate of copy is not till Move, and we want all error messages.
                }
            
            // Check Range of items in "To" expression.
            if (CheckRangeOfDestinationItems(mode, out Int32 rangeCnt) == false)
                return false;

            // Check Validity of Range As the next step is to check
            // each individual UDI. Only needs to be checked once.
            if (ValidateRangeOfItems(mode, ToStartOperand, rangeCnt,
                                     CItemRef.Validation.Writable) == false)
                return false;

            // Handle Array Logic for destinations
            if (ValidateArrays(mode) == false)
                return false;

            // Validate To end, should never fail as we just
            // checked Start above. See Sanity Check above.
            if (ToEndOperand.Validate(mode, Block.Context, ToolType.DataView,
                                      CItemRef.Validation.None) == false)
                {
                // The end operand is validated after the range and array checks. If it fails,
                // validation stops without appending the operand's own message.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidEndDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // String conversion checking.
            if (FromStartOperand.IsString == true && ToStartOperand.RootType != DataItemType.Byte)
                {
                // A string source is accepted only when the destination root type is Byte.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidStringCharsDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Current date and time sources are accepted only for Number, Float, CurrentDateTime
            // or Byte destinations.
            if (FromStartOperand.BaseType == DataItemType.CurrentTime ||
                FromStartOperand.BaseType == DataItemType.CurrentDate)
                {
                switch (ToStartOperand.RootType)
                    {
                    //
                    case DataItemType.Number:
                    case DataItemType.Float:
                    case DataItemType.CurrentDateTime:
                    case DataItemType.Byte:
                        // Allowed
                        break;
                    //
                    default:
                        var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_DateTime;
                        AddValidationError(mode, lErrMsg, Severity.Error);
                        return false;
                    }
                }

            // Determine the max array size of the target type.
            UInt16 maxArraySize = 64;

            // Largest allowed destination count by destination root type: Byte 8, Number 16, Float
            // 32, and 64 for any other type.
            switch (ToStartOperand.RootType)
                {
                case DataItemType.Byte:
                    maxArraySize = 8;
                    break;
                case DataItemType.Number:
                    maxArraySize = 16;
                    break;
                case DataItemType.Float:
                    maxArraySize = 32;
                    break;
                }
            
            // For example, seventeen Number destinations exceed 16 and fail. A string source skips
            // this limit whatever the count.
            if (GetNumberOfDestinationItems() > maxArraySize &&
                FromStartOperand.IsString == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_TooManyDestinationBits;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        // Destination may be Indexed array, or 1 element of and array,
        // but not both
        //
        // Destination may be single element
        //
        public Boolean ValidateManyToOneMove(ValidateMode mode)
            {
            // Conversions
            if (!ValidateMoveRule(mode,
                                  MoveType.ManyToOne))
                return false;

            // Only bit or byte sources can be gathered into a single destination.
            if (FromStartOperand.IsBit == false && FromStartOperand.IsByte == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_SourceMustBeBitsOrBytes;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Handle Array Logic for source
            if (ValidateArrays(mode) == false)
                return false;

            // Validate From
            if (FromStartOperand.Validate(mode, Block.Context,
                                          ToolType.DataView,
                                          CItemRef.Validation.None)
                                          == false)
                {
                // Source errors are collected without returning, so later checks can add their own
                // messages.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidSource;
                lErrMsg += "\n";
                lErrMsg += FromStartOperand.ErrorMessage.Message;
                AddValidationError(mode, lErrMsg, Severity.Error);
                // No Return as validate of copy is not till Move, and we want all error messages.
                }
            
            // Check if range of Source elements is valid
            if (ValidateRangeOfItems(mode, (CDataItemRef)FromStartOperand, GetRangeOfSourceItems(),
                                     CItemRef.Validation.None)
                                     == false)
                return false;

            // Make sure the destination exists
            if (ToStartOperand.Validate(mode, Block.Context,
                                        ToolType.DataView,
                                        CItemRef.Validation.None)
                                        == false)
                {
                // Unlike the source, a failed destination stops validation, and its own message is
                // not appended.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            
            // Some conversions are not allowed.
            if (FromStartOperand.RootType == DataItemType.Byte &&
                (ToStartOperand.RootType != DataItemType.String))
                {
                // Byte sources can only be combined into a String destination.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_BytesToNonString;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Determine the max array size of the source type.
            UInt16 lnMaxArraySize = 64;
            //
            switch (FromStartOperand.RootType)
                {
                // Same size table as in ValidateOneToMany, but keyed by the source root type.
                case DataItemType.Byte:
                    lnMaxArraySize = 8;
                    break;
                case DataItemType.Number:
                    lnMaxArraySize = 16;
                    break;
                case DataItemType.Float:
                    lnMaxArraySize = 32;
                    break;
                }
            
            // For example, 20 Number sources into a non-string destination fail because they
            // exceed 16. A string destination skips the limit.
            if (GetNumberOfSourceItems() > lnMaxArraySize &&
                ToStartOperand.IsString == false)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_TooManySourceBits;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        public Boolean ValidateManyToManyMove(ValidateMode mode)
            {
            // Conversions
            if (!ValidateMoveRule(mode,
                                  MoveType.ManyToMany))
                return false;

            // Handle Array Logic for source and destination
            if (ValidateArrays(mode) == false)
                return false;
            
            // Counts are absolute values, so an upward source range and a downward destination
            // range of the same length pass this check.
            var iDestCount = GetNumberOfDestinationItems();
            var iSrcCount  = GetNumberOfSourceItems();

            if (iDestCount != iSrcCount)
                {
                var errMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_ItemCountNotEqual,
                                           Block.Number);
                AddValidationError(mode, errMsg, Severity.Error);
                return false;
                }

            // The limit is checked on the source count, which equals the destination count at this
            // point.
            if (iSrcCount > MaxNumberItemsInMoveRange)
                {
                var errMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_RangeTooLarge,
                                           MaxNumberItemsInMoveRange);
                AddValidationError(mode, errMsg, Severity.Error);
                return false;
                }

            // Validate From
            if (FromStartOperand.Validate(mode, Block.Context,
                                          ToolType.DataView,
                                          CItemRef.Validation.None) == false)
                {
                // Here a source failure stops validation at once, unlike the one-to-many and
                // many-to-one checks.
                var errMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidSource;
                AddValidationError(mode, errMsg, Severity.Error);
                return false;
                }

            // ParseIntoExpression builds every many-to-many source as a data item reference, so
            // this cast holds for parsed expressions.
            var lFromStart = (CDataItemRef)FromStartOperand;
            var lDataItemF = lFromStart.DataItem;
            var lBaseTypeF = lFromStart.BaseType;

            // Validate that all indexes are within the valid range.
            if (ValidateRangeOfItems(mode, lFromStart, GetRangeOfSourceItems(),
                                     CItemRef.Validation.None)
                                     == false)
                {
                return false;
                }
            
            if (ToStartOperand.Validate(mode, Block.Context,
                                        ToolType.DataView,
                                        CItemRef.Validation.None) == false)
                {
                // The destination error names the operand by its logical ID.
                var lErrMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDataItem,
                                            ToStartOperand.GetLogicalID());
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }

            // Check if range of Destination elements is valid
            if (CheckRangeOfDestinationItems(mode, out Int32 rangeCnt) == false)
                return false;

            // Destination items must also be writable, while source items are checked with no
            // flags.
            if (ValidateRangeOfItems(mode, ToStartOperand, rangeCnt,
                                     CItemRef.Validation.Writable) == false)
                {
                return false;
                }

            if (FromStartOperand.IsString == true && 
                ToStartOperand.IsBit      == true)
                {
                // This error is recorded but does not stop validation, so the method can still
                // return true after adding it.
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidStringDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                }

            UInt16 maxItem = 64000;
            
            // Destination counts above 64000 are reported as an invalid destination.
            if (GetNumberOfDestinationItems() > maxItem)
                {
                var lErrMsg = Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination;
                AddValidationError(mode, lErrMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        public Boolean ValidateRangeOfItems(ValidateMode mode, CDataItemRef diRef, Int32 rangeOfItems,
                                            CItemRef.Validation valFlags)
            {
            // Validate that all string indexes are valid indexes
            if (diRef.BaseType == DataItemType.String &&
                diRef.GetNumberIndexes() > 0)
                {
                // A string operand is expected to carry exactly one index, the character position.
                // It must be below the item's maximum string length, so with a maximum of 10 an
                // index of 10 fails.
                App.DebugAssert(diRef.GetNumberIndexes() == 1);
                //
                var iStringIndex = diRef.GetIndexConstant(0);
                //
                if (iStringIndex >= diRef.DataItem.MaxStringLen)
                    {
                    var lErrMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_ArrayIndexOutOfRange,
                                                iStringIndex);
                    AddValidationError(mode, lErrMsg, Severity.Error);
                    return false;
                    }
                }
            // 
            else if (diRef.BaseType != DataItemType.ArrayRef  &&
                     diRef.BaseType != DataItemType.Constant  &&
                     diRef.BaseType != DataItemType.Array     &&
                     diRef.BaseType != DataItemType.ArrayParam)
                {
                // Array references, constants, arrays and array parameters are not walked. Every
                // other kind is checked item by item through the data item table by logical index.
                var first = 0;
                var last  = 0;
                //
                if (rangeOfItems > 0)
                    {
                    // A positive range counts upward from the operand: logical index 5 with range
                    // 4 gives first 5 and last 8.
                    first = diRef.DataItem.LogicalIndex;
                    last  = first + rangeOfItems - 1;
                    }
                else
                    {
                    // A negative range counts downward to the operand: logical index 5 with range
                    // -4 gives first 2 and last 5. A range of 0 puts first above last, so nothing
                    // is checked.
                    last  = diRef.DataItem.LogicalIndex;
                    first = last + rangeOfItems + 1;
                    }
                //
                for (var index = first; index < last; index++)
                    {
                    // The loop stops before last, so first 5 and last 8 look up items 5, 6 and 7,
                    // and a range of 1 checks nothing. Each lookup uses the operand's root type. A
                    // missing item fails, and the message names the type and index.
                    var lDataItem = Block.DataWorks.FindByTypeAndIndex(diRef.RootType, index);
                    //
                    if (lDataItem == null)
                        {
                        var lErrMsg = string.Format(Resources.FlowWorks_Resources.ERROR_MOVE_DataItemDoesNotExist,
                                                    diRef.RootType.ToString(), index);
                        AddValidationError(mode, lErrMsg, Severity.Error);
                        return false;
                        }
                    //
                    CDataItemRef diLoadItemRef = new CDataItemRef(lDataItem);
                    // The temporary reference copies the operand's field type, so a timer field is
                    // validated as it is referenced.
                    diLoadItemRef.FieldType = diRef.FieldType;
                    //
                    if (diLoadItemRef.Validate(mode, Block.Context, ToolType.DataView,
                                               CItemRef.Validation.None)
                                               == false)
                        {
                        // The item's own validation decides. Its failure returns false without
                        // adding a move-specific message here.
                        return false;
                        }
                    }
                }
            //
            return true;
            }
        //
        public Boolean ValidateArrays(ValidateMode mode)
            {
            // Applies only to array ranges with more than one item. Both ends must report the same
            // GetRTID value; otherwise the source arrays are reported as mismatched.
            if (FromStartOperand != null &&
                FromStartOperand.IsArray == true &&
                GetNumberOfSourceItems() > 1)
                {
                if (FromEndOperand.GetRTID() != FromStartOperand.GetRTID())
                    {
                    var errMsg = Resources.FlowWorks_Resources.ERROR_MOVE_MisMatchedSourceArrays;
                    AddValidationError(mode, errMsg, Severity.Error);
                    return false;
                    }
                }
            //
            if (ToStartOperand != null &&
                ToStartOperand.IsArray == true &&
                GetNumberOfDestinationItems() > 1)
                {
                // The same rule applies to a destination array range.
                if (ToStartOperand.GetRTID() != ToEndOperand.GetRTID())
                    {
                    var errMsg = Resources.FlowWorks_Resources.ERROR_MOVE_MisMatchedDestinationArrays;
                    AddValidationError(mode, errMsg, Severity.Error);
                    return false;
                    }
                }
            //
            return true;
            }
        
        // Tokenize ============================================================
        private (Token, Token, Token) GetTokens(MoveType moveType)
            {
            // Each side's key packs its base type above its root type, with the base shifted left
            // by 8. The source key then goes into the upper 16 bits and the destination key into
            // the lower 16 bits. With made-up keys 0x0102 and 0x0304, the rule key is 0x01020304.
            var iFrom = GetKey(FromStartOperand);
            var iTo   = GetKey(ToStartOperand);
            var iKey  = (iFrom << 16) | iTo;
            //
            return MoveRules.GetRule(moveType, iKey);        // item 1 == tokLoad, item 2 == tokConv, item 3 == tokSave
            }

        /// <summary>
        /// Builds one side's half of the rule key, adjusting the types so that string characters
        /// and timer fields select their own rules.
        /// </summary>
        private UInt32 GetKey(CItemRef itemRef)
            {
            var iBase = itemRef.BaseType;
            var iRoot = itemRef.RootType;
            //
            if (itemRef.IsDIRef)
                {
                var lDIRef = itemRef as CDataItemRef;
                //
                if (lDIRef.StringIndexRef != null)
                    {
                    // Indexing into a string makes the root Ascii. Without an array index the base
                    // becomes Ascii too, so a single character is keyed as Ascii in both halves.
                    iRoot = DataItemType.Ascii;
                    //
                    if (lDIRef.ArrayIndexList.Count == 0)
                        iBase = iRoot;
                    }
                //
                if (lDIRef.IsTimer == true)
                    {
                    switch (lDIRef.FieldType)
                        {
                        default:
                        // Accum, and any field not listed, keeps the Timer root. The other fields
                        // select their own root type.
                        case FieldType.TimerAccum:                                       break;
                        case FieldType.TimerPreset: iRoot = DataItemType.TimerPreset;   break;
                        case FieldType.TimerDone:    iRoot = DataItemType.TimerDone;      break;
                        case FieldType.TimerEnable:    iRoot = DataItemType.TimerEnable;      break;
                        }
                    //
                    if (itemRef.IsLocalOrParam == false &&
                        itemRef.IsArrayEx      == false)
                        {
                        // A global timer that is not an array also uses the field's root as its
                        // base, so it is keyed like a plain field value.
                        iBase = iRoot;
                        }
                    }
                }
            //
            else if (itemRef.IsConstRef)
                {
                var lConDI = itemRef as CConstItemRef;
                //
                iBase = lConDI.BaseType;
                // Constants are keyed by their base type in both halves.
                iRoot = lConDI.BaseType;
                }
            //
            return (((UInt32)iBase) << 8) | ((UInt32)iRoot);
            }
        //
        public void TokenizeShiftRotate(CLantalorStack tokenStack)
            {
            // Emits the opcode, then the array reference, then a signed 16-bit amount.
            if (MoveType == MoveType.Shift)
                tokenStack.Add(Token.ARRAYSHIFT);
            else
                tokenStack.Add(Token.ARRAYROTATE);
            //
            FromStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
            //
            var iAmount = ShiftRotateAmount;
            // Right is encoded as a negative amount: Right by 3 writes -3 and Left by 3 writes 3.
            if (Direction == Directions.Right)
                iAmount = -iAmount;
            //
            tokenStack.AddInt16((Int16)iAmount);
            }
        //
        public void TokenizeOneToOne(CLantalorStack tokenStack)
            {
            var tokens  = GetTokens(MoveType.OneToOne);
            var loadTok = tokens.Item1;
            var convTok = tokens.Item2;
            var saveTok = tokens.Item3;
            //
            switch (FromStartOperand.BaseType)
                {
                // Current date and time sources need per-part loads, so they are handled
                // separately. This switch uses BaseType, while TokenizeOneToMany switches on
                // RootType.
                case DataItemType.CurrentDate:
                    TokenizeDateMove(tokenStack, loadTok, saveTok);
                    break;
                //
                case DataItemType.CurrentTime:
                    TokenizeTimeMove(tokenStack, loadTok, saveTok);
                    break;
                //
                default:
                    // Plain move, in this order: the load token and source; a timer count when the
                    // load token needs one; the optional conversion; the save token and
                    // destination; and a timer count when the save token needs one.
                    tokenStack.Add(loadTok);
                    FromStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
                    //
                    AddPostLoadInfo(tokenStack, loadTok);
                    //
                    if (convTok != Token.NOOP)
                        tokenStack.Add(convTok);
                    //
                    tokenStack.Add(saveTok);
                    ToStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
                    //
                    AddPostStoreInfo(tokenStack, saveTok);
                    break;
                }
            }
        //
        public void TokenizeOneToMany(CLantalorStack tokenStack)
            {
            App.DebugAssert(ToStartOperand != null);
            //
            var tokens  = GetTokens(MoveType.OneToMany);
            var loadTok = tokens.Item1;
            var convTok = tokens.Item2;
            var saveTok = tokens.Item3;
            //
            switch (FromStartOperand.RootType)
                {
                // Both current time and current date go through TokenizeDateTimeMove, which tells
                // them apart itself.
                case DataItemType.CurrentTime:
                    TokenizeDateTimeMove(tokenStack, loadTok, saveTok);
                    break;
                //
                case DataItemType.CurrentDate:
                    TokenizeDateTimeMove(tokenStack, loadTok, saveTok);
                    break;
                //
                default:
                    if (FromStartOperand.IsString == true)
                        {
                        // A string source goes to a dedicated sequence and a parameter array
                        // destination goes to TokenizeOneToArrayParam. Only the remaining cases
                        // use the code below.
                        TokenizeStringToBytesMove(tokenStack, loadTok, convTok, saveTok);
                        }
                    else if (ToStartOperand.BaseType == DataItemType.ArrayParamRef)
                        {
                        TokenizeOneToArrayParam(tokenStack, loadTok, saveTok);
                        }
                    else
                        {
                        // The source is loaded once, and every later save reuses that value.
                        tokenStack.Add(loadTok);
                        FromStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);

                        // The value is converted once, before it is stored to every destination.
                        if (convTok != Token.NOOP)
                            tokenStack.Add(convTok);

                        // The save token is emitted before the first destination address. The
                        // address follows once the range direction has been settled below.
                        tokenStack.Add(saveTok);
                        //
                        var toIndexedByBool       = false;
                        var toStartValueByIndexed = new CDataItemRef();
                        //
                        CRTID toRTID = ToStartOperand.GetRTID();
                        //
                        if (ToStartOperand.IsArrayEx)
                            {
                            if (ToStartOperand.IsLocalOrParam)
                                {
                                // A local or parameter array destination is addressed through a
                                // copy of its reference with an adjusted constant index instead of
                                // a raw RTID.
                                toIndexedByBool       = true;
                                toStartValueByIndexed = new CDataItemRef(ToStartOperand);
                                // For an upward range, the copy's index is moved to the far end: a
                                // start index of 2 with five destinations becomes 6.
                                Int32 iLast = (Int32)toStartValueByIndexed.GetIndexConstant(0);
                                // Adjust iLast to end of range.
                                if (GetRangeOfDestinationItems() > 0)
                                    {
                                    iLast += GetNumberOfDestinationItems() - 1;
                                    toStartValueByIndexed.SetIndex(0, iLast);
                                    }
                                }
                            //
                            toRTID = ToStartOperand.GetArrayStartingRTID();
                            //
                            if (ToStartOperand.RootType == DataItemType.Timer)
                                {
                                // A timer array destination puts the timer field's root type into
                                // the RTID. Any field not listed throws, and Tokenize reports that
                                // as a build fault.
                                switch (ToStartOperand.FieldType)
                                    {
                                    case FieldType.None:
                                    case FieldType.TimerAccum: break;
                                    //
                                    case FieldType.TimerPreset:
                                        toRTID.RootType = DataItemType.TimerPreset;
                                        break;
                                    //
                                    case FieldType.TimerDone:
                                        toRTID.RootType = DataItemType.TimerDone;
                                        break;
                                    //
                                    case FieldType.TimerEnable:
                                        toRTID.RootType = DataItemType.TimerEnable;
                                        break;
                                    //
                                    default:
                                        throw new LantalorBuildException(
                                                    string.Format("Invalid Timer field in Move block {0}.", Block.Number));
                                    }
                                }
                            //
                            UInt32 indexConstant = ToStartOperand.GetIndexConstant(0);
                            // The constant start index is added so the RTID points at the first
                            // destination element.
                            toRTID.Index += indexConstant;
                            }

                        // For an upward range of non-byte destinations, the first address is the
                        // far end and the step is -1: index 4 with three items starts at 6, and
                        // bit destinations then step down through 5 and 4. Byte destinations keep
                        // the start address and a step of 1.
                        Int32 incAmount = 1;

                        if (GetRangeOfDestinationItems() > 0 &&
                            ToStartOperand.RootType != DataItemType.Byte)
                            {
                            toRTID.Index += (UInt32)(GetNumberOfDestinationItems() - 1);
                            incAmount = -1;
                            }
                        else if (GetRangeOfDestinationItems() < 0 &&
                                ToStartOperand.RootType != DataItemType.Byte)
                            {
                            // For a downward range, the start is moved back to the lower end and
                            // the step is +1: index 6 with range -3 starts at 4.
                            toRTID.Index -= (UInt32)(GetNumberOfDestinationItems() - 1);
                            toStartValueByIndexed.SetIndex(0, (Int32)toRTID.Index);
                            incAmount = 1;
                            }
                        //
                        if (toIndexedByBool)
                            {
                            // The first destination address completes the first save.
                            toStartValueByIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
                            }
                        else
                            {
                            tokenStack.AddRTID(toRTID);
                            }
                        //
                        if (ToStartOperand.IsBit)
                            {
                            // Only bit destinations get one more save for each remaining item;
                            // every other type ends after the single save above. Each extra save
                            // is preceded by a duplicate, so the value stays available for the
                            // next save.
                            for (Int32 lA = GetNumberOfDestinationItems(), i = 1; i < lA; i++)
                                {
                                if (toIndexedByBool)
                                    {
                                    // For indexed locals, item i's index is toRTID.Index plus i
                                    // times the step.
                                    tokenStack.Add(Token.DUPLICATE);
                                    tokenStack.Add(saveTok);
                                    //
                                    UInt32 lTmp = (UInt32)((Int64)toRTID.Index + (i * incAmount));

                                    toStartValueByIndexed.SetIndex(0, (Int32)lTmp);
                                    toStartValueByIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
                                    }
                                else
                                    {
                                    // Global bits add i times the step to the raw RTID value, so
                                    // raw value R with step -1 gives R-1, R-2 and so on.
                                    tokenStack.Add(Token.DUPLICATE);
                                    tokenStack.Add(saveTok);
                                    //
                                    UInt32 lTmp = (UInt32)((Int64)toRTID.RawValue + (i * incAmount));

                                    tokenStack.AddUInt32(lTmp);
                                    }
                                }
                            }
                        }
                    break;
                }
            }
        //
        public void TokenizeManyToOne(CLantalorStack tokenStack)
            {
            // The start of the source range must be a data item reference. The destination is a
            // single item.
            var fromStart = FromStartOperand as CDataItemRef;
            App.DebugAssert(fromStart != null);
            var toStart = ToStartOperand;
            var fromIndexedByBool       = false;
            var fromStartByIndexed= new CDataItemRef();
            var fromStartIndex         = 0;
            //
            var tokens  = GetTokens(MoveType.ManyToOne);
            var loadTok = tokens.Item1;
            var convTok = tokens.Item2;
            var saveTok = tokens.Item3;
            // Check for initial From Index by Value.
            CRTID fromRTID = fromStart.GetRTID();
            //
            if (fromStart.IsArrayEx)
                {
                // A local or parameter array source is read through a copy of its reference whose
                // constant index changes for each item.
                if (fromStart.IsLocalOrParam)
                    {
                    fromIndexedByBool = true;
                    fromStartByIndexed = new CDataItemRef(fromStart);
                    //
                    fromStartIndex = (Int32)fromStartByIndexed.GetIndexConstant(0);
                    }
                else
                    {
                    // A global array source is addressed by the first element's RTID plus its
                    // constant index. A timer field selects its own root type.
                    fromRTID = fromStart.GetFirstElementRTID();

                    if (fromStart.RootType == DataItemType.Timer)
                        {
                        UInt32 tmp = fromRTID.Index;
                        switch (fromStart.FieldType)
                            { 
                            case FieldType.TimerPreset:
                                fromRTID.RootType = DataItemType.TimerPreset;
                                break;

                            case FieldType.TimerDone:
                                fromRTID.RootType = DataItemType.TimerDone;
                                break;
                            //
                            case FieldType.TimerEnable:
                                fromRTID.RootType = DataItemType.TimerEnable;
                                break;
                            case FieldType.None:
                            case FieldType.TimerAccum: break;
                            default:
                                throw new LantalorBuildException(
                                            string.Format("Invalid Timer field in Move block {0}.", Block.Number));
                            }
                        }
                    UInt32 indexConstant = (UInt32)fromStart.GetIndexConstant(0);
                    //
                    fromRTID.Index += indexConstant;
                    }
                }
            //
            tokenStack.Add(loadTok);
            
            // The first source item is loaded with the load token, followed by the timer count
            // when that token needs one.
            if (fromIndexedByBool)
                fromStartByIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
            else
                tokenStack.AddRTID(fromRTID);
            //
            AddPostLoadInfo(tokenStack, loadTok);

            if (fromStart.IsBit == true)
                {
                // Bit sources are combined with OR, one further item per loop pass. The step is +1
                // for a range above 1 and -1 otherwise, so with range -4 the items after the start
                // are at offsets -1, -2 and -3.
                var iInc       = ((GetRangeOfSourceItems() > 1)) ? 1 : -1;
                var nbrOfItems = GetNumberOfSourceItems();
                //
                for (Int32 i = 1; i < nbrOfItems; i++)
                    {
                    if (fromIndexedByBool)
                        {
                        tokenStack.Add(Token.OR);
                        UInt32 lTmp = (UInt32)(fromStartIndex + (iInc * i));
                        //
                        fromStartByIndexed.SetIndex(0, (Int32)lTmp);
                        //
                        fromStartByIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
                        }
                    else
                        {
                        tokenStack.Add(Token.OR);
                        UInt32 lTmp = (UInt32)((Int64)fromRTID.RawValue + (i * iInc));
                        //
                        tokenStack.AddUInt32(lTmp);
                        }
                    }
                }
            else
                {
                // Non-bit sources emit no per-item loads; only the optional conversion follows the
                // first load.
                if (convTok != Token.NOOP)
                    tokenStack.Add(convTok);
                }

            // The combined value is stored into the single destination.
            tokenStack.Add(saveTok);
            toStart.TokenizeItemRef(tokenStack, LoadHint.None);
            }
        //
        public void TokenizeManyToMany(CLantalorStack tokenStack)
            {
            var tokens  = GetTokens(MoveType.ManyToMany);
            var loadTok = tokens.Item1;
            var convTok = tokens.Item2;
            var saveTok = tokens.Item3;
            //
            var toStart = ToStartOperand;
            App.DebugAssert(toStart != null);
            //
            if (IsCandidateForBlockMove() == true)
                {
                // Compatible ranges become a single BLOCKMOVE instruction.
                TokenizeBlockMove(tokenStack);
                }
            else
                {
                // Otherwise the per-item body is built on a separate stack, so the fragment count
                // can be written before it.
                var bodyStack   = new CLantalorStack();
                //
                var nbrFragments = TokenizeBlockBody(bodyStack, loadTok, convTok, saveTok);
                tokenStack.AddUInt16((UInt16)nbrFragments);
                tokenStack.Add(bodyStack);
                }
            }

        public void TokenizeBlockMove(CLantalorStack tokenStack)
            {
            // The two counts must match, as ValidateManyToManyMove requires, and must be nonzero.
            App.DebugAssert(GetNumberOfDestinationItems() == GetNumberOfSourceItems());
            App.DebugAssert(GetNumberOfDestinationItems() > 0);
            //
            var fromStart = FromStartOperand as CDataItemRef;
            Debug.Assert(fromStart != null);
            //
            var toStart = ToStartOperand;

            // Emitted layout: BLOCKMOVE, the element size, the destination RTID and start index,
            // the source RTID and start index, then the item count. The count is the source range,
            // which IsCandidateForBlockMove requires to equal the destination range.
            UInt16 nbrOfItems = (UInt16)GetRangeOfSourceItems();
            tokenStack.Add(Token.BLOCKMOVE);
            // The element size in bytes comes from the destination root type; ten Number items
            // move with size 2 and count 10.
            tokenStack.Add(GetBlockDataSize());
            //
            CRTID toRTID = toStart.GetFieldAdjustedRTID();
            //
            tokenStack.AddRTID(toRTID);
            {
            // A non-array destination writes 0 as its start index, and the source below follows
            // the same rule.
            UInt16 lTmp = toStart.IsArrayEx ? (UInt16)toStart.GetIndexConstant(0) : (UInt16)0;
            tokenStack.AddUInt16(lTmp);
            }
            CRTID fromRTID = fromStart.GetFieldAdjustedRTID();
            //
            tokenStack.AddRTID(fromRTID);
            {
            UInt16 lTmp = fromStart.IsArrayEx ? (UInt16)fromStart.GetIndexConstant(0) : (UInt16)0;
            tokenStack.AddUInt16(lTmp);
            }
            //
            tokenStack.AddUInt16(nbrOfItems);
            }

        public UInt32 TokenizeBlockBody(CLantalorStack tokenStack, Token loadToken, Token convToken, Token saveToken)
            {
            // Marks the stream as fragmented for the rest of this build.
            TokenStreamIsFragmented = true;
            //
            Int32 numberToTransfer = GetNumberOfDestinationItems();
            //
            Int32 NumFragments = numberToTransfer / NumberOfOpsPerFragment;
            
            // The fragment count is the item count divided by 20, rounded up: 45 items give 2 full
            // fragments plus one for the remaining 5, so 3. Zero items give no fragments.
            if ((numberToTransfer % NumberOfOpsPerFragment) != 0 )
               NumFragments++;
            //
            var fragStack = new CLantalorStack();
            //
            for (var lNFrag = 0; lNFrag < NumFragments; lNFrag++)
                {
                // The fragment stack is reused, so it is cleared before each fragment.
                fragStack.Clear();
                //
                Int32 nbrOfMoves;
                
                // A fragment takes 20 moves while at least 20 remain, and otherwise the remainder,
                // so 45 items become 20, 20 and 5.
                if ((numberToTransfer / NumberOfOpsPerFragment) != 0)
                    nbrOfMoves = NumberOfOpsPerFragment;
                else
                    nbrOfMoves = numberToTransfer;
                //
                TokenizeFragment(fragStack, nbrOfMoves, lNFrag, loadToken, convToken, saveToken);
                //
                numberToTransfer -= nbrOfMoves;
                //
                Int32 fragByteCnt;
                // Each fragment is preceded by its length as a 16-bit value. The last fragment's
                // recorded length is its stack count plus 3.
                if (lNFrag == (NumFragments - 1))
                    fragByteCnt = fragStack.Count + 3;
                else
                    fragByteCnt = fragStack.Count;
                //
                tokenStack.AddUInt16(fragByteCnt);
                tokenStack.Add(fragStack);
                }
            //
            return (UInt32)NumFragments;
            }

        public void TokenizeFragment(CLantalorStack tokenStack,
            Int32 nNumberOfMoves,
            Int32 fragNumber,
            Token loadToken,
            Token convToken,
            Token saveToken)
            {
            // The running parameter array indexes start over only at fragment 0, so fragments must
            // be tokenized in ascending order within one body.
            if (fragNumber == 0)
                {
                _fromArrayParamIndex = 0;
                _toArrayParamIndex = 0;
                }

            var fromStart = FromStartOperand as CDataItemRef;
            var toStart = ToStartOperand;
            App.DebugAssert(toStart != null);
            //
            int rangeOfSourceItems     = (GetRangeOfSourceItems()      > 0) ? 1 : -1;
            // Direction signs for both ranges: a positive range steps +1, while a zero or negative
            // range steps -1.
            int rangeOfDestinationItems= (GetRangeOfDestinationItems() > 0) ? 1 : -1;
            
            // Start index of an indexed source. When fromIndexedByBool is set, each move rewrites
            // the copy's last index from this value.
            Int32 fromStartByIndex = 0;    // Only used with IndexByIndex
            bool fromIndexedByBool = false;
            CDataItemRef fromStartReIndexed = new CDataItemRef();
            
            Int32 toStartByIndex = 0;    // Only used with IndexByIndex
            bool toIndexedByBool = false;
            CDataItemRef toStartReIndexed = new CDataItemRef();
            
            // The default source address is the field-adjusted RTID, used unchanged when the
            // source is neither an array nor an indexed string.
            CRTID fromRTID = fromStart.GetFieldAdjustedRTID();
            
            if (fromStart.IsArrayEx ||
                (fromStart.IsString && fromStart.GetNumberIndexes() != 0))
                {
                // Locals, parameters and indexed strings are addressed through a copy of the
                // reference whose last index changes with each move.
                if (fromStart.IsLocalOrParam ||
                    (fromStart.IsString && fromStart.GetNumberIndexes() != 0))
                    {
                    fromIndexedByBool  = true;
                    fromStartReIndexed = new CDataItemRef(fromStart) ;
                    //
                    fromStartByIndex = (Int32)fromStartReIndexed.GetIndexConstant(fromStartReIndexed.GetNumberIndexes() - 1);
                    // Store the 'from' index so after processing the first
                    // 'block' of moves in a param array->param array move
                    // we can set the 'var' from index to point past the 
                    // first 'block' of data to move.
                    if (fragNumber == 0)
                        _fromArrayParamIndex = fromStartByIndex;
                    }
                else
                    {
                    // A global array uses its starting RTID with the constant index applied and,
                    // for timers, the field's root type.
                    fromRTID = fromStart.GetArrayStartingRTID();

                    if (fromStart.RootType == DataItemType.Timer)
                        {
                        UInt32 timerValue = fromRTID.Index;
                        switch (fromStart.FieldType)
                            {
                            case FieldType.TimerPreset:
                                fromRTID.RootType = DataItemType.TimerPreset;
                                break;
                            case FieldType.TimerDone:
                                fromRTID.RootType = DataItemType.TimerDone;
                                break;
                            case FieldType.TimerEnable:
                                fromRTID.RootType = DataItemType.TimerEnable;
                                break;
                            case FieldType.None:
                            case FieldType.TimerAccum: break;
                            default:
                                throw new LantalorBuildException(
                                            string.Format("Invalid Timer field in Move block {0}.", Block.Number));
                            }
                        }
                    fromRTID.OffsetIndex(fromStart.GetIndexConstant(0));
                    }
                }
            
            // The destination address is resolved by the same rules as the source.
            CRTID toRTID = toStart.GetFieldAdjustedRTID();
            
            if (toStart.IsArrayEx || (toStart.IsString && toStart.GetNumberIndexes() != 0))
                {
                if (toStart.IsLocalOrParam || (toStart.IsString && toStart.GetNumberIndexes() != 0))
                    {
                    toIndexedByBool       = true;
                    toStartReIndexed = new CDataItemRef(toStart);
                    toStartByIndex   = (Int32)toStartReIndexed.GetIndexConstant(toStartReIndexed.GetNumberIndexes() - 1);
                    // Store the 'to' index so after processing the first
                    // 'block' of moves in a param array->param array move
                    // we can set the 'var' to index to point past the 
                    // first 'block' of data to move.
                    if (fragNumber == 0)
                        _toArrayParamIndex = toStartByIndex;
                    }
                else
                    {
                    CRTID tmpRTID = toStart.DataItem.RTID;
                    //
                    toRTID = toStart.GetArrayStartingRTID();
                    
                    if (toStart.RootType == DataItemType.Timer)
                        {
                        UInt32 tmp = toRTID.Index;
                        switch (toStart.FieldType)
                            {
                            case FieldType.TimerPreset:
                                toRTID.RootType = DataItemType.TimerPreset;
                                break;
                            case FieldType.TimerDone:
                                toRTID.RootType = DataItemType.TimerDone;
                                break;
                            case FieldType.TimerEnable:
                                toRTID.RootType = DataItemType.TimerEnable;
                                break;
                            case FieldType.None:
                            case FieldType.TimerAccum: break;
                            default:
                                throw new LantalorBuildException(
                                            string.Format("Invalid Timer field in Move block {0}.", Block.Number));
                            }
                        }
                    //
                    toRTID.OffsetIndex(toStart.GetIndexConstant(0));
                    }
                }
            
            // Each move's position within the whole range is fragNumber times 20 plus i, so move 3
            // of fragment 1 is at position 23, and its index is the start plus the step times 23.
            for (Int32 i = 0; i < nNumberOfMoves; i++)
                {
                if (fromStart.BaseType == DataItemType.ArrayParamRef)
                    {
                    // A parameter array source pushes the running index and selects the element
                    // before the load. The index then moves by one step and keeps its value into
                    // the next fragment.
                    tokenStack.Push(Token.PUSH);
                    tokenStack.Push(Token.INT32);
                    tokenStack.Push(_fromArrayParamIndex);
                    _fromArrayParamIndex += rangeOfSourceItems;
                    //
                    tokenStack.Push(Token.ARRAYINDEXPARAM);
                    tokenStack.Push(Token.SETARRAYINDEX);
                    tokenStack.Push(loadToken);
                    tokenStack.AddRTID(fromRTID);
                    //
                    if (loadToken == Token.TIMERLOADEX)
                        tokenStack.AddUInt16(1);
                    }
                else
                    {
                    tokenStack.Add(loadToken);
                    
                    if (fromIndexedByBool)
                        {
                        UInt32 tmpUInt = (UInt32)(fromStartByIndex + rangeOfSourceItems * (fragNumber * NumberOfOpsPerFragment + i));
                        //
                        fromStartReIndexed.SetIndex(fromStartReIndexed.GetNumberIndexes() - 1, (Int32)tmpUInt);
                        //
                        fromStartReIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
                        }
                    else
                        {
                        // Global items are addressed by offsetting the RTID by the signed
                        // position. A TIMERLOADEX load is followed by a count of 1 for the single
                        // item.
                        UInt32 tmpUInt = (UInt32)(rangeOfSourceItems * (fragNumber * NumberOfOpsPerFragment + i));
                        tokenStack.AddRTID(fromRTID.GetOffsetRTID(tmpUInt));
                        //
                        if (loadToken == Token.TIMERLOADEX)
                            tokenStack.AddUInt16(1);
                        }
                    }
                //
                if (convToken != Token.NOOP)
                    tokenStack.Add(convToken);
                //
                if (ToStartOperand.BaseType == DataItemType.ArrayParamRef)
                    {
                    // Destination handling mirrors the source: a running index for parameter
                    // arrays, a rewritten index for indexed copies, an offset RTID otherwise, and
                    // a count of 1 after a TIMERUPDATE save.
                    tokenStack.Push(Token.PUSH);
                    tokenStack.Push(Token.INT32);
                    tokenStack.Push(_toArrayParamIndex);
                    _toArrayParamIndex += rangeOfDestinationItems;
                    //
                    tokenStack.Push(Token.ARRAYINDEXPARAM);
                    tokenStack.Push(Token.SETARRAYINDEX);
                    tokenStack.Add(saveToken);
                    tokenStack.AddRTID(toRTID);
                    //
                    if (saveToken == Token.TIMERUPDATE)
                        tokenStack.AddUInt16(1);
                    }
                else
                    {
                    tokenStack.Add(saveToken);
                    
                    if (toIndexedByBool)
                        {
                        UInt32 tmp = (UInt32)(toStartByIndex + rangeOfDestinationItems * (fragNumber * NumberOfOpsPerFragment + i));
                        //
                        toStartReIndexed.SetIndex(
                            toStartReIndexed.GetNumberIndexes() - 1, (Int32)tmp);
                        //
                        toStartReIndexed.TokenizeItemRef(tokenStack, LoadHint.None);
                        }
                    else
                        {
                        UInt32 tmp = (UInt32)(rangeOfDestinationItems * (fragNumber * NumberOfOpsPerFragment + i));

                        tokenStack.AddRTID(toRTID.GetOffsetRTID(tmp));
                        //
                        if (saveToken == Token.TIMERUPDATE)
                            tokenStack.AddUInt16(1);
                        }
                    }
                }
            }
        //
        public void TokenizeDateTimeMove(CLantalorStack tokenStack, Token loadToken, Token saveToken)
            {
            App.DebugAssert(ToStartOperand != null);
            
            // Chooses between the date and the time part sequences below.
            bool thisMoveIsFromDate = (FromStartOperand.BaseType == DataItemType.CurrentDate);

            // Parameter array destinations use their own per-element sequence. String destinations
            // take a single conversion to text followed by SAVESTR.
            if (ToStartOperand.BaseType == DataItemType.ArrayParamRef)
                {
                TokenizeDateTimeMoveToParamArray(tokenStack, loadToken, saveToken);
                return;
                }
            else if (ToStartOperand.IsString == true)
                {
                if (thisMoveIsFromDate)
                    tokenStack.Add(Token.CURDATETOSTR);
                else
                    tokenStack.Add(Token.CURTIMETOSTR);
                tokenStack.Add(Token.SAVESTR);
                ToStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
                return;
                }
            //
            CRTID loadRTID     = FromStartOperand.GetRTID();
            CRTID saveRTID = ToStartOperand.GetRTID();

            // An array destination starts at its first element plus the constant index.
            if (ToStartOperand.BaseType == DataItemType.Array)
                {
                saveRTID = ToStartOperand.GetArrayStartingRTID();
                UInt32 index = (UInt32)ToStartOperand.GetIndexConstant(0);
                saveRTID.Index = (saveRTID.Index + index);
                }
            //
            UInt32 numberOfItems = (UInt32)(Math.Min(GetNumberOfDestinationItems(), 3));
            //
            Int32 incAmount =  (GetRangeOfDestinationItems() > 0) ? 1 : -1;
            //
            for (UInt32 i = 0; i < numberOfItems; i++)
                {
                // At most three parts are moved, so five destinations receive three values. A
                // date's first part is loaded as a word and its later parts as bytes, while every
                // time part is loaded as a byte. Part i is read from the source RTID index plus i.
                if (thisMoveIsFromDate)
                    {
                    tokenStack.Add((i == 0) ? Token.LoadWORD: Token.LoadByteAsDWORD);
                    CRTID lRequestTimeRTID = new CRTID(DataItemType.CurrentDate, (UInt32)(loadRTID.Index + i));
                    tokenStack.AddRTID(lRequestTimeRTID);
                    }
                else
                    {
                    tokenStack.Add(Token.LoadByteAsDWORD);
                    CRTID lRequestTimeRTID = new CRTID(DataItemType.CurrentTime, (UInt32)(loadRTID.Index + i));
                    tokenStack.AddRTID(lRequestTimeRTID);
                    }

                CRTID tmpRTID = new CRTID(saveRTID);
                
                // Destination i is at the start index plus the step times i, with a step of -1 for
                // a downward range.
                tmpRTID.Index = (UInt32)(tmpRTID.Index + (incAmount * i));
                //
                // Add Destination opcode and data item ID
                switch (ToStartOperand.RootType)
                    {
                    // The save opcode depends only on the destination root type, not on the passed
                    // save token. Byte and Number have their own opcodes, and every other type is
                    // saved as a float.
                    case DataItemType.Byte:      tokenStack.Add(Token.SAVEBYTE); break;
                    case DataItemType.Number:   tokenStack.Add(Token.SAVEDWORD); break;
                    default:                     tokenStack.Add(Token.SAVEFLOAT); break;
                    }
                tokenStack.AddRTID(tmpRTID);
                }
            }
        //
        public void TokenizeTimeMove(CLantalorStack tokenStack, Token loadToken, Token saveToken)
            {
            App.DebugAssert(ToStartOperand != null);

            // Time counterpart used by one-to-one moves. Parameter arrays and strings are handled
            // first, then up to three parts are moved as in TokenizeDateTimeMove.
            if (ToStartOperand.BaseType == DataItemType.ArrayParamRef)
                {
                TokenizeDateTimeMoveToParamArray(tokenStack, loadToken, saveToken);
                return;
                }
            
            if (ToStartOperand.IsString == true)
                {
                tokenStack.Add(Token.CURTIMETOSTR);
                tokenStack.Add(Token.SAVESTR);
                ToStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
                return;
                }
            
            CRTID fromTimeRTID = FromStartOperand.GetRTID();
            CRTID toRTID = ToStartOperand.GetRTID();

            if (ToStartOperand.BaseType == DataItemType.Array)
                {
                toRTID = ToStartOperand.GetArrayStartingRTID();
                UInt32 index = (UInt32)ToStartOperand.GetIndexConstant(0);
                toRTID.Index = (toRTID.Index + index);
                }

            UInt32 numberOfItems = (UInt32)(Math.Min(GetNumberOfDestinationItems(), 3));
            //
            Int32 incAmount = (GetRangeOfDestinationItems() > 0) ? 1 : -1;
            //
            for (UInt32 i = 0; i < numberOfItems; i++)
                {
                // Every time part is loaded as a byte widened to a double word and saved with the
                // rule's save token.
                tokenStack.Add(Token.LoadByteAsDWORD);
                CRTID lRequestTimeRTID = new CRTID(DataItemType.CurrentTime, (UInt32)(fromTimeRTID.Index + i));
                tokenStack.AddRTID(lRequestTimeRTID);
                tokenStack.Add(saveToken);
                // Add Destination opcode and data item ID
                CRTID lSaveRTID = new CRTID(toRTID);
                lSaveRTID.Index = (UInt32)(lSaveRTID.Index + (incAmount * i));
                tokenStack.AddRTID(lSaveRTID);
                }
            }

        public void TokenizeDateMove(CLantalorStack tokenStack, Token loadToken, Token saveToken)
            {
            // Date counterpart used by one-to-one moves. Parameter arrays and strings are handled
            // first, then up to three parts are moved.
            if (ToStartOperand.BaseType == DataItemType.ArrayParamRef)
                {
                TokenizeDateTimeMoveToParamArray(tokenStack, loadToken, saveToken);
                return;
                }
            
            if (ToStartOperand.IsString == true)
                {
                tokenStack.Add(Token.CURDATETOSTR);
                tokenStack.Add(Token.SAVESTR);
                ToStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
                return;
                }
            
            CRTID loadRTID = FromStartOperand.GetRTID();
            CRTID saveRTID = ToStartOperand.GetRTID();

            // The array test here uses IsArray, while TokenizeDateTimeMove and TokenizeTimeMove
            // test the base type.
            if (ToStartOperand.IsArray == true)
                {
                saveRTID = ToStartOperand.GetArrayStartingRTID();
                UInt32 index  = ToStartOperand.GetIndexConstant(0);
                saveRTID.Index = (saveRTID.Index + index);
                }

            UInt32 nDestCount = (UInt32)(Math.Min(GetNumberOfDestinationItems(), 3));
            //
            Int32 incAmount =  (GetRangeOfDestinationItems() > 0) ? 1 : -1;
            //
            for (uint i = 0; i < nDestCount; i++)
                {
                // The rule's load token is used for the first part only, and later parts switch to
                // byte loads. Source and destination addresses come from GetOffsetRTID.
                if (i != 0)
                    loadToken = Token.LoadByteAsDWORD;
                tokenStack.Add(loadToken);
                //
                tokenStack.AddRTID(loadRTID.GetOffsetRTID(i));
                //
                tokenStack.Add(saveToken);
                //
                UInt32 incAmountI = (UInt32)(incAmount * i);
                tokenStack.AddRTID(saveRTID.GetOffsetRTID(incAmountI));
                }
            }

        /// <summary>
        /// Moves up to three date or time parts into consecutive elements of a parameter array,
        /// selecting each element by pushing its index before the save.
        /// </summary>
        public void TokenizeDateTimeMoveToParamArray(CLantalorStack tokenStack, Token loadToken, Token saveToken)
            {
            App.DebugAssert(ToStartOperand != null);
            
            CRTID fromRTID = FromStartOperand.GetRTID();
            CRTID toRTID = ToStartOperand.GetRTID();

            Int32 toStartRangeIndex = (Int32)ToStartOperand.GetIndexConstant(0);
            // Without an end operand the start index is reused, which gives a single destination.
            Int32 toEndRangeIndex   = (ToEndOperand == null) ?
                (Int32)(ToStartOperand.GetIndexConstant(0)) :
                (Int32)(ToEndOperand.GetIndexConstant(0));
            Int32 incDecAmount   = (toStartRangeIndex < toEndRangeIndex) ? 1 : -1;
            
            // For start 7 and end 4, the step is -1 and the count is min(4, 3) = 3, filling
            // elements 7, 6 and 5.
            Int32 destCount = Math.Min(Math.Abs(toEndRangeIndex - toStartRangeIndex) + 1, 3);
            //
            for (Int32 i = 0; i < destCount; i++)
                {
                // Since Date to Time generates extra opcode for each linked int
                if (FromStartOperand.BaseType == DataItemType.CurrentDate && i>0)
                    tokenStack.Add(Token.LoadByteAsDWORD);
                else
                    tokenStack.Add(loadToken);
                // Source part i is written as the raw value of the source RTID offset by i.
                tokenStack.AddUInt32(fromRTID.GetOffsetRTID((UInt32)i).RawValue);
                
                // The element index is pushed as a 32-bit constant and selected before each save
                // into the parameter array's RTID.
                tokenStack.Add(Token.PUSH);
                tokenStack.Add(Token.INT32);
                tokenStack.AddInt32(toStartRangeIndex);
                toStartRangeIndex += incDecAmount;
                tokenStack.Add(Token.ARRAYINDEXPARAM);
                tokenStack.Add(Token.SETARRAYINDEX);
                
                tokenStack.Add(saveToken);
                tokenStack.AddUInt32(toRTID.RawValue);
                }
            }

        /// <summary>
        /// Emits a load of the string source and a save into the destination start, followed by a
        /// signed 16-bit item count.
        /// </summary>
        public void TokenizeStringToBytesMove(CLantalorStack tokenStack, Token loadToken, Token convToken, Token saveToken)
            {
            tokenStack.Add(loadToken);
            FromStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
            tokenStack.Add(saveToken);
            ToStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
            //
            UInt32 startIndex = ToStartOperand.IsArrayEx ? ToStartOperand.GetIndexConstant(0) : ToStartOperand.GetRTID().Index;
            // Array destinations use the constant indexes of the two ends, and other destinations
            // use their RTID indexes.
            UInt32 endIndex   = ToStartOperand.IsArrayEx ? ToEndOperand.GetIndexConstant(0) : ToEndOperand.GetRTID().Index;
            //
            var count = (Int32)(endIndex - startIndex);
            // The signed count includes both ends: 3 to 9 gives 7 and 9 to 3 gives -7, while equal
            // ends give -1.
            if (count > 0)
                count = count + 1;
            else
                count = count - 1;
            //
            tokenStack.AddInt16((Int16)count);
            }

        /// <summary>
        /// Loads one value and stores it into each element of a parameter array range, duplicating
        /// it before every store after the first.
        /// </summary>
        public void TokenizeOneToArrayParam(CLantalorStack tokenStack,
                                            Token loadToken,
                                            Token saveToken)
            {
            tokenStack.Add(loadToken);
            FromStartOperand.TokenizeItemRef(tokenStack, LoadHint.None);
            //
            CRTID toRTID = ToStartOperand.GetRTID();
            //
            Int32 toStartRangeIndex  = (Int32)(ToStartOperand.GetIndexConstant(0));
            Int32 toEndRangeIndex    = (Int32)(ToEndOperand.GetIndexConstant(0));
            // Stores start at the end index and walk toward the start: start 2 and end 5 give four
            // stores, at 5, 4, 3 and 2.
            Int32 incDecAmount       = (toStartRangeIndex < toEndRangeIndex) ? -1 : 1;
            Int32 destCount          = Math.Abs(toEndRangeIndex - toStartRangeIndex) + 1;
            //
            if (ToStartOperand.BaseType == DataItemType.ArrayParamRef &&
                ToStartOperand.RootType == DataItemType.Byte)
                {
                // A Byte parameter array destination receives a single store, at the end index.
                destCount = 1;
                }
            //
            for (Int32 i = 0; i < Math.Abs(destCount); i++)
                {
                // The duplicate keeps the loaded value available for the next store.
                if (i != 0)
                    tokenStack.Add(Token.DUPLICATE);
                tokenStack.Add(Token.PUSH);
                tokenStack.Add(Token.INT32);
                tokenStack.AddInt32(toEndRangeIndex);
                tokenStack.Add(Token.ARRAYINDEXPARAM);
                tokenStack.Add(Token.SETARRAYINDEX);
                //
                tokenStack.Add(saveToken);
                tokenStack.AddUInt32(toRTID.RawValue);
                toEndRangeIndex += incDecAmount;
                }
            }
        
        // Misc. ===============================================================
        public Boolean IsShiftOrRotate()
            {
            // True for the two in-place array operations, which have no destination operand.
            return (MoveType == MoveType.Shift || 
                    MoveType == MoveType.Rotate);
            }
        //
        public Boolean IsSingleSource()
            {
            // These single and multiple tests use absolute counts, so direction does not matter. A
            // count of 0 is neither single nor multiple.
            return (GetNumberOfSourceItems() == 1);
            }
        //
        public Boolean IsSingleDestination()
            {
            return (GetNumberOfDestinationItems() == 1);
            }
        //
        public Boolean IsMultipleSource()
            {
            return (GetNumberOfSourceItems() > 1);
            }
        //
        public Boolean IsMultipleDestination()
            {
            return (GetNumberOfDestinationItems() > 1);
            }
        //
        private Byte GetBlockDataSize()
            {
            // Element size written after BLOCKMOVE, chosen by destination root type. Types not
            // listed use 4.
            switch (ToStartOperand.RootType)
                {
                case DataItemType.Byte:
                    return 1;
                case DataItemType.Input:
                    return 8;
                case DataItemType.Number:
                    return 2;
                case DataItemType.Output:
                    return 2;
                default:
                    break;
                }

            return 4;
            }
        //
        private Boolean IsCandidateForBlockMove()
            {
            // Locals are never block-moved, and parameters only when they are ArrayParamRef.
            if (FromStartOperand.IsLocal == true ||
                ToStartOperand.IsLocal   == true)
                {
                return false;
                }
            //
            if (FromStartOperand.IsParam && FromStartOperand.BaseType != DataItemType.ArrayParamRef)
                {
                return false;
                }
            //
            if (ToStartOperand.IsParam && ToStartOperand.BaseType != DataItemType.ArrayParamRef)
                {
                return false; 
                }
            //
            CItemRef fromStart = FromStartOperand;
            // Beyond that, bit or string sources, ArrayRef destinations and unequal signed ranges
            // rule out a block move, so a reversed range of the same length is fragmented.
            CDataItemRef toStart = ToStartOperand;
            //
            if (fromStart.IsBit == true || fromStart.IsString == true)
                return false; 
            //
            if (toStart.BaseType == DataItemType.ArrayRef)
                return false;
            //
            if (GetRangeOfDestinationItems() != GetRangeOfSourceItems())
                return false;
            //
            if (FromStartOperand.IsTimer || ToStartOperand.IsTimer)
                {
                // With a timer on either side, a Float moved to or from a non-array timer preset
                // qualifies, as does preset to preset. Timer arrays and all other timer
                // combinations are fragmented.
                if (fromStart.RootType == DataItemType.Float &&
                    toStart.FieldType == FieldType.TimerPreset    &&
                    toStart.IsArrayEx == false)
                    return true;
                //
                else if (toStart.RootType == DataItemType.Float &&
                        fromStart.FieldType == FieldType.TimerPreset &&
                        !fromStart.IsArrayEx)
                    return true;
                //
                else if (FromStartOperand.IsTimer == true && FromStartOperand.IsArrayEx == true)
                    return false; 
                //
                else if (ToStartOperand.IsTimer == true && ToStartOperand.IsArrayEx == true)
                    return false; 
                //
                else if (FromStartOperand.FieldType == FieldType.TimerPreset && 
                    ToStartOperand.FieldType == FieldType.TimerPreset)
                    return true; 
                //
                else
                    return false; 
                }
            else //
                {
                // Without timers, both sides must share a root type.
                return (fromStart.RootType == toStart.RootType);
                }
            }
        //
        private void AddPostLoadInfo(CLantalorStack tokenStack, Token loadToken)
            {
            // A TIMERLOADEX load is followed by the signed source range as a 16-bit value.
            if (loadToken == Token.TIMERLOADEX)
                tokenStack.AddInt16(GetRangeOfSourceItems());
            }
        //
        private void AddPostStoreInfo(CLantalorStack tokenStack, Token saveToken)
            {
            // A TIMERUPDATE save is followed by the destination range.
            if (saveToken == Token.TIMERUPDATE)
                tokenStack.AddUInt16(GetRangeOfDestinationItems());
            }
        //
        public Int32 GetNumberOfDestinationItems()
            {
            // Absolute value of the signed range, truncated to 16 bits; a range of -5 gives 5.
            var iRval = (UInt16)Math.Abs(GetRangeOfDestinationItems());
            return iRval;
            }
        //
        public UInt16 GetNumberOfSourceItems()
            {
            // Same as the destination count, but returned as UInt16 rather than Int32.
            var iRval = (UInt16)Math.Abs(GetRangeOfSourceItems());
            return iRval;
            }
        //
        public Int32 GetRangeOfDestinationItems()
            {
            // For Blocks like MoveOnetoOne, the end items are not specified.
            if (ToEndOperand == null)
                return 1;

            // The sign of the computed range gives the walking direction and its magnitude gives
            // the item count.
            CDataItemRef lToStart    = ToStartOperand;
            CDataItemRef lToEnd      = ToEndOperand;
            //
            lToStart.ComputeRangeOfItems(lToEnd, out Int32 value);
            //
            return value;
            }
        //
        public Int32 GetRangeOfSourceItems()
            {
            // No end operand means a single source item.
            if (FromEndOperand == null)
                return 1;

            CDataItemRef lFromStart = FromStartOperand as CDataItemRef;
            App.DebugAssert(lFromStart != null);
            //
            CDataItemRef lFromEnd = FromEndOperand;
            //
            if (lFromStart.DataItem.OID != lFromEnd.DataItem.OID)
                {
                // Two different items where either carries an index give 0, and so does a failed
                // range computation, which makes the source count 0.
                if (lFromStart.GetNumberIndexes() != 0 || 
                    lFromEnd.GetNumberIndexes() != 0)
                    {
                    return 0; // Index-by-Index moves are UD items with indexes !
                    }
                }
            //
            if (lFromStart.ComputeRangeOfItems(lFromEnd, out Int32 value) == false)
                return 0;
            //
            return value;
            }
        //
        public Boolean CheckRangeOfDestinationItems(ValidateMode mode, out Int32 count)
            {
            // The count starts at 1. Without an end operand the method returns false without
            // adding a message, so callers treat a missing range as a failure.
            count = 1;

            // For Blocks like MoveOnetoOne, the end items are not specified.
            if (ToEndOperand == null)
                return false;

            CDataItemRef toStart    = ToStartOperand;
            CDataItemRef toEnd      = ToEndOperand;
            //
            if (toStart.ComputeRangeOfItems(toEnd, out count) == false)
                {
                // A range that cannot be computed is reported as missing data items for this block
                // number.
                var errMsg = string.Format(Resources.FlowWorks_Resources.IDS_MISSING_BLOCK_DATAITEMS, Block.Number);
                AddValidationError(mode, errMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        public Boolean CheckRangeOfSourceItems(ValidateMode mode, out Int32 count)
            {
            // Source counterpart of the check above. Its early exit tests the destination end
            // operand, and a failed computation adds the same missing-items message.
            count = 1;

            // For Blocks like MoveOnetoOne, the end items are not specified.
            if (ToEndOperand == null)
                return false;

            CDataItemRef fromStart = FromStartOperand as CDataItemRef;
            CDataItemRef fromEnd   = FromEndOperand;
            //
            if (fromStart.ComputeRangeOfItems(fromEnd, out count) == false)
                {
                var errMsg = string.Format(Resources.FlowWorks_Resources.IDS_MISSING_BLOCK_DATAITEMS, Block.Number);
                AddValidationError(mode, errMsg, Severity.Error);
                return false;
                }
            //
            return true;
            }
        //
        public List<DataItemType> GetToTypesGivenFromType(MoveType moveType, DataItemType fromType)
            {
            // Lists the destination types that the rule table allows for a source type under a
            // given move type.
            return MoveRules.GetAllowedToTypes(moveType, fromType);
            }
        
        /// <summary>
        /// None is the first member, so it is the value Enum.TryParse leaves in Direction when the
        /// parsed name is not recognized.
        /// </summary>
        public enum Directions
            {
            None,
            Left,
            Right
            };
        }
    }
