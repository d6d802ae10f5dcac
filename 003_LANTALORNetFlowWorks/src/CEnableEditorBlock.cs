using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CEnableEditorBlock : C1DEditorBlock
    {
    }
}
