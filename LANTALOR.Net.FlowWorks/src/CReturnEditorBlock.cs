/*
 * Rebuilds a dimensionless block's text from its flow block; no bottom or right connection is ever
 * offered.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CReturnEditorBlock : C0DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }
    }
}
