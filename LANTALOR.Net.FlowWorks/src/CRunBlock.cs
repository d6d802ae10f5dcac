/*
 * Represents a RunPgm block with one outgoing connection and a CRunExpression. It takes
 * UpdateBlockText and Tokenize from its bases and refreshes the block text only after a successful
 * parse.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CRunBlock : COneDestinationBlock
    {
        public CRunBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            // RunPgm falls to the default case of COneDestinationBlock's token tail, which is
            // RETVAL or RETVALWAIT followed by the destination number.
            Type = BlockType.RunPgm;
            _blockExpression = new CRunExpression(this);
        }

        public CRunBlock(CRunBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CRunExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CRunBlock(this);
        }

        public override bool ParseExpressionString()
        {
            if (!_blockExpression.ParseIntoExpression(ExpressionString)) return false;

            UpdateBlockText();
            return true;
        }
    }
}
