/*
 * Represents a Freeze block that has no destinations, accepts no incoming connections and holds a
 * Boolean expression. Tokenize uses the same record layout as the Enable block: block id token, a
 * zero word, the expression length, then the expression tokens and return tokens.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CFreezeBlock : CNoDestinationBlock
    {
        public CFreezeBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Freeze;
            IncomingConnectionsAllowed = false;
            _blockExpression = new CBooleanExpression(this);
        }

        /// <summary>
        /// The base CNoDestinationBlock copy adds its own fresh default connection. Here only Type
        /// and a new CBooleanExpression built from the original's are set.
        /// </summary>
        public CFreezeBlock(CFreezeBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CBooleanExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CFreezeBlock(this);
        }

        public override bool ParseExpressionString()
        {
            if (!_blockExpression.ParseIntoExpression(ExpressionString)) return false;

            UpdateBlockText();
            return true;
        }

        public override void Tokenize(CLantalorStack tokenStack)
        {
            tokenStack.SetStartCount();

            var exprStack = new CLantalorStack();
            _blockExpression.Tokenize(exprStack);

            // An empty expression emits RETVAL 0, where the Enable block emits RETVAL 1 for the
            // same case. A non-empty expression gets the same RETNZVAL 1 then RETVAL 0 pair as
            // Enable.
            if (ExpressionString.Length == 0)
            {
                exprStack.Add(Token.RETVAL);
                exprStack.AddUInt16(0);
            }
            else
            {
                exprStack.Add(Token.RETNZVAL);
                exprStack.AddUInt16(1);
                exprStack.Add(Token.RETVAL);
                exprStack.AddUInt16(0);
            }

            tokenStack.AddUInt16(CFCCompiler.GetBlockIdToken(Type));
            tokenStack.AddUInt16(0);
            tokenStack.AddUInt16(exprStack.Count);
            tokenStack.Add(exprStack);
        }
    }
}
