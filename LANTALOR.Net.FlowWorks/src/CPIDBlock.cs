/*
 * Represents a PID block with one outgoing connection and a CPIDExpression. SetLoopID rewrites the
 * expression text for a given loop number and reparses it, which on success also refreshes the
 * display strings.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CPIDBlock : COneDestinationBlock
    {
        public CPIDBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.PID;
            _blockExpression = new CPIDExpression(this);
        }

        public CPIDBlock(CPIDBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CPIDExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CPIDBlock(this);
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

        public void SetLoopID(ushort loopID)
        {
            // For loopID 3 the text becomes PID2(|~Loop3~|,3). The bool from ParseExpressionString
            // is not used, so after a failed parse the new text stays in ExpressionString while
            // the display strings keep their old values.
            ExpressionString = $"PID2(|~Loop{loopID}~|,{loopID})";
            ParseExpressionString();
        }
    }
}
