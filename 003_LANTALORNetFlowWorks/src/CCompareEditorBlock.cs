using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CCompareEditorBlock : C2DEditorBlock
    {
    }
}
