using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Base for one-dimensional block kinds; every subclass must supply ReCalcContents.
    /// </summary>
    public abstract class C1DEditorBlock : CEditorBlock
    {
        public abstract override void ReCalcContents(bool bExpandIfNecessary = false);
    }
}
