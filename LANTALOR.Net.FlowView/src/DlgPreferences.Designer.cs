namespace LANTALOR.Net.FlowView
{
    partial class DlgPreferences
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPreferences));
            this.MainTab = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.BlockColorsGrp = new System.Windows.Forms.GroupBox();
            this.btnEditBlockInsideText = new System.Windows.Forms.Button();
            this.btnEditOutsideBlockText = new System.Windows.Forms.Button();
            this.txtBlockOutsideTextFont = new System.Windows.Forms.TextBox();
            this.txtBlockInsideTextFont = new System.Windows.Forms.TextBox();
            this.lblBlockOutsideText = new System.Windows.Forms.Label();
            this.lblBlockInsideText = new System.Windows.Forms.Label();
            this.btnEditBlockNumber = new System.Windows.Forms.Button();
            this.txtBlockNumberFont = new System.Windows.Forms.TextBox();
            this.lblBlockNumber = new System.Windows.Forms.Label();
            this.btnEditBlockText = new System.Windows.Forms.Button();
            this.txtBlockTextFont = new System.Windows.Forms.TextBox();
            this.lblBlockText = new System.Windows.Forms.Label();
            this.chkFillBlocks = new System.Windows.Forms.CheckBox();
            this.grpRulers = new System.Windows.Forms.GroupBox();
            this.lblRulerLines = new System.Windows.Forms.Label();
            this.btnRulerLinesEdit = new System.Windows.Forms.Button();
            this.btnRulerFont = new System.Windows.Forms.Button();
            this.pbxRulerLines = new System.Windows.Forms.PictureBox();
            this.txtRulerFont = new System.Windows.Forms.TextBox();
            this.lblRulerFont = new System.Windows.Forms.Label();
            this.btnRulerTextColor = new System.Windows.Forms.Button();
            this.pbxRulerTextColor = new System.Windows.Forms.PictureBox();
            this.lblRulerTextColor = new System.Windows.Forms.Label();
            this.btnRulerBackColor = new System.Windows.Forms.Button();
            this.pbxRulerBackColor = new System.Windows.Forms.PictureBox();
            this.lblRulerBackColor = new System.Windows.Forms.Label();
            this.grpToolbar = new System.Windows.Forms.GroupBox();
            this.grpCrossOver = new System.Windows.Forms.GroupBox();
            this.rbCrossingDiveUnder = new System.Windows.Forms.RadioButton();
            this.rbCrossingHopOver = new System.Windows.Forms.RadioButton();
            this.rbCrossingNone = new System.Windows.Forms.RadioButton();
            this.spinColumns = new System.Windows.Forms.NumericUpDown();
            this.chkAutoZoom = new System.Windows.Forms.CheckBox();
            this.lblColumns = new System.Windows.Forms.Label();
            this.chkShowAnchors = new System.Windows.Forms.CheckBox();
            this.chkGridLines = new System.Windows.Forms.CheckBox();
            this.tabBlockColors = new System.Windows.Forms.TabPage();
            this.BlockColorsGrid = new System.Windows.Forms.DataGridView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabDrawingColors = new System.Windows.Forms.TabPage();
            this.DesignerColorsGrid = new System.Windows.Forms.DataGridView();
            this.tabUnusedControls = new System.Windows.Forms.TabPage();
            this.chkHeaders = new System.Windows.Forms.CheckBox();
            this.grpToolbarIcons = new System.Windows.Forms.GroupBox();
            this.rbToolbarIconsLarge = new System.Windows.Forms.RadioButton();
            this.rbToolbarIconsSmall = new System.Windows.Forms.RadioButton();
            this.chkToolbarLabels = new System.Windows.Forms.CheckBox();
            this.grpFlowChartExplorer = new System.Windows.Forms.GroupBox();
            this.btnFlowChartTreeBackColor = new System.Windows.Forms.Button();
            this.pbxFlowChartTreeBackColor = new System.Windows.Forms.PictureBox();
            this.btnFlowChartTreeFontColor = new System.Windows.Forms.Button();
            this.pbxFlowChartTreeFontColor = new System.Windows.Forms.PictureBox();
            this.lblFlowChartTreeFontColor = new System.Windows.Forms.Label();
            this.lblFlowChartTreeBackColor = new System.Windows.Forms.Label();
            this.btnFlowChartTreeFont = new System.Windows.Forms.Button();
            this.txtFlowChartTreeFont = new System.Windows.Forms.TextBox();
            this.lblFlowChartTreeFont = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.MainTab.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.BlockColorsGrp.SuspendLayout();
            this.grpRulers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerTextColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerBackColor)).BeginInit();
            this.grpToolbar.SuspendLayout();
            this.grpCrossOver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinColumns)).BeginInit();
            this.tabBlockColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BlockColorsGrid)).BeginInit();
            this.tabDrawingColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DesignerColorsGrid)).BeginInit();
            this.tabUnusedControls.SuspendLayout();
            this.grpToolbarIcons.SuspendLayout();
            this.grpFlowChartExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFlowChartTreeBackColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFlowChartTreeFontColor)).BeginInit();
            this.SuspendLayout();
            // 
            // MainTab
            // 
            resources.ApplyResources(this.MainTab, "MainTab");
            this.MainTab.Controls.Add(this.tabGeneral);
            this.MainTab.Controls.Add(this.tabBlockColors);
            this.MainTab.Controls.Add(this.tabDrawingColors);
            this.MainTab.Controls.Add(this.tabUnusedControls);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.BlockColorsGrp);
            this.tabGeneral.Controls.Add(this.grpRulers);
            this.tabGeneral.Controls.Add(this.grpToolbar);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // BlockColorsGrp
            // 
            this.BlockColorsGrp.Controls.Add(this.btnEditBlockInsideText);
            this.BlockColorsGrp.Controls.Add(this.btnEditOutsideBlockText);
            this.BlockColorsGrp.Controls.Add(this.txtBlockOutsideTextFont);
            this.BlockColorsGrp.Controls.Add(this.txtBlockInsideTextFont);
            this.BlockColorsGrp.Controls.Add(this.lblBlockOutsideText);
            this.BlockColorsGrp.Controls.Add(this.lblBlockInsideText);
            this.BlockColorsGrp.Controls.Add(this.btnEditBlockNumber);
            this.BlockColorsGrp.Controls.Add(this.txtBlockNumberFont);
            this.BlockColorsGrp.Controls.Add(this.lblBlockNumber);
            this.BlockColorsGrp.Controls.Add(this.btnEditBlockText);
            this.BlockColorsGrp.Controls.Add(this.txtBlockTextFont);
            this.BlockColorsGrp.Controls.Add(this.lblBlockText);
            this.BlockColorsGrp.Controls.Add(this.chkFillBlocks);
            resources.ApplyResources(this.BlockColorsGrp, "BlockColorsGrp");
            this.BlockColorsGrp.Name = "BlockColorsGrp";
            this.BlockColorsGrp.TabStop = false;
            // 
            // btnEditBlockInsideText
            // 
            resources.ApplyResources(this.btnEditBlockInsideText, "btnEditBlockInsideText");
            this.btnEditBlockInsideText.Name = "btnEditBlockInsideText";
            this.btnEditBlockInsideText.UseVisualStyleBackColor = true;
            this.btnEditBlockInsideText.Click += new System.EventHandler(this.btnEditBlockInsideText_Click);
            // 
            // btnEditOutsideBlockText
            // 
            resources.ApplyResources(this.btnEditOutsideBlockText, "btnEditOutsideBlockText");
            this.btnEditOutsideBlockText.Name = "btnEditOutsideBlockText";
            this.btnEditOutsideBlockText.UseVisualStyleBackColor = true;
            this.btnEditOutsideBlockText.Click += new System.EventHandler(this.btnEditOutsideBlockText_Click);
            // 
            // txtBlockOutsideTextFont
            // 
            resources.ApplyResources(this.txtBlockOutsideTextFont, "txtBlockOutsideTextFont");
            this.txtBlockOutsideTextFont.Name = "txtBlockOutsideTextFont";
            this.txtBlockOutsideTextFont.ReadOnly = true;
            // 
            // txtBlockInsideTextFont
            // 
            resources.ApplyResources(this.txtBlockInsideTextFont, "txtBlockInsideTextFont");
            this.txtBlockInsideTextFont.Name = "txtBlockInsideTextFont";
            this.txtBlockInsideTextFont.ReadOnly = true;
            // 
            // lblBlockOutsideText
            // 
            resources.ApplyResources(this.lblBlockOutsideText, "lblBlockOutsideText");
            this.lblBlockOutsideText.Name = "lblBlockOutsideText";
            // 
            // lblBlockInsideText
            // 
            resources.ApplyResources(this.lblBlockInsideText, "lblBlockInsideText");
            this.lblBlockInsideText.Name = "lblBlockInsideText";
            // 
            // btnEditBlockNumber
            // 
            resources.ApplyResources(this.btnEditBlockNumber, "btnEditBlockNumber");
            this.btnEditBlockNumber.Name = "btnEditBlockNumber";
            this.btnEditBlockNumber.UseVisualStyleBackColor = true;
            this.btnEditBlockNumber.Click += new System.EventHandler(this.btnEditBlockNumber_Click);
            // 
            // txtBlockNumberFont
            // 
            resources.ApplyResources(this.txtBlockNumberFont, "txtBlockNumberFont");
            this.txtBlockNumberFont.Name = "txtBlockNumberFont";
            this.txtBlockNumberFont.ReadOnly = true;
            // 
            // lblBlockNumber
            // 
            resources.ApplyResources(this.lblBlockNumber, "lblBlockNumber");
            this.lblBlockNumber.Name = "lblBlockNumber";
            // 
            // btnEditBlockText
            // 
            resources.ApplyResources(this.btnEditBlockText, "btnEditBlockText");
            this.btnEditBlockText.Name = "btnEditBlockText";
            this.btnEditBlockText.UseVisualStyleBackColor = true;
            this.btnEditBlockText.Click += new System.EventHandler(this.btnEditBlockText_Click);
            // 
            // txtBlockTextFont
            // 
            resources.ApplyResources(this.txtBlockTextFont, "txtBlockTextFont");
            this.txtBlockTextFont.Name = "txtBlockTextFont";
            this.txtBlockTextFont.ReadOnly = true;
            // 
            // lblBlockText
            // 
            resources.ApplyResources(this.lblBlockText, "lblBlockText");
            this.lblBlockText.Name = "lblBlockText";
            // 
            // chkFillBlocks
            // 
            resources.ApplyResources(this.chkFillBlocks, "chkFillBlocks");
            this.chkFillBlocks.Name = "chkFillBlocks";
            this.chkFillBlocks.UseVisualStyleBackColor = true;
            this.chkFillBlocks.CheckedChanged += new System.EventHandler(this.chkFillBlocks_CheckedChanged);
            // 
            // grpRulers
            // 
            this.grpRulers.Controls.Add(this.lblRulerLines);
            this.grpRulers.Controls.Add(this.btnRulerLinesEdit);
            this.grpRulers.Controls.Add(this.btnRulerFont);
            this.grpRulers.Controls.Add(this.pbxRulerLines);
            this.grpRulers.Controls.Add(this.txtRulerFont);
            this.grpRulers.Controls.Add(this.lblRulerFont);
            this.grpRulers.Controls.Add(this.btnRulerTextColor);
            this.grpRulers.Controls.Add(this.pbxRulerTextColor);
            this.grpRulers.Controls.Add(this.lblRulerTextColor);
            this.grpRulers.Controls.Add(this.btnRulerBackColor);
            this.grpRulers.Controls.Add(this.pbxRulerBackColor);
            this.grpRulers.Controls.Add(this.lblRulerBackColor);
            resources.ApplyResources(this.grpRulers, "grpRulers");
            this.grpRulers.Name = "grpRulers";
            this.grpRulers.TabStop = false;
            // 
            // lblRulerLines
            // 
            resources.ApplyResources(this.lblRulerLines, "lblRulerLines");
            this.lblRulerLines.Name = "lblRulerLines";
            // 
            // btnRulerLinesEdit
            // 
            resources.ApplyResources(this.btnRulerLinesEdit, "btnRulerLinesEdit");
            this.btnRulerLinesEdit.Name = "btnRulerLinesEdit";
            this.btnRulerLinesEdit.UseVisualStyleBackColor = true;
            this.btnRulerLinesEdit.Click += new System.EventHandler(this.btnRulerLinesEdit_Click);
            // 
            // btnRulerFont
            // 
            resources.ApplyResources(this.btnRulerFont, "btnRulerFont");
            this.btnRulerFont.Name = "btnRulerFont";
            this.btnRulerFont.UseVisualStyleBackColor = true;
            this.btnRulerFont.Click += new System.EventHandler(this.btnRulerFont_Click);
            // 
            // pbxRulerLines
            // 
            this.pbxRulerLines.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.pbxRulerLines, "pbxRulerLines");
            this.pbxRulerLines.Name = "pbxRulerLines";
            this.pbxRulerLines.TabStop = false;
            // 
            // txtRulerFont
            // 
            resources.ApplyResources(this.txtRulerFont, "txtRulerFont");
            this.txtRulerFont.Name = "txtRulerFont";
            this.txtRulerFont.ReadOnly = true;
            // 
            // lblRulerFont
            // 
            resources.ApplyResources(this.lblRulerFont, "lblRulerFont");
            this.lblRulerFont.Name = "lblRulerFont";
            // 
            // btnRulerTextColor
            // 
            resources.ApplyResources(this.btnRulerTextColor, "btnRulerTextColor");
            this.btnRulerTextColor.Name = "btnRulerTextColor";
            this.btnRulerTextColor.UseVisualStyleBackColor = true;
            this.btnRulerTextColor.Click += new System.EventHandler(this.btnRulerTextColor_Click);
            // 
            // pbxRulerTextColor
            // 
            this.pbxRulerTextColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.pbxRulerTextColor, "pbxRulerTextColor");
            this.pbxRulerTextColor.Name = "pbxRulerTextColor";
            this.pbxRulerTextColor.TabStop = false;
            // 
            // lblRulerTextColor
            // 
            resources.ApplyResources(this.lblRulerTextColor, "lblRulerTextColor");
            this.lblRulerTextColor.Name = "lblRulerTextColor";
            // 
            // btnRulerBackColor
            // 
            resources.ApplyResources(this.btnRulerBackColor, "btnRulerBackColor");
            this.btnRulerBackColor.Name = "btnRulerBackColor";
            this.btnRulerBackColor.UseVisualStyleBackColor = true;
            this.btnRulerBackColor.Click += new System.EventHandler(this.btnRulerBackColor_Click);
            // 
            // pbxRulerBackColor
            // 
            this.pbxRulerBackColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.pbxRulerBackColor, "pbxRulerBackColor");
            this.pbxRulerBackColor.Name = "pbxRulerBackColor";
            this.pbxRulerBackColor.TabStop = false;
            // 
            // lblRulerBackColor
            // 
            resources.ApplyResources(this.lblRulerBackColor, "lblRulerBackColor");
            this.lblRulerBackColor.Name = "lblRulerBackColor";
            // 
            // grpToolbar
            // 
            this.grpToolbar.Controls.Add(this.grpCrossOver);
            this.grpToolbar.Controls.Add(this.spinColumns);
            this.grpToolbar.Controls.Add(this.chkAutoZoom);
            this.grpToolbar.Controls.Add(this.lblColumns);
            this.grpToolbar.Controls.Add(this.chkShowAnchors);
            this.grpToolbar.Controls.Add(this.chkGridLines);
            resources.ApplyResources(this.grpToolbar, "grpToolbar");
            this.grpToolbar.Name = "grpToolbar";
            this.grpToolbar.TabStop = false;
            // 
            // grpCrossOver
            // 
            this.grpCrossOver.Controls.Add(this.rbCrossingDiveUnder);
            this.grpCrossOver.Controls.Add(this.rbCrossingHopOver);
            this.grpCrossOver.Controls.Add(this.rbCrossingNone);
            resources.ApplyResources(this.grpCrossOver, "grpCrossOver");
            this.grpCrossOver.Name = "grpCrossOver";
            this.grpCrossOver.TabStop = false;
            // 
            // rbCrossingDiveUnder
            // 
            resources.ApplyResources(this.rbCrossingDiveUnder, "rbCrossingDiveUnder");
            this.rbCrossingDiveUnder.Name = "rbCrossingDiveUnder";
            this.rbCrossingDiveUnder.TabStop = true;
            this.rbCrossingDiveUnder.UseVisualStyleBackColor = true;
            this.rbCrossingDiveUnder.Click += new System.EventHandler(this.rbCrossingDiveUnder_Click);
            // 
            // rbCrossingHopOver
            // 
            resources.ApplyResources(this.rbCrossingHopOver, "rbCrossingHopOver");
            this.rbCrossingHopOver.Name = "rbCrossingHopOver";
            this.rbCrossingHopOver.TabStop = true;
            this.rbCrossingHopOver.UseVisualStyleBackColor = true;
            this.rbCrossingHopOver.Click += new System.EventHandler(this.rbCrossingHopOver_Click);
            // 
            // rbCrossingNone
            // 
            resources.ApplyResources(this.rbCrossingNone, "rbCrossingNone");
            this.rbCrossingNone.Name = "rbCrossingNone";
            this.rbCrossingNone.TabStop = true;
            this.rbCrossingNone.UseVisualStyleBackColor = true;
            this.rbCrossingNone.Click += new System.EventHandler(this.rbCrossingNone_Click);
            // 
            // spinColumns
            // 
            resources.ApplyResources(this.spinColumns, "spinColumns");
            this.spinColumns.Name = "spinColumns";
            this.spinColumns.ValueChanged += new System.EventHandler(this.spinColumns_ValueChanged);
            // 
            // chkAutoZoom
            // 
            resources.ApplyResources(this.chkAutoZoom, "chkAutoZoom");
            this.chkAutoZoom.Name = "chkAutoZoom";
            this.chkAutoZoom.UseVisualStyleBackColor = true;
            this.chkAutoZoom.CheckedChanged += new System.EventHandler(this.chkAutoZoom_CheckedChanged);
            // 
            // lblColumns
            // 
            resources.ApplyResources(this.lblColumns, "lblColumns");
            this.lblColumns.Name = "lblColumns";
            // 
            // chkShowAnchors
            // 
            resources.ApplyResources(this.chkShowAnchors, "chkShowAnchors");
            this.chkShowAnchors.Name = "chkShowAnchors";
            this.chkShowAnchors.UseVisualStyleBackColor = true;
            this.chkShowAnchors.CheckedChanged += new System.EventHandler(this.chkShowAnchors_CheckedChanged);
            // 
            // chkGridLines
            // 
            resources.ApplyResources(this.chkGridLines, "chkGridLines");
            this.chkGridLines.Name = "chkGridLines";
            this.chkGridLines.UseVisualStyleBackColor = true;
            this.chkGridLines.CheckedChanged += new System.EventHandler(this.chkGridLines_CheckedChanged);
            // 
            // tabBlockColors
            // 
            this.tabBlockColors.Controls.Add(this.BlockColorsGrid);
            this.tabBlockColors.Controls.Add(this.splitter1);
            resources.ApplyResources(this.tabBlockColors, "tabBlockColors");
            this.tabBlockColors.Name = "tabBlockColors";
            this.tabBlockColors.UseVisualStyleBackColor = true;
            // 
            // BlockColorsGrid
            // 
            this.BlockColorsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.BlockColorsGrid, "BlockColorsGrid");
            this.BlockColorsGrid.Name = "BlockColorsGrid";
            this.BlockColorsGrid.RowTemplate.Height = 24;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // tabDrawingColors
            // 
            this.tabDrawingColors.Controls.Add(this.DesignerColorsGrid);
            resources.ApplyResources(this.tabDrawingColors, "tabDrawingColors");
            this.tabDrawingColors.Name = "tabDrawingColors";
            this.tabDrawingColors.UseVisualStyleBackColor = true;
            // 
            // DesignerColorsGrid
            // 
            this.DesignerColorsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.DesignerColorsGrid, "DesignerColorsGrid");
            this.DesignerColorsGrid.Name = "DesignerColorsGrid";
            this.DesignerColorsGrid.RowTemplate.Height = 24;
            // 
            // tabUnusedControls
            // 
            this.tabUnusedControls.Controls.Add(this.chkHeaders);
            this.tabUnusedControls.Controls.Add(this.grpToolbarIcons);
            this.tabUnusedControls.Controls.Add(this.chkToolbarLabels);
            this.tabUnusedControls.Controls.Add(this.grpFlowChartExplorer);
            resources.ApplyResources(this.tabUnusedControls, "tabUnusedControls");
            this.tabUnusedControls.Name = "tabUnusedControls";
            this.tabUnusedControls.UseVisualStyleBackColor = true;
            // 
            // chkHeaders
            // 
            resources.ApplyResources(this.chkHeaders, "chkHeaders");
            this.chkHeaders.Name = "chkHeaders";
            this.chkHeaders.UseVisualStyleBackColor = true;
            // 
            // grpToolbarIcons
            // 
            this.grpToolbarIcons.Controls.Add(this.rbToolbarIconsLarge);
            this.grpToolbarIcons.Controls.Add(this.rbToolbarIconsSmall);
            resources.ApplyResources(this.grpToolbarIcons, "grpToolbarIcons");
            this.grpToolbarIcons.Name = "grpToolbarIcons";
            this.grpToolbarIcons.TabStop = false;
            // 
            // rbToolbarIconsLarge
            // 
            resources.ApplyResources(this.rbToolbarIconsLarge, "rbToolbarIconsLarge");
            this.rbToolbarIconsLarge.Name = "rbToolbarIconsLarge";
            this.rbToolbarIconsLarge.TabStop = true;
            this.rbToolbarIconsLarge.UseVisualStyleBackColor = true;
            // 
            // rbToolbarIconsSmall
            // 
            resources.ApplyResources(this.rbToolbarIconsSmall, "rbToolbarIconsSmall");
            this.rbToolbarIconsSmall.Name = "rbToolbarIconsSmall";
            this.rbToolbarIconsSmall.TabStop = true;
            this.rbToolbarIconsSmall.UseVisualStyleBackColor = true;
            // 
            // chkToolbarLabels
            // 
            resources.ApplyResources(this.chkToolbarLabels, "chkToolbarLabels");
            this.chkToolbarLabels.Name = "chkToolbarLabels";
            this.chkToolbarLabels.Tag = "`";
            this.chkToolbarLabels.UseVisualStyleBackColor = true;
            // 
            // grpFlowChartExplorer
            // 
            this.grpFlowChartExplorer.Controls.Add(this.btnFlowChartTreeBackColor);
            this.grpFlowChartExplorer.Controls.Add(this.pbxFlowChartTreeBackColor);
            this.grpFlowChartExplorer.Controls.Add(this.btnFlowChartTreeFontColor);
            this.grpFlowChartExplorer.Controls.Add(this.pbxFlowChartTreeFontColor);
            this.grpFlowChartExplorer.Controls.Add(this.lblFlowChartTreeFontColor);
            this.grpFlowChartExplorer.Controls.Add(this.lblFlowChartTreeBackColor);
            this.grpFlowChartExplorer.Controls.Add(this.btnFlowChartTreeFont);
            this.grpFlowChartExplorer.Controls.Add(this.txtFlowChartTreeFont);
            this.grpFlowChartExplorer.Controls.Add(this.lblFlowChartTreeFont);
            resources.ApplyResources(this.grpFlowChartExplorer, "grpFlowChartExplorer");
            this.grpFlowChartExplorer.Name = "grpFlowChartExplorer";
            this.grpFlowChartExplorer.TabStop = false;
            // 
            // btnFlowChartTreeBackColor
            // 
            resources.ApplyResources(this.btnFlowChartTreeBackColor, "btnFlowChartTreeBackColor");
            this.btnFlowChartTreeBackColor.Name = "btnFlowChartTreeBackColor";
            this.btnFlowChartTreeBackColor.UseVisualStyleBackColor = true;
            this.btnFlowChartTreeBackColor.Click += new System.EventHandler(this.btnFlowChartTreeBackColor_Click);
            // 
            // pbxFlowChartTreeBackColor
            // 
            resources.ApplyResources(this.pbxFlowChartTreeBackColor, "pbxFlowChartTreeBackColor");
            this.pbxFlowChartTreeBackColor.Name = "pbxFlowChartTreeBackColor";
            this.pbxFlowChartTreeBackColor.TabStop = false;
            // 
            // btnFlowChartTreeFontColor
            // 
            resources.ApplyResources(this.btnFlowChartTreeFontColor, "btnFlowChartTreeFontColor");
            this.btnFlowChartTreeFontColor.Name = "btnFlowChartTreeFontColor";
            this.btnFlowChartTreeFontColor.UseVisualStyleBackColor = true;
            this.btnFlowChartTreeFontColor.Click += new System.EventHandler(this.btnFlowChartTreeFontColor_Click);
            // 
            // pbxFlowChartTreeFontColor
            // 
            resources.ApplyResources(this.pbxFlowChartTreeFontColor, "pbxFlowChartTreeFontColor");
            this.pbxFlowChartTreeFontColor.Name = "pbxFlowChartTreeFontColor";
            this.pbxFlowChartTreeFontColor.TabStop = false;
            // 
            // lblFlowChartTreeFontColor
            // 
            resources.ApplyResources(this.lblFlowChartTreeFontColor, "lblFlowChartTreeFontColor");
            this.lblFlowChartTreeFontColor.Name = "lblFlowChartTreeFontColor";
            // 
            // lblFlowChartTreeBackColor
            // 
            resources.ApplyResources(this.lblFlowChartTreeBackColor, "lblFlowChartTreeBackColor");
            this.lblFlowChartTreeBackColor.Name = "lblFlowChartTreeBackColor";
            // 
            // btnFlowChartTreeFont
            // 
            resources.ApplyResources(this.btnFlowChartTreeFont, "btnFlowChartTreeFont");
            this.btnFlowChartTreeFont.Name = "btnFlowChartTreeFont";
            this.btnFlowChartTreeFont.UseVisualStyleBackColor = true;
            this.btnFlowChartTreeFont.Click += new System.EventHandler(this.btnFlowChartTreeFont_Click);
            // 
            // txtFlowChartTreeFont
            // 
            resources.ApplyResources(this.txtFlowChartTreeFont, "txtFlowChartTreeFont");
            this.txtFlowChartTreeFont.Name = "txtFlowChartTreeFont";
            this.txtFlowChartTreeFont.ReadOnly = true;
            // 
            // lblFlowChartTreeFont
            // 
            resources.ApplyResources(this.lblFlowChartTreeFont, "lblFlowChartTreeFont");
            this.lblFlowChartTreeFont.Name = "lblFlowChartTreeFont";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // DlgPreferences
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.MainTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPreferences";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPreferences_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgPreferences_KeyDown);
            this.Load += new System.EventHandler(this.DlgPreferences_Load);
            this.MainTab.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.BlockColorsGrp.ResumeLayout(false);
            this.BlockColorsGrp.PerformLayout();
            this.grpRulers.ResumeLayout(false);
            this.grpRulers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerTextColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRulerBackColor)).EndInit();
            this.grpToolbar.ResumeLayout(false);
            this.grpToolbar.PerformLayout();
            this.grpCrossOver.ResumeLayout(false);
            this.grpCrossOver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinColumns)).EndInit();
            this.tabBlockColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BlockColorsGrid)).EndInit();
            this.tabDrawingColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DesignerColorsGrid)).EndInit();
            this.tabUnusedControls.ResumeLayout(false);
            this.tabUnusedControls.PerformLayout();
            this.grpToolbarIcons.ResumeLayout(false);
            this.grpToolbarIcons.PerformLayout();
            this.grpFlowChartExplorer.ResumeLayout(false);
            this.grpFlowChartExplorer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFlowChartTreeBackColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFlowChartTreeFontColor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl MainTab;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabDrawingColors;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkShowAnchors;
        private System.Windows.Forms.CheckBox chkGridLines;
        private System.Windows.Forms.GroupBox grpCrossOver;
        private System.Windows.Forms.RadioButton rbCrossingDiveUnder;
        private System.Windows.Forms.RadioButton rbCrossingHopOver;
        private System.Windows.Forms.RadioButton rbCrossingNone;
        private System.Windows.Forms.CheckBox chkAutoZoom;
        private System.Windows.Forms.TabPage tabBlockColors;
        private System.Windows.Forms.GroupBox grpRulers;
        private System.Windows.Forms.DataGridView DesignerColorsGrid;
        private System.Windows.Forms.DataGridView BlockColorsGrid;
        private System.Windows.Forms.TabPage tabUnusedControls;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox grpFlowChartExplorer;
        private System.Windows.Forms.Label lblFlowChartTreeFontColor;
        private System.Windows.Forms.Label lblFlowChartTreeBackColor;
        private System.Windows.Forms.Button btnFlowChartTreeFont;
        private System.Windows.Forms.TextBox txtFlowChartTreeFont;
        private System.Windows.Forms.Label lblFlowChartTreeFont;
        private System.Windows.Forms.Button btnFlowChartTreeFontColor;
        private System.Windows.Forms.PictureBox pbxFlowChartTreeFontColor;
        private System.Windows.Forms.Button btnFlowChartTreeBackColor;
        private System.Windows.Forms.PictureBox pbxFlowChartTreeBackColor;
        private System.Windows.Forms.Label lblRulerLines;
        private System.Windows.Forms.Button btnRulerLinesEdit;
        private System.Windows.Forms.Button btnRulerFont;
        private System.Windows.Forms.PictureBox pbxRulerLines;
        private System.Windows.Forms.TextBox txtRulerFont;
        private System.Windows.Forms.Label lblRulerFont;
        private System.Windows.Forms.Button btnRulerTextColor;
        private System.Windows.Forms.PictureBox pbxRulerTextColor;
        private System.Windows.Forms.Label lblRulerTextColor;
        private System.Windows.Forms.Button btnRulerBackColor;
        private System.Windows.Forms.PictureBox pbxRulerBackColor;
        private System.Windows.Forms.Label lblRulerBackColor;
        private System.Windows.Forms.GroupBox grpToolbar;
        private System.Windows.Forms.NumericUpDown spinColumns;
        private System.Windows.Forms.Label lblColumns;
        private System.Windows.Forms.GroupBox BlockColorsGrp;
        private System.Windows.Forms.Button btnEditBlockInsideText;
        private System.Windows.Forms.Button btnEditOutsideBlockText;
        private System.Windows.Forms.TextBox txtBlockOutsideTextFont;
        private System.Windows.Forms.TextBox txtBlockInsideTextFont;
        private System.Windows.Forms.Label lblBlockOutsideText;
        private System.Windows.Forms.Label lblBlockInsideText;
        private System.Windows.Forms.Button btnEditBlockNumber;
        private System.Windows.Forms.TextBox txtBlockNumberFont;
        private System.Windows.Forms.Label lblBlockNumber;
        private System.Windows.Forms.Button btnEditBlockText;
        private System.Windows.Forms.TextBox txtBlockTextFont;
        private System.Windows.Forms.Label lblBlockText;
        private System.Windows.Forms.CheckBox chkFillBlocks;
        private System.Windows.Forms.CheckBox chkHeaders;
        private System.Windows.Forms.GroupBox grpToolbarIcons;
        private System.Windows.Forms.RadioButton rbToolbarIconsLarge;
        private System.Windows.Forms.RadioButton rbToolbarIconsSmall;
        private System.Windows.Forms.CheckBox chkToolbarLabels;
        private System.Windows.Forms.Button btnHelp;
    }
}
