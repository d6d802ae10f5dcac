/*
 * Represents an Enable block that has one outgoing connection, accepts no incoming connections and
 * holds a Boolean expression. Tokenize writes its own record instead of using the one-destination
 * form. The record holds the block id token, a zero word and the expression length, then the
 * expression tokens followed by fixed return tokens.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CEnableBlock : COneDestinationBlock
    {
        public CEnableBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Enable;
            IncomingConnectionsAllowed = false;
            _blockExpression = new CBooleanExpression(this);
        }

        public CEnableBlock(CEnableBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CBooleanExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CEnableBlock(this);
        }

        public override bool ParseExpressionString()
        {
            if (!_blockExpression.ParseIntoExpression(ExpressionString)) return false;

            UpdateBlockText();
            return true;
        }

        public override void Tokenize(CLantalorStack tokenStack)
        {
            var exprStack = new CLantalorStack();
            _blockExpression.Tokenize(exprStack);

            // With no expression the tail is RETVAL 1. Otherwise it is RETNZVAL 1 then RETVAL 0,
            // the same pairing the two-destination If form uses for its yes and no targets.
            if (ExpressionString.Length == 0)
            {
                exprStack.Add(Token.RETVAL);
                exprStack.AddUInt16(1);
            }
            else
            {
                exprStack.Add(Token.RETNZVAL);
                exprStack.AddUInt16(1);
                exprStack.Add(Token.RETVAL);
                exprStack.AddUInt16(0);
            }

            tokenStack.AddUInt16(CFCCompiler.GetBlockIdToken(Type));
            // A zero word goes where COneDestinationBlock.Tokenize writes BlockRef.RelativeNumber.
            // The length word that follows counts every token in exprStack, tail included.
            tokenStack.AddUInt16(0);
            tokenStack.AddUInt16(exprStack.Count);
            tokenStack.Add(exprStack);
        }
    }
}
