/*
 * Refreshes a one-dimensional block's contents and logicals from its flow block, ignoring the
 * expand flag.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CEnableEditorBlock : C1DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
