namespace LANTALOR.Net.FlowView.BlockDialogs {
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class DlgRunBlock {
    #region Dialog Designer generated code	

    //------------------------------------------------------------------------------
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    //------------------------------------------------------------------------------
    void InitializeComponent() {
      components = new System.ComponentModel.Container();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabExpression = new System.Windows.Forms.TabPage();
      this.listParameters = new System.Windows.Forms.ListBox();
      this.lblParameters = new System.Windows.Forms.Label();
      this.lblError = new System.Windows.Forms.Label();
      this._errorItemEntry = new global::LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
      this.groupArgs = new System.Windows.Forms.GroupBox();
      this.btnBrowseForFile = new System.Windows.Forms.Button();
      this._argsItemEntry = new global::LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
      this.radioArgsConstant = new System.Windows.Forms.RadioButton();
      this.radioArgsArray = new System.Windows.Forms.RadioButton();
      this.radioArgsString = new System.Windows.Forms.RadioButton();
      this.groupProgram = new System.Windows.Forms.GroupBox();
      this.btnBrowseForPath = new System.Windows.Forms.Button();
      this._pathItemEntry = new global::LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
      this.radioPathConstant = new System.Windows.Forms.RadioButton();
      this.radioPathArray = new System.Windows.Forms.RadioButton();
      this.radioPathString = new System.Windows.Forms.RadioButton();
      this.tabProperties = new System.Windows.Forms.TabPage();
	    this.PropertiesControl = new global::LANTALOR.Net.FlowView.BlockDialogs.PropertiesControl();
	    this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnHelp = new System.Windows.Forms.Button();
      this.tabControl.SuspendLayout();
      this.tabExpression.SuspendLayout();
      this.groupArgs.SuspendLayout();
      this.groupProgram.SuspendLayout();
      this.tabProperties.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.Controls.Add(this.tabExpression);
      this.tabControl.Controls.Add(this.tabProperties);
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Margin = new System.Windows.Forms.Padding(4);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(658, 575);
      this.tabControl.TabIndex = 0;
      // 
      // tabExpression
      // 
      this.tabExpression.Controls.Add(this.listParameters);
      this.tabExpression.Controls.Add(this.lblParameters);
      this.tabExpression.Controls.Add(this.lblError);
      this.tabExpression.Controls.Add(this._errorItemEntry);
      this.tabExpression.Controls.Add(this.groupArgs);
      this.tabExpression.Controls.Add(this.groupProgram);
      this.tabExpression.Location = new System.Drawing.Point(4, 27);
      this.tabExpression.Margin = new System.Windows.Forms.Padding(4);
      this.tabExpression.Name = "tabExpression";
      this.tabExpression.Padding = new System.Windows.Forms.Padding(4);
      this.tabExpression.Size = new System.Drawing.Size(650, 544);
      this.tabExpression.TabIndex = 0;
      this.tabExpression.Text = "Expression";
      this.tabExpression.UseVisualStyleBackColor = true;
      // 
      // listParameters
      // 
      this.listParameters.FormattingEnabled = true;
      this.listParameters.ItemHeight = 18;
      this.listParameters.Items.AddRange(new object[] {
            "CREATE_DEFAULT_ERROR_MODE ",
            "CREATE_NEW_CONSOLE        ",
            "CREATE_NEW_PROCESS_GROUP  ",
            "CREATE_SEPARATE_WOW_VDM   ",
            "CREATE_SHARED_WOW_VDM     ",
            "CREATE_SUSPENDED          ",
            "CREATE_UNICODE_ENVIRONMENT",
            "DEBUG_ONLY_THIS_PROCESS   ",
            "DEBUG_PROCESS             ",
            "DETACHED_PROCESS          ",
            "HIGH_PRIORITY_CLASS       ",
            "IDLE_PRIORITY_CLASS       ",
            "NORMAL_PRIORITY_CLASS     ",
            "REALTIME_PRIORITY_CLASS   "});
      this.listParameters.Location = new System.Drawing.Point(27, 258);
      this.listParameters.Margin = new System.Windows.Forms.Padding(4);
      this.listParameters.Name = "listParameters";
      this.listParameters.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listParameters.Size = new System.Drawing.Size(463, 184);
      this.listParameters.TabIndex = 9;
      this.listParameters.SelectedIndexChanged += new System.EventHandler(this.listParameters_SelectedIndexChanged);
      // 
      // lblParameters
      // 
      this.lblParameters.AutoSize = true;
      this.lblParameters.Location = new System.Drawing.Point(22, 235);
      this.lblParameters.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblParameters.Name = "lblParameters";
      this.lblParameters.Size = new System.Drawing.Size(204, 18);
      this.lblParameters.TabIndex = 8;
      this.lblParameters.Text = "Runtime Process Parameters";
      // 
      // lblError
      // 
      this.lblError.AutoSize = true;
      this.lblError.Location = new System.Drawing.Point(21, 460);
      this.lblError.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblError.Name = "lblError";
      this.lblError.Size = new System.Drawing.Size(149, 18);
      this.lblError.TabIndex = 7;
      this.lblError.Text = "Error Value (Number)";
      // 
      // _errorItemEntry
      // 
	    this._errorItemEntry.HideIcon = false;
	    this._errorItemEntry.Location = new System.Drawing.Point(17, 484);
      this._errorItemEntry.Margin = new System.Windows.Forms.Padding(0);
      this._errorItemEntry.MaximumSize = new System.Drawing.Size(450, 48);
      this._errorItemEntry.MinimumSize = new System.Drawing.Size(150, 35);
      this._errorItemEntry.Name = "_errorItemEntry";
      this._errorItemEntry.ShowArrayIndex = false;
      this._errorItemEntry.ShowField = false;
      this._errorItemEntry.ShowIcon = false;
      this._errorItemEntry.ShowReadOnly = true;
      this._errorItemEntry.ShowStringIndex = false;
      this._errorItemEntry.Size = new System.Drawing.Size(450, 35);
      this._errorItemEntry.TabIndex = 6;
      this._errorItemEntry.WidthOfConstant = 0;
      // 
      // groupArgs
      // 
      this.groupArgs.Controls.Add(this.btnBrowseForFile);
      this.groupArgs.Controls.Add(this._argsItemEntry);
      this.groupArgs.Controls.Add(this.radioArgsConstant);
      this.groupArgs.Controls.Add(this.radioArgsArray);
      this.groupArgs.Controls.Add(this.radioArgsString);
      this.groupArgs.Location = new System.Drawing.Point(17, 122);
      this.groupArgs.Margin = new System.Windows.Forms.Padding(4);
      this.groupArgs.Name = "groupArgs";
      this.groupArgs.Padding = new System.Windows.Forms.Padding(4);
      this.groupArgs.Size = new System.Drawing.Size(472, 97);
      this.groupArgs.TabIndex = 1;
      this.groupArgs.TabStop = false;
      this.groupArgs.Text = "Argument (String)";
      // 
      // btnBrowseForFile
      // 
      this.btnBrowseForFile.Location = new System.Drawing.Point(375, 21);
      this.btnBrowseForFile.Margin = new System.Windows.Forms.Padding(0);
      this.btnBrowseForFile.Name = "btnBrowseForFile";
      this.btnBrowseForFile.Size = new System.Drawing.Size(75, 28);
      this.btnBrowseForFile.TabIndex = 6;
      this.btnBrowseForFile.Text = "Browse";
      this.btnBrowseForFile.UseVisualStyleBackColor = true;
      this.btnBrowseForFile.Click += new System.EventHandler(this.btnBrowseForArg_Click);
      // 
      // _argsItemEntry
      // 
	    this._argsItemEntry.HideIcon = false;
	    this._argsItemEntry.Location = new System.Drawing.Point(10, 55);
      this._argsItemEntry.Margin = new System.Windows.Forms.Padding(0);
      this._argsItemEntry.MaximumSize = new System.Drawing.Size(450, 48);
      this._argsItemEntry.MinimumSize = new System.Drawing.Size(150, 35);
      this._argsItemEntry.Name = "_argsItemEntry";
      this._argsItemEntry.ShowArrayIndex = false;
      this._argsItemEntry.ShowField = false;
      this._argsItemEntry.ShowIcon = false;
      this._argsItemEntry.ShowReadOnly = true;
      this._argsItemEntry.ShowStringIndex = false;
      this._argsItemEntry.Size = new System.Drawing.Size(450, 35);
      this._argsItemEntry.TabIndex = 3;
      this._argsItemEntry.WidthOfConstant = 0;
      // 
      // radioArgsConstant
      // 
      this.radioArgsConstant.AutoSize = true;
      this.radioArgsConstant.Location = new System.Drawing.Point(225, 28);
      this.radioArgsConstant.Margin = new System.Windows.Forms.Padding(4);
      this.radioArgsConstant.Name = "radioArgsConstant";
      this.radioArgsConstant.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.radioArgsConstant.Size = new System.Drawing.Size(89, 22);
      this.radioArgsConstant.TabIndex = 5;
      this.radioArgsConstant.Text = "Constant";
      this.radioArgsConstant.UseVisualStyleBackColor = true;
      this.radioArgsConstant.CheckedChanged += new System.EventHandler(this.rbArgsConstant_CheckedChanged);
      // 
      // radioArgsArray
      // 
      this.radioArgsArray.AutoSize = true;
      this.radioArgsArray.Location = new System.Drawing.Point(135, 28);
      this.radioArgsArray.Margin = new System.Windows.Forms.Padding(4);
      this.radioArgsArray.Name = "radioArgsArray";
      this.radioArgsArray.Size = new System.Drawing.Size(63, 22);
      this.radioArgsArray.TabIndex = 4;
      this.radioArgsArray.Text = "Array";
      this.radioArgsArray.UseVisualStyleBackColor = true;
      this.radioArgsArray.CheckedChanged += new System.EventHandler(this.rbArgsArray_CheckedChanged);
      // 
      // radioArgsString
      // 
      this.radioArgsString.AutoSize = true;
      this.radioArgsString.Checked = true;
      this.radioArgsString.Location = new System.Drawing.Point(22, 28);
      this.radioArgsString.Margin = new System.Windows.Forms.Padding(4);
      this.radioArgsString.Name = "radioArgsString";
      this.radioArgsString.Size = new System.Drawing.Size(88, 22);
      this.radioArgsString.TabIndex = 3;
      this.radioArgsString.TabStop = true;
      this.radioArgsString.Text = "DataItem";
      this.radioArgsString.UseVisualStyleBackColor = true;
      this.radioArgsString.CheckedChanged += new System.EventHandler(this.rbArgsString_CheckedChanged);
      // 
      // groupProgram
      // 
      this.groupProgram.Controls.Add(this.btnBrowseForPath);
      this.groupProgram.Controls.Add(this._pathItemEntry);
      this.groupProgram.Controls.Add(this.radioPathConstant);
      this.groupProgram.Controls.Add(this.radioPathArray);
      this.groupProgram.Controls.Add(this.radioPathString);
      this.groupProgram.Location = new System.Drawing.Point(17, 17);
      this.groupProgram.Margin = new System.Windows.Forms.Padding(4);
      this.groupProgram.Name = "groupProgram";
      this.groupProgram.Padding = new System.Windows.Forms.Padding(4);
      this.groupProgram.Size = new System.Drawing.Size(472, 97);
      this.groupProgram.TabIndex = 0;
      this.groupProgram.TabStop = false;
      this.groupProgram.Text = "Program Path (String)";
      // 
      // btnBrowseForPath
      // 
      this.btnBrowseForPath.Location = new System.Drawing.Point(375, 20);
      this.btnBrowseForPath.Margin = new System.Windows.Forms.Padding(0);
      this.btnBrowseForPath.Name = "btnBrowseForPath";
      this.btnBrowseForPath.Size = new System.Drawing.Size(75, 28);
      this.btnBrowseForPath.TabIndex = 3;
      this.btnBrowseForPath.Text = "Browse";
      this.btnBrowseForPath.UseVisualStyleBackColor = true;
      this.btnBrowseForPath.Click += new System.EventHandler(this.btnBrowseForPath_Click);
      // 
      // _pathItemEntry
      // 
	    this._pathItemEntry.HideIcon = false;
	    this._pathItemEntry.Location = new System.Drawing.Point(8, 53);
      this._pathItemEntry.Margin = new System.Windows.Forms.Padding(0);
      this._pathItemEntry.MaximumSize = new System.Drawing.Size(450, 48);
      this._pathItemEntry.MinimumSize = new System.Drawing.Size(150, 35);
      this._pathItemEntry.Name = "_pathItemEntry";
      this._pathItemEntry.ShowArrayIndex = false;
      this._pathItemEntry.ShowField = false;
      this._pathItemEntry.ShowIcon = false;
      this._pathItemEntry.ShowReadOnly = true;
      this._pathItemEntry.ShowStringIndex = false;
      this._pathItemEntry.Size = new System.Drawing.Size(450, 35);
      this._pathItemEntry.TabIndex = 2;
      this._pathItemEntry.WidthOfConstant = 0;
      // 
      // radioPathConstant
      // 
      this.radioPathConstant.AutoSize = true;
      this.radioPathConstant.Location = new System.Drawing.Point(225, 25);
      this.radioPathConstant.Margin = new System.Windows.Forms.Padding(4);
      this.radioPathConstant.Name = "radioPathConstant";
      this.radioPathConstant.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.radioPathConstant.Size = new System.Drawing.Size(89, 22);
      this.radioPathConstant.TabIndex = 2;
      this.radioPathConstant.Text = "Constant";
      this.radioPathConstant.UseVisualStyleBackColor = true;
      this.radioPathConstant.CheckedChanged += new System.EventHandler(this.rbPathConstant_CheckedChanged);
      // 
      // radioPathArray
      // 
      this.radioPathArray.AutoSize = true;
      this.radioPathArray.Location = new System.Drawing.Point(135, 25);
      this.radioPathArray.Margin = new System.Windows.Forms.Padding(4);
      this.radioPathArray.Name = "radioPathArray";
      this.radioPathArray.Size = new System.Drawing.Size(63, 22);
      this.radioPathArray.TabIndex = 1;
      this.radioPathArray.Text = "Array";
      this.radioPathArray.UseVisualStyleBackColor = true;
      this.radioPathArray.CheckedChanged += new System.EventHandler(this.rbPathArray_CheckedChanged);
      // 
      // radioPathString
      // 
      this.radioPathString.AutoSize = true;
      this.radioPathString.Checked = true;
      this.radioPathString.Location = new System.Drawing.Point(22, 25);
      this.radioPathString.Margin = new System.Windows.Forms.Padding(4);
      this.radioPathString.Name = "radioPathString";
      this.radioPathString.Size = new System.Drawing.Size(88, 22);
      this.radioPathString.TabIndex = 0;
      this.radioPathString.TabStop = true;
      this.radioPathString.Text = "DataItem";
      this.radioPathString.UseVisualStyleBackColor = true;
      this.radioPathString.CheckedChanged += new System.EventHandler(this.rbPathString_CheckedChanged);
      // 
      // tabProperties
      // 
      this.tabProperties.Controls.Add(this.PropertiesControl);
      this.tabProperties.Location = new System.Drawing.Point(4, 25);
      this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
      this.tabProperties.Name = "tabProperties";
      this.tabProperties.Padding = new System.Windows.Forms.Padding(4);
      this.tabProperties.Size = new System.Drawing.Size(650, 546);
      this.tabProperties.TabIndex = 1;
      this.tabProperties.Text = "Properties";
      this.tabProperties.UseVisualStyleBackColor = true;
      // 
      // PropertiesControl
      // 
      this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
      this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4);
      this.PropertiesControl.Name = "PropertiesControl";
      this.PropertiesControl.Size = new System.Drawing.Size(642, 538);
      this.PropertiesControl.TabIndex = 0;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(298, 604);
      this.btnOK.Margin = new System.Windows.Forms.Padding(4);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(112, 32);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(420, 604);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(112, 32);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnHelp.Enabled = false;
      this.btnHelp.Location = new System.Drawing.Point(541, 604);
      this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(112, 32);
      this.btnHelp.TabIndex = 3;
      this.btnHelp.Text = "Help";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
      // 
      // DlgRunBlock
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(672, 652);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.tabControl);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MinimumSize = new System.Drawing.Size(690, 699);
      this.Name = "DlgRunBlock";
      this.Text = "Run Program Block";
      this.tabControl.ResumeLayout(false);
      this.tabExpression.ResumeLayout(false);
      this.tabExpression.PerformLayout();
      this.groupArgs.ResumeLayout(false);
      this.groupArgs.PerformLayout();
      this.groupProgram.ResumeLayout(false);
      this.groupProgram.PerformLayout();
      this.tabProperties.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #region Member Variable Declarations 

