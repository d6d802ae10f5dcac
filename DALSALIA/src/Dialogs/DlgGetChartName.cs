/*
 * A modal prompt for the name of a duplicated flowchart. OriginalName is set before the dialog is
 * shown and fills both the caption and the text box. NewName is the trimmed text. OK closes the
 * dialog only after the name passes CFlowchartBase.IsFlowchartNameValid and FindFlowchart finds no
 * chart with that name; otherwise a warning is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace DALSALIA.Dialogs
{
    /// <summary>
    /// Asks the name of a duplicated flowchart. OK is taken only for a valid name that no chart of
    /// the project has yet.
    /// </summary>
    public class DlgGetChartName : Form
    {
        private readonly CFlowWorks _flowWorks;
        private readonly Label _lblOriginal;
        private readonly TextBox _tbName;

        /// <summary>
        /// This property is write-only. Because the box starts with the old name, and a chart with
        /// that name exists, OK is refused until the name is changed.
        /// </summary>
        public string OriginalName
        {
            set
            {
                _lblOriginal.Text = "Duplicate of: " + value;
                _tbName.Text = value;
            }
        }

        /// <summary>
        /// The text is trimmed, so leading and trailing spaces never reach the checks or the
        /// caller.
        /// </summary>
        public string NewName => _tbName.Text.Trim();

        public DlgGetChartName(CFlowWorks flowWorks)
        {
            _flowWorks = flowWorks;
            Text = "Duplicate Flowchart";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 120);

            _lblOriginal = new Label { Location = new Point(16, 14), Size = new Size(328, 20) };
            Label lblName = new Label { Text = "New name:", Location = new Point(16, 44), AutoSize = true };
            _tbName = new TextBox { Location = new Point(100, 40), Size = new Size(244, 22) };
            // OK has no DialogResult of its own; only BtnOK_Click sets one, after the checks.
            // Pressing Enter through AcceptButton therefore runs the same checks.
            Button btnOK = new Button { Text = "OK", Location = new Point(188, 80), Size = new Size(75, 26) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(269, 80), Size = new Size(75, 26) };
            btnOK.Click += BtnOK_Click;
            Controls.AddRange(new Control[] { _lblOriginal, lblName, _tbName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string err;
            if (!CFlowchartBase.IsFlowchartNameValid(NewName, out err))
            {
                MessageBox.Show(err, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The trimmed name is the one checked, so a name that differs from an existing chart
            // only by outer spaces counts as taken.
            if (_flowWorks.FindFlowchart(NewName) != null)
            {
                MessageBox.Show("A flowchart named '" + NewName + "' already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
