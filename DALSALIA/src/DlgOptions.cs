/*
 * Lets the user edit a ProjectCenterOptions object in place through a tabbed WinForms dialog. The
 * constructor copies the option values into the controls and records what the controls then hold
 * in the _org fields. HasChanges compares the controls with that record, and every change handler
 * checks it again to enable or disable Apply. OK and Apply both go through ApplySettings, which
 * validates the directory, refreshes the record, writes the values back and calls SaveOptions. OK
 * closes the dialog only when that succeeds, and Restore Defaults and Browse change only controls,
 * so nothing is saved until the next apply.
 */
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using System;
using System.IO;
using System.Windows.Forms;

namespace DALSALIA {

    /// <summary>
    ///     Provides an interface to edit the ProjectCenterOptions
    /// </summary>
    public class DlgOptions : Form {
        /// <summary>
        ///     The options being edited
        /// </summary>
        private readonly ProjectCenterOptions _options;

        #region Private variables

        /// <summary>
        ///     Helper to determine changes
        /// </summary>
        private string _orgDirectory;

        /// <summary>
        ///     Helper to determine changes
        /// </summary>
        private bool _orgEnabled;

        /// <summary>
        ///     Helper to determine changes
        /// </summary>
        private decimal _orgMaxBackups;

        /// <summary>
        ///     Helper to determine changes
        /// </summary>
        private decimal _orgNumberSaves;

        /// <summary>
        /// Helper to determine changes
        /// </summary>
        private bool _orgTabsAtTop;

        #endregion

        /// <summary>
        /// The options object is edited in place and saved through its own SaveOptions.
        /// </summary>
        public DlgOptions(ProjectCenterOptions options) {
            // The controls must exist before anything below touches them, and this call also wires
            // the change handlers, so the assignments that follow already fire them.
            InitializeComponent();
            _options = options;

            // remove the table pages we don't support
            tabControl.TabPages.Remove(tabFolders);
            tabControl.TabPages.Remove(tabBackup);

            // Set the dialog from the options structure
            tbNote.Text = Properties.Resources.ProjectLocationNote;
            // The folder and backup pages are removed but their controls remain. Their values are
            // still loaded, compared and saved, so they pass through unchanged.
            tbDirectory.Text = _options.DefaultProjectDirectory;
            ckbEnable.Checked = _options.AutoBackupEnabled;
            // Each value must lie within its spinner's range, which is 1 up to the designer's
            // Maximum (100 when left unset). Otherwise setting Value throws.
            spinSaved.Value = _options.BackupNumberSaves;
            spinMax.Value = _options.BackupMaxBackups;
            chkTabsAtTop.Checked = _options.MessageTabsAtTop;
            // For changes determination
            _orgDirectory = tbDirectory.Text;
            // The record is read from the controls after they are loaded, not from the options, so
            // each comparison in HasChanges uses the control's own form of the value. The handlers
            // that fired while loading compared against the fields' default values, which is why
            // Apply is worked out once more at the end.
            _orgEnabled = ckbEnable.Checked;
            _orgNumberSaves = spinSaved.Value;
            _orgMaxBackups = spinMax.Value;
            _orgTabsAtTop = chkTabsAtTop.Checked;
            // we cannot apply if nothing is changed
            btnApply.Enabled = HasChanges;
        }

        /// <summary>
        /// Compares the controls against the snapshot taken when the dialog opened or at the last
        /// successful apply. This decides whether Apply is enabled.
        /// </summary>
        private bool HasChanges => (tbDirectory.Text != _orgDirectory) ||
                                   (ckbEnable.Checked != _orgEnabled) ||
                                   (spinSaved.Value != _orgNumberSaves) ||
                                   (spinMax.Value != _orgMaxBackups) ||
                                   (chkTabsAtTop.Checked != _orgTabsAtTop);

        /// <summary>
        ///     Validate the settings.  Apply changes then close.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e) {
            // When validation fails, no result is set and the dialog stays open.
            if (ApplySettings()) DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e) {
            // Cancel does not undo an earlier Apply, because those settings are already saved.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Apply keeps the dialog open whatever happens. A failure has already shown its message or
        /// returned silently, so the result is not needed here.
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e) {
            ApplySettings();
        }

