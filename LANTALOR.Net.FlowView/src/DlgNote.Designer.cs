using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

using System.Drawing.Text;

namespace LANTALOR.Net.FlowView
{
    public class DlgNote : Form
    {

        #region Variables and Properties
        
        // Used to track the actual note and the original one so we can cancel out if needed.
        CNote _orgNote;
        CNote _note;

        private GroupBox grpFormatting;
        private Panel pnlNoteTextSample;
        private GroupBox grpAlignment;
        private RadioButton rbCenter;
        private RadioButton rbLeft;
        private CheckBox chkBorder;
        private Button btnEditFont;
        private Button btnHelp;
        private Button btnDelete;
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtNote;
        private IContainer components = null;
        
        #endregion

        #region Primary Methods

        public DlgNote()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>Performs initialization using supplied properties from the hosting window.</summary>
        public void Setup(CNote note, float zoomX, float zoomY)
        {
            DialogResult = DialogResult.Cancel;

            _orgNote = note;
            _note = new CNote(_orgNote);

            switch (_note.Alignment)
            {
                case NoteAlign.Center:
                    rbCenter.Checked = true;
                    break;
                case NoteAlign.Left:
                    rbLeft.Checked = true;
                    break;
            }

            chkBorder.Checked = _note.Border;

            txtNote.Font = _orgNote.Font;

            App.Preferences[PrefType.Project].Prefix = "LantaLor.FlowChart";
          
            txtNote.Text = _orgNote.Text;
            txtNote.Select(0, 0);

            grpFormatting.Enabled = !App.OnLine;
            grpAlignment.Enabled  = !App.OnLine;
            chkBorder.Enabled     = !App.OnLine;
            txtNote.Enabled       = !App.OnLine;
            btnDelete.Enabled     = !App.OnLine;
            if (App.OnLine == true)
            {
                btnOK.Enabled = !App.OnLine;
                btnCancel.Text = DrameBex_Resources.Close;
            }
        }
        #endregion
        
        #region Event Handlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtNote.Text.Trim().Length == 0)
            {
                // Force entry of a note.
                MessageBox.Show(FlowChart_Resources.Note_NoNote, FlowChart_Resources.MsgBox_ActionIncomplete, 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            UpdateOriginalNote();
            string s = _orgNote.GetExpressionString();
            _orgNote.ParseIntoExpression(s);
            DialogResult = DialogResult.OK;

            // finish
            Close();
        }

        void UpdateOriginalNote()
        {
            _orgNote.Deleted = false;
            _orgNote.ChangesMade = true;
            _orgNote.Text = _note.Text;
            _orgNote.FontInfo = _note.FontInfo;
            _orgNote.AutoSize = _note.AutoSize;
            _orgNote.Alignment = _note.Alignment;
            _orgNote.Border = _note.Border;

            _orgNote.Font = new Font(_note.Font.FontFamily, _note.Font.Size, _note.Font.Style);
        }



        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        
        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, App.HelpFile, HelpNavigator.Topic, App.HelpTopics[HelpID.Dialog_NoteBlock]);
        }

