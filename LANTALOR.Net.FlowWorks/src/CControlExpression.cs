using System;
using System.Collections.Generic;
using System.Text;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;
using LANTALOR.Net.DataWorks;

// Control "blocks" consist of a list of <data item> <modifier> pairs.
// The expression for a control block has the format ActionList(Action(TurnOn,$ProjectLogs.bOn))

namespace LANTALOR.Net.FlowWorks
{
    public sealed class CControlExpression : CExpressionBase
    {
        #region NestedTypesAndClasses

        public class ControlNode
        {
            public ControlAction Action { get; set; }
            public CDataItemRef DIRef { get; set; } // Not null when IsEmpty() == false

            public ControlNode()
            {
                // -1 marks a node with no action. A node's emptiness is judged by DIRef alone, not
                // by Action.
                Action = (ControlAction)(-1);
                DIRef = null;
            }

            public ControlNode(ControlNode node)
            {
                Action = node.Action;
                // The copy constructor assumes the source node is not empty. It calls the
                // CDataItemRef copy constructor even when node.DIRef is null.
                DIRef  = new CDataItemRef(node.DIRef);
            }

            public ControlNode(ControlAction action, CDataItemRef diRef)
            {
                Action = action;
                DIRef  = diRef;
            }

            public void Clear()
            {
                Action = (ControlAction)(-1);
                DIRef  = null;
            }

            public bool IsEmpty()
            {
                return (DIRef == null);
            }

            public bool ValidateLocalsAndParams(ValidateMode mode, CBlockBase block, bool bPopupMsg)
            {
                // Locals and parameters are resolved first. If that fails and the data item is
                // missing, the block has lost a local or parameter, and the message names the
                // block.
                bool bOK = DIRef.ValidateLocalsAndParams(mode, block.Context, ToolType.FlowView);
                if (bOK)
                {
                    CItemRef.Validation validateFlags = CItemRef.Validation.None | CItemRef.Validation.ArrayMustHaveIndex;
                    bool bRstStaStp = (Action == ControlAction.Start) || (Action == ControlAction.Stop) || (Action == ControlAction.Reset);
                    if (!bRstStaStp)
                    {
                        // Start, Stop and Reset are validated without the LantaLorMethod flag. All
                        // other actions also require it.
                        validateFlags |= CItemRef.Validation.Writable;
                    }
                    bOK = DIRef.Validate(mode, block.Context, ToolType.FlowView, validateFlags);
                }
                else if (DIRef.DataItem == null)
                {
                    // This will happen when we remove local or parameter data items.
                    string message = string.Format(FlowWorks_Resources.IDS_MISSING_BLOCK_DATAITEMS, block.Number);
                    if (bPopupMsg) { App.DebugAssert(false, message); }
                    else { BuildInformation.AddMessageFW(CFCCompiler.Context, message, Severity.Fault); }
                    return false;
                }

                if (DIRef.DataItem == null)
                {
                    App.DebugAssert(false, "");
                    return false;
                }

                DataItemType Type = DIRef.DataItem.BaseType;
                if ((Type == DataItemType.Local) || (Type == DataItemType.Param))
                {
                    // A parameter that is an array is checked by its element type, so that a timer
                    // array is caught by the pulse check below.
                    if (Type == DataItemType.Param)
                    {
                        if (DIRef.DataItem.RootType == DataItemType.Array)
                        {
                            Type = DIRef.DataItem.ArrayType;
                        }
                    }
                    if ((Type == DataItemType.Output) && (Action == ControlAction.PulseOneBit))
                    {
                        bOK = false;
                        string block_number = block.GetBlockNumberText();
                        string Atype = k.DIType2Text[Type];
                        string message = string.Format(FlowWorks_Resources.IDS_INVALID_TYPE_FOR_PULSE, Atype, block_number);
                        if (bPopupMsg)
                        {
                            // It's an error in the block expression, but not a build time error, so it shows up when validating all the blocks.
                            App.DebugAssert(false, message);
                        }
                        else
                        {
                            BuildInformation.AddMessageFW(CFCCompiler.Context, message, Severity.Fault);
                        }
                    }
                }

                // A reference that failed its checks above, or a refused pulse, fails the node.
                if (!bOK)
                    return false;

                string errorStr;
                DataItemType rootType = DIRef.RootType;
                // The errorStr values set in this branch are always overwritten by the out
                // parameter of ValidateOperationAndType, and the bOK value set here does not
                // change what is returned: ValidateOperationAndType alone decides it below.
                if (DIRef.IsStructureField())
                {
                    if (rootType == DataItemType.Timer)
                    {
                        if ((Action == ControlAction.Start) || (Action == ControlAction.Stop) || (Action == ControlAction.Reset))
                        {
                            errorStr = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_RESET;
                            bOK = false;
                        }
                    }
                    else
                    {
                        if ((Action == ControlAction.TurnOff) || (Action == ControlAction.TurnOn))
                        {
                            errorStr = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_TURN;
                            bOK = false;
                        }
                    }
                }

                // This is checking if the operation is valid for the given data item.
                // Turn on/off must have flag(digital), reset must have sta/stp/rst, incr/decr must have a Num/Long.
                if (ValidateOperationAndType(Action, rootType, block, out errorStr))
                {
                    return true;
                }

                string blockNumStr = block.GetBlockNumberText();
                string diTypeStr = k.DIType2Text[DIRef.RootType];

                if (bPopupMsg)
                {
                    App.DebugAssert(false, errorStr);
                }
                else
                {
                    BuildInformation.AddMessageFW(CFCCompiler.Context, errorStr, diTypeStr, blockNumStr, Severity.Fault);
                }

                return false;
            }

