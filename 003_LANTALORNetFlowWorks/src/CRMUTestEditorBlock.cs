using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CRMUTestEditorBlock : C2DEditorBlock
    {
        /// <summary>
        /// Leaves the flow block unset; call SetFlowBlock before recalculating contents.
        /// </summary>
        public CRMUTestEditorBlock()
          : base()
        {
        }
    }
}
