namespace LANTALOR.Net.FlowView.BlockDialogs
{
	partial class IndexEntry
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
			this.label1 = new System.Windows.Forms.Label();
			this._indexTextBox = new System.Windows.Forms.TextBox();
			this._browseButton = new System.Windows.Forms.Button();
			this.radioNumber = new System.Windows.Forms.RadioButton();
			this.radioCounter = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 36);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(237, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Enter integer or browse for DataItem";
			// 
			// _indexTextBox
			// 
			this._indexTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._indexTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._indexTextBox.Location = new System.Drawing.Point(3, 2);
			this._indexTextBox.Margin = new System.Windows.Forms.Padding(0);
			this._indexTextBox.Name = "_indexTextBox";
			this._indexTextBox.Size = new System.Drawing.Size(268, 26);
			this._indexTextBox.TabIndex = 2;
			this._indexTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IndexText_KeyDown);
			this._indexTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IndexText_KeyPress);
			// 
			// _browseButton
			// 
			this._browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._browseButton.Image = FlowChart_Resources.Browse;
			this._browseButton.Location = new System.Drawing.Point(272, 2);
			this._browseButton.Margin = new System.Windows.Forms.Padding(0);
			this._browseButton.Name = "_browseButton";
			this._browseButton.Size = new System.Drawing.Size(33, 26);
			this._browseButton.TabIndex = 3;
			this._browseButton.UseVisualStyleBackColor = true;
			this._browseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// radioNumber
			// 
			this.radioNumber.AutoSize = true;
			this.radioNumber.Checked = true;
			this.radioNumber.Location = new System.Drawing.Point(12, 61);
			this.radioNumber.Name = "radioNumber";
			this.radioNumber.Size = new System.Drawing.Size(79, 21);
			this.radioNumber.TabIndex = 4;
			this.radioNumber.TabStop = true;
			this.radioNumber.Text = "Number";
			this.radioNumber.UseVisualStyleBackColor = true;
			this.radioNumber.CheckedChanged += new System.EventHandler(this.radioNumber_CheckedChanged);
			// 
			// radioCounter
			// 
			this.radioCounter.AutoSize = true;
			this.radioCounter.Location = new System.Drawing.Point(99, 61);
			this.radioCounter.Name = "RadioCounter";
			this.radioCounter.Size = new System.Drawing.Size(79, 21);
			this.radioCounter.TabIndex = 5;
			this.radioCounter.Text = "Counter";
			this.radioCounter.UseVisualStyleBackColor = true;
			this.radioCounter.CheckedChanged += new System.EventHandler(this.RadioCounter_CheckedChanged);
			// 
			// IndexEntry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Cornsilk;
			this.ClientSize = new System.Drawing.Size(307, 90);
			this.Controls.Add(this.radioCounter);
			this.Controls.Add(this.radioNumber);
			this.Controls.Add(this._browseButton);
			this.Controls.Add(this._indexTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "IndexEntry";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ArrayIndexEntry";
			this.Deactivate += new System.EventHandler(this.ArrayIndexEntry_Leave);
			this.Leave += new System.EventHandler(this.ArrayIndexEntry_Leave);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _indexTextBox;
		private System.Windows.Forms.Button _browseButton;
		private System.Windows.Forms.RadioButton radioNumber;
		private System.Windows.Forms.RadioButton radioCounter;
	}
}