            private bool ValidateOperationAndType(ControlAction op, DataItemType eType, CBlockBase block, out string csError)
            {
                csError = "";

                bool bOK = true;
                switch (op)
                {
                case ControlAction.TurnOn:
                case ControlAction.TurnOff:
                    if ((eType != DataItemType.Output) && (eType != DataItemType.Flag))
                    {
                        // A flagout item accepts TurnOn and TurnOff only in a flowchart that is in
                        // simulation. With no block given, a flagout is accepted.
                        if (eType != DataItemType.Input)
                        {
                            csError = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_TURN;
                            bOK = false;
                        }
                        else if (block != null)
                        {
                            CFlowchart pChart = block.Flowchart;
                            if (!pChart.Simulation)
                            {
                                csError = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_TURN;
                                bOK = false;
                            }
                        }
                    }
                    break;
                case ControlAction.PulseOneBit:
                    if (eType != DataItemType.Output)
                    {
                        csError = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_PULSE;
                        bOK = false;
                    }
                    break;
                case ControlAction.Start:
                case ControlAction.Stop:
                case ControlAction.Reset:
                    if (eType != DataItemType.Timer)
                    {
                        csError = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_RESET;
                        bOK = false;
                    }
                    break;
                case ControlAction.ClearAppend:
                case ControlAction.Increment:
                case ControlAction.Decrement:
                    // Clear, Incr and Decr accept Num and Long, plus any type whose OID entry has
                    // Num as its root type. The default type is excluded before the dictionary
                    // lookup is made.
                    if (eType != DataItemType.Number && eType != DataItemType.Register
                        && (eType == default(DataItemType) || k.DIType2OID[eType].RootType != DataItemType.Number))
                    {
                        csError = FlowWorks_Resources.IDS_INVALID_TYPE_FOR_INCR;
                        bOK = false;
                    }
                    break;
                // Any action outside the nine known ones throws instead of returning false. This
                // covers the (ControlAction)(-1) that a cleared node holds.
                default:
                    string message = "Invalid operation in Control block";
                    throw new LantalorValidateException(message);
                }
                return bOK;
            }

            public override string ToString()
            {
                // Action must be one of the nine mapped values. The value -1 set by Clear has no
                // entry, and the lookup would throw.
                return ActionToDisplayString[Action] + " \t" + DIRef.GetTagname();
            }

            public bool XRef(CBlockBase block, CXref xref)
            {
                string sAction = ActionToDisplayString[Action];
                return DIRef.XRefChart(xref, block.Flowchart.OID, block.OID, block.Number, sAction);
            }

