/*
 * Asks the user for one text value: callers can set the public label's prompt and read the public
 * text box, while the Ok and Cancel handlers set DialogResult and close the form.
 */
using System;
using System.Windows.Forms;

namespace LANTALOR.Net.DataAccessLayer.Dialogs
{
    public partial class DlgSqlBlock : Form
    {
        private Button u_Ok;
        private Button u_cancel;
        public Label u_infoNeededDescription;
        public TextBox u_neededInformation;

        public DlgSqlBlock() => InitializeComponent();
        private void u_Ok_Click(object sender, EventArgs e) { DialogResult = DialogResult.OK; Close(); }
        private void u_cancel_Click(object sender, EventArgs e) { DialogResult = DialogResult.Cancel; Close(); }
    }
}
