namespace LANTALOR.Net.FlowView.BlockDialogs
{
	partial class SelectFieldForm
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
			this.listFields = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listFields
			// 
			this.listFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listFields.FormattingEnabled = true;
			this.listFields.ItemHeight = 16;
			this.listFields.Location = new System.Drawing.Point(0, 0);
			this.listFields.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listFields.Name = "listFields";
			this.listFields.Size = new System.Drawing.Size(130, 70);
			this.listFields.TabIndex = 1;
			this.listFields.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listFields_MouseClick);
			this.listFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectField_KeyDown);
			this.listFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SelectField_MouseDoubleClick);
			// 
			// SelectFieldForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(130, 70);
			this.ControlBox = false;
			this.Controls.Add(this.listFields);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "SelectFieldForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.SelectField_Deactivate);
			this.Load += new System.EventHandler(this.SelectField_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectField_KeyDown);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox listFields;
	}
}
