using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LANTALOR.Net.Utilities.Resources;

namespace DALSALIA.Dialogs
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class HelpAboutDialog : Form
    {
        public HelpAboutDialog()
        {
            Text = "About " + Project_Resources.ProjectCenter_Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);

            Label lblAbout = new Label
            {
                Location = new Point(16, 16),
                Size = new Size(328, 80),
                Text = Project_Resources.ProjectCenter_Title + "\n\nVersion " +
                       Assembly.GetExecutingAssembly().GetName().Version + "\n\n" + Project_Resources.CopyrightNote
            };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(269, 112), Size = new Size(75, 26) };
            Controls.Add(lblAbout);
            Controls.Add(btnOK);
            // The single OK button serves as both the accept and the cancel button, so Enter and
            // Escape both close the box with OK.
            AcceptButton = CancelButton = btnOK;
        }
    }
}
