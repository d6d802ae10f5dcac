/*
 * A WinForms panel that displays one project's title, file path, dates, version, description and
 * runtime settings, and writes edits back to that project. Setup detaches UpdateForm from any
 * previously bound project and attaches it to the new project's Changed_Event, so every project
 * change repaints all the fields. The change handlers copy control values into the project and do
 * nothing while no project is bound. A rename is a small edit cycle: entering the title box starts
 * it, and it ends through the Rename button, Escape, or leaving the box, which reverts or keeps
 * the text. UnLoad detaches the panel and clears the project.
 */
using System;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace DALSALIA
{
    /// <summary>
    /// Panel showing one project's details. Edits are written straight to the project bound in
    /// Setup.
    /// </summary>
    public class ProjectPanel : InfoPanelBase
    {
        #region Controls

        /// <summary>
        /// Title edit box, limited to 30 characters. Its text differs from Project.Title only while
        /// a rename is pending.
        /// </summary>
        private System.Windows.Forms.TextBox tbProjectName;
        private System.Windows.Forms.Label lblModifyDate;
        private System.Windows.Forms.Label txtCreateDate;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblBuildDate;
        private System.Windows.Forms.Label lblCreateDate;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label txtModifyDate;
        private System.Windows.Forms.GroupBox gbRuntime;
        private System.Windows.Forms.TextBox tbSelectedIO;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown spinScanInterval;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox gbBuildMode;
        private System.Windows.Forms.RadioButton rbSimulatedIO;
        private System.Windows.Forms.RadioButton rbRealIO;
        private System.Windows.Forms.ComboBox cbTarget;
        private System.Windows.Forms.Label lblRuntimeTarget;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label txtFolder;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.Label txtBuildDate;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label txtVersion;
        /// <summary>
        /// Nothing in InitializeComponent assigns this, so Dispose skips it while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region constructors
        /// <summary>
        /// The targets are added after InitializeComponent, so the combo box has no items during
        /// designer setup.
        /// </summary>
        public ProjectPanel()
        {
            InitializeComponent();
            // cbTarget_SelectedIndexChanged maps the selected index back through
            // CRuntimeTarget.SupportedTargets, so that list must keep the same order as the items
            // added here.
            foreach (TargetType t in CRuntimeTarget.SupportedTargets)
            { cbTarget.Items.Add(CRuntimeTarget.TargetStringMap[t]); }
        }
        #endregion

        /// <summary>
        /// Subscribes UpdateForm to the project's Changed_Event, after first removing it from any
        /// previously bound project.
        /// </summary>
        public override void Setup(CProject project)
        {
            // Removing a new delegate works because delegates compare equal by target and method.
            // The removal comes before base.Setup, while Project still refers to the old project.
            if (Project != null) Project.Changed_Event -= new Action<string>(UpdateForm);
            base.Setup(project);
            // Any project change refreshes the whole form, whatever property is named.
            project.Changed_Event += new Action<string>(UpdateForm);
        }

        /// <summary>
        /// Reads every field from Project and ignores the property name. It assumes a project is
        /// bound, and UnLoad unsubscribes it before clearing Project.
        /// </summary>
        public void UpdateForm(string property)
        {
            tbProjectName.Text = Project.Title;
            txtFolder.Text = Project.ProjInfo.ProjectPath;
            txtCreateDate.Text = Project.CreateDate.ToString();
            txtModifyDate.Text = Project.ModifyDate.ToString();
            txtBuildDate.Text = Project.BuildDate.ToString();
            tbDescription.Text = Project.Description;
            txtVersion.Text = Project.MinorVersion.ToString();
            // NumericUpDown throws if ScanInterval is outside 1 to 1000. Setting these controls
            // raises their change handlers, which write the same values back.
            spinScanInterval.Value = Project.ScanInterval;
            // The list holds CRuntimeTarget.SupportedTargets in order; another target selects none.
            cbTarget.SelectedIndex = Array.IndexOf(CRuntimeTarget.SupportedTargets, Project.RuntimeTarget);
            tbDescription.Text = Project.Description;
            rbSimulatedIO.Checked = Project.Settings.Simulation;
            rbRealIO.Checked = !rbSimulatedIO.Checked;
        }

        /// <summary>
        /// After this call, the change handlers return early because Project is null.
        /// </summary>
        public void UnLoad()
        {
            if (Project != null) Project.Changed_Event -= new Action<string>(UpdateForm);
            Project = null;
        }
        private void ProjectInfoControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The trimmed text is written back to the box, so the name passed to Rename matches what
        /// is displayed. For example, "  Pump " becomes "Pump".
        /// </summary>
        private void BtnRename_Click(object sender, EventArgs e)
        {
            tbProjectName.Text = tbProjectName.Text.Trim();
            // A refused name leaves the text and the enabled button in place so it can be
            // corrected.
            if (!Project.Rename(tbProjectName.Text))
            {
                tbProjectName.Focus();
                return;
            }
            // A successful rename ends the edit state that TbProjectName_Enter started.
            btnRename.Enabled = false;
            tbProjectName.BackColor = System.Drawing.SystemColors.Control;
            lblTitle.Focus();
        }

        /// <summary>
        /// Escape restores the current title, so a later Leave finds the text unchanged and does
        /// not prompt.
        /// </summary>
        private void TbProjectName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                tbProjectName.Text = Project.Title;
                tbProjectName.BackColor = System.Drawing.SystemColors.Control;
                lblTitle.Focus();
            }
        }

        /// <summary>
        /// Starts a rename edit by highlighting the box and enabling Rename. A successful rename,
        /// Escape, or a Yes on Leave undoes both.
        /// </summary>
        private void TbProjectName_Enter(object sender, EventArgs e)
        {
            tbProjectName.BackColor = System.Drawing.SystemColors.Info;
            btnRename.Enabled = true;
        }

        private void TbProjectName_Leave(object sender, EventArgs e)
        {
            // Leave fires before the button's Click, so without this check a press on Rename would
            // first prompt to abandon the edit. The button is a direct child of this panel, so its
            // Location and the cursor share client coordinates.
            System.Drawing.Point point = this.PointToClient(System.Windows.Forms.Cursor.Position);
            // Both edges are inclusive. With the button at (384, 20) and size 75 by 23, a cursor
            // at X 384 to 459 and Y 20 to 43 counts as over it.
            if ((point.X >= btnRename.Location.X) && (point.X <= btnRename.Location.X + btnRename.Width)
                && (point.Y >= btnRename.Location.Y) && (point.Y <= btnRename.Location.Y + btnRename.Height))
            { return; }
            tbProjectName.BackColor = System.Drawing.SystemColors.Control;

            // Abandon any changes to project name
            System.Windows.Forms.DialogResult response = System.Windows.Forms.DialogResult.Yes;

            // Unchanged text counts as Yes and resets without asking.
            if (tbProjectName.Text != Project.Title)
                response = System.Windows.Forms.MessageBox.Show(Project_Resources.AbandonProjectRename
                , Project_Resources.MessageBoxCaption, System.Windows.Forms.MessageBoxButtons.YesNo);


            // Yes discards the edit by restoring the title, clearing the highlight and disabling
            // Rename again.
            if (response == System.Windows.Forms.DialogResult.Yes)
            {
                tbProjectName.Text = Project.Title;
                tbProjectName.BackColor = System.Drawing.SystemColors.Control;
                btnRename.Enabled = false;
            }
            else
            {
                // No keeps the user in the box with the edit intact.
                tbProjectName.Focus();
            }
        }

        /// <summary>
        /// Runs on every keystroke, so the project's Description tracks the box character by
        /// character.
        /// </summary>
        private void rtbDescription_TextChanged(object sender, EventArgs e)
        {
            // Project is null before Setup and after UnLoad, and InitializeComponent fires some of
            // these handlers while setting defaults.
            if (Project == null) return;
            Project.Description = tbDescription.Text;
        }


        private void spinScanInterval_ValueChanged(object sender, EventArgs e)
        {
            if (Project == null) return;
            // The spin has no decimal places, so the cast loses nothing.
            Project.ScanInterval = (int)spinScanInterval.Value;
        }

        /// <summary>
        /// SelectedIndex is -1 when UpdateForm finds the target missing from the list. The guard
        /// prevents indexing SupportedTargets with -1.
        /// </summary>
        private void cbTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Project == null || cbTarget.SelectedIndex < 0) return;
            Project.RuntimeTarget = CRuntimeTarget.SupportedTargets[cbTarget.SelectedIndex];
        }

        private void rbBuildMode_CheckedChanged(object sender, EventArgs e)
        {
            if (Project == null) return;
            // A switch raises CheckedChanged on both buttons. Only rbSimulatedIO's event is acted
            // on, so Simulation is set once.
            if ((System.Windows.Forms.RadioButton)sender == rbRealIO) return;

            // Assigning only on a real difference avoids writing Simulation when UpdateForm sets
            // the buttons to the value the project already has.
            if (Project.Settings.Simulation != rbSimulatedIO.Checked)
                Project.Settings.Simulation = rbSimulatedIO.Checked;
        }

        #region[Windows Generated Code]   

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. Child controls are handled by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout with layout suspended. It starts with Real I/O checked, Rename
        /// disabled and no target items, and connects each handler above to its control's event.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbProjectName = new System.Windows.Forms.TextBox();
            this.lblModifyDate = new System.Windows.Forms.Label();
            this.txtCreateDate = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblBuildDate = new System.Windows.Forms.Label();
            this.lblCreateDate = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtModifyDate = new System.Windows.Forms.Label();
            this.gbRuntime = new System.Windows.Forms.GroupBox();
            this.tbSelectedIO = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.spinScanInterval = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.gbBuildMode = new System.Windows.Forms.GroupBox();
            this.rbSimulatedIO = new System.Windows.Forms.RadioButton();
            this.rbRealIO = new System.Windows.Forms.RadioButton();
            this.cbTarget = new System.Windows.Forms.ComboBox();
            this.lblRuntimeTarget = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.txtFolder = new System.Windows.Forms.Label();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtBuildDate = new System.Windows.Forms.Label();
            this.btnRename = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.Label();
            this.gbRuntime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinScanInterval)).BeginInit();
            this.gbBuildMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbProjectName
            // 
            this.tbProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbProjectName.Location = new System.Drawing.Point(129, 20);
            this.tbProjectName.MaxLength = 30;
            this.tbProjectName.Name = "tbProjectName";
            this.tbProjectName.Size = new System.Drawing.Size(249, 21);
            this.tbProjectName.TabIndex = 18;
            this.tbProjectName.Enter += new System.EventHandler(this.TbProjectName_Enter);
            this.tbProjectName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbProjectName_KeyDown);
            this.tbProjectName.Leave += new System.EventHandler(this.TbProjectName_Leave);
            // 
            // lblModifyDate
            // 
            this.lblModifyDate.AutoSize = true;
            this.lblModifyDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModifyDate.Location = new System.Drawing.Point(20, 85);
            this.lblModifyDate.Name = "lblModifyDate";
            this.lblModifyDate.Size = new System.Drawing.Size(104, 15);
            this.lblModifyDate.TabIndex = 16;
            this.lblModifyDate.Text = "Modification date:";
            // 
            // txtCreateDate
            // 
            this.txtCreateDate.AutoSize = true;
            this.txtCreateDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCreateDate.Location = new System.Drawing.Point(125, 65);
            this.txtCreateDate.Name = "txtCreateDate";
            this.txtCreateDate.Size = new System.Drawing.Size(78, 15);
            this.txtCreateDate.TabIndex = 22;
            this.txtCreateDate.Text = "creation date";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(39, 130);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(72, 15);
            this.lblDescription.TabIndex = 23;
            this.lblDescription.Text = "Des&cription:";
            // 
            // lblBuildDate
            // 
            this.lblBuildDate.AutoSize = true;
            this.lblBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuildDate.Location = new System.Drawing.Point(32, 105);
            this.lblBuildDate.Name = "lblBuildDate";
            this.lblBuildDate.Size = new System.Drawing.Size(90, 15);
            this.lblBuildDate.TabIndex = 17;
            this.lblBuildDate.Text = "Last build date:";
            // 
            // lblCreateDate
            // 
            this.lblCreateDate.AutoSize = true;
            this.lblCreateDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreateDate.Location = new System.Drawing.Point(39, 65);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new System.Drawing.Size(83, 15);
            this.lblCreateDate.TabIndex = 15;
            this.lblCreateDate.Text = "Creation date:";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(35, 21);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(74, 15);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "Project Title:";
            // 
            // txtModifyDate
            // 
            this.txtModifyDate.AutoSize = true;
            this.txtModifyDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtModifyDate.Location = new System.Drawing.Point(125, 85);
            this.txtModifyDate.Name = "txtModifyDate";
            this.txtModifyDate.Size = new System.Drawing.Size(101, 15);
            this.txtModifyDate.TabIndex = 21;
            this.txtModifyDate.Text = "modification date";
            // 
            // gbRuntime
            // 
            this.gbRuntime.Controls.Add(this.tbSelectedIO);
            this.gbRuntime.Controls.Add(this.label9);
            this.gbRuntime.Controls.Add(this.spinScanInterval);
            this.gbRuntime.Controls.Add(this.label8);
            this.gbRuntime.Controls.Add(this.gbBuildMode);
            this.gbRuntime.Controls.Add(this.cbTarget);
            this.gbRuntime.Controls.Add(this.lblRuntimeTarget);
            this.gbRuntime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbRuntime.Location = new System.Drawing.Point(10, 198);
            this.gbRuntime.Name = "gbRuntime";
            this.gbRuntime.Size = new System.Drawing.Size(368, 269);
            this.gbRuntime.TabIndex = 25;
            this.gbRuntime.TabStop = false;
            this.gbRuntime.Text = "Runtime Settings";
            // 
            // tbSelectedIO
            // 
            this.tbSelectedIO.Location = new System.Drawing.Point(13, 176);
            this.tbSelectedIO.Multiline = true;
            this.tbSelectedIO.Name = "tbSelectedIO";
            this.tbSelectedIO.ShortcutsEnabled = false;
            this.tbSelectedIO.Size = new System.Drawing.Size(312, 68);
            this.tbSelectedIO.TabIndex = 19;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 147);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 15);
            this.label9.TabIndex = 18;
            this.label9.Text = "Selected I/O:";
            // 
            // spinScanInterval
            // 
            this.spinScanInterval.Location = new System.Drawing.Point(173, 91);
            this.spinScanInterval.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinScanInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinScanInterval.Name = "spinScanInterval";
            this.spinScanInterval.Size = new System.Drawing.Size(62, 21);
            this.spinScanInterval.TabIndex = 17;
            this.spinScanInterval.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinScanInterval.ValueChanged += new System.EventHandler(this.spinScanInterval_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 93);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(167, 15);
            this.label8.TabIndex = 16;
            this.label8.Text = "&Maximum Scan Interval (ms):";
            // 
            // gbBuildMode
            // 
            this.gbBuildMode.Controls.Add(this.rbSimulatedIO);
            this.gbBuildMode.Controls.Add(this.rbRealIO);
            this.gbBuildMode.Location = new System.Drawing.Point(241, 38);
            this.gbBuildMode.Name = "gbBuildMode";
            this.gbBuildMode.Size = new System.Drawing.Size(121, 74);
            this.gbBuildMode.TabIndex = 15;
            this.gbBuildMode.TabStop = false;
            this.gbBuildMode.Text = "Build Mode";
            // 
            // rbSimulatedIO
            // 
            this.rbSimulatedIO.AutoSize = true;
            this.rbSimulatedIO.Location = new System.Drawing.Point(17, 46);
            this.rbSimulatedIO.Name = "rbSimulatedIO";
            this.rbSimulatedIO.Size = new System.Drawing.Size(99, 19);
            this.rbSimulatedIO.TabIndex = 1;
            this.rbSimulatedIO.Text = "Simulated I/O";
            this.rbSimulatedIO.UseVisualStyleBackColor = true;
            this.rbSimulatedIO.CheckedChanged += new System.EventHandler(this.rbBuildMode_CheckedChanged);
            // 
            // rbRealIO
            // 
            this.rbRealIO.AutoSize = true;
            this.rbRealIO.Checked = true;
            this.rbRealIO.Location = new System.Drawing.Point(17, 23);
            this.rbRealIO.Name = "rbRealIO";
            this.rbRealIO.Size = new System.Drawing.Size(69, 19);
            this.rbRealIO.TabIndex = 0;
            this.rbRealIO.TabStop = true;
            this.rbRealIO.Text = "Real &I/O";
            this.rbRealIO.UseVisualStyleBackColor = true;
            this.rbRealIO.CheckedChanged += new System.EventHandler(this.rbBuildMode_CheckedChanged);
            // 
            // cbTarget
            // 
            this.cbTarget.FormattingEnabled = true;
            this.cbTarget.Location = new System.Drawing.Point(13, 53);
            this.cbTarget.Name = "cbTarget";
            this.cbTarget.Size = new System.Drawing.Size(222, 23);
            this.cbTarget.TabIndex = 14;
            this.cbTarget.Text = "Certified PC";
            this.cbTarget.SelectedIndexChanged += new System.EventHandler(this.cbTarget_SelectedIndexChanged);
            // 
            // lblRuntimeTarget
            // 
            this.lblRuntimeTarget.AutoSize = true;
            this.lblRuntimeTarget.Location = new System.Drawing.Point(16, 28);
            this.lblRuntimeTarget.Name = "lblRuntimeTarget";
            this.lblRuntimeTarget.Size = new System.Drawing.Size(95, 15);
            this.lblRuntimeTarget.TabIndex = 13;
            this.lblRuntimeTarget.Text = "Runtime Target:";
            // 
            // tbDescription
            // 
            this.tbDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDescription.Location = new System.Drawing.Point(114, 130);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescription.Size = new System.Drawing.Size(264, 62);
            this.tbDescription.TabIndex = 24;
            this.tbDescription.TextChanged += new System.EventHandler(this.rtbDescription_TextChanged);
            // 
            // txtFolder
            // 
            this.txtFolder.AutoSize = true;
            this.txtFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFolder.Location = new System.Drawing.Point(125, 45);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(78, 15);
            this.txtFolder.TabIndex = 19;
            this.txtFolder.Text = "project folder";
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolder.Location = new System.Drawing.Point(53, 45);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(67, 15);
            this.lblFolder.TabIndex = 14;
            this.lblFolder.Text = "Project file:";
            // 
            // txtBuildDate
            // 
            this.txtBuildDate.AutoSize = true;
            this.txtBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBuildDate.Location = new System.Drawing.Point(125, 105);
            this.txtBuildDate.Name = "txtBuildDate";
            this.txtBuildDate.Size = new System.Drawing.Size(83, 15);
            this.txtBuildDate.TabIndex = 20;
            this.txtBuildDate.Text = "last build date";
            // 
            // btnRename
            // 
            this.btnRename.Enabled = false;
            this.btnRename.Location = new System.Drawing.Point(384, 20);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(75, 23);
            this.btnRename.TabIndex = 26;
            this.btnRename.Text = "Rename";
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.BtnRename_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(256, 66);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(71, 13);
            this.lblVersion.TabIndex = 27;
            this.lblVersion.Text = "Build Version:";
            // 
            // txtVersion
            // 
            this.txtVersion.AutoSize = true;
            this.txtVersion.Location = new System.Drawing.Point(327, 66);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(41, 13);
            this.txtVersion.TabIndex = 28;
            this.txtVersion.Text = "version";
            // 
            // ProjectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.tbProjectName);
            this.Controls.Add(this.lblModifyDate);
            this.Controls.Add(this.txtCreateDate);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblBuildDate);
            this.Controls.Add(this.lblCreateDate);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtModifyDate);
            this.Controls.Add(this.gbRuntime);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtBuildDate);
            this.Name = "ProjectPanel";
            this.Size = new System.Drawing.Size(473, 496);
            this.Load += new System.EventHandler(this.ProjectInfoControl_Load);
            this.gbRuntime.ResumeLayout(false);
            this.gbRuntime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinScanInterval)).EndInit();
            this.gbBuildMode.ResumeLayout(false);
            this.gbBuildMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