    System.Windows.Forms.TabControl tabControl;
    System.Windows.Forms.TabPage tabExpression;
    System.Windows.Forms.TabPage tabProperties;

    PropertiesControl PropertiesControl;

		System.Windows.Forms.Button btnOK;
    System.Windows.Forms.Button btnCancel;
    System.Windows.Forms.Button btnHelp;

    System.Windows.Forms.ListBox listParameters;
    System.Windows.Forms.Label lblParameters;
    System.Windows.Forms.Label lblError;
    DataItemEntry _errorItemEntry;

    System.Windows.Forms.GroupBox groupArgs;
    DataItemEntry _argsItemEntry;
    System.Windows.Forms.RadioButton radioArgsConstant;
    System.Windows.Forms.RadioButton radioArgsArray;
    System.Windows.Forms.RadioButton radioArgsString;

    System.Windows.Forms.GroupBox groupProgram;
    DataItemEntry _pathItemEntry;
    System.Windows.Forms.RadioButton radioPathConstant;
    System.Windows.Forms.RadioButton radioPathArray;
    System.Windows.Forms.RadioButton radioPathString;
    System.Windows.Forms.Button btnBrowseForPath;
    System.Windows.Forms.Button btnBrowseForFile;

    //---------------------------------------------------------------------------
    System.ComponentModel.IContainer components = null;
    #endregion
  }
}
