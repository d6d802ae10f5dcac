/*
 * A blank white user control for the IOleDbControl slot; its constructor only builds the layout,
 * and UpdateProvider and the Load handler do nothing.
 */
using System;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    public partial class ODBCAdvanced : UserControl, IOleDbControl
    {
        public ODBCAdvanced(DbProvider dbProvider)
        {
            InitializeComponent();

        }

        public void UpdateProvider()
        {

        }

        void OleDbConnectionSqlServer_Load(object sender, EventArgs e)
        {

        }

    }
}
