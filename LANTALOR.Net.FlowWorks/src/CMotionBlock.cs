/*
 * Represents a Motion block with one outgoing connection and a CMotionExpression. It keeps the
 * motion manager taken from the flowchart's container. A successful parse refreshes InsideStrings
 * and OutsideStrings from the expression.
 */
using System;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CMotionBlock : COneDestinationBlock
    {
        /// <summary>
        /// Readonly and assigned once at construction, so a copy refers to the same manager object
        /// as its original.
        /// </summary>
        public readonly CMotionManager MotionManager;

        public CMotionBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.Motion;
            MotionManager = flowchart.FCContainer.MotionManager;
            _blockExpression = new CMotionExpression(this);
        }

        public CMotionBlock(CMotionBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            MotionManager = originalBlock.MotionManager;
            // The cast relies on the original holding a CMotionExpression, as the first
            // constructor ensures. Any other expression type throws InvalidCastException here.
            _blockExpression = new CMotionExpression((CMotionExpression)originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CMotionBlock(this);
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
