using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Base for block kinds with no dimension; every subclass must supply ReCalcContents.
    /// </summary>
    public abstract class C0DEditorBlock : CEditorBlock
    {
        public abstract override void ReCalcContents(bool bExpandIfNecessary = false);

        /// <summary>
        /// A block without destinations only takes a connection on its top.
        /// </summary>
        public override bool HasAvailableConnections(Attachment attach)
        {
            return attach == Attachment.Top && m_pcFlowBlock != null && m_pcFlowBlock.IncomingConnectionsAllowed;
        }
    }
}
