/*
 * Refills a one-dimensional block's contents from its flow block; the top accepts links only while
 * the flow block allows incoming connections.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CPIDEditorBlock : C1DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
