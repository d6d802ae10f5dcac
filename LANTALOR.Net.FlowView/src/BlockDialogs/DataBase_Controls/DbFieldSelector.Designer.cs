namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    partial class DbFieldSelector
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbxTables = new System.Windows.Forms.ComboBox();
            this.cbxColumns = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbxDiType = new System.Windows.Forms.ComboBox();
            this.diEntry = new DataItemEntry();
            this.lblDbColType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbxTables
            // 
            this.cbxTables.FormattingEnabled = true;
            this.cbxTables.Location = new System.Drawing.Point(14, 18);
            this.cbxTables.Margin = new System.Windows.Forms.Padding(4);
            this.cbxTables.Name = "cbxTables";
            this.cbxTables.Size = new System.Drawing.Size(202, 26);
            this.cbxTables.TabIndex = 0;
            this.cbxTables.SelectedIndexChanged += new System.EventHandler(this.cbxTables_SelectedIndexChanged);
            // 
            // cbxColumns
            // 
            this.cbxColumns.FormattingEnabled = true;
            this.cbxColumns.Location = new System.Drawing.Point(238, 18);
            this.cbxColumns.Margin = new System.Windows.Forms.Padding(4);
            this.cbxColumns.Name = "cbxColumns";
            this.cbxColumns.Size = new System.Drawing.Size(202, 26);
            this.cbxColumns.TabIndex = 1;
            this.cbxColumns.SelectedIndexChanged += new System.EventHandler(this.cbxColumns_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(304, 92);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 31);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(377, 92);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 31);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbxDiType
            // 
            this.cbxDiType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDiType.FormattingEnabled = true;
            this.cbxDiType.Location = new System.Drawing.Point(13, 52);
            this.cbxDiType.Margin = new System.Windows.Forms.Padding(4);
            this.cbxDiType.Name = "cbxDiType";
            this.cbxDiType.Size = new System.Drawing.Size(88, 28);
            this.cbxDiType.TabIndex = 4;
            this.cbxDiType.SelectedIndexChanged += new System.EventHandler(this.cbxDiType_SelectedIndexChanged);
            // 
            // diEntry
            // 
            this.diEntry.HideIcon = false;
            this.diEntry.Location = new System.Drawing.Point(113, 52);
            this.diEntry.Margin = new System.Windows.Forms.Padding(0);
            this.diEntry.MaximumSize = new System.Drawing.Size(450, 48);
            this.diEntry.MinimumSize = new System.Drawing.Size(150, 35);
            this.diEntry.Name = "diEntry";
            this.diEntry.ShowArrayIndex = false;
            this.diEntry.ShowField = false;
            this.diEntry.ShowIcon = false;
            this.diEntry.ShowReadOnly = true;
            this.diEntry.ShowStringIndex = false;
            this.diEntry.Size = new System.Drawing.Size(327, 35);
            this.diEntry.TabIndex = 5;
            this.diEntry.WidthOfConstant = 0;
            // 
            // lblDbColType
            // 
            this.lblDbColType.AutoSize = true;
            this.lblDbColType.Location = new System.Drawing.Point(12, 105);
            this.lblDbColType.Name = "lblDbColType";
            this.lblDbColType.Size = new System.Drawing.Size(69, 18);
            this.lblDbColType.TabIndex = 9;
            this.lblDbColType.Text = "DB Type:";
            // 
            // DbFieldSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(455, 131);
            this.Controls.Add(this.lblDbColType);
            this.Controls.Add(this.diEntry);
            this.Controls.Add(this.cbxDiType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbxColumns);
            this.Controls.Add(this.cbxTables);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbFieldSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DbFieldSelector";
            this.Load += new System.EventHandler(this.DbFieldSelector_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbxTables;
        private System.Windows.Forms.ComboBox cbxColumns;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbxDiType;
        private System.Windows.Forms.Label lblDbColType;
    }
}
