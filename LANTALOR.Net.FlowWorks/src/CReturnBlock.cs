/*
 * Represents a Return block that has no destinations and holds a CReturnExpression. Parsing only
 * reports whether the expression was accepted, and the block never computes display text.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CReturnBlock : CNoDestinationBlock
    {
        public CReturnBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Return;
            _blockExpression = new CReturnExpression(this);
        }

        /// <summary>
        /// This adds nothing to the base copy, so Type and _blockExpression are whatever
        /// CBlockBase's copy constructor leaves them.
        /// </summary>
        public CReturnBlock(CReturnBlock originalBlock) : base(originalBlock) { }

        public override CBlockBase DeepCopy()
        {
            return new CReturnBlock(this);
        }

        public override bool ParseExpressionString()
        {
            return _blockExpression.ParseIntoExpression(ExpressionString);
        }

        /// <summary>
        /// The override is empty, so the inside and outside strings are never filled from the
        /// expression.
        /// </summary>
        public override void UpdateBlockText()
        {
        }
    }
}
