using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Base for one-dimensional block kinds; every subclass must supply ReCalcContents.
    /// </summary>
    public abstract class C1DEditorBlock : CEditorBlock
    {
        public abstract override void ReCalcContents(bool bExpandIfNecessary = false);

        /// <summary>
        /// Top while the block takes incoming connections; bottom while its out connection is free.
        /// </summary>
        public override bool HasAvailableConnections(Attachment attach)
        {
            if (m_pcFlowBlock == null) return false;
            switch (attach)
            {
                case Attachment.Top:    return m_pcFlowBlock.IncomingConnectionsAllowed;
                case Attachment.Bottom: return IsConnectionFree(m_pcFlowBlock.Connections.OutConnection);
                default:                return false;
            }
        }
    }
}
