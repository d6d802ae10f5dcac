/*
 * Represents a Wait block with one outgoing connection and a CWaitExpression, refreshing its
 * display strings after each successful parse. In COneDestinationBlock its tokens end with
 * SETWAIT, the destination number and READWAIT.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CWaitBlock : COneDestinationBlock
    {
        public CWaitBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Wait;
            // Blank or whitespace-only text is replaced by Wait(0) before the expression object is
            // created, so a new block never starts with empty expression text.
            if (ExpressionString.Trim() == "") ExpressionString = "Wait(0)";
            _blockExpression = new CWaitExpression(this);
        }

        public CWaitBlock(CWaitBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CWaitExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CWaitBlock(this);
        }

        public override bool ParseExpressionString()
        {
            if (!_blockExpression.ParseIntoExpression(ExpressionString)) return false;

            UpdateBlockText();
            return true;
        }

        public override void UpdateBlockText()
        {
            _blockExpression.GetDisplayStrings(InsideStrings, OutsideStrings);
        }
    }
}