            public void BuildListOfAllDI(List<CDataItem> diList)
            {
                DIRef.BuildListOfAllDI(diList); 
            }

            /** This function validates the current ControlNode against all of the others that come after it
             *   in the list of all ControlNodes.
             */
            public bool ValidateExpressionAmongOthers(List<ControlNode> nodeList, int nStartIndex, out string message, out Severity severity)
            {
                App.DebugAssert(nStartIndex < nodeList.Count && nStartIndex >= 0, "");
                App.DebugAssert(DIRef.DataItem != null, "");
                message  = "";
                severity = Severity.Information;

                // An array reference whose item has no dimensions cannot take an index. This is
                // rejected before the duplicate scan starts.
                if (DIRef.IsArrayEx && DIRef.DataItem.ArrayDims <= 0)
                {
                    message  = FlowWorks_Resources.ERROR_ARRAY_NEEDS_INDEX;
                    severity = Severity.Fault;
                    return false;
                }

                int nNumber = nodeList.Count;
                DataItemType eMyType   = DIRef.RootType;
                COID         MyDIOID   = DIRef.DataItem.OID;

                for (int i = nStartIndex + 1; i < nodeList.Count; i++)
                {
                    if (!DIRefsMatch(nodeList[i].DIRef, DIRef))
                    {
                        continue;
                    }

                    ControlNode pCtrlExp = nodeList[i];

                    // The rules depend on the item type. Flag, flagout and timer items may appear
                    // in only one action per block. For status-logic items, a Start may not be
                    // followed by another Start, a Stop or a Reset on the same item. For numeric
                    // items, an Increment or Decrement may not be followed by a Clear.
                    switch (eMyType)
                    {
                    case DataItemType.Input:
                    case DataItemType.Flag:
                    case DataItemType.Output:
                        message  = FlowWorks_Resources.IDS_FLAGOUT_USED_MORE_THAN_1;
                        severity = Severity.Fault;
                        return false;
                    case DataItemType.Timer:
                        if (Action == ControlAction.Start)
                        {
                            if (pCtrlExp.Action == ControlAction.Reset)
                            {
                                message  = FlowWorks_Resources.ERROR_CONTROL_RESET_AFTER_START;
                                severity = Severity.Fault;
                                return false;
                            }
                            if (pCtrlExp.Action == ControlAction.Stop)
                            {
                                message  = FlowWorks_Resources.ERROR_CONTROL_STOP_AFTER_START;
                                severity = Severity.Fault;
                                return false;
                            }
                            if (pCtrlExp.Action == ControlAction.Start)
                            {
                                message  = FlowWorks_Resources.ERROR_CONTROL_START_AFTER_START;
                                severity = Severity.Fault;
                                return false;
                            }
                        }
                        break;
                    case DataItemType.Register:
                    case DataItemType.Number:
                        if (pCtrlExp.Action == ControlAction.ClearAppend)
                        {
                            if ((Action == ControlAction.Increment) || (Action == ControlAction.Decrement))
                            {
                                message  = FlowWorks_Resources.ERROR_CONTROL_CLEAR_AFTER_INC_DEC;
                                severity = Severity.Fault;
                                return false;
                            }
                        }
                        break;
                    default:
                        break;
                    }    //switch
                }        // for
                return true;
            }

            /** This function 'compares' the two DIRefs. It returns true if their OIDs
             *   match and (assuming they're arrays) their Index[0]'s match as well.
             */
            private bool DIRefsMatch(CDataItemRef diRef1, CDataItemRef diRef2)
            {
                // Array references match when they have the same number of indices and the same
                // text for index 0. Indices after the first are not compared, so [1,2] and [1,3]
                // count as the same item.
                if (diRef1.DataItem.OID != diRef2.DataItem.OID)
                {
                    return false;
                }
                // The array test looks only at diRef1. Non-array references match on OID alone.
                if (!diRef1.IsArrayEx)
                {
                    return true;
                }
                if (diRef1.ArrayIndexList.Count != diRef2.ArrayIndexList.Count)
                {
                    return false;
                }
                string cs1 = diRef1.ArrayIndexList[0].ToString();
                string cs2 = diRef2.ArrayIndexList[0].ToString();
                return (cs1 == cs2);
            }
        }

