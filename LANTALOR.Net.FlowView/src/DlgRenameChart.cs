/*
 * Runs a small modal dialog that collects a flowchart name, either for a new chart or to rename an
 * existing one. The host calls Setup before showing it, passing the mode, the host window and the
 * starting name. Typed keys are filtered, and Enter goes through the Leave and OK handlers. OK
 * trims the name and checks it with CFlowchartBase.IsFlowchartNameValid, then stores it in NewName
 * and closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DlgRenameChart : Form
    {
        private Mode _mode;
        [System.Runtime.InteropServices.ComVisible(false)]
        public enum Mode
        {
            Rename,
            NewName
        }

        public string _originalName;
        private FrmFlowView _host;
        public string NewName { get; private set; }

        private LantalorErrorProvider _flowChartNameError;

        private GroupBox grpBox;
        private Label lblName;
        private Button btnOK;
        private Button btnCancel;
        private ErrorProvider NameError;
        private TextBox txtName;
        private Label label2;
        private Label label1;
        private IContainer components = null;

        public DlgRenameChart()
        {
            InitializeComponent();
                
            _flowChartNameError = new LantalorErrorProvider(txtName);

            // Caps the name at 30 characters, matching the "<=30 characters" label; KeyDown beeps
            // once this length is reached.
            txtName.MaxLength = 30;
        }

        /// <summary>Performs initialization using supplied properties from the hosting window.</summary>
        public void Setup(Mode mode, FrmFlowView host, string originalName)
        {
            _mode = mode;
            _host = host;

            _originalName = originalName;

            txtName.Text = originalName;

            // Starts as Cancel, so any close other than a successful OK reports Cancel to the
            // caller.
            DialogResult = DialogResult.Cancel;

            switch (_mode)
            {
                case Mode.NewName:
                    Text = DrameBex_Resources.FlowChartExplorer_Name;
                    btnCancel.Visible = false;
                    break;
                
                case Mode.Rename:
                    Text = DrameBex_Resources.FlowChartExplorer_Rename;
                    btnCancel.Visible = false;
                    break;
            }
        }
        

        private void FrmFlowChartRename_Load(object sender, EventArgs e)
        {
            // Selects the whole starting name so the first keystroke replaces it.
            txtName.SelectionLength = txtName.Text.Length;
            txtName.Focus();
        }
        
        private void FrmFlowChartRename_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimming before validation means "  Chart  " is checked and stored as "Chart".
            txtName.Text = txtName.Text.Trim();

            string message;
            if (CFlowchartBase.IsFlowchartNameValid(txtName.Text, out message) != true)
            {
                MessageBox.Show(message, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtName.Focus();
                return;
            }

            // NewName is set here only after validation passes; txtName_Leave also writes it.
            NewName = txtName.Text;
            DialogResult = DialogResult.OK;

            // finish
            Close();
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        private void txtName_Enter(object sender, EventArgs e)
        {
            // Shows a naming hint in the host's status line while the box has focus; Leave
            // restores the ready text.
            _host.Status = DrameBex_Resources.DlgFlowChartRename_Status_Name;
            _flowChartNameError.Clear();
        }
       
        private void txtName_Leave(object sender, EventArgs e)
        {
            txtName.Text = txtName.Text.Trim();
            NewName = txtName.Text;
            _host.Status = DrameBex_Resources.Status_Ready;
        }

        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // Runs Leave first so the text is trimmed and NewName and the status line are
                // updated before OK validates.
                txtName_Leave(this, new EventArgs());
                btnOK_Click(this, new EventArgs());
            }

            // Runs on every key, so Enter and arrow keys also beep once the text holds 30
            // characters.
            if (txtName.TextLength >= txtName.MaxLength)
                Console.Beep();
        }

        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Drops any typed character found in this set, such as ':' or '?', and beeps.
            if ("<>:\"/\\|?*".IndexOf(e.KeyChar) >= 0)
            {
                Console.Beep();
                e.Handled = true;
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // In Rename mode OK is enabled only when the text differs from the original, e.g.
            // "Main" to "Main2". The comparison is untrimmed, so "Main " also enables it. In
            // NewName mode OK stays enabled.
            btnOK.Enabled = _mode == Mode.NewName || (txtName.Text != _originalName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            grpBox = new GroupBox();
            txtName = new TextBox();
            lblName = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            NameError = new ErrorProvider(components);
            label1 = new Label();
            label2 = new Label();
            grpBox.SuspendLayout();
            ((ISupportInitialize)NameError).BeginInit();
            SuspendLayout();
            // 
            // grpBox
            // 
            grpBox.Controls.Add(txtName);
            grpBox.Controls.Add(lblName);
            grpBox.Dock = DockStyle.Top;
            grpBox.Location = new Point(0, 0);
            grpBox.Margin = new Padding(2);
            grpBox.Name = "grpBox";
            grpBox.Padding = new Padding(2);
            grpBox.Size = new Size(292, 41);
            grpBox.TabIndex = 3;
            grpBox.TabStop = false;
            // 
            // txtName
            // 
            txtName.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtName.Location = new Point(93, 12);
            txtName.Name = "txtName";
            txtName.Size = new Size(188, 20);
            txtName.TabIndex = 1;
            txtName.Text = "WWWWWWWWWWWWWWWWWWWWWWWWWWWWWW";
            txtName.TextChanged += new EventHandler(txtName_TextChanged);
            txtName.KeyDown += new KeyEventHandler(txtName_KeyDown);
            txtName.KeyPress += new KeyPressEventHandler(txtName_KeyPress);
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.ImeMode = ImeMode.NoControl;
            lblName.Location = new Point(4, 15);
            lblName.Margin = new Padding(2, 0, 2, 0);
            lblName.Name = "lblName";
            lblName.Size = new Size(84, 13);
            lblName.TabIndex = 0;
            lblName.Text = "Flowchart Name";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold);
            btnOK.ImeMode = ImeMode.NoControl;
            btnOK.Location = new Point(225, 48);
            btnOK.Margin = new Padding(2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(56, 20);
            btnOK.TabIndex = 4;
            btnOK.Text = "&OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold);
            btnCancel.ImeMode = ImeMode.NoControl;
            btnCancel.Location = new Point(165, 48);
            btnCancel.Margin = new Padding(2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(56, 20);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // NameError
            // 
            NameError.ContainerControl = this;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(7, 43);
            label1.Name = "label1";
            label1.Size = new Size(84, 13);
            label1.TabIndex = 6;
            label1.Text = "<=30 characters";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(7, 58);
            label2.Name = "label2";
            label2.Size = new Size(86, 13);
            label2.TabIndex = 7;
            label2.Text = "Invalid: <>:\"/\\|?*";
            // 
            // DlgRenameChart
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(292, 76);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(grpBox);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Margin = new Padding(2);
            Name = "DlgRenameChart";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Dynamic";
            FormClosed += new FormClosedEventHandler(FrmFlowChartRename_FormClosed);
            Load += new EventHandler(FrmFlowChartRename_Load);
            grpBox.ResumeLayout(false);
            grpBox.PerformLayout();
            ((ISupportInitialize)NameError).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
