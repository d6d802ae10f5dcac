namespace DALSALIA {
  partial class BuildStatusDialog {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose(  );
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent(  ) {
      this.progressComponent = new System.Windows.Forms.ProgressBar(  );
      this.progressOverall = new System.Windows.Forms.ProgressBar(  );
      this.gbProblems = new System.Windows.Forms.GroupBox(  );
      this.richTextBox3 = new System.Windows.Forms.RichTextBox(  );
      this.gbStats = new System.Windows.Forms.GroupBox(  );
      this.richTextBox2 = new System.Windows.Forms.RichTextBox(  );
      this.btnOK = new System.Windows.Forms.Button(  );
      this.btnCancel = new System.Windows.Forms.Button(  );
      this.btnHelp = new System.Windows.Forms.Button(  );
      this.lblComponent = new System.Windows.Forms.Label(  );
      this.lblAll = new System.Windows.Forms.Label(  );
      this.textBox1 = new System.Windows.Forms.TextBox(  );
      this.gbProblems.SuspendLayout(  );
      this.gbStats.SuspendLayout(  );
      this.SuspendLayout(  );
      // 
      // progressComponent
      // 
      this.progressComponent.Location = new System.Drawing.Point(26, 36);
      this.progressComponent.Name = "progressComponent";
      this.progressComponent.Size = new System.Drawing.Size(333, 23);
      this.progressComponent.TabIndex = 0;
      // 
      // progressOverall
      // 
      this.progressOverall.Location = new System.Drawing.Point(26, 87);
      this.progressOverall.Name = "progressOverall";
      this.progressOverall.Size = new System.Drawing.Size(333, 23);
      this.progressOverall.TabIndex = 1;
      // 
      // gbProblems
      // 
      this.gbProblems.Controls.Add(this.richTextBox3);
      this.gbProblems.Location = new System.Drawing.Point(26, 126);
      this.gbProblems.Name = "gbProblems";
      this.gbProblems.Size = new System.Drawing.Size(165, 100);
      this.gbProblems.TabIndex = 2;
      this.gbProblems.TabStop = false;
      this.gbProblems.Text = "Problems";
      // 
      // richTextBox3
      // 
      this.richTextBox3.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBox3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.richTextBox3.Location = new System.Drawing.Point(3, 16);
      this.richTextBox3.Name = "richTextBox3";
      this.richTextBox3.ReadOnly = true;
      this.richTextBox3.Size = new System.Drawing.Size(159, 81);
      this.richTextBox3.TabIndex = 1;
      this.richTextBox3.Text = "";
      // 
      // gbStats
      // 
      this.gbStats.Controls.Add(this.richTextBox2);
      this.gbStats.Location = new System.Drawing.Point(209, 126);
      this.gbStats.Name = "gbStats";
      this.gbStats.Size = new System.Drawing.Size(150, 100);
      this.gbStats.TabIndex = 3;
      this.gbStats.TabStop = false;
      this.gbStats.Text = "Build Stats";
      // 
      // richTextBox2
      // 
      this.richTextBox2.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.richTextBox2.Location = new System.Drawing.Point(3, 16);
      this.richTextBox2.Name = "richTextBox2";
      this.richTextBox2.ReadOnly = true;
      this.richTextBox2.Size = new System.Drawing.Size(144, 81);
      this.richTextBox2.TabIndex = 0;
      this.richTextBox2.Text = "";
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(398, 20);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 5;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Enabled = false;
      this.btnCancel.Location = new System.Drawing.Point(398, 49);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Enabled = false;
      this.btnHelp.Location = new System.Drawing.Point(398, 81);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(75, 23);
      this.btnHelp.TabIndex = 7;
      this.btnHelp.Text = "Help";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // lblComponent
      // 
      this.lblComponent.AutoSize = true;
      this.lblComponent.Location = new System.Drawing.Point(23, 20);
      this.lblComponent.Name = "lblComponent";
      this.lblComponent.Size = new System.Drawing.Size(105, 13);
      this.lblComponent.TabIndex = 8;
      this.lblComponent.Text = "Component Progress";
      // 
      // lblAll
      // 
      this.lblAll.AutoSize = true;
      this.lblAll.Location = new System.Drawing.Point(26, 71);
      this.lblAll.Name = "lblAll";
      this.lblAll.Size = new System.Drawing.Size(84, 13);
      this.lblAll.TabIndex = 9;
      this.lblAll.Text = "Overall Progress";
      // 
      // textBox1
      // 
      this.textBox1.BackColor = System.Drawing.SystemColors.Control;
      this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBox1.Location = new System.Drawing.Point(380, 160);
      this.textBox1.Multiline = true;
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(83, 51);
      this.textBox1.TabIndex = 10;
      this.textBox1.Text = "See build output window for details.";
      this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // BuildStatusDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(488, 238);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.lblAll);
      this.Controls.Add(this.lblComponent);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.gbStats);
      this.Controls.Add(this.gbProblems);
      this.Controls.Add(this.progressOverall);
      this.Controls.Add(this.progressComponent);
      this.Name = "BuildStatusDialog";
      this.Text = "BuildStatusDialog";
      this.gbProblems.ResumeLayout(false);
      this.gbStats.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout(  );
    }
    #endregion

    private System.Windows.Forms.ProgressBar progressComponent;
    private System.Windows.Forms.ProgressBar progressOverall;
    private System.Windows.Forms.GroupBox gbProblems;
    private System.Windows.Forms.GroupBox gbStats;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Label lblComponent;
    private System.Windows.Forms.Label lblAll;
    private System.Windows.Forms.RichTextBox richTextBox2;
    private System.Windows.Forms.RichTextBox richTextBox3;
    private System.Windows.Forms.TextBox textBox1;
  }
}