        /// <summary>
        /// FieldToAction and ActionToDisplayString must stay exact inverses of each other, or
        /// parsing followed by GetExpressionString stops reproducing the input.
        /// </summary>
        private static readonly Dictionary<string, ControlAction>     FieldToAction = new Dictionary<string, ControlAction>
        { {"TurnOn", ControlAction.TurnOn},
          {"TurnOff", ControlAction.TurnOff},
          {"Pulse", ControlAction.PulseOneBit},
          {"Start", ControlAction.Start},
          {"Stop", ControlAction.Stop},
          {"Reset", ControlAction.Reset}, 
          {"Clear", ControlAction.ClearAppend},
          {"Incr", ControlAction.Increment}, 
          {"Decr", ControlAction.Decrement}
        };

        private static readonly Dictionary<ControlAction, string>     ActionToDisplayString = new Dictionary<ControlAction, string>
        { {ControlAction.TurnOn, "TurnOn"},
          {ControlAction.TurnOff, "TurnOff"},
          {ControlAction.PulseOneBit, "Pulse"},
          {ControlAction.Start, "Start"},
          {ControlAction.Stop, "Stop"},
          {ControlAction.Reset, "Reset"}, 
          {ControlAction.ClearAppend, "Clear"},
          {ControlAction.Increment, "Incr"}, 
          {ControlAction.Decrement, "Decr"}
        };

        /// <summary>
        /// Reset maps to Invalid because Tokenize builds Reset from clear and stop tokens, not from
        /// this table.
        /// </summary>
        private static readonly Dictionary<ControlAction, Token> ActionToToken = new Dictionary<ControlAction, Token>
        {
          {ControlAction.TurnOn, Token.SETBIT},
          {ControlAction.TurnOff, Token.CLRBIT} , 
          {ControlAction.PulseOneBit, Token.PULSEOUTPUTON} ,
          {ControlAction.Start, Token.SETBIT} , 
          {ControlAction.Stop, Token.CLRBIT} ,
          {ControlAction.ClearAppend, Token.SetDWORD} ,
          {ControlAction.Increment, Token.IncLONG} ,
          {ControlAction.Decrement, Token.DecLONG} ,
          {ControlAction.Reset, Token.NOOP} , 
        };

        /// <summary>
        /// The TurnOn and TurnOff lists here leave out Flagout, while ValidActionForDI includes it.
        /// Validate uses ValidActionForDI.
        /// </summary>
        private static readonly Dictionary<ControlAction, List<DataItemType>> ValidDIForAction = new Dictionary<ControlAction, List<DataItemType>>()
        { // These translate a control action to valid data items
          {ControlAction.TurnOn, new List<DataItemType> { DataItemType.Flag, DataItemType.Output } },
          {ControlAction.TurnOff, new List<DataItemType> { DataItemType.Flag, DataItemType.Output } },
          {ControlAction.PulseOneBit, new List<DataItemType> { DataItemType.Output } },
          {ControlAction.Start, new List<DataItemType> { DataItemType.Timer } },
          {ControlAction.Stop, new List<DataItemType> { DataItemType.Timer } },
          {ControlAction.Reset, new List<DataItemType> { DataItemType.Timer } },
          {ControlAction.ClearAppend, new List<DataItemType> { DataItemType.Number, DataItemType.Register, DataItemType.String } },
          {ControlAction.Increment, new List<DataItemType> { DataItemType.Number, DataItemType.Register, DataItemType.String } },
          {ControlAction.Decrement, new List<DataItemType> { DataItemType.Number, DataItemType.Register, DataItemType.String } },
        };

