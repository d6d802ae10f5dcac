namespace LANTALOR.Net.DataAccessLayer.Dialogs
{
    partial class DlgSqlBlock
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
            this.u_Ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.u_infoNeededDescription = new System.Windows.Forms.Label();
            this.u_neededInformation = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // u_Ok
            // 
            this.u_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.u_Ok.Location = new System.Drawing.Point(68, 74);
            this.u_Ok.Name = "u_Ok";
            this.u_Ok.Size = new System.Drawing.Size(125, 23);
            this.u_Ok.TabIndex = 1;
            this.u_Ok.Text = "Ok";
            this.u_Ok.UseVisualStyleBackColor = true;
            this.u_Ok.Click += new System.EventHandler(this.u_Ok_Click);
            // 
            // u_cancel
            // 
            this.u_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.u_cancel.Location = new System.Drawing.Point(211, 74);
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.Size = new System.Drawing.Size(125, 23);
            this.u_cancel.TabIndex = 2;
            this.u_cancel.Text = "Cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            this.u_cancel.Click += new System.EventHandler(this.u_cancel_Click);
            // 
            // u_infoNeededDescription
            // 
            this.u_infoNeededDescription.Location = new System.Drawing.Point(12, 9);
            this.u_infoNeededDescription.Name = "u_infoNeededDescription";
            this.u_infoNeededDescription.Size = new System.Drawing.Size(380, 13);
            this.u_infoNeededDescription.TabIndex = 3;
            this.u_infoNeededDescription.Text = "Description of information needed";
            // 
            // u_neededInformation
            // 
            this.u_neededInformation.Location = new System.Drawing.Point(15, 25);
            this.u_neededInformation.Name = "u_neededInformation";
            this.u_neededInformation.Size = new System.Drawing.Size(377, 20);
            this.u_neededInformation.TabIndex = 0;
            // 
            // DlgSqlBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 116);
            this.Controls.Add(this.u_neededInformation);
            this.Controls.Add(this.u_infoNeededDescription);
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_Ok);
            this.Name = "DlgSqlBlock";
            this.Text = "Sql Information Needed";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
