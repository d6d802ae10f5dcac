using System.Drawing;
using System.Windows.Forms;

namespace DALSALIA.Dialogs
{
    /// <summary>
    /// Asked before an 8.x project (.pdb) is converted to a current project. OK converts, Cancel
    /// leaves the project unopened.
    /// </summary>
    public class DlgUpgrade : Form
    {
        private readonly CheckBox _checkEdge;

        /// <summary>After OK: the HMI folder is made anew from the empty Aveva Edge project.</summary>
        public bool CreateEmptyEdgeProject => _checkEdge.Checked;

        public DlgUpgrade()
        {
            Text = "Upgrade Project";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 160);

            Label lblNote = new Label
            {
                Location = new Point(16, 16),
                Size = new Size(388, 56),
                Text = "This project was made with LANTALOR 8.x. It will be converted to a current project; " +
                       "the 8.x project file is kept as a copy with the extension .pdbbak."
            };
            _checkEdge = new CheckBox { Text = "Create an empty Aveva Edge HMI project", Location = new Point(16, 80), AutoSize = true };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(248, 120), Size = new Size(75, 26) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(329, 120), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { lblNote, _checkEdge, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
