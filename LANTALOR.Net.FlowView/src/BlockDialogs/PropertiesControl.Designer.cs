namespace LANTALOR.Net.FlowView.BlockDialogs
{
    partial class PropertiesControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBlockNum = new System.Windows.Forms.Label();
            this.txtBlockNum = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.rtbDescription = new System.Windows.Forms.RichTextBox();
            this.gbYes = new System.Windows.Forms.GroupBox();
            this.textYesBlockNumber = new System.Windows.Forms.TextBox();
            this.chkYesWaitOneScan = new System.Windows.Forms.CheckBox();
            this.lblYesBlockNum = new System.Windows.Forms.Label();
            this.gbNo = new System.Windows.Forms.GroupBox();
            this.textNoBlockNumber = new System.Windows.Forms.TextBox();
            this.chkNoWaitOneScan = new System.Windows.Forms.CheckBox();
            this.lblNoBLockNumber = new System.Windows.Forms.Label();
            this.gbYes.SuspendLayout();
            this.gbNo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBlockNum
            // 
            this.lblBlockNum.AutoSize = true;
            this.lblBlockNum.Location = new System.Drawing.Point(14, 20);
            this.lblBlockNum.Name = "lblBlockNum";
            this.lblBlockNum.Size = new System.Drawing.Size(107, 18);
            this.lblBlockNum.TabIndex = 0;
            this.lblBlockNum.Text = "Block Number:";
            // 
            // txtBlockNum
            // 
            this.txtBlockNum.AutoSize = true;
            this.txtBlockNum.Location = new System.Drawing.Point(122, 20);
            this.txtBlockNum.Name = "txtBlockNum";
            this.txtBlockNum.Size = new System.Drawing.Size(23, 18);
            this.txtBlockNum.TabIndex = 1;
            this.txtBlockNum.Text = "---";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(14, 46);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(83, 18);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            // 
            // rtbDescription
            // 
            this.rtbDescription.Location = new System.Drawing.Point(17, 65);
            this.rtbDescription.Name = "rtbDescription";
            this.rtbDescription.Size = new System.Drawing.Size(238, 126);
            this.rtbDescription.TabIndex = 3;
            this.rtbDescription.Text = "";
            this.rtbDescription.Leave += new System.EventHandler(this.rtbDescription_Leave);
            // 
            // gbYes
            // 
            this.gbYes.Controls.Add(this.textYesBlockNumber);
            this.gbYes.Controls.Add(this.chkYesWaitOneScan);
            this.gbYes.Controls.Add(this.lblYesBlockNum);
            this.gbYes.Location = new System.Drawing.Point(279, 20);
            this.gbYes.Name = "gbYes";
            this.gbYes.Size = new System.Drawing.Size(138, 84);
            this.gbYes.TabIndex = 4;
            this.gbYes.TabStop = false;
            this.gbYes.Text = "Yes";
            // 
            // textYesBlockNumber
            // 
            this.textYesBlockNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textYesBlockNumber.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textYesBlockNumber.Location = new System.Drawing.Point(65, 25);
            this.textYesBlockNumber.MaxLength = 4;
            this.textYesBlockNumber.Name = "textYesBlockNumber";
            this.textYesBlockNumber.Size = new System.Drawing.Size(46, 26);
            this.textYesBlockNumber.TabIndex = 2;
            this.textYesBlockNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.textYesBlockNumber.Leave += new System.EventHandler(this.DestinationBlockNumber_Leave);
            // 
            // chkYesWaitOneScan
            // 
            this.chkYesWaitOneScan.AutoSize = true;
            this.chkYesWaitOneScan.Location = new System.Drawing.Point(8, 58);
            this.chkYesWaitOneScan.Name = "chkYesWaitOneScan";
            this.chkYesWaitOneScan.Size = new System.Drawing.Size(130, 22);
            this.chkYesWaitOneScan.TabIndex = 1;
            this.chkYesWaitOneScan.Text = "Wait One Scan";
            this.chkYesWaitOneScan.UseVisualStyleBackColor = true;
            this.chkYesWaitOneScan.CheckedChanged += new System.EventHandler(this.YesWaitOneScan_CheckedChanged);
            // 
            // lblYesBlockNum
            // 
            this.lblYesBlockNum.AutoSize = true;
            this.lblYesBlockNum.Location = new System.Drawing.Point(7, 29);
            this.lblYesBlockNum.Name = "lblYesBlockNum";
            this.lblYesBlockNum.Size = new System.Drawing.Size(61, 18);
            this.lblYesBlockNum.TabIndex = 0;
            this.lblYesBlockNum.Text = "Number";
            // 
            // gbNo
            // 
            this.gbNo.Controls.Add(this.textNoBlockNumber);
            this.gbNo.Controls.Add(this.chkNoWaitOneScan);
            this.gbNo.Controls.Add(this.lblNoBLockNumber);
            this.gbNo.Location = new System.Drawing.Point(279, 111);
            this.gbNo.Name = "gbNo";
            this.gbNo.Size = new System.Drawing.Size(138, 84);
            this.gbNo.TabIndex = 5;
            this.gbNo.TabStop = false;
            this.gbNo.Text = "No";
            // 
            // textNoBlockNumber
            // 
            this.textNoBlockNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textNoBlockNumber.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textNoBlockNumber.Location = new System.Drawing.Point(65, 24);
            this.textNoBlockNumber.MaxLength = 4;
            this.textNoBlockNumber.Name = "textNoBlockNumber";
            this.textNoBlockNumber.Size = new System.Drawing.Size(46, 26);
            this.textNoBlockNumber.TabIndex = 2;
            this.textNoBlockNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.textNoBlockNumber.Leave += new System.EventHandler(this.DestinationBlockNumber_Leave);
            // 
            // chkNoWaitOneScan
            // 
            this.chkNoWaitOneScan.AutoSize = true;
            this.chkNoWaitOneScan.Location = new System.Drawing.Point(8, 58);
            this.chkNoWaitOneScan.Name = "chkNoWaitOneScan";
            this.chkNoWaitOneScan.Size = new System.Drawing.Size(130, 22);
            this.chkNoWaitOneScan.TabIndex = 1;
            this.chkNoWaitOneScan.Text = "Wait One Scan";
            this.chkNoWaitOneScan.UseVisualStyleBackColor = true;
            this.chkNoWaitOneScan.CheckedChanged += new System.EventHandler(this.NoWaitOneScan_CheckedChanged);
            // 
            // lblNoBLockNumber
            // 
            this.lblNoBLockNumber.AutoSize = true;
            this.lblNoBLockNumber.Location = new System.Drawing.Point(7, 29);
            this.lblNoBLockNumber.Name = "lblNoBLockNumber";
            this.lblNoBLockNumber.Size = new System.Drawing.Size(61, 18);
            this.lblNoBLockNumber.TabIndex = 0;
            this.lblNoBLockNumber.Text = "Number";
            // 
            // PropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbNo);
            this.Controls.Add(this.gbYes);
            this.Controls.Add(this.rtbDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtBlockNum);
            this.Controls.Add(this.lblBlockNum);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(439, 228);
            this.gbYes.ResumeLayout(false);
            this.gbYes.PerformLayout();
            this.gbNo.ResumeLayout(false);
            this.gbNo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblBlockNum;
        private System.Windows.Forms.Label txtBlockNum;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.RichTextBox rtbDescription;
        private System.Windows.Forms.GroupBox gbYes;
        private System.Windows.Forms.TextBox textYesBlockNumber;
        private System.Windows.Forms.CheckBox chkYesWaitOneScan;
        private System.Windows.Forms.Label lblYesBlockNum;
        private System.Windows.Forms.GroupBox gbNo;
        private System.Windows.Forms.TextBox textNoBlockNumber;
        private System.Windows.Forms.CheckBox chkNoWaitOneScan;
        private System.Windows.Forms.Label lblNoBLockNumber;
    }
}
