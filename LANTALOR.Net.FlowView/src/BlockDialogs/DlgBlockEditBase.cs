using System.Collections.Generic;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// The page a block dialog opens on; the dialogs use the value as their tab index.
    /// </summary>
    public enum EditDialogTab
    {
        expression = 0,
        properties = 1
    }
}

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Base of the block edit dialogs. The Properties tab (PropertiesControl) writes the block's
    /// description and its connections' destinations straight into the block, so a dialog saves
    /// them when it opens and restores them on Cancel.
    /// </summary>
    public class DlgBlockEditBase : Form
    {
        private string _savedDescription;
        private readonly List<Connection> _savedConnections = new List<Connection>();

        public DlgBlockEditBase()
        {
            StartPosition = FormStartPosition.CenterParent;
        }

        protected void SaveProperties(CBlockBase block)
        {
            _savedDescription = block.Description;
            _savedConnections.Clear();
            foreach (Connection connection in block.Connections)
                _savedConnections.Add(new Connection(connection));
        }

        protected void RestoreProperties(CBlockBase block)
        {
            block.Description = _savedDescription;
            for (int i = 0; i < _savedConnections.Count && i < block.Connections.Count; i++)
            {
                block.Connections[i].DestBlock = _savedConnections[i].DestBlock;
                block.Connections[i].DestAnchor = _savedConnections[i].DestAnchor;
                block.Connections[i].OneScanWait = _savedConnections[i].OneScanWait;
            }
        }
    }
}
