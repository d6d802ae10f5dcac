namespace DALSALIA
{
  partial class ProjectMessages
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
      this._messagesTabControl = new System.Windows.Forms.TabControl();
      this.tabBuild = new System.Windows.Forms.TabPage();
      this.btnShowAll = new System.Windows.Forms.Button();
      this.btnShowMessages = new System.Windows.Forms.Button();
      this.btnShowErrors = new System.Windows.Forms.Button();
      this.btnShowWarnings = new System.Windows.Forms.Button();
      this._buildGrid = new System.Windows.Forms.DataGridView();
      this.tabXRef = new System.Windows.Forms.TabPage();
      this.XrefGridControl = new XRefGridControl();
      this.tabOutput = new System.Windows.Forms.TabPage();
      this._messagesTextBox = new System.Windows.Forms.RichTextBox();
      this._messagesTabControl.SuspendLayout();
      this.tabBuild.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._buildGrid)).BeginInit();
      this.tabXRef.SuspendLayout();
      this.tabOutput.SuspendLayout();
      this.SuspendLayout();
      // 
      // _messagesTabControl
      // 
      this._messagesTabControl.Controls.Add(this.tabBuild);
      this._messagesTabControl.Controls.Add(this.tabXRef);
      this._messagesTabControl.Controls.Add(this.tabOutput);
      this._messagesTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._messagesTabControl.Location = new System.Drawing.Point(0, 0);
      this._messagesTabControl.Margin = new System.Windows.Forms.Padding(0);
      this._messagesTabControl.Name = "_messagesTabControl";
      this._messagesTabControl.SelectedIndex = 0;
      this._messagesTabControl.Size = new System.Drawing.Size(548, 239);
      this._messagesTabControl.TabIndex = 0;
      // 
      // tabBuild
      // 
      this.tabBuild.BackColor = System.Drawing.Color.Transparent;
      this.tabBuild.Controls.Add(this.btnShowAll);
      this.tabBuild.Controls.Add(this.btnShowMessages);
      this.tabBuild.Controls.Add(this.btnShowErrors);
      this.tabBuild.Controls.Add(this.btnShowWarnings);
      this.tabBuild.Controls.Add(this._buildGrid);
      this.tabBuild.Location = new System.Drawing.Point(4, 25);
      this.tabBuild.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tabBuild.Name = "tabBuild";
      this.tabBuild.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tabBuild.Size = new System.Drawing.Size(540, 210);
      this.tabBuild.TabIndex = 0;
      this.tabBuild.Text = "Build";
      // 
      // btnShowAll
      // 
      this.btnShowAll.Location = new System.Drawing.Point(8, 4);
      this.btnShowAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btnShowAll.Name = "btnShowAll";
      this.btnShowAll.Size = new System.Drawing.Size(35, 28);
      this.btnShowAll.TabIndex = 4;
      this.btnShowAll.Text = "All";
      this.btnShowAll.UseVisualStyleBackColor = true;
      this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
      // 
      // btnShowMessages
      // 
      this.btnShowMessages.Location = new System.Drawing.Point(235, 4);
      this.btnShowMessages.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btnShowMessages.Name = "btnShowMessages";
      this.btnShowMessages.Size = new System.Drawing.Size(84, 28);
      this.btnShowMessages.TabIndex = 3;
      this.btnShowMessages.Text = "Messages";
      this.btnShowMessages.UseVisualStyleBackColor = true;
      this.btnShowMessages.Click += new System.EventHandler(this.ShowMessagesButton_Click);
      // 
      // btnShowErrors
      // 
      this.btnShowErrors.BackColor = System.Drawing.Color.Transparent;
      this.btnShowErrors.Location = new System.Drawing.Point(51, 4);
      this.btnShowErrors.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btnShowErrors.Name = "btnShowErrors";
      this.btnShowErrors.Size = new System.Drawing.Size(84, 28);
      this.btnShowErrors.TabIndex = 2;
      this.btnShowErrors.Text = "Errors";
      this.btnShowErrors.UseVisualStyleBackColor = false;
      this.btnShowErrors.Click += new System.EventHandler(this.ShowErrorsButton_Click);
      // 
      // btnShowWarnings
      // 
      this.btnShowWarnings.Location = new System.Drawing.Point(143, 4);
      this.btnShowWarnings.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.btnShowWarnings.Name = "btnShowWarnings";
      this.btnShowWarnings.Size = new System.Drawing.Size(84, 28);
      this.btnShowWarnings.TabIndex = 1;
      this.btnShowWarnings.Text = "Warnings";
      this.btnShowWarnings.UseVisualStyleBackColor = true;
      this.btnShowWarnings.Click += new System.EventHandler(this.ShowWarningsButton_Click);
      // 
      // _buildGrid
      // 
      this._buildGrid.AllowUserToAddRows = false;
      this._buildGrid.AllowUserToDeleteRows = false;
      this._buildGrid.AllowUserToResizeRows = false;
      this._buildGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._buildGrid.BackgroundColor = System.Drawing.SystemColors.Control;
      this._buildGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._buildGrid.Location = new System.Drawing.Point(4, 39);
      this._buildGrid.Margin = new System.Windows.Forms.Padding(0);
      this._buildGrid.Name = "_buildGrid";
      this._buildGrid.RowHeadersVisible = false;
      this._buildGrid.RowHeadersWidth = 51;
      this._buildGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this._buildGrid.Size = new System.Drawing.Size(529, 164);
      this._buildGrid.TabIndex = 0;
      this._buildGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.BuildGrid_CellDoubleClick);
      this._buildGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.BuildGrid_CellFormatting);
      this._buildGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.BuildGrid_DataError);
      // 
      // tabXRef
      // 
      this.tabXRef.BackColor = System.Drawing.Color.Transparent;
      this.tabXRef.Controls.Add(this.XrefGridControl);
      this.tabXRef.Location = new System.Drawing.Point(4, 25);
      this.tabXRef.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tabXRef.Name = "tabXRef";
      this.tabXRef.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tabXRef.Size = new System.Drawing.Size(540, 210);
      this.tabXRef.TabIndex = 1;
      this.tabXRef.Text = "XRef";
      // 
      // XrefGridControl
      // 
      this.XrefGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.XrefGridControl.Location = new System.Drawing.Point(4, 4);
      this.XrefGridControl.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
      this.XrefGridControl.Name = "XrefGridControl";
      this.XrefGridControl.Size = new System.Drawing.Size(532, 202);
      this.XrefGridControl.TabIndex = 5;
      // 
      // tabOutput
      // 
      this.tabOutput.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.tabOutput.Controls.Add(this._messagesTextBox);
      this.tabOutput.Location = new System.Drawing.Point(4, 25);
      this.tabOutput.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.tabOutput.Name = "tabOutput";
      this.tabOutput.Size = new System.Drawing.Size(540, 210);
      this.tabOutput.TabIndex = 2;
      this.tabOutput.Text = "Output";
      // 
      // _messagesTextBox
      // 
      this._messagesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._messagesTextBox.Location = new System.Drawing.Point(0, 0);
      this._messagesTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._messagesTextBox.Name = "_messagesTextBox";
      this._messagesTextBox.Size = new System.Drawing.Size(540, 210);
      this._messagesTextBox.TabIndex = 0;
      this._messagesTextBox.Text = "";
      // 
      // ProjectMessages
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this._messagesTabControl);
      this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.Name = "ProjectMessages";
      this.Size = new System.Drawing.Size(548, 239);
      this._messagesTabControl.ResumeLayout(false);
      this.tabBuild.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._buildGrid)).EndInit();
      this.tabXRef.ResumeLayout(false);
      this.tabOutput.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl _messagesTabControl;
    private System.Windows.Forms.TabPage tabBuild;
    private System.Windows.Forms.TabPage tabXRef;
    private System.Windows.Forms.DataGridView _buildGrid;
    private System.Windows.Forms.TabPage tabOutput;
    private System.Windows.Forms.Button btnShowErrors;
    private System.Windows.Forms.Button btnShowWarnings;
    private System.Windows.Forms.Button btnShowMessages;
    private System.Windows.Forms.RichTextBox _messagesTextBox;
    private System.Windows.Forms.Button btnShowAll;
    private XRefGridControl XrefGridControl;
  }
}
