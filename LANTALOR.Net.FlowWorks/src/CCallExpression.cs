/*
 * Represents a call block's expression: a call to another chart or an external module, an optional
 * data item that receives the return value, and one argument map per parameter in ParamMapList.
 * ParseIntoExpression turns the expression text into Subchart, ReturnDataItem and the argument
 * maps, and GetExpressionString writes them back in the same token form; Validate and
 * GetDisplayStrings read the same state. At compile time Tokenize emits one of three things: a
 * plain jump to the next block, a subchart call, or, for an external module, the store, call, save
 * and unload sequence built by the TokenizeEFB methods. The maps must be rebuilt by
 * ResetParamMapList before arguments are assigned, because parsing attaches arguments only to maps
 * that already exist.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using Resources = LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// The call counts as empty while Subchart is null. Empty clears all three state fields
    /// together, and every parse starts from that cleared state.
    /// </summary>
    public sealed class CCallExpression : CExpressionBase
    {
        #region CCallExpression Members

        //************************************************************************
        public CCallExpression(CBlockBase block) : base(block)
        {
        }

        //************************************************************************
        public CCallExpression(CExpressionBase expression) : base(expression)
        {
            // Rebuilds this call by parsing the text of the source expression's block. The new
            // instance therefore resolves its own Subchart and builds its own argument maps
            // instead of sharing the source's list.
            string str = expression.Block.ExpressionString;
            ParseIntoExpression(str);
        }

        //************************************************************************
        public void ResetParamMapList(CFlowchartBase subchart)
        {
            // The assertion exists only in debug builds. The maps are built from the Subchart
            // field's parameter list rather than from the argument, so Subchart must already be
            // set when this is called, as ParseIntoExpression ensures.
            System.Diagnostics.Debug.Assert(subchart.IsSubchartOrEFB());

            // The parameters go into a newly constructed list, so sorting by LogicalIndex leaves
            // the chart's own ParamList order untouched. This sorted order decides how maps are
            // listed, written back to text and displayed.
            List<CDataItem> paramMap = new List<CDataItem> (Subchart.ParamList.ToArray());
            paramMap.Sort((o1, o2) => o1.LogicalIndex.CompareTo(o2.LogicalIndex));
   
            // Clearing discards any arguments already attached, so every parameter starts over
            // with a fresh map that has no argument assigned by this method.
            ParamMapList.Clear();

            foreach (var di in paramMap)
            {
                // One map per parameter, identified by that parameter's data item. FindParamMap
                // later locates these maps by the parameter OID.
                ParamMapList.Add(new CParamMap(di));
            }
        }

        //************************************************************************
        public override void Empty()
        {
            // Resets every piece of state that parsing fills. Since IsEmpty tests only Subchart,
            // clearing that field is what marks the call as unset.
            ParamMapList.Clear();
            ReturnDataItem = null;
            Subchart = null;
        }

        //************************************************************************
        public override bool IsEmpty()
        {
            // Only the subchart decides emptiness. A call that has a return item or argument maps
            // but no resolved chart still reports empty.
            return Subchart == null;
        }

        //************************************************************************
        public override bool ParseIntoExpression(string csExpression)
        {
            // Parsing always starts from a cleared call, so a failed or partial parse never keeps
            // values from an earlier expression.
            Empty();

            // An empty text is a valid unset call: it returns success with everything cleared.
            if (csExpression == "")
                return true;

            // convert csExpression string into a string array          
            List<string> strArray = App.SplitExpressionString(csExpression).ToList();
            App.CoalesceUnaryOperatorWithConstant(strArray);


            // cOffset always indexes the next unread token, and each check below advances it by
            // exactly one.
            int cOffset = 0;
            // A leading token other than Call is the return target, written as target = Call. For
            // example, the tokens R, =, Call, S, (, ) set ReturnDataItem from R and continue at
            // index 2.
            if (strArray[cOffset] != "Call")
            {
                // Parse the return expression			
                ReturnDataItem = new CDataItemRef(strArray[cOffset++], this.FieldEncoding, Block?.OID);

                // A return target that is not followed by = is rejected by returning false rather
                // than throwing, and ReturnDataItem stays set from the first token.
                if (strArray[cOffset] != "=")
                    return false;
                ++cOffset;
            }

            if (strArray[cOffset] != "Call")
                return false;

            ++cOffset;

            // The token after Call names the target chart. Its first character is dropped before
            // the rest is read as an OID, and the chart is looked up in the container of the
            // flowchart that owns this block.
            COID subchartOID = new COID(strArray[cOffset].Substring(1), COID.OIDType.DALSALIA);
            this.Subchart = this.Block.Flowchart.FCContainer.FindByOID(subchartOID);

            // The map list is rebuilt from the chart's parameters before any arguments are filled
            // in, so parameters that are absent from the text stay unmapped. A chart no longer in
            // the container leaves the list empty, and the call then counts as not set.
            if (Subchart != null)
                ResetParamMapList(Subchart);

            ++cOffset;

            // A missing opening parenthesis throws LantalorParseException, unlike the earlier
            // format checks, which return false.
            if (strArray[cOffset] != "(")
                throw new LantalorParseException("Parse error in Call expression");

            ++cOffset;

            // An immediate ) means no arguments, and the maps built above stay without arguments.
            if (strArray[cOffset] == ")")
                return true;

            // Each argument spans exactly seven tokens: Param, (, parameter OID, a comma, the
            // argument, ), and a separator that is either a comma or the final ). For two
            // arguments the tail after ( must hold 14 tokens, giving dimCount 2. Any other count
            // throws before a single map is touched.
            if ((strArray.Count - cOffset) % 7 != 0)
                throw new LantalorParseException("Parse error in Call expression Should be 7 fields for each parameter");

            int dimCount = (strArray.Count - cOffset) / 7;

            // cycle thru each parameter mapping
            for (int i = 0; i < dimCount; ++i)
            {
                // Each check below consumes one token and throws on a mismatch. A bad argument
                // therefore aborts the whole parse, with maps filled only for the arguments before
                // it.
                if (strArray[cOffset] != "Param")
                    throw new LantalorParseException("Parse error in Call expression");

                ++cOffset;

                if (strArray[cOffset] != "(")
                    throw new LantalorParseException("Parse error in Call expression");

                ++cOffset;

                // Like the chart token, the parameter token loses its first character before
                // becoming an OID. Its RootType later decides how a constant argument is read.
                COID paramOID = new COID(strArray[cOffset].Substring(1), COID.OIDType.DALSALIA);

                ++cOffset;

                if (strArray[cOffset] != ",")
                    throw new LantalorParseException("Parse error in Call expression");

                ++cOffset;

                CItemRef argument;
                // An argument starting with $ is a data item reference resolved against this
                // block. Anything else is a literal constant typed from the parameter's root type,
                // so the same text can yield different constants for different parameters.
                if (strArray[cOffset][0] == '$')
                    argument = new CDataItemRef(strArray[cOffset], this.FieldEncoding, this.Block.OID);
                else
                    argument = new CConstItemRef(paramOID.RootType, strArray[cOffset], this.FieldEncoding);
                ++cOffset;

                if (strArray[cOffset] != ")")
                    throw new LantalorParseException("Parse error in Call expression");

                ++cOffset;

                // The seventh token closes the argument. The multiple-of-seven check guarantees
                // this index is still inside the list on every pass.
                if (strArray[cOffset] != "," && strArray[cOffset] != ")")
                    throw new LantalorParseException("Parse error in Call expression");

                ++cOffset;

                // An argument is dropped silently when its parameter is unknown to the block's
                // data store or has no map in ParamMapList; the parse still succeeds.
                CDataItem diOutsideChart = Block.DataWorks.FindByOID(paramOID);
                if (diOutsideChart == null)
                    continue;

                CParamMap paramMap = FindParamMap(paramOID);
                if (paramMap == null)
                    continue;

                paramMap.ArgumentRef = argument;
            }

            // Mode None skips the per-argument checks, so a call with unmapped parameters still
            // passes this assertion. Emptiness, the simulation rule and the external-module return
            // rule are still checked.
            App.DebugAssert(Validate(ValidateMode.None), "Parsed Call expression is not valid.");

            return true;
        }

        //************************************************************************
        public override bool Validate(ValidateMode mode)
        {
            // An unset call is only a warning and still counts as valid, so an empty call block
            // does not fail validation.
            if (IsEmpty())
            {
                string str = string.Format(Resources.FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, Resources.FlowWorks_Resources.IDS_CALL_BLOCK);
                AddValidationError(mode, str, Severity.Warning);
                return true;
            }

            if (Subchart == null)
            {
                string str = Resources.FlowWorks_Resources.WARNING_CALL_SubchartDoesNotExist;
                AddValidationError(mode, str, Severity.Warning);
                return false;
            }

            // A chart marked for simulation may be called only when the project itself is in
            // simulation mode; otherwise validation fails with a warning.
            if (Subchart.Simulation && !App.ProjInfo.Settings.Simulation)
            {
                string str = string.Format(Resources.FlowWorks_Resources.WARNING_CALL_SimChartCalledFromReal, Block.Number);
                AddValidationError(mode, str, Severity.Warning);
                return false;
            }

            switch (mode)
            {
                case ValidateMode.None:
                    break;
                default:
                    // Parameters are checked in ParamMapList order, and the first unmapped or
                    // mismatched one ends validation, so at most one such error is reported per
                    // pass.
                    foreach (var paramMap in ParamMapList)
                    {
                        if (paramMap.ArgumentRef == null || paramMap.ArgumentRef.IsEmpty)
                        {
                            string str = string.Format(Resources.FlowWorks_Resources.ERROR_CALL_UnmappedParams, paramMap.Order + 1); // add 1 to convert 0-base to 1-base
                            AddValidationError(mode, str, Severity.Error);
                            return false;
                        }
                        // CheckTypeMatch examines constant arguments only; data item references
                        // pass this step whatever their type.
                        if (!CheckTypeMatch(mode, paramMap, paramMap.Order))
                            return false;
                    }
                    break;
            }

            // An external module whose ReturnDI is set requires a return target. Modules without a
            // ReturnDI, and charts of any other kind, accept calls with or without one.
            if (Subchart.Kind == FCKind.ExtModule)
            {
                // Return DI must be mapped.
                if (ReturnDataItem == null)
                {
                    CDataItem returnDI = ((CExternalModule)Subchart).ReturnDI;
                    if (returnDI != null)
                    {
                        // Return DI not mapped to the call expression
                        string str = string.Format(Resources.FlowWorks_Resources.ERROR_CALL_ReturnNotSpecified);
                        AddValidationError(mode, str, Severity.Warning);
                        return false;
                    }
                }
            }

            return true;
        }

        //************************************************************************
        public override string GetExpressionString()
        {
            // An unset call serializes to an empty string, which ParseIntoExpression reads back as
            // an unset call.
            if (IsEmpty())
                return "";

            StringBuilder cs = new StringBuilder();

            // Produces the text ParseIntoExpression reads: an optional target=, then Call, the
            // chart OID and the argument list, for example target=Call chart(arg1,arg2). Each
            // argument is in the form its CParamMap produces.
            if (ReturnDataItem != null)
                cs.Append(ReturnDataItem.DataItem.OID.GetStringForExpression() + "=");

            cs.Append("Call ");
            cs.Append(Subchart.OID.GetStringForExpression() ?? "");
            cs.Append("(");

            foreach(var paramMap in ParamMapList)
            {
                // Unassigned parameters are left out of the text entirely, so after a round trip
                // through ParseIntoExpression they remain unmapped.
                if (paramMap.ArgumentRef == null)
                    continue;
                cs.Append(paramMap.GetExpressionString(this.FieldEncoding));
                cs.Append(',');
            }

            // Remove the last comma or Call()
            if ( cs[cs.Length-1] == ',' )
                cs.Length--;

            cs.Append(")");
            return cs.ToString();
        }

        //************************************************************************
        public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
        {
            // The two lists run in parallel: insideStrings holds the call text lines and
            // outsideStrings a companion entry for them. Both are cleared first so callers can
            // reuse their lists.
            insideStrings.Clear();
            outsideStrings.Clear();

            if (IsEmpty())
            {
                insideStrings.Add("Call");
                return true;
            }

            // With arguments, the first line ends in ( and each argument gets its own tab-indented
            // line. For two data item arguments A and B, the inside lines are Call S(, then A,
            // then B). The outside entries are an empty string, the logical ID of A, the logical
            // ID of B, and one more empty string.
            insideStrings.Add(ParamMapList.Count == 0 ? "Call " + Subchart.Name + "()" : "Call " + Subchart.Name + "(");
            outsideStrings.Add("");

            for(int i = 0; i < ParamMapList.Count; ++i)
            {
                CParamMap paramMap = ParamMapList[i];
                // Parameters without an argument produce no line at all, and only the parameter at
                // the last index receives the closing ).
                if (paramMap.IsEmpty())
                    continue; // PARAM() is empty.

                string str = "\t" + paramMap.ArgumentRef.GetTagname();
                if (i == ParamMapList.Count -1)
                    str += ")"; // last parameter add )
                insideStrings.Add(str);
                // Constants get an empty companion entry, while data item references show their
                // logical ID.
                outsideStrings.Add(paramMap.ArgumentRef.IsDIRef ? paramMap.ArgumentRef.GetLogicalID() : "");
            }

            if (ParamMapList.Count != 0)
            {
                outsideStrings.Add("");
            }

            return true;
        }

        //************************************************************************
        public override void Tokenize(CLantalorStack tokenStack)
        {
            // SetStartCount marks where this call's tokens begin in the shared stack.
            tokenStack.SetStartCount();

            // Is this a stub box?  Stub == empty subchart, no params, no return dataitem.
            if (Subchart == null && ParamMapList.Count == 0 && ReturnDataItem == null)
            {
                // A stub compiles to nothing but a jump. The token is RETVALWAIT when the outgoing
                // connection waits one scan and RETVAL otherwise, followed by the destination
                // block's relative number.
                Connection conn = Block.Connections.OutConnection;
                Token tok = conn.OneScanWait ? Token.RETVALWAIT : Token.RETVAL;
                tokenStack.Add(tok);
                CBlockRef destinationBlockRef = conn.DestBlock.BlockRef;
                tokenStack.AddUInt16(destinationBlockRef.RelativeNumber);
                return;
            }

            CFlowchart tempChart = Block.Flowchart;
            CFCContainer container =  tempChart.FCContainer;
            // The chart is looked up again by OID in the calling flowchart's container, so code is
            // generated against the chart currently held there.
            CFlowchartBase subchart = container.FindByOID(Subchart.OID);

            App.DebugAssert( subchart != null); 

            // Dispatch uses the chart kind recorded in the OID, and subcharts and external modules
            // each have their own token layout. Any other kind emits no tokens and trips the debug
            // assertion.
            switch (Subchart.OID.ChartKind)
            {
                case FCKind.Subchart:
                    TokenizeSubchartCall (tokenStack, Block, (CFlowchart) subchart);
                    break;
                case FCKind.ExtModule:
                    TokenizeExternalFunctionCall (tokenStack, Block, (CExternalModule) subchart);
                    break;
                default:
                    App.DebugAssert(false, "IDS_INTERNAL_ERROR");
                    break;
            }
        }

        //************************************************************************
        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
        {
            // The return data item and the parameter arguments
            return OffsetDataItems(pOffsetInfo, new CItemRef[] { ReturnDataItem }.Concat(ParamMapList.Select(paramMap => paramMap.ArgumentRef)));
        }

        //************************************************************************
        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray)
        {
            // Gather all DIs referenced in the Return Expression
            if (ReturnDataItem != null)
                ReturnDataItem.BuildListOfAllDI(pDIArray);

            // Constant arguments hold no data items, so only CDataItemRef arguments contribute;
            // the return target is gathered first.
            foreach (var paramMap in ParamMapList)
            {
                CDataItemRef diRef = paramMap.ArgumentRef as CDataItemRef;
                if (diRef != null)
                    diRef.BuildListOfAllDI(pDIArray);
            }
        }

        //************************************************************************
        public override void XRef(CXref xref)
        {
            string strBlockType = Resources.FlowWorks_Resources.IDS_CALL_BLOCK;

            // Cross reference both the return data item and the parameter arguments
            if (ReturnDataItem != null)
                ReturnDataItem.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, strBlockType);

            // Each data item argument is recorded against the owning flowchart, this block and its
            // number, labelled with the call block type name. Constants are skipped, as in
            // BuildListOfAllDI.
            foreach (var paramMap in ParamMapList)
            {
                CDataItemRef diRef = paramMap.ArgumentRef as CDataItemRef;
                if (diRef != null)
                    diRef.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, strBlockType);
            }
        }

        //************************************************************************
        public override bool Refresh()
        {
            // Always reports success without changing any state.
            return true;
        }

        //************************************************************************
        public uint TokenizeSubchartCall(CLantalorStack tokenStack, CBlockBase block, CFlowchart subchart)
        {
            // Marks the start so the method can return how many stack elements it added.
            tokenStack.SetStartCount();

            CFlowchart chart = Block.Flowchart;

            bool oneScanWait = Block.Connections.OutConnection.OneScanWait;
            CBlockRef destBlockRef = Block.Connections.OutConnection.DestBlock.BlockRef;

            bool simulation = App.ProjInfo.Settings.Simulation;
            // A chart flagged Unused, or a simulation chart in a non-simulation project, is not
            // called at all. The block compiles to the same jump a stub produces, so execution
            // continues at the next block.
            if (subchart.Unused || (subchart.Simulation && !simulation))
            {
                Token eToken = oneScanWait ? Token.RETVALWAIT : Token.RETVAL;
                tokenStack.Add(eToken);
                tokenStack.AddUInt16(destBlockRef.RelativeNumber);
                return tokenStack.GetCountFromStart();
            }

            // The loop runs for ParamMapList's count but takes parameters in the subchart's own
            // ParamList order and finds each map by OID. Argument slot i therefore matches the
            // chart's i-th parameter even though ParamMapList is sorted by LogicalIndex. A
            // parameter without a map returns 0 at that point.
            for (int i = 0; i < ParamMapList.Count; ++i)
            {
                CParamMap paramMap = FindParamMap(subchart.ParamList[i].OID);
                if (paramMap == null)
                    return 0;

                // Each argument starts with SUBCHARTPARAM, the chart's order and the parameter
                // slot, followed by an encoding of the value chosen by the argument's kind.
                tokenStack.Add(Token.SUBCHARTPARAM);
                tokenStack.AddUInt16(subchart.Order);
                tokenStack.AddUInt16(i);

                // Switch on the type of the DataItem that was passed as an argument.
                CItemRef argument = paramMap.ArgumentRef;
                switch (argument)
                {
                    // Constants are written as a fixed tag word followed by the value. Integer,
                    // bit, byte and enum constants share one tag and differ only in how CParamMap
                    // reads the value; floats and strings have their own tags.
                    case CConstItemRef constValue:
                        switch (constValue.DataType)
                        {
                            case DataItemType.Null:
                                {
                                    App.DebugAssert(false);
                                    return 0;
                                }
                            case DataItemType.FloatConst:
                                tokenStack.AddUInt32(0x550000u);
                                tokenStack.AddDouble(paramMap.GetFloatValue());
                                break;

                            case DataItemType.IntegerConst:
                                tokenStack.AddUInt32(0x500000u);
                                tokenStack.AddUInt32(paramMap.GetDWordValue());
                                break;

                            case DataItemType.BitConst:
                                tokenStack.AddUInt32(0x500000u);
                                tokenStack.AddUInt32(paramMap.GetDWordValue());
                                break;

                            case DataItemType.ByteConst:
                                tokenStack.AddUInt32(0x500000u);
                                tokenStack.AddUInt32(paramMap.GetByteValue());
                                break;

                            case DataItemType.Enum:
                                tokenStack.AddUInt32(0x500000u);
                                tokenStack.AddUInt32(paramMap.GetByteValue());
                                break;

                            case DataItemType.StringConst:
                                string comment = paramMap.GetStringValue();
                                tokenStack.AddUInt32(0x560000u);
                                tokenStack.AddString(comment);
                                break;

                            // A CurrentTime constant adds nothing after the SUBCHARTPARAM header.
                            case DataItemType.CurrentTime:
                                break;
                        }
                        break;
                    case CDataItemRef dataItemRef:
                        switch (dataItemRef.BaseType)
                        {
                            // RTID and Local arguments are expected only when the calling chart is
                            // itself a subchart, as the debug assertions require.
                            case DataItemType.RTID:
                                App.DebugAssert(chart.Kind == FCKind.Subchart);
                                dataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                                break;
                            // Array arguments need an index computed at run time, so
                            // TokenizeArrayHelper splices that index code in ahead of the tail of
                            // the tokens just written.
                            case DataItemType.Array:
                            case DataItemType.ArrayParam:
                                TokenizeArrayHelper(dataItemRef, tokenStack, (ushort)subchart.Order, (ushort)i);
                                break;
                            case DataItemType.Local:
                                {
                                    App.DebugAssert(chart.Kind == FCKind.Subchart);
                                    // A local argument must be one of the calling chart's
                                    // parameters; the index found here is used only by the
                                    // assertion.
                                    int local = chart.ParamList.IndexOf(dataItemRef.DataItem);
                                    App.DebugAssert(!(local == -1));
                                    if (dataItemRef.IsArray)
                                        TokenizeArrayHelper(dataItemRef, tokenStack, (ushort)subchart.Order, (ushort)i);
                                    else
                                        dataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                                    break;
                                }

                            // A CommParam argument with no IOMapping still compiles, but the build
                            // log gets a warning naming its logical index.
                            case DataItemType.CommParam:
                                string strTemp = dataItemRef.DataItem.IOMapping;

                                if (string.IsNullOrEmpty(strTemp))
                                {
                                    string strMessage = string.Format(Resources.FlowWorks_Resources.IDS_COMM_UNMAPPED, dataItemRef.DataItem.LogicalIndex);
                                    BuildInformation.AddMessageFW(CFCCompiler.Context, strMessage, Severity.Warning);
                                }

                                dataItemRef.TokenizeItemRef(tokenStack);
                                break;

                            default:
                                dataItemRef.TokenizeItemRef(tokenStack);
                                break;
                        }
                        break;
                }
            }

            // Call Subchart(ushort wChartOrder)
            tokenStack.Add(Token.CALLSUBCHART);
            // After all arguments, CALLSUBCHART carries the chart order followed directly by the
            // destination block, with no separate RETVAL jump.
            ushort wChartOrder = (ushort)subchart.Order;
            tokenStack.AddUInt16(wChartOrder);

            // destination of Call.
            tokenStack.AddUInt16(destBlockRef.RelativeNumber);

            return tokenStack.GetCountFromStart();
        }

        //************************************************************************
        public uint TokenizeExternalFunctionCall(CLantalorStack tokenStack, CBlockBase block, CExternalModule efbModule)
        {
            // Tokens are emitted in a fixed order: argument stores, then DOEFBFUNCTION with the
            // module file name, command ID and timeout, then the return-value save, then the
            // parameter unloads, and finally the jump to the next block.
            tokenStack.SetStartCount();

            // Push parameters onto stack
            TokenizeEFBParams(tokenStack, efbModule);

            // Call the chart
            tokenStack.Add(Token.DOEFBFUNCTION);
            tokenStack.AddString(efbModule.FileName);
            tokenStack.AddUInt32(efbModule.CommandID);
            tokenStack.AddUInt32(efbModule.Timeout);

            // Return Value
            TokenizeEFBReturnValue(tokenStack, efbModule);

            // Unload parameters and return value
            TokenizeEFBParamUnloads(tokenStack, efbModule);

            // Remember to jump to next block.
            Connection conn = Block.Connections.OutConnection;
            // Unlike a subchart call, the external call ends with an explicit RETVAL or RETVALWAIT
            // jump chosen by the connection's one-scan-wait flag.
            Token tok = conn.OneScanWait ? Token.RETVALWAIT : Token.RETVAL;
            tokenStack.Add(tok);
            CBlockRef destinationBlockRef = conn.DestBlock.BlockRef;
            tokenStack.AddUInt16(destinationBlockRef.RelativeNumber);

            return tokenStack.GetCountFromStart();
        }

        //************************************************************************
        public uint TokenizeEFBParams(CLantalorStack tokenStack, CExternalModule efbModule)
        {
            tokenStack.SetStartCount();

            // Two slot counters run side by side: efbParamNo numbers the slots written by STOREEFB
            // for numeric values, and efbPayloadOffset numbers payload entries. For parameters
            // Number, Float, Number mapped to data items, the stores are STOREEFB 0, STORESTREFB
            // 0, STOREEFB 1.
            ushort efbParamNo = 0;              // Param number as seen by efb dll
            ushort efbPayloadOffset = 0;        // Keep track of the string parameter offset into the payload

            // Push the left most param onto the stack
            foreach (CDataItem di in efbModule.ParamList)
            {
                // Every module parameter must have a map. A missing one stops tokenizing and
                // returns 0, leaving the tokens already emitted in place.
                CParamMap paramMap = FindParamMap(di.OID);
                if (paramMap == null)
                {
                    App.DebugAssert(false, "LANTALOR_INTERNAL_ERROR");
                    return 0;
                }

                // TypeAndIndex parameters bypass the type switch and always take the next numeric
                // slot, even when TokenizeTypeAndIndexFormat warns that the argument cannot be
                // encoded.
                if (di.PassBy == ParamPassBy.TypeAndIndex)
                {
                    TokenizeTypeAndIndexFormat(tokenStack, paramMap);
                    tokenStack.Add(Token.STOREEFB);
                    tokenStack.AddUInt16(efbParamNo++);
                    continue;
                }

                // The mapped type selects the push form: constants carry their value inline, while
                // data items are loaded at run time further down.
                DataItemType diType = paramMap.GetMappedType();

                switch (diType)
                {
                    case DataItemType.Null:
                        App.DebugAssert(false, "LANTALOR_WARNING");
                        continue;

                    case DataItemType.IntegerConst:     // Fall through
                    case DataItemType.BitConst:     // Fall through
                        {
                            // Tokenize parameter for push
                            tokenStack.Add(Token.PUSH);
                            tokenStack.AddInt32(paramMap.GetLongValue());

                            // Put the owner of the parameter stack onto the stack
                            tokenStack.Add(Token.STOREEFB);
                            tokenStack.AddUInt16(efbParamNo++);
                        }
                        continue;

                    case DataItemType.FloatConst:
                        {
                            // Tokenize parameter for push
                            tokenStack.Add(Token.PUSHDOUBLE);
                            tokenStack.AddDouble(paramMap.GetFloatValue());

                            // Put the owner of the parameter stack onto the stack
                            tokenStack.Add(Token.STOREEFB);
                            tokenStack.AddUInt16(efbParamNo++);
                        }
                        continue;

                    case DataItemType.ByteConst:        //Fall through
                    case DataItemType.Enum:
                        {
                            // Tokenize parameter for push
                            tokenStack.Add(Token.PUSHWORD);
                            tokenStack.AddUInt16(paramMap.GetByteValue());

                            // Put the owner of the parameter stack onto the stack
                            tokenStack.Add(Token.STOREEFB);
                            tokenStack.AddUInt16(efbParamNo++);
                        }
                        continue;

                    case DataItemType.StringConst:
                        {
                            // Add tokens to copy parameter onto stack
                            tokenStack.Add(Token.PushString);          // load a static string to payload
                            string str = paramMap.GetStringValue();
                            tokenStack.AddUInt16(str.Length + 1);           // Payload Length = strlen+1
                            tokenStack.AddString(str);

                            // Put the owner of the parameter stack onto the stack
                            tokenStack.Add(Token.STOREEFB);
                            // String constants advance the payload offset rather than efbParamNo,
                            // so numeric slot numbering is unaffected by them.
                            tokenStack.AddUInt16(efbPayloadOffset++);
                        }
                        continue;

                    // RTID and Local arguments emit nothing in this pass and advance neither
                    // counter.
                    case DataItemType.RTID:
                        continue;

                    case DataItemType.Local:
                        continue;

                    // CommParam leaves the switch and is handled like the other data item
                    // references below.
                    case DataItemType.CommParam:
                        // fall through to default
                        break;
                }

                // Array arguments emit nothing in this pass. Non-array data item references emit a
                // load token for their type, their runtime ID and a store. Constants never get
                // here, because each constant case continues the loop.
                if (diType != DataItemType.Array)
                {
                    CDataItemRef diRef = paramMap.ArgumentRef as CDataItemRef;

                    if (diRef != null)
                    {
                        tokenStack.Add(GetLoadTokenForExternalFunction(diType));

                        diRef.TokenizeRuntimeID(tokenStack, LoadHint.None);

                        // Put the owner of the parameter stack onto the stack
                        if (diType == DataItemType.Float)
                        {
                            tokenStack.Add(Token.STORESTREFB);
                            tokenStack.AddUInt16(efbPayloadOffset++);
                        }
                        else
                        {
                            tokenStack.Add(Token.STOREEFB);
                            tokenStack.AddUInt16(efbParamNo++);
                        }
                    }
                }
            } // Next param

            return tokenStack.GetCountFromStart();
        }

        //************************************************************************
        public uint TokenizeEFBReturnValue(CLantalorStack tokenStack, CExternalModule efbModule)
        {
            tokenStack.SetStartCount();

            // Without a return target nothing is emitted and the returned count is zero.
            CDataItemRef returnDataItemRef = ReturnDataItem;

            if (returnDataItemRef == null)
                return tokenStack.GetCountFromStart();

            DataItemType returnType = ReturnDataItem.RootType;

            // RTID, Local and Array targets emit no save here. Any other type is saved with the
            // token chosen by its DataType, followed by the target's runtime ID, after
            // DOEFBFUNCTION in the token stream.
            switch(returnType)
            {
                case DataItemType.RTID:
                    App.DebugAssert(Block.Flowchart.Kind == FCKind.Standard);
                    break;

                case DataItemType.Local:
                    break;

                case DataItemType.Array:
                    break;

                default:
                    tokenStack.Add(GetSaveTokenForExternalFunction(ReturnDataItem.DataType));
                    ReturnDataItem.TokenizeRuntimeID(tokenStack, LoadHint.None);
                    break;
            }
            return tokenStack.GetCountFromStart();
        }

        //************************************************************************
        private void TokenizeEFBParamUnloads(CLantalorStack tokenStack, CExternalModule efbModule)
        {
            tokenStack.SetStartCount();

            // tell EFB info on how to unload the parameters
            int i = 0;
            // i counts numeric slots and j payload slots, in module parameter order. Parameters
            // not passed by value advance a counter but emit no tokens, so the slot numbers of
            // later parameters keep counting up.
            int j = 0;
            foreach (CDataItem di in efbModule.ParamList)
            {
                // A parameter without a map ends the unload pass silently.
                CParamMap paramMap = FindParamMap(di.OID);
                if (paramMap == null)
                {
                    return;
                }

                // switch on the type of the DataItem that was passed as an argument.
                switch (paramMap.ArgumentRef.RootType)
                {
                    // Constant arguments get no write-back tokens. A by-value parameter mapped to
                    // one gets a build warning, and the numeric slot is counted either way.
                    case DataItemType.CommParam:
                    case DataItemType.IntegerConst:
                    case DataItemType.BitConst:
                    case DataItemType.ByteConst:
                    case DataItemType.Enum:
                    case DataItemType.FloatConst:
                        if (di.PassBy == ParamPassBy.Value) // Ignore Type and Index params
                        {
                            string str = string.Format(Resources.FlowWorks_Resources.IDS_EXTMOD_RETTYPE_INVALID, Block.Number, k.DIType2Text.TryGetValue(paramMap.ArgumentRef.RootType, out string typeText) ? typeText : paramMap.ArgumentRef.RootType.ToString());
                            BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Warning);
                        }
                        i++;
                        break;

                    // String constants count a payload slot instead of a numeric one, with the
                    // same warning for by-value parameters.
                    case DataItemType.StringConst:
                        if (di.PassBy == ParamPassBy.Value) // Ignore Type and Index params
                        {
                            string str = string.Format(Resources.FlowWorks_Resources.IDS_EXTMOD_RETTYPE_INVALID, Block.Number, k.DIType2Text[paramMap.ArgumentRef.RootType]);
                            BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Warning);
                        }
                        j++;
                        break;

                    // An argument of Null root type means a parameter was left unspecified. An
                    // error is logged and the remaining parameters are not processed.
                    case DataItemType.Null:
                        {
                            string str = string.Format(Resources.FlowWorks_Resources.IDS_SOME_PARMS_NOT_SPECIFIED, Block.Number);
                            BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Error);
                        }
                        return;

                    case DataItemType.RTID:
                        App.DebugAssert(false);
                        break;

                    // The local is resolved again through the block's data store. Array locals
                    // reload the numeric slot and save into the element only when the reference
                    // carries indexes. Scalar locals reload a float from the payload, or any other
                    // type from a numeric slot, and save into the local addressed by the Local
                    // type byte and its OID index.
                    case DataItemType.Local:
                        {
                            App.DebugAssert(Block.Flowchart.Kind == FCKind.Standard);
                            COID localOID = ((CDataItemRef)paramMap.ArgumentRef).DataItem.OID;
                            CDataItem localDI = Block.DataWorks.FindByOID(localOID);
                            App.DebugAssert(localDI.BaseType == DataItemType.Local);
                            DataItemType localType = localDI.DataType;

                            if (localDI.RootType == DataItemType.Array)
                            {
                                if (di.PassBy != ParamPassBy.Value)
                                {
                                    i++;
                                    break;
                                }
                                tokenStack.Add(Token.LOADEFB);
                                tokenStack.AddUInt16(i++);
                                CDataItemRef indirectDataItemRef = (CDataItemRef)paramMap.ArgumentRef;
                                if (indirectDataItemRef.GetNumberIndexes() != 0)
                                {
                                    tokenStack.Add(GetSaveTokenForExternalFunction(localType));
                                    indirectDataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                                }
                            }
                            else
                            {
                                if (localType == DataItemType.Float)
                                {
                                    if (di.PassBy != ParamPassBy.Value)
                                    {
                                        j++;
                                        break;
                                    }
                                    tokenStack.Add(Token.LOADSTREFB);
                                    tokenStack.AddUInt16(j++);
                                }
                                else
                                {
                                    if (di.PassBy != ParamPassBy.Value)
                                    {
                                        i++;
                                        break;
                                    }
                                    tokenStack.Add(Token.LOADEFB);
                                    tokenStack.AddUInt16(i++);
                                }
                                tokenStack.Add(GetSaveTokenForExternalFunction(localType));
                                tokenStack.AddByte((byte)DataItemType.Local);
                                tokenStack.AddUInt16(localDI.OID.Index);
                            }

                        }
                        break;

                    default:
                        // Array arguments take their element type from the module parameter's
                        // DataType. Float elements use the payload slot and the rest use a numeric
                        // slot, followed by a save token and the argument's runtime ID.
                        if (paramMap.ArgumentRef.RootType == DataItemType.Array)
                        {
                            DataItemType refDIType = di.DataType; 
                            if (refDIType == DataItemType.Array)
                                refDIType = di.DataType;
                            if (refDIType == DataItemType.Float)
                            {
                                if (di.PassBy != ParamPassBy.Value)
                                {
                                    j++;
                                    break;
                                }
                                tokenStack.Add(Token.LOADSTREFB);
                                tokenStack.AddUInt16(j);
                            }
                            else
                            {
                                if (di.PassBy != ParamPassBy.Value)
                                {
                                    i++;
                                    break;
                                }
                                tokenStack.Add(Token.LOADEFB);
                                tokenStack.AddUInt16(i);
                            }
                            tokenStack.Add(GetSaveTokenForExternalFunction(refDIType));

                            CDataItemRef indirectDataItemRef = (CDataItemRef)paramMap.ArgumentRef;
                            indirectDataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                        }
                        else if (paramMap.ArgumentRef.RootType == DataItemType.Float)
                        {
                            if (di.PassBy != ParamPassBy.Value)
                            {
                                j++;
                                break;
                            }
                            // A float argument reloads its payload slot and is written back
                            // through its runtime ID.
                            tokenStack.Add(Token.LOADSTREFB);
                            tokenStack.AddUInt16(j++);
                            tokenStack.Add(GetSaveTokenForExternalFunction(paramMap.ArgumentRef.RootType));
                            
                            CDataItemRef brDataItemRef = (CDataItemRef)paramMap.ArgumentRef;
                            brDataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                        }
                        else
                        {
                            if (di.PassBy != ParamPassBy.Value)
                            {
                                i++;
                                break;
                            }
                            // Other scalar types reload the numeric slot, with the save token
                            // picked from the argument's root type.
                            tokenStack.Add(Token.LOADEFB);
                            tokenStack.AddUInt16(i++);
                            tokenStack.Add(GetSaveTokenForExternalFunction(paramMap.ArgumentRef.RootType));
                            
                            CDataItemRef brDataItemRef = (CDataItemRef)paramMap.ArgumentRef;
                            brDataItemRef.TokenizeRuntimeID(tokenStack, LoadHint.None);
                        }
                        break;
                }
            }
            tokenStack.GetCountFromStart();
        }

        //************************************************************************
        private Token GetSaveTokenForExternalFunction(DataItemType diType)
        {
            switch (diType)
            {
                case DataItemType.Number:
                case DataItemType.Byte:
                    return Token.SAVEDWORD;

                case DataItemType.Enum:
                case DataItemType.String:
                    return Token.SAVESTR;

                case DataItemType.Register:
                case DataItemType.Counter:
                    return Token.SAVEWORD;

                case DataItemType.CurrentTime:
                    return Token.SAVEDWORD;

                case DataItemType.Float:
                    return Token.SAVEFLOAT;
            
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                    return Token.SAVEBIT;    
            }
            // Types without a case, such as Array or Struct, log a warning naming the block and
            // type, and 0 is returned as the token.
            string str = string.Format(Resources.FlowWorks_Resources.IDS_EXTMOD_RETTYPE_INVALID, Block.Number, k.DIType2Text[diType]);
            BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Warning);
            return 0;
        }

        //************************************************************************
        private Token GetLoadTokenForExternalFunction(DataItemType diType)
        {
            // Mirrors GetSaveTokenForExternalFunction on the load side, except that bit types are
            // loaded as a DWORD and CurrentTime by reference.
            switch (diType)
            {
                case DataItemType.Number:
                case DataItemType.Byte:
                    return Token.LoadDWORD;

                case DataItemType.Enum:
                case DataItemType.String:
                    return Token.LoadString;

                case DataItemType.Register:
                case DataItemType.Counter:
                    return Token.LoadWORD;

                case DataItemType.CurrentTime:
                    return Token.LoadRef;

                case DataItemType.Float:
                    return Token.LoadFloat;

                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                    return Token.LoadBitAsDWORD;
            }
            // Unhandled types produce the same warning as on the save side and return token 0.
            string str = string.Format(Resources.FlowWorks_Resources.IDS_EXTMOD_RETTYPE_INVALID, Block.Number, k.DIType2Text[diType]);
            BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Warning);
            return 0;
        }





        //************************************************************************
        public uint TokenizeArrayHelper(CDataItemRef diRef, CLantalorStack tokenStack, ushort wOrder, ushort wParam)
        {
            // compute the array index using an intermediary stack.
            var arrayIndexStack = new CLantalorStack();

            // The argument's runtime ID, including its index computation, is generated into a
            // scratch stack first so that it can be split in two.
            diRef.TokenizeRuntimeID(arrayIndexStack, LoadHint.None);

            // insert it into the stack before the last push param token (param tokens are fixed length)
            int dwEndOfTokens = tokenStack.Count - 5;            // last param token is fixed size
            // With a scratch stack of 10 elements and a token stack of 20, elements 0 to 5 are
            // inserted one after another at positions 15 to 20, pushing the old last five to 21 to
            // 25. Elements 6 to 9 are then appended at 26 to 29, and the method returns 10.
            int i = 0;

            for (; i < arrayIndexStack.Count - 4; i++)           // last token is dynamic, its length is read from the payload
                tokenStack.Insert(dwEndOfTokens + i, arrayIndexStack[i]);

            for (; i < arrayIndexStack.Count; i++)
                tokenStack.Add(arrayIndexStack[i]);

            return (uint)arrayIndexStack.Count;
        }

        //************************************************************************
        private void TokenizeTypeAndIndexFormat(CLantalorStack tokenStack, CParamMap paramMap)
        {
            tokenStack.SetStartCount();

            DataItemType mold = paramMap.GetMappedType();

            // Null, Local, RTID and every constant kind cannot be encoded this way. A warning is
            // logged and no token is emitted, though TokenizeEFBParams still adds the STOREEFB
            // that follows.
            switch (mold)
            {
                case DataItemType.Null:
                case DataItemType.Local:
                case DataItemType.RTID:
                case DataItemType.IntegerConst:
                case DataItemType.BitConst:
                case DataItemType.ByteConst:
                case DataItemType.Enum:
                case DataItemType.FloatConst:
                case DataItemType.StringConst:
                    // NOT a valid param to be passed via TYPANDINDEX()
                    string strDIType = k.DIType2Text.TryGetValue(mold, out string typeText) ? typeText : mold.ToString();
                    string str = string.Format(Resources.FlowWorks_Resources.IDS_CANT_ENCODE_IT, Block.Number.ToString(), strDIType);
                    BuildInformation.AddMessageFW(CFCCompiler.Context, str, Severity.Warning);
                    break;
                default:
                    {
                        // since value and type is unknown at compile-time, we'll 
                        // have the runtime system decide which way to pass the param
                        CRTID mapping = ((CDataItemRef)paramMap.ArgumentRef).GetRTID();
                        // Arguments whose runtime ID is a Local or Param are emitted with LoadRef,
                        // all others with PUSH. In both cases the RTID's raw value follows as a
                        // 32-bit operand.
                        switch (mapping.RootType)
                        {
                            case DataItemType.Local:
                            case DataItemType.Param:
                                // pass an higher-order element to denote a local or param
                                tokenStack.Add(Token.LoadRef);
                                break;
                            default:
                                tokenStack.Add(Token.PUSH);
                                break;
                        }
                        tokenStack.AddUInt32(mapping.RawValue);
                        tokenStack.GetCountFromStart();
                    }
                    break;
            }
        }

        //************************************************************************
        private bool CheckArrayMatch(ValidateMode mode,
                                    CParamMap paramMap,
                                    int paramIndex)
        {
            // check functions parameter is array
            DataItemType mold = paramMap.GetMappedType();
            // Only parameters mapped as arrays are checked; for any other mapped type the method
            // returns true.
            if (mold == DataItemType.Array)
            {
                DataItemType ott = DataItemType.Null;        // type
                DataItemType eIntended = DataItemType.Null;  // type

                // The argument is cast to CDataItemRef, so an array parameter is expected to hold
                // a data item reference here.
                CDataItemRef diRef = (CDataItemRef)paramMap.ArgumentRef;
                CDataItem thisDI = diRef.DataItem;
                if (thisDI != null)
                {
                    // ott takes the data item's root type when the item is an array or a local.
                    // Otherwise it stays Null, and the mapping is reported as wrong.
                    if (thisDI.IsArrayEx())
                        ott = thisDI.RootType;
                    if (thisDI.GetDIType() == DataItemType.Local)
                        ott = thisDI.RootType;
                }

                if ((eIntended != ott && eIntended != DataItemType.AnyArray) || ott == DataItemType.Null)
                {
                    string str = string.Format(Resources.FlowWorks_Resources.ERROR_CALL_ArrayParamMappedToWrongType, paramIndex);
                    AddValidationError(mode, str, Severity.Error);
                    return false;
                }
            }
            return true;
        }

        //************************************************************************
        private bool CheckTypeMatch(ValidateMode mode,
                                    CParamMap paramMap,
                                    int paramIndex)
        {
            System.Diagnostics.Debug.Assert(paramMap.ArgumentRef != null);

            // type of received parm
            DataItemType eIntended = paramMap.ParamOID.RootType;
            // Only constant arguments are checked. The constant's kind must equal what
            // GetConstType derives from the parameter's root type; for example, a Flag parameter
            // requires a BitConst.
            if (paramMap.ArgumentRef.IsConstRef)
            {
                CConstItemRef constDataRef = (CConstItemRef)paramMap.ArgumentRef;
                DataItemType type = GetConstType(eIntended);
                if (type != constDataRef.ConstType)
                {
                    string str = string.Format(Resources.FlowWorks_Resources.ERROR_ConstParamMismatch, paramIndex);
                    AddValidationError(mode, str, Severity.Error);
                    return false;
                }

                // Integer constants are also range-checked by parameter type: Byte accepts 0 to
                // 9999 and Number accepts the short range, so 40000 fails for a Number while 300
                // passes. Root types without a case here reject any integer constant.
                if (type == DataItemType.IntegerConst)
                {
                    // Check for conforming values
                    int dwValue = constDataRef.GetLongConstantValue();
                    bool bSuccess;
                    switch (paramMap.ParamOID.RootType)
                    {
                        case DataItemType.Byte:
                            bSuccess = dwValue >= 0 && dwValue <= 9999;
                            break;
                        case DataItemType.Number:
                            bSuccess = dwValue >= short.MinValue && dwValue <= short.MaxValue;
                            break;
                        case DataItemType.Counter:
                            bSuccess = dwValue >= int.MinValue && dwValue <= int.MaxValue;
                            break;
                        case DataItemType.Flag:
                        case DataItemType.Input:
                        case DataItemType.Output:
                            bSuccess = dwValue == 0 || dwValue == 1;
                            break;
                        default:
                            bSuccess = false;
                            break;
                    }
                    if (!bSuccess)
                    {
                        string str = string.Format(Resources.FlowWorks_Resources.ERROR_ConstRange, paramIndex, eIntended);
                        AddValidationError(mode, str, Severity.Error);
                        return false;
                    }
                }
            }
            return true;
        }

        /////////////////////////////////////////////////////////////////////////////
        // CCallExpression::ValidateTypeOfParamMapping
        //
        public bool ValidateTypeOfParamMapping(ValidateMode mode,
                                                    CParamMap paramMap,
                                                    int paramIndex)
        {
            // type of send parm
            DataItemType eDest = paramMap.ArgumentRef.DataType;

            // type of received parm
            DataItemType eIntended = paramMap.GetMappedType();

            // An array reference replaces the mapped type with Local when it is a local or
            // parameter and with Array otherwise.
            var diRef = paramMap.ArgumentRef as CDataItemRef;
            if (diRef != null && diRef.IsArrayEx)
                eIntended = diRef.IsLocalOrParam ? DataItemType.Local : DataItemType.Array;

            // Matching kinds go on to the array check, which acts only when the mapped type is
            // Array; differing kinds fall back to the constant check.
            return eDest == eIntended ? CheckArrayMatch(mode, paramMap, paramIndex) : CheckTypeMatch(mode, paramMap, paramIndex);
        }

        /////////////////////////////////////////////////////////////////////////////
        // CCallExpression::FindParamMap
        //
        public CParamMap FindParamMap(COID paramOID)
        {
            // Returns the first map whose ParamOID compares equal under ==, or null when none
            // does.
            return ParamMapList.Find(o => o.ParamOID == paramOID);
        }

        //************************************************************************
        public static DataItemType GetConstType(DataItemType eType)
        {
            // Gives the constant kind that a parameter of the given type accepts. Number falls to
            // the default and takes IntegerConst, String takes ByteConst, and Register, Struct,
            // Array and Float return Null; CheckTypeMatch compares the result against the
            // constant's own kind.
            switch (eType)
            {
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                    return DataItemType.BitConst;

                case DataItemType.String:
                    return DataItemType.ByteConst;

                case DataItemType.Enum:
                    return DataItemType.Enum;

                case DataItemType.CurrentTime:
                    return DataItemType.FloatConst;

                case DataItemType.Register:
                case DataItemType.Struct:
                case DataItemType.Array:
                case DataItemType.Float:
                    return DataItemType.Null;

                default:
                    break;
            }

            return DataItemType.IntegerConst;
        }
        #endregion


        #region CCallExpression Member Variables

        /// <summary>
        /// The called chart or external module. Null marks the call as empty, and Tokenize and
        /// Validate branch on its kind.
        /// </summary>
        public CFlowchartBase Subchart;

        /// <summary>
        /// Optional target of the return value. It is written as target= in the expression text and
        /// saved after an external module call.
        /// </summary>
        public CDataItemRef ReturnDataItem;

        /// <summary>
        /// One map per parameter of Subchart, rebuilt by ResetParamMapList. The field is readonly,
        /// so the same list instance is cleared and refilled rather than replaced.
        /// </summary>
        public readonly List<CParamMap> ParamMapList = new List<CParamMap>();
        #endregion
    }
}
