/*
 * Shows the properties of one flowchart in a user control and turns user edits into either direct
 * changes on that flowchart or requests sent to the host through Action_Event. The host calls
 * UpdateForm to fill the fields and set _flowchart, then UpdateEnablements to turn the
 * execution-order controls on or off for that chart. Simulation, Not Used and description edits
 * are written straight into the flowchart and its container. Open, browse, move, reorder and save
 * are only raised as Action values for the host to carry out. The name box works as an edit mode
 * that Rename, Escape or leaving the box ends, and _flowchart stays null while fields are filled
 * so the change handlers ignore those assignments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;


namespace DALSALIA
{
    // ************************************************************************************************
    public class FlowchartPanel : DALSALIA.InfoPanelBase
    {
        /// <summary>
        /// Requests this panel sends through Action_Event for its host to carry out.
        /// </summary>
        public enum Action
        {
            /// <summary>
            /// Raised after the Simulation or Not Used box changes the flowchart's state.
            /// </summary>
            RefreshTree,
            Open,
            SelectNext,
            SelectPrev,
            MoveUp,
            MoveDown,
            /// <summary>
            /// Raised only from Rename, after the user agrees to save on a changed name.
            /// </summary>
            SaveProject,
            ChangeOrder,
        }

        /// <summary>
        /// The chart now shown, or null when none is shown or while UpdateForm is filling fields;
        /// the checkbox and description change handlers return early while it is null.
        /// </summary>
        CFlowchartBase _flowchart;
        /// <summary>
        /// Raised for every user action. The int is the new 0-based order for ChangeOrder and 0 for
        /// every other action.
        /// </summary>
        public System.Action<FlowchartPanel.Action, int> Action_Event;

        /// <summary>
        /// Controls created, placed and wired to the handlers below in InitializeComponent.
        /// </summary>
        private Label lblName;
        private PictureBox pictureBox2;
        private Label label11;
        private Label label16;
        private PictureBox pictureBox1;
        private Label label13;
        private Label txtVersion;
        private Label lblModifyDate;
        private Label txtModifyDate;
        private TextBox tbFlowchartName;
        private Label txtCreateDate;
        private Button btnOpenFlowchart;
        private RichTextBox rtbDescription;
        private Label txtType;
        private Label lblDescription;
        private Label lblVersion;
        private GroupBox gbFCMode;
        private Button btnFCNext;
        private Button btnFCPrev;
        private Label lblBuildDate;
        private Label txtBuildDate;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private CheckBox checkSimulation;
        private CheckBox checkUnused;
        private GroupBox gbParameters;
        private GroupBox gbPreview;
        private TextBox tbOrder;
        private GroupBox gbOrder;
        private Button btnRename;
        private GroupBox groupDiagnostics;
        private Label lblOIDValue;
        private Label lblOID;
        private Label lblOrderValue;
        private Label lblOrder;

        // ---------------------------------------------------------------------------------------------
        public FlowchartPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        // ---------------------------------------------------------------------------------------------
        private void Clear()
        {
            // Does not touch _flowchart. Unchecking the boxes raises their handlers, which do
            // nothing while _flowchart is null. The name box leaves edit mode, and Rename, Up and
            // Down are turned off, as there is no chart to rename or move.
            tbFlowchartName.Text = "";
            tbFlowchartName.BackColor = SystemColors.Control;
            btnRename.Enabled = false;
            btnMoveUp.Enabled = false;
            btnMoveDown.Enabled = false;
            txtType.Text = "";
            tbOrder.Text = "";
            txtCreateDate.Text = "";
            txtModifyDate.Text = "";
            txtBuildDate.Text = "";
            txtVersion.Text = "";
            rtbDescription.Text = "";

            checkSimulation.Checked = false;
            checkUnused.Checked = false;
        }

        // ---------------------------------------------------------------------------------------------
        public void UnLoad()
        {
        }

        // ---------------------------------------------------------------------------------------------
        public void UpdateForm(CFlowchart flowchart)
        {
            // Cleared first so the checkbox and description assignments below fire their change
            // handlers while _flowchart is null; those handlers then return without writing the
            // shown values back into the flowchart or raising RefreshTree. _flowchart is set again
            // only once every field is filled.
            _flowchart = null;

            // A null chart blanks the view and leaves _flowchart null, so the panel's change
            // handlers stay inert until a chart is loaded.
            if (flowchart == null)
            {
                Clear();
                return;
            }

            tbFlowchartName.Text = flowchart.Name;
            txtType.Text = flowchart.Kind.ToString();
            // Execution order is shown 1-based. For example, Order 0 shows as "1". Only Timed
            // flowcharts have an order.
            if (flowchart.Kind == FCKind.Standard)
                tbOrder.Text = string.Format("{0}", flowchart.Order+1);
            else
                tbOrder.Text = "N/A";
            txtCreateDate.Text = flowchart.CreateDate.ToString();
            txtModifyDate.Text = flowchart.ModifyDate.ToString();
            txtBuildDate.Text = flowchart.BuildDate.ToString();
            txtVersion.Text = flowchart.Version;
            rtbDescription.Text = flowchart.Description;

            checkSimulation.Checked = flowchart.Simulation;
            checkUnused.Checked = flowchart.Unused;

            // Set last, after every field is filled; from here on, user edits to the boxes are
            // written back to this chart.
            _flowchart = flowchart;

            // Diagnostics are filled only while the group is visible; a hidden group keeps
            // whatever values its labels had before.
            if (groupDiagnostics.Visible)
            {
                // HexValue is shown with a "0x" prefix added here.
                lblOIDValue.Text = "0x" + _flowchart.OID.HexValue;
                // Unlike tbOrder, this shows the raw 0-based Order.
                lblOrderValue.Text = string.Format("{0}", _flowchart.Order);
            }
        }

        // ---------------------------------------------------------------------------------------------
        public void UpdateEnablements(ProjectExplorer.FlowchartEnablements enablements)
        {
            // Execution order is only for FC of kind Standard
            if (_flowchart == null || _flowchart.Kind != FCKind.Standard)
            {
                // With no chart or a kind other than Standard, the order controls are off whatever
                // the enablements say. This reads _flowchart, so it must be called after
                // UpdateForm for the same chart, or it judges the previous one.
                btnMoveDown.Enabled = false;
                btnMoveUp.Enabled = false;
                tbOrder.ReadOnly = true;
                return;
            }

            // For a Standard chart the host's flags decide; tbOrder can be typed in only when
            // EditOrderOK is true.
            btnMoveDown.Enabled = enablements.IsMoveDownOK;
            btnMoveUp.Enabled = enablements.IsMoveUpOK;
            tbOrder.ReadOnly = !enablements.EditOrderOK;
        }

        #region Event Handlers

        /// <summary>
        /// Each button handler raises its Action with 0 as the argument; with no subscriber the
        /// click does nothing.
        /// </summary>
        private void BtnOpenFlowchart_Click(object sender, System.EventArgs e)
        {
            Action_Event?.Invoke(FlowchartPanel.Action.Open, 0);
        }

        private void BtnFCPrev_Click(object sender, System.EventArgs e)
        {
            Action_Event?.Invoke(FlowchartPanel.Action.SelectPrev, 0);
        }

        private void BtnFCNext_Click(object sender, System.EventArgs e)
        {
            Action_Event?.Invoke(FlowchartPanel.Action.SelectNext, 0);
        }

        private void BtnMoveDown_Click(object sender, System.EventArgs e)
        {
            Action_Event?.Invoke(FlowchartPanel.Action.MoveDown, 0);
        }

        private void BtnMoveUp_Click(object sender, System.EventArgs e)
        {
            Action_Event?.Invoke(FlowchartPanel.Action.MoveUp, 0);
        }

        private void btnRename_Click(object sender, System.EventArgs e)
        {
            // Trimmed before validation so that both the check and the comparison with the stored
            // name use the trimmed text.
            tbFlowchartName.Text = tbFlowchartName.Text.Trim();

            string err;
            // An invalid name shows the reason and puts focus back in the box; the highlight and
            // the Rename button stay on, so the user can correct it and try again.
            if (!CFlowchartBase.IsFlowchartNameValid(tbFlowchartName.Text, out err))
            {
                MessageBox.Show(err, "Rename Flowchart", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbFlowchartName.Focus();
                return;
            }

            // An unchanged name needs no prompt or save, only the end of edit mode below.
            if (tbFlowchartName.Text != _flowchart.Name)
            {
                // Yes both renames and saves; No cancels the whole rename.
                DialogResult dr = MessageBox.Show(Project_Resources.Prompt_SaveProjectOnFlowchartRename,
                    Project_Resources.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr == DialogResult.No)
                {
                    // Declining the save also drops the rename and puts the stored name back.
                    tbFlowchartName.Text = _flowchart.Name;
                    return;
                }

                // A failed rename shows its error message; the SaveProject request below is raised
                // in either case.
                if (!_flowchart.Rename(tbFlowchartName.Text, out err))
                {
                    MessageBox.Show(err, "FlowchartRename", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                Action_Event?.Invoke(FlowchartPanel.Action.SaveProject, 0);
            }

            // Ends edit mode after a save or when the name was unchanged.
            tbFlowchartName.BackColor = SystemColors.Control;
            btnRename.Enabled = false;
            lblName.Focus();
        }

        private void tbFlowchartName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Escape does anything, and only while a chart is shown.
            if (e.KeyCode != System.Windows.Forms.Keys.Escape || _flowchart == null)
                return;

            // Escape restores the stored name without asking.
            tbFlowchartName.Text = _flowchart.Name;
            tbFlowchartName.BackColor = SystemColors.Control;
            lblName.Focus();
        }

        private void tbFlowchartName_Enter(object sender, System.EventArgs e)
        {
            if (_flowchart == null)
                return;

            // Highlights the box and enables Rename while the name is being edited.
            tbFlowchartName.BackColor = SystemColors.Info;
            // Rename is enabled only here, so a click on it can only follow entering the box while
            // a chart is shown.
            btnRename.Enabled = true;
        }

        private void tbFlowchartName_Leave(object sender, System.EventArgs e)
        {
            if (_flowchart == null)
                return;

            // Leaving the name box by clicking Rename must not restore the old name or prompt
            // first, or the click would see the stored name. The bounds test is inclusive and uses
            // panel client coordinates, which match btnRename.Location because the button sits
            // directly on the panel.
            Point p = PointToClient(Cursor.Position);
            if (p.X >= btnRename.Location.X && p.X <= btnRename.Location.X + btnRename.Width &&
                p.Y >= btnRename.Location.Y && p.Y <= btnRename.Location.Y + btnRename.Height)
                return;

            tbFlowchartName.BackColor = SystemColors.Control;

            // Starts at Yes so an unchanged name skips the prompt and goes straight to ending edit
            // mode.
            DialogResult ans = DialogResult.Yes;
            if (tbFlowchartName.Text != _flowchart.Name)
            {
                ans = MessageBox.Show(FlowWorks_Resources.AbandonFlowchartRename, Project_Resources.MessageBoxCaption, MessageBoxButtons.YesNo);
            }

            // The user chose to keep editing, so focus goes back to the name box.
            if (ans != DialogResult.Yes)
            {
                tbFlowchartName.Focus();
                return;
            }

            // Yes abandons the edit: the stored name comes back and Rename is turned off.
            tbFlowchartName.Text = _flowchart.Name;
            tbFlowchartName.BackColor = SystemColors.Control;
            btnRename.Enabled = false;
        }

        private void checkSimulation_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_flowchart == null)
                return;

            // The flowchart's container makes the change, and the tree is then refreshed to show
            // the new mode.
            _flowchart.FCContainer.ChangeSimulationState(_flowchart, checkSimulation.Checked);
            Action_Event?.Invoke(FlowchartPanel.Action.RefreshTree, 0);
        }

        private void checkUnused_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_flowchart == null)
                return;

            // Same pattern as Simulation: the container changes the Not Used state, then the tree
            // is refreshed.
            _flowchart.FCContainer.ChangeUnusedState(_flowchart, checkUnused.Checked);
            Action_Event?.Invoke(FlowchartPanel.Action.RefreshTree, 0);
        }

        private void Description_TextChanged(object sender, System.EventArgs e)
        {
            if (_flowchart == null)
                return;
            
            // Written on every text change, so the flowchart always holds the current box
            // contents; the chart list then has a change to save.
            _flowchart.Description = rtbDescription.Text;
            // Flags the container as changed; the box text itself is already stored in the
            // flowchart.
            _flowchart.FCContainer.HasChanges = true;
        }

        private void tbOrder_Leave(object sender, EventArgs e)
        {
            // Runs even when the box is read-only, so leaving it after UpdateForm showed "5"
            // raises ChangeOrder with 4, the unchanged Order.
            string str = tbOrder.Text;
            // "N/A", an empty box or a number too large for int fails to parse, and then no
            // ChangeOrder is raised.
            if (!int.TryParse(str, out int order))
                return;
            // The box shows a 1-based position, so it is turned back into the 0-based Order. For
            // example, typing 3 raises ChangeOrder with 2.
            order--;
            Action_Event?.Invoke(FlowchartPanel.Action.ChangeOrder, order);
        }

        private void tbOrder_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace is let through so digits can be deleted.
            if (e.KeyChar == (char)Keys.Back)
            {
                // Not handled, so the text box deletes the character as usual.
                e.Handled = false;
                return;
            }

            // Any key other than a digit or Backspace beeps and is dropped.
            if (Char.IsDigit(e.KeyChar) == false)
            {
                Console.Beep();
                // Marking the key handled stops it from being inserted into the box.
                e.Handled = true;
            }
        }

#endregion

        // ---------------------------------------------------------------------------------------------
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only ever the null it starts as here, so this branch is skipped; the
            // child controls are disposed by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ---------------------------------------------------------------------------------------------
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblName = new Label();
            pictureBox2 = new PictureBox();
            label11 = new Label();
            label16 = new Label();
            pictureBox1 = new PictureBox();
            label13 = new Label();
            txtVersion = new Label();
            lblModifyDate = new Label();
            txtModifyDate = new Label();
            tbFlowchartName = new TextBox();
            txtCreateDate = new Label();
            btnOpenFlowchart = new Button();
            rtbDescription = new RichTextBox();
            txtType = new Label();
            lblDescription = new Label();
            lblVersion = new Label();
            gbFCMode = new GroupBox();
            checkSimulation = new CheckBox();
            checkUnused = new CheckBox();
            btnFCNext = new Button();
            btnFCPrev = new Button();
            lblBuildDate = new Label();
            txtBuildDate = new Label();
            btnMoveUp = new Button();
            btnMoveDown = new Button();
            gbParameters = new GroupBox();
            gbPreview = new GroupBox();
            tbOrder = new TextBox();
            gbOrder = new GroupBox();
            btnRename = new Button();
            groupDiagnostics = new GroupBox();
            lblOrderValue = new Label();
            lblOrder = new Label();
            lblOIDValue = new Label();
            lblOID = new Label();
            ((ISupportInitialize)pictureBox2).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            gbFCMode.SuspendLayout();
            gbParameters.SuspendLayout();
            gbPreview.SuspendLayout();
            gbOrder.SuspendLayout();
            groupDiagnostics.SuspendLayout();
            SuspendLayout();
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblName.Location = new Point(19, 25);
            lblName.Name = "lblName";
            lblName.Size = new Size(121, 18);
            lblName.TabIndex = 24;
            lblName.Text = "Flowchart Name:";
            // 
            // pictureBox2
            // 
            pictureBox2.BorderStyle = BorderStyle.FixedSingle;
            pictureBox2.Location = new Point(19, 22);
            pictureBox2.Margin = new Padding(3, 2, 3, 2);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(241, 94);
            pictureBox2.TabIndex = 44;
            pictureBox2.TabStop = false;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label11.Location = new Point(29, 49);
            label11.Name = "label11";
            label11.Size = new Size(113, 18);
            label11.TabIndex = 25;
            label11.Text = "Flowchart Type:";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label16.Location = new Point(343, 310);
            label16.Name = "label16";
            label16.Size = new Size(60, 18);
            label16.TabIndex = 43;
            label16.Text = "Preview";
            // 
            // pictureBox1
            // 
            pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            pictureBox1.Location = new Point(7, 22);
            pictureBox1.Margin = new Padding(3, 2, 3, 2);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(253, 260);
            pictureBox1.TabIndex = 42;
            pictureBox1.TabStop = false;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label13.Location = new Point(39, 74);
            label13.Name = "label13";
            label13.Size = new Size(103, 18);
            label13.TabIndex = 27;
            label13.Text = "Creation Date:";
            // 
            // txtVersion
            // 
            txtVersion.AutoSize = true;
            txtVersion.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtVersion.Location = new Point(153, 148);
            txtVersion.Name = "txtVersion";
            txtVersion.Size = new Size(58, 18);
            txtVersion.TabIndex = 41;
            txtVersion.Text = "Version";
            // 
            // lblModifyDate
            // 
            lblModifyDate.AutoSize = true;
            lblModifyDate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblModifyDate.Location = new Point(51, 98);
            lblModifyDate.Name = "lblModifyDate";
            lblModifyDate.Size = new Size(91, 18);
            lblModifyDate.TabIndex = 28;
            lblModifyDate.Text = "Modify Date:";
            // 
            // txtModifyDate
            // 
            txtModifyDate.AutoSize = true;
            txtModifyDate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtModifyDate.Location = new Point(153, 100);
            txtModifyDate.Name = "txtModifyDate";
            txtModifyDate.Size = new Size(123, 18);
            txtModifyDate.TabIndex = 40;
            txtModifyDate.Text = "Modification Date";
            // 
            // tbFlowchartName
            // 
            tbFlowchartName.Location = new Point(157, 23);
            tbFlowchartName.Margin = new Padding(3, 2, 3, 2);
            tbFlowchartName.Name = "tbFlowchartName";
            tbFlowchartName.Size = new Size(263, 22);
            tbFlowchartName.TabIndex = 29;
            tbFlowchartName.Enter += tbFlowchartName_Enter;
            tbFlowchartName.KeyDown += tbFlowchartName_KeyDown;
            tbFlowchartName.Leave += tbFlowchartName_Leave;
            // 
            // txtCreateDate
            // 
            txtCreateDate.AutoSize = true;
            txtCreateDate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtCreateDate.Location = new Point(153, 75);
            txtCreateDate.Name = "txtCreateDate";
            txtCreateDate.Size = new Size(99, 18);
            txtCreateDate.TabIndex = 39;
            txtCreateDate.Text = "Creation Date";
            // 
            // btnOpenFlowchart
            // 
            btnOpenFlowchart.Location = new Point(431, 68);
            btnOpenFlowchart.Margin = new Padding(3, 2, 3, 2);
            btnOpenFlowchart.Name = "btnOpenFlowchart";
            btnOpenFlowchart.Size = new Size(57, 32);
            btnOpenFlowchart.TabIndex = 30;
            btnOpenFlowchart.Text = "Open";
            btnOpenFlowchart.UseVisualStyleBackColor = true;
            btnOpenFlowchart.Click += BtnOpenFlowchart_Click;
            // 
            // rtbDescription
            // 
            rtbDescription.Location = new Point(157, 174);
            rtbDescription.Margin = new Padding(3, 2, 3, 2);
            rtbDescription.Name = "rtbDescription";
            rtbDescription.Size = new Size(417, 70);
            rtbDescription.TabIndex = 31;
            rtbDescription.Text = "";
            rtbDescription.TextChanged += Description_TextChanged;
            // 
            // txtType
            // 
            txtType.AutoSize = true;
            txtType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtType.Location = new Point(153, 50);
            txtType.Name = "txtType";
            txtType.Size = new Size(40, 18);
            txtType.TabIndex = 37;
            txtType.Text = "Type";
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.Location = new Point(62, 177);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(83, 17);
            lblDescription.TabIndex = 32;
            lblDescription.Text = "Description:";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblVersion.Location = new Point(80, 148);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(62, 18);
            lblVersion.TabIndex = 36;
            lblVersion.Text = "Version:";
            // 
            // gbFCMode
            // 
            gbFCMode.Controls.Add(checkSimulation);
            gbFCMode.Controls.Add(checkUnused);
            gbFCMode.Location = new Point(17, 319);
            gbFCMode.Margin = new Padding(3, 2, 3, 2);
            gbFCMode.Name = "gbFCMode";
            gbFCMode.Padding = new Padding(3, 2, 3, 2);
            gbFCMode.Size = new Size(115, 84);
            gbFCMode.TabIndex = 33;
            gbFCMode.TabStop = false;
            gbFCMode.Text = "Mode";
            // 
            // checkSimulation
            // 
            checkSimulation.AutoSize = true;
            checkSimulation.Location = new Point(8, 52);
            checkSimulation.Margin = new Padding(4);
            checkSimulation.Name = "checkSimulation";
            checkSimulation.Size = new Size(95, 21);
            checkSimulation.TabIndex = 1;
            checkSimulation.Text = "Simulation";
            checkSimulation.UseVisualStyleBackColor = true;
            checkSimulation.CheckedChanged += checkSimulation_CheckedChanged;
            // 
            // checkUnused
            // 
            checkUnused.AutoSize = true;
            checkUnused.Location = new Point(8, 23);
            checkUnused.Margin = new Padding(4);
            checkUnused.Name = "checkUnused";
            checkUnused.Size = new Size(89, 21);
            checkUnused.TabIndex = 0;
            checkUnused.Text = "Not Used";
            checkUnused.UseVisualStyleBackColor = true;
            checkUnused.CheckedChanged += checkUnused_CheckedChanged;
            // 
            // btnFCNext
            // 
            btnFCNext.Location = new Point(493, 69);
            btnFCNext.Margin = new Padding(3, 2, 3, 2);
            btnFCNext.Name = "btnFCNext";
            btnFCNext.Size = new Size(32, 32);
            btnFCNext.TabIndex = 35;
            btnFCNext.Text = ">";
            btnFCNext.UseVisualStyleBackColor = true;
            btnFCNext.Click += BtnFCNext_Click;
            // 
            // btnFCPrev
            // 
            btnFCPrev.Location = new Point(393, 68);
            btnFCPrev.Margin = new Padding(3, 2, 3, 2);
            btnFCPrev.Name = "btnFCPrev";
            btnFCPrev.Size = new Size(32, 32);
            btnFCPrev.TabIndex = 34;
            btnFCPrev.Text = "<";
            btnFCPrev.UseVisualStyleBackColor = true;
            btnFCPrev.Click += BtnFCPrev_Click;
            // 
            // lblBuildDate
            // 
            lblBuildDate.AutoSize = true;
            lblBuildDate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblBuildDate.Location = new Point(60, 123);
            lblBuildDate.Name = "lblBuildDate";
            lblBuildDate.Size = new Size(79, 18);
            lblBuildDate.TabIndex = 46;
            lblBuildDate.Text = "Build Date:";
            // 
            // txtBuildDate
            // 
            txtBuildDate.AutoSize = true;
            txtBuildDate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtBuildDate.Location = new Point(153, 123);
            txtBuildDate.Name = "txtBuildDate";
            txtBuildDate.Size = new Size(75, 18);
            txtBuildDate.TabIndex = 47;
            txtBuildDate.Text = "Build Date";
            // 
            // btnMoveUp
            // 
            btnMoveUp.Location = new Point(72, 23);
            btnMoveUp.Margin = new Padding(3, 2, 3, 2);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new Size(57, 27);
            btnMoveUp.TabIndex = 48;
            btnMoveUp.Text = "Up";
            btnMoveUp.UseVisualStyleBackColor = true;
            btnMoveUp.Click += BtnMoveUp_Click;
            // 
            // btnMoveDown
            // 
            btnMoveDown.Location = new Point(72, 55);
            btnMoveDown.Margin = new Padding(3, 2, 3, 2);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new Size(57, 32);
            btnMoveDown.TabIndex = 49;
            btnMoveDown.Text = "Down";
            btnMoveDown.UseVisualStyleBackColor = true;
            btnMoveDown.Click += BtnMoveDown_Click;
            // 
            // gbParameters
            // 
            gbParameters.Controls.Add(pictureBox2);
            gbParameters.Location = new Point(157, 297);
            gbParameters.Margin = new Padding(4);
            gbParameters.Name = "gbParameters";
            gbParameters.Padding = new Padding(4);
            gbParameters.Size = new Size(267, 123);
            gbParameters.TabIndex = 51;
            gbParameters.TabStop = false;
            gbParameters.Text = "Parameters";
            // 
            // gbPreview
            // 
            gbPreview.Controls.Add(pictureBox1);
            gbPreview.Location = new Point(464, 297);
            gbPreview.Margin = new Padding(4);
            gbPreview.Name = "gbPreview";
            gbPreview.Padding = new Padding(4);
            gbPreview.Size = new Size(267, 289);
            gbPreview.TabIndex = 52;
            gbPreview.TabStop = false;
            gbPreview.Text = "Preview";
            // 
            // tbOrder
            // 
            tbOrder.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tbOrder.Location = new Point(8, 39);
            tbOrder.Margin = new Padding(4);
            tbOrder.Name = "tbOrder";
            tbOrder.ReadOnly = true;
            tbOrder.Size = new Size(56, 26);
            tbOrder.TabIndex = 53;
            tbOrder.TextAlign = HorizontalAlignment.Center;
            tbOrder.KeyPress += tbOrder_KeyPress;
            tbOrder.Leave += tbOrder_Leave;
            // 
            // gbOrder
            // 
            gbOrder.Controls.Add(tbOrder);
            gbOrder.Controls.Add(btnMoveUp);
            gbOrder.Controls.Add(btnMoveDown);
            gbOrder.Location = new Point(19, 420);
            gbOrder.Margin = new Padding(4);
            gbOrder.Name = "gbOrder";
            gbOrder.Padding = new Padding(4);
            gbOrder.Size = new Size(133, 97);
            gbOrder.TabIndex = 54;
            gbOrder.TabStop = false;
            gbOrder.Text = "Execution Order";
            // 
            // btnRename
            // 
            btnRename.Enabled = false;
            btnRename.Location = new Point(431, 21);
            btnRename.Margin = new Padding(3, 2, 3, 2);
            btnRename.Name = "btnRename";
            btnRename.Size = new Size(75, 32);
            btnRename.TabIndex = 55;
            btnRename.Text = "Rename";
            btnRename.UseVisualStyleBackColor = true;
            btnRename.Click += btnRename_Click;
            // 
            // groupDiagnostics
            // 
            groupDiagnostics.Controls.Add(lblOrderValue);
            groupDiagnostics.Controls.Add(lblOrder);
            groupDiagnostics.Controls.Add(lblOIDValue);
            groupDiagnostics.Controls.Add(lblOID);
            groupDiagnostics.Location = new Point(167, 441);
            groupDiagnostics.Margin = new Padding(4);
            groupDiagnostics.Name = "groupDiagnostics";
            groupDiagnostics.Padding = new Padding(4);
            groupDiagnostics.Size = new Size(257, 139);
            groupDiagnostics.TabIndex = 56;
            groupDiagnostics.TabStop = false;
            groupDiagnostics.Text = "Diagnostics";
            // 
            // lblOrderValue
            // 
            lblOrderValue.AutoSize = true;
            lblOrderValue.Location = new Point(59, 50);
            lblOrderValue.Margin = new Padding(4, 0, 4, 0);
            lblOrderValue.Name = "lblOrderValue";
            lblOrderValue.Size = new Size(22, 17);
            lblOrderValue.TabIndex = 3;
            lblOrderValue.Text = "0x";
            // 
            // lblOrder
            // 
            lblOrder.AutoSize = true;
            lblOrder.Location = new Point(12, 50);
            lblOrder.Margin = new Padding(4, 0, 4, 0);
            lblOrder.Name = "lblOrder";
            lblOrder.Size = new Size(49, 17);
            lblOrder.TabIndex = 2;
            lblOrder.Text = "Order:";
            // 
            // lblOIDValue
            // 
            lblOIDValue.AutoSize = true;
            lblOIDValue.Location = new Point(59, 25);
            lblOIDValue.Margin = new Padding(4, 0, 4, 0);
            lblOIDValue.Name = "lblOIDValue";
            lblOIDValue.Size = new Size(22, 17);
            lblOIDValue.TabIndex = 1;
            lblOIDValue.Text = "0x";
            // 
            // lblOID
            // 
            lblOID.AutoSize = true;
            lblOID.Location = new Point(12, 25);
            lblOID.Margin = new Padding(4, 0, 4, 0);
            lblOID.Name = "lblOID";
            lblOID.Size = new Size(36, 17);
            lblOID.TabIndex = 0;
            lblOID.Text = "OID:";
            // 
            // FlowchartPanel
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupDiagnostics);
            Controls.Add(btnRename);
            Controls.Add(gbOrder);
            Controls.Add(gbPreview);
            Controls.Add(gbParameters);
            Controls.Add(txtBuildDate);
            Controls.Add(lblBuildDate);
            Controls.Add(lblName);
            Controls.Add(label11);
            Controls.Add(label16);
            Controls.Add(label13);
            Controls.Add(txtVersion);
            Controls.Add(lblModifyDate);
            Controls.Add(txtModifyDate);
            Controls.Add(tbFlowchartName);
            Controls.Add(txtCreateDate);
            Controls.Add(btnOpenFlowchart);
            Controls.Add(rtbDescription);
            Controls.Add(txtType);
            Controls.Add(lblDescription);
            Controls.Add(lblVersion);
            Controls.Add(gbFCMode);
            Controls.Add(btnFCNext);
            Controls.Add(btnFCPrev);
            Margin = new Padding(4);
            Name = "FlowchartPanel";
            Size = new Size(784, 619);
            ((ISupportInitialize)pictureBox2).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            gbFCMode.ResumeLayout(false);
            gbFCMode.PerformLayout();
            gbParameters.ResumeLayout(false);
            gbPreview.ResumeLayout(false);
            gbOrder.ResumeLayout(false);
            gbOrder.PerformLayout();
            groupDiagnostics.ResumeLayout(false);
            groupDiagnostics.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
