/*
 * Editor view with one destination whose contents and logical names are rebuilt from its flow
 * block's display strings.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CCallEditorBlock : C1DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }

        public CCallEditorBlock()
          : base()
        {
        }
    }
}
