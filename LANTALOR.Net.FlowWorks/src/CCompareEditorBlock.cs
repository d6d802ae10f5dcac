/*
 * Refills a two-dimensional block's contents from its flow block; the yes branch hangs on the
 * bottom and the no branch on the right.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CCompareEditorBlock : C2DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
