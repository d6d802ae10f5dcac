/*
 * Lets the user rebuild or clear the project's cross reference. Regenerate passes the two check
 * boxes to RegenXRef and then reports the entry count read from DataWorks.XRef.List. Clear calls
 * ClearXRef. Both buttons change the project immediately, so Close only dismisses the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Project;

namespace DALSALIA.Dialogs
{
    /// <summary>
    /// Project > Cross Reference: regenerates the project's cross reference from its charts and data
    /// log sets, or clears it.
    /// </summary>
    public class DlgXRef : Form
    {
        private readonly CProject _project;
        private readonly CheckBox _checkSimulation;
        private readonly CheckBox _checkUnused;
        private readonly Label _lblStatus;

        public DlgXRef(CProject project)
        {
            _project = project;
            Text = "Cross Reference";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            // Both boxes start unchecked, so a plain Regenerate passes false for simulation and
            // unused flowcharts.
            _checkSimulation = new CheckBox { Text = "Include simulation flowcharts", Location = new Point(16, 16), AutoSize = true };
            _checkUnused = new CheckBox { Text = "Include unused flowcharts", Location = new Point(16, 42), AutoSize = true };
            _lblStatus = new Label { Location = new Point(16, 74), Size = new Size(348, 20) };
            Button btnRegen = new Button { Text = "Regenerate", Location = new Point(16, 110), Size = new Size(100, 26) };
            Button btnClear = new Button { Text = "Clear", Location = new Point(122, 110), Size = new Size(100, 26) };
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(289, 110), Size = new Size(75, 26) };
            btnRegen.Click += BtnRegen_Click;
            btnClear.Click += BtnClear_Click;
            Controls.AddRange(new Control[] { _checkSimulation, _checkUnused, _lblStatus, btnRegen, btnClear, btnClose });
            CancelButton = btnClose;
        }

        private void BtnRegen_Click(object sender, EventArgs e)
        {
            // RegenXRef runs on the UI thread, so the wait cursor shows while it blocks.
            Cursor.Current = Cursors.WaitCursor;
            _project.RegenXRef(_checkSimulation.Checked, _checkUnused.Checked);
            Cursor.Current = Cursors.Default;
            // The count is read after the rebuild, so it reflects the new list.
            _lblStatus.Text = string.Format("Cross reference regenerated: {0} references.", _project.DataWorks.XRef.List.Count);
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            _project.ClearXRef();
            _lblStatus.Text = "Cross reference cleared.";
        }
    }
}
