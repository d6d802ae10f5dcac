/*
 * Rebuilds a two-dimensional block's text from its flow block; the yes and no connections sit on
 * the bottom and right.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CDecisionEditorBlock : C2DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