        /// <summary>
        /// Validate rejects any item type that is not a key in this table, and any action that is
        /// not in that type's list.
        /// </summary>
        private static readonly Dictionary<DataItemType, List<ControlAction>> ValidActionForDI = new Dictionary<DataItemType, List<ControlAction>>()  
        { {DataItemType.Flag, new List<ControlAction>{ControlAction.TurnOn, ControlAction.TurnOff} },
          {DataItemType.Input, new List<ControlAction>{ControlAction.TurnOn, ControlAction.TurnOff} },
          {DataItemType.Output, new List<ControlAction>{ControlAction.TurnOn, ControlAction.TurnOff, ControlAction.PulseOneBit} },
          {DataItemType.Timer, new List<ControlAction>{ControlAction.Start, ControlAction.Stop, ControlAction.Reset} },
          {DataItemType.Number, new List<ControlAction>{ControlAction.ClearAppend, ControlAction.Increment, ControlAction.Decrement} },
          {DataItemType.Register, new List<ControlAction>{ControlAction.ClearAppend, ControlAction.Increment, ControlAction.Decrement} },
          {DataItemType.String, new List<ControlAction>{ControlAction.ClearAppend, ControlAction.Increment, ControlAction.Decrement} },
        };

        public readonly List<ControlNode> ControlNodes = new List<ControlNode>();

        #endregion //NestedTypesAndClasses

        #region Methods
        //===================================================
        // Constructor(s) and Destructor(s):
        //===================================================

        public CControlExpression()
        {
            ControlNodes.Clear();
        }

        public CControlExpression(CBlockBase block) : base(block)
        {
            ControlNodes.Clear();
        }

        public CControlExpression(CExpressionBase expression) : base(expression)
        {
            /* Parse the block's expression. If an error occurs, we should notify someone and
                *  validation on this block will fail.
                */
            string csExpression = expression.Block.ExpressionString;
            // The return value is ignored, so a failed parse leaves only the nodes read before the
            // failure. Validation then runs on that partial list.
            ParseIntoExpression(csExpression);
        }
        //===================================================
        // Base class overrides:
        //===================================================

        public override void Empty()
        {
            ControlNodes.Clear();
        }

