namespace DALSALIA
{
    partial class ProjectCenter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectCenter));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewFlowchart = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewSubchart = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewDataLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileLaunch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparate1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparate2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePrintProj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparate3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileBackupProj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRestoreProj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparate4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileAutoOpenLast = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparate5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileClearMRU = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectBuildAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectRun = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectRunDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProjectXRef = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProjectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectEFBOpts = new System.Windows.Forms.ToolStripMenuItem();
            this.motionControllersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebugMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebugEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebugUpdateRTE = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsProjCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsFlowView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsIOView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsAppTracker = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsSeparate1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolsCEWatch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsSeparate2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolsClearMRU = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsErrorDecoder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpLANTALOR = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSeparate1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbNew = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tbNewFlowchart = new System.Windows.Forms.ToolStripMenuItem();
            this.tbNewSubchart = new System.Windows.Forms.ToolStripMenuItem();
            this.tbNewScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tbNewDatalogSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tbOpen = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbPrint = new System.Windows.Forms.ToolStripButton();
            this.tbHelp = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbMonitorMode = new System.Windows.Forms.ToolStripButton();
            this.tbEditMode = new System.Windows.Forms.ToolStripButton();
            this.tbUpdateRTE = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbCut = new System.Windows.Forms.ToolStripButton();
            this.tbCopy = new System.Windows.Forms.ToolStripButton();
            this.tbPaste = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbFlowView = new System.Windows.Forms.ToolStripButton();
            this.tbScreenView = new System.Windows.Forms.ToolStripButton();
            this.tbIOView = new System.Windows.Forms.ToolStripButton();
            this.tbAppTracker = new System.Windows.Forms.ToolStripButton();
            this.tbSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbBuild = new System.Windows.Forms.ToolStripButton();
            this.tbRun = new System.Windows.Forms.ToolStripButton();
            this.splitContainerMessage = new System.Windows.Forms.SplitContainer();
            this.splitContainerProject = new System.Windows.Forms.SplitContainer();
            this._projectExplorer = new DALSALIA.ProjectExplorer();
            this.panelDataItem = new System.Windows.Forms.Panel();
            this.lblDataItemPanel = new System.Windows.Forms.Label();
            this.ucDataItemPanel = new DALSALIA.DataItemPanel();
            this.panelDataLog = new System.Windows.Forms.Panel();
            this.ucDataLogPanel = new DALSALIA.DataLogPanel();
            this.lblDataLogPanel = new System.Windows.Forms.Label();
            this.panelProject = new System.Windows.Forms.Panel();
            this.lblProjectPanel = new System.Windows.Forms.Label();
            this.ucProjectPanel = new DALSALIA.ProjectPanel();
            this.panelFlowchart = new System.Windows.Forms.Panel();
            this.lblFlowchartPanel = new System.Windows.Forms.Label();
            this.ucFlowchartPanel = new DALSALIA.FlowchartPanel();
            this.panelProjDocs = new System.Windows.Forms.Panel();
            this.ucDocsPanel = new DALSALIA.DocumentPanel();
            this.lblProjectDocsPanel = new System.Windows.Forms.Label();
            this.panelScreen = new System.Windows.Forms.Panel();
            this.ucScreenPanel = new DALSALIA.ScreenPanel();
            this.lblScreenPanel = new System.Windows.Forms.Label();
            this._projectMessagesControl = new DALSALIA.ProjectMessages();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMessage)).BeginInit();
            this.splitContainerMessage.Panel1.SuspendLayout();
            this.splitContainerMessage.Panel2.SuspendLayout();
            this.splitContainerMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProject)).BeginInit();
            this.splitContainerProject.Panel1.SuspendLayout();
            this.splitContainerProject.Panel2.SuspendLayout();
            this.splitContainerProject.SuspendLayout();
            this.panelDataItem.SuspendLayout();
            this.panelDataLog.SuspendLayout();
            this.panelProject.SuspendLayout();
            this.panelFlowchart.SuspendLayout();
            this.panelProjDocs.SuspendLayout();
            this.panelScreen.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuView,
            this.menuProject,
            this.menuDebug,
            this.menuTools,
            this.menuWindow,
            this.menuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1093, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNew,
            this.menuFileOpen,
            this.menuFileLaunch,
            this.menuFileClose,
            this.menuFileSeparate1,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuFileSeparate2,
            this.menuFilePrint,
            this.menuFilePrintProj,
            this.menuFileSeparate3,
            this.menuFileBackupProj,
            this.menuFileRestoreProj,
            this.menuFileSeparate4,
            this.menuFileAutoOpenLast,
            this.menuFileSeparate5,
            this.menuFileClearMRU,
            this.menuFileExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(46, 24);
            this.menuFile.Text = "&File";
            // 
            // menuFileNew
            // 
            this.menuFileNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNewProject,
            this.menuFileNewFlowchart,
            this.menuFileNewSubchart,
            this.menuFileNewScreen,
            this.menuFileNewDataLog});
            this.menuFileNew.Image = ((System.Drawing.Image)(resources.GetObject("menuFileNew.Image")));
            this.menuFileNew.Name = "menuFileNew";
            this.menuFileNew.Size = new System.Drawing.Size(244, 26);
            this.menuFileNew.Text = "&New";
            this.menuFileNew.Click += new System.EventHandler(this.FileMenu_New);
            // 
            // menuFileNewProject
            // 
            this.menuFileNewProject.Name = "menuFileNewProject";
            this.menuFileNewProject.Size = new System.Drawing.Size(191, 26);
            this.menuFileNewProject.Text = "Project";
            this.menuFileNewProject.Click += new System.EventHandler(this.FileNewProject_Click);
            // 
            // menuFileNewFlowchart
            // 
            this.menuFileNewFlowchart.Name = "menuFileNewFlowchart";
            this.menuFileNewFlowchart.Size = new System.Drawing.Size(191, 26);
            this.menuFileNewFlowchart.Text = "Standard Chart";
            this.menuFileNewFlowchart.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.menuFileNewFlowchart.Click += new System.EventHandler(this.FileNewFlowchart_Click);
            // 
            // menuFileNewSubchart
            // 
            this.menuFileNewSubchart.Name = "menuFileNewSubchart";
            this.menuFileNewSubchart.Size = new System.Drawing.Size(191, 26);
            this.menuFileNewSubchart.Text = "Subchart";
            this.menuFileNewSubchart.Click += new System.EventHandler(this.FileNewSubchart_Click);
            // 
            // menuFileNewScreen
            // 
            this.menuFileNewScreen.Enabled = false;
            this.menuFileNewScreen.Name = "menuFileNewScreen";
            this.menuFileNewScreen.Size = new System.Drawing.Size(191, 26);
            this.menuFileNewScreen.Text = "Screen";
            this.menuFileNewScreen.Click += new System.EventHandler(this.FileNewScreen_Click);
            // 
            // menuFileNewDataLog
            // 
            this.menuFileNewDataLog.Enabled = false;
            this.menuFileNewDataLog.Name = "menuFileNewDataLog";
            this.menuFileNewDataLog.Size = new System.Drawing.Size(191, 26);
            this.menuFileNewDataLog.Text = "DataLog Set";
            this.menuFileNewDataLog.Click += new System.EventHandler(this.FileNewDataLog_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Size = new System.Drawing.Size(244, 26);
            this.menuFileOpen.Text = "&Open";
            this.menuFileOpen.Click += new System.EventHandler(this.FileMenu_Open);
            // 
            // menuFileLaunch
            // 
            this.menuFileLaunch.Name = "menuFileLaunch";
            this.menuFileLaunch.Size = new System.Drawing.Size(244, 26);
            this.menuFileLaunch.Text = "&Launch Instant Recall...";
            this.menuFileLaunch.Click += new System.EventHandler(this.FileMenu_Launch);
            // 
            // menuFileClose
            // 
            this.menuFileClose.Name = "menuFileClose";
            this.menuFileClose.Size = new System.Drawing.Size(244, 26);
            this.menuFileClose.Text = "Close";
            this.menuFileClose.Click += new System.EventHandler(this.FileMenu_Close);
            // 
            // menuFileSeparate1
            // 
            this.menuFileSeparate1.Name = "menuFileSeparate1";
            this.menuFileSeparate1.Size = new System.Drawing.Size(241, 6);
            // 
            // menuFileSave
            // 
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.Size = new System.Drawing.Size(244, 26);
            this.menuFileSave.Text = "&Save";
            this.menuFileSave.Click += new System.EventHandler(this.FileMenu_Save);
            // 
            // menuFileSaveAs
            // 
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            this.menuFileSaveAs.Size = new System.Drawing.Size(244, 26);
            this.menuFileSaveAs.Text = "Save &As...";
            this.menuFileSaveAs.Click += new System.EventHandler(this.FileMenu_SaveAs);
            // 
            // menuFileSeparate2
            // 
            this.menuFileSeparate2.Name = "menuFileSeparate2";
            this.menuFileSeparate2.Size = new System.Drawing.Size(241, 6);
            // 
            // menuFilePrint
            // 
            this.menuFilePrint.Name = "menuFilePrint";
            this.menuFilePrint.Size = new System.Drawing.Size(244, 26);
            this.menuFilePrint.Text = "&Print";
            this.menuFilePrint.Click += new System.EventHandler(this.FileMenu_Print);
            // 
            // menuFilePrintProj
            // 
            this.menuFilePrintProj.Name = "menuFilePrintProj";
            this.menuFilePrintProj.Size = new System.Drawing.Size(244, 26);
            this.menuFilePrintProj.Text = "Print Project...";
            this.menuFilePrintProj.Click += new System.EventHandler(this.FileMenu_PrintProj);
            // 
            // menuFileSeparate3
            // 
            this.menuFileSeparate3.Name = "menuFileSeparate3";
            this.menuFileSeparate3.Size = new System.Drawing.Size(241, 6);
            // 
            // menuFileBackupProj
            // 
            this.menuFileBackupProj.Name = "menuFileBackupProj";
            this.menuFileBackupProj.Size = new System.Drawing.Size(244, 26);
            this.menuFileBackupProj.Text = "&Backup Project";
            this.menuFileBackupProj.Click += new System.EventHandler(this.FileMenu_Backup);
            // 
            // menuFileRestoreProj
            // 
            this.menuFileRestoreProj.Name = "menuFileRestoreProj";
            this.menuFileRestoreProj.Size = new System.Drawing.Size(244, 26);
            this.menuFileRestoreProj.Text = "&Restore Project";
            this.menuFileRestoreProj.Click += new System.EventHandler(this.FileMenu_Restore);
            // 
            // menuFileSeparate4
            // 
            this.menuFileSeparate4.Name = "menuFileSeparate4";
            this.menuFileSeparate4.Size = new System.Drawing.Size(241, 6);
            // 
            // menuFileAutoOpenLast
            // 
            this.menuFileAutoOpenLast.Name = "menuFileAutoOpenLast";
            this.menuFileAutoOpenLast.Size = new System.Drawing.Size(244, 26);
            this.menuFileAutoOpenLast.Text = "Auto Open Last Project";
            this.menuFileAutoOpenLast.Click += new System.EventHandler(this.FileMenu_AutoOpenLastProject);
            // 
            // menuFileSeparate5
            // 
            this.menuFileSeparate5.Name = "menuFileSeparate5";
            this.menuFileSeparate5.Size = new System.Drawing.Size(241, 6);
            // 
            // menuFileClearMRU
            // 
            this.menuFileClearMRU.Name = "menuFileClearMRU";
            this.menuFileClearMRU.Size = new System.Drawing.Size(244, 26);
            this.menuFileClearMRU.Text = "Clear Recent File List";
            this.menuFileClearMRU.Click += new System.EventHandler(this.FileMenu_ClearMRUList);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.Size = new System.Drawing.Size(244, 26);
            this.menuFileExit.Text = "E&xit";
            this.menuFileExit.Click += new System.EventHandler(this.FileMenu_Exit);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewStatusBar,
            this.menuViewRestore});
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(55, 24);
            this.menuView.Text = "&View";
            this.menuView.Click += new System.EventHandler(this.ViewMenu_Click);
            // 
            // menuViewStatusBar
            // 
            this.menuViewStatusBar.Checked = true;
            this.menuViewStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuViewStatusBar.Name = "menuViewStatusBar";
            this.menuViewStatusBar.Size = new System.Drawing.Size(254, 26);
            this.menuViewStatusBar.Text = "Status Bar";
            this.menuViewStatusBar.Click += new System.EventHandler(this.ViewMenu_StatusBar);
            // 
            // menuViewRestore
            // 
            this.menuViewRestore.Name = "menuViewRestore";
            this.menuViewRestore.Size = new System.Drawing.Size(254, 26);
            this.menuViewRestore.Text = "Restore Default Docking";
            this.menuViewRestore.Click += new System.EventHandler(this.ViewMenu_RestoreDocking);
            // 
            // menuProject
            // 
            this.menuProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProjectBuild,
            this.menuProjectBuildAll,
            this.menuProjectRun,
            this.menuProjectRunDebug,
            this.menuProjectSep1,
            this.menuProjectXRef,
            this.menuProjectSep2,
            this.menuProjectSettings,
            this.menuProjectEFBOpts,
            this.motionControllersToolStripMenuItem});
            this.menuProject.Name = "menuProject";
            this.menuProject.Size = new System.Drawing.Size(69, 24);
            this.menuProject.Text = "&Project";
            // 
            // menuProjectBuild
            // 
            this.menuProjectBuild.Name = "menuProjectBuild";
            this.menuProjectBuild.Size = new System.Drawing.Size(229, 26);
            this.menuProjectBuild.Text = "&Build Project";
            this.menuProjectBuild.Click += new System.EventHandler(this.ProjectMenu_Build);
            // 
            // menuProjectBuildAll
            // 
            this.menuProjectBuildAll.Name = "menuProjectBuildAll";
            this.menuProjectBuildAll.Size = new System.Drawing.Size(229, 26);
            this.menuProjectBuildAll.Text = "R&ebuild All";
            this.menuProjectBuildAll.Click += new System.EventHandler(this.ProjectMenu_BuildAll);
            // 
            // menuProjectRun
            // 
            this.menuProjectRun.Enabled = false;
            this.menuProjectRun.Name = "menuProjectRun";
            this.menuProjectRun.Size = new System.Drawing.Size(229, 26);
            this.menuProjectRun.Text = "&Run";
            this.menuProjectRun.Click += new System.EventHandler(this.ProjectMenu_Run);
            // 
            // menuProjectRunDebug
            // 
            this.menuProjectRunDebug.Enabled = false;
            this.menuProjectRunDebug.Name = "menuProjectRunDebug";
            this.menuProjectRunDebug.Size = new System.Drawing.Size(229, 26);
            this.menuProjectRunDebug.Text = "Run &Debug-Stopped";
            this.menuProjectRunDebug.Click += new System.EventHandler(this.ProjectMenu_RunDebug);
            // 
            // menuProjectSep1
            // 
            this.menuProjectSep1.Name = "menuProjectSep1";
            this.menuProjectSep1.Size = new System.Drawing.Size(226, 6);
            // 
            // menuProjectXRef
            // 
            this.menuProjectXRef.Name = "menuProjectXRef";
            this.menuProjectXRef.Size = new System.Drawing.Size(229, 26);
            this.menuProjectXRef.Text = "&Cross Reference...";
            this.menuProjectXRef.Click += new System.EventHandler(this.ProjectMenu_XRef);
            // 
            // menuProjectSep2
            // 
            this.menuProjectSep2.Name = "menuProjectSep2";
            this.menuProjectSep2.Size = new System.Drawing.Size(226, 6);
            // 
            // menuProjectSettings
            // 
            this.menuProjectSettings.Name = "menuProjectSettings";
            this.menuProjectSettings.Size = new System.Drawing.Size(229, 26);
            this.menuProjectSettings.Text = "&Settings...";
            this.menuProjectSettings.Click += new System.EventHandler(this.ProjectMenu_Settings);
            // 
            // menuProjectEFBOpts
            // 
            this.menuProjectEFBOpts.Name = "menuProjectEFBOpts";
            this.menuProjectEFBOpts.Size = new System.Drawing.Size(229, 26);
            this.menuProjectEFBOpts.Text = "EFB  Options...";
            this.menuProjectEFBOpts.Click += new System.EventHandler(this.ProjectMenu_EFBOptions);
            // 
            // motionControllersToolStripMenuItem
            // 
            this.motionControllersToolStripMenuItem.Name = "motionControllersToolStripMenuItem";
            this.motionControllersToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
            this.motionControllersToolStripMenuItem.Text = "Motion Controllers...";
            this.motionControllersToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenu_MotionSelector);
            // 
            // menuDebug
            // 
            this.menuDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDebugMonitor,
            this.menuDebugEdit,
            this.menuDebugUpdateRTE});
            this.menuDebug.Name = "menuDebug";
            this.menuDebug.Size = new System.Drawing.Size(68, 24);
            this.menuDebug.Text = "&Debug";
            // 
            // menuDebugMonitor
            // 
            this.menuDebugMonitor.Enabled = false;
            this.menuDebugMonitor.Name = "menuDebugMonitor";
            this.menuDebugMonitor.Size = new System.Drawing.Size(188, 26);
            this.menuDebugMonitor.Text = "&Monitor Mode";
            this.menuDebugMonitor.Click += new System.EventHandler(this.DebugMenu_Monitor);
            // 
            // menuDebugEdit
            // 
            this.menuDebugEdit.Enabled = false;
            this.menuDebugEdit.Name = "menuDebugEdit";
            this.menuDebugEdit.Size = new System.Drawing.Size(188, 26);
            this.menuDebugEdit.Text = "&Edit Mode";
            this.menuDebugEdit.Click += new System.EventHandler(this.DebugMenu_Edit);
            // 
            // menuDebugUpdateRTE
            // 
            this.menuDebugUpdateRTE.Enabled = false;
            this.menuDebugUpdateRTE.Name = "menuDebugUpdateRTE";
            this.menuDebugUpdateRTE.Size = new System.Drawing.Size(188, 26);
            this.menuDebugUpdateRTE.Text = "&Update RTE";
            this.menuDebugUpdateRTE.Click += new System.EventHandler(this.DebugMenu_UpdateRTE);
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolsProjCenter,
            this.menuToolsFlowView,
            this.menuToolsIOView,
            this.menuToolsAppTracker,
            this.menuToolsSeparate1,
            this.menuToolsCEWatch,
            this.menuToolsSeparate2,
            this.menuToolsClearMRU,
            this.toolStripSeparator1,
            this.menuToolsOptions,
            this.menuToolsErrorDecoder});
            this.menuTools.Name = "menuTools";
            this.menuTools.Size = new System.Drawing.Size(58, 24);
            this.menuTools.Text = "&Tools";
            // 
            // menuToolsProjCenter
            // 
            this.menuToolsProjCenter.Name = "menuToolsProjCenter";
            this.menuToolsProjCenter.Size = new System.Drawing.Size(185, 26);
            this.menuToolsProjCenter.Text = "&ProjectCenter";
            this.menuToolsProjCenter.Click += new System.EventHandler(this.ToolsMenu_ProjectCenter);
            // 
            // menuToolsFlowView
            // 
            this.menuToolsFlowView.Name = "menuToolsFlowView";
            this.menuToolsFlowView.Size = new System.Drawing.Size(185, 26);
            this.menuToolsFlowView.Text = "&FlowView";
            this.menuToolsFlowView.Click += new System.EventHandler(this.ToolsMenu_FlowView);
            // 
            // menuToolsIOView
            // 
            this.menuToolsIOView.Enabled = false;
            this.menuToolsIOView.Name = "menuToolsIOView";
            this.menuToolsIOView.Size = new System.Drawing.Size(185, 26);
            this.menuToolsIOView.Text = "&IOView";
            this.menuToolsIOView.Click += new System.EventHandler(this.ToolsMenu_IOView);
            // 
            // menuToolsAppTracker
            // 
            this.menuToolsAppTracker.Enabled = false;
            this.menuToolsAppTracker.Name = "menuToolsAppTracker";
            this.menuToolsAppTracker.Size = new System.Drawing.Size(185, 26);
            this.menuToolsAppTracker.Text = "&AppTracker";
            this.menuToolsAppTracker.Click += new System.EventHandler(this.ToolsMenu_AppTracker);
            // 
            // menuToolsSeparate1
            // 
            this.menuToolsSeparate1.Name = "menuToolsSeparate1";
            this.menuToolsSeparate1.Size = new System.Drawing.Size(182, 6);
            // 
            // menuToolsCEWatch
            // 
            this.menuToolsCEWatch.Enabled = false;
            this.menuToolsCEWatch.Name = "menuToolsCEWatch";
            this.menuToolsCEWatch.Size = new System.Drawing.Size(185, 26);
            this.menuToolsCEWatch.Text = "&CE Watch";
            this.menuToolsCEWatch.Click += new System.EventHandler(this.ToolsMenu_CEWatch);
            // 
            // menuToolsSeparate2
            // 
            this.menuToolsSeparate2.Name = "menuToolsSeparate2";
            this.menuToolsSeparate2.Size = new System.Drawing.Size(182, 6);
            // 
            // menuToolsClearMRU
            // 
            this.menuToolsClearMRU.Name = "menuToolsClearMRU";
            this.menuToolsClearMRU.Size = new System.Drawing.Size(185, 26);
            this.menuToolsClearMRU.Text = "Clear MRU";
            this.menuToolsClearMRU.Click += new System.EventHandler(this.ToolsMenu_ClearMRU);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
            // 
            // menuToolsOptions
            // 
            this.menuToolsOptions.Name = "menuToolsOptions";
            this.menuToolsOptions.Size = new System.Drawing.Size(185, 26);
            this.menuToolsOptions.Text = "&Options";
            this.menuToolsOptions.Click += new System.EventHandler(this.ToolsMenu_Options);
            // 
            // menuToolsErrorDecoder
            // 
            this.menuToolsErrorDecoder.Name = "menuToolsErrorDecoder";
            this.menuToolsErrorDecoder.Size = new System.Drawing.Size(185, 26);
            this.menuToolsErrorDecoder.Text = "Error Decoder";
            this.menuToolsErrorDecoder.Click += new System.EventHandler(this.HelpMenu_ErrorDecoder);
            // 
            // menuWindow
            // 
            this.menuWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWindowOutput,
            this.menuWindowExplorer});
            this.menuWindow.Name = "menuWindow";
            this.menuWindow.Size = new System.Drawing.Size(78, 24);
            this.menuWindow.Text = "&Window";
            // 
            // menuWindowOutput
            // 
            this.menuWindowOutput.Name = "menuWindowOutput";
            this.menuWindowOutput.Size = new System.Drawing.Size(256, 26);
            this.menuWindowOutput.Text = "&Output Window";
            this.menuWindowOutput.Click += new System.EventHandler(this.WindowMenu_Output);
            // 
            // menuWindowExplorer
            // 
            this.menuWindowExplorer.Name = "menuWindowExplorer";
            this.menuWindowExplorer.Size = new System.Drawing.Size(256, 26);
            this.menuWindowExplorer.Text = "&Project Explorer Window";
            this.menuWindowExplorer.Click += new System.EventHandler(this.WindowMenu_ProjExplorer);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpLANTALOR,
            this.menuHelpSeparate1,
            this.menuHelpAbout});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(55, 24);
            this.menuHelp.Text = "&Help";
            // 
            // menuHelpLANTALOR
            // 
            this.menuHelpLANTALOR.Name = "menuHelpLANTALOR";
            this.menuHelpLANTALOR.Size = new System.Drawing.Size(183, 26);
            this.menuHelpLANTALOR.Text = "DALSALIA Help";
            this.menuHelpLANTALOR.Click += new System.EventHandler(this.HelpMenu_DALSALIA);
            // 
            // menuHelpSeparate1
            // 
            this.menuHelpSeparate1.Name = "menuHelpSeparate1";
            this.menuHelpSeparate1.Size = new System.Drawing.Size(180, 6);
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.Size = new System.Drawing.Size(183, 26);
            this.menuHelpAbout.Text = "&About DALSALIA";
            this.menuHelpAbout.Click += new System.EventHandler(this.HelpMenu_About);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.tbNew,
            this.tbOpen,
            this.tbSave,
            this.tbSeparator1,
            this.tbPrint,
            this.tbHelp,
            this.tbSeparator2,
            this.tbMonitorMode,
            this.tbEditMode,
            this.tbUpdateRTE,
            this.tbSeparator3,
            this.tbCut,
            this.tbCopy,
            this.tbPaste,
            this.tbSeparator4,
            this.tbFlowView,
            this.tbScreenView,
            this.tbIOView,
            this.tbAppTracker,
            this.tbSeparator5,
            this.tbBuild,
            this.tbRun});
            this.toolStrip1.Location = new System.Drawing.Point(0, 28);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1093, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tbNew
            // 
            this.tbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNewProject,
            this.tbNewFlowchart,
            this.tbNewSubchart,
            this.tbNewScreen,
            this.tbNewDatalogSet});
            this.tbNew.Image = ((System.Drawing.Image)(resources.GetObject("tbNew.Image")));
            this.tbNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNew.Name = "tbNew";
            this.tbNew.Size = new System.Drawing.Size(38, 36);
            this.tbNew.Text = "toolStripDropDownButton1";
            this.tbNew.ToolTipText = "New...";
            // 
            // tbNewProject
            // 
            this.tbNewProject.Name = "tbNewProject";
            this.tbNewProject.Size = new System.Drawing.Size(191, 26);
            this.tbNewProject.Text = "Project";
            this.tbNewProject.Click += new System.EventHandler(this.tbNewProject_Click);
            // 
            // tbNewFlowchart
            // 
            this.tbNewFlowchart.Name = "tbNewFlowchart";
            this.tbNewFlowchart.Size = new System.Drawing.Size(191, 26);
            this.tbNewFlowchart.Text = "Standard Chart";
            this.tbNewFlowchart.Click += new System.EventHandler(this.tbNewFlowchart_Click);
            // 
            // tbNewSubchart
            // 
            this.tbNewSubchart.Name = "tbNewSubchart";
            this.tbNewSubchart.Size = new System.Drawing.Size(191, 26);
            this.tbNewSubchart.Text = "Subchart";
            this.tbNewSubchart.Click += new System.EventHandler(this.tbNewSubchart_Click);
            // 
            // tbNewScreen
            // 
            this.tbNewScreen.Name = "tbNewScreen";
            this.tbNewScreen.Size = new System.Drawing.Size(191, 26);
            this.tbNewScreen.Text = "Screen";
            this.tbNewScreen.Click += new System.EventHandler(this.tbNewScreen_Click);
            // 
            // tbNewDatalogSet
            // 
            this.tbNewDatalogSet.Name = "tbNewDatalogSet";
            this.tbNewDatalogSet.Size = new System.Drawing.Size(191, 26);
            this.tbNewDatalogSet.Text = "Datalog Set";
            this.tbNewDatalogSet.Click += new System.EventHandler(this.tbNewDataLogSet_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(29, 36);
            this.tbOpen.Text = "toolStripButton1";
            this.tbOpen.ToolTipText = "Open Project";
            this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(29, 36);
            this.tbSave.Text = "toolStripButton1";
            this.tbSave.ToolTipText = "Save Project";
            this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // tbSeparator1
            // 
            this.tbSeparator1.Name = "tbSeparator1";
            this.tbSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tbPrint
            // 
            this.tbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
            this.tbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Size = new System.Drawing.Size(29, 36);
            this.tbPrint.Text = "toolStripButton1";
            this.tbPrint.ToolTipText = "Print";
            this.tbPrint.Visible = false;
            this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
            // 
            // tbHelp
            // 
            this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
            this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Size = new System.Drawing.Size(29, 36);
            this.tbHelp.Text = "toolStripButton1";
            this.tbHelp.ToolTipText = "Show Help";
            this.tbHelp.Visible = false;
            this.tbHelp.Click += new System.EventHandler(this.tbHelp_Click);
            // 
            // tbSeparator2
            // 
            this.tbSeparator2.Name = "tbSeparator2";
            this.tbSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tbMonitorMode
            // 
            this.tbMonitorMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMonitorMode.Image = ((System.Drawing.Image)(resources.GetObject("tbMonitorMode.Image")));
            this.tbMonitorMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMonitorMode.Name = "tbMonitorMode";
            this.tbMonitorMode.Size = new System.Drawing.Size(29, 36);
            this.tbMonitorMode.Text = "toolStripButton1";
            this.tbMonitorMode.ToolTipText = "Enter Monitor Mode";
            this.tbMonitorMode.Visible = false;
            this.tbMonitorMode.Click += new System.EventHandler(this.tbMonitorMode_Click);
            // 
            // tbEditMode
            // 
            this.tbEditMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbEditMode.Image = ((System.Drawing.Image)(resources.GetObject("tbEditMode.Image")));
            this.tbEditMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbEditMode.Name = "tbEditMode";
            this.tbEditMode.Size = new System.Drawing.Size(29, 36);
            this.tbEditMode.Text = "toolStripButton1";
            this.tbEditMode.ToolTipText = "Enter Edit Mode";
            this.tbEditMode.Visible = false;
            this.tbEditMode.Click += new System.EventHandler(this.tbEditMode_Click);
            // 
            // tbUpdateRTE
            // 
            this.tbUpdateRTE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUpdateRTE.Image = ((System.Drawing.Image)(resources.GetObject("tbUpdateRTE.Image")));
            this.tbUpdateRTE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUpdateRTE.Name = "tbUpdateRTE";
            this.tbUpdateRTE.Size = new System.Drawing.Size(29, 36);
            this.tbUpdateRTE.Text = "toolStripButton1";
            this.tbUpdateRTE.ToolTipText = "Update Runtime";
            this.tbUpdateRTE.Visible = false;
            this.tbUpdateRTE.Click += new System.EventHandler(this.tbUpdateRTE_Click);
            // 
            // tbSeparator3
            // 
            this.tbSeparator3.Name = "tbSeparator3";
            this.tbSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tbCut
            // 
            this.tbCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCut.Image = ((System.Drawing.Image)(resources.GetObject("tbCut.Image")));
            this.tbCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCut.Name = "tbCut";
            this.tbCut.Size = new System.Drawing.Size(29, 36);
            this.tbCut.Text = "toolStripButton1";
            this.tbCut.ToolTipText = "Cut";
            this.tbCut.Visible = false;
            this.tbCut.Click += new System.EventHandler(this.tbCut_Click);
            // 
            // tbCopy
            // 
            this.tbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tbCopy.Image")));
            this.tbCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCopy.Name = "tbCopy";
            this.tbCopy.Size = new System.Drawing.Size(29, 36);
            this.tbCopy.Text = "toolStripButton1";
            this.tbCopy.ToolTipText = "Copy";
            this.tbCopy.Visible = false;
            this.tbCopy.Click += new System.EventHandler(this.tbCopy_Click);
            // 
            // tbPaste
            // 
            this.tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPaste.Image = ((System.Drawing.Image)(resources.GetObject("tbPaste.Image")));
            this.tbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPaste.Name = "tbPaste";
            this.tbPaste.Size = new System.Drawing.Size(29, 36);
            this.tbPaste.Text = "toolStripButton1";
            this.tbPaste.ToolTipText = "Paste";
            this.tbPaste.Visible = false;
            this.tbPaste.Click += new System.EventHandler(this.tbPaste_Click);
            // 
            // tbSeparator4
            // 
            this.tbSeparator4.Name = "tbSeparator4";
            this.tbSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // tbFlowView
            // 
            this.tbFlowView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbFlowView.Image = ((System.Drawing.Image)(resources.GetObject("tbFlowView.Image")));
            this.tbFlowView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbFlowView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbFlowView.Name = "tbFlowView";
            this.tbFlowView.Size = new System.Drawing.Size(36, 36);
            this.tbFlowView.Text = "toolStripButton1";
            this.tbFlowView.ToolTipText = "FlowView";
            this.tbFlowView.Click += new System.EventHandler(this.tbFlowView_Click);
            // 
            // tbScreenView
            // 
            this.tbScreenView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbScreenView.Image = ((System.Drawing.Image)(resources.GetObject("tbScreenView.Image")));
            this.tbScreenView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbScreenView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbScreenView.Name = "tbScreenView";
            this.tbScreenView.Size = new System.Drawing.Size(36, 36);
            this.tbScreenView.Text = "toolStripButton1";
            this.tbScreenView.ToolTipText = "ScreenView";
            this.tbScreenView.Click += new System.EventHandler(this.tbScreenView_Click);
            // 
            // tbIOView
            // 
            this.tbIOView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbIOView.Image = ((System.Drawing.Image)(resources.GetObject("tbIOView.Image")));
            this.tbIOView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbIOView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbIOView.Name = "tbIOView";
            this.tbIOView.Size = new System.Drawing.Size(36, 36);
            this.tbIOView.Text = "toolStripButton1";
            this.tbIOView.ToolTipText = "IO View";
            this.tbIOView.Click += new System.EventHandler(this.tbIOView_Click);
            // 
            // tbAppTracker
            // 
            this.tbAppTracker.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAppTracker.Image = ((System.Drawing.Image)(resources.GetObject("tbAppTracker.Image")));
            this.tbAppTracker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbAppTracker.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAppTracker.Name = "tbAppTracker";
            this.tbAppTracker.Size = new System.Drawing.Size(36, 36);
            this.tbAppTracker.Text = "toolStripButton1";
            this.tbAppTracker.ToolTipText = "AppTracker";
            this.tbAppTracker.Click += new System.EventHandler(this.tbAppTracker_Click);
            // 
            // tbSeparator5
            // 
            this.tbSeparator5.Name = "tbSeparator5";
            this.tbSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tbBuild
            // 
            this.tbBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBuild.Image = ((System.Drawing.Image)(resources.GetObject("tbBuild.Image")));
            this.tbBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBuild.Name = "tbBuild";
            this.tbBuild.Size = new System.Drawing.Size(29, 36);
            this.tbBuild.Text = "toolStripButton1";
            this.tbBuild.ToolTipText = "Build Project";
            this.tbBuild.Click += new System.EventHandler(this.tbBuild_Click);
            // 
            // tbRun
            // 
            this.tbRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRun.Image = ((System.Drawing.Image)(resources.GetObject("tbRun.Image")));
            this.tbRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRun.Name = "tbRun";
            this.tbRun.Size = new System.Drawing.Size(29, 36);
            this.tbRun.Text = "toolStripButton1";
            this.tbRun.ToolTipText = "Run Project";
            this.tbRun.Click += new System.EventHandler(this.tbRun_Click);
            // 
            // splitContainerMessage
            // 
            this.splitContainerMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerMessage.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMessage.Location = new System.Drawing.Point(0, 78);
            this.splitContainerMessage.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainerMessage.Name = "splitContainerMessage";
            this.splitContainerMessage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMessage.Panel1
            // 
            this.splitContainerMessage.Panel1.AutoScroll = true;
            this.splitContainerMessage.Panel1.Controls.Add(this.splitContainerProject);
            // 
            // splitContainerMessage.Panel2
            // 
            this.splitContainerMessage.Panel2.Controls.Add(this._projectMessagesControl);
            this.splitContainerMessage.Size = new System.Drawing.Size(1093, 750);
            this.splitContainerMessage.SplitterDistance = 400;
            this.splitContainerMessage.SplitterWidth = 5;
            this.splitContainerMessage.TabIndex = 4;
            this.splitContainerMessage.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainerBuild_SplitterMoved);
            // 
            // splitContainerProject
            // 
            this.splitContainerProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerProject.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerProject.Location = new System.Drawing.Point(0, 0);
            this.splitContainerProject.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainerProject.Name = "splitContainerProject";
            // 
            // splitContainerProject.Panel1
            // 
            this.splitContainerProject.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerProject.Panel1.Controls.Add(this._projectExplorer);
            // 
            // splitContainerProject.Panel2
            // 
            this.splitContainerProject.Panel2.AutoScroll = true;
            this.splitContainerProject.Panel2.Controls.Add(this.panelDataItem);
            this.splitContainerProject.Panel2.Controls.Add(this.panelDataLog);
            this.splitContainerProject.Panel2.Controls.Add(this.panelProject);
            this.splitContainerProject.Panel2.Controls.Add(this.panelFlowchart);
            this.splitContainerProject.Panel2.Controls.Add(this.panelProjDocs);
            this.splitContainerProject.Panel2.Controls.Add(this.panelScreen);
            this.splitContainerProject.Size = new System.Drawing.Size(1093, 400);
            this.splitContainerProject.SplitterDistance = 250;
            this.splitContainerProject.SplitterWidth = 5;
            this.splitContainerProject.TabIndex = 13;
            this.splitContainerProject.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainerProject_SplitterMoved);
            // 
            // _projectExplorer
            // 
            this._projectExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._projectExplorer.Location = new System.Drawing.Point(0, 0);
            this._projectExplorer.Margin = new System.Windows.Forms.Padding(5);
            this._projectExplorer.Name = "_projectExplorer";
            this._projectExplorer.Size = new System.Drawing.Size(250, 400);
            this._projectExplorer.TabIndex = 0;
            // 
            // panelDataItem
            // 
            this.panelDataItem.BackColor = System.Drawing.SystemColors.Control;
            this.panelDataItem.Controls.Add(this.lblDataItemPanel);
            this.panelDataItem.Controls.Add(this.ucDataItemPanel);
            this.panelDataItem.Location = new System.Drawing.Point(24, 167);
            this.panelDataItem.Margin = new System.Windows.Forms.Padding(4);
            this.panelDataItem.Name = "panelDataItem";
            this.panelDataItem.Size = new System.Drawing.Size(433, 43);
            this.panelDataItem.TabIndex = 16;
            // 
            // lblDataItemPanel
            // 
            this.lblDataItemPanel.AutoSize = true;
            this.lblDataItemPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataItemPanel.Location = new System.Drawing.Point(5, 9);
            this.lblDataItemPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDataItemPanel.Name = "lblDataItemPanel";
            this.lblDataItemPanel.Size = new System.Drawing.Size(144, 20);
            this.lblDataItemPanel.TabIndex = 2;
            this.lblDataItemPanel.Text = "Data Item Panel";
            // 
            // ucDataItemPanel
            // 
            this.ucDataItemPanel.AutoSize = true;
            this.ucDataItemPanel.Location = new System.Drawing.Point(223, 5);
            this.ucDataItemPanel.Margin = new System.Windows.Forms.Padding(5);
            this.ucDataItemPanel.Name = "ucDataItemPanel";
            this.ucDataItemPanel.Size = new System.Drawing.Size(731, 191);
            this.ucDataItemPanel.TabIndex = 1;
            // 
            // panelDataLog
            // 
            this.panelDataLog.BackColor = System.Drawing.SystemColors.Control;
            this.panelDataLog.Controls.Add(this.ucDataLogPanel);
            this.panelDataLog.Controls.Add(this.lblDataLogPanel);
            this.panelDataLog.Location = new System.Drawing.Point(24, 218);
            this.panelDataLog.Margin = new System.Windows.Forms.Padding(4);
            this.panelDataLog.Name = "panelDataLog";
            this.panelDataLog.Size = new System.Drawing.Size(433, 43);
            this.panelDataLog.TabIndex = 17;
            // 
            // ucDataLogPanel
            // 
            this.ucDataLogPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucDataLogPanel.Location = new System.Drawing.Point(225, 9);
            this.ucDataLogPanel.Margin = new System.Windows.Forms.Padding(5);
            this.ucDataLogPanel.Name = "ucDataLogPanel";
            this.ucDataLogPanel.Size = new System.Drawing.Size(199, 24);
            this.ucDataLogPanel.TabIndex = 2;
            // 
            // lblDataLogPanel
            // 
            this.lblDataLogPanel.AutoSize = true;
            this.lblDataLogPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataLogPanel.Location = new System.Drawing.Point(7, 15);
            this.lblDataLogPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDataLogPanel.Name = "lblDataLogPanel";
            this.lblDataLogPanel.Size = new System.Drawing.Size(139, 20);
            this.lblDataLogPanel.TabIndex = 1;
            this.lblDataLogPanel.Text = "Data Log Panel";
            // 
            // panelProject
            // 
            this.panelProject.BackColor = System.Drawing.SystemColors.Control;
            this.panelProject.Controls.Add(this.lblProjectPanel);
            this.panelProject.Controls.Add(this.ucProjectPanel);
            this.panelProject.Location = new System.Drawing.Point(21, 16);
            this.panelProject.Margin = new System.Windows.Forms.Padding(4);
            this.panelProject.Name = "panelProject";
            this.panelProject.Size = new System.Drawing.Size(436, 43);
            this.panelProject.TabIndex = 13;
            // 
            // lblProjectPanel
            // 
            this.lblProjectPanel.AutoSize = true;
            this.lblProjectPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProjectPanel.Location = new System.Drawing.Point(1, 4);
            this.lblProjectPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProjectPanel.Name = "lblProjectPanel";
            this.lblProjectPanel.Size = new System.Drawing.Size(122, 20);
            this.lblProjectPanel.TabIndex = 1;
            this.lblProjectPanel.Text = "Project Panel";
            // 
            // ucProjectPanel
            // 
            this.ucProjectPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucProjectPanel.Location = new System.Drawing.Point(225, 9);
            this.ucProjectPanel.Margin = new System.Windows.Forms.Padding(5);
            this.ucProjectPanel.Name = "ucProjectPanel";
            this.ucProjectPanel.Size = new System.Drawing.Size(199, 24);
            this.ucProjectPanel.TabIndex = 0;
            // 
            // panelFlowchart
            // 
            this.panelFlowchart.BackColor = System.Drawing.SystemColors.Control;
            this.panelFlowchart.Controls.Add(this.lblFlowchartPanel);
            this.panelFlowchart.Controls.Add(this.ucFlowchartPanel);
            this.panelFlowchart.Location = new System.Drawing.Point(24, 66);
            this.panelFlowchart.Margin = new System.Windows.Forms.Padding(4);
            this.panelFlowchart.Name = "panelFlowchart";
            this.panelFlowchart.Size = new System.Drawing.Size(433, 43);
            this.panelFlowchart.TabIndex = 14;
            // 
            // lblFlowchartPanel
            // 
            this.lblFlowchartPanel.AutoSize = true;
            this.lblFlowchartPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFlowchartPanel.Location = new System.Drawing.Point(7, 11);
            this.lblFlowchartPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFlowchartPanel.Name = "lblFlowchartPanel";
            this.lblFlowchartPanel.Size = new System.Drawing.Size(138, 20);
            this.lblFlowchartPanel.TabIndex = 2;
            this.lblFlowchartPanel.Text = "FlowchartPanel";
            // 
            // ucFlowchartPanel
            // 
            this.ucFlowchartPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucFlowchartPanel.Location = new System.Drawing.Point(223, 9);
            this.ucFlowchartPanel.Margin = new System.Windows.Forms.Padding(5);
            this.ucFlowchartPanel.Name = "ucFlowchartPanel";
            this.ucFlowchartPanel.Size = new System.Drawing.Size(199, 24);
            this.ucFlowchartPanel.TabIndex = 3;
            // 
            // panelProjDocs
            // 
            this.panelProjDocs.BackColor = System.Drawing.SystemColors.Control;
            this.panelProjDocs.Controls.Add(this.ucDocsPanel);
            this.panelProjDocs.Controls.Add(this.lblProjectDocsPanel);
            this.panelProjDocs.Location = new System.Drawing.Point(24, 268);
            this.panelProjDocs.Margin = new System.Windows.Forms.Padding(4);
            this.panelProjDocs.Name = "panelProjDocs";
            this.panelProjDocs.Size = new System.Drawing.Size(433, 39);
            this.panelProjDocs.TabIndex = 18;
            // 
            // ucDocsPanel
            // 
            this.ucDocsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucDocsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucDocsPanel.Location = new System.Drawing.Point(223, 9);
            this.ucDocsPanel.Margin = new System.Windows.Forms.Padding(5);
            this.ucDocsPanel.Name = "ucDocsPanel";
            this.ucDocsPanel.Size = new System.Drawing.Size(199, 24);
            this.ucDocsPanel.TabIndex = 3;
            // 
            // lblProjectDocsPanel
            // 
            this.lblProjectDocsPanel.AutoSize = true;
            this.lblProjectDocsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProjectDocsPanel.Location = new System.Drawing.Point(7, 11);
            this.lblProjectDocsPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProjectDocsPanel.Name = "lblProjectDocsPanel";
            this.lblProjectDocsPanel.Size = new System.Drawing.Size(172, 20);
            this.lblProjectDocsPanel.TabIndex = 2;
            this.lblProjectDocsPanel.Text = "Project Docs Panel";
            // 
            // panelScreen
            // 
            this.panelScreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panelScreen.Controls.Add(this.ucScreenPanel);
            this.panelScreen.Controls.Add(this.lblScreenPanel);
            this.panelScreen.Location = new System.Drawing.Point(24, 117);
            this.panelScreen.Margin = new System.Windows.Forms.Padding(4);
            this.panelScreen.Name = "panelScreen";
            this.panelScreen.Size = new System.Drawing.Size(433, 43);
            this.panelScreen.TabIndex = 15;
            // 
            // ucScreenPanel
            // 
            this.ucScreenPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucScreenPanel.Location = new System.Drawing.Point(223, 9);
            this.ucScreenPanel.Margin = new System.Windows.Forms.Padding(4);
            this.ucScreenPanel.Name = "ucScreenPanel";
            this.ucScreenPanel.Size = new System.Drawing.Size(199, 24);
            this.ucScreenPanel.TabIndex = 1;
            // 
            // lblScreenPanel
            // 
            this.lblScreenPanel.AutoSize = true;
            this.lblScreenPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreenPanel.Location = new System.Drawing.Point(7, 14);
            this.lblScreenPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblScreenPanel.Name = "lblScreenPanel";
            this.lblScreenPanel.Size = new System.Drawing.Size(121, 20);
            this.lblScreenPanel.TabIndex = 0;
            this.lblScreenPanel.Text = "Screen Panel";
            // 
            // _projectMessagesControl
            // 
            this._projectMessagesControl.BackColor = System.Drawing.Color.Transparent;
            this._projectMessagesControl.Location = new System.Drawing.Point(47, 18);
            this._projectMessagesControl.Margin = new System.Windows.Forms.Padding(5);
            this._projectMessagesControl.Name = "_projectMessagesControl";
            this._projectMessagesControl.Size = new System.Drawing.Size(676, 234);
            this._projectMessagesControl.TabIndex = 1;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 832);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip.Size = new System.Drawing.Size(1093, 26);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(55, 20);
            this.toolStripStatusLabel1.Text = "DALSALIA";
            // 
            // ProjectCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1093, 858);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.splitContainerMessage);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(1109, 888);
            this.Name = "ProjectCenter";
            this.Text = "DALSALIA ProjectCenter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Closed);
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResizeBegin += new System.EventHandler(this.Form_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Form_ResizeEnd);
            this.Resize += new System.EventHandler(this.Form_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainerMessage.Panel1.ResumeLayout(false);
            this.splitContainerMessage.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMessage)).EndInit();
            this.splitContainerMessage.ResumeLayout(false);
            this.splitContainerProject.Panel1.ResumeLayout(false);
            this.splitContainerProject.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProject)).EndInit();
            this.splitContainerProject.ResumeLayout(false);
            this.panelDataItem.ResumeLayout(false);
            this.panelDataItem.PerformLayout();
            this.panelDataLog.ResumeLayout(false);
            this.panelDataLog.PerformLayout();
            this.panelProject.ResumeLayout(false);
            this.panelProject.PerformLayout();
            this.panelFlowchart.ResumeLayout(false);
            this.panelFlowchart.PerformLayout();
            this.panelProjDocs.ResumeLayout(false);
            this.panelProjDocs.PerformLayout();
            this.panelScreen.ResumeLayout(false);
            this.panelScreen.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuProject;
        private System.Windows.Forms.ToolStripMenuItem menuDebug;
        private System.Windows.Forms.ToolStripMenuItem menuTools;
        private System.Windows.Forms.ToolStripMenuItem menuWindow;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuFileNew;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileLaunch;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparate1;
        private System.Windows.Forms.ToolStripMenuItem menuFileSave;
        private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparate2;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrintProj;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparate3;
        private System.Windows.Forms.ToolStripMenuItem menuFileBackupProj;
        private System.Windows.Forms.ToolStripMenuItem menuFileRestoreProj;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuViewStatusBar;
        private System.Windows.Forms.ToolStripMenuItem menuViewRestore;
        private System.Windows.Forms.ToolStripMenuItem menuProjectBuild;
        private System.Windows.Forms.ToolStripMenuItem menuProjectBuildAll;
        private System.Windows.Forms.ToolStripMenuItem menuProjectRun;
        private System.Windows.Forms.ToolStripSeparator menuProjectSep1;
        private System.Windows.Forms.ToolStripMenuItem menuProjectRunDebug;
        private System.Windows.Forms.ToolStripSeparator menuProjectSep2;
        private System.Windows.Forms.ToolStripMenuItem menuProjectXRef;
        private System.Windows.Forms.ToolStripMenuItem menuProjectSettings;
        private System.Windows.Forms.ToolStripMenuItem menuProjectEFBOpts;
        private System.Windows.Forms.ToolStripMenuItem menuDebugMonitor;
        private System.Windows.Forms.ToolStripMenuItem menuDebugEdit;
        private System.Windows.Forms.ToolStripMenuItem menuDebugUpdateRTE;
        private System.Windows.Forms.ToolStripMenuItem menuToolsProjCenter;
        private System.Windows.Forms.ToolStripMenuItem menuToolsFlowView;
        private System.Windows.Forms.ToolStripMenuItem menuToolsIOView;
        private System.Windows.Forms.ToolStripMenuItem menuToolsAppTracker;
        private System.Windows.Forms.ToolStripSeparator menuToolsSeparate1;
        private System.Windows.Forms.ToolStripMenuItem menuToolsCEWatch;
        private System.Windows.Forms.ToolStripSeparator menuToolsSeparate2;
        private System.Windows.Forms.ToolStripMenuItem menuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem menuWindowOutput;
        private System.Windows.Forms.ToolStripMenuItem menuWindowExplorer;
        private System.Windows.Forms.ToolStripSeparator menuHelpSeparate1;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbOpen;
        private System.Windows.Forms.ToolStripDropDownButton tbNew;
        private System.Windows.Forms.ToolStripButton tbSave;
        private System.Windows.Forms.ToolStripSeparator tbSeparator1;
        private System.Windows.Forms.ToolStripButton tbPrint;
        private System.Windows.Forms.ToolStripButton tbHelp;
        private System.Windows.Forms.ToolStripSeparator tbSeparator2;
        private System.Windows.Forms.ToolStripButton tbMonitorMode;
        private System.Windows.Forms.ToolStripButton tbEditMode;
        private System.Windows.Forms.ToolStripButton tbUpdateRTE;
        private System.Windows.Forms.ToolStripSeparator tbSeparator3;
        private System.Windows.Forms.ToolStripButton tbCut;
        private System.Windows.Forms.ToolStripButton tbCopy;
        private System.Windows.Forms.ToolStripButton tbPaste;
        private System.Windows.Forms.ToolStripSeparator tbSeparator4;
        private System.Windows.Forms.ToolStripButton tbFlowView;
        private System.Windows.Forms.ToolStripButton tbScreenView;
        private System.Windows.Forms.ToolStripButton tbIOView;
        private System.Windows.Forms.ToolStripButton tbAppTracker;
        private System.Windows.Forms.ToolStripSeparator tbSeparator5;
        private System.Windows.Forms.ToolStripButton tbBuild;
        private System.Windows.Forms.ToolStripButton tbRun;
        private System.Windows.Forms.ToolStripMenuItem tbNewProject;
        private System.Windows.Forms.ToolStripMenuItem tbNewFlowchart;
        private System.Windows.Forms.ToolStripMenuItem tbNewSubchart;
        private System.Windows.Forms.ToolStripMenuItem tbNewScreen;
        private System.Windows.Forms.ToolStripMenuItem tbNewDatalogSet;
        private System.Windows.Forms.SplitContainer splitContainerMessage;
        private System.Windows.Forms.SplitContainer splitContainerProject;
        private System.Windows.Forms.ToolStripMenuItem menuToolsClearMRU;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuFileAutoOpenLast;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private ProjectExplorer _projectExplorer;
        private System.Windows.Forms.Panel panelFlowchart;
        private System.Windows.Forms.Panel panelProject;
        private System.Windows.Forms.Panel panelProjDocs;
        private System.Windows.Forms.Panel panelDataItem;
        private System.Windows.Forms.Panel panelScreen;
        private System.Windows.Forms.Label lblScreenPanel;
        private System.Windows.Forms.Panel panelDataLog;
        private System.Windows.Forms.Label lblProjectPanel;
        private System.Windows.Forms.Label lblDataItemPanel;
        private System.Windows.Forms.Label lblProjectDocsPanel;
        private System.Windows.Forms.Label lblDataLogPanel;
        private System.Windows.Forms.Label lblFlowchartPanel;
        private ProjectPanel ucProjectPanel;
        private FlowchartPanel ucFlowchartPanel;
        private ScreenPanel ucScreenPanel;
        private DataItemPanel ucDataItemPanel;
        private DataLogPanel ucDataLogPanel;
        private DocumentPanel ucDocsPanel;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewProject;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewFlowchart;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewSubchart;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewScreen;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewDataLog;
        private System.Windows.Forms.ToolStripMenuItem menuFileClose;
        private ProjectMessages _projectMessagesControl;
        private System.Windows.Forms.ToolStripMenuItem motionControllersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparate4;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparate5;
        private System.Windows.Forms.ToolStripMenuItem menuHelpLANTALOR;
        private System.Windows.Forms.ToolStripMenuItem menuToolsErrorDecoder;
        private System.Windows.Forms.ToolStripMenuItem menuFileClearMRU;
    }
}
