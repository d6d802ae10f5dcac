/*
 * Editor view with yes and no destinations whose contents and logical names are rebuilt from the
 * flow block's strings.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CCommTestEditorBlock : C2DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary = false)
        {
            ReCalcContentsFromFlowBlock();
        }

        public CCommTestEditorBlock()
          : base()
        {
        }
    }
}