        public override bool IsEmpty()
        {
            return (ControlNodes.Count == 0);
        }
        /** Parses the expression (an exact copy of the c-style native format). Note that it doesn't
         *   attempt to continue parsing if an error is encountered. This is typically used when
         *   reading logicchart files containing item references.
         *   Returns true if the format is valid.
         */
        public override bool ParseIntoExpression(string csExpression)
        {
            ControlNodes.Clear();
            if (string.IsNullOrEmpty(csExpression))
            {
                return true;   // It's empty.
            }

            List<string> uOLIcode = App.SplitExpressionString(csExpression);
            App.DebugAssert(uOLIcode.Count >= 3 && uOLIcode[0] == "ActionList" && uOLIcode[1] == "(" && uOLIcode[uOLIcode.Count - 1] == ")", "Malformed Control expression");
            // The text must be at least ActionList ( ... ) with the final token a ')'. For
            // example, "ActionList()" splits into 3 tokens and parses to an empty list.
            if (uOLIcode.Count < 3 || uOLIcode[0] != "ActionList" || uOLIcode[1] != "(" || uOLIcode[uOLIcode.Count - 1] != ")")
            {
                return false;
            }

            int index = 2;

            // The loop stops before the closing ')' of ActionList. Each pass consumes seven
            // tokens: Action ( field , $ref ) and then a separator.
            while (index < uOLIcode.Count - 1)
            {
                // A valid-looking expression should have something here.
                App.DebugAssert(uOLIcode[index] == "Action", "No actions in ActionList.");
                if (uOLIcode[index] != "Action")
                {
                    return false;
                }
                index++;

                App.DebugAssert(uOLIcode[index] == "(", "No Action open parenthesis.");
                if (uOLIcode[index] != "(")
                {
                    return false;
                }
                index++;

                string field = uOLIcode[index];
                App.DebugAssert(FieldToAction.ContainsKey(field), "Invalid Action.");
                if (!FieldToAction.ContainsKey(field))
                {
                    return false;
                }

                ControlAction action = FieldToAction[field];
                index++;

                App.DebugAssert(uOLIcode[index] == ",", "Missing comma.");
                if (uOLIcode[index] != ",")
                {
                    return false;
                }
                index++;

                // Operands must be item references that start with '$', as in $ProjectLogs.bOn.
                string fieldRef = uOLIcode[index];
                App.DebugAssert(fieldRef[0] == '$', "Missing Action operand.");
                if (fieldRef[0] != '$')
                {
                    return false;
                }
                index++;

                App.DebugAssert(uOLIcode[index] == ")", "Missing Action close parenthesis.");
                if (uOLIcode[index] != ")")
                {
                    return false;
                }
                index++;

                CDataItemRef node = new CDataItemRef(fieldRef, FieldEncoding, Block?.OID) { FieldType = FieldType.None };
                ControlNodes.Add(new ControlNode(action, node));

                // Each Action(...) group must be followed by ',' or ')'. A text that ends after
                // the group, without the closing ')' of ActionList, is refused. Anything else
                // throws instead of returning false, so a caller has to handle both ways of failing.
                if (index == uOLIcode.Count)
                {
                    return false;
                }
                string next = uOLIcode[index++]; // should be , or )
                if (next != "," && next != ")") throw new LantalorParseException(FormatError("Malformed expression string."));
            }

            // The field type depends on the action and is set only after every node has been
            // parsed. Start and Stop address the local-init field, Reset addresses the value
            // field, and all other actions keep FIELD_TYPE_UNKNOWN.
            foreach (ControlNode controlNode in ControlNodes)
            {
                switch (controlNode.Action)
                {
                    case ControlAction.Start:
                    case ControlAction.Stop:
                        controlNode.DIRef.FieldType = FieldType.TimerEnable;
                        break;

                    case ControlAction.Reset:
                        controlNode.DIRef.FieldType = FieldType.TimerAccum;
                        break;
                    
                    default:
                        break;
                }
            }

            // In debug builds, a successful parse is checked in two ways: it must validate, and it
            // must rebuild to exactly the input text. Any change to the output format in
            // GetExpressionString has to keep this round trip intact.
            App.DebugAssert(Validate(ValidateMode.Parse), "");
            string compare = GetExpressionString();
            App.DebugAssert(compare == csExpression, "");
            return true;
        }
        /// <summary> Validates the expression. This is usually called before compiling code, but
        /// after the items have been loaded from the datafile; the expression is guaranteed
        /// to be syntactically correct if this function returns true. Note that the expression 
        /// can still be invalid in spite of this function returning true; it's tested against
        /// other detailed information for the current project.
        /// </summary>
        /// <param name="mode">ValidateMode.NORMAL will log errors to the build window and return immediately.
        /// ValidateMode.COLLECT will log all the errors and continue as long as possible. ValidateMode.Parse will popup
        /// on the first error.</param>
        public override bool Validate(ValidateMode mode)
        {
            // The error queue is cleared first, so it holds only the errors from this run of
            // validation. An expression with no block has no queue.
            Block?.ErrorQueue.Clear();

            // Check the locals and parameters in the expression to see if they're those specified for this block.
            if (!ValidateLocalsAndParams(mode, ControlNodes, false))
            {
                return false;
            }

            // An empty list counts as valid, because a new block has not been filled in yet. It is
            // logged as a warning only.
            if (ControlNodes.Count == 0)
            {
                // This is not really an error - Control node hasn't been filled in yet. Just log a warning
                string message = string.Format(FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, Block.Type);
                AddValidationError(mode, message, Severity.Warning);
                return true;
            }

            for (int i = 0; i < ControlNodes.Count; i++)
            {
                ControlNode pCtrlNode = ControlNodes[i];
                if (pCtrlNode.IsEmpty())
                {
                    continue;
                }

                DataItemType eType = pCtrlNode.DIRef.RootType;
                App.DebugAssert(eType != DataItemType.Array, "");
                // Array items are checked by their element type, so the lookup in ValidActionForDI
                // uses the element's type rather than DBIT_Array.
                if (eType == DataItemType.Array)
                {
                    eType = pCtrlNode.DIRef.ArrayType;
                }
                if (!ValidActionForDI.ContainsKey(eType))
                {
                    AddValidationError(mode, FlowWorks_Resources.ERROR_CONTROL_InvalidType, Severity.Fault);
                    return false;
                }
                if (!ValidActionForDI[eType].Contains(pCtrlNode.Action))
                {
                    AddValidationError(mode, FlowWorks_Resources.ERROR_CONTROL_InvalidAction, Severity.Fault);
                    return false;
                }

                // issue read block warning when changing timer
                if (pCtrlNode.Action == ControlAction.PulseOneBit)
                {
                    if (pCtrlNode.DIRef.RootType == DataItemType.Output)
                    {
                        // A pulse whose time (the initial value) is 0 only warns; this node and
                        // the ones after it are still checked.
                        if (pCtrlNode.DIRef.DataItem.InitialDataValue.lNumberTimerValue == 0)
                        {
                            AddValidationError(mode, FlowWorks_Resources.WARNING_CONTROL_ZERO_PULSETIME, Severity.Warning);
                        }
                    }
                }

                // Each node is compared only with the nodes that follow it. Every pair is
                // therefore checked once, and the earlier node's action decides which message is
                // raised.
                if (!pCtrlNode.ValidateExpressionAmongOthers(ControlNodes, i, out string message, out Severity severity))
                {
                    AddValidationError(mode, message, severity);
                    return false;
                }
            }
            return true;
        }

