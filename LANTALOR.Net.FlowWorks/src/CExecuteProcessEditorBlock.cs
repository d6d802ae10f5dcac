/*
 * Editor view with one destination; recalculating does nothing, so contents stay as last set.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CExecuteProcessEditorBlock : C1DEditorBlock
    {
        public override void ReCalcContents(bool bExpandIfNecessary)
        {
        }
    }
}
