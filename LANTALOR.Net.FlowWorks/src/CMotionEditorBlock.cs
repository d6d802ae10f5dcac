/*
 * Rebuilds a one-dimensional block's text from its flow block; both lists stay empty when the flow
 * block has no expression.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CMotionEditorBlock : C1DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