        public override string GetExpressionString()
        {
            StringBuilder expression = new StringBuilder();

            #region 10.0

            expression.Append("ActionList(");

            foreach (ControlNode controlNode in ControlNodes)
            {
                expression.Append("Action");
                expression.Append('(');
                expression.Append(ActionToDisplayString[controlNode.Action]);
                expression.Append(',');
                expression.Append(controlNode.DIRef.GetStringForControlExpression());
                expression.Append(')');
                // A comma follows every action, and the last one is removed below. The Count check
                // prevents removing the '(' of "ActionList(" when the list is empty, which gives
                // "ActionList()".
                expression.Append(','); 
            }
            if (ControlNodes.Count > 0)
            {
                expression.Remove(expression.Length - 1, 1); // Remove the last ,
            }
            expression.Append(')');

            #endregion //10.0

            return expression.ToString();
        }

        private bool ValidateLocalsAndParams(ValidateMode mode, List<ControlNode> ctrlListPtr, bool bPopupMsg)
        {
            // This can happen when validating blocks loaded from clipboard.
            if (Block == null) return true;     // setup return code

            // Nodes are walked from last to first, and the walk stops at the first one that fails.
            // That means the error reported belongs to the last invalid node in the list.
            for (int i = ControlNodes.Count - 1; i >= 0; --i)
            {
                if (ControlNodes[i].IsEmpty())
                    continue;
                if (!ControlNodes[i].ValidateLocalsAndParams(mode, Block, bPopupMsg))
                    return false;
            }
            return true;
        }

        public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
        {
            insideStrings.Clear();
            outsideStrings.Clear();

            foreach (ControlNode controlNode in ControlNodes)
            {
                // A reference whose item was deleted shows no tag name.
                string displayString = ActionToDisplayString[controlNode.Action] + "\t" + controlNode.DIRef.GetTagname();
                insideStrings.Add(displayString);
                string displayString2 = controlNode.DIRef.GetLogicalID();
                outsideStrings.Add(displayString2);
            }
            return true;
        }

