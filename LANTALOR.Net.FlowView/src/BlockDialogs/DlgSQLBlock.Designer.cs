using LANTALOR.Net.DataWorks;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    partial class DlgSQLBlock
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabExpression = new System.Windows.Forms.TabPage();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblConnected = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.lblTables = new System.Windows.Forms.Label();
            this.chkListTables = new System.Windows.Forms.CheckedListBox();
            this.groupQueryType = new System.Windows.Forms.GroupBox();
            this.cbxSelectType = new System.Windows.Forms.ComboBox();
            this.lblSelectType = new System.Windows.Forms.Label();
            this.radioInsertQuery = new System.Windows.Forms.RadioButton();
            this.radioUpdateQuery = new System.Windows.Forms.RadioButton();
            this.radioDeleteQuery = new System.Windows.Forms.RadioButton();
            this.radioFreeFormQuery = new System.Windows.Forms.RadioButton();
            this.radioSelectQuery = new System.Windows.Forms.RadioButton();
            this.diEntryResultString = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.diEntryResultNumber = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.diEntryInProcessFlag = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblInProcessFlag = new System.Windows.Forms.Label();
            this.lblResultString = new System.Windows.Forms.Label();
            this.lblResultNumber = new System.Windows.Forms.Label();
            this.tabMapping = new System.Windows.Forms.TabPage();
            this.lblMappingGrid = new System.Windows.Forms.Label();
            this.txtMappingGrid = new System.Windows.Forms.TextBox();
            this.diSelectIndex = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblSelectIndex = new System.Windows.Forms.Label();
            this.gridMapping = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingFieldType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabWhere = new System.Windows.Forms.TabPage();
            this.txtWhereGrid = new System.Windows.Forms.TextBox();
            this.diWhereIndex = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.label1 = new System.Windows.Forms.Label();
            this.gridWhere = new System.Windows.Forms.DataGridView();
            this.WhereIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WhereField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WhereOperator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.WhereTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WhereAndOr = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabOrder = new System.Windows.Forms.TabPage();
            this.txtOrderGrid = new System.Windows.Forms.TextBox();
            this.gridOrder = new System.Windows.Forms.DataGridView();
            this.Sequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SortFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SortOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabStatement = new System.Windows.Forms.TabPage();
            this.textConnectionString = new System.Windows.Forms.TextBox();
            this.textSqlStatement = new System.Windows.Forms.TextBox();
            this.btnChangeDB = new System.Windows.Forms.Button();
            this.txtDataSource = new System.Windows.Forms.TextBox();
            this.txtQueryName = new System.Windows.Forms.TextBox();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.PropertiesControl = new LANTALOR.Net.FlowView.BlockDialogs.PropertiesControl();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabExpression.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupQueryType.SuspendLayout();
            this.tabMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).BeginInit();
            this.tabWhere.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhere)).BeginInit();
            this.tabOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
            this.tabStatement.SuspendLayout();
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
            this.tabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(891, 657);
            this.tabControl.TabIndex = 0;
            // 
            // tabExpression
            // 
            this.tabExpression.BackColor = System.Drawing.SystemColors.Control;
            this.tabExpression.Controls.Add(this.btnConnect);
            this.tabExpression.Controls.Add(this.lblConnected);
            this.tabExpression.Controls.Add(this.tabControl1);
            this.tabExpression.Controls.Add(this.btnChangeDB);
            this.tabExpression.Controls.Add(this.txtDataSource);
            this.tabExpression.Controls.Add(this.txtQueryName);
            this.tabExpression.Controls.Add(this.lblDataSource);
            this.tabExpression.Controls.Add(this.lblName);
            this.tabExpression.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabExpression.Location = new System.Drawing.Point(4, 27);
            this.tabExpression.Margin = new System.Windows.Forms.Padding(4);
            this.tabExpression.Name = "tabExpression";
            this.tabExpression.Padding = new System.Windows.Forms.Padding(4);
            this.tabExpression.Size = new System.Drawing.Size(883, 626);
            this.tabExpression.TabIndex = 0;
            this.tabExpression.Text = "Expression";
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnConnect.Location = new System.Drawing.Point(756, 10);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(112, 35);
            this.btnConnect.TabIndex = 4;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.Connect_Click);
            // 
            // lblConnected
            // 
            this.lblConnected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConnected.AutoSize = true;
            this.lblConnected.Location = new System.Drawing.Point(606, 17);
            this.lblConnected.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblConnected.Name = "lblConnected";
            this.lblConnected.Size = new System.Drawing.Size(112, 18);
            this.lblConnected.TabIndex = 14;
            this.lblConnected.Text = "(not connected)";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabMapping);
            this.tabControl1.Controls.Add(this.tabWhere);
            this.tabControl1.Controls.Add(this.tabOrder);
            this.tabControl1.Controls.Add(this.tabStatement);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabControl1.Location = new System.Drawing.Point(12, 97);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(856, 529);
            this.tabControl1.TabIndex = 13;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabGeneral.Controls.Add(this.lblTables);
            this.tabGeneral.Controls.Add(this.chkListTables);
            this.tabGeneral.Controls.Add(this.groupQueryType);
            this.tabGeneral.Controls.Add(this.diEntryResultString);
            this.tabGeneral.Controls.Add(this.diEntryResultNumber);
            this.tabGeneral.Controls.Add(this.diEntryInProcessFlag);
            this.tabGeneral.Controls.Add(this.lblInProcessFlag);
            this.tabGeneral.Controls.Add(this.lblResultString);
            this.tabGeneral.Controls.Add(this.lblResultNumber);
            this.tabGeneral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabGeneral.Location = new System.Drawing.Point(4, 27);
            this.tabGeneral.Margin = new System.Windows.Forms.Padding(4);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(4);
            this.tabGeneral.Size = new System.Drawing.Size(848, 498);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // lblTables
            // 
            this.lblTables.AutoSize = true;
            this.lblTables.Location = new System.Drawing.Point(574, 8);
            this.lblTables.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTables.Name = "lblTables";
            this.lblTables.Size = new System.Drawing.Size(56, 18);
            this.lblTables.TabIndex = 14;
            this.lblTables.Text = "Tables:";
            // 
            // chkListTables
            // 
            this.chkListTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkListTables.CheckOnClick = true;
            this.chkListTables.FormattingEnabled = true;
            this.chkListTables.Location = new System.Drawing.Point(542, 56);
            this.chkListTables.Margin = new System.Windows.Forms.Padding(4);
            this.chkListTables.Name = "chkListTables";
            this.chkListTables.Size = new System.Drawing.Size(295, 422);
            this.chkListTables.Sorted = true;
            this.chkListTables.TabIndex = 13;
            this.chkListTables.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkListTables_Click);
            // 
            // groupQueryType
            // 
            this.groupQueryType.Controls.Add(this.cbxSelectType);
            this.groupQueryType.Controls.Add(this.lblSelectType);
            this.groupQueryType.Controls.Add(this.radioInsertQuery);
            this.groupQueryType.Controls.Add(this.radioUpdateQuery);
            this.groupQueryType.Controls.Add(this.radioDeleteQuery);
            this.groupQueryType.Controls.Add(this.radioFreeFormQuery);
            this.groupQueryType.Controls.Add(this.radioSelectQuery);
            this.groupQueryType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.groupQueryType.Location = new System.Drawing.Point(17, 8);
            this.groupQueryType.Margin = new System.Windows.Forms.Padding(4);
            this.groupQueryType.Name = "groupQueryType";
            this.groupQueryType.Padding = new System.Windows.Forms.Padding(4);
            this.groupQueryType.Size = new System.Drawing.Size(494, 228);
            this.groupQueryType.TabIndex = 5;
            this.groupQueryType.TabStop = false;
            this.groupQueryType.Text = "Query Type";
            // 
            // cbxSelectType
            // 
            this.cbxSelectType.FormattingEnabled = true;
            this.cbxSelectType.Items.AddRange(new object[] {
            "Get single record",
            "Get multiple records",
            "Refresh existing recordset",
            "Close existing recordset",
            "Get first record",
            "Get previous record",
            "Get next record",
            "Get last record"});
            this.cbxSelectType.Location = new System.Drawing.Point(116, 61);
            this.cbxSelectType.Name = "cbxSelectType";
            this.cbxSelectType.Size = new System.Drawing.Size(340, 26);
            this.cbxSelectType.TabIndex = 6;
            this.cbxSelectType.SelectedIndexChanged += new System.EventHandler(this.cbxSelectType_SelectedIndexChanged);
            // 
            // lblSelectType
            // 
            this.lblSelectType.AutoSize = true;
            this.lblSelectType.Location = new System.Drawing.Point(37, 64);
            this.lblSelectType.Name = "lblSelectType";
            this.lblSelectType.Size = new System.Drawing.Size(40, 18);
            this.lblSelectType.TabIndex = 5;
            this.lblSelectType.Text = "Type";
            // 
            // radioInsertQuery
            // 
            this.radioInsertQuery.AutoSize = true;
            this.radioInsertQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.radioInsertQuery.Location = new System.Drawing.Point(8, 97);
            this.radioInsertQuery.Margin = new System.Windows.Forms.Padding(4);
            this.radioInsertQuery.Name = "radioInsertQuery";
            this.radioInsertQuery.Size = new System.Drawing.Size(215, 25);
            this.radioInsertQuery.TabIndex = 4;
            this.radioInsertQuery.Text = "INSERT (Put data in DB)";
            this.radioInsertQuery.UseVisualStyleBackColor = true;
            this.radioInsertQuery.CheckedChanged += new System.EventHandler(this.radioQueryType_CheckChanged);
            // 
            // radioUpdateQuery
            // 
            this.radioUpdateQuery.AutoSize = true;
            this.radioUpdateQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.radioUpdateQuery.Location = new System.Drawing.Point(8, 128);
            this.radioUpdateQuery.Margin = new System.Windows.Forms.Padding(4);
            this.radioUpdateQuery.Name = "radioUpdateQuery";
            this.radioUpdateQuery.Size = new System.Drawing.Size(246, 25);
            this.radioUpdateQuery.TabIndex = 3;
            this.radioUpdateQuery.Text = "UPDATE (Modify data in DB)";
            this.radioUpdateQuery.UseVisualStyleBackColor = true;
            this.radioUpdateQuery.CheckedChanged += new System.EventHandler(this.radioQueryType_CheckChanged);
            // 
            // radioDeleteQuery
            // 
            this.radioDeleteQuery.AutoSize = true;
            this.radioDeleteQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.radioDeleteQuery.Location = new System.Drawing.Point(8, 161);
            this.radioDeleteQuery.Margin = new System.Windows.Forms.Padding(4);
            this.radioDeleteQuery.Name = "radioDeleteQuery";
            this.radioDeleteQuery.Size = new System.Drawing.Size(280, 25);
            this.radioDeleteQuery.TabIndex = 2;
            this.radioDeleteQuery.Text = "DELETE (Remove data from DB)";
            this.radioDeleteQuery.UseVisualStyleBackColor = true;
            this.radioDeleteQuery.CheckedChanged += new System.EventHandler(this.radioQueryType_CheckChanged);
            // 
            // radioFreeFormQuery
            // 
            this.radioFreeFormQuery.AutoSize = true;
            this.radioFreeFormQuery.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.radioFreeFormQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.radioFreeFormQuery.Location = new System.Drawing.Point(8, 192);
            this.radioFreeFormQuery.Margin = new System.Windows.Forms.Padding(4);
            this.radioFreeFormQuery.Name = "radioFreeFormQuery";
            this.radioFreeFormQuery.Size = new System.Drawing.Size(181, 25);
            this.radioFreeFormQuery.TabIndex = 1;
            this.radioFreeFormQuery.Text = "Freeform Statement";
            this.radioFreeFormQuery.UseVisualStyleBackColor = false;
            this.radioFreeFormQuery.CheckedChanged += new System.EventHandler(this.radioQueryType_CheckChanged);
            // 
            // radioSelectQuery
            // 
            this.radioSelectQuery.AutoSize = true;
            this.radioSelectQuery.Checked = true;
            this.radioSelectQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.radioSelectQuery.Location = new System.Drawing.Point(8, 28);
            this.radioSelectQuery.Margin = new System.Windows.Forms.Padding(4);
            this.radioSelectQuery.Name = "radioSelectQuery";
            this.radioSelectQuery.Size = new System.Drawing.Size(244, 25);
            this.radioSelectQuery.TabIndex = 0;
            this.radioSelectQuery.TabStop = true;
            this.radioSelectQuery.Text = "SELECT (Get data from DB)";
            this.radioSelectQuery.UseVisualStyleBackColor = true;
            this.radioSelectQuery.CheckedChanged += new System.EventHandler(this.radioQueryType_CheckChanged);
            // 
            // diEntryResultString
            // 
            this.diEntryResultString.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.diEntryResultString.HideIcon = false;
            this.diEntryResultString.Location = new System.Drawing.Point(57, 432);
            this.diEntryResultString.Margin = new System.Windows.Forms.Padding(0);
            this.diEntryResultString.MaximumSize = new System.Drawing.Size(450, 48);
            this.diEntryResultString.MinimumSize = new System.Drawing.Size(150, 35);
            this.diEntryResultString.Name = "diEntryResultString";
            this.diEntryResultString.ShowArrayIndex = false;
            this.diEntryResultString.ShowField = false;
            this.diEntryResultString.ShowIcon = false;
            this.diEntryResultString.ShowReadOnly = true;
            this.diEntryResultString.ShowStringIndex = false;
            this.diEntryResultString.Size = new System.Drawing.Size(450, 35);
            this.diEntryResultString.TabIndex = 11;
            this.diEntryResultString.WidthOfConstant = 0;
            // 
            // diEntryResultNumber
            // 
            this.diEntryResultNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.diEntryResultNumber.HideIcon = false;
            this.diEntryResultNumber.Location = new System.Drawing.Point(57, 359);
            this.diEntryResultNumber.Margin = new System.Windows.Forms.Padding(0);
            this.diEntryResultNumber.MaximumSize = new System.Drawing.Size(450, 48);
            this.diEntryResultNumber.MinimumSize = new System.Drawing.Size(150, 35);
            this.diEntryResultNumber.Name = "diEntryResultNumber";
            this.diEntryResultNumber.ShowArrayIndex = false;
            this.diEntryResultNumber.ShowField = false;
            this.diEntryResultNumber.ShowIcon = false;
            this.diEntryResultNumber.ShowReadOnly = true;
            this.diEntryResultNumber.ShowStringIndex = false;
            this.diEntryResultNumber.Size = new System.Drawing.Size(450, 35);
            this.diEntryResultNumber.TabIndex = 10;
            this.diEntryResultNumber.WidthOfConstant = 0;
            // 
            // diEntryInProcessFlag
            // 
            this.diEntryInProcessFlag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.diEntryInProcessFlag.HideIcon = false;
            this.diEntryInProcessFlag.Location = new System.Drawing.Point(57, 286);
            this.diEntryInProcessFlag.Margin = new System.Windows.Forms.Padding(0);
            this.diEntryInProcessFlag.MaximumSize = new System.Drawing.Size(450, 48);
            this.diEntryInProcessFlag.MinimumSize = new System.Drawing.Size(150, 35);
            this.diEntryInProcessFlag.Name = "diEntryInProcessFlag";
            this.diEntryInProcessFlag.ShowArrayIndex = false;
            this.diEntryInProcessFlag.ShowField = false;
            this.diEntryInProcessFlag.ShowIcon = false;
            this.diEntryInProcessFlag.ShowReadOnly = true;
            this.diEntryInProcessFlag.ShowStringIndex = false;
            this.diEntryInProcessFlag.Size = new System.Drawing.Size(450, 35);
            this.diEntryInProcessFlag.TabIndex = 9;
            this.diEntryInProcessFlag.WidthOfConstant = 0;
            // 
            // lblInProcessFlag
            // 
            this.lblInProcessFlag.AutoSize = true;
            this.lblInProcessFlag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblInProcessFlag.Location = new System.Drawing.Point(14, 256);
            this.lblInProcessFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInProcessFlag.Name = "lblInProcessFlag";
            this.lblInProcessFlag.Size = new System.Drawing.Size(111, 18);
            this.lblInProcessFlag.TabIndex = 6;
            this.lblInProcessFlag.Text = "InProcess Flag:";
            // 
            // lblResultString
            // 
            this.lblResultString.AutoSize = true;
            this.lblResultString.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblResultString.Location = new System.Drawing.Point(14, 403);
            this.lblResultString.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblResultString.Name = "lblResultString";
            this.lblResultString.Size = new System.Drawing.Size(96, 18);
            this.lblResultString.TabIndex = 8;
            this.lblResultString.Text = "Result String:";
            // 
            // lblResultNumber
            // 
            this.lblResultNumber.AutoSize = true;
            this.lblResultNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblResultNumber.Location = new System.Drawing.Point(14, 330);
            this.lblResultNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblResultNumber.Name = "lblResultNumber";
            this.lblResultNumber.Size = new System.Drawing.Size(111, 18);
            this.lblResultNumber.TabIndex = 7;
            this.lblResultNumber.Text = "Result Number:";
            // 
            // tabMapping
            // 
            this.tabMapping.Controls.Add(this.lblMappingGrid);
            this.tabMapping.Controls.Add(this.txtMappingGrid);
            this.tabMapping.Controls.Add(this.diSelectIndex);
            this.tabMapping.Controls.Add(this.lblSelectIndex);
            this.tabMapping.Controls.Add(this.gridMapping);
            this.tabMapping.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabMapping.Location = new System.Drawing.Point(4, 27);
            this.tabMapping.Margin = new System.Windows.Forms.Padding(4);
            this.tabMapping.Name = "tabMapping";
            this.tabMapping.Padding = new System.Windows.Forms.Padding(4);
            this.tabMapping.Size = new System.Drawing.Size(848, 498);
            this.tabMapping.TabIndex = 1;
            this.tabMapping.Text = "Tag Mapping";
            this.tabMapping.UseVisualStyleBackColor = true;
            // 
            // lblMappingGrid
            // 
            this.lblMappingGrid.AutoSize = true;
            this.lblMappingGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.lblMappingGrid.Location = new System.Drawing.Point(277, 161);
            this.lblMappingGrid.Name = "lblMappingGrid";
            this.lblMappingGrid.Size = new System.Drawing.Size(208, 20);
            this.lblMappingGrid.TabIndex = 8;
            this.lblMappingGrid.Text = "Select table from table list.";
            // 
            // txtMappingGrid
            // 
            this.txtMappingGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtMappingGrid.Location = new System.Drawing.Point(248, 100);
            this.txtMappingGrid.Multiline = true;
            this.txtMappingGrid.Name = "txtMappingGrid";
            this.txtMappingGrid.ReadOnly = true;
            this.txtMappingGrid.Size = new System.Drawing.Size(303, 42);
            this.txtMappingGrid.TabIndex = 6;
            this.txtMappingGrid.Text = "DELETE FROM xxxxxx";
            this.txtMappingGrid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // diSelectIndex
            // 
            this.diSelectIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.diSelectIndex.HideIcon = false;
            this.diSelectIndex.Location = new System.Drawing.Point(327, 443);
            this.diSelectIndex.Margin = new System.Windows.Forms.Padding(0);
            this.diSelectIndex.MaximumSize = new System.Drawing.Size(506, 54);
            this.diSelectIndex.MinimumSize = new System.Drawing.Size(169, 39);
            this.diSelectIndex.Name = "diSelectIndex";
            this.diSelectIndex.ShowArrayIndex = false;
            this.diSelectIndex.ShowField = false;
            this.diSelectIndex.ShowIcon = false;
            this.diSelectIndex.ShowReadOnly = true;
            this.diSelectIndex.ShowStringIndex = false;
            this.diSelectIndex.Size = new System.Drawing.Size(506, 44);
            this.diSelectIndex.TabIndex = 2;
            this.diSelectIndex.WidthOfConstant = 0;
            // 
            // lblSelectIndex
            // 
            this.lblSelectIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectIndex.AutoSize = true;
            this.lblSelectIndex.Location = new System.Drawing.Point(231, 446);
            this.lblSelectIndex.Name = "lblSelectIndex";
            this.lblSelectIndex.Size = new System.Drawing.Size(84, 18);
            this.lblSelectIndex.TabIndex = 1;
            this.lblSelectIndex.Text = "Array Index:";
            // 
            // gridMapping
            // 
            this.gridMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.MappingField,
            this.MappingTagname,
            this.MappingFieldType});
            this.gridMapping.Location = new System.Drawing.Point(9, 8);
            this.gridMapping.Margin = new System.Windows.Forms.Padding(4);
            this.gridMapping.MultiSelect = false;
            this.gridMapping.Name = "gridMapping";
            this.gridMapping.ReadOnly = true;
            this.gridMapping.RowHeadersVisible = false;
            this.gridMapping.RowHeadersWidth = 51;
            this.gridMapping.Size = new System.Drawing.Size(829, 420);
            this.gridMapping.TabIndex = 0;
            this.gridMapping.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridMapping_CellClick);
            this.gridMapping.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gridMapping_UserDeletingRow);
            // 
            // Index
            // 
            this.Index.HeaderText = "#";
            this.Index.MinimumWidth = 6;
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Index.Width = 25;
            // 
            // MappingField
            // 
            this.MappingField.HeaderText = "DB Field";
            this.MappingField.MinimumWidth = 6;
            this.MappingField.Name = "MappingField";
            this.MappingField.ReadOnly = true;
            this.MappingField.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MappingField.Width = 212;
            // 
            // MappingTagname
            // 
            this.MappingTagname.HeaderText = "Tagname";
            this.MappingTagname.MinimumWidth = 6;
            this.MappingTagname.Name = "MappingTagname";
            this.MappingTagname.ReadOnly = true;
            this.MappingTagname.Width = 212;
            // 
            // MappingFieldType
            // 
            this.MappingFieldType.HeaderText = "Type";
            this.MappingFieldType.MinimumWidth = 6;
            this.MappingFieldType.Name = "MappingFieldType";
            this.MappingFieldType.ReadOnly = true;
            this.MappingFieldType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MappingFieldType.Width = 125;
            // 
            // tabWhere
            // 
            this.tabWhere.Controls.Add(this.txtWhereGrid);
            this.tabWhere.Controls.Add(this.diWhereIndex);
            this.tabWhere.Controls.Add(this.label1);
            this.tabWhere.Controls.Add(this.gridWhere);
            this.tabWhere.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabWhere.Location = new System.Drawing.Point(4, 27);
            this.tabWhere.Margin = new System.Windows.Forms.Padding(4);
            this.tabWhere.Name = "tabWhere";
            this.tabWhere.Size = new System.Drawing.Size(848, 498);
            this.tabWhere.TabIndex = 4;
            this.tabWhere.Text = "Filters (Where)";
            this.tabWhere.UseVisualStyleBackColor = true;
            // 
            // txtWhereGrid
            // 
            this.txtWhereGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtWhereGrid.Location = new System.Drawing.Point(242, 102);
            this.txtWhereGrid.Multiline = true;
            this.txtWhereGrid.Name = "txtWhereGrid";
            this.txtWhereGrid.ReadOnly = true;
            this.txtWhereGrid.Size = new System.Drawing.Size(303, 65);
            this.txtWhereGrid.TabIndex = 5;
            this.txtWhereGrid.Text = "INSERT queries do not use WHERE clauses.";
            this.txtWhereGrid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // diWhereIndex
            // 
            this.diWhereIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.diWhereIndex.HideIcon = false;
            this.diWhereIndex.Location = new System.Drawing.Point(327, 443);
            this.diWhereIndex.Margin = new System.Windows.Forms.Padding(0);
            this.diWhereIndex.MaximumSize = new System.Drawing.Size(569, 61);
            this.diWhereIndex.MinimumSize = new System.Drawing.Size(190, 44);
            this.diWhereIndex.Name = "diWhereIndex";
            this.diWhereIndex.ShowArrayIndex = false;
            this.diWhereIndex.ShowField = false;
            this.diWhereIndex.ShowIcon = false;
            this.diWhereIndex.ShowReadOnly = true;
            this.diWhereIndex.ShowStringIndex = false;
            this.diWhereIndex.Size = new System.Drawing.Size(506, 44);
            this.diWhereIndex.TabIndex = 4;
            this.diWhereIndex.WidthOfConstant = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(231, 446);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Array Index:";
            // 
            // gridWhere
            // 
            this.gridWhere.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridWhere.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridWhere.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.WhereIndex,
            this.WhereField,
            this.WhereOperator,
            this.WhereTagname,
            this.Type,
            this.WhereAndOr});
            this.gridWhere.Location = new System.Drawing.Point(9, 8);
            this.gridWhere.Margin = new System.Windows.Forms.Padding(4);
            this.gridWhere.MultiSelect = false;
            this.gridWhere.Name = "gridWhere";
            this.gridWhere.RowHeadersVisible = false;
            this.gridWhere.RowHeadersWidth = 51;
            this.gridWhere.Size = new System.Drawing.Size(829, 420);
            this.gridWhere.TabIndex = 1;
            this.gridWhere.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridWhere_CellClick);
            this.gridWhere.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridWhere_DataError);
            this.gridWhere.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gridWhere_UserDeletingRow);
            // 
            // WhereIndex
            // 
            this.WhereIndex.HeaderText = "#";
            this.WhereIndex.MinimumWidth = 6;
            this.WhereIndex.Name = "WhereIndex";
            this.WhereIndex.Width = 25;
            // 
            // WhereField
            // 
            this.WhereField.HeaderText = "DB Field";
            this.WhereField.MinimumWidth = 6;
            this.WhereField.Name = "WhereField";
            this.WhereField.Width = 125;
            // 
            // WhereOperator
            // 
            this.WhereOperator.HeaderText = "Op.";
            this.WhereOperator.Items.AddRange(new object[] {
            "=",
            "<>",
            "<",
            ">",
            "<=",
            ">=",
            "LIKE"});
            this.WhereOperator.MinimumWidth = 6;
            this.WhereOperator.Name = "WhereOperator";
            this.WhereOperator.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.WhereOperator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.WhereOperator.Width = 125;
            // 
            // WhereTagname
            // 
            this.WhereTagname.HeaderText = "Tagname";
            this.WhereTagname.MinimumWidth = 6;
            this.WhereTagname.Name = "WhereTagname";
            this.WhereTagname.Width = 125;
            // 
            // Type
            // 
            this.Type.HeaderText = "Type";
            this.Type.MinimumWidth = 6;
            this.Type.Name = "Type";
            this.Type.Width = 125;
            // 
            // WhereAndOr
            // 
            this.WhereAndOr.HeaderText = "And/Or";
            this.WhereAndOr.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.WhereAndOr.MinimumWidth = 6;
            this.WhereAndOr.Name = "WhereAndOr";
            this.WhereAndOr.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.WhereAndOr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.WhereAndOr.Width = 125;
            // 
            // tabOrder
            // 
            this.tabOrder.Controls.Add(this.txtOrderGrid);
            this.tabOrder.Controls.Add(this.gridOrder);
            this.tabOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabOrder.Location = new System.Drawing.Point(4, 27);
            this.tabOrder.Margin = new System.Windows.Forms.Padding(4);
            this.tabOrder.Name = "tabOrder";
            this.tabOrder.Size = new System.Drawing.Size(848, 498);
            this.tabOrder.TabIndex = 2;
            this.tabOrder.Text = "Sorting (Order By)";
            this.tabOrder.UseVisualStyleBackColor = true;
            // 
            // txtOrderGrid
            // 
            this.txtOrderGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtOrderGrid.Location = new System.Drawing.Point(242, 102);
            this.txtOrderGrid.Multiline = true;
            this.txtOrderGrid.Name = "txtOrderGrid";
            this.txtOrderGrid.ReadOnly = true;
            this.txtOrderGrid.Size = new System.Drawing.Size(303, 65);
            this.txtOrderGrid.TabIndex = 6;
            this.txtOrderGrid.Text = "INSERT queries do not use ORDER BY clauses.";
            this.txtOrderGrid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // gridOrder
            // 
            this.gridOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Sequence,
            this.SortFieldName,
            this.SortOrder});
            this.gridOrder.Location = new System.Drawing.Point(9, 8);
            this.gridOrder.Margin = new System.Windows.Forms.Padding(4);
            this.gridOrder.Name = "gridOrder";
            this.gridOrder.RowHeadersVisible = false;
            this.gridOrder.RowHeadersWidth = 51;
            this.gridOrder.Size = new System.Drawing.Size(830, 477);
            this.gridOrder.TabIndex = 2;
            this.gridOrder.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridOrder_CellClick);
            this.gridOrder.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gridOrder_UserDeletingRow);
            // 
            // Sequence
            // 
            this.Sequence.HeaderText = "#";
            this.Sequence.MinimumWidth = 6;
            this.Sequence.Name = "Sequence";
            this.Sequence.Width = 125;
            // 
            // SortFieldName
            // 
            this.SortFieldName.HeaderText = "Field Name";
            this.SortFieldName.MinimumWidth = 6;
            this.SortFieldName.Name = "SortFieldName";
            this.SortFieldName.Width = 125;
            // 
            // SortOrder
            // 
            this.SortOrder.HeaderText = "Order";
            this.SortOrder.Items.AddRange(new object[] {
            "ASC",
            "DESC"});
            this.SortOrder.MinimumWidth = 6;
            this.SortOrder.Name = "SortOrder";
            this.SortOrder.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SortOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SortOrder.Width = 125;
            // 
            // tabStatement
            // 
            this.tabStatement.Controls.Add(this.textConnectionString);
            this.tabStatement.Controls.Add(this.textSqlStatement);
            this.tabStatement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabStatement.Location = new System.Drawing.Point(4, 27);
            this.tabStatement.Margin = new System.Windows.Forms.Padding(4);
            this.tabStatement.Name = "tabStatement";
            this.tabStatement.Size = new System.Drawing.Size(848, 498);
            this.tabStatement.TabIndex = 3;
            this.tabStatement.Text = "SQL Statement";
            this.tabStatement.UseVisualStyleBackColor = true;
            // 
            // textConnectionString
            // 
            this.textConnectionString.AcceptsReturn = true;
            this.textConnectionString.Location = new System.Drawing.Point(3, 2);
            this.textConnectionString.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textConnectionString.Multiline = true;
            this.textConnectionString.Name = "textConnectionString";
            this.textConnectionString.Size = new System.Drawing.Size(826, 166);
            this.textConnectionString.TabIndex = 1;
            // 
            // textSqlStatement
            // 
            this.textSqlStatement.Location = new System.Drawing.Point(0, 178);
            this.textSqlStatement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textSqlStatement.Multiline = true;
            this.textSqlStatement.Name = "textSqlStatement";
            this.textSqlStatement.Size = new System.Drawing.Size(826, 206);
            this.textSqlStatement.TabIndex = 0;
            // 
            // btnChangeDB
            // 
            this.btnChangeDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnChangeDB.Location = new System.Drawing.Point(756, 54);
            this.btnChangeDB.Margin = new System.Windows.Forms.Padding(4);
            this.btnChangeDB.Name = "btnChangeDB";
            this.btnChangeDB.Size = new System.Drawing.Size(112, 35);
            this.btnChangeDB.TabIndex = 4;
            this.btnChangeDB.Text = "Modify DB";
            this.btnChangeDB.UseVisualStyleBackColor = true;
            this.btnChangeDB.Click += new System.EventHandler(this.ChangeDB_Click);
            // 
            // txtDataSource
            // 
            this.txtDataSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtDataSource.Location = new System.Drawing.Point(129, 52);
            this.txtDataSource.Margin = new System.Windows.Forms.Padding(4);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.ReadOnly = true;
            this.txtDataSource.Size = new System.Drawing.Size(578, 24);
            this.txtDataSource.TabIndex = 3;
            // 
            // txtQueryName
            // 
            this.txtQueryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQueryName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtQueryName.Location = new System.Drawing.Point(129, 10);
            this.txtQueryName.Margin = new System.Windows.Forms.Padding(4);
            this.txtQueryName.Name = "txtQueryName";
            this.txtQueryName.Size = new System.Drawing.Size(469, 24);
            this.txtQueryName.TabIndex = 2;
            this.txtQueryName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // lblDataSource
            // 
            this.lblDataSource.AutoSize = true;
            this.lblDataSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblDataSource.Location = new System.Drawing.Point(14, 54);
            this.lblDataSource.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(95, 18);
            this.lblDataSource.TabIndex = 1;
            this.lblDataSource.Text = "Data Source:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblName.Location = new System.Drawing.Point(10, 10);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(96, 18);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Query Name:";
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.PropertiesControl);
            this.tabProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabProperties.Location = new System.Drawing.Point(4, 27);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new System.Windows.Forms.Padding(4);
            this.tabProperties.Size = new System.Drawing.Size(883, 626);
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // PropertiesControl
            // 
            this.PropertiesControl.BackColor = System.Drawing.SystemColors.Control;
            this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
            this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4);
            this.PropertiesControl.Name = "PropertiesControl";
            this.PropertiesControl.Size = new System.Drawing.Size(873, 613);
            this.PropertiesControl.TabIndex = 0;
            // 
            // btnValidate
            // 
            this.btnValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValidate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnValidate.Location = new System.Drawing.Point(418, 675);
            this.btnValidate.Margin = new System.Windows.Forms.Padding(4);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(112, 35);
            this.btnValidate.TabIndex = 15;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnOK.Location = new System.Drawing.Point(540, 675);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 35);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnCancel.Location = new System.Drawing.Point(662, 675);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 35);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Enabled = false;
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnHelp.Location = new System.Drawing.Point(783, 675);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(112, 35);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // DlgSQLBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 723);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(932, 770);
            this.Name = "DlgSQLBlock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SQL Block";
            this.tabControl.ResumeLayout(false);
            this.tabExpression.ResumeLayout(false);
            this.tabExpression.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.groupQueryType.ResumeLayout(false);
            this.groupQueryType.PerformLayout();
            this.tabMapping.ResumeLayout(false);
            this.tabMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).EndInit();
            this.tabWhere.ResumeLayout(false);
            this.tabWhere.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhere)).EndInit();
            this.tabOrder.ResumeLayout(false);
            this.tabOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
            this.tabStatement.ResumeLayout(false);
            this.tabStatement.PerformLayout();
            this.tabProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabExpression;
        private System.Windows.Forms.TabPage tabProperties;
        private PropertiesControl PropertiesControl;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGeneral;
        private DataItemEntry diEntryInProcessFlag;
        private DataItemEntry diEntryResultNumber;
        private DataItemEntry diEntryResultString;
        private System.Windows.Forms.Label lblInProcessFlag;
        private System.Windows.Forms.Label lblResultString;
        private System.Windows.Forms.Label lblResultNumber;
        private System.Windows.Forms.GroupBox groupQueryType;
        private System.Windows.Forms.RadioButton radioSelectQuery;
        private System.Windows.Forms.RadioButton radioInsertQuery;
        private System.Windows.Forms.RadioButton radioUpdateQuery;
        private System.Windows.Forms.RadioButton radioDeleteQuery;
        private System.Windows.Forms.RadioButton radioFreeFormQuery;
        private System.Windows.Forms.TabPage tabMapping;
        private System.Windows.Forms.TabPage tabWhere;
        private System.Windows.Forms.TabPage tabOrder;
        private System.Windows.Forms.TabPage tabStatement;
        private System.Windows.Forms.Button btnChangeDB;
        private System.Windows.Forms.TextBox txtDataSource;
        private System.Windows.Forms.TextBox txtQueryName;
        private System.Windows.Forms.Label lblDataSource;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblTables;
        private System.Windows.Forms.CheckedListBox chkListTables;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblConnected;
        private System.Windows.Forms.DataGridView gridMapping;
        private System.Windows.Forms.DataGridView gridWhere;
        private System.Windows.Forms.DataGridView gridOrder;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TextBox textSqlStatement;
        private System.Windows.Forms.TextBox textConnectionString;
        private System.Windows.Forms.ComboBox cbxSelectType;
        private System.Windows.Forms.Label lblSelectType;
        private DataItemEntry diSelectIndex;
        private System.Windows.Forms.Label lblSelectIndex;
        private DataItemEntry diWhereIndex;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingField;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingTagname;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingFieldType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sequence;
        private System.Windows.Forms.DataGridViewTextBoxColumn SortFieldName;
        private System.Windows.Forms.DataGridViewComboBoxColumn SortOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn WhereIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn WhereField;
        private System.Windows.Forms.DataGridViewComboBoxColumn WhereOperator;
        private System.Windows.Forms.DataGridViewTextBoxColumn WhereTagname;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewComboBoxColumn WhereAndOr;
        private System.Windows.Forms.TextBox txtWhereGrid;
        private System.Windows.Forms.TextBox txtOrderGrid;
        private System.Windows.Forms.Label lblMappingGrid;
        private System.Windows.Forms.TextBox txtMappingGrid;
    }
}
