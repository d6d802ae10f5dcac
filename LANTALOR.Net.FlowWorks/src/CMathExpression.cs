/*
 * Turns a flowchart block's expression string into bytecode for a calc (assignment) or compare
 * expression. ParseIntoExpression runs the stages in a fixed order: scan tokens into infix nodes,
 * rewrite every mid call into a mid/span form, reorder to postfix with a shunting-yard pass, build
 * a MathTree over those nodes, then give each node its input, math and output types. Tokenize must
 * come after parsing because it walks PostfixList and reads those types to choose load hints,
 * operation tokens and conversions. Static tables, filled once in the static constructor, map
 * operator text, per-operator precedence and types, type-qualified operation tokens, and date/time
 * run-time ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using COID = LANTALOR.Net.Utilities.COID;

#pragma warning disable 1591
namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Calc versus compare behaviour is chosen by the runtime subclass, not by a flag passed in.
    /// The node lists are rebuilt on each ParseIntoExpression call, so one instance holds one
    /// parsed expression at a time.
    /// </summary>
    public class CMathExpression : CExpressionBase
    {
        /// <summary>
        /// Static description of one operator, read from OperatorInfo. SetConversionSpecs looks it
        /// up for each non-operand postfix node and reads MathType in its assignment case.
        /// </summary>
        public struct MathOpInfo
        {
            public int Precedence;
            public NodeType Type;

            public int ArgumentCount;
            public MathType MathType;
            public MathType LoadType;
            public CompareToken CompareToken;

            /// <summary>
            /// The argument order differs from the field order: the fourth argument (nodeIn) fills
            /// LoadType and the fifth (nodeMath) fills MathType. The table rows in
            /// InitializeOperatorInfoMap follow this order.
            /// </summary>
            public MathOpInfo(int precedence, NodeType type, int argumentCount, MathType nodeIn, MathType nodeMath, CompareToken compToken)
            {
                MathType = nodeMath;
                Type = type;
                LoadType = nodeIn;
                Precedence = precedence;
                ArgumentCount = argumentCount;
                CompareToken = compToken;
            }

            public override string ToString()
            {
                return $"Type-{MathType}, Hint-{LoadType}, Compare-{CompareToken}, Precedence-{Precedence}, #Params-{ArgumentCount}";
            }
        }

        /// <summary>
        /// Dictionary key for MathOp2Token that packs an operand type, a flag and an operator into
        /// one uint. Because the struct's only field is val, two keys made from the same three
        /// inputs compare equal and hash alike under the default struct equality, which is what the
        /// dictionary lookups rely on.
        /// </summary>
        public struct TokenKey
        {
            private readonly uint val;
            public TokenKey(MathType mathType, bool caseSensitive, MathOperator mathOperator)
            {
                // The flag takes bit 24, the math type bits 16 and up, and the operator the low
                // bits. For example, flag set, type 3 and operator 5 give 0x01000000 + 0x30000 + 5
                // = 0x01030005. Keys stay distinct only while the operator value is below 0x10000
                // and the type value below 0x100, because the parts are added rather than masked.
                val = (caseSensitive ? 0x0100_0000U : 0) + ((uint)mathType << 16) + (uint) mathOperator;
            }
            public override string ToString()
            {
                // Shows the packed value in hex, e.g. 0x1030005 for the example above, which makes
                // keys readable in a debugger.
                return $"0x{val:x}";
            }
        }

        #region Fields
        /// <summary>
        /// Maps lower-case operator and function text to an operator; both GetInfixList overloads
        /// use it to decide whether a token is an operator.
        /// </summary>
        public static readonly Dictionary<string, MathOperator> String2MathOp;
        /// <summary>
        /// Reverse text table. Several operators share text: unaryMinus and subtract both map to
        /// "-", and assignment and equality both map to "=".
        /// </summary>
        public static readonly Dictionary<MathOperator, string> MathOp2String;
        /// <summary>
        /// Operation tokens keyed by the node's input type, a case flag and the operator. For
        /// example, add with input Dword gives ADDD, and with Float gives ADDF.
        /// </summary>
        public static readonly Dictionary<TokenKey, Token> MathOp2Token;
        /// <summary>
        /// Precedence, node kind, argument count and types for each operator. A lookup for an
        /// operator missing here throws KeyNotFoundException in SetConversionSpecs.
        /// </summary>
        public static readonly Dictionary<MathOperator, MathOpInfo> OperatorInfo;

        #endregion

        /// <summary>
        /// Pairs a run-time id with a data item type for one date or time operator.
        /// </summary>
        public struct DateTimeInfo
        {
            public DataItemType DIType;
            public CRTID RTID;

            public DateTimeInfo(CRTID rtid, DataItemType diType)
            {
                DIType = diType;
                RTID = rtid;
            }
        }

        /// <summary>
        /// TokenizeOperation reads the RTID of this table to emit a LoadDWORD followed by the raw
        /// 32-bit id for second, minute, hour, day, dayOfWeek, month and year.
        /// </summary>
        public static readonly Dictionary<MathOperator, DateTimeInfo> MathOpToDateTimeInfo;
        /// <summary>
        /// Calc for CCalcExpression instances, Compare for every other subclass; set in
        /// ParseIntoExpression.
        /// </summary>
        private enum ExpressionType { Calc, Compare }
        /// <summary>
        /// Nodes exactly as scanned; null means the expression is empty. The mid rewrite copies its
        /// operand nodes into a new list, so these operand objects are shared with the postfix
        /// list.
        /// </summary>
        protected List<CMathNode> InfixList;
        /// <summary>
        /// Either the same list object as InfixList, when there is no mid, or a new list in which
        /// each mid call has its last two arguments wrapped in a span call.
        /// </summary>
        protected List<CMathNode> InfixListWithSpan;
        /// <summary>
        /// Evaluation order produced by GetPostfixList. Tokenize, XRef and SetConversionSpecs all
        /// walk it front to back.
        /// </summary>
        protected List<CMathNode> PostfixList;
        protected MathTree ExpressionTree;
        /// <summary>
        /// Read by Tokenize and by SetConversionSpecs' relational branch, so it must be set before
        /// either runs.
        /// </summary>
        private ExpressionType _expressionType;
        #region Properties

        /// <summary>
        /// Exposes the scanned infix nodes, not the span-rewritten list; BuildListOfAllDI walks it.
        /// </summary>
        public List<CMathNode> Nodes => InfixList;

        #endregion

        /// <summary>
        /// Each dictionary is created right before its initializer, because the initializers call
        /// Add on the static field. Add throws on a duplicate key, so every table entry must be
        /// unique.
        /// </summary>
        static CMathExpression()
        {
            String2MathOp = new Dictionary<string, MathOperator>();
            InitializeString2MathOpMap();
            MathOp2String = new Dictionary<MathOperator, string>();
            InitializeMathOp2StringMap();
            MathOp2Token = new Dictionary<TokenKey, Token>();
            InitializeMathOp2TokenMap();
            OperatorInfo = new Dictionary<MathOperator, MathOpInfo>();
            InitializeOperatorInfoMap();
            MathOpToDateTimeInfo = new Dictionary<MathOperator, DateTimeInfo>();
            InitializeMathOpToDateTimeInfoMap();
        }

        #region Constructors

        public CMathExpression() { /* required so builder class can create empty objects. */ }
        public CMathExpression(CBlockBase block) : base(block) { }
        public CMathExpression(CExpressionBase expression) : base(expression) { }

        #endregion

        #region Public methods

        /// <summary>
        /// Empties any existing data from the expression.
        /// </summary>
        public override void Empty()
        {
            // IsEmpty tests only InfixList, so clearing it is what marks the expression empty.
            // InfixListWithSpan is left as it was.
            InfixList = null;
            PostfixList = null;
            ExpressionTree = null;
        }

        public override bool IsEmpty()
        {
            // True after Empty(), after parsing the empty string, or when the splitter yields no
            // tokens, since GetInfixList then returns null.
            return InfixList == null;
        }

        /// <summary>
        /// Parses a comma delimited string into the expression pieces consisting of constants, DIs, operators and functions.
        /// </summary>
        /// <param name="csExpression">The expression string to parse.</param>
        /// <returns>true if successful</returns>
        public override bool ParseIntoExpression(string csExpression)
        {
            // An empty string leaves the expression empty.
            Empty();
            if (csExpression == "")
                return true;
            // Scanning comes first; the rewrite and postfix stages below read the list it stores.
            InfixList = GetInfixList(csExpression);
            // The mid rewrite must run before postfix conversion, because the shunting-yard pass
            // needs span as an ordinary two-argument function call.
            InfixListWithSpan = GetInfixListWithSpan();
            PostfixList = GetPostfixList(InfixListWithSpan);
            // Set before the tree and conversion steps, because SetConversionSpecs chooses between
            // compare and calc relational typing from this value.
            _expressionType = (this is CCalcExpression) ? ExpressionType.Calc : ExpressionType.Compare;
            // The tree is built over the same node objects as PostfixList. SetConversionSpecs
            // reads each node's leaves, so it runs only after the tree exists.
            ExpressionTree = new MathTree(PostfixList);
            SetConversionSpecs();
            // Returns true on every path that completes. A stage that meets input it cannot handle
            // throws instead; for example, an unbalanced ")" makes Stack.Peek throw in
            // GetPostfixList.
            return true;        
        }

        public override bool Validate(ValidateMode mode)
        {
            return true;
        }

        public override string GetExpressionString()
        {
            return "";
        }
        public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
        {
            return true;
        }

        /// <summary>
        /// Converts the postfix list into a list of compiled token values which are pushed
        /// onto the tokenStack.
        /// </summary>
        /// <param name="tokenStack"></param>
        public override void Tokenize(CLantalorStack tokenStack)
        {
            // Marks where this expression's tokens begin on the shared stack. TokenizeOperation
            // sets its own start mark for each operation it emits.
            tokenStack.SetStartCount();
            // With no postfix nodes, only the begin/end evaluation pair is written and nothing
            // lies between them.
            if (PostfixList.Count == 0)
            {
                //Not yet defined expression code.
                tokenStack.AddUInt16((UInt16)Token.BeginExpressionEval);
                tokenStack.AddUInt16((UInt16)Token.EndExpressionEval);
                return;
            }
            // Case-insensitive handling applies only when the project flag is set, this is a
            // compare expression, and the first postfix node is a constant string. For example,
            // the postfix form 'abc' $S lcase = qualifies. In that case the first operator or
            // function met in the loop is skipped if it is lcase, and the flag is cleared after
            // that first operator or function whatever it was.
            bool ciFlag = App.ProjInfo.Settings.HasFlag(eProjFlags.CaseInsensitiveDI) && this is CCompareExpression &&
                          PostfixList[0].IsOperand && PostfixList[0].OperandRef.IsConstRef && PostfixList[0].OperandRef.IsString;
            CMathNode assignmentNode = null;
            int nodeIndex = 0;
            bool hasAssgnNodeHas2Leaves = false;
            bool isStrExpr = false;
            // In a calc expression the first postfix node is the store target. It is taken out of
            // the loop here and written only when the assignment node is reached, after the
            // right-hand side has been computed.
            if (_expressionType == ExpressionType.Calc)
            {
                // if we are tokenizing an assignment, first node is an operand and second is an assignment operator: word := dword [1]
                // It can also be 3 operands if type conversion is <word|dword> := <anytype>
                assignmentNode = PostfixList[nodeIndex];
                ++nodeIndex;
                // Exactly three postfix nodes means target, one source operand and the assignment,
                // e.g. $W = $D gives [$W, $D, =]. Only this shape gets
                // TokenizeAssignmentConversion and the extra load hints below.
                hasAssgnNodeHas2Leaves = PostfixList.Count == 3;
            }
            for (; nodeIndex < PostfixList.Count; ++nodeIndex)
            {
                var node = PostfixList[nodeIndex];
                if (node.IsAssignment)
                {
                    // Compare expressions have no assignmentNode, so an assignment node there
                    // emits nothing.
                    if (assignmentNode != null)
                    {
                        // Converts the single source value to the target's type before the store.
                        // Longer right-hand sides are converted by TokenizeConversion on their
                        // last operation instead.
                        if(hasAssgnNodeHas2Leaves)
                            TokenizeAssignmentConversion(tokenStack, node);
                        var hint = MathType2LoadHint(assignmentNode);
                        assignmentNode.OperandRef.TokenizeStandardStore(tokenStack, true, hint);
                    }
                }
                else if (node.IsOperand)
                {
                    // True when the next postfix node also loads a value, either another operand
                    // or a no-argument function such as hours. The load is then told to add its
                    // load op, and the value loaded here is kept while the next one is fetched.
                    bool addLoadOp = (PostfixList[nodeIndex+1].IsOperand || PostfixList[nodeIndex + 1].IsNoParamFunction);
                    // A node flagged with a new hint type keeps its stored hint. Otherwise
                    // MathType2LoadHint derives one, and that function still returns the stored
                    // hint first when it is not None.
                    var loadHint = (node.HasNewHintType) ? node.LoadHint : MathType2LoadHint(node);
                    // For the single-operand assignment, Word sources get LdWord and StringChar
                    // sources get LdByte added to the hint. ORing None leaves the hint unchanged.
                    if (hasAssgnNodeHas2Leaves)
                    {
                        switch (node.NodeMath)
                        {
                            case MathType.Word:
                                loadHint |= LoadHint.LdWord;
                                break;
                            case MathType.StringChar:
                                loadHint |= LoadHint.LdByte;
                                break;
                            default:
                                loadHint |= LoadHint.None;
                                break;
                        }
                    }
                    else if (_expressionType == ExpressionType.Calc)
                    {
                        if (node.NodeMath == MathType.Word)
                            loadHint |= LoadHint.LdWord;
                    }

                    node.OperandRef.TokenizeStandardLoad(tokenStack, addLoadOp, loadHint);
                    // In a compare, an array operand loaded with the CxDword hint is followed by
                    // DWORDTOFLOAT, so the value enters the float compare as a float.
                    if (_expressionType == ExpressionType.Compare && node.OperandRef.BaseType == DataItemType.Array
                        && loadHint == LoadHint.CxDword)
                    {
                        tokenStack.Push(Token.DWORDTOFLOAT); 
                    }
                    // Remembers whether the most recent operand was a string. The
                    // no-argument-function check below uses this to choose PushString over PUSH.
                    isStrExpr = node.IsString; 
                }
                else if (node.IsOperator || node.IsFunction)
                {
                    // The lcase is dropped only while ciFlag is still set, that is, when it is the
                    // first operator or function in postfix order of a case-insensitive compare.
                    // The relational node was already marked CaseInsensitive during scanning, so
                    // the compare token carries the case handling instead.
                    if (!(node.Operator == MathOperator.lcase & ciFlag))
                    {
                        TokenizeOperation(tokenStack, node);
                        TokenizeConversion(tokenStack, node);
                    }

                    ciFlag = false;
                    // Before a following no-argument function, the result so far is pushed. The
                    // push kind comes from the type of the last operand loaded, not from this
                    // node's output type.
                    if (PeekNextNode(nodeIndex)?.IsNoParamFunction ?? false)
                    {
                        if (isStrExpr)
                            tokenStack.Add(Token.PushString);
                        else
                            tokenStack.Add(Token.PUSH);
                    }

                    // Before a following operand load, the result so far is pushed. Here the push
                    // kind comes from this node's own output type, e.g. PushString after a left()
                    // whose NodeOut is String.
                    if (PeekNextNode(nodeIndex)?.IsOperand ?? false)
                    {
                        if (node.NodeOut == MathType.String)
                            tokenStack.Add(Token.PushString);
                        else
                            tokenStack.Add(Token.PUSH);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns null past the end of the postfix list, so callers can use null-conditional
        /// access at the last node.
        /// </summary>
        CMathNode PeekNextNode(int i)
        {
            if (!(i + 1 < PostfixList.Count))
                return null;
            return PostfixList[i + 1];
        }

        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
        {
            // A never-parsed or empty expression has no data items to offset and reports success.
            if (InfixList == null)
                return true;
            // Only operand nodes carry item references. Offsetting through InfixList also reaches
            // the nodes used by the postfix list, because the mid rewrite reuses the same operand
            // objects.
            return OffsetDataItems(pOffsetInfo, InfixList.Where(node => node.IsOperand).Select(node => node.OperandRef));
        }

        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
        {
            // Both output lists are cleared first, so the result reflects only this expression.
            // The modifier list may be null; it is only cleared and never filled.
            pDIArray.Clear();
            pModifierArray?.Clear();
            if (Nodes == null)
                return;
            foreach (CMathNode node in Nodes)
            {
                // Each data item appears once, in order of first reference. For example, $A + $A *
                // $B yields [A, B].
                if(node.IsDataItem)
                {
                    // The cast relies on IsDataItem being true only for nodes whose OperandRef is
                    // a CDataItemRef.
                    var diRef = (CDataItemRef) node.OperandRef;
                    var dataItem = diRef.DataItem;
                    if (!pDIArray.Contains(dataItem))
                        pDIArray.Add(dataItem);
                }
            }
        }

        /// <summary>
        /// Adds cross-reference info to the xref object
        /// </summary>
        /// <param name="xref">The xref object to add to</param>
        public override void XRef(CXref xref)
        {
            if (PostfixList == null || PostfixList.Count == 0)
                return;
            // Every postfix list produced by GetPostfixList starts with an operand, since operands
            // are emitted as soon as they are read.
            App.DebugAssert(PostfixList[0].IsOperand);
            // skip the first one if it is the RESULTS DI of a calc block
            int nStart = 0;
            // In a calc block the first postfix node is the store target. It is recorded once as
            // "Results", and the loop starts after it so it is not also recorded as an "Operand".
            // The check uses the block's type, not the expression's subclass.
            if (Block.Type == BlockType.Calc)
                PostfixList[nStart++].OperandRef.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, "Results");
            for (int i = nStart; i < PostfixList.Count; ++i)
            {
                if (PostfixList[i].IsOperand)
                    PostfixList[i].OperandRef.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, "Operand");
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Scans the expression string and converts each value into a CExpressionCode-derived object. This returns
        /// an infix expression representing the equation to evaluate.  Unary operators such as "+" are changed to
        /// POS enum to simplify parsing.
        /// </summary>
        /// <param name="csExpression">The expression string to scan</param>
        /// <returns>A list of infix expression codes</returns>
        public virtual List<CMathNode> GetInfixList(string csExpression)
        {
            // Paren depth is reset before any node is created, so the ParenDepth values read later
            // by the mid rewrite count from this expression only.
            CMathNode.ResetParenDepth();
            // Once lcase has been scanned, every later relational operator is marked
            // case-insensitive. A relational operator scanned before the lcase is not marked.
            bool ciFlag = false; //set to true if the LCASE_Function is scanned
            var tokenArray = App.SplitExpressionString(csExpression); // array of "code" values
            // No tokens gives null rather than an empty list; InfixList is then null and IsEmpty
            // reports true.
            if (tokenArray.Count == 0)
            {
                return null;
            }

            var infixList = new List<CMathNode>();
            int index = 0;
            CMathNode operand;
            switch (this)
            {
                // A calc expression's first token is always its target: a "$" token becomes a data
                // item operand, anything else a named node.
                case CCalcExpression _:
                    // First value in expression is a DI
                    if (tokenArray[0].StartsWith("$"))
                    {
                        var tokenDataItemRef = new CDataItemRef(tokenArray[index], FieldEncoding, Block?.OID);
                        operand = new CMathNode(tokenDataItemRef);
                    }
                    else
                    {
                        operand = new CMathNode(tokenArray[0]);
                    }

                    infixList.Add(operand);
                    ++index;
                    // assignment operator immediately follows the DI
                    if (tokenArray.Count > 1 && tokenArray[1] == "=")
                    {
                        infixList.Add(new CMathNode(MathOperator.assignment));
                        ++index;
                    }

                    break;
                // A leading "=" in a compare expression is consumed here, so it never reaches the
                // operator table as equality.
                case CCompareExpression _ when tokenArray[0] == "=":
                    // '=' symbol at start of compare expression is documented'
                    ++index;
                    break;
            }

            //Not empty, so we have tokens to parse
            while (index < tokenArray.Count)
            {
                string token = tokenArray[index++];
                // Unless the token with only its first letter lower-cased already matches a key,
                // it is fully lower-cased, so operator lookup ignores case.
                var tokenLowered = token.Substring(0,1).ToLower() + token.Substring(1);
                // For example, "Sin" becomes "sin" and matches. "SIN" becomes "sIN", misses, and
                // is retried as "sin". "keyPress" keeps its capital P and matches its mixed-case
                // key on the first try.
                if (!String2MathOp.ContainsKey(tokenLowered))
                    tokenLowered = tokenLowered.ToLower();
                // Constants are recognised before the operator lookup, so numeric text never
                // reaches the table. A token counts as a constant when it starts with a quote,
                // starts with "|~", or starts with a digit or "." without being exactly ".".
                // Because && binds tighter than ||, "." is excluded only from the digit test.
                // Examples: "3.5" and ".5" are constants, "." is not.
                if (token.StartsWith("'") || token.StartsWith(@"|~") || token != "." && "0123456789.".Contains(token.Substring(0, 1)))
                {
                    var constDataItemRef = new CConstItemRef(token);
                    var value = new CMathNode(constDataItemRef);
                    infixList.Add(value);
                }
                else if (token.StartsWith("$"))
                {
                    // it contains a DataItem
                    var tokenDataItemRef = new CDataItemRef(token, FieldEncoding, Block?.OID);
                    operand = new CMathNode(tokenDataItemRef);
                    infixList.Add(operand);
                }
                else if (String2MathOp.ContainsKey(tokenLowered))
                {
                    // it is an operator
                    var op = String2MathOp[tokenLowered];
                    ciFlag |= op == MathOperator.lcase;
                    switch (op)
                    {
                        // + and - become unary when they follow an operator, a comma or an open
                        // paren. For example, 3 * - 2 gives a unaryMinus, which
                        // RemoveConstantUnaryOperators then folds into the constant -2.
                        case MathOperator.add:
                        case MathOperator.subtract:
                            var prevNode = infixList[infixList.Count - 1];
                            var node = new CMathNode(op);
                            if (prevNode.IsOperator || prevNode.IsComma || prevNode.IsOpenParen)
                            {
                                node = new CMathNode(op == MathOperator.add
                                    ? MathOperator.unaryPlus
                                    : MathOperator.unaryMinus);
                            }

                            infixList.Add(node);
                            break;
                        case MathOperator.greaterThan:
                        case MathOperator.lessThan:
                        case MathOperator.gteq:
                        case MathOperator.lteq:
                        case MathOperator.equality:
                        case MathOperator.inequality:
                            // Carries the case flag to the compare node; TokenizeOperation honours
                            // it only in compare expressions.
                            node = new CMathNode(op);
                            node.CaseInsensitive = ciFlag;
                            infixList.Add(node);
                            break;
                        case MathOperator.time:
                        case MathOperator.second:
                        case MathOperator.minute:
                        case MathOperator.hour:
                        case MathOperator.date:
                        case MathOperator.day:
                        case MathOperator.dayOfWeek:
                        case MathOperator.month:
                        case MathOperator.year:
                            node = new CMathNode(op);
                            infixList.Add(node);
                            // on date and time functions, the parameter parens are skipped
                            if (index < (tokenArray.Count - 2) && tokenArray[index + 1] == "(")
                                index += 2;
                            break;
                        default:
                            node = new CMathNode(op);
                            infixList.Add(node);
                            break;
                    }
                }
                else
                {
                    // treat as a function or unknown item
                    var node = new CMathNode(token);
                    infixList.Add(node);
                }
            }
            // Folding runs on the finished infix list so that every unaryMinus has already been
            // decided from its neighbours.
            RemoveConstantUnaryOperators(infixList);
            return infixList;
        }

        //overload for use by builder.
        public static List<CMathNode> GetInfixList(string csExpression, COID.FieldEncode fieldEncoding, COID contextOID)
        {
            // Scans without the calc target handling or the leading "=" skip, using the field
            // encoding and context OID supplied by the caller. A "=" in second position is
            // therefore looked up as equality here, not assignment.
            CMathNode.ResetParenDepth();
            bool ciFlag = false; //set to true if the LCASE_Function is scanned
            var tokenArray = App.SplitExpressionString(csExpression); // array of "code" values
            if (tokenArray.Count == 0)
            {
                return null;
            }

            CMathNode operand;
            var infixList = new List<CMathNode>();
            int index = 0;
            //Not empty, so we have tokens to parse
            while (index < tokenArray.Count)
            {
                string token = tokenArray[index++];
                // Only the first character is lower-cased here. Unlike the instance overload there
                // is no fully lower-cased retry, so "SIN" matches there but not here.
                var tokenLowered = token.Substring(0, 1).ToLower() + token.Substring(1);
                
                if (token.StartsWith("'") || token.StartsWith(@"|~") || token != "." && "0123456789.".Contains(token.Substring(0, 1)))
                {
                    var constDataItemRef = new CConstItemRef(token);
                    var value = new CMathNode(constDataItemRef);
                    infixList.Add(value);
                }
                else if (token.StartsWith("$"))
                {
                    // it contains a DataItem
                    var tokenDataItemRef = new CDataItemRef(token, fieldEncoding, contextOID);
                    operand = new CMathNode(tokenDataItemRef);
                    infixList.Add(operand);
                }
                else if (String2MathOp.ContainsKey(tokenLowered))
                {
                    // it is an operator
                    var op = String2MathOp[tokenLowered];
                    ciFlag |= op == MathOperator.lcase;
                    switch (op)
                    {
                        case MathOperator.add:
                        case MathOperator.subtract:
                            var prevNode = infixList[infixList.Count - 1];
                            var node = new CMathNode(op);
                            if (prevNode.IsOperator || prevNode.IsComma || prevNode.IsOpenParen)
                            {
                                node = new CMathNode(op == MathOperator.add
                                    ? MathOperator.unaryPlus
                                    : MathOperator.unaryMinus);
                            }

                            infixList.Add(node);
                            break;
                        case MathOperator.greaterThan:
                        case MathOperator.lessThan:
                        case MathOperator.gteq:
                        case MathOperator.lteq:
                        case MathOperator.equality:
                        case MathOperator.inequality:
                            node = new CMathNode(op);
                            node.CaseInsensitive = ciFlag;
                            infixList.Add(node);
                            break;
                        case MathOperator.time:
                        case MathOperator.second:
                        case MathOperator.minute:
                        case MathOperator.hour:
                        case MathOperator.date:
                        case MathOperator.day:
                        case MathOperator.dayOfWeek:
                        case MathOperator.month:
                        case MathOperator.year:
                            node = new CMathNode(op);
                            infixList.Add(node);
                            // Unlike the instance overload, two tokens are always skipped after a
                            // date/time function. If fewer remain, index passes the end and the
                            // loop stops.
                            index += 2;
                            break;
                        default:
                            node = new CMathNode(op);
                            infixList.Add(node);
                            break;
                    }
                }
                else
                {
                    // treat as a function or unknown item
                    var node = new CMathNode(token);
                    infixList.Add(node);
                }
            }
            RemoveConstantUnaryOperators(infixList);
            return infixList;
        }

        /// <summary>
        /// Searches the infix list for a unary minus followed by a constant and replaces the two with a single negated constant.
        /// </summary>
        /// <param name="infixList"></param>
        static void RemoveConstantUnaryOperators(List<CMathNode> infixList)
        {
            // Walks from the end backwards so that RemoveAt only shifts entries that have already
            // been checked. Index 0 is never examined as a constant, since a constant there has no
            // preceding operator.
            int i = infixList.Count - 1;
            while (i > 0)
            {
                // Only a unaryMinus node before a constant triggers NegateValue; a not stays in the
                // list as an operator. For example, NEG followed by 5 becomes the single constant -5.
                if (infixList[i].IsConstant && infixList[i-1].IsUnary && infixList[i-1].Operator == MathOperator.unaryMinus)
                {
                    var constDataItemRef = (CConstItemRef)infixList[i].OperandRef;
                    constDataItemRef.NegateValue();
                    // The constant has already been negated in place; stepping back one and
                    // removing that index drops the unaryMinus. For example, [NEG, NEG, 5] becomes
                    // [NEG, -5] and the loop ends, so the outer NEG stays as an operator applied
                    // to -5.
                    --i;
                    infixList.RemoveAt(i);
                }
                --i;
            }
        }

        /// <summary>
        /// The midspan code copies portions of the math expression and calls it another function (e.g. LEFT, RIGHT, MID, STRSPAN).
        /// The separate function is inserted in the place where the original operand resided (a string).  This method handles the
        /// parsing the existing infix list and converts the mid operator into a mid function so that it can easily be post-fixed by
        /// the Shunting Yard algorithm and assigned math types etc.
        /// </summary>
        List<CMathNode> GetInfixListWithSpan()
        {
            // The queue is a copy, so InfixList itself is never changed. When there is no mid, the
            // same list object is returned and InfixListWithSpan and InfixList are identical.
            var infixQueue = new Queue<CMathNode>(InfixList);
            if (!NodeQueueContainsMid(infixQueue))
                return InfixList;
            var list = new List<CMathNode>();
            // Each round rewrites the first mid still present. It is renamed midx so the next
            // NodeQueueContainsMid skips it, and the rebuilt list becomes the queue for the next
            // round.
            while (NodeQueueContainsMid(infixQueue))
            {
                list.Clear();
                // Copies everything before the mid unchanged. A mid that is not followed by "("
                // and three parameters runs the queue dry, and Peek throws
                // InvalidOperationException.
                while (infixQueue.Peek().Operator != MathOperator.mid)
                {
                    list.Add(infixQueue.Dequeue());
                }

                infixQueue.Peek().Operator = MathOperator.midx;
                list.Add(infixQueue.Dequeue()); // MID operator
                // The depth of the mid's own "(" is what marks its top-level comma and closing
                // paren; deeper commas belong to nested calls.
                var depth = infixQueue.Peek().ParenDepth;
                list.Add(infixQueue.Dequeue()); // '(' operator to start list of function parameters
                AddMidParamToList(list, infixQueue, MathOperator.comma, depth); // StrInput
                // Inserts span( after the first argument, so mid($S, 2, 3) becomes mid($S, span(2,
                // 3)). The third AddMidParamToList call consumes the mid's original ")", which now
                // closes span, and the ")" added below closes mid.
                var node = new CMathNode(MathOperator.span);
                list.Add(node);
                node = new CMathNode(MathOperator.openParenOp);
                list.Add(node);
                AddMidParamToList(list, infixQueue, MathOperator.comma, depth); //OffsetFrom
                AddMidParamToList(list, infixQueue, MathOperator.closeParenOp, depth); //StrLen
                node = new CMathNode(MathOperator.closeParenOp);
                list.Add(node);
                while (infixQueue.Count > 0)
                    list.Add(infixQueue.Dequeue());
                infixQueue = new Queue<CMathNode>(list);
            }

            // The loop ran at least once here, so list holds the complete rewritten sequence.
            // Depths are renumbered from zero because the inserted nodes carry no depth that
            // matches the originals. For example, mid ( $S , span ( 2 , 3 ) ) gets depths 0 1 1 1
            // 1 2 2 2 2 2 1: an open paren gets the raised depth, and a close paren keeps the
            // depth of its open before it lowers.
            int parenDepth = 0;
            foreach (var node in list)
            {
                if(node.Operator == MathOperator.midx)
                    node.Operator = MathOperator.mid;
                switch (node.Operator)
                {
                    case MathOperator.openParenOp: 
                        node.ParenDepth = ++parenDepth;
                        break;
                    case MathOperator.closeParenOp: 
                        node.ParenDepth = parenDepth--;
                        break;
                    default:
                        node.ParenDepth = parenDepth;
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// Indicates if any of the nodes in the queue contains a mid function node
        /// </summary>
        /// <param name="infixQueue"></param>
        bool NodeQueueContainsMid(Queue<CMathNode> infixQueue)
        {
            // Looks only for mid, so renamed midx nodes no longer count. The whole queue is
            // scanned on every round.
            foreach (var node in infixQueue)
                if(node.Operator == MathOperator.mid)
                    return true;
            return false;
        }

        /// <summary>
        /// Adds the next operand (with operators and nested parens) to the nodeList until either the delimiter or paren depth has been reached.
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="nodeQueue"></param>
        /// <param name="delimiter"></param>
        /// <param name="depth"></param>
        void AddMidParamToList(List<CMathNode> nodeList, Queue<CMathNode> nodeQueue, MathOperator delimiter, int depth)
        {
            // Copies nodes until one is both the delimiter and at the given depth, then copies
            // that delimiter too. In mid($S, left($T, 2), 3), the comma inside left sits one level
            // deeper and does not end the second parameter.
            while (nodeQueue.Peek().Operator != delimiter || !(nodeQueue.Peek().ParenDepth == depth))
            {
                nodeList.Add(nodeQueue.Dequeue());
            }
            nodeList.Add(nodeQueue.Dequeue());
        }

        /// <summary>
        /// Converts the infix list into a postfix list
        /// </summary>
        /// <returns>A list of expression codes in postfix form</returns>
        public List<CMathNode> GetPostfixList(List<CMathNode> infixList)
        {
            // Shunting-yard conversion: operands go straight to the output, and operators wait on
            // the stack until an incoming operator of lower or equal precedence, a comma, a
            // closing paren or the end releases them. For example, $A + $B * 2 becomes $A $B 2 *
            // +.
            var postfixList = new List<CMathNode>();
            var stack = new Stack<CMathNode>();
            foreach (var node in infixList)
            {
                switch (node.NodeType)
                {
                    case NodeType.Operand:
                        postfixList.Add(node);
                        break;
                    case NodeType.Operator:
                    case NodeType.Function:
                    case NodeType.Comma:
                    case NodeType.OpenParen:
                    case NodeType.CloseParen:
                        // date and time functions go out as dword
                        switch (node.Operator)
                        {
                            // These date/time functions are forced to Dword output and pushed
                            // without popping anything, so an operator already waiting on the
                            // stack is not released early.
                            case MathOperator.second:
                            case MathOperator.minute:
                            case MathOperator.hour:
                            case MathOperator.day:
                            case MathOperator.dayOfWeek:
                            case MathOperator.month:
                            case MathOperator.year:
                                node.NodeOut = MathType.Dword;
                                stack.Push(node);
                                break;
                            case MathOperator.comma:
                                // A comma releases everything back to the enclosing "(" and leaves
                                // the paren in place for the next argument and the closing ")".
                                while (stack.Peek().Operator != MathOperator.openParenOp)
                                    postfixList.Add(stack.Pop());
                                break;
                            case MathOperator.openParenOp:
                                stack.Push(node);
                                break;
                            case MathOperator.closeParenOp:
                                // Pops back to the matching "(" and discards it. A function name
                                // pushed before that "(" stays on the stack and comes off later,
                                // when a lower-precedence operator or the end releases it.
                                while (stack.Peek().Operator != MathOperator.openParenOp)
                                    postfixList.Add(stack.Pop());
                                stack.Pop();
                                break;
                            default:
                                // The >= test makes equal precedences left-associative, so 8 - 3 -
                                // 2 becomes 8 3 - 2 -. With parens at precedence 0 in
                                // OperatorInfo, popping stops at an open paren. Unary minus (11)
                                // outranks ^ (10), so -$X ^ 2 becomes $X NEG 2 ^, and assignment
                                // (1) is released only at the end, after the whole right-hand
                                // side.
                                while (stack.Count > 0 && stack.Peek().Precedence >= node.Precedence)
                                    postfixList.Add(stack.Pop());
                                stack.Push(node);
                                break;
                        }
                        break;
                }
            }
            // Whatever is left on the stack is emitted last; in a calc expression this is where
            // the assignment lands, as the final node.
            while (stack.Count > 0)
                postfixList.Add(stack.Pop());
            return postfixList;
        }

        #endregion

        #region private Methods

        CItemRef CreateItemRef(string csItem)
        {
            // A leading "$" marks a data item reference; any other text becomes a constant
            // reference.
            return (csItem[0] == '$') ? (CItemRef)new CDataItemRef(csItem, FieldEncoding, Block?.OID) : new CConstItemRef(csItem);
        }
        void SetConversionSpecs()
        {
            // Walking in postfix order types each child before its parent. A parent may then
            // override a child's NodeOut, and because the parent is visited last, its choice
            // stands.
            foreach (CMathNode node in PostfixList)
            {
                if (node.IsOperand)
                {
                    continue;  //since the node type of the operand is set when the node is created, nothing else to do.
                }
                // The lookup throws for an operator missing from OperatorInfo, before the switch
                // below is reached.
                var info = OperatorInfo[node.Operator];
                switch (node.Operator)
                {
                    case MathOperator.assignment: // assignment operator
                        if (info.MathType == MathType.RelOp)
                        {
                            node.NodeMath = MathType.Dword; // Pre V9 assignment node math hint was not set for relational assignments.
                        }
                        else 
                        {
                            // The right side is made to output the target's type. A val on the
                            // right also switches its math to that type, so TokenizeOperation
                            // emits FLOATTODWORD only when the target is Dword. NodeMath then
                            // equals the target type, because it is read from the right leaf after
                            // that leaf was changed.
                            node.RightLeaf.NodeOut = node.LeftLeaf.NodeOut;
                            if (node.RightLeaf.Operator == MathOperator.val)
                                node.RightLeaf.NodeMath = node.RightLeaf.NodeOut;
                            node.NodeOut = node.LeftLeaf.NodeOut;
                            node.NodeIn = node.LeftLeaf.NodeOut;
                            node.NodeMath = node.RightLeaf.NodeOut;
                        }
                        break;
                    case MathOperator.span:
                        // Both span arguments are offsets or lengths, so they are forced to Dword
                        // with no special load hint.
                        node.SetLeafNodeOut(LeafType.Both, MathType.Dword);
                        node.SetLeafLoadHint(LeafType.Both, LoadHint.None);
                        break;
                    case MathOperator.val:
                        // Dword is val's default output. A float parent may later change it to
                        // Float, which removes the FLOATTODWORD that TokenizeOperation would
                        // otherwise emit.
                        node.NodeOut = MathType.Dword;
                        break;
                    case MathOperator.chr:
                        node.NodeOut = MathType.Dword;
                        // chr outputs a Dword and loads its argument with no load hint.
                        node.LeftLeaf.LoadHint = LoadHint.None;
                        break;
                    case MathOperator.mid: // note, this is the operator, not a function which was fixed up above in getInfixWithSpan
                        node.NodeOut = MathType.String;
                        node.RightLeaf.LoadHint = LoadHint.None;
                        break;
                    case MathOperator.add:
                    case MathOperator.subtract:
                    case MathOperator.multiply:
                    case MathOperator.divide:
                    case MathOperator.divAndTrunc:
                    case MathOperator.mod:
                    case MathOperator.exponential:
                        SetBasicMathConversion(node);
                        break;
                    // Both operands of and, or and xor are made Dword. The node's own types are
                    // left as already set.
                    case MathOperator.bitwiseAnd:
                    case MathOperator.bitwiseOr:
                    case MathOperator.bitwiseXor:
                        node.SetLeafNodeOut(LeafType.Both, MathType.Dword);
                        break;
                    default:
                        // Other operators are typed by their current NodeMath. A node whose
                        // NodeMath matches none of the cases below keeps its types unchanged.
                        switch (node.NodeMath)
                        {
                            case MathType.RelOp:
                                if (_expressionType == ExpressionType.Compare)
                                    SetCompareRelOpConversions(node);
                                else
                                    SetCalcRelOpConversions(node);
                                break;
                            case MathType.Float:
                                // Float functions such as sin convert all of their arguments to
                                // Float, loaded with CxFloat, but only when an argument is already
                                // Float or the node's input type is Float; otherwise nothing
                                // changes.
                                if (node.HasFloatLeaf || node.NodeIn == MathType.Float)
                                {
                                    foreach (CMathNode leaf in node.Leaves.Values)
                                    {
                                        if (leaf == null)
                                            continue;
                                        leaf.NodeOut = MathType.Float;
                                        leaf.LoadHint = LoadHint.CxFloat;
                                        if (leaf.Operator == MathOperator.val)
                                            leaf.NodeMath = MathType.Float;
                                    }
                                    node.NodeIn = MathType.Float;
                                    node.NodeMath = MathType.Float;
                                    node.NodeOut = MathType.Float;
                                }
                                break;
                            case MathType.Any:
                            case MathType.Numeric:
                                // Leaf types are tried in priority order: string, float, dword or
                                // date/time, word, byte, bit. For example, abs($F) with a float
                                // leaf becomes Float throughout, and abs($B) with a byte leaf runs
                                // as Dword math.
                                if (node.HasStringLeaf && (node.NodeMath == MathType.Any || node.NodeMath == MathType.Numeric))
                                {
                                    node.SetLeafNodeOut(LeafType.Both, MathType.String);
                                    node.NodeIn = MathType.String;
                                    node.NodeMath = MathType.String;
                                    node.NodeOut = MathType.String;
                                }
                                else if (node.HasFloatLeaf)
                                {
                                    foreach (CMathNode leaf in node.Leaves.Values)
                                    {
                                        if (leaf == null)
                                            continue;
                                        leaf.NodeOut = MathType.Float;
                                        if (leaf.Operator == MathOperator.val)
                                            leaf.NodeMath = MathType.Float;
                                    }
                                    node.NodeIn = MathType.Float;
                                    node.NodeMath = MathType.Float;
                                    node.NodeOut = MathType.Float;
                                }
                                else if (node.HasDwordLeaf || node.HasDateTimeLeaf)
                                {
                                    foreach (CMathNode leaf in node.Leaves.Values)
                                    {
                                        // Word leaves keep their Word output, and every other leaf
                                        // is widened to Dword.
                                        if (leaf == null || leaf.NodeOut == MathType.Word)
                                            continue;
                                        leaf.NodeOut = MathType.Dword;
                                    }
                                    node.NodeIn = MathType.Dword;
                                    node.NodeMath = MathType.Dword;
                                    node.NodeOut = MathType.Dword;
                                }
                                else if (node.HasWordLeaf)
                                {
                                    foreach (CMathNode leaf in node.Leaves.Values)
                                    {
                                        if (leaf == null || leaf.NodeOut == MathType.Word)
                                            continue;
                                        leaf.NodeOut = MathType.Dword;
                                    }
                                    node.NodeIn = MathType.Dword;
                                    node.NodeMath = MathType.Dword;
                                    node.NodeOut = MathType.Dword;
                                }
                                else if (node.HasByteLeaf)
                                {
                                    node.NodeIn = MathType.Dword;
                                    node.NodeMath = MathType.Dword;
                                    node.NodeOut = MathType.Dword;
                                }
                                else if (node.HasBitLeaf)
                                {
                                    node.NodeIn = MathType.Dword;
                                    node.NodeMath = MathType.Dword;
                                    node.NodeOut = MathType.Dword;
                                }
                                else
                                {
                                    // No recognised leaf type was found; Debug.Assert reports this
                                    // only in debug builds, and the node keeps its types.
                                    Debug.Assert(false);
                                }
                                break;
                            case MathType.String:
                                switch (node.Operator)
                                {
                                    case MathOperator.bin:
                                    case MathOperator.hex:
                                        // bin and hex format a Dword argument and output a string.
                                        node.LeftLeaf.NodeOut = MathType.Dword;
                                        node.NodeOut = MathType.String;
                                        break;
                                    case MathOperator.str:
                                        // str takes its input type from its argument, so the
                                        // TokenKey in TokenizeOperation selects FLOATTOSTR for a
                                        // float argument and DWORDTOSTR for bit, word or dword.
                                        node.NodeIn = node.LeftLeaf.NodeOut;
                                        node.NodeOut = MathType.String;
                                        break;
                                    case MathOperator.len:
                                    case MathOperator.asc:
                                        // len and asc output a Dword, so a parent can combine
                                        // their result with numbers.
                                        node.NodeOut = MathType.Dword;
                                        break;
                                    case MathOperator.findi:
                                    case MathOperator.find:
                                        node.NodeOut = MathType.Dword;
                                        break;
                                    case MathOperator.left:
                                    case MathOperator.right:
                                        node.NodeOut = MathType.String;
                                        break;
                                    case MathOperator.lcase:
                                    case MathOperator.ucase:
                                        node.NodeOut = MathType.String;
                                        break;
                                }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A calc relational result is stored as a Dword. Non-string operands are compared as
        /// Float: float leaves load with CxFloat, byte leaves with LdByte and all others with
        /// CxDword. TokenizeOperation therefore emits CMPF for them. Unlike the compare variant,
        /// the leaves' NodeOut is not changed.
        /// </summary>
        void SetCalcRelOpConversions(CMathNode node)
        {
            node.NodeOut = MathType.Dword;
            if (node.LeftLeaf.IsString || node.RightLeaf.IsString)
            {
                node.NodeIn = MathType.String;
                node.SetLeafLoadHint(LeafType.Both, LoadHint.LdString);
            }
            else 
            {
                node.NodeIn = MathType.Float;
                foreach (CMathNode leaf in node.Leaves.Values)
                {
                    if (leaf.IsFloat)
                        leaf.LoadHint = LoadHint.CxFloat;
                    else if (leaf.IsByte)
                        leaf.LoadHint = LoadHint.LdByte;
                    else
                        leaf.LoadHint = LoadHint.CxDword;
                }
            }
        }

        /// <summary>
        /// A compare picks the narrowest common type. Any string leaf makes it a string compare;
        /// otherwise any float leaf makes it float. Two byte or word leaves compare as Word with
        /// LdByte loads, and anything else as Dword with LdWord loads. For example, $B (byte) = $W
        /// (word) gives CMP, while $B = $D (dword) gives CMPD.
        /// </summary>
        void SetCompareRelOpConversions(CMathNode node)
        {
            node.NodeOut = MathType.Dword;
            if (node.LeftLeaf.IsString || node.RightLeaf.IsString)
            {
                node.SetLeafLoadHint(LeafType.Both, LoadHint.LdString);
                node.NodeIn = MathType.String;
            }
            else if (node.LeftLeaf.IsFloat || node.RightLeaf.IsFloat)
            {
                node.SetLeafNodeOut(LeafType.Both, MathType.Float);
                node.NodeIn = MathType.Float;
                node.LeftLeaf.LoadHint = node.LeftLeaf.IsFloat ? LoadHint.CxFloat : LoadHint.CxDword;
                node.RightLeaf.LoadHint = node.RightLeaf.IsFloat ? LoadHint.CxFloat : LoadHint.CxDword;
            }
            else if ((node.LeftLeaf.IsByte && node.RightLeaf.IsByte) || node.LeftLeaf.IsByte && node.RightLeaf.IsWord
                || node.LeftLeaf.IsWord && node.RightLeaf.IsByte || (node.LeftLeaf.IsWord && node.RightLeaf.IsWord))
            {
                node.SetLeafNodeOut(LeafType.Both, MathType.Word);
                node.NodeIn = MathType.Word;
                node.SetLeafLoadHint(LeafType.Both, LoadHint.LdByte);
            }
            else
            {
                node.SetLeafNodeOut(LeafType.Both, MathType.Dword);
                node.NodeIn = MathType.Dword;
                node.SetLeafLoadHint(LeafType.Both, LoadHint.LdWord);
            }
        }

        void SetBasicMathConversion(CMathNode node)
        {
            // A string leaf makes the whole operation string-typed. With add this selects ADDSTR
            // through the String key in MathOp2Token.
            if (node.HasStringLeaf)
            {
                // since we don't allow things like string + dword, then both leaves must be strings
                Debug.Assert(node.LeftLeaf.IsString && node.RightLeaf.IsString);
                node.SetLeafNodeOut(LeafType.Both, MathType.String);
                node.NodeIn = MathType.String;
                node.NodeMath = MathType.String;
                node.NodeOut = MathType.String;
            }
            else if (node.HasFloatLeaf || node.Operator == MathOperator.divide || node.Operator == MathOperator.exponential)
            {
                node.SetLeafNodeOut(LeafType.Both, MathType.Float);
                foreach (CMathNode leaf in node.Leaves.Values)
                {
                    if(leaf.IsFloat)
                        continue;
                    leaf.LoadHint = leaf.IsByte ? LoadHint.LdByte : LoadHint.CxDword;
                }
                node.NodeIn = MathType.Float;
                node.NodeMath = MathType.Float;
                node.NodeOut = MathType.Float;
            }
            else
            {
                // Integer arithmetic runs in Dword, with byte leaves loaded by LdByte and all
                // others by LdWord.
                foreach (CMathNode leaf in node.Leaves.Values)
                {
                    leaf.LoadHint = leaf.IsByte ? LoadHint.LdByte : LoadHint.LdWord;
                }
                node.NodeIn = MathType.Dword;
                node.NodeMath = MathType.Dword;
                node.NodeOut = MathType.Dword;
            }
        }

        UInt32 TokenizeOperation(CLantalorStack tokenStack, CMathNode node)
        {
            // Resets the start mark so the returned count covers only the tokens emitted by this
            // call.
            tokenStack.SetStartCount();
            switch (node.Operator)
            {
                case MathOperator.divAndTrunc:
                    // Float division followed by TRUNCF drops the fraction. The Dword path relies
                    // on DIVD alone.
                    if (node.NodeMath == MathType.Float)
                    {
                        tokenStack.Add(Token.DIVF);
                        tokenStack.Add(Token.TRUNCF);
                    }
                    else
                    {
                        tokenStack.Add(Token.DIVD);
                    }
                    break;
                case MathOperator.span:
                    // span emits no token of its own; its two arguments are consumed by the mid
                    // that follows.
                    break;
                case MathOperator.second:
                case MathOperator.minute:
                case MathOperator.hour:
                case MathOperator.dayOfWeek:
                case MathOperator.day:
                case MathOperator.month:
                    // Date/time values are read as a Dword from the run-time id in
                    // MathOpToDateTimeInfo, emitted as a raw 32-bit operand after LoadDWORD.
                    tokenStack.Add(Token.LoadDWORD);
                    tokenStack.AddUInt32(MathOpToDateTimeInfo[node.Operator].RTID.RawValue);
                    break;
                case MathOperator.year:
                    tokenStack.Add(Token.LoadDWORD);
                    tokenStack.AddUInt32(MathOpToDateTimeInfo[node.Operator].RTID.RawValue);
                    break;
                case MathOperator.lessThan:
                case MathOperator.lteq:
                case MathOperator.greaterThan:
                case MathOperator.gteq:
                case MathOperator.equality:
                case MathOperator.inequality:
                    // The first token selects the compare family from the operand type set by the
                    // RelOp conversion. Any other input type throws LantalorParseException.
                    switch (node.NodeIn)
                    {   // The "node.NodeIn" type is the type of the operands in the compare statement (e.g. "dword = string" would have node.NodeIn == string)
                        case MathType.String:
                            tokenStack.Add(Token.CMPSTR);
                            break;
                        case MathType.Float:
                            tokenStack.Add(Token.CMPF);
                            break;
                        case MathType.Dword:
                            tokenStack.Add(Token.CMPD);
                            break;
                        case MathType.Word:
                            tokenStack.Add(Token.CMP);
                            break;
                        default:
                            throw new LantalorParseException("Invalid compare expression");
                    }
                    // The case flag is honoured only in compare expressions; a calc relational
                    // always uses the case-sensitive key.
                    bool caseInsensitive = this is CCompareExpression && node.CaseInsensitive;
                    var tokenKey = new TokenKey(node.NodeIn, caseInsensitive, node.Operator);
                    // Only the low four bits of the looked-up token are emitted, as a byte operand
                    // to the compare token above. For example, a token value of 0x2B would be
                    // written as 0x0B.
                    tokenStack.Add((byte)((int)MathOp2Token[tokenKey] & 0x0F));
                    // Inequality emits its own compare byte followed by NOTBIT, which inverts the
                    // result.
                    if (node.Operator == MathOperator.inequality)
                        tokenStack.Add(Token.NOTBIT);
                    break;
                case MathOperator.find:
                case MathOperator.findi:
                    // In a compare expression, find and findi become CMPSTR with the byte 0 or 4.
                    // In a calc expression they use the FINDSTR or FINDSTRI token from the table.
                    if (this is CCompareExpression)
                    {
                        tokenStack.Add(Token.CMPSTR);
                        tokenStack.Add(node.Operator == MathOperator.find ? (byte) 0 : (byte)4);
                    }
                    else
                    {
                        var opToken = MathOp2Token[new TokenKey(node.NodeIn, false, node.Operator)];
                        tokenStack.Add(opToken);                        
                    }
                    break;
                case MathOperator.val:
                    // val always parses to float first. FLOATTODWORD follows only while its output
                    // is still Dword, so val($S) + 1.5 keeps the float, because the float add
                    // changed val's output to Float.
                    tokenStack.Add(Token.STRTOFLOAT);
                    if (node.NodeOut == MathType.Dword)
                        tokenStack.Add(Token.FLOATTODWORD);
                    break;
                case MathOperator.unaryNot:
                    // not on a bit operand inverts a single bit; otherwise NOT is used.
                    tokenStack.Add(node.HasBitLeaf ? Token.NOTBIT : Token.NOT);
                    break;
                default:
                    // The key uses the node's input type. A combination missing from the table
                    // emits no token: bitwiseAnd with input Dword gives AND, but with input Word
                    // gives nothing.
                    var key = new TokenKey(node.NodeIn, false, node.Operator);
                    if (!MathOp2Token.ContainsKey(key))
                        break;
                    var defaultToken = MathOp2Token[key];
                    tokenStack.Add(defaultToken);                    
                    break;
            }

            return tokenStack.GetCountFromStart();
        }

        void TokenizeConversion(CLantalorStack tokenStack, CMathNode node)
        {
            // Converts the operation's result from its math type to the type the parent expects.
            // Only two cases emit a token: Float math going out as Byte, Word or Dword gets
            // FLOATTODWORD, and Dword or RelOp math going out as Float gets DWORDTOFLOAT. For
            // example, in ($A + $B) * 2.5 with dword leaves, the inner add's output is set to
            // Float by the multiply, so ADDD is followed by DWORDTOFLOAT.
            switch (node.NodeOut)
            {
                // what is this node going out ?
                case MathType.Byte:
                    switch (node.NodeMath)
                    {
                        case MathType.Float:
                            tokenStack.Add(Token.FLOATTODWORD);
                            break;
                        case MathType.Dword:
                        case MathType.RelOp:
                        case MathType.String:
                            break;
                    }
                    break;
                case MathType.Word:
                case MathType.Dword:
                    switch (node.NodeMath)
                    {
                        case MathType.Float:
                            tokenStack.Add(Token.FLOATTODWORD);
                            break;
                        case MathType.Dword:
                        case MathType.RelOp:
                        case MathType.String:
                            break;
                    }
                    break;
                case MathType.Float:
                    switch (node.NodeMath)
                    {
                        case MathType.Dword:
                        case MathType.RelOp:
                            tokenStack.Add(Token.DWORDTOFLOAT); // Use IntToDouble since its a real 32 bit value
                            break;
                        case MathType.Float:
                            break;
                        case MathType.String:
                            App.DebugAssert(false, "Figure out what to do here");
                            break;
                    }
                    break;
                case MathType.String:
                    switch (node.NodeMath)
                    {
                        case MathType.Float:
                        case MathType.Dword:
                        // These labels have no statements, so they share the String case's break,
                        // and no conversion is emitted for a string output.
                        case MathType.RelOp:
                            
                        case MathType.String:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Tokenizes the conversion from the right hand side of the assignment operator '=' to the type on the left hand side
        /// </summary>
        /// <param name="tokenStack"></param>
        /// <param name="node"></param>
        void TokenizeAssignmentConversion(CLantalorStack tokenStack, CMathNode node)
        {
            // Used only for a single-operand assignment, such as $S = $F. It converts from the
            // source's NodeMath (the type it produces) to the assignment's NodeIn (the target's
            // type). Tokens are emitted only for Float to Dword, Word or String; Dword to Float or
            // String; and Word, Byte or Bit to String. Every other pairing stores the value as
            // loaded.
            switch (node.RightLeaf.NodeMath)
            {
                // what does this node's right leaf produce?
                case MathType.Float:
                    // expression's right hand side is a "float" type
                    switch (node.NodeIn)
                    {
                        case MathType.Float:
                            break; // no conversion
                        case MathType.Dword:
                            tokenStack.Add(Token.FLOATTODWORD);
                            break;
                        case MathType.Word:
                            tokenStack.Add(Token.FLOATTOWORD);
                            break;
                        case MathType.Byte:
                            break;
                        case MathType.Bit:
                            break;
                        case MathType.String:
                            tokenStack.Add(Token.FLOATTOSTR);  // num or real to string based on it's type.
                            break;
                    }
                    break;
                case MathType.Dword:
                    switch (node.NodeIn)
                    {
                        case MathType.Float:
                            tokenStack.Add(Token.DWORDTOFLOAT); // Use UnfToDouble since its a real 32 bit value
                            break;
                        case MathType.Dword:
                            break;
                        case MathType.Word:
                            break;
                        case MathType.Byte:
                            break;
                        case MathType.Bit:
                            break;
                        case MathType.String:
                            tokenStack.Add(Token.DWORDTOSTR);
                            break;
                    }
                    break;
                case MathType.Word:
                    switch (node.NodeIn)
                    {
                        case MathType.Float:
                            break;
                        case MathType.Dword:
                            break;
                        case MathType.Word:
                            break;
                        case MathType.Byte:
                            break;
                        case MathType.Bit:
                            break;
                        case MathType.String:
                            tokenStack.Add(Token.WORDTOSTR);
                            break;
                    }
                    break;
                case MathType.Byte:
                    switch (node.NodeIn)
                    {
                        case MathType.Bit:
                        case MathType.Byte:
                        case MathType.Float:
                        case MathType.Word:
                        case MathType.Dword:
                        case MathType.StringChar:
                            break;
                        case MathType.String:
                            // Byte, like Word and Bit, goes to string through WORDTOSTR.
                            tokenStack.Add(Token.WORDTOSTR);
                            break;
                    }               
                    break;
                case MathType.Bit:
                    switch (node.NodeIn)
                    {
                        case MathType.Float:
                            break;
                        case MathType.Dword:
                            break;
                        case MathType.Word:
                            break;
                        case MathType.Byte:
                            break;
                        case MathType.Bit:
                            break;
                        case MathType.String:
                            tokenStack.Add(Token.WORDTOSTR);
                            break;
                    }
                    break;
                case MathType.String:   //NodeOut for string math will always be of type string.
                    switch (node.NodeIn)
                    {
                        case MathType.Float:
                            break;
                        case MathType.Dword:
                            break;
                        case MathType.Word:
                            break;
                        case MathType.Byte:
                            break;
                        case MathType.Bit:
                            break;
                        case MathType.String:
                            break;
                    }
                    break;
            }
        }
        static LoadHint MathType2LoadHint(CMathNode node)
        {
            // An explicit hint on the node wins over anything derived from its types.
            if (node.LoadHint != LoadHint.None)
                return node.LoadHint;
            var nodeMath = node.NodeMath;
            var nodeOut = node.NodeOut;
            // The hint comes from the pair of math type and output type. Word or Dword values
            // going out as Float load with CxFloat, and Float math going out as Dword loads with
            // LdWord. For example, a word operand whose output was widened to Float by a float
            // parent gets CxFloat. A pair with no entry gives None.
            switch (nodeMath)
            {
                case MathType.Word:
                    if (nodeOut == MathType.Float) return LoadHint.CxFloat;
                    if (nodeOut == MathType.Dword) return LoadHint.LdWord;
                    if (nodeOut == MathType.Word) return LoadHint.LdWord;
                    break;
                case MathType.Dword:
                    if (nodeOut == MathType.Float) return LoadHint.CxFloat;
                    if (nodeOut == MathType.Word) return LoadHint.LdWord;
                    break;
                case MathType.Float:
                    if (nodeOut == MathType.Dword) return LoadHint.LdWord;
                    break;
                case MathType.RelOp:
                    if (nodeOut == MathType.Float) return LoadHint.CxFloat;
                    break;
                case MathType.String:
                    break;
            }
            return LoadHint.None;
        }
        private void DumpList(List<CMathNode> list)
        {
            foreach (var node in list)
            {
                // Writes one line per node to the debug output; Debug.WriteLine is compiled in
                // only for debug builds.
                System.Diagnostics.Debug.WriteLine(node.ToString());
            }
        }

        #endregion

        #region Initialize Static dictionaries

        /// <summary>
        /// Keys are lower case, except keyPress. The instance GetInfixList lower-cases only the
        /// first letter on its first try, which is what lets "KeyPress" match "keyPress".
        /// </summary>
        static void InitializeString2MathOpMap()
        {
            //General Math operations.
            String2MathOp.Add("^", MathOperator.exponential);
            String2MathOp.Add("*", MathOperator.multiply);
            String2MathOp.Add("/", MathOperator.divide);
            String2MathOp.Add("mod", MathOperator.mod);
            String2MathOp.Add("\\", MathOperator.divAndTrunc);
            String2MathOp.Add("+", MathOperator.add);
            String2MathOp.Add("-", MathOperator.subtract);
            
            //Bitwise operations.
            String2MathOp.Add(">>", MathOperator.shiftRt);
            String2MathOp.Add("<<", MathOperator.shiftLf);
            String2MathOp.Add("r>>", MathOperator.rotateRt);
            String2MathOp.Add("r<<", MathOperator.rotateLf);
            String2MathOp.Add("and", MathOperator.bitwiseAnd);
            String2MathOp.Add("nand", MathOperator.nand);
            String2MathOp.Add("or", MathOperator.bitwiseOr);
            String2MathOp.Add("xor", MathOperator.bitwiseXor);

            //Boolean operations.
            String2MathOp.Add(">", MathOperator.greaterThan);
            String2MathOp.Add("<", MathOperator.lessThan);
            String2MathOp.Add(">=", MathOperator.gteq);
            String2MathOp.Add("<=", MathOperator.lteq);
            String2MathOp.Add("=", MathOperator.equality);
            String2MathOp.Add("<>", MathOperator.inequality);
            String2MathOp.Add("not", MathOperator.unaryNot);

            //Frameworks
            String2MathOp.Add(")", MathOperator.closeParenOp); // close paren: )
            String2MathOp.Add("(", MathOperator.openParenOp); //Open paren: "("
            String2MathOp.Add(",", MathOperator.comma); // comma 

            //Operand functions
            String2MathOp.Add("sqr", MathOperator.sqrt);
            String2MathOp.Add("sin", MathOperator.sin);
            String2MathOp.Add("cos", MathOperator.cos);
            String2MathOp.Add("tan", MathOperator.tan);
            String2MathOp.Add("abs", MathOperator.abs);
            String2MathOp.Add("round", MathOperator.round);
            String2MathOp.Add("trunc", MathOperator.trunc);
            String2MathOp.Add("log", MathOperator.log);
            String2MathOp.Add("log10", MathOperator.log10);
            String2MathOp.Add("exp", MathOperator.exp);
            String2MathOp.Add("pi", MathOperator.pi);
            String2MathOp.Add("radians", MathOperator.radians);
            String2MathOp.Add("degrees", MathOperator.degrees);

            //Time & date functions
            String2MathOp.Add("hours", MathOperator.hour);
            String2MathOp.Add("mins", MathOperator.minute);
            String2MathOp.Add("secs", MathOperator.second);
            String2MathOp.Add("year", MathOperator.year);
            String2MathOp.Add("month", MathOperator.month);
            String2MathOp.Add("day", MathOperator.day);
            // Two spellings, "day" and "dayofmonth", both map to the day-of-month operator.
            String2MathOp.Add("dayofmonth", MathOperator.day);
            String2MathOp.Add("dayofweek", MathOperator.dayOfWeek);

            // Through the instance GetInfixList, "KEYPRESS" misses both "kEYPRESS" and "keypress"
            // and becomes a named node instead of this operator.
            String2MathOp.Add("keyPress", MathOperator.keyPress);
            
            //string functions
            String2MathOp.Add("find", MathOperator.find);
            String2MathOp.Add("findi", MathOperator.findi);
            String2MathOp.Add("len", MathOperator.len);
            String2MathOp.Add("right", MathOperator.right);
            String2MathOp.Add("left", MathOperator.left);
            String2MathOp.Add("mid", MathOperator.mid);
            String2MathOp.Add("asc", MathOperator.asc);
            String2MathOp.Add("chr", MathOperator.chr);
            String2MathOp.Add("val", MathOperator.val);
            String2MathOp.Add("str", MathOperator.str);
            String2MathOp.Add("bin", MathOperator.bin);
            String2MathOp.Add("hex", MathOperator.hex);
            String2MathOp.Add("lcase", MathOperator.lcase);
            String2MathOp.Add("ucase", MathOperator.ucase);
        }

        static void InitializeMathOp2StringMap()
        {
            // unaryMinus and subtract share "-", and assignment and equality share "=", so the
            // text alone does not identify the operator in reverse.
            MathOp2String.Add(MathOperator.unaryMinus, "-");
            MathOp2String.Add(MathOperator.assignment, "=");
            MathOp2String.Add(MathOperator.exponential, "^");
            MathOp2String.Add(MathOperator.multiply, "*");
            MathOp2String.Add(MathOperator.divide, "/");
            MathOp2String.Add(MathOperator.mod, "mod");
            MathOp2String.Add(MathOperator.divAndTrunc, "\\");
            MathOp2String.Add(MathOperator.add, "+");
            MathOp2String.Add(MathOperator.subtract, "-");

            //Bitwise operations.
            MathOp2String.Add(MathOperator.shiftRt, ">>");
            MathOp2String.Add(MathOperator.shiftLf, "<<");
            MathOp2String.Add(MathOperator.rotateRt, "r>>");
            MathOp2String.Add(MathOperator.rotateLf, "r<<");
            MathOp2String.Add(MathOperator.bitwiseAnd, "and");
            MathOp2String.Add(MathOperator.nand, "nand");
            MathOp2String.Add(MathOperator.bitwiseOr, "or");
            MathOp2String.Add(MathOperator.bitwiseXor, "xor");

            //Boolean operations.
            MathOp2String.Add(MathOperator.greaterThan, ">");
            MathOp2String.Add(MathOperator.lessThan, "<");
            MathOp2String.Add(MathOperator.gteq, ">=");
            MathOp2String.Add(MathOperator.lteq, "<=");
            MathOp2String.Add(MathOperator.equality, "=");
            MathOp2String.Add(MathOperator.inequality, "<>");
            MathOp2String.Add(MathOperator.unaryNot, "not");

            //Frameworks
            MathOp2String.Add(MathOperator.closeParenOp, ")");
            MathOp2String.Add(MathOperator.openParenOp, "(");
            MathOp2String.Add(MathOperator.comma, ",");

            //Operand functions
            MathOp2String.Add(MathOperator.sqrt, "sqr");
            MathOp2String.Add(MathOperator.sin, "sin");
            MathOp2String.Add(MathOperator.cos, "cos");
            MathOp2String.Add(MathOperator.tan, "tan");
            MathOp2String.Add(MathOperator.abs, "abs");
            MathOp2String.Add(MathOperator.round, "round");
            MathOp2String.Add(MathOperator.trunc, "trunc");
            MathOp2String.Add(MathOperator.log, "log");
            MathOp2String.Add(MathOperator.log10, "log10");
            MathOp2String.Add(MathOperator.exp, "exp");
            MathOp2String.Add(MathOperator.pi, "pi");
            MathOp2String.Add(MathOperator.radians, "radians");
            MathOp2String.Add(MathOperator.degrees, "degrees");

            //Time & date functions
            MathOp2String.Add(MathOperator.hour, "hours");
            MathOp2String.Add(MathOperator.minute, "mins");
            MathOp2String.Add(MathOperator.second, "secs");
            MathOp2String.Add(MathOperator.year, "year");
            MathOp2String.Add(MathOperator.month, "month");
            // "dayOfMonth" matches the "dayofmonth" key only through the instance GetInfixList's
            // full lower-case retry; the static overload does not retry.
            MathOp2String.Add(MathOperator.day, "dayOfMonth");
            MathOp2String.Add(MathOperator.dayOfWeek, "dayOfWeek");
            MathOp2String.Add(MathOperator.keyPress, "keyPress");

            //string functions
            MathOp2String.Add(MathOperator.find, "find");
            MathOp2String.Add(MathOperator.findi, "findi");
            MathOp2String.Add(MathOperator.len, "len");
            MathOp2String.Add(MathOperator.right, "right");
            MathOp2String.Add(MathOperator.left, "left");
            MathOp2String.Add(MathOperator.mid, "mid");
            MathOp2String.Add(MathOperator.asc, "asc");
            MathOp2String.Add(MathOperator.chr, "chr");
            MathOp2String.Add(MathOperator.val, "val");
            MathOp2String.Add(MathOperator.str, "str");
            MathOp2String.Add(MathOperator.bin, "bin");
            MathOp2String.Add(MathOperator.hex, "hex");
            MathOp2String.Add(MathOperator.lcase, "lcase");
            MathOp2String.Add(MathOperator.ucase, "ucase");
        }

        /// <summary>
        /// Keys combine the operand type that a node's NodeIn will hold after SetConversionSpecs
        /// with a case flag and the operator. Most arithmetic has a Dword and a Float entry, chosen
        /// by that NodeIn.
        /// </summary>
        static void InitializeMathOp2TokenMap()
        {
            //Calc functions
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.add), Token.ADDD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.add), Token.ADDF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.subtract), Token.SUBD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.subtract), Token.SUBF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.multiply), Token.MULD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.multiply), Token.MULF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.divide), Token.DIVD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.divide), Token.DIVF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.divAndTrunc), Token.DIVD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.divAndTrunc), Token.DIVF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.mod), Token.MODD);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.mod), Token.MODF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.abs), Token.ABS);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.abs), Token.ABSF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.sin), Token.SINF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.cos), Token.COSF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.tan), Token.TANF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.exp), Token.EXPF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.exponential), Token.POWF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.sqrt), Token.SQRTF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.round), Token.RNDF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.trunc), Token.TRUNCF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.log), Token.LOGF);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.log10), Token.LOG10F);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.degrees), Token.TODEGREES);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.radians), Token.TORADIANS);

            //Boolean functions
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.bitwiseAnd), Token.AND);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.bitwiseOr), Token.OR);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.inverse), Token.NOT);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.unaryNot), Token.NOT);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.bitwiseXor), Token.XOR);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.shiftLf), Token.BITSHIFTLEFT);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.shiftRt), Token.BITSHIFTRIGHT);

            //String functions
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.bin), Token.DWORDTOBINSTR);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.hex), Token.DWORDTOHEXSTR);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.chr), Token.WORDTOSTR);
            MathOp2Token.Add(new TokenKey(MathType.Bit, false, MathOperator.str), Token.DWORDTOSTR);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.str), Token.DWORDTOSTR);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.str), Token.DWORDTOSTR);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.str), Token.FLOATTOSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.asc), Token.ASC);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.val), Token.STRTOFLOAT);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.len), Token.LENSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.find), Token.FINDSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.findi), Token.FINDSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.left), Token.LEFTSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.right), Token.RIGHTSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.mid), Token.MIDSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.lcase), Token.TOLOWER);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.ucase), Token.TOUPPER);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.add), Token.ADDSTR);

            // numeric rel op numeric
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.greaterThan), Token.GT);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.gteq), Token.GTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.lessThan), Token.LT);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.lteq), Token.LTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.inequality), Token.EQ);
            MathOp2Token.Add(new TokenKey(MathType.Word, false, MathOperator.equality), Token.EQ);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.greaterThan), Token.GT);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.gteq), Token.GTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.lessThan), Token.LT);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.lteq), Token.LTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.inequality), Token.EQ);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.equality), Token.EQ);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.greaterThan), Token.GT);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.gteq), Token.GTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.lessThan), Token.LT);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.lteq), Token.LTEQ);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.inequality), Token.EQ);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.equality), Token.EQ);
            
            // string rel op string
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.greaterThan), Token.EQ);
            // Entries with the flag set are reached only from compare expressions whose relational
            // node was marked case-insensitive during scanning.
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.greaterThan), Token.GTSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.gteq), Token.GTEQSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.gteq), Token.GTEQSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.lessThan), Token.GTEQ);
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.lessThan), Token.LTSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.lteq), Token.LTEQSTR);
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.lteq), Token.LTEQSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.inequality), Token.LT);
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.inequality), Token.EQSTRI);
            MathOp2Token.Add(new TokenKey(MathType.String, false, MathOperator.equality), Token.LT);
            MathOp2Token.Add(new TokenKey(MathType.String, true, MathOperator.equality), Token.EQSTRI);

            //Operand Codes
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.unaryMinus), Token.NEGATE);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.unaryMinus), Token.NEGATEF);
            MathOp2Token.Add(new TokenKey(MathType.Dword, false, MathOperator.unaryPlus), Token.NOOP);
            MathOp2Token.Add(new TokenKey(MathType.Float, false, MathOperator.unaryPlus), Token.NOOP);

            //Date & Time functions
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.month), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.day), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.year), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.hour), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.minute), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.second), Token.LoadDWORD);
            MathOp2Token.Add(new TokenKey(MathType.None, false, MathOperator.dayOfWeek), Token.LoadDWORD);
        }

        /// <summary>
        /// Precedence scale used by GetPostfixList: functions 99; unary + and - 11; ^ and inverse
        /// 10; *, /, mod and \ 9; + and - 8; shifts and rotates 7; relational 6; not 5; and and
        /// nand 4; or 3; xor 2; assignment 1; parens, comma and noOp 0. Relational above and means
        /// $A &gt; 1 and $B &lt; 2 becomes $A 1 &gt; $B 2 &lt; and.
        /// </summary>
        static void InitializeOperatorInfoMap()
        {
            //Calc functions
            OperatorInfo.Add(MathOperator.exponential, new MathOpInfo(10, NodeType.Operator, 2, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.multiply, new MathOpInfo(9, NodeType.Operator, 2, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.divide, new MathOpInfo(9, NodeType.Operator, 2, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.mod, new MathOpInfo(9, NodeType.Operator, 2, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.divAndTrunc, new MathOpInfo(9, NodeType.Operator, 2, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.add, new MathOpInfo(8, NodeType.Operator, 2, MathType.Any, MathType.Any, CompareToken.Always));
            OperatorInfo.Add(MathOperator.subtract, new MathOpInfo(8, NodeType.Operator, 2, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.shiftRt, new MathOpInfo(7, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.shiftLf, new MathOpInfo(7, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.rotateRt, new MathOpInfo(7, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.rotateLf, new MathOpInfo(7, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));

            OperatorInfo.Add(MathOperator.greaterThan, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.GT));
            OperatorInfo.Add(MathOperator.lessThan, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.LT));
            OperatorInfo.Add(MathOperator.gteq, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.GE));
            OperatorInfo.Add(MathOperator.lteq, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.LE));
            OperatorInfo.Add(MathOperator.equality, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.EQ));
            OperatorInfo.Add(MathOperator.inequality, new MathOpInfo(6, NodeType.Operator, 2, MathType.Float, MathType.RelOp, CompareToken.EQ));
            
            OperatorInfo.Add(MathOperator.unaryPlus, new MathOpInfo(11, NodeType.Operator, 1, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.unaryMinus, new MathOpInfo(11, NodeType.Operator, 1, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            // not ranks below relational operators, so not $A = 1 becomes $A 1 = not, negating the
            // comparison rather than $A.
            OperatorInfo.Add(MathOperator.unaryNot, new MathOpInfo(5, NodeType.Operator, 1, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.inverse, new MathOpInfo(10, NodeType.Operator, 1, MathType.None, MathType.Numeric, CompareToken.Always));

            OperatorInfo.Add(MathOperator.bitwiseAnd, new MathOpInfo(4, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.nand, new MathOpInfo(4, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.bitwiseOr, new MathOpInfo(3, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.bitwiseXor, new MathOpInfo(2, NodeType.Operator, 2, MathType.Dword, MathType.Dword, CompareToken.Always));

            // Assignment's MathType is Numeric here. This is the value the assignment case of
            // SetConversionSpecs compares against RelOp.
            OperatorInfo.Add(MathOperator.assignment, new MathOpInfo(1, NodeType.Operator, 2, MathType.Any, MathType.Numeric, CompareToken.Always));

            OperatorInfo.Add(MathOperator.noOp, new MathOpInfo(0, NodeType.Operator, 0, MathType.None, MathType.None, CompareToken.Always));
            OperatorInfo.Add(MathOperator.openParenOp, new MathOpInfo(0, NodeType.OpenParen, 0, MathType.None, MathType.None, CompareToken.Always));
            OperatorInfo.Add(MathOperator.closeParenOp, new MathOpInfo(0, NodeType.CloseParen, 0, MathType.None, MathType.None, CompareToken.Always));
            OperatorInfo.Add(MathOperator.comma, new MathOpInfo(0, NodeType.Comma, 0, MathType.None, MathType.None, CompareToken.Always));

            OperatorInfo.Add(MathOperator.abs, new MathOpInfo(99, NodeType.Function, 1, MathType.Numeric, MathType.Numeric, CompareToken.Always));
            OperatorInfo.Add(MathOperator.cos, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.degrees, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.exp, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.log, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.log10, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.pi, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.radians, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.round, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.sin, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.sqrt, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.tan, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.trunc, new MathOpInfo(99, NodeType.Function, 1, MathType.Float, MathType.Float, CompareToken.Always));
            OperatorInfo.Add(MathOperator.bin, new MathOpInfo(99, NodeType.Function, 1, MathType.Dword, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.hex, new MathOpInfo(99, NodeType.Function, 1, MathType.Dword, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.chr, new MathOpInfo(99, NodeType.Function, 1, MathType.Dword, MathType.String, CompareToken.Always));         
            OperatorInfo.Add(MathOperator.str, new MathOpInfo(99, NodeType.Function, 1, MathType.Numeric, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.asc, new MathOpInfo(99, NodeType.Function, 1, MathType.String, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.val, new MathOpInfo(99, NodeType.Function, 1, MathType.String, MathType.Dword, CompareToken.Always));

            OperatorInfo.Add(MathOperator.find, new MathOpInfo(99, NodeType.Function, 2, MathType.String, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.findi, new MathOpInfo(99, NodeType.Function, 2, MathType.String, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.len, new MathOpInfo(99, NodeType.Function, 1, MathType.String, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.left, new MathOpInfo(99, NodeType.Function, 2, MathType.String, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.right, new MathOpInfo(99, NodeType.Function, 2, MathType.String, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.mid, new MathOpInfo(99, NodeType.Function, 2, MathType.String, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.lcase, new MathOpInfo(99, NodeType.Function, 1, MathType.String, MathType.String, CompareToken.Always));
            OperatorInfo.Add(MathOperator.ucase, new MathOpInfo(99, NodeType.Function, 1, MathType.String, MathType.String, CompareToken.Always));

            // Date/time functions take no arguments here and produce a Dword, matching the Dword
            // output forced on them in GetPostfixList.
            OperatorInfo.Add(MathOperator.hour, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.minute, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.second, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.year, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.month, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.day, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.dayOfWeek, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            OperatorInfo.Add(MathOperator.keyPress, new MathOpInfo(99, NodeType.Function, 0, MathType.None, MathType.Dword, CompareToken.Always));
            // span takes two Dword arguments and reports StrSpan as its math type.
            OperatorInfo.Add(MathOperator.span, new MathOpInfo(99, NodeType.Function, 2, MathType.Dword, MathType.StrSpan, CompareToken.Always));
        }


        /// <summary>
        /// Only the run-time id of these entries is read in the code shown, by TokenizeOperation
        /// for second, minute, hour, day, dayOfWeek, month and year; the data item type is stored
        /// alongside it.
        /// </summary>
        static void InitializeMathOpToDateTimeInfoMap()
        {
            MathOpToDateTimeInfo.Add(MathOperator.time, new DateTimeInfo(new CRTID(0x250000U), DataItemType.CurrentTime));
            MathOpToDateTimeInfo.Add(MathOperator.hour, new DateTimeInfo(new CRTID(0x250000U), DataItemType.CurrentHour));
            MathOpToDateTimeInfo.Add(MathOperator.minute, new DateTimeInfo(new CRTID(0x250001U), DataItemType.CurrentMinute));
            MathOpToDateTimeInfo.Add(MathOperator.second, new DateTimeInfo(new CRTID(0x250002U), DataItemType.CurrentSecond));
            MathOpToDateTimeInfo.Add(MathOperator.date, new DateTimeInfo(new CRTID(0x240000U), DataItemType.CurrentDate));
            MathOpToDateTimeInfo.Add(MathOperator.year, new DateTimeInfo(new CRTID(0x240000U), DataItemType.CurrentYear));
            MathOpToDateTimeInfo.Add(MathOperator.month, new DateTimeInfo(new CRTID(0x240001U), DataItemType.CurrentMonth));
            MathOpToDateTimeInfo.Add(MathOperator.day, new DateTimeInfo(new CRTID(0x240002U), DataItemType.CurrentDOM));
            MathOpToDateTimeInfo.Add(MathOperator.dayOfWeek, new DateTimeInfo(new CRTID(0x250003U), DataItemType.CurrentDOW));
        }

        #endregion
    }
}
