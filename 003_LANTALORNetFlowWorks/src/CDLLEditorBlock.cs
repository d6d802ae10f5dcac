using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CDLLEditorBlock : C1DEditorBlock
    {
    }
}
