using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CCommEditorBlock : C1DEditorBlock
    {
    }
}
