namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    partial class ODBCAdvanced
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ODBCAdvanced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "OleDbAccessAdvanced";
            this.Size = new System.Drawing.Size(535, 422);
            this.Load += new System.EventHandler(this.OleDbConnectionSqlServer_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