        private void DlgEditNote_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1 && !e.Control && !e.Shift && !e.Alt) btnHelp_Click(null, null);
        }

        private void rbCenter_Click(object sender, EventArgs e)
        {
            rbCenter.Checked = true;
            rbLeft.Checked = false;
            _note.Alignment = NoteAlign.Center;
        }

        private void rbLeft_Click(object sender, EventArgs e)
        {
            rbCenter.Checked = false;
            rbLeft.Checked = true;
            _note.Alignment = NoteAlign.Left;
        }

        private void chkBorder_Click(object sender, EventArgs e)
        {
            _note.Border = chkBorder.Checked;
        }

        #endregion

        private void txtNote_TextChanged(object sender, EventArgs e)
        {
            if (txtNote.Text != _note.Text) _note.Text = txtNote.Text;
        }

        private void pnlNoteTextSample_Paint(object sender, PaintEventArgs e)
        {
            String s = _note.Font.FontFamily.Name + " " + Convert.ToString(Math.Round(_note.Font.Size, 0))
                + FlowChart_Resources.Note_FontPoint + " ";
            if (_note.Font.Bold) s += FlowChart_Resources.Note_FontBold;
            if (_note.Font.Italic) s += FlowChart_Resources.Note_FontItalic;
            if (_note.Font.Underline) s += FlowChart_Resources.Note_FontUnderLine;
            if (_note.Font.Strikeout) s += FlowChart_Resources.Note_FontStrikeThrough;

            e.Graphics.ScaleTransform(1.0F, 1.0F);

            using (SolidBrush brush = new SolidBrush(App.Preferences[PrefType.Project].Color("BlockTextColor")))
            {
                Size size = Size.Ceiling(e.Graphics.MeasureString(s, _note.Font));
                Point p = new Point((pnlNoteTextSample.ClientRectangle.Width - size.Width) / 2, (pnlNoteTextSample.ClientRectangle.Height - size.Height) / 2);
                e.Graphics.DrawString(s, _note.Font, brush, p);
            }

            e.Graphics.ResetTransform();
        }

        private void btnEditFont_Click(object sender, EventArgs e)
        {
            using (FontDialog fontDialog = new FontDialog())
            {
                fontDialog.Font = _note.Font;
                fontDialog.ShowColor = false;
                fontDialog.ShowDialog();

                _note.Font = fontDialog.Font;
                txtNote.Font = fontDialog.Font;
                pnlNoteTextSample.Invalidate();
            }
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {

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
            grpFormatting = new GroupBox();
            pnlNoteTextSample = new Panel();
            grpAlignment = new GroupBox();
            rbCenter = new RadioButton();
            rbLeft = new RadioButton();
            chkBorder = new CheckBox();
            btnEditFont = new Button();
            btnHelp = new Button();
            btnDelete = new Button();
            btnCancel = new Button();
            btnOK = new Button();
            txtNote = new TextBox();
            grpFormatting.SuspendLayout();
            grpAlignment.SuspendLayout();
            SuspendLayout();
            // 
            // grpFormatting
            // 
            grpFormatting.Controls.Add(pnlNoteTextSample);
            grpFormatting.Controls.Add(grpAlignment);
            grpFormatting.Controls.Add(chkBorder);
            grpFormatting.Controls.Add(btnEditFont);
            grpFormatting.Location = new Point(11, 11);
            grpFormatting.Margin = new Padding(2);
            grpFormatting.Name = "grpFormatting";
            grpFormatting.Padding = new Padding(2);
            grpFormatting.Size = new Size(393, 135);
            grpFormatting.TabIndex = 10;
            grpFormatting.TabStop = false;
            // 
            // pnlNoteTextSample
            // 
            pnlNoteTextSample.BorderStyle = BorderStyle.FixedSingle;
            pnlNoteTextSample.Location = new Point(4, 11);
            pnlNoteTextSample.Margin = new Padding(2);
            pnlNoteTextSample.Name = "pnlNoteTextSample";
            pnlNoteTextSample.Size = new Size(321, 58);
            pnlNoteTextSample.TabIndex = 6;
            pnlNoteTextSample.Paint += new PaintEventHandler(pnlNoteTextSample_Paint);
            // 
            // grpAlignment
            // 
            grpAlignment.Controls.Add(rbCenter);
            grpAlignment.Controls.Add(rbLeft);
            grpAlignment.Location = new Point(4, 77);
            grpAlignment.Margin = new Padding(2);
            grpAlignment.Name = "grpAlignment";
            grpAlignment.Padding = new Padding(2);
            grpAlignment.Size = new Size(123, 48);
            grpAlignment.TabIndex = 1;
            grpAlignment.TabStop = false;
            grpAlignment.Text = "Text Alignment";
            // 
            // rbCenter
            // 
            rbCenter.AutoSize = true;
            rbCenter.Location = new Point(54, 18);
            rbCenter.Margin = new Padding(2);
            rbCenter.Name = "rbCenter";
            rbCenter.Size = new Size(56, 17);
            rbCenter.TabIndex = 1;
            rbCenter.TabStop = true;
            rbCenter.Text = "Center";
            rbCenter.UseVisualStyleBackColor = true;
            rbCenter.Click += new EventHandler(rbCenter_Click);
            // 
            // rbLeft
            // 
            rbLeft.AutoSize = true;
            rbLeft.Location = new Point(7, 18);
            rbLeft.Margin = new Padding(2);
            rbLeft.Name = "rbLeft";
            rbLeft.Size = new Size(43, 17);
            rbLeft.TabIndex = 0;
            rbLeft.TabStop = true;
            rbLeft.Text = "&Left";
            rbLeft.UseVisualStyleBackColor = true;
            rbLeft.Click += new EventHandler(rbLeft_Click);
            // 
            // chkBorder
            // 
            chkBorder.AutoSize = true;
            chkBorder.Checked = true;
            chkBorder.CheckState = CheckState.Checked;
            chkBorder.Location = new Point(151, 95);
            chkBorder.Margin = new Padding(2);
            chkBorder.Name = "chkBorder";
            chkBorder.Size = new Size(87, 17);
            chkBorder.TabIndex = 2;
            chkBorder.Text = "Show Border";
            chkBorder.UseVisualStyleBackColor = true;
            chkBorder.Click += new EventHandler(chkBorder_Click);
            // 
            // btnEditFont
            // 
            btnEditFont.Location = new Point(332, 11);
            btnEditFont.Margin = new Padding(2);
            btnEditFont.Name = "btnEditFont";
            btnEditFont.Size = new Size(56, 22);
            btnEditFont.TabIndex = 0;
            btnEditFont.Text = "&Font...";
            btnEditFont.UseVisualStyleBackColor = true;
            btnEditFont.Click += new EventHandler(btnEditFont_Click);
            // 
            // btnHelp
            // 
            btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnHelp.Location = new Point(330, 316);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new Size(72, 23);
            btnHelp.TabIndex = 11;
            btnHelp.Text = "Help";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += new EventHandler(btnHelp_Click);
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDelete.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnDelete.Location = new Point(12, 317);
            btnDelete.Margin = new Padding(2);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(107, 22);
            btnDelete.TabIndex = 7;
            btnDelete.Text = "&Delete Note";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.Location = new Point(254, 316);
            btnCancel.Margin = new Padding(2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(72, 22);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOK.Location = new Point(178, 317);
            btnOK.Margin = new Padding(2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(72, 22);
            btnOK.TabIndex = 8;
            btnOK.Text = "&OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // txtNote
            // 
            txtNote.AcceptsReturn = true;
            txtNote.Location = new Point(11, 150);
            txtNote.Margin = new Padding(2);
            txtNote.Multiline = true;
            txtNote.Name = "txtNote";
            txtNote.Size = new Size(393, 158);
            txtNote.TabIndex = 6;
            txtNote.TextChanged += new EventHandler(txtNote_TextChanged);
            // 
            // DlgNote
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(419, 349);
            Controls.Add(grpFormatting);
            Controls.Add(btnHelp);
            Controls.Add(btnDelete);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(txtNote);
            Name = "DlgNote";
            Text = "DlgEditNote2";
            KeyDown += new KeyEventHandler(DlgEditNote_KeyDown);
            grpFormatting.ResumeLayout(false);
            grpFormatting.PerformLayout();
            grpAlignment.ResumeLayout(false);
            grpAlignment.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
	}
}
