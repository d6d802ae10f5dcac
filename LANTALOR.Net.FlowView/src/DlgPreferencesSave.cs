/*
 * Builds a dialog in code with five radio choices for what to do with preference changes. Each
 * button's Tag holds its index cast to PreferencesSaveActions, so the order of the labels must
 * match the order of that enum. OK copies the checked button's Tag into Action, sets Result and
 * DialogResult to OK, and closes. Cancel sets Result to Cancel and leaves Action at its start
 * value. Callers read Result and Action after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// Asks what OK in the preferences dialog does with the changes: nothing, update the project,
    /// update the project and the user's default, or reset the project from the default or from
    /// the original template. Result is OK with the chosen Action, or Cancel.
    /// </summary>
    public class DlgPreferencesSave : Form
    {
        /// <summary>
        /// Position in this array equals the enum value in each button's Tag, and the constructor
        /// relies on that to preselect UpdateProject.
        /// </summary>
        private readonly RadioButton[] _options;
        private readonly Button btnOK;
        private readonly Button btnCancel;
        private readonly Button btnHelp;

        /// <summary>
        /// Starts as Cancel, so closing the window any way other than OK reports Cancel.
        /// </summary>
        public DialogResult Result { get; private set; } = DialogResult.Cancel;
        /// <summary>
        /// Stays ChangeNothing unless OK finds a checked button.
        /// </summary>
        internal PreferencesSaveActions Action { get; private set; } = PreferencesSaveActions.ChangeNothing;

        public DlgPreferencesSave()
        {
            Text = "Save Preferences";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 214);

            var group = new GroupBox { Text = "Apply the changes to", Location = new Point(12, 8), Size = new Size(376, 158) };
            string[] labels =
            {
                "Nothing (discard the changes)",
                "This project",
                "This project and the default for new projects",
                "Reset this project to the default",
                "Reset this project and the default to the original settings"
            };
            // Sized from the labels, so adding a label adds a button and a Tag value one past the
            // last; the enum needs a member for it.
            _options = new RadioButton[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                _options[i] = new RadioButton
                {
                    Name = "rbAction" + i,
                    Text = labels[i],
                    Tag = (PreferencesSaveActions)i,
                    Location = new Point(12, 22 + i * 26),
                    Size = new Size(356, 24)
                };
                group.Controls.Add(_options[i]);
            }
            // Indexing by the enum value works only while a button's position in the array equals
            // its enum value.
            _options[(int)PreferencesSaveActions.UpdateProject].Checked = true;

            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(151, 176), Size = new Size(75, 26) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(232, 176), Size = new Size(75, 26) };
            btnHelp = new Button { Name = "btnHelp", Text = "Help", Location = new Point(313, 176), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { group, btnOK, btnCancel, btnHelp });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            btnOK.Click += BtnOK_Click;
            // Only Result is set here, and Action is left as it was.
            btnCancel.Click += (s, e) => { Result = DialogResult.Cancel; Close(); };
            // The topic comes from App.HelpTopics under HelpID.Dialog_PreferencesSave.
            btnHelp.Click += (s, e) => Help.ShowHelp(this, App.HelpFile, HelpNavigator.Topic, App.HelpTopics[HelpID.Dialog_PreferencesSave]);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // The buttons share one group, so at most one is checked; if none is, Action keeps its
            // start value.
            foreach (var option in _options)
                if (option.Checked)
                    Action = (PreferencesSaveActions)option.Tag;
            Result = DialogResult.OK;
            // DialogResult is set as well as Result, so a ShowDialog caller gets OK as the return
            // value too.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
