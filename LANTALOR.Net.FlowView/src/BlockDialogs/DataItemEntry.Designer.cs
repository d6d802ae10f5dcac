namespace LANTALOR.Net.FlowView.BlockDialogs
{
    partial class DataItemEntry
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataItemEntry));
            this._dataEntryTextBox = new System.Windows.Forms.TextBox();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._editMenuArrayIndex = new System.Windows.Forms.ToolStripMenuItem();
            this._editMenuStringIndex = new System.Windows.Forms.ToolStripMenuItem();
            this._editMenuField = new System.Windows.Forms.ToolStripMenuItem();
            this._browseButton = new System.Windows.Forms.Button();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _dataEntryTextBox
            // 
            this._dataEntryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dataEntryTextBox.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this._dataEntryTextBox.ContextMenuStrip = this._contextMenu;
            this._dataEntryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._dataEntryTextBox.Location = new System.Drawing.Point(4, 0);
            this._dataEntryTextBox.Margin = new System.Windows.Forms.Padding(0);
            this._dataEntryTextBox.Name = "_dataEntryTextBox";
            this._dataEntryTextBox.Size = new System.Drawing.Size(269, 22);
            this._dataEntryTextBox.TabIndex = 0;
            this._dataEntryTextBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataEntry_MouseClick);
            this._dataEntryTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataEntry_KeyDown);
            this._dataEntryTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DataEntry_KeyPress);
            this._dataEntryTextBox.Leave += new System.EventHandler(this.DataEntry_Leave);
            this._dataEntryTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DataEntry_MouseDoubleClick);
            // 
            // _contextMenu
            // 
            this._contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._editMenuArrayIndex,
            this._editMenuStringIndex,
            this._editMenuField});
            this._contextMenu.Name = "_contextMenu";
            this._contextMenu.Size = new System.Drawing.Size(161, 70);
            // 
            // _editMenuArrayIndex
            // 
            this._editMenuArrayIndex.Name = "_editMenuArrayIndex";
            this._editMenuArrayIndex.Size = new System.Drawing.Size(160, 22);
            this._editMenuArrayIndex.Text = "Edit Array Index";
            this._editMenuArrayIndex.Click += new System.EventHandler(this.ArrayIndexMenu_Click);
            // 
            // _editMenuStringIndex
            // 
            this._editMenuStringIndex.Name = "_editMenuStringIndex";
            this._editMenuStringIndex.Size = new System.Drawing.Size(160, 22);
            this._editMenuStringIndex.Text = "Edit String Index";
            this._editMenuStringIndex.Click += new System.EventHandler(this.StringIndexMenu_Click);
            // 
            // _editMenuField
            // 
            this._editMenuField.Name = "_editMenuField";
            this._editMenuField.Size = new System.Drawing.Size(160, 22);
            this._editMenuField.Text = "Edit Field";
            this._editMenuField.Click += new System.EventHandler(this.FieldMenu_Click);
            // 
            // _browseButton
            // 
            this._browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseButton.Image = global::LANTALOR.Net.FlowView.FlowChart_Resources.Browse;
            this._browseButton.Location = new System.Drawing.Point(276, 0);
            this._browseButton.Margin = new System.Windows.Forms.Padding(0);
            this._browseButton.Name = "_browseButton";
            this._browseButton.Size = new System.Drawing.Size(20, 18);
            this._browseButton.TabIndex = 1;
            this._browseButton.UseVisualStyleBackColor = true;
            this._browseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(4, 1);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(16, 21);
            this.picIcon.TabIndex = 2;
            this.picIcon.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DataItemGlobal.bmp");
            this.imageList1.Images.SetKeyName(1, "DataItemParam.bmp");
            this.imageList1.Images.SetKeyName(2, "DataItemLocal.bmp");
            // 
            // DataItemEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this._contextMenu;
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this._browseButton);
            this.Controls.Add(this._dataEntryTextBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(300, 35);
            this.MinimumSize = new System.Drawing.Size(100, 25);
            this.Name = "DataItemEntry";
            this.Size = new System.Drawing.Size(300, 25);
            this.Load += new System.EventHandler(this.DataItemEntry_Load);
            this._contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox _dataEntryTextBox;
        private System.Windows.Forms.Button _browseButton;
        private System.Windows.Forms.ContextMenuStrip _contextMenu;
        private System.Windows.Forms.ToolStripMenuItem _editMenuArrayIndex;
        private System.Windows.Forms.ToolStripMenuItem _editMenuField;
        private System.Windows.Forms.ToolStripMenuItem _editMenuStringIndex;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.ImageList imageList1;

    }
}
