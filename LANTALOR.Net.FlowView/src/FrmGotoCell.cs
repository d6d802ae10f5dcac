/*
 * Implements a modal "go to" dialog that reads either a block number from 0 to 999 or a cell
 * address, which is a column name followed by a row number. Setup must run before the form is
 * shown, because Load builds the valid-range text from the limits that Setup stores. The OK button
 * and the Enter key both go through btnOK_Click, which validates the input and closes the form
 * only on success or on empty input. After the form closes, the caller reads Result, then
 * GoToBlock, or GoToCell if GoToBlock is -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView {
    internal sealed class FrmGotoCell : Form {
        #region Fields (14)
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpBox;
        private System.Windows.Forms.TextBox txtGoto;
        private System.Windows.Forms.Label lblPromptCellOrBlock;
        private System.Windows.Forms.Label lblValidRange;
        private System.Windows.Forms.Label lblPromptCellOnly;
        /// <summary>
        /// Stored by Setup but not read anywhere in this form.
        /// </summary>
        private CFlowchart _flowChart;
        private DialogResult   _result;
        private BlockAddress   _goToCell;
        /// <summary>
        /// A value of -1 means no block was chosen; callers use this to tell a cell jump from a
        /// block jump.
        /// </summary>
        private int            _goToBlock;
        /// <summary>
        /// Highest row number in display terms, which is offset by App.FirstRow rather than
        /// zero-based.
        /// </summary>
        private int            _maxRowNumber;
        /// <summary>
        /// Zero-based index of the last usable entry in App.ColumnNames.
        /// </summary>
        private int            _maxColNumber;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Fields


        #region Constructors (1)
        public FrmGotoCell() {
            // Starts with no block chosen, so GoToBlock reads -1 until a block number is accepted.
            _goToBlock = -1;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }//FrmGoto(..)
        #endregion Constructors


        #region Protected Methods (1)

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if( disposing )
                if (components != null) components.Dispose();
            base.Dispose (disposing);
        }
        #endregion Protected Methods


        #region Methods (7)

        // Public Methods (1) 

        public void Setup(FrmFlowChartEditor host, CFlowchart flowChart,
                                 int numberOfRows, int numberOfCols) {
            _flowChart = flowChart;
            // Converts the row count into the last displayed row number, e.g. 50 rows with
            // FirstRow 1 gives 50, while with FirstRow 0 it gives 49.
            _maxRowNumber = numberOfRows - 1 + App.FirstRow;
            _maxColNumber = numberOfCols - 1;
        }//Setup()

        #region Properties (3)

        public DialogResult Result {
            get { return _result; }
        }

        public BlockAddress GoToCell {
            get { return _goToCell; }
        }

        public int GoToBlock {
            get { return _goToBlock; }
        }
        #endregion // Properties


        // Private Methods (6) 

        private void btnCancel_Click(object sender, EventArgs e) {
            _result = DialogResult.Cancel;
            Close();
        }//btnCancel_Click(..)

        private void btnOK_Click(object sender, EventArgs e) {
            if (txtGoto.Text.Length == 0) {
                _result = DialogResult.Cancel;
                Close();
            } else {
                // The text box already forces upper case, but ToUpper also covers pasted text, and
                // Trim drops surrounding spaces before parsing.
                txtGoto.Text = txtGoto.Text.Trim().ToUpper();
                if (int.TryParse(txtGoto.Text,
                                 System.Globalization.NumberStyles.Integer,
                                 NumberFormatInfo.InvariantInfo,
                                 out _goToBlock)) {
                    // NumberStyles.Integer accepts a leading sign, so input such as "-5" parses
                    // here and is then rejected by this range check.
                    if (_goToBlock < 0 || _goToBlock > 999) {
                        MessageBox.Show(FlowChart_Resources.Error_BlockNumberInvalid,
                                        FlowChart_Resources.MsgBox_FCE_GoToCell,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        // Clears the rejected number so that GoToBlock does not report it.
                        _goToBlock = -1;
                        txtGoto.Focus();
                        txtGoto.SelectAll();
                    } else {
                        _result = DialogResult.OK;
                        Close();
                    }//if
                } else {
                    // Column names have one or two letters, so the first two characters are taken
                    // as the candidate column, e.g. "AB12" gives "AB".
                    string addr = txtGoto.Text.Length < 2 ? txtGoto.Text : txtGoto.Text.Substring(0, 2);
                    // If the second character is not a letter, the column is only one letter, e.g.
                    // "B7" falls back to "B".
                    if (addr.Length == 2 && (addr[1] < 'A' || addr[1] > 'Z')) {
                        addr = txtGoto.Text.Substring(0, 1);
                    }//if
                    _goToCell.Col = -1;
                    // Finds the column index by a linear search through the names; the index stays
                    // -1 if nothing matches.
                    for (int i = 0; i < App.ColumnNames.Length; i++) {
                        if (addr == App.ColumnNames[i]) {
                            _goToCell.Col = i;
                            break;
                        }//if
                    }//for i
                    // Rejects names that exist but lie beyond the chart's width. The valid range
                    // shown in the message runs from the first column name to the last usable one.
                    if (_goToCell.Col == -1 || _goToCell.Col > _maxColNumber) {
                        MessageBox.Show(String.Format(FlowChart_Resources.Error_ColAddressInvalid,
                                                      App.ColumnNames[0],
                                                      App.ColumnNames[_maxColNumber]),
                                        FlowChart_Resources.MsgBox_FCE_GoToCell,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        txtGoto.Focus();
                        txtGoto.SelectAll();
                    } else {
                        // Everything after the column name is the row. A bare column such as "C"
                        // leaves an empty string, which fails to parse and is reported as a row
                        // error.
                        string num = txtGoto.Text.Substring(addr.Length,
                                                     txtGoto.Text.Length - addr.Length);
                        if (!int.TryParse(num,
                                          System.Globalization.NumberStyles.Integer,
                                          NumberFormatInfo.InvariantInfo,
                                          out _goToCell.Row)) {
                            MessageBox.Show(String.Format(FlowChart_Resources.Error_RowAddressInvalid,
                                                          App.FirstRow, _maxRowNumber),
                                            FlowChart_Resources.MsgBox_FCE_GoToCell,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                            txtGoto.Focus();
                            txtGoto.SelectAll();
                        } else {
                            // Converts the displayed row to a zero-based row, e.g. "C50" with
                            // FirstRow 1 becomes row 49.
                            _goToCell.Row -= App.FirstRow;
                            // The upper limit works out to numberOfRows - 1 in zero-based terms,
                            // so with 50 rows, rows 0 to 49 pass.
                            if (_goToCell.Row < 0 || _goToCell.Row > _maxRowNumber - App.FirstRow) {
                                MessageBox.Show(String.Format(FlowChart_Resources.Error_RowAddressInvalid,
                                                              App.FirstRow, _maxRowNumber),
                                                FlowChart_Resources.MsgBox_FCE_GoToCell,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                txtGoto.Focus();
                                txtGoto.SelectAll();
                            } else {
                                // The failed block parse above set _goToBlock to 0, so it is reset
                                // here to mark the result as a cell jump.
                                _goToBlock = -1;
                                _result = DialogResult.OK;
                                Close();
                            }//if
                        }//if
                    }//if
                }//if
            }//if
        }//btnOK_Click(..)

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGotoCell));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.lblValidRange = new System.Windows.Forms.Label();
            this.txtGoto = new System.Windows.Forms.TextBox();
            this.lblPromptCellOrBlock = new System.Windows.Forms.Label();
            this.lblPromptCellOnly = new System.Windows.Forms.Label();
            this.grpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.lblPromptCellOnly);
            this.grpBox.Controls.Add(this.lblValidRange);
            this.grpBox.Controls.Add(this.txtGoto);
            this.grpBox.Controls.Add(this.lblPromptCellOrBlock);
            resources.ApplyResources(this.grpBox, "grpBox");
            this.grpBox.Name = "grpBox";
            this.grpBox.TabStop = false;
            // 
            // lblValidRange
            // 
            resources.ApplyResources(this.lblValidRange, "lblValidRange");
            this.lblValidRange.Name = "lblValidRange";
            // 
            // txtGoto
            // 
            this.txtGoto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtGoto, "txtGoto");
            this.txtGoto.Name = "txtGoto";
            this.txtGoto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGoto_KeyPress);
            // 
            // lblPromptCellOrBlock
            // 
            resources.ApplyResources(this.lblPromptCellOrBlock, "lblPromptCellOrBlock");
            this.lblPromptCellOrBlock.Name = "lblPromptCellOrBlock";
            // 
            // lblPromptCellOnly
            // 
            resources.ApplyResources(this.lblPromptCellOnly, "lblPromptCellOnly");
            this.lblPromptCellOnly.Name = "lblPromptCellOnly";
            // 
            // FrmGotoCell
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmGotoCell";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmGotoCell_FormClosed);
            this.Load += new System.EventHandler(this.FrmGotoCell_Load);
            this.grpBox.ResumeLayout(false);
            this.grpBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private void FrmGotoCell_Load(object sender, EventArgs e) {
            // Resets the outcome each time the form loads, so a close without OK reports Cancel
            // and no cell.
            _result = DialogResult.Cancel;
            _goToCell = BlockAddress.None;

            // Both prompt labels share one position, and only one is visible at a time.
            lblPromptCellOnly.Left = lblPromptCellOrBlock.Left;
            lblPromptCellOnly.Top  = lblPromptCellOrBlock.Top;
            lblPromptCellOrBlock.Visible = true;
            lblPromptCellOnly.Visible = !lblPromptCellOrBlock.Visible;

            // Builds the hint text from the current limits, e.g. "A1-Z50 or 0-999" when the last
            // usable column is Z and the last row is 50.
            lblValidRange.Text = String.Format("{0}{1}-{2}{3} or 0-999",
                                              App.ColumnNames[0], App.FirstRow,
                                              App.ColumnNames[_maxColNumber], _maxRowNumber);
            txtGoto.Focus();
        }//FrmGotoCell_Load(..)

        private void FrmGotoCell_FormClosed(object sender, FormClosedEventArgs e) {
            // Any close that did not pass validation, such as the window's close box, is reported
            // as Cancel.
            if (_result != DialogResult.OK)
                _result = DialogResult.Cancel;
        }//FrmGotoCell_FormClosed(..)

        private void txtGoto_KeyPress(object sender, KeyPressEventArgs e) {
            // Enter runs the same validation as clicking OK, so a valid entry closes the dialog.
            if (e.KeyChar == '\r') btnOK_Click(this, new EventArgs());
        }//txtGoto_KeyPress(..)
        #endregion Methods

    }//class FrmGotoCell
}//namespace LANTALOR.Net.FlowView