        /// <summary>
        ///     Validate the entries on the pages.  Apply the settings to the
        ///     ProjectCenterOptions and save them.
        /// </summary>
        private bool ApplySettings() {
            try {
                if (tbDirectory.Text != "") {
                    // A non-empty directory must be absolute and already in normal form. A
                    // relative or non-normalized path is rejected without a message, and only an
                    // exception shows one. An empty directory is accepted as is.
                    if (Path.GetFullPath(tbDirectory.Text) != tbDirectory.Text)
                        return false;
                }
            }
            catch {
                // The catch takes every exception from GetFullPath, for example one raised by
                // characters not allowed in a path, and reports it as a bad directory name.
                MessageBox.Show(@"'" + tbDirectory.Text + @"' is not a valid directory name.", @"Project Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The snapshot is refreshed before the values are copied, so HasChanges is false
            // afterwards and Apply turns off.
            _orgDirectory = tbDirectory.Text;
            _orgEnabled = ckbEnable.Checked;
            _orgNumberSaves = spinSaved.Value;
            _orgMaxBackups = spinMax.Value;
            _orgTabsAtTop = chkTabsAtTop.Checked;

            // The options are written only after validation has passed, so a rejected directory
            // leaves the options object untouched.
            _options.DefaultProjectDirectory = tbDirectory.Text;
            _options.AutoBackupEnabled = ckbEnable.Checked;
            // These casts are exact because the spinners hold whole numbers only.
            _options.BackupNumberSaves = (int)spinSaved.Value;
            _options.BackupMaxBackups = (int)spinMax.Value;
            _options.MessageTabsAtTop = chkTabsAtTop.Checked;
            // SaveOptions receives every field, including the folder and backup values that still
            // come from the controls on the removed pages.
            _options.SaveOptions();
            btnApply.Enabled = HasChanges;
            return true;
        }

        private void BtnHelp_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Both defaults lie inside the spinners' range of 1 to 100, so these assignments cannot
        /// throw.
        /// </summary>
        private void BtnRestoreDefault_Click(object sender, EventArgs e) {
            // Only the backup counts are reset. The directory and tab setting keep their current
            // values.
            spinSaved.Value = 5;
            spinMax.Value = 20;
            // Each changed spinner has already fired Spin_ValueChanged, and this call keeps Apply
            // right when neither value changes. For example, with counts already at 5 and 20 no
            // event fires, and Apply still reflects the other controls.
            btnApply.Enabled = HasChanges;
        }

        private void BtnBrowse_Click(object sender, EventArgs e) {
            using (FolderBrowserDialog d = new FolderBrowserDialog()) {
                // The browser opens at the current folder. On cancel the text box keeps its value,
                // so the check below reflects only the other controls unless a new folder was
                // chosen.
                d.SelectedPath = tbDirectory.Text;
                if (d.ShowDialog() == DialogResult.OK) tbDirectory.Text = d.SelectedPath;
            }

            // The folder can change only through this button, because the text box is read-only.
            btnApply.Enabled = HasChanges;
        }

        /// <summary>
        /// Both spinners share this handler, so any value change, typed or stepped, checks Apply
        /// again.
        /// </summary>
        private void Spin_ValueChanged(object sender, EventArgs e) {
            btnApply.Enabled = HasChanges;
        }

        /// <summary>
        /// The designer wires both ckbEnable and chkTabsAtTop to this handler, so it serves every
        /// check box on the dialog.
        /// </summary>
        private void CkbEnable_CheckedChanged(object sender, EventArgs e) {
            btnApply.Enabled = HasChanges;
        }

        #region Windows Form Designer generated code

        private Button btnOK;
        private Button btnHelp;
        private Button btnApply;
        private Button btnCancel;
        private TabControl tabControl;
        private TabPage tabBackup;
        private Button btnRestoreDefault;
        private Label label2;
        private NumericUpDown spinMax;
        private GroupBox gbBackup;
        private Label label1;
        private NumericUpDown spinSaved;
        private CheckBox ckbEnable;
        private TabPage tabFolders;
        private TextBox tbNote;
        private Button btnBrowse;
        private TextBox tbDirectory;
        private Label label3;
        private TabPage tabOptions;
        private CheckBox chkTabsAtTop;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise,
        ///     false.
        /// </param>
        protected override void Dispose(bool disposing) {
            // Only components is disposed here, and the controls added to Controls are released by
            // base.Dispose.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            btnOK = new Button();
            btnHelp = new Button();
            btnApply = new Button();
            btnCancel = new Button();
            tabControl = new TabControl();
            tabBackup = new TabPage();
            btnRestoreDefault = new Button();
            label2 = new Label();
            spinMax = new NumericUpDown();
            gbBackup = new GroupBox();
            label1 = new Label();
            spinSaved = new NumericUpDown();
            ckbEnable = new CheckBox();
            tabFolders = new TabPage();
            tbNote = new TextBox();
            btnBrowse = new Button();
            tbDirectory = new TextBox();
            label3 = new Label();
            tabOptions = new TabPage();
            chkTabsAtTop = new CheckBox();
            tabControl.SuspendLayout();
            tabBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spinMax).BeginInit();
            gbBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spinSaved).BeginInit();
            tabFolders.SuspendLayout();
            tabOptions.SuspendLayout();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(8, 314);
            btnOK.Margin = new Padding(4);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(100, 28);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += BtnOK_Click;
            // 
            // btnHelp
            // 
            btnHelp.Enabled = false;
            btnHelp.Location = new System.Drawing.Point(332, 314);
            btnHelp.Margin = new Padding(4);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(100, 28);
            btnHelp.TabIndex = 1;
            btnHelp.Text = "Help";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += BtnHelp_Click;
            // 
            // btnApply
            // 
            btnApply.Enabled = false;
            btnApply.Location = new System.Drawing.Point(224, 314);
            btnApply.Margin = new Padding(4);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(100, 28);
            btnApply.TabIndex = 2;
            btnApply.Text = "Apply";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += BtnApply_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(116, 314);
            btnCancel.Margin = new Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(100, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabOptions);
            tabControl.Controls.Add(tabBackup);
            tabControl.Controls.Add(tabFolders);
            tabControl.Location = new System.Drawing.Point(3, 15);
            tabControl.Margin = new Padding(4);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(439, 292);
            tabControl.TabIndex = 4;
            // 
            // tabBackup
            // 
            tabBackup.BackColor = System.Drawing.SystemColors.Control;
            tabBackup.Controls.Add(btnRestoreDefault);
            tabBackup.Controls.Add(label2);
            tabBackup.Controls.Add(spinMax);
            tabBackup.Controls.Add(gbBackup);
            tabBackup.Location = new System.Drawing.Point(4, 25);
            tabBackup.Margin = new Padding(4);
            tabBackup.Name = "tabBackup";
            tabBackup.Padding = new Padding(4);
            tabBackup.Size = new System.Drawing.Size(431, 263);
            tabBackup.TabIndex = 0;
            tabBackup.Text = "Backup";
            // 
            // btnRestoreDefault
            // 
            btnRestoreDefault.Location = new System.Drawing.Point(236, 186);
            btnRestoreDefault.Margin = new Padding(4);
            btnRestoreDefault.Name = "btnRestoreDefault";
            btnRestoreDefault.Size = new System.Drawing.Size(132, 28);
            btnRestoreDefault.TabIndex = 5;
            btnRestoreDefault.Text = "Restore Defaults";
            btnRestoreDefault.UseVisualStyleBackColor = true;
            btnRestoreDefault.Click += BtnRestoreDefault_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(65, 137);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(242, 17);
            label2.TabIndex = 4;
            label2.Text = "Maximum number of backups to hold:";
            // 
            // spinMax
            // 
            spinMax.Location = new System.Drawing.Point(319, 134);
            spinMax.Margin = new Padding(4);
            spinMax.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinMax.Name = "spinMax";
            spinMax.Size = new System.Drawing.Size(61, 22);
            spinMax.TabIndex = 3;
            spinMax.Value = new decimal(new int[] { 1, 0, 0, 0 });
            spinMax.ValueChanged += Spin_ValueChanged;
            // 
            // gbBackup
            // 
            gbBackup.Controls.Add(label1);
            gbBackup.Controls.Add(spinSaved);
            gbBackup.Controls.Add(ckbEnable);
            gbBackup.Location = new System.Drawing.Point(17, 22);
            gbBackup.Margin = new Padding(4);
            gbBackup.Name = "gbBackup";
            gbBackup.Padding = new Padding(4);
            gbBackup.Size = new System.Drawing.Size(371, 96);
            gbBackup.TabIndex = 0;
            gbBackup.TabStop = false;
            gbBackup.Text = "Automatic Backup";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(21, 62);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(266, 17);
            label1.TabIndex = 2;
            label1.Text = "Number of saved between auto backups:";
            // 
            // spinSaved
            // 
            spinSaved.Location = new System.Drawing.Point(301, 59);
            spinSaved.Margin = new Padding(4);
            spinSaved.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinSaved.Name = "spinSaved";
            spinSaved.Size = new System.Drawing.Size(61, 22);
            spinSaved.TabIndex = 1;
            spinSaved.Value = new decimal(new int[] { 1, 0, 0, 0 });
            spinSaved.ValueChanged += Spin_ValueChanged;
            // 
            // ckbEnable
            // 
            ckbEnable.AutoSize = true;
            ckbEnable.Location = new System.Drawing.Point(25, 25);
            ckbEnable.Margin = new Padding(4);
            ckbEnable.Name = "ckbEnable";
            ckbEnable.Size = new System.Drawing.Size(191, 21);
            ckbEnable.TabIndex = 0;
            ckbEnable.Text = "Enable Automatic Backup";
            ckbEnable.UseVisualStyleBackColor = true;
            ckbEnable.CheckedChanged += CkbEnable_CheckedChanged;
            // 
            // tabFolders
            // 
            tabFolders.Controls.Add(tbNote);
            tabFolders.Controls.Add(btnBrowse);
            tabFolders.Controls.Add(tbDirectory);
            tabFolders.Controls.Add(label3);
            tabFolders.Location = new System.Drawing.Point(4, 25);
            tabFolders.Margin = new Padding(4);
            tabFolders.Name = "tabFolders";
            tabFolders.Padding = new Padding(4);
            tabFolders.Size = new System.Drawing.Size(431, 263);
            tabFolders.TabIndex = 1;
            tabFolders.Text = "Project Folder";
            tabFolders.UseVisualStyleBackColor = true;
            // 
            // tbNote
            // 
            tbNote.Enabled = false;
            tbNote.Location = new System.Drawing.Point(12, 97);
            tbNote.Margin = new Padding(4);
            tbNote.Multiline = true;
            tbNote.Name = "tbNote";
            tbNote.ReadOnly = true;
            tbNote.Size = new System.Drawing.Size(403, 77);
            tbNote.TabIndex = 3;
            // 
            // btnBrowse
            // 
            btnBrowse.Location = new System.Drawing.Point(381, 52);
            btnBrowse.Margin = new Padding(4);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(35, 28);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = "...";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += BtnBrowse_Click;
            // 
            // tbDirectory
            // 
            tbDirectory.Location = new System.Drawing.Point(12, 52);
            tbDirectory.Margin = new Padding(4);
            tbDirectory.Name = "tbDirectory";
            tbDirectory.ReadOnly = true;
            tbDirectory.Size = new System.Drawing.Size(359, 22);
            tbDirectory.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(8, 32);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(181, 17);
            label3.TabIndex = 0;
            label3.Text = "Location of Projects Folder:";
            // 
            // tabOptions
            // 
            tabOptions.Controls.Add(chkTabsAtTop);
            tabOptions.Location = new System.Drawing.Point(4, 25);
            tabOptions.Name = "tabOptions";
            tabOptions.Size = new System.Drawing.Size(431, 263);
            tabOptions.TabIndex = 2;
            tabOptions.Text = "Options";
            tabOptions.UseVisualStyleBackColor = true;
            // 
            // chkTabsAtTop
            // 
            chkTabsAtTop.AutoSize = true;
            chkTabsAtTop.Location = new System.Drawing.Point(27, 33);
            chkTabsAtTop.Name = "chkTabsAtTop";
            chkTabsAtTop.Size = new System.Drawing.Size(208, 21);
            chkTabsAtTop.TabIndex = 0;
            chkTabsAtTop.Text = "Display Message tabs at top";
            chkTabsAtTop.UseVisualStyleBackColor = true;
            chkTabsAtTop.CheckedChanged += CkbEnable_CheckedChanged;
            // 
            // DlgOptions
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(451, 352);
            Controls.Add(tabControl);
            Controls.Add(btnCancel);
            Controls.Add(btnApply);
            Controls.Add(btnHelp);
            Controls.Add(btnOK);
            Margin = new Padding(4);
            Name = "DlgOptions";
            Text = "DALSALIA Options";
            tabControl.ResumeLayout(false);
            tabBackup.ResumeLayout(false);
            tabBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spinMax).EndInit();
            gbBackup.ResumeLayout(false);
            gbBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spinSaved).EndInit();
            tabFolders.ResumeLayout(false);
            tabFolders.PerformLayout();
            tabOptions.ResumeLayout(false);
            tabOptions.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
