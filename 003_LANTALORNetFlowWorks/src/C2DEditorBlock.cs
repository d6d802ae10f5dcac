using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Base for two-dimensional block kinds; every subclass must supply ReCalcContents.
    /// </summary>
    public abstract class C2DEditorBlock : CEditorBlock
    {
        public abstract override void ReCalcContents(bool bExpandIfNecessary = false);
    }
}
