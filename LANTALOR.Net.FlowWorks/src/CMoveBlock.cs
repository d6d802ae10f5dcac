/*
 * Represents a sealed Move block with one outgoing connection and a CMoveExpression. After a
 * successful parse it rebuilds its display text from the expression's inside and outside strings.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public sealed class CMoveBlock : COneDestinationBlock
    {
        public CMoveBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Move;
            _blockExpression = new CMoveExpression(this);
        }

        public CMoveBlock(CMoveBlock block) : base(block)
        {
            Type = block.Type;
            _blockExpression = new CMoveExpression(block._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CMoveBlock(this);
        }

        public override bool ParseExpressionString()
        {
            // A failed parse returns false before UpdateBlockText, so the displayed strings keep
            // whatever they held before.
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
