using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Base for two-dimensional block kinds; every subclass must supply ReCalcContents.
    /// </summary>
    public abstract class C2DEditorBlock : CEditorBlock
    {
        public abstract override void ReCalcContents(bool bExpandIfNecessary = false);

        /// <summary>
        /// Top while the block takes incoming connections; bottom (yes) and right (no) while those
        /// connections are free.
        /// </summary>
        public override bool HasAvailableConnections(Attachment attach)
        {
            if (m_pcFlowBlock == null) return false;
            switch (attach)
            {
                case Attachment.Top:    return m_pcFlowBlock.IncomingConnectionsAllowed;
                case Attachment.Bottom: return IsConnectionFree(m_pcFlowBlock.Connections.YesConnection);
                case Attachment.Right:  return IsConnectionFree(m_pcFlowBlock.Connections.NoConnection);
                default:                return false;
            }
        }
    }
}
