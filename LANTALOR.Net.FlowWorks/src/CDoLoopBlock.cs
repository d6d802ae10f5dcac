/*
 * Defines a DoLoop block with one outgoing connection and a CDoLoopExpression. Both constructors
 * start LoopEndBlock as null, so the block's link to its loop end is set only after construction.
 */
using System;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CDoLoopBlock : COneDestinationBlock
    {
        public CDoLoopBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.DoLoop;
            LoopEndBlock = null;
            _blockExpression = new CDoLoopExpression(this);
        }

        /// <summary>
        /// The copy constructor sets neither Type nor the expression itself. LoopEndBlock starts
        /// null in the copy rather than pointing at the original's loop end.
        /// </summary>
        public CDoLoopBlock(CBlockBase originalBlock) : base(originalBlock)
        {
            LoopEndBlock = null;
        }

        public override CBlockBase DeepCopy()
        {
            return new CDoLoopBlock(this);
        }

        public override bool ParseExpressionString()
        {
            // Unlike the sibling blocks, the result of ParseIntoExpression is not checked. The
            // text is refreshed and true is returned whatever the parse reports.
            _blockExpression.ParseIntoExpression(ExpressionString);
            UpdateBlockText();

            return true;
        }

        public CTwoDestinationBlock LoopEndBlock { get; set; }
    }
}
