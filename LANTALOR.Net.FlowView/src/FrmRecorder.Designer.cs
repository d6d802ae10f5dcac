namespace LANTALOR.Net.FlowView {
    partial class FrmRecorder {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.btnUnDo = new System.Windows.Forms.Button();
            this.btnReDo = new System.Windows.Forms.Button();
            this.btnExpand = new System.Windows.Forms.Button();
            this.chkAutoExpand = new System.Windows.Forms.CheckBox();
            this.lblUnDo = new System.Windows.Forms.Label();
            this.lblReDo = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeUnDo = new System.Windows.Forms.TreeView();
            this.treeReDo = new System.Windows.Forms.TreeView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUnDo
            // 
            this.btnUnDo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnUnDo.Location = new System.Drawing.Point(387, 12);
            this.btnUnDo.Name = "btnUnDo";
            this.btnUnDo.Size = new System.Drawing.Size(75, 23);
            this.btnUnDo.TabIndex = 0;
            this.btnUnDo.Text = "Undo >>";
            this.btnUnDo.UseVisualStyleBackColor = true;
            this.btnUnDo.Click += new System.EventHandler(this.btnUnDo_Click);
            // 
            // btnReDo
            // 
            this.btnReDo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnReDo.Location = new System.Drawing.Point(468, 12);
            this.btnReDo.Name = "btnReDo";
            this.btnReDo.Size = new System.Drawing.Size(75, 23);
            this.btnReDo.TabIndex = 1;
            this.btnReDo.Text = " <<Redo";
            this.btnReDo.UseVisualStyleBackColor = true;
            this.btnReDo.Click += new System.EventHandler(this.btnReDo_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpand.Location = new System.Drawing.Point(770, 12);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(58, 23);
            this.btnExpand.TabIndex = 4;
            this.btnExpand.Text = "Expand";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // chkAutoExpand
            // 
            this.chkAutoExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAutoExpand.AutoSize = true;
            this.chkAutoExpand.Location = new System.Drawing.Point(834, 16);
            this.chkAutoExpand.Name = "chkAutoExpand";
            this.chkAutoExpand.Size = new System.Drawing.Size(84, 17);
            this.chkAutoExpand.TabIndex = 5;
            this.chkAutoExpand.Text = "AutoExpand";
            this.chkAutoExpand.UseVisualStyleBackColor = true;
            this.chkAutoExpand.CheckedChanged += new System.EventHandler(this.chkAutoExpand_CheckedChanged);
            // 
            // lblUnDo
            // 
            this.lblUnDo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUnDo.AutoSize = true;
            this.lblUnDo.Location = new System.Drawing.Point(3, 270);
            this.lblUnDo.Name = "lblUnDo";
            this.lblUnDo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUnDo.Size = new System.Drawing.Size(35, 13);
            this.lblUnDo.TabIndex = 6;
            this.lblUnDo.Text = "label1";
            // 
            // lblReDo
            // 
            this.lblReDo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReDo.AutoSize = true;
            this.lblReDo.Location = new System.Drawing.Point(3, 270);
            this.lblReDo.Name = "lblReDo";
            this.lblReDo.Size = new System.Drawing.Size(35, 13);
            this.lblReDo.TabIndex = 7;
            this.lblReDo.Text = "label2";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(12, 43);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeUnDo);
            this.splitContainer1.Panel1.Controls.Add(this.lblUnDo);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeReDo);
            this.splitContainer1.Panel2.Controls.Add(this.lblReDo);
            this.splitContainer1.Size = new System.Drawing.Size(906, 292);
            this.splitContainer1.SplitterDistance = 453;
            this.splitContainer1.TabIndex = 8;
            // 
            // treeUnDo
            // 
            this.treeUnDo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeUnDo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeUnDo.Location = new System.Drawing.Point(0, 0);
            this.treeUnDo.Name = "treeUnDo";
            this.treeUnDo.Size = new System.Drawing.Size(451, 267);
            this.treeUnDo.TabIndex = 4;
            // 
            // treeReDo
            // 
            this.treeReDo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeReDo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeReDo.Location = new System.Drawing.Point(0, 0);
            this.treeReDo.Name = "treeReDo";
            this.treeReDo.Size = new System.Drawing.Size(449, 267);
            this.treeReDo.TabIndex = 3;
            // 
            // FrmRecorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 347);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.chkAutoExpand);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.btnReDo);
            this.Controls.Add(this.btnUnDo);
            this.MinimumSize = new System.Drawing.Size(190, 280);
            this.Name = "FrmRecorder";
            this.Text = "Recorder";
            this.Load += new System.EventHandler(this.FrmRecorder_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmRecorder_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnUnDo;
        private System.Windows.Forms.Button btnReDo;
        private System.Windows.Forms.Button btnExpand;
        private System.Windows.Forms.CheckBox chkAutoExpand;
        private System.Windows.Forms.Label lblUnDo;
        private System.Windows.Forms.Label lblReDo;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeUnDo;
        private System.Windows.Forms.TreeView treeReDo;
    }
}