        /// <summary> Converts the ControlNode into a byte string, and sets it on the Block. Used
        /// to execute S-Code in the CFCEngine.
        /// </summary>
        public override void Tokenize(CLantalorStack tokenStack)
        {
            if (ControlNodes.Count == 0) return;
            // An empty list returns before SetStartCount, so a block with no actions adds nothing
            // at all to the stack.
            tokenStack.SetStartCount();
            foreach (ControlNode controlNode in ControlNodes)
            {
                switch (controlNode.Action)
                {
                    case ControlAction.TurnOn:
                    case ControlAction.TurnOff:
                    case ControlAction.PulseOneBit:
                        tokenStack.Add(ActionToToken[controlNode.Action]);
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        break;

                    case ControlAction.Start:
                    case ControlAction.Stop:
                        tokenStack.Add(ActionToToken[controlNode.Action]);
                        // Start and Stop always tokenize against the local-init field. This
                        // assignment overwrites whatever FieldType the reference held before, and
                        // the change persists on the node after tokenizing.
                        controlNode.DIRef.FieldType = FieldType.TimerEnable;
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        // Reset is emitted as three steps on the same item: clear its value to 0,
                        // stop it through the local-init field, then stop it through the
                        // rest-value field. The clear comes first so the value is zero before
                        // either stop runs. ActionToToken maps Reset to Token.NOOP, so this
                        // case must never go through that table.
                        break;

                    case ControlAction.Reset:
                        tokenStack.Add(Token.SetDWORD);
                        controlNode.DIRef.FieldType = FieldType.TimerAccum;
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        tokenStack.AddUInt32(0);
                        tokenStack.Add(Token.CLRBIT);
                        controlNode.DIRef.FieldType = FieldType.TimerEnable;
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        tokenStack.Add(Token.CLRBIT);
                        // This leaves the reference's FieldType as rest-value once tokenizing
                        // ends, so any code that reads FieldType after Tokenize sees the changed
                        // value. The clear sets the value field again, so each run clears it.
                        controlNode.DIRef.FieldType = FieldType.TimerDone;
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        break;

                    case ControlAction.ClearAppend:
                        // Long items get the append form of clear with a 16-bit zero operand.
                        // Every other type gets the plain clear with a 32-bit zero operand. The
                        // operand width must match the token, or the runtime reads the following
                        // bytes out of step.
                        if (controlNode.DIRef.RootType == DataItemType.Register)
                        {
                            tokenStack.Add(Token.SetWORD);
                            controlNode.DIRef.TokenizeItemRef(tokenStack);
                            tokenStack.AddUInt16(0);
                        }
                        else
                        {
                            tokenStack.Add(Token.SetDWORD);
                            controlNode.DIRef.TokenizeItemRef(tokenStack);
                            tokenStack.AddUInt32(0);
                        }
                        break;

                    case ControlAction.Increment:
                        // Long items use the append form of increment. All other types use the
                        // plain form, and neither form carries an operand.
                        Token token1 = controlNode.DIRef.RootType == DataItemType.Register ? Token.IncSWORD : Token.IncLONG;
                        tokenStack.Add(token1);
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        break;

                    case ControlAction.Decrement:
                        Token token2 = controlNode.DIRef.RootType == DataItemType.Register ? Token.DecSWORD : Token.DecLONG;
                        tokenStack.Add(token2);
                        controlNode.DIRef.TokenizeItemRef(tokenStack);
                        break;

                    default:
                        break;
                }    //switch
            }        //for
        }

        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
        {
            return OffsetDataItems(pOffsetInfo, ControlNodes.ConvertAll<CItemRef>(controlNode => controlNode.DIRef));
        }

        /** Builds a list of all of the data items used in the various relations. This is so we
         *   can increase the read or write count when necessary.
         */
        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray)
        {
            if (ControlNodes == null)
            {
                return;
            }
            foreach (ControlNode controlNode in ControlNodes)
            {
                controlNode.BuildListOfAllDI(pDIArray);
            }
        }

        public override void XRef(CXref xref)
        {
            foreach (ControlNode controlNode in ControlNodes)
            {
                controlNode.XRef(Block, xref);
            }
        }

        //======================================================================================

        public override bool Refresh()
        {
            return true;    // setup return code
        }

        /** This function is used to determine whether or not the Simulation block will be disabled.
         */
        public override bool IsSimulationExpression()
        {
            foreach (ControlNode controlNode in ControlNodes)
            {
                // A TurnOn or TurnOff on a flagout item makes the whole expression a simulation
                // expression, which matches the simulation-only rule in ValidateOperationAndType.
                if (controlNode.Action == ControlAction.TurnOn || controlNode.Action == ControlAction.TurnOff)
                {
                    if (controlNode.DIRef.RootType == DataItemType.Input)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion // Methods
    }
}
