using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CControlEditorBlock : C1DEditorBlock
    {
    }
}
