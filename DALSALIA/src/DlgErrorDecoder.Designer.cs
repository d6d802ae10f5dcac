namespace DALSALIA
{
  partial class DlgErrorDecoder
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.grpArrayErrors = new System.Windows.Forms.GroupBox();
      this.lblArray2 = new System.Windows.Forms.Label();
      this.lblArray1 = new System.Windows.Forms.Label();
      this.grmMathErrors = new System.Windows.Forms.GroupBox();
      this.lblMath1a = new System.Windows.Forms.Label();
      this.lblMath1 = new System.Windows.Forms.Label();
      this.grpConversion1 = new System.Windows.Forms.GroupBox();
      this.lblConversion1 = new System.Windows.Forms.Label();
      this.grpStringErrors = new System.Windows.Forms.GroupBox();
      this.lblString4 = new System.Windows.Forms.Label();
      this.lblString3 = new System.Windows.Forms.Label();
      this.lblString2 = new System.Windows.Forms.Label();
      this.lblString1 = new System.Windows.Forms.Label();
      this.btnGoTo = new System.Windows.Forms.Button();
      this.txtErrorValue = new System.Windows.Forms.TextBox();
      this.txtErrorCode = new System.Windows.Forms.TextBox();
      this.txtBlockNumber = new System.Windows.Forms.TextBox();
      this.txtFlowchart = new System.Windows.Forms.TextBox();
      this.lblErrorValue = new System.Windows.Forms.Label();
      this.lblErrorCode = new System.Windows.Forms.Label();
      this.lblBlock = new System.Windows.Forms.Label();
      this.lblFlowchart = new System.Windows.Forms.Label();
      this.btnExit = new System.Windows.Forms.Button();
      this.groupDoLoopErrors = new System.Windows.Forms.GroupBox();
      this.lblDoLoop1 = new System.Windows.Forms.Label();
      this.lblInvalidErrorCode = new System.Windows.Forms.Label();
      this.grpArrayErrors.SuspendLayout();
      this.grmMathErrors.SuspendLayout();
      this.grpConversion1.SuspendLayout();
      this.grpStringErrors.SuspendLayout();
      this.groupDoLoopErrors.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpArrayErrors
      // 
      this.grpArrayErrors.Controls.Add(this.lblArray2);
      this.grpArrayErrors.Controls.Add(this.lblArray1);
      this.grpArrayErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grpArrayErrors.Location = new System.Drawing.Point(15, 198);
      this.grpArrayErrors.Name = "grpArrayErrors";
      this.grpArrayErrors.Size = new System.Drawing.Size(197, 88);
      this.grpArrayErrors.TabIndex = 0;
      this.grpArrayErrors.TabStop = false;
      this.grpArrayErrors.Text = "Array Errors";
      // 
      // lblArray2
      // 
      this.lblArray2.AutoSize = true;
      this.lblArray2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblArray2.Location = new System.Drawing.Point(8, 50);
      this.lblArray2.Name = "lblArray2";
      this.lblArray2.Size = new System.Drawing.Size(150, 18);
      this.lblArray2.TabIndex = 15;
      this.lblArray2.Text = "2 - Array index too big";
      // 
      // lblArray1
      // 
      this.lblArray1.AutoSize = true;
      this.lblArray1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblArray1.Location = new System.Drawing.Point(8, 28);
      this.lblArray1.Name = "lblArray1";
      this.lblArray1.Size = new System.Drawing.Size(166, 18);
      this.lblArray1.TabIndex = 15;
      this.lblArray1.Text = "1 - Array index too small";
      // 
      // grmMathErrors
      // 
      this.grmMathErrors.Controls.Add(this.lblMath1a);
      this.grmMathErrors.Controls.Add(this.lblMath1);
      this.grmMathErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grmMathErrors.Location = new System.Drawing.Point(218, 208);
      this.grmMathErrors.Name = "grmMathErrors";
      this.grmMathErrors.Size = new System.Drawing.Size(197, 78);
      this.grmMathErrors.TabIndex = 1;
      this.grmMathErrors.TabStop = false;
      this.grmMathErrors.Text = "Math Errors";
      // 
      // lblMath1a
      // 
      this.lblMath1a.AutoSize = true;
      this.lblMath1a.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMath1a.Location = new System.Drawing.Point(30, 48);
      this.lblMath1a.Name = "lblMath1a";
      this.lblMath1a.Size = new System.Drawing.Size(79, 18);
      this.lblMath1a.TabIndex = 18;
      this.lblMath1a.Text = "Divide by 0";
      // 
      // lblMath1
      // 
      this.lblMath1.AutoSize = true;
      this.lblMath1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMath1.Location = new System.Drawing.Point(8, 28);
      this.lblMath1.Name = "lblMath1";
      this.lblMath1.Size = new System.Drawing.Size(167, 18);
      this.lblMath1.TabIndex = 16;
      this.lblMath1.Text = "1 - Underflow, Overflow &";
      // 
      // grpConversion1
      // 
      this.grpConversion1.Controls.Add(this.lblConversion1);
      this.grpConversion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grpConversion1.Location = new System.Drawing.Point(12, 298);
      this.grpConversion1.Name = "grpConversion1";
      this.grpConversion1.Size = new System.Drawing.Size(200, 63);
      this.grpConversion1.TabIndex = 1;
      this.grpConversion1.TabStop = false;
      this.grpConversion1.Text = "Conversion Errors";
      // 
      // lblConversion1
      // 
      this.lblConversion1.AutoSize = true;
      this.lblConversion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblConversion1.Location = new System.Drawing.Point(8, 28);
      this.lblConversion1.Name = "lblConversion1";
      this.lblConversion1.Size = new System.Drawing.Size(147, 18);
      this.lblConversion1.TabIndex = 17;
      this.lblConversion1.Text = "1 - String Conversion";
      // 
      // grpStringErrors
      // 
      this.grpStringErrors.Controls.Add(this.lblString4);
      this.grpStringErrors.Controls.Add(this.lblString3);
      this.grpStringErrors.Controls.Add(this.lblString2);
      this.grpStringErrors.Controls.Add(this.lblString1);
      this.grpStringErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grpStringErrors.Location = new System.Drawing.Point(218, 307);
      this.grpStringErrors.Name = "grpStringErrors";
      this.grpStringErrors.Size = new System.Drawing.Size(197, 129);
      this.grpStringErrors.TabIndex = 1;
      this.grpStringErrors.TabStop = false;
      this.grpStringErrors.Text = "String Errors";
      // 
      // lblString4
      // 
      this.lblString4.AutoSize = true;
      this.lblString4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblString4.Location = new System.Drawing.Point(8, 94);
      this.lblString4.Name = "lblString4";
      this.lblString4.Size = new System.Drawing.Size(143, 18);
      this.lblString4.TabIndex = 11;
      this.lblString4.Text = "4 - Illegal string index";
      // 
      // lblString3
      // 
      this.lblString3.AutoSize = true;
      this.lblString3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblString3.Location = new System.Drawing.Point(8, 72);
      this.lblString3.Name = "lblString3";
      this.lblString3.Size = new System.Drawing.Size(163, 18);
      this.lblString3.TabIndex = 12;
      this.lblString3.Text = "3 - String was truncated";
      // 
      // lblString2
      // 
      this.lblString2.AutoSize = true;
      this.lblString2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblString2.Location = new System.Drawing.Point(8, 50);
      this.lblString2.Name = "lblString2";
      this.lblString2.Size = new System.Drawing.Size(177, 18);
      this.lblString2.TabIndex = 13;
      this.lblString2.Text = "2 - Internal buffer overflow";
      // 
      // lblString1
      // 
      this.lblString1.AutoSize = true;
      this.lblString1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblString1.Location = new System.Drawing.Point(9, 28);
      this.lblString1.Name = "lblString1";
      this.lblString1.Size = new System.Drawing.Size(166, 18);
      this.lblString1.TabIndex = 14;
      this.lblString1.Text = "1 - Could not read string";
      // 
      // btnGoTo
      // 
      this.btnGoTo.Location = new System.Drawing.Point(169, 111);
      this.btnGoTo.Name = "btnGoTo";
      this.btnGoTo.Size = new System.Drawing.Size(142, 54);
      this.btnGoTo.TabIndex = 2;
      this.btnGoTo.Text = "GoTo Error";
      this.btnGoTo.UseVisualStyleBackColor = true;
      this.btnGoTo.Click += new System.EventHandler(this.btnGoTo_Click);
      // 
      // txtErrorValue
      // 
      this.txtErrorValue.Location = new System.Drawing.Point(27, 43);
      this.txtErrorValue.Name = "txtErrorValue";
      this.txtErrorValue.Size = new System.Drawing.Size(112, 24);
      this.txtErrorValue.TabIndex = 3;
      this.txtErrorValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtErrorValue_KeyPress);
      this.txtErrorValue.Validating += new System.ComponentModel.CancelEventHandler(this.txtErrorCode_Validating);
      // 
      // txtErrorCode
      // 
      this.txtErrorCode.Location = new System.Drawing.Point(101, 141);
      this.txtErrorCode.Name = "txtErrorCode";
      this.txtErrorCode.ReadOnly = true;
      this.txtErrorCode.Size = new System.Drawing.Size(43, 24);
      this.txtErrorCode.TabIndex = 4;
      // 
      // txtBlockNumber
      // 
      this.txtBlockNumber.Location = new System.Drawing.Point(101, 111);
      this.txtBlockNumber.Name = "txtBlockNumber";
      this.txtBlockNumber.ReadOnly = true;
      this.txtBlockNumber.Size = new System.Drawing.Size(43, 24);
      this.txtBlockNumber.TabIndex = 5;
      // 
      // txtFlowchart
      // 
      this.txtFlowchart.Location = new System.Drawing.Point(101, 81);
      this.txtFlowchart.Name = "txtFlowchart";
      this.txtFlowchart.ReadOnly = true;
      this.txtFlowchart.Size = new System.Drawing.Size(319, 24);
      this.txtFlowchart.TabIndex = 6;
      // 
      // lblErrorValue
      // 
      this.lblErrorValue.AutoSize = true;
      this.lblErrorValue.Location = new System.Drawing.Point(9, 22);
      this.lblErrorValue.Name = "lblErrorValue";
      this.lblErrorValue.Size = new System.Drawing.Size(121, 18);
      this.lblErrorValue.TabIndex = 7;
      this.lblErrorValue.Text = "Enter Error Value";
      // 
      // lblErrorCode
      // 
      this.lblErrorCode.AutoSize = true;
      this.lblErrorCode.Location = new System.Drawing.Point(9, 141);
      this.lblErrorCode.Name = "lblErrorCode";
      this.lblErrorCode.Size = new System.Drawing.Size(86, 18);
      this.lblErrorCode.TabIndex = 8;
      this.lblErrorCode.Text = "Error Code:";
      // 
      // lblBlock
      // 
      this.lblBlock.AutoSize = true;
      this.lblBlock.Location = new System.Drawing.Point(12, 111);
      this.lblBlock.Name = "lblBlock";
      this.lblBlock.Size = new System.Drawing.Size(62, 18);
      this.lblBlock.TabIndex = 9;
      this.lblBlock.Text = "Block #:";
      // 
      // lblFlowchart
      // 
      this.lblFlowchart.AutoSize = true;
      this.lblFlowchart.Location = new System.Drawing.Point(9, 81);
      this.lblFlowchart.Name = "lblFlowchart";
      this.lblFlowchart.Size = new System.Drawing.Size(77, 18);
      this.lblFlowchart.TabIndex = 10;
      this.lblFlowchart.Text = "Flowchart:";
      // 
      // btnExit
      // 
      this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnExit.Location = new System.Drawing.Point(283, 450);
      this.btnExit.Name = "btnExit";
      this.btnExit.Size = new System.Drawing.Size(137, 34);
      this.btnExit.TabIndex = 11;
      this.btnExit.Text = "Exit";
      this.btnExit.UseVisualStyleBackColor = true;
      this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
      // 
      // groupDoLoopErrors
      // 
      this.groupDoLoopErrors.Controls.Add(this.lblDoLoop1);
      this.groupDoLoopErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupDoLoopErrors.Location = new System.Drawing.Point(15, 373);
      this.groupDoLoopErrors.Name = "groupDoLoopErrors";
      this.groupDoLoopErrors.Size = new System.Drawing.Size(197, 63);
      this.groupDoLoopErrors.TabIndex = 18;
      this.groupDoLoopErrors.TabStop = false;
      this.groupDoLoopErrors.Text = "DoLoop Error";
      // 
      // lblDoLoop1
      // 
      this.lblDoLoop1.AutoSize = true;
      this.lblDoLoop1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDoLoop1.Location = new System.Drawing.Point(8, 28);
      this.lblDoLoop1.Name = "lblDoLoop1";
      this.lblDoLoop1.Size = new System.Drawing.Size(164, 18);
      this.lblDoLoop1.TabIndex = 17;
      this.lblDoLoop1.Text = "1 - Max Count Reached";
      // 
      // lblInvalidErrorCode
      // 
      this.lblInvalidErrorCode.AutoSize = true;
      this.lblInvalidErrorCode.ForeColor = System.Drawing.Color.Red;
      this.lblInvalidErrorCode.Location = new System.Drawing.Point(145, 46);
      this.lblInvalidErrorCode.Name = "lblInvalidErrorCode";
      this.lblInvalidErrorCode.Size = new System.Drawing.Size(126, 18);
      this.lblInvalidErrorCode.TabIndex = 19;
      this.lblInvalidErrorCode.Text = "Invalid Error Code";
      // 
      // DlgErrorDecoder
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(432, 496);
      this.Controls.Add(this.lblInvalidErrorCode);
      this.Controls.Add(this.groupDoLoopErrors);
      this.Controls.Add(this.btnExit);
      this.Controls.Add(this.lblFlowchart);
      this.Controls.Add(this.lblBlock);
      this.Controls.Add(this.lblErrorCode);
      this.Controls.Add(this.lblErrorValue);
      this.Controls.Add(this.txtFlowchart);
      this.Controls.Add(this.txtBlockNumber);
      this.Controls.Add(this.txtErrorCode);
      this.Controls.Add(this.txtErrorValue);
      this.Controls.Add(this.btnGoTo);
      this.Controls.Add(this.grmMathErrors);
      this.Controls.Add(this.grpConversion1);
      this.Controls.Add(this.grpStringErrors);
      this.Controls.Add(this.grpArrayErrors);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "DlgErrorDecoder";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "DlgErrorDecoder";
      this.grpArrayErrors.ResumeLayout(false);
      this.grpArrayErrors.PerformLayout();
      this.grmMathErrors.ResumeLayout(false);
      this.grmMathErrors.PerformLayout();
      this.grpConversion1.ResumeLayout(false);
      this.grpConversion1.PerformLayout();
      this.grpStringErrors.ResumeLayout(false);
      this.grpStringErrors.PerformLayout();
      this.groupDoLoopErrors.ResumeLayout(false);
      this.groupDoLoopErrors.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.GroupBox grpArrayErrors;
    private System.Windows.Forms.GroupBox grmMathErrors;
    private System.Windows.Forms.GroupBox grpConversion1;
    private System.Windows.Forms.GroupBox grpStringErrors;
    private System.Windows.Forms.Button btnGoTo;
    private System.Windows.Forms.TextBox txtErrorValue;
    private System.Windows.Forms.TextBox txtFlowchart;
    private System.Windows.Forms.TextBox txtErrorCode;
    private System.Windows.Forms.TextBox txtBlockNumber;
    private System.Windows.Forms.Label lblErrorValue;
    private System.Windows.Forms.Label lblErrorCode;
    private System.Windows.Forms.Label lblBlock;
    private System.Windows.Forms.Label lblFlowchart;
    private System.Windows.Forms.Label lblString1;
    private System.Windows.Forms.Label lblString2;
    private System.Windows.Forms.Label lblString3;
    private System.Windows.Forms.Label lblString4;
    private System.Windows.Forms.Label lblArray1;
    private System.Windows.Forms.Label lblArray2;
    private System.Windows.Forms.Label lblMath1;
    private System.Windows.Forms.Label lblMath1a;
    private System.Windows.Forms.Label lblConversion1;
    private System.Windows.Forms.Button btnExit;
    private System.Windows.Forms.GroupBox groupDoLoopErrors;
    private System.Windows.Forms.Label lblDoLoop1;
    private System.Windows.Forms.Label lblInvalidErrorCode;
  }
}
