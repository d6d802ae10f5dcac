using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CWaitEditorBlock : C1DEditorBlock
    {
    }
}
