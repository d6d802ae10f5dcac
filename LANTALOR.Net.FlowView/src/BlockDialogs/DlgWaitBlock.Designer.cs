namespace LANTALOR.Net.FlowView.BlockDialogs
{
  partial class DlgWaitBlock
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this._tabControl = new System.Windows.Forms.TabControl();
      this.tabExpression = new System.Windows.Forms.TabPage();
      this.gbWaitTime = new System.Windows.Forms.GroupBox();
      this._textMilliseconds = new System.Windows.Forms.TextBox();
      this.lblMsec = new System.Windows.Forms.Label();
      this.checkWaitOneScan = new System.Windows.Forms.CheckBox();
      this.tabProperties = new System.Windows.Forms.TabPage();
      this.PropertiesControl = new PropertiesControl();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnHelp = new System.Windows.Forms.Button();
      this._tabControl.SuspendLayout();
      this.tabExpression.SuspendLayout();
      this.gbWaitTime.SuspendLayout();
      this.tabProperties.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tabControl
      // 
      this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._tabControl.Controls.Add(this.tabExpression);
      this._tabControl.Controls.Add(this.tabProperties);
      this._tabControl.Location = new System.Drawing.Point(0, 0);
      this._tabControl.Margin = new System.Windows.Forms.Padding(4);
      this._tabControl.Name = "_tabControl";
      this._tabControl.SelectedIndex = 0;
      this._tabControl.Size = new System.Drawing.Size(641, 331);
      this._tabControl.TabIndex = 0;
      // 
      // tabExpression
      // 
      this.tabExpression.Controls.Add(this.gbWaitTime);
      this.tabExpression.Controls.Add(this.checkWaitOneScan);
      this.tabExpression.Location = new System.Drawing.Point(4, 27);
      this.tabExpression.Margin = new System.Windows.Forms.Padding(4);
      this.tabExpression.Name = "tabExpression";
      this.tabExpression.Padding = new System.Windows.Forms.Padding(4);
      this.tabExpression.Size = new System.Drawing.Size(633, 300);
      this.tabExpression.TabIndex = 0;
      this.tabExpression.Text = "Expression";
      this.tabExpression.UseVisualStyleBackColor = true;
      // 
      // gbWaitTime
      // 
      this.gbWaitTime.Controls.Add(this._textMilliseconds);
      this.gbWaitTime.Controls.Add(this.lblMsec);
      this.gbWaitTime.Location = new System.Drawing.Point(42, 72);
      this.gbWaitTime.Margin = new System.Windows.Forms.Padding(4);
      this.gbWaitTime.Name = "gbWaitTime";
      this.gbWaitTime.Padding = new System.Windows.Forms.Padding(4);
      this.gbWaitTime.Size = new System.Drawing.Size(246, 101);
      this.gbWaitTime.TabIndex = 1;
      this.gbWaitTime.TabStop = false;
      this.gbWaitTime.Text = "Wait Time";
      // 
      // _textMilliseconds
      // 
      this._textMilliseconds.Location = new System.Drawing.Point(118, 37);
      this._textMilliseconds.Margin = new System.Windows.Forms.Padding(4);
      this._textMilliseconds.MaxLength = 10;
      this._textMilliseconds.Name = "_textMilliseconds";
      this._textMilliseconds.Size = new System.Drawing.Size(108, 24);
      this._textMilliseconds.TabIndex = 1;
      this._textMilliseconds.Enter += new System.EventHandler(this.TextMilliseconds_Enter);
      this._textMilliseconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextMilliseconds_KeyPress);
      // 
      // lblMsec
      // 
      this.lblMsec.AutoSize = true;
      this.lblMsec.Location = new System.Drawing.Point(9, 40);
      this.lblMsec.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblMsec.Name = "lblMsec";
      this.lblMsec.Size = new System.Drawing.Size(94, 18);
      this.lblMsec.TabIndex = 0;
      this.lblMsec.Text = "Milliseconds:";
      // 
      // checkWaitOneScan
      // 
      this.checkWaitOneScan.AutoSize = true;
      this.checkWaitOneScan.Location = new System.Drawing.Point(42, 38);
      this.checkWaitOneScan.Margin = new System.Windows.Forms.Padding(4);
      this.checkWaitOneScan.Name = "checkWaitOneScan";
      this.checkWaitOneScan.Size = new System.Drawing.Size(130, 22);
      this.checkWaitOneScan.TabIndex = 0;
      this.checkWaitOneScan.Text = "Wait One Scan";
      this.checkWaitOneScan.UseVisualStyleBackColor = true;
      this.checkWaitOneScan.CheckedChanged += new System.EventHandler(this.CheckWaitOneScan_CheckedChanged);
      // 
      // tabProperties
      // 
      this.tabProperties.Controls.Add(this.PropertiesControl);
      this.tabProperties.Location = new System.Drawing.Point(4, 25);
      this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
      this.tabProperties.Name = "tabProperties";
      this.tabProperties.Padding = new System.Windows.Forms.Padding(4);
      this.tabProperties.Size = new System.Drawing.Size(633, 302);
      this.tabProperties.TabIndex = 1;
      this.tabProperties.Text = "Properties";
      this.tabProperties.UseVisualStyleBackColor = true;
      // 
      // PropertiesControl
      // 
      this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
      this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4);
      this.PropertiesControl.Name = "PropertiesControl";
      this.PropertiesControl.Size = new System.Drawing.Size(625, 294);
      this.PropertiesControl.TabIndex = 0;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(281, 349);
      this.btnOK.Margin = new System.Windows.Forms.Padding(4);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(112, 32);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(403, 349);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(112, 32);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnHelp.Enabled = false;
      this.btnHelp.Location = new System.Drawing.Point(524, 349);
      this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(112, 32);
      this.btnHelp.TabIndex = 3;
      this.btnHelp.Text = "Help";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
      // 
      // DlgWaitBlock
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(655, 397);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this._tabControl);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MinimumSize = new System.Drawing.Size(673, 444);
      this.Name = "DlgWaitBlock";
      this.Text = "Wait Block";
      this._tabControl.ResumeLayout(false);
      this.tabExpression.ResumeLayout(false);
      this.tabExpression.PerformLayout();
      this.gbWaitTime.ResumeLayout(false);
      this.gbWaitTime.PerformLayout();
      this.tabProperties.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl _tabControl;
    private System.Windows.Forms.TabPage tabExpression;
    private System.Windows.Forms.TabPage tabProperties;
    private System.Windows.Forms.GroupBox gbWaitTime;
    private System.Windows.Forms.TextBox _textMilliseconds;
    private System.Windows.Forms.Label lblMsec;
    private System.Windows.Forms.CheckBox checkWaitOneScan;
    private PropertiesControl PropertiesControl;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnHelp;
  }
}
