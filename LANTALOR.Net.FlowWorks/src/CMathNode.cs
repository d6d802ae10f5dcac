using System;
using System.Collections.Generic;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
    /*!
     * Math or parse tree node class.
     * \n
     * A given math node in the tree, using recursive descent to
     * generate a parse tree. Given this subtree construct, it is
     * easier to evaluate polish notation.
     */
    public class CMathNode
    {
        /*!<
         * What is the paren level for this node.
         */
        public static int parenDepth;
        /*!<
         * Resets parenDepth
         * When CMathnode is constructed with an operator, 
         * these operators need to be ()'s. When created with 
         * an open paren, a count is added to the paren depth, and then set to the new CMathnode.
         * When a close paren is created in this way, it's called with one less then the prior count, so the 
         * pointer to the prior ( is set into the new CMathnode.
         * ParenDepth is used when decomposing the parse tree, for building the Polish Notation 
         * formula and it's order of evaluation, left to right.
         */
        public static void ResetParenDepth() { parenDepth = 0; }

        /*!
         * Actual leaf type such as Left, Right, Both, etc
         */
        private LeafType _leafType = LeafType.None;  

        /*!
         * The node type.
         */
        public NodeType NodeType { get; protected set; }

        /*!
         * Hint for coersion on leaf params
         */
        private LoadHint _loadHint = LoadHint.None;

        /*!
         * Parameter nodes of a function node.
         */
        public List<CMathNode> ParamList;

        /*!
         * The type of load hint for a given expression node.
         * As of now this is applied recursively to leaves attached to the node.
         */
        public LoadHint LoadHint 
        { 
            get { return _loadHint; } 
            set { _loadHint = value; HasNewHintType = true; } 
        }
        /*!
         * Indicates that LoadHint is no longer easily determinate.
         */
        public bool HasNewHintType { get; set; } = false;

        /*!
         * The operator.
         */
        public MathOperator Operator { get; set; }

        /*!
         * A count used to indictate the depth of nesting of parenthesis.
         */
        public int ParenDepth { get; set; }
        /*!
         * Identifier URI reference.
         */
        public CItemRef OperandRef { get; private set; } = null;

        /*!
         * Tag name.
         */
        public string TagString { get; private set; } = null;

        /*!
         * Flag to indicate that the node is empty.
         */
        public bool IsEmpty { get => (NodeType == NodeType.Empty); }

        /*!
         * Flag to indicate that the node is an operand.
         */
        public bool IsOperand { get => (NodeType == NodeType.Operand); }

        /*!
         * Flag to indicate that the node is an operator.
         */
        public bool IsOperator { get => (NodeType == NodeType.Operator); }

        /*!
         * Flag to indicate that the node is a tagname/symbol.
         */
        public bool IsTagString { get => (NodeType == NodeType.TagString); }

        /*!
         * Flag to indicate that the node is a function call.
         */
        public bool IsFunction { get => (NodeType == NodeType.Function); }

        /*!
         * Flag to indicate that the node is a comma character.
         */
        public bool IsComma { get => (NodeType == NodeType.Comma); }

        /*!
         * Flag to indicate that the node is an open paren character.
         */
        public bool IsOpenParen { get => (NodeType == NodeType.OpenParen); }

        /*!
         * Flag to indicate that the node is a close paren character.
         */
        public bool IsCloseParen { get => (NodeType == NodeType.CloseParen); }

        /*!
         * Flag to indicate that the node is a constant.
         */
        public bool IsConstant { get => (NodeType == NodeType.Operand && OperandRef.IsConstRef); }


        /*!
         * Flag to indicate that the node is data item.
         */
        public bool IsDataItem { get => (NodeType == NodeType.Operand && OperandRef.IsDIRef); }

        /*!
         * Flag to indicate that the node is a unary operator.
         */
        public bool IsUnary { get => (NodeType == NodeType.Operator && (Operator == MathOperator.unaryNot || Operator == MathOperator.unaryMinus)); }

        /*!
         * Flag to indicate that the node is an assignment operator, "=".
         */
        public bool IsAssignment { get => (NodeType == NodeType.Operator && (Operator == MathOperator.assignment)); }

        /*!
         * Flag to indicate that the node is a date time object.
         */
        public bool IsDateTime { get => (NodeType == NodeType.Function && (Operator == MathOperator.second || Operator == MathOperator.minute || Operator == MathOperator.hour || Operator == MathOperator.dayOfWeek || Operator == MathOperator.day || Operator == MathOperator.month || Operator == MathOperator.year || Operator == MathOperator.time || Operator == MathOperator.date)); }

        /*!
         * Flag to indicate that the node is an relational operator.
         */
        public bool IsRelOp { get => (NodeType == NodeType.Operator && (Operator == MathOperator.lessThan || Operator == MathOperator.greaterThan || Operator == MathOperator.equality || Operator == MathOperator.inequality || Operator == MathOperator.equality || Operator == MathOperator.inequality));  }

        /*!
         * A count of the number of operands bound to this node.
         */
        public int OperandCount { get; private set; } = 0;

        /*!
         * The number of params necessary when constructing a function.
         */
        public int ParamCount { get => OperandCount; }

        /*!
         * Determines the operators precedence. In concept "*" is higher then "+".
         */
        public int Precedence { get; private set; } = 0;

        /*!
         * Flag to used when comparing and generating tables. The table name should always be
         * stored in uppercase.
         */
        public bool CaseInsensitive { get; set; } = false;

        /*!
         * In expression range evaluation of nodes.
         */
        public MathType NodeIn { get; set; } = MathType.None;

        /*!
         * Evaluation range evaluation of nodes
         */
        public MathType NodeMath { get; set; } = MathType.Numeric;

        /*!
         * Finish range evaluation of node
         */
        public MathType NodeOut { get; set; } = MathType.None;

        /*!
         * The parent of this node.
         */
        public CMathNode Parent { get; set; }

        /*!
         * Left leaf of this node (nodes have no ordering to their leaves)
         */
        public CMathNode LeftLeaf
        {
            // The Left and Right keys are seeded when the dictionary is created, so this lookup
            // never throws, even when the leaf is null.
            get => Leaves[LeafType.Left];
            set => Leaves[LeafType.Left] = value;
        }

        /*!
         * Right leaf of this node (nodes have no ordering to their leaves)
         */
        public CMathNode RightLeaf
        {
            get => Leaves[LeafType.Right];
            set => Leaves[LeafType.Right] = value;
        }

        public void ConstructorCommon(NodeType type = NodeType.Empty)
        {
            NodeType = type;
            _leafType = LeafType.None;
            // Going through the LoadHint property also sets HasNewHintType to true, so every
            // freshly built node reports a new hint.
            LoadHint = LoadHint.None;
            OperandRef = null;
            NodeMath = MathType.Numeric;
            NodeIn = NodeOut = MathType.None;
            Operator = MathOperator.noOp;
            OperandCount = 0;
            Precedence = 0;
            // This writes null to both dictionary entries, so Leaves always holds the Left and
            // Right keys and the LeftLeaf and RightLeaf getters never throw for a missing key.
            LeftLeaf = RightLeaf = null;
        }

        /*!<
         * List of leaves.
         */
        public Dictionary<LeafType, CMathNode> Leaves = new Dictionary<LeafType, CMathNode>
        {
            { LeafType.Left, null },
            { LeafType.Right, null }
        };

        /*!<
         * Empty constructor.
         */
        public CMathNode()
        {
            ConstructorCommon(NodeType.Empty);
        }

        /*!
         * Constructor for operand leaf.
         * @param itemRef COID referenced
         */
        public CMathNode(CItemRef itemRef)
        {
            // ConstructorCommon sets NodeType again, so this assignment has no lasting effect.
            NodeType = NodeType.Operand;
            ConstructorCommon(NodeType.Operand);

            // Operands get the current shared depth without changing it, placing them at the level
            // of the nearest unclosed open paren.
            ParenDepth = parenDepth;
            OperandRef = itemRef;

            // Need to discern bitwise behavior for DESCRETE.FAULT[index]
            switch (OperandRef.RootType)
            {
                case DataItemType.String:
                    if (OperandRef.IsStringChar)
                    {
                        NodeIn = MathType.StringChar;
                        NodeMath = MathType.StringChar;
                    }
                    else
                    {
                        NodeIn = MathType.String;
                        NodeMath = MathType.String;
                    }
                    break;

                case DataItemType.Float:
                    NodeIn = MathType.Float;
                    NodeMath = MathType.Float;
                    break;

                // Function-key items set only the evaluation type. NodeIn stays None.
                case DataItemType.FKey:
                    NodeMath = MathType.Word;
                    break;

                //dword
                case DataItemType.Number:
                case DataItemType.Timer:
                case DataItemType.Counter:
                    NodeIn = MathType.Dword;
                    NodeMath = MathType.Dword;     // all int (4 byte) results are L because the outcome of an operation like '-' could potentially allready exceed 32kb
                    break;

                case DataItemType.Byte:
                    NodeIn = MathType.Byte;
                    NodeMath = MathType.Byte;
                    break;

                case DataItemType.Register:   
                    NodeIn = MathType.Word;
                    NodeMath = MathType.Word;
                    break;

                case DataItemType.System:   
                    NodeIn = MathType.Word;
                    NodeMath = MathType.Word;
                    break;

                case DataItemType.Array:
                    NodeIn = MathType.Byte;
                    // Arrays are loaded byte by byte but evaluated as words.
                    NodeMath = MathType.Word;     // Bitwise comparison of arrays will be done at the Word level
                    break;

                case DataItemType.Input:
                case DataItemType.Output:
                case DataItemType.Flag:
                    NodeIn = MathType.Bit;
                    NodeMath = MathType.Bit;
                    break;

                // Types not listed here load as Dword but keep the default evaluation type.
                default:
                    NodeIn = MathType.Dword;
                    break;
            }
            // The output type always matches the evaluation type chosen above. For types that fall
            // to the default case, NodeMath keeps the Numeric value set by ConstructorCommon.
            NodeOut = NodeMath;
        } // constructor

        /*!
         * Constructor for operator leaf type.
         * @param mathOperator Mathematical operator character
         */
        public CMathNode(MathOperator mathOperator)
        {
            ConstructorCommon(NodeType.Operator);

            CMathExpression.MathOpInfo opInfo = CMathExpression.OperatorInfo[mathOperator];

            // The node type comes from the operator table, not the constructor argument.
            // Functions, parens and commas built here end up as Function, OpenParen, CloseParen or
            // Comma nodes, not Operator nodes.
            NodeType = opInfo.Type;

            // ParamList is created only for function nodes. On any other node it stays null.
            if (NodeType == NodeType.Function)
                ParamList = new List<CMathNode>();

            Operator = mathOperator;
            OperandCount = opInfo.ArgumentCount;
            Precedence = opInfo.Precedence;
            NodeIn = opInfo.LoadType;
            NodeMath = opInfo.MathType;
            NodeOut = MathType.None;
            switch (mathOperator)
            {
                case MathOperator.openParenOp:
                    // An open paren is pre-incremented, so it records the depth of the level it
                    // opens. The parenDepth counter is static and shared by every node, so
                    // ResetParenDepth must be called before each expression is built, or the
                    // depths carry over from the last one.
                    ParenDepth = ++parenDepth;
                    break;
                case MathOperator.closeParenOp:
                    // A close paren records the depth before the decrement, so it shares a depth
                    // with its matching open paren. For example, in (a) the open paren, a and the
                    // close paren all record 1, and the counter then falls back to 0.
                    ParenDepth = parenDepth--;
                    break;
                default:
                    ParenDepth = parenDepth;
                    break;
            }
        } // constructor
        /*!
         * Constructor for operator leaf type.
         * @param mathOperator Mathematical operator character
         * @param parenDepth Count of the number of open parens.
         */
        public CMathNode(MathOperator mathOperator, int parenDepth)
        {
            ConstructorCommon(NodeType.Operator);

            CMathExpression.MathOpInfo opInfo = CMathExpression.OperatorInfo[mathOperator];

            NodeType = opInfo.Type;

            if (NodeType == NodeType.Function)
                ParamList = new List<CMathNode>();

            Operator = mathOperator;
            OperandCount = opInfo.ArgumentCount;
            Precedence = opInfo.Precedence;
            NodeIn = opInfo.LoadType;
            NodeMath = opInfo.MathType;
            NodeOut = MathType.None;
            // This overload takes the depth from its caller and never touches the shared static
            // counter, so it can rebuild nodes without changing the running count.
            ParenDepth = parenDepth;
        }

        /*!
         * Constructot for tag string leaf type.
         * @param tagname Pointer to a tag string.
         */
        public CMathNode(string tagname)
        {
            ConstructorCommon(NodeType.TagString);

            ParenDepth = parenDepth;
            TagString = tagname;
            NodeIn = MathType.None;
            NodeMath = MathType.None;
            NodeOut = MathType.None;
        }

        /*!
         * Flag to indicate that at least one leaf is a string.
         */
        public bool HasStringLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsString) || ((RightLeaf != null) && RightLeaf.IsString)); }

        /*!
         * Flag to indicate that at least one leaf is a floating point number.
         */
        public bool HasFloatLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsFloat) || ((RightLeaf != null) && RightLeaf.IsFloat)); }

        /*!
         * Flag to indicate that at least one leaf is a DWORD (32 bit unsigned)
         */
        public bool HasDwordLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsDword) || ((RightLeaf != null) && RightLeaf.IsDword)); }

        /*!
         * Flag to indicate that at least one leaf is a WORD (16 bit unsigned)
         */
        public bool HasWordLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsWord) || ((RightLeaf != null) && RightLeaf.IsWord)); }

        /*!
         * Flag to indicate that at least one leaf is a BYTE (8 bit unsigned)
         */
        public bool HasByteLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsByte) || ((RightLeaf != null) && RightLeaf.IsByte)); }

        /*!
         * Flag to indicate that at least one leaf is a BIT (1 bit unsigned)
         */
        public bool HasBitLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsBit) || ((RightLeaf != null) && RightLeaf.IsBit)); }

        /*!
         * Flag to indicate that at least one leaf is DateTime object.
         */
        public bool HasDateTimeLeaf { get => (((LeftLeaf != null) && LeftLeaf.IsDateTime) || ((RightLeaf != null) && RightLeaf.IsDateTime)); }

        /*!
         * Flag to indicate that this node is a string leaf.
         */
        public bool IsString { get => (NodeMath == MathType.String); }

        /*!
         * Flag to indicate that this node is a floating point number leaf.
         */
        public bool IsFloat { get => (NodeMath == MathType.Float); }

        /*!
         * Flag to indicate that this node is a 32 bit unsigned leaf.
         */
        public bool IsDword { get => (NodeMath == MathType.Dword); }

        /*!
         * Flag to indicate that this node is a 16 bit unsigned leaf.
         */
        public bool IsWord { get => (NodeMath == MathType.Word); }

        /*!
         * Flag to indicate that this node is an 8 bit unsigned leaf.
         */
        public bool IsByte { get => (NodeMath == MathType.Byte); }

        /*!
         * Flag to indicate that this node is a 1 bit unsigned leaf.
         */
        public bool IsBit { get => (NodeMath == MathType.Bit); }

        /*!
         * Special case: Flag to indicate that this function node has no params
         */
        public bool IsNoParamFunction { get => (NodeType == NodeType.Function && ParamCount == 0); }

        /*!
         * This function sets the outtype of those nodes which are children of the passed in node.
         * @param leafType    A mask indicating the level to be changed
         * @param outType  The type
         * \see LeafType
         */
        public void SetLeafNodeOut(LeafType leafType, MathType outType)
        {
            foreach (CMathNode node in Leaves.Values)
            {
                // HasFlag treats leafType as a mask. A child whose own leaf type is None matches
                // any mask, because every value contains the flag 0.
                if (node != null && (leafType.HasFlag(node._leafType)))
                    node.NodeOut = outType;
            }
        }

        /*!
         * This function sets the LoadHint of those nodes which are children of the passed in node.
         * @param leafType    A mask indicating the level to be changed
         * @param loadHint  The load hint
         * \see LeafType
         */
        public void SetLeafLoadHint(LeafType leafType, LoadHint loadHint)
        {
            foreach (CMathNode node in Leaves.Values)
            {
                if (node != null && (leafType.HasFlag(node._leafType)))
                    node.LoadHint = loadHint;
            }
        }

        /*!
         * This function sets the MathType of those nodes which are children of the passed in node.
         * @param leafType    A mask indicating the level to be changed
         * @param mathType  The type
         * \see LeafType
         */
        public void SetLeafNodeMath(LeafType leafType, MathType mathType)
        {
            foreach (CMathNode node in Leaves.Values)
            {
                if (node != null && (leafType.HasFlag(node._leafType)))
                    node.NodeMath = mathType;
            }
        }

        /*!
         * Set the leaf type of the leaf.
         * @param leafType  Mask indicating the type
         * \see LeafType
         */
        public void SetLeafType(LeafType leafType)
        {
            _leafType = leafType;
        }

        /*!
         * Returns a string describing the information contained in the node.
         * @return The string message contained in the node. 
         */
        public override string ToString()
        {
            string strPartial = "";
           
            switch (NodeType)
            {
                case NodeType.Operator:
                {
                    strPartial = $"Operator {Operator}[{Precedence}]";
                }
                    break;
                case NodeType.TagString:
                {
                    strPartial = "Tagname " + TagString;
                }
                    break;
                case NodeType.Function:
                {
                    strPartial = $"Function {Operator}[{Precedence}]";

                }
                    break;
                case NodeType.Operand:
                    // IsDIRef decides which reference type the cast assumes. Operand nodes always
                    // have OperandRef set by the operand constructor.
                    if(OperandRef.IsDIRef)
                        strPartial = "DataItem " + ((CDataItemRef)OperandRef).GetLogicalID();
                    else
                        strPartial = "Constant " + ((CConstItemRef)OperandRef).GetDisplayText();
                    break;

                case NodeType.OpenParen:
                case NodeType.CloseParen:
                {
                    strPartial = $"Paren {Operator}";
                }
                    break;
                case NodeType.Comma:
                {
                    strPartial = $"Comma {Operator}";
                }
                    break;
            }

            // The fixed-width, left-aligned fields line up the type columns when many nodes are
            // dumped one per line.
            return $"In:{NodeIn,-10} Math:{NodeMath,-10} Out:{NodeOut,-10}  {strPartial} D:{ParenDepth}";

        }

        /*!
         * Get method for data item reference in conditions when node is not a constant item reference.
         * @return   A pointer to the Data Item Reference if node is OperandRef, and not a constant.
         */
        public CDataItemRef GetOperandRef()
        {

            // Constants return null, and so do all non-operand nodes, so a caller gets a data item
            // reference or nothing.
            if (!IsOperand || IsConstant)
                return null;

            return (CDataItemRef)OperandRef;

        } //GetOperandRef

        /*!
         * Get method for long value.
         * @return A long value.
         */
        public long GetLongValue()
        {
            // Only Dword constants produce a value. Data items, float constants and non-operands
            // all return 0, so a result of 0 cannot be told apart from "not available".
            if (!(IsOperand && IsConstant))
                return 0;

            CConstItemRef operandRef = (CConstItemRef)OperandRef;
            if (operandRef.IsDword)
                return operandRef.GetLongConstantValue();

            //don't handle floating point
            return 0;

        } //GetLongValue()
    }

} // end namespace
