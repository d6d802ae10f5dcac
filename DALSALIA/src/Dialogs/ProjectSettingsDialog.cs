/*
 * Edits the project's flags with one check box each, kept in _boxes and keyed by flag. Each box
 * starts from settings.HasFlag. OK writes back through WriteFlag only the flags whose box now
 * differs, then closes the dialog. Cancel leaves the settings untouched, because nothing is
 * written before OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace DALSALIA.Dialogs
{
    /// <summary>
    /// Project > Settings: the project's feature flags. OK writes the boxes into the settings.
    /// Counters and registers cannot be turned off while the project has data items of that type.
    /// </summary>
    public class ProjectSettingsDialog : Form
    {
        private readonly CProjectSettings _settings;
        private readonly Dictionary<eProjFlags, CheckBox> _boxes = new Dictionary<eProjFlags, CheckBox>();

        public ProjectSettingsDialog(CProjectSettings settings, bool hasCounters, bool hasRegisters)
        {
            _settings = settings;
            Text = "Project Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 290);

            // The order here is the top-to-bottom order on screen, with rows 30 pixels apart.
            var flags = new (eProjFlags flag, string text)[]
            {
                (eProjFlags.Simulation,      "Simulated I/O"),
                (eProjFlags.EnableCounters,  "Enable counters"),
                (eProjFlags.EnableRegisters, "Enable registers"),
                (eProjFlags.Retentive,       "Retentive data items"),
                (eProjFlags.DataLogging,     "Data logging"),
                (eProjFlags.SqlProcess,      "SQL process"),
                (eProjFlags.OPC_UA,          "OPC UA server"),
            };
            int y = 16;
            foreach (var (flag, text) in flags)
            {
                CheckBox box = new CheckBox { Text = text, Location = new Point(20, y), AutoSize = true, Checked = settings.HasFlag(flag) };
                _boxes.Add(flag, box);
                Controls.Add(box);
                y += 30;
            }
            // Items of these types exist, so the type stays enabled.
            if (hasCounters && _boxes[eProjFlags.EnableCounters].Checked) _boxes[eProjFlags.EnableCounters].Enabled = false;
            // A box that starts unchecked stays enabled even when items of that type exist. A
            // disabled box keeps its Checked state, so OK leaves that flag as it was.
            if (hasRegisters && _boxes[eProjFlags.EnableRegisters].Checked) _boxes[eProjFlags.EnableRegisters].Enabled = false;

            Button btnOK = new Button { Text = "OK", Location = new Point(168, 250), Size = new Size(75, 26) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(249, 250), Size = new Size(75, 26) };
            btnOK.Click += BtnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Boxes locked in the constructor compare equal to their flag, so they are never
        /// rewritten.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<eProjFlags, CheckBox> entry in _boxes)
            {
                // Only changed flags are written, so flags the user did not touch cause no writes.
                if (_settings.HasFlag(entry.Key) != entry.Value.Checked)
                    _settings.WriteFlag(entry.Key, entry.Value.Checked);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
