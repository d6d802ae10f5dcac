/*
 * Editor view without destinations, taking only a top connection, whose contents are rebuilt from
 * its flow block's strings.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CTerminateEditorBlock : C0DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }

        public CTerminateEditorBlock()
          : base()
        {
        }
    }
}
