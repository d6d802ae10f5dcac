/*
 * Holds a flowchart PID block's settings as typed fields, reads them from the block's PID2
 * expression text, and writes them back as that text, a runtime loop definition and a token.
 * ParseIntoExpression splits the expression, reads each field from a fixed token position, and
 * asks the flowchart for a loop ID when the stored one is the 0xFFFF sentinel. GetExpressionString
 * writes the same fields back in the same order. The validation, cross-reference, search, refresh
 * and data-item walks do nothing while no loop ID is set. Tokenize emits the PID opcode and loop
 * ID, then stores the full loop definition in the static CPIDFile.
 */
namespace LANTALOR.Net.FlowWorks
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using LANTALOR.Net.DataWorks;
    using LANTALOR.Net.Utilities;
    using LANTALOR.Net.Utilities.Resources;

    /// <summary>
    /// All state lives in public fields that callers may change directly. LoopID is the switch that
    /// decides whether the block counts as configured. The 25 data references, 13 constants, three
    /// flags and six mode values must appear in the same order in ParseIntoExpression and
    /// GetExpressionString, or a save followed by a reload moves values into the wrong fields.
    /// </summary>
    public sealed class CPIDExpression : CExpressionBase
    {
        #region Initialize, Copy ctor, Dtor

        // ----------------------------------------------------
        // ----------------------------------------------------
        // -----------------------------------------------------
        public CPIDExpression(CBlockBase block) : base(block)
        {
            // Starts from the defaults in Initialize and parses nothing, so LoopID stays at the
            // 0xFFFF sentinel and IsDefinedExpression returns false until ParseIntoExpression runs
            // on a non-blank expression.
            this.Initialize();
        }

        /// <summary>
        /// The copy is built from the source block's stored ExpressionString, not from the source
        /// object's fields, so changes not yet written back to that block are not copied. Parsing
        /// may assign a new loop ID and rewrite that block's expression.
        /// </summary>
        public CPIDExpression(CExpressionBase expression) : base(expression)
        {
            this.Initialize();

            var csExpression = expression.Block.ExpressionString;
            this.ParseIntoExpression(csExpression);
        } // CPIDExpression Copy ?ctor?

        // ---------------------------------------------------------------
        // ---------------------------------------------------------------
        // ---------------------------------------------------------------
        private void Initialize()
        {
            // Validation errors are NOT initialized here

            this.LoopName = "";
            // 0xFFFF is the largest ushort and marks "no loop assigned". IsDefinedExpression,
            // ParseIntoExpression and the Debug.Assert in UpdatePIDFile all compare against this
            // value.
            this.LoopID = 0xFFFF; // Invalid LoopID

            // Data references are cleared on their existing objects, while the constants below are
            // replaced with new objects that hold default text.
            this.ProcessVariable.Clear();
            this.OutputVariable.Clear();
            this.LocalSetPoint.Clear();
            this.RemoteSetPoint.Clear();
            this.ErrorBias.Clear();
            this.ProportionalGain.Clear();
            this.ErrorDeadband.Clear();
            this.Integral.Clear();
            this.Derivative.Clear();
            this.WildFlow.Clear();
            this.ExternalReset.Clear();
            this.OutputTrackValue.Clear();
            this.LowerLimit.Clear();
            this.UpperLimit.Clear();
            this.SetPointRamp.Clear();
            this.AutoManCascade.Clear();
            this.LowerRangeFlag.Clear();
            this.UpperRangeFlag.Clear();
            this.RemoteFlag.Clear();
            this.ErrorFlag.Clear();
            this.AutoManFlag.Clear();
            this.InhibitOutputIncreaseFlag.Clear();
            this.InhibitOutputDecreaseFlag.Clear();
            this.OutputTrackFlag.Clear();
            this.ImposeLowerLimitFlag.Clear();
            this.ImposeUpperLimitFlag.Clear();

            // These default texts are what GetExpressionString writes for a block that has never
            // been configured; for example, the proportional gain initial value is emitted as 1.0
            // and the integral time as 999.0.
            this.ProportionalGainInitValue = new CConstItemRef("1.0", COID.FieldEncode.None);
            this.ErrorDeadbandInitValue = new CConstItemRef("0.0", COID.FieldEncode.None);
            this.ErrorDeadbandGainRatio = new CConstItemRef("0.1", COID.FieldEncode.None);
            this.IntegralTimeInitValue = new CConstItemRef("999.0", COID.FieldEncode.None);
            this.DerivativeTimeInitValue = new CConstItemRef("0.0", COID.FieldEncode.None);
            this.SmoothingFactor = new CConstItemRef("0.1", COID.FieldEncode.None);
            this.SetPointRampInitValue = new CConstItemRef("99999.0", COID.FieldEncode.None);
            this.OutputSpanUpper = new CConstItemRef("100.0", COID.FieldEncode.None);
            this.OutputSpanLower = new CConstItemRef("0.0", COID.FieldEncode.None);
            this.OutputLimitUpper = new CConstItemRef("100.0", COID.FieldEncode.None);
            this.OutputLimitLower = new CConstItemRef("0.0", COID.FieldEncode.None);

            // Both spans start at 0.0, so Validate's equal-span check reports "SetPoint Span not
            // configured." until one of them is changed.
            this.SetPointSpanUpper = new CConstItemRef("0.0", COID.FieldEncode.None);
            this.SetPointSpanLower = new CConstItemRef("0.0", COID.FieldEncode.None);

            // As integers these defaults are written as Action 1 (Reverse), Algorithm 1
            // (Position), SetPointInManual 1 (HoldCurrent), ProportionalMode 0 (BasedOnError) and
            // DerivativeMode 1 (BasedOnPV).
            this.Action = Actions.Reverse;
            this.Algorithm = Algorithms.Position;
            this.SetPointInManual = SPInManuals.HoldCurrent;
            this.ProportionalMode = ProportionalModes.BasedOnError;
            this.DerivativeMode = DerivativeModes.BasedOnPV;

            this._usingAdvanced = false;

            this.TrackIfTrue = false;
        }

        #endregion

        #region Interface Methods

        // ------------------------------------------------
        // ------------------------------------------------
        // ------------------------------------------------
        public override void Empty()
        {
            // Because Initialize also resets LoopID to 0xFFFF, emptying a block makes it
            // undefined, and every walk guarded by IsDefinedExpression becomes a no-op.
            this.Initialize();
        }

        // ----------------------------------------------------
        // ----------------------------------------------------
        // ----------------------------------------------------
        public override bool IsEmpty()
        {
            // Only the three required inputs are checked. A block with just a process variable set
            // is not empty, while a block with only optional items or constants set is empty.
            return this.ProcessVariable.IsEmpty && this.OutputVariable.IsEmpty && this.LocalSetPoint.IsEmpty;
        }

        // ---------------------------------------------------------
        // ---------------------------------------------------------
        // ---------------------------------------------------------
        public override bool ParseIntoExpression(string csExpression)
        {
            // Never changes, so the method returns true on every path that does not throw.
            bool result = true;

            var csTempExpression = csExpression;
            csTempExpression = csTempExpression.Trim();

            // A blank or whitespace-only expression returns before Empty is called, so whatever
            // state the object already held is kept.
            if (string.IsNullOrEmpty(csTempExpression))
                return true; // just means that the expression is blank

            // Resets LoopID to the sentinel before the stored ID is read. A missing or sentinel ID
            // in the text then leads to a fresh assignment below.
            this.Empty();

            // The untrimmed string is split; the trim above only decides the blank case.
            var evalList = App.SplitExpressionString(csExpression);

            App.CoalesceUnaryOperatorWithConstant(evalList); // Remove explicit + unary sign from constants

            // Only the PID2 form reads a set point ramp at index 100. The name token is wrapped as
            // |~name~| by GetExpressionString, and Substring(2, Length - 4) strips both markers,
            // so |~TANK~| (eight characters) yields TANK. A list shorter than five tokens throws
            // from the indexer before any count check.
            var tempPID2 = evalList[0] == "PID2";

            // LoopName
            this.LoopName = evalList[2].Substring(2, evalList[2].Length - 4);

            // LoopID
            if (!ushort.TryParse(evalList[4], out this.LoopID))
                throw new LantalorParseException("Unable to parse LoopID.");

            // A stored ID of 0xFFFF means this block has no loop yet. The flowchart hands out the
            // next ID and records it, and the block's expression is rewritten once the items are
            // read so the new ID persists.
            var loopIDAssigned = false;
            // A text ID of 65535 parses and also lands here, because it equals the sentinel.
            if (this.LoopID == 0xFFFF)
            {
                // The new ID is taken from the flowchart and then recorded back on it in that
                // order, which advances the flowchart's loop numbering.
                this.LoopID = this.Block.Flowchart.GetNextPIDLoopID();
                this.Block.Flowchart.SetPIDLoopID(this.LoopID);
                loopIDAssigned = true;
                // A short token list returns just below, before the full rewrite at the end, so
                // the new ID must be written into the block here. GetExpressionString then emits
                // the empty references and default constants that Initialize set.
                if (evalList.Count != 102)
                    this.Block.UpdateExperssionString(this.GetExpressionString()); // Update the block expression now
            }

            // The tokens step by two, with separators in the odd slots. The name token, the
            // opening token, 50 arguments at even indices 2 to 100, 49 separators and a closing
            // token at 101 give exactly 102. Any other count leaves the defaults from Empty in
            // place.
            if (evalList.Count != 102)
                return true; // just means no PID block is configured

            // Each argument's token index is twice its PIDVarID value; for example, AutoManCascade
            // is 17 and is read from index 34. Every data reference is decoded with this
            // expression's FieldEncoding and tied to the owning block's OID.
            this.ProcessVariable = new CDataItemRef(evalList[6], this.FieldEncoding, this.Block.OID);
            this.OutputVariable = new CDataItemRef(evalList[8], this.FieldEncoding, this.Block.OID);
            this.LocalSetPoint = new CDataItemRef(evalList[10], this.FieldEncoding, this.Block.OID);
            this.RemoteSetPoint = new CDataItemRef(evalList[12], this.FieldEncoding, this.Block.OID);
            this.ErrorBias = new CDataItemRef(evalList[14], this.FieldEncoding, this.Block.OID);
            this.ProportionalGain = new CDataItemRef(evalList[16], this.FieldEncoding, this.Block.OID);
            this.ErrorDeadband = new CDataItemRef(evalList[18], this.FieldEncoding, this.Block.OID);
            this.Integral = new CDataItemRef(evalList[20], this.FieldEncoding, this.Block.OID);
            this.Derivative = new CDataItemRef(evalList[22], this.FieldEncoding, this.Block.OID);
            this.WildFlow = new CDataItemRef(evalList[24], this.FieldEncoding, this.Block.OID);
            this.ExternalReset = new CDataItemRef(evalList[26], this.FieldEncoding, this.Block.OID);
            this.OutputTrackValue = new CDataItemRef(evalList[28], this.FieldEncoding, this.Block.OID);
            this.LowerLimit = new CDataItemRef(evalList[30], this.FieldEncoding, this.Block.OID);
            this.UpperLimit = new CDataItemRef(evalList[32], this.FieldEncoding, this.Block.OID);
            this.AutoManCascade = new CDataItemRef(evalList[34], this.FieldEncoding, this.Block.OID);
            this.LowerRangeFlag = new CDataItemRef(evalList[36], this.FieldEncoding, this.Block.OID);
            this.UpperRangeFlag = new CDataItemRef(evalList[38], this.FieldEncoding, this.Block.OID);
            this.RemoteFlag = new CDataItemRef(evalList[40], this.FieldEncoding, this.Block.OID);
            this.ErrorFlag = new CDataItemRef(evalList[42], this.FieldEncoding, this.Block.OID);
            this.AutoManFlag = new CDataItemRef(evalList[44], this.FieldEncoding, this.Block.OID);
            this.InhibitOutputIncreaseFlag = new CDataItemRef(evalList[46], this.FieldEncoding, this.Block.OID);
            this.InhibitOutputDecreaseFlag = new CDataItemRef(evalList[48], this.FieldEncoding, this.Block.OID);
            this.OutputTrackFlag = new CDataItemRef(evalList[50], this.FieldEncoding, this.Block.OID);
            this.ImposeLowerLimitFlag = new CDataItemRef(evalList[52], this.FieldEncoding, this.Block.OID);
            this.ImposeUpperLimitFlag = new CDataItemRef(evalList[54], this.FieldEncoding, this.Block.OID);

            // Constants are read as float constants with no field encoding, matching the
            // COID.FieldEncode.None that GetExpressionString uses when writing them.
            this.ProportionalGainInitValue = new CConstItemRef(DataItemType.FloatConst, evalList[56], COID.FieldEncode.None);
            this.ErrorDeadbandInitValue = new CConstItemRef(DataItemType.FloatConst, evalList[58], COID.FieldEncode.None);
            this.ErrorDeadbandGainRatio = new CConstItemRef(DataItemType.FloatConst, evalList[60], COID.FieldEncode.None);
            this.IntegralTimeInitValue = new CConstItemRef(DataItemType.FloatConst, evalList[62], COID.FieldEncode.None);
            this.DerivativeTimeInitValue = new CConstItemRef(DataItemType.FloatConst, evalList[64], COID.FieldEncode.None);
            this.SmoothingFactor = new CConstItemRef(DataItemType.FloatConst, evalList[66], COID.FieldEncode.None);
            this.SetPointRampInitValue = new CConstItemRef(DataItemType.FloatConst, evalList[68], COID.FieldEncode.None);
            this.OutputSpanUpper = new CConstItemRef(DataItemType.FloatConst, evalList[70], COID.FieldEncode.None);
            this.OutputSpanLower = new CConstItemRef(DataItemType.FloatConst, evalList[72], COID.FieldEncode.None);
            this.OutputLimitUpper = new CConstItemRef(DataItemType.FloatConst, evalList[74], COID.FieldEncode.None);
            this.OutputLimitLower = new CConstItemRef(DataItemType.FloatConst, evalList[76], COID.FieldEncode.None);
            this.SetPointSpanUpper = new CConstItemRef(DataItemType.FloatConst, evalList[78], COID.FieldEncode.None);
            this.SetPointSpanLower = new CConstItemRef(DataItemType.FloatConst, evalList[80], COID.FieldEncode.None);

            // Only the exact token "1" sets a flag; "0", "true" or " 1" all read as false.
            // GetExpressionString writes 1 or 0, so saved text round-trips.
            this.InhibitOutputIncreases = evalList[82] == "1";
            this.InhibitInputIncreases = evalList[84] == "1";

            this.TrackIfTrue = evalList[86] == "1";

            // Convert.ToInt32 throws FormatException for non-numeric text. The enum casts do not
            // range-check, so a token of 7 stores an undefined mode value, which the switches in
            // CopyPIDInfo then skip.
            this.Action = (Actions) Convert.ToInt32(evalList[88]);
            this.Algorithm = (Algorithms) Convert.ToInt32(evalList[90]);
            this.SetPointInManual = (SPInManuals) Convert.ToInt32(evalList[92]);
            this.ProportionalMode = (ProportionalModes) Convert.ToInt32(evalList[94]);
            this.DerivativeMode = (DerivativeModes) Convert.ToInt32(evalList[96]);
            this._usingAdvanced = evalList[98] == "1";

            // For any other function name, SetPointRamp keeps the empty reference set by Empty,
            // and GetExpressionString later writes that empty reference as the last argument under
            // the PID2 name.
            if (tempPID2)
                this.SetPointRamp = new CDataItemRef(evalList[100], this.FieldEncoding, this.Block.OID);


            // The expression is rebuilt from the parsed state. It is stored in the block only when
            // a new loop ID was assigned above.
            var verify = this.GetExpressionString();
            if (loopIDAssigned)
                this.Block.UpdateExperssionString(verify); // Update the block expression now

            return result;
        }

        // ---------------------------------------------------
        // ---------------------------------------------------
        // ---------------------------------------------------
        public override bool Validate(ValidateMode mode)
        {
            // if this is not a defined expression then don't bother going any further.
            if (this.IsDefinedExpression())
            {
                // An undefined block passes with true and no warning. Once the block is defined,
                // checks run in a fixed order and the first failure adds a single warning and
                // returns false, so later problems appear only after earlier ones are resolved.
                if (this.IsEmpty())
                {
                    this.AddValidationError(mode, "PID block is not configured.", Severity.Warning);
                    return false;
                }

                // Is there a PID Loop Name
                if (this.LoopName == "")
                {
                    // SetPIDLoopName accepts any string, including an empty one, so this check is
                    // the only place an empty name is caught.
                    this.AddValidationError(mode, "PID Loop Name cannot be empty.", Severity.Warning);
                    return false;
                }

                // PID Process Variable
                if (this.IsValidVar(mode, (int) PIDVarID.ProcessVariable, true, this.ProcessVariable) == false)
                {
                    // IsValidVar has already added the warning with the item's label from
                    // _varID2StringMap, so this branch only returns.
                    return false;
                }

                // Output Variable
                if (this.IsValidVar(mode, (int) PIDVarID.OutputVariable, true, this.OutputVariable) == false)
                {
                    return false;
                }

                // SetPoint
                if (this.IsValidVar(mode, (int) PIDVarID.LocalSetPoint, true, this.LocalSetPoint) == false)
                {
                    return false;
                }

                // SetPoint Span
                if (this.SetPointSpanLower.GetDoubleConstantValue() == this.SetPointSpanUpper.GetDoubleConstantValue())
                {
                    // Exact double equality is used, so the defaults 0.0 and 0.0 fail, while lower
                    // 0.0 and upper 100.0 pass. A reversed span such as 100.0 and 0.0 is not
                    // rejected here.
                    this.AddValidationError(mode, "SetPoint Span not configured.", Severity.Warning);
                    return false;
                }

                // Auto/Manual/Cascade
                if (this.IsValidVar(mode, (int) PIDVarID.AutoManCascade, false, this.AutoManCascade) == false)
                {
                    // With required set to false, IsValidVar returns true whatever the reference
                    // holds, so this call and the other non-required calls below add no warning.
                    return false;
                }

                // Proportional Gain
                if (this.IsValidVar(mode, (int) PIDVarID.ProportionalGain, true, this.ProportionalGain) == false)
                {
                    return false;
                }

                // Integral Time
                if (this.IsValidVar(mode, (int) PIDVarID.Integral, true, this.Integral) == false)
                {
                    return false;
                }

                // Derivative Time
                if (this.IsValidVar(mode, (int) PIDVarID.Derivative, true, this.Derivative) == false)
                {
                    return false;
                }

                // Remote SetPoint
                if (this.IsValidVar(mode, (int) PIDVarID.RemoteSetPoint, false, this.RemoteSetPoint) == false)
                {
                    return false;
                }

                // Error Bias
                if (this.IsValidVar(mode, (int) PIDVarID.ErrorBias, false, this.ErrorBias) == false)
                {
                    return false;
                }

                // Error Deadband
                if (this.ProportionalMode == ProportionalModes.ErrorDeadBand 
                    && this.IsValidVar(mode, (int) PIDVarID.ErrorDeadband, false, this.ErrorDeadband) == false)
                {
                    // The deadband item is looked at only when the proportional mode uses the
                    // error deadband; in every other mode, the && short-circuits and IsValidVar is
                    // not called.
                    return false;
                }

                // WildFlow
                if (this.IsValidVar(mode, (int) PIDVarID.WildFlow, false, this.WildFlow) == false)
                {
                    return false;
                }

                // External Reset
                if (this.IsValidVar(mode, (int) PIDVarID.ExternalReset, false, this.ExternalReset) == false)
                {
                    return false;
                }

                // Check for valid output track flag / value
                if (this.OutputTrackFlag.IsEmpty != this.OutputTrackValue.IsEmpty)
                {
                    // A flag and its value must be both set or both empty. For example, a set
                    // OutputTrackFlag with an empty OutputTrackValue compares false != true, so
                    // the second message is chosen.
                    var error = this.OutputTrackFlag.IsEmpty
                                    ? "OutputTrackFlag is not configured but OutputTrackValue is."
                                    : "OutputTrackFlag is configured but OutputTrackValue is not.";
                    this.AddValidationError(mode, error, Severity.Warning);
                    return false;
                }

                // Check for valid lower limit flag / value
                if (this.ImposeLowerLimitFlag.IsEmpty != this.LowerLimit.IsEmpty)
                {
                    // Same both-or-neither rule for the lower limit pair. The message names
                    // whichever side is missing: an empty flag with a set limit selects the first
                    // text.
                    var error = this.ImposeLowerLimitFlag.IsEmpty
                                    ? "ImposeLowerLimitFlag is not configured but LowerLimit is."
                                    : "ImposeLowerLimitFlag is configured but LowerLimit is not.";
                    this.AddValidationError(mode, error, Severity.Warning);
                    return false;
                }

                // Check for valid upper limit flag / value
                if (this.ImposeUpperLimitFlag.IsEmpty != this.UpperLimit.IsEmpty)
                {
                    // Same rule for the upper limit pair. CopyPIDInfo copies these two references
                    // into the loop definition as a pair.
                    var error = this.ImposeUpperLimitFlag.IsEmpty
                                    ? "ImposeUpperLimitFlag is not configured but UpperLimit is."
                                    : "ImposeUpperLimitFlag is configured but UpperLimit is not.";
                    this.AddValidationError(mode, error, Severity.Warning);
                    return false;
                }

                // Output at Lower Range Flag (ID18)
                if (this.IsValidVar(mode, (int) PIDVarID.LowerRangeFlag, false, this.LowerRangeFlag) == false)
                {
                    return false;
                }

                // Output at Upper Range Flag (ID19)
                if (this.IsValidVar(mode, (int) PIDVarID.UpperRangeFlag, false, this.UpperRangeFlag) == false)
                {
                    return false;
                }

                // Remote Status Flag (ID20)
                if (this.IsValidVar(mode, (int) PIDVarID.RemoteFlag, false, this.RemoteFlag) == false)
                {
                    return false;
                }

                // Error Flag (ID21)
                if (this.IsValidVar(mode, (int) PIDVarID.ErrorFlag, false, this.ErrorFlag) == false)
                {
                    return false;
                }

                // Auto/Manual Status Flag (ID22)
                if (this.IsValidVar(mode, (int) PIDVarID.AutoManFlag, false, this.AutoManFlag) == false)
                {
                    return false;
                }

                // Inhibit Output Increase Flag (ID23)
                if (this.IsValidVar(mode, (int) PIDVarID.InhibitOutputIncreaseFlag, false, this.InhibitOutputIncreaseFlag) == false)
                {
                    return false;
                }

                // Inhibit Output Decrease Flag (ID24)
                if (this.IsValidVar(mode, (int) PIDVarID.InhibitOutputDecreaseFlag, false, this.InhibitOutputDecreaseFlag) == false)
                {
                    return false;
                }
            }

            // Reached either when the block is undefined or when every check above passed.
            return true;
        }

        // --------------------------------------------------
        // --------------------------------------------------
        // --------------------------------------------------
        public override string GetExpressionString()
        {
            // Writes 50 arguments in the order ParseIntoExpression reads them, always under the
            // PID2 name. Adding, removing or reordering an argument here means shifting the parse
            // indices, the 102-token count and the PIDVarID numbering as well.
            var csExpression = new StringBuilder();
            // The name is wrapped in |~ and ~| so that ParseIntoExpression can strip two
            // characters from each end. The loop ID is written in decimal, including the 65535
            // sentinel.
            csExpression.Append($"PID2(|~{this.LoopName}~|,{this.LoopID},");
            // Data references are written with this expression's FieldEncoding, the same encoding
            // used to decode them in ParseIntoExpression.
            csExpression.Append(this.ProcessVariable.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.OutputVariable.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.LocalSetPoint.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.RemoteSetPoint.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ErrorBias.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ProportionalGain.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ErrorDeadband.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.Integral.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.Derivative.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.WildFlow.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ExternalReset.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.OutputTrackValue.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.LowerLimit.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.UpperLimit.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.AutoManCascade.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.LowerRangeFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.UpperRangeFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.RemoteFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ErrorFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.AutoManFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.InhibitOutputIncreaseFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.InhibitOutputDecreaseFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.OutputTrackFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ImposeLowerLimitFlag.GetStringForExpression(this.FieldEncoding) + ",");
            csExpression.Append(this.ImposeUpperLimitFlag.GetStringForExpression(this.FieldEncoding) + ",");
            // Constants are written without field encoding, matching how they are read back as
            // float constants.
            csExpression.Append(this.ProportionalGainInitValue.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.ErrorDeadbandInitValue.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.ErrorDeadbandGainRatio.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.IntegralTimeInitValue.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.DerivativeTimeInitValue.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.SmoothingFactor.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.SetPointRampInitValue.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.OutputSpanUpper.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.OutputSpanLower.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.OutputLimitUpper.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.OutputLimitLower.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.SetPointSpanUpper.GetStringForExpression(COID.FieldEncode.None) + ",");
            csExpression.Append(this.SetPointSpanLower.GetStringForExpression(COID.FieldEncode.None) + ",");
            // Flags are written as 1 or 0 because the parser treats only "1" as true.
            csExpression.Append($"{(this.InhibitOutputIncreases ? 1 : 0)},");
            csExpression.Append($"{(this.InhibitInputIncreases ? 1 : 0)},");
            csExpression.Append($"{(this.TrackIfTrue ? 1 : 0)},");
            // Enum values are written as their underlying integers and cast back with
            // Convert.ToInt32 on parse, so reordering any of these enums changes how existing
            // expressions are read.
            csExpression.Append($"{(int) this.Action},");
            csExpression.Append($"{(int) this.Algorithm},");
            csExpression.Append($"{(int) this.SetPointInManual},");
            csExpression.Append($"{(int) this.ProportionalMode},");
            csExpression.Append($"{(int) this.DerivativeMode},");
            csExpression.Append($"{(this._usingAdvanced ? 1 : 0)},");
            // The set point ramp reference is the last argument and is followed by the closing
            // parenthesis, giving the token at index 100 and the closing token at 101.
            csExpression.Append(this.SetPointRamp.GetStringForExpression(this.FieldEncoding) + ")");

            return csExpression.ToString();
        }

        // ------------------------------------------------------------------------
        // ------------------------------------------------------------------------
        // ------------------------------------------------------------------------
        public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
        {
            // The two lists are filled in parallel, one entry per display row: a header row with
            // an empty outside text, then one row each for PV, OV and SP, with each item's logical
            // ID shown outside.
            insideStrings.Clear();
            outsideStrings.Clear();

            insideStrings.Add("PID " + this.LoopName);
            outsideStrings.Add("");

            insideStrings.Add("PV: " + this.ProcessVariable.GetDisplayText());
            outsideStrings.Add(this.ProcessVariable.GetLogicalID());

            insideStrings.Add("OV: " + this.OutputVariable.GetDisplayText());
            outsideStrings.Add(this.OutputVariable.GetLogicalID());

            insideStrings.Add("SP: " + this.LocalSetPoint.GetDisplayText());
            outsideStrings.Add(this.LocalSetPoint.GetLogicalID());

            return true;
        }

        public override void Tokenize(CLantalorStack tokenStack)
        {
            // The opcode is followed by a single byte of loop ID. Casting LoopID to byte keeps
            // only the low eight bits, so loop 300 (0x12C) is emitted as 44 (0x2C).
            tokenStack.SetStartCount();
            tokenStack.Add(Token.DOPID);

            ((List<byte>) tokenStack).Add((byte) this.LoopID);
            // The loop definition is refreshed on every tokenize, so CPIDFile matches the block's
            // state at the moment it was tokenized.
            this.UpdatePIDFile();
        }

        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
        {
            // Covers all 26 data references, including SetPointRamp. The float constants hold no
            // data items and are not offset.
            return OffsetDataItems(pOffsetInfo, new CItemRef[] {
                ProcessVariable, OutputVariable, LocalSetPoint, RemoteSetPoint, ErrorBias, ProportionalGain, ErrorDeadband,
                SetPointRamp, Integral, Derivative, AutoManCascade, LowerRangeFlag, UpperRangeFlag, RemoteFlag, ErrorFlag,
                AutoManFlag, WildFlow, ExternalReset, OutputTrackValue, LowerLimit, UpperLimit, InhibitOutputIncreaseFlag,
                InhibitOutputDecreaseFlag, OutputTrackFlag, ImposeLowerLimitFlag, ImposeUpperLimitFlag });
        }

        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> UnnamedParameter)
        {
            // Both lists are cleared first. The second list is never filled here, so callers get
            // it back empty.
            pDIArray.Clear();
            UnnamedParameter.Clear();

            // An undefined block returns two empty lists.
            if (this.IsDefinedExpression() == false)
                return;

            // Each reference appends its own data items to the shared list, in this order. Empty
            // references presumably add nothing, but the calls are made for all of them.
            this.ProcessVariable.BuildListOfAllDI(pDIArray);
            this.OutputVariable.BuildListOfAllDI(pDIArray);
            this.LocalSetPoint.BuildListOfAllDI(pDIArray);
            this.RemoteSetPoint.BuildListOfAllDI(pDIArray);
            this.ErrorBias.BuildListOfAllDI(pDIArray);
            this.ProportionalGain.BuildListOfAllDI(pDIArray);
            this.ErrorDeadband.BuildListOfAllDI(pDIArray);
            this.SetPointRamp.BuildListOfAllDI(pDIArray);
            this.Integral.BuildListOfAllDI(pDIArray);
            this.Derivative.BuildListOfAllDI(pDIArray);
            this.AutoManCascade.BuildListOfAllDI(pDIArray);
            this.LowerRangeFlag.BuildListOfAllDI(pDIArray);
            this.UpperRangeFlag.BuildListOfAllDI(pDIArray);
            this.RemoteFlag.BuildListOfAllDI(pDIArray);
            this.ErrorFlag.BuildListOfAllDI(pDIArray);
            this.AutoManFlag.BuildListOfAllDI(pDIArray);
            this.WildFlow.BuildListOfAllDI(pDIArray);
            this.ExternalReset.BuildListOfAllDI(pDIArray);
            this.OutputTrackValue.BuildListOfAllDI(pDIArray);
            this.LowerLimit.BuildListOfAllDI(pDIArray);
            this.UpperLimit.BuildListOfAllDI(pDIArray);
            this.InhibitOutputIncreaseFlag.BuildListOfAllDI(pDIArray);
            this.InhibitOutputDecreaseFlag.BuildListOfAllDI(pDIArray);
            this.OutputTrackFlag.BuildListOfAllDI(pDIArray);
            this.ImposeLowerLimitFlag.BuildListOfAllDI(pDIArray);
            this.ImposeUpperLimitFlag.BuildListOfAllDI(pDIArray);
        }

        // --------------------------------------------------
        // --------------------------------------------------
        // --------------------------------------------------
        public override void XRef(CXref xref)
        {
            if (this.IsDefinedExpression() == false)
                return;

            // Every reference is indexed under the same chart OID, block OID, block number and PID
            // block label, so each cross-reference entry points back to this block.
            var blockClassName = FlowWorks_Resources.IDS_PID_BLOCK;
            var blockNumberText = this.Block.GetBlockNumberText();
            var blockTypeString = this.Block.GetBlockTypeString();
            var chartOID = this.Block.Flowchart.OID;

            this.ProcessVariable.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.OutputVariable.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.LocalSetPoint.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.RemoteSetPoint.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ErrorBias.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ProportionalGain.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ErrorDeadband.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.Integral.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.Derivative.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.WildFlow.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ExternalReset.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.OutputTrackValue.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.LowerLimit.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.UpperLimit.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.AutoManCascade.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.LowerRangeFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.UpperRangeFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.RemoteFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ErrorFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.AutoManFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.InhibitOutputIncreaseFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.InhibitOutputDecreaseFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.OutputTrackFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ImposeLowerLimitFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.ImposeUpperLimitFlag.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
            this.SetPointRamp.XRefChart(xref, chartOID, this.Block.OID, this.Block.Number, blockClassName);
        }

        // ------------------------------------------------------------
        // ------------------------------------------------------------
        // ------------------------------------------------------------
        public override bool FindDataItem(COID oid)
        {
            // The first reference that contains the OID ends the search with true. An undefined
            // block never matches.
            if (this.IsDefinedExpression() == false)
                return false;

            if (this.ProcessVariable.FindDataItem(oid))
                return true;
            if (this.OutputVariable.FindDataItem(oid))
                return true;
            if (this.LocalSetPoint.FindDataItem(oid))
                return true;
            if (this.RemoteSetPoint.FindDataItem(oid))
                return true;
            if (this.ErrorBias.FindDataItem(oid))
                return true;
            if (this.ProportionalGain.FindDataItem(oid))
                return true;
            if (this.ErrorDeadband.FindDataItem(oid))
                return true;
            if (this.Integral.FindDataItem(oid))
                return true;
            if (this.Derivative.FindDataItem(oid))
                return true;
            if (this.AutoManCascade.FindDataItem(oid))
                return true;
            if (this.LowerRangeFlag.FindDataItem(oid))
                return true;
            if (this.UpperRangeFlag.FindDataItem(oid))
                return true;
            if (this.RemoteFlag.FindDataItem(oid))
                return true;
            if (this.ErrorFlag.FindDataItem(oid))
                return true;
            if (this.AutoManFlag.FindDataItem(oid))
                return true;
            if (this.WildFlow.FindDataItem(oid))
                return true;
            if (this.ExternalReset.FindDataItem(oid))
                return true;
            if (this.OutputTrackValue.FindDataItem(oid))
                return true;
            if (this.LowerLimit.FindDataItem(oid))
                return true;
            if (this.UpperLimit.FindDataItem(oid))
                return true;
            if (this.InhibitOutputIncreaseFlag.FindDataItem(oid))
                return true;
            if (this.InhibitOutputDecreaseFlag.FindDataItem(oid))
                return true;
            if (this.OutputTrackFlag.FindDataItem(oid))
                return true;
            if (this.ImposeLowerLimitFlag.FindDataItem(oid))
                return true;
            if (this.ImposeUpperLimitFlag.FindDataItem(oid))
                return true;
            if (this.SetPointRamp.FindDataItem(oid))
                return true;

            return false;
        }

        public override bool Refresh()
        {
            // An undefined block reports false and its references are not refreshed. A defined
            // block refreshes all 26 and reports true.
            if (this.IsDefinedExpression() == false)
                return false;

            this.ProcessVariable.Refresh();
            this.OutputVariable.Refresh();
            this.LocalSetPoint.Refresh();
            this.RemoteSetPoint.Refresh();
            this.ErrorBias.Refresh();
            this.ProportionalGain.Refresh();
            this.ErrorDeadband.Refresh();
            this.Integral.Refresh();
            this.Derivative.Refresh();
            this.AutoManCascade.Refresh();
            this.LowerRangeFlag.Refresh();
            this.UpperRangeFlag.Refresh();
            this.RemoteFlag.Refresh();
            this.ErrorFlag.Refresh();
            this.AutoManFlag.Refresh();
            this.WildFlow.Refresh();
            this.ExternalReset.Refresh();
            this.OutputTrackValue.Refresh();
            this.LowerLimit.Refresh();
            this.UpperLimit.Refresh();
            this.InhibitOutputIncreaseFlag.Refresh();
            this.InhibitOutputDecreaseFlag.Refresh();
            this.OutputTrackFlag.Refresh();
            this.ImposeLowerLimitFlag.Refresh();
            this.ImposeUpperLimitFlag.Refresh();
            this.SetPointRamp.Refresh();

            return true;
        }

        /// <summary>
        /// Called from Tokenize. The assertion only runs in debug builds; in release builds, a
        /// sentinel ID would be written into the loop definition unchecked.
        /// </summary>
        private void UpdatePIDFile()
        {
            // Add or update a CPIDFile entry from the current state of the block.
            Debug.Assert(this.LoopID != 0xFFFF);

            // Setup a local LOOP_DEFINITION object
            var loopDef = new CPIDFile.LOOP_DEFINITION();

            // A new definition is built on each call, so fields that CopyPIDInfo does not assign
            // keep the values LOOP_DEFINITION starts with.
            loopDef.SetLoopID(this.LoopID); // Initialize object

            this.CopyPIDInfo(loopDef); // Copy in current data

            // The static store is shared across the program, so whatever tokenizes last decides
            // what is stored for this loop.
            CPIDFile.AddOrReplaceLoopDef(loopDef); // Add or update entry in the static PID file

            return;
        }

        // --------------------------------------------
        // --------------------------------------------
        // --------------------------------------------
        private void CopyPIDInfo(CPIDFile.LOOP_DEFINITION loopDef)
        {
            // References are stored as runtime IDs, and constants are stored as their double
            // values, so the loop definition holds resolved values rather than expression text.
            loopDef.LoopID = this.LoopID;
            loopDef.LoopName = this.LoopName;
            loopDef.PV = this.ProcessVariable.GetRTID();
            // The loop's second process input comes from WildFlow, and its mode input comes from
            // the Auto/Man/Cascade reference.
            loopDef.PV2 = this.WildFlow.GetRTID();
            loopDef.Mode = this.AutoManCascade.GetRTID();
            loopDef.OVInhibitInc = this.InhibitOutputIncreaseFlag.GetRTID();
            loopDef.OVInhibitDec = this.InhibitOutputDecreaseFlag.GetRTID();
            loopDef.OV = this.OutputVariable.GetRTID();
            loopDef.ErrBias = this.ErrorBias.GetRTID();
            loopDef.SP = this.LocalSetPoint.GetRTID();
            loopDef.SP_Remote = this.RemoteSetPoint.GetRTID();
            loopDef.ExtReset = this.ExternalReset.GetRTID();
            loopDef.SPRamp = this.SetPointRamp.GetRTID();

            // If output tracking is used (flag and value) then copy in the DI else clear it out
            if (this.OutputTrackFlag != null && this.OutputTrackValue != null)
            {
                loopDef.Track = this.OutputTrackFlag.GetRTID();
                loopDef.OVTrackVal = this.OutputTrackValue.GetRTID();
            }
            else
            {
                loopDef.Track = new CRTID();
                loopDef.OVTrackVal = new CRTID();
            }

            // If user limit control is used (flag and limit) then copy in the DI else clear it out
            if (this.ImposeLowerLimitFlag != null && this.LowerLimit != null)
            {
                loopDef.OVImposeLL = this.ImposeLowerLimitFlag.GetRTID();
                loopDef.OVLowLimit = this.LowerLimit.GetRTID();
            }
            else
            {
                loopDef.OVImposeLL = new CRTID();
                loopDef.OVHighLimit = new CRTID();
            }

            // If user limit control is used (flag and limit) then copy in the DI else clear it out
            if (this.ImposeUpperLimitFlag != null && this.UpperLimit != null)
            {
                loopDef.OVImposeULim = this.ImposeUpperLimitFlag.GetRTID();
                loopDef.OVHighLimit = this.UpperLimit.GetRTID();
            }
            else
            {
                loopDef.OVImposeULim = new CRTID();
                loopDef.OVLowLimit = new CRTID();
            }

            // Gains, times and status flags are copied as runtime IDs regardless of whether they
            // are empty.
            loopDef.P_Gain = this.ProportionalGain.GetRTID();
            loopDef.ErrorDeadBand = this.ErrorDeadband.GetRTID();
            loopDef.I_Time = this.Integral.GetRTID();
            loopDef.D_Time = this.Derivative.GetRTID();
            loopDef.ErrorFlag = this.ErrorFlag.GetRTID();
            loopDef.AutoManFlag = this.AutoManFlag.GetRTID();
            loopDef.RemoteFlag = this.RemoteFlag.GetRTID();
            loopDef.LowerRangeFlag = this.LowerRangeFlag.GetRTID();
            loopDef.UpperRangeFlag = this.UpperRangeFlag.GetRTID();

            // Initial values are read from the float constants. With the Initialize defaults,
            // these are 1.0, 0.0, 999.0 and 0.0.
            loopDef.PGain_Init = this.ProportionalGainInitValue.GetDoubleConstantValue();
            loopDef.EDB_Init = this.ErrorDeadbandInitValue.GetDoubleConstantValue();
            loopDef.ITime_Init = this.IntegralTimeInitValue.GetDoubleConstantValue();
            loopDef.DTime_Init = this.DerivativeTimeInitValue.GetDoubleConstantValue();

            // These three enums are stored by their underlying value: Direct 0 and Reverse 1,
            // Velocity 0 and Position 1, TrackPV 0 and HoldCurrent 1.
            loopDef.Action = (byte) this.Action;
            loopDef.Algorithm = (byte) this.Algorithm;
            loopDef.SPMode = (byte) this.SetPointInManual;

            // The runtime numbering differs from the enum order: BasedOnPV (enum value 1) becomes
            // 2 and ErrorDeadBand (enum value 2) becomes 1, while BasedOnError stays 0 and
            // ErrorSquared stays 3. An out-of-range value matches no case and leaves ProMode
            // unchanged.
            switch (this.ProportionalMode)
            {
            case ProportionalModes.BasedOnError:
                loopDef.ProMode = 0; // kOnError;
                break;
            case ProportionalModes.BasedOnPV:
                loopDef.ProMode = 2; // kOnPV;
                break;
            case ProportionalModes.ErrorDeadBand:
                loopDef.ProMode = 1; // kOnErrorDB
                break;
            case ProportionalModes.ErrorSquared:
                loopDef.ProMode = 3; // kOnErrSq;
                break;
            }

            // The derivative modes map one-to-one: BasedOnError to 0 and BasedOnPV to 1. Any other
            // value leaves DerMode unchanged.
            switch (this.DerivativeMode)
            {
            case DerivativeModes.BasedOnError:
                loopDef.DerMode = 0; // kOnError;
                break;
            case DerivativeModes.BasedOnPV:
                loopDef.DerMode = 1; // kOnPV;
                break;
            }

            // Spans, limits, the ramp value, the deadband gain ratio and the smoothing factor all
            // come from the float constants, so with defaults the output span is 0.0 to 100.0.
            loopDef.EDBGain = this.ErrorDeadbandGainRatio.GetDoubleConstantValue();
            loopDef.SmoothingFactor = this.SmoothingFactor.GetDoubleConstantValue();
            loopDef.SPRampVal = this.SetPointRampInitValue.GetDoubleConstantValue();
            loopDef.OVLowerSpan = this.OutputSpanLower.GetDoubleConstantValue();
            loopDef.OVUpperSpan = this.OutputSpanUpper.GetDoubleConstantValue();
            loopDef.OVLowerLimit = this.OutputLimitLower.GetDoubleConstantValue();
            loopDef.OVUpperLimit = this.OutputLimitUpper.GetDoubleConstantValue();
            loopDef.SPLowerSpan = this.SetPointSpanLower.GetDoubleConstantValue();
            loopDef.SPUpperSpan = this.SetPointSpanUpper.GetDoubleConstantValue();
            // Stored as 1 or 0, the same encoding used in the expression text.
            loopDef.TrackWhenTRKTrue = (byte) (this.TrackIfTrue ? 1 : 0);

            return;
        }

        /// <summary>
        /// True for any loop ID other than 65535. After a successful parse of non-blank text, the
        /// ID is either the stored value or a newly assigned one.
        /// </summary>
        public bool IsDefinedExpression()
        {
            return this.LoopID != 0xFFFF;
        }

        /// <summary>
        /// Always returns true. The name comes back through the ref parameter without the |~ ~|
        /// markers.
        /// </summary>
        public bool GetPIDLoopName(ref string csPIDName)
        {
            csPIDName = this.GetPIDLoopName();
            return true;
        }

        public string GetPIDLoopName()
        {
            return this.LoopName;
        }

        /// <summary>
        /// Always succeeds and does no checking. The new name reaches the block's text only when
        /// GetExpressionString is next written back.
        /// </summary>
        public bool SetPIDLoopName(string csPIDName)
        {
            this.LoopName = csPIDName;

            return true;
        }

        /// <summary>
        /// Widened to int, so an undefined block returns 65535.
        /// </summary>
        public int GetPIDLoopIndex()
        {
            return this.LoopID;
        }

        /// <summary>
        /// Fails only when the item is required and its reference is empty. The warning text takes
        /// the label from _varID2StringMap, and the indexer throws for an ID without an entry, so
        /// any new required check needs a label there.
        /// </summary>
        private bool IsValidVar(ValidateMode mode, int varID, bool required, CDataItemRef diRef)
        {
            if (required && diRef.IsEmpty)
            {
                var error = string.Format(FlowWorks_Resources.ERROR_PID_RequiredItemMissing, this._varID2StringMap[(PIDVarID) varID]);
                this.AddValidationError(mode, error, Severity.Warning);
                return false;
            }

            return true;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Numbered 1 to 50 in the same order as the expression arguments, so each member's value
        /// times two is its token index: LoopName 1 is read from index 2, and SetPointRamp 50 from
        /// index 100.
        /// </summary>
        private enum PIDVarID
        {
            LoopName = 1,
            LoopID,
            ProcessVariable,
            OutputVariable,
            LocalSetPoint,
            RemoteSetPoint,
            ErrorBias,
            ProportionalGain,
            ErrorDeadband,
            Integral,
            Derivative,
            WildFlow,
            ExternalReset,
            OutputTrackValue,
            LowerLimit,
            UpperLimit,
            AutoManCascade,
            LowerRangeFlag,
            UpperRangeFlag,
            RemoteFlag,
            ErrorFlag,
            AutoManFlag,
            InhibitOutputIncreaseFlag,
            InhibitOutputDecreaseFlag,
            OutputTrackFlag,
            ImposeLowerLimitFlag,
            ImposeUpperLimitFlag,
            ProportionalGainInitValue,
            ErrorDeadbandInitValue,
            ErrorDeadbandGainRatio,
            IntegralTimeInitialValue,
            DerivativeTimeInitialValue,
            SmoothingFactor,
            SetPointRampInitValue,
            OutputSpanUpper,
            OutputSpanLower,
            OutputLimitUpper,
            OutputLimitLower,
            SetPointSpanUpper,
            SetPointSpanLower,
            InhibitOutputIncreases,
            InhibitOutputDecreases,
            TrackIfTrue,
            Action,
            Algorithm,
            SetPointInManual,
            ProportionalTerm,
            DerivativeTerm,
            UsingAdvanced,
            SetPointRamp
        }

        /// <summary>
        /// Labels used in the required-item warning. UsingAdvanced has no entry, so that ID cannot
        /// be passed to IsValidVar with required set to true.
        /// </summary>
        private readonly Dictionary<PIDVarID, String> _varID2StringMap = new Dictionary<PIDVarID, String>
        {
            {PIDVarID.LoopName, "PID Loop Name"},
            {PIDVarID.LoopID, "xLoop ID"},
            {PIDVarID.ProcessVariable, "Process Variable"},
            {PIDVarID.OutputVariable, "Output Variable"},
            {PIDVarID.LocalSetPoint, "SetPoint"},
            {PIDVarID.RemoteSetPoint, "Minor Loop Remote SetPoint"},
            {PIDVarID.ErrorBias, "Error Bias"},
            {PIDVarID.ProportionalGain, "Proportional Gain"},
            {PIDVarID.ErrorDeadband, "Error Deadband"},
            {PIDVarID.Integral, "Integral Reset Time"},
            {PIDVarID.Derivative, "Derivative Time"},
            {PIDVarID.WildFlow, "WildFlow"},
            {PIDVarID.ExternalReset, "External Reset"},
            {PIDVarID.OutputTrackValue, "Major Loop Output Track Value"},
            {PIDVarID.LowerLimit, "Output Lower Limit"},
            {PIDVarID.UpperLimit, "Output Upper Limit"},
            {PIDVarID.AutoManCascade, "Auto|Man|Cascade Number"},
            {PIDVarID.LowerRangeFlag, "Output At Lower Range Flag"},
            {PIDVarID.UpperRangeFlag, "Output At Upper Range Flag"},
            {PIDVarID.RemoteFlag, "Remote Status Flag"},
            {PIDVarID.ErrorFlag, "Error Flag"},
            {PIDVarID.AutoManFlag, "Auto|Manual Status Flag"},
            {PIDVarID.InhibitOutputIncreaseFlag, "Inhibit Output Increase Flag"},
            {PIDVarID.InhibitOutputDecreaseFlag, "Inhibit Output Decrease Flag"},
            {PIDVarID.OutputTrackFlag, "Major Loop Output Tracking Flag"},
            {PIDVarID.ImposeLowerLimitFlag, "Impose Output Lower Limit Flag"},
            {PIDVarID.ImposeUpperLimitFlag, "Impose Output Upper Limit Flag"},
            {PIDVarID.ProportionalGainInitValue, "Proportional Gain Initial Value"},
            {PIDVarID.ErrorDeadbandInitValue, "Error Deadband Initial Value"},
            {PIDVarID.ErrorDeadbandGainRatio, "Error Deadband Gain Ratio"},
            {PIDVarID.IntegralTimeInitialValue, "Integral Time Initial Value"},
            {PIDVarID.DerivativeTimeInitialValue, "Derivative Time Initial Value"},
            {PIDVarID.SmoothingFactor, "Smoothing Factor"},
            {PIDVarID.SetPointRampInitValue, "SetPoint Ramp Initial Value"},
            {PIDVarID.OutputSpanUpper, "Output Upper Span"},
            {PIDVarID.OutputSpanLower, "Output Lower Span"},
            {PIDVarID.OutputLimitUpper, "Output Lower Limit"},
            {PIDVarID.OutputLimitLower, "Output Lower Limit"},
            {PIDVarID.SetPointSpanUpper, "SetPoint Upper Span"},
            {PIDVarID.SetPointSpanLower, "SetPoint Lower Span"},
            {PIDVarID.InhibitOutputIncreases, "Inhibit Increases In Output Flag"},
            {PIDVarID.InhibitOutputDecreases, "Inhibit Decreases In Output Flag"},
            {PIDVarID.TrackIfTrue, "Major Loop Output Tracking Polarity"},
            {PIDVarID.Action, "Action"},
            {PIDVarID.Algorithm, "Algorithm Type"},
            {PIDVarID.SetPointInManual, "SetPoint in Manual"},
            {PIDVarID.ProportionalTerm, "Proportional Term"},
            {PIDVarID.DerivativeTerm, "Derivative Term"},
            {PIDVarID.SetPointRamp, "SetPoint Ramp"}
        };

        #endregion

        // ------------------------------------------
        // ------------------------------------------
        // ------------------------------------------
        public string LoopName;
        /// <summary>
        /// Uses 0xFFFF as the "undefined" sentinel. Only the low byte is written to the token
        /// stream.
        /// </summary>
        public ushort LoopID;

        /// <summary>
        /// The three required inputs are also the only items IsEmpty checks.
        /// </summary>
        public CDataItemRef ProcessVariable = new CDataItemRef(); // Required
        public CDataItemRef OutputVariable = new CDataItemRef(); // Required
        public CDataItemRef LocalSetPoint = new CDataItemRef(); // Required

        public CDataItemRef RemoteSetPoint = new CDataItemRef();
        public CDataItemRef ErrorBias = new CDataItemRef();

        /// <summary>
        /// Required by Validate, together with Integral and Derivative below.
        /// </summary>
        public CDataItemRef ProportionalGain = new CDataItemRef(); // Required
        public CDataItemRef ErrorDeadband = new CDataItemRef();
        public CDataItemRef Integral = new CDataItemRef(); // Required
        public CDataItemRef Derivative = new CDataItemRef(); // Required

        public CDataItemRef WildFlow = new CDataItemRef();
        public CDataItemRef ExternalReset = new CDataItemRef();

        /// <summary>
        /// OutputTrackValue pairs with OutputTrackFlag, and LowerLimit and UpperLimit pair with
        /// their impose flags. Validate requires each pair to be both set or both empty.
        /// </summary>
        public CDataItemRef OutputTrackValue = new CDataItemRef();
        public CDataItemRef LowerLimit = new CDataItemRef();
        public CDataItemRef UpperLimit = new CDataItemRef();
        public CDataItemRef SetPointRamp = new CDataItemRef();

        public CDataItemRef AutoManCascade = new CDataItemRef();

        public CDataItemRef LowerRangeFlag = new CDataItemRef();
        public CDataItemRef UpperRangeFlag = new CDataItemRef();
        public CDataItemRef RemoteFlag = new CDataItemRef();
        public CDataItemRef ErrorFlag = new CDataItemRef();
        public CDataItemRef AutoManFlag = new CDataItemRef();

        public CDataItemRef InhibitOutputIncreaseFlag = new CDataItemRef();
        public CDataItemRef InhibitOutputDecreaseFlag = new CDataItemRef();
        public CDataItemRef OutputTrackFlag = new CDataItemRef();
        public CDataItemRef ImposeLowerLimitFlag = new CDataItemRef();
        public CDataItemRef ImposeUpperLimitFlag = new CDataItemRef();

        /// <summary>
        /// Set by Initialize and replaced with float constants by ParseIntoExpression. They are
        /// read as doubles only when CopyPIDInfo fills the loop definition and when Validate
        /// compares the set point spans.
        /// </summary>
        public CConstItemRef ProportionalGainInitValue;
        public CConstItemRef ErrorDeadbandInitValue;
        public CConstItemRef ErrorDeadbandGainRatio;
        public CConstItemRef IntegralTimeInitValue;
        public CConstItemRef DerivativeTimeInitValue;
        public CConstItemRef SmoothingFactor;
        public CConstItemRef SetPointRampInitValue;
        public CConstItemRef OutputSpanUpper;
        public CConstItemRef OutputSpanLower;
        public CConstItemRef OutputLimitUpper;
        public CConstItemRef OutputLimitLower;
        /// <summary>
        /// Not checked for emptiness. Validate instead requires the two span values to differ.
        /// </summary>
        public CConstItemRef SetPointSpanUpper; // Required
        public CConstItemRef SetPointSpanLower; // Required

        /// <summary>
        /// Each flag round-trips as 1 or 0 at token indices 82, 84 and 86.
        /// </summary>
        public bool InhibitOutputIncreases;
        public bool InhibitInputIncreases;
        public bool TrackIfTrue;


        /// <summary>
        /// Underlying values 0 and 1 are written into the expression and, as bytes, into the loop
        /// definition.
        /// </summary>
        public enum Actions
        {
            Direct,
            Reverse
        }

        public enum Algorithms
        {
            Velocity,
            Position
        }

        public enum SPInManuals
        {
            TrackPV,
            HoldCurrent
        }

        public enum Mode
        {
            Manual,
            Automatic,
            Remote
        }

        /// <summary>
        /// These values are what the expression stores. CopyPIDInfo translates them into the
        /// separate runtime numbering for ProMode.
        /// </summary>
        public enum ProportionalModes
        {
            BasedOnError,
            BasedOnPV,
            ErrorDeadBand,
            ErrorSquared
        }

        public enum DerivativeModes
        {
            BasedOnError,
            BasedOnPV
        }

        public Actions Action;
        public Algorithms Algorithm;
        public SPInManuals SetPointInManual;
        public ProportionalModes ProportionalMode;
        public DerivativeModes DerivativeMode;

        /// <summary>
        /// Round-trips through token index 98 and GetExpressionString, but CopyPIDInfo does not
        /// write it into the loop definition.
        /// </summary>
        private bool _usingAdvanced;

        /// <summary>
        /// Byte codes that match the literals CopyPIDInfo writes into ProMode and DerMode.
        /// </summary>
        private const byte PModeOnError = 0;
        private const byte PModeOnErrorDB = 1;
        private const byte PModeOnPV = 2;
        private const byte PModeOnErrSq = 3;
        private const byte DModeOnError = 0;
        private const byte DModeOnPV = 1;
    }
}
