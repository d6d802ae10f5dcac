using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CDecisionEditorBlock : C2DEditorBlock
    {
    }
}
