/*
 * Hosts one project at a time in the main form. It reads command-line switches, restores the
 * window layout from the registry, opens and closes projects, and routes events from the project
 * explorer, the info panels, the message area and the cross-reference grid to project operations
 * and to a FlowView form it creates on demand. Whether Project is null is the shared state
 * everything keys on: SetMenubarAttributes and SetToolbarAttributes read IsProjectOpen at call
 * time, so they are called again after each open and close. OpenProject assigns Project, FlowWorks
 * and DataWorks and sets up the panels, while CloseProject settles FlowView charts and unsaved
 * changes first and then undoes that setup. The second half of the class holds the menu and
 * toolbar handlers, most of which forward to these methods.
 */
#define TRACE
#define DEBUG

namespace DALSALIA  //	ProjectCenter.cs
{
///<summary>
///LANTALOR.Net Project Center application
///
///
///</summary>  //  ver 10.1.9023.21
#region SCCSTagComment
#endregion  //  SCCSTagComment
//**************************************************************************
//*                          PUBLIC METHODS
//**************************************************************************
//**************************************************************************
//*                          PRIVATE METHODS
//**************************************************************************
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
//  LANTALOR.Net
using LANTALOR.Net.FlowView;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;

#endregion
///<summary>LANTALOR.10.Net Project Center program.</summary>
public partial class  ProjectCenter : Form                //  begin (1 of 2) class ProjectCenter
{
	/// <summary>
	/// Recent-file list kept in the registry under "RecentFiles" and shown in the File menu. It is
	/// created with a count of 10 and with the position of Clear Recent File List as its place in
	/// that menu. A click on an entry raises FileSelected, which goes to MruFileOpen.
	/// </summary>
	private readonly MruList				_mruList;
	/// <summary>
	/// The host panels in a fixed order. ExplorerPanel_SelectEvent indexes this list by the integer
	/// value of ProjectExplorer.PanelType, so the order here must match that enum's values, or the
	/// wrong panel is shown.
	/// </summary>
	private readonly List<InfoPanelBase>	_infoPanelList;

    #region Public properties
	/// <summary>
	/// Null whenever no project is open. Only OpenProject, CloseProject and Form_Closing assign it.
	/// Handlers reached from project-only menu items and buttons read it without a null check, and
	/// rely on those items being hidden or disabled when it is null.
	/// </summary>
	public	LANTALOR.Net.Project.CProject		Project { get; private set; }
	/// <summary>
	/// Taken from Project right after a successful open and set back to null in CloseProject, so it
	/// always belongs to the current project.
	/// </summary>
	public	LANTALOR.Net.FlowWorks.CFlowWorks	FlowWorks { get; private set; }
	public	LANTALOR.Net.DataWorks.CDataWorks	DataWorks { get; private set; }
	#endregion

    /// <summary>
    /// Read at call time by both attribute methods. Changing Project without calling them again
    /// leaves menus and buttons showing the previous state.
    /// </summary>
    private bool IsProjectOpen => Project != null;

	/// <summary>
	/// The info panel whose host Panel is visible. It stays null until the explorer first selects a
	/// panel, and after that only ExplorerPanel_SelectEvent changes it.
	/// </summary>
	private UserControl				_ucCurrent;
	/// <summary>
	/// The same FlowView form seen through two types. OpenFlowView sets both together, and
	/// FlowViewClosingEvent clears both. Most callers invoke OpenFlowView first and then use
	/// _iFlowView, relying on OpenFlowView leaving it non-null.
	/// </summary>
	private LANTALOR.Net.FlowView.FrmFlowView	_flowView;
	private LANTALOR.Net.FlowView.IFlowView		_iFlowView;
	/// <summary>
	/// The cross-reference grid that lives inside the messages control. It is read in the
	/// constructor only after InitializeComponent has created that control.
	/// </summary>
	private XRefGridControl					_xrefControl;
    /// <summary>
    /// Registry-backed store under this application's key. It holds the options, the form layout,
    /// both splitter positions, the AutoOpenLastProj flag (0 or 1) and the recent-file list.
    /// </summary>
    private readonly LANTALOR.Net.Utilities.RegistryTools _registryTools;
    /// <summary>
    /// Used by Form_Resize to put the message area back at its former size when the window comes
    /// back from the minimized state.
    /// </summary>
    private bool                            _wasMinimized;
    private System.Drawing.Size             _panel2SizeBeforeMinimize;

    /// <summary>
    /// Raised from Form_Resize, Form_ResizeBegin and Form_ResizeEnd, so that subscribers can follow
    /// the form's size changes. Each is invoked with ?. and is skipped when nobody has subscribed.
    /// </summary>
    public delegate void PanelCenterResizeHandler();
    public event PanelCenterResizeHandler Resize_Event;

    public delegate void PanelCenterResizeBeginHandler();
    public event PanelCenterResizeBeginHandler ResizeBegin_Event;

    public delegate void PanelCenterResizeEndHandler();
    public event PanelCenterResizeEndHandler ResizeEnd_Event;

    /// <summary>
    /// Set only by ProcessCommandLineSwitches. BuildProject writes them into the project settings
    /// at every build, so they follow the command line of the running session.
    /// </summary>
    private bool          _swStickyRTIDs;
    private bool          _swStickySubchartOrder;
    private bool          _swBuildUnusedCharts;
    /// <summary>
    /// The last argument that was not taken as a switch. Form_Load opens it in place of the
    /// auto-open behaviour.
    /// </summary>
    private string        _cmdLineProjectPath;
    private bool          _swRegenIOMapText;
    /// <summary>
    /// Loaded from the registry in the constructor and edited in place by DlgOptions.
    /// MessageTabsAtTop is read when a project opens and again after the options dialog returns OK.
    /// </summary>
    private ProjectCenterOptions _options;

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Constructor
    /// </summary>
    //
    //---------------------------------------------------------------------------
    public ProjectCenter()
	{
		// Switches are read first because ProcessTraceOptions tests the App trace flags they set.
		// Neither call touches controls, so both can run before InitializeComponent.
		ProcessCommandLineSwitches();
		ProcessTraceOptions();

		InitializeComponent();

        // Must follow InitializeComponent, because the messages control does not exist before it.
        _xrefControl = _projectMessagesControl.XRefControl;

        // Created before the options and the recent-file list, since both read from it.
        _registryTools = new LANTALOR.Net.Utilities.RegistryTools("LantaLix\\DALSALIA\\ProjectCenter");
        _options = new ProjectCenterOptions(_registryTools);
        _options.LoadOptions();

        // IndexOf is taken now, while Clear Recent File List still sits at its designer position
        // in the File menu.
        _mruList = new MruList(_registryTools, "RecentFiles", menuFile, 10, MruList.Separators.After, menuFile.DropDownItems.IndexOf(menuFileClearMRU));
		_mruList.FileSelected += new MruList.FileSelectedEventHandler(MruFileOpen);

        // The explorer and message area stays hidden until OpenProject shows it.
        splitContainerMessage.Visible = false;

        // Each explorer event goes to one handler below: panel switching, tool launching, and the
        // chart, data-item, data-log and document trees.
        _projectExplorer.PanelButton_Event += new ProjectExplorer.PanelButtonEventHandler(ExplorerPanel_SelectEvent);
        _projectExplorer.ToolButton_Event += new ProjectExplorer.ToolButtonEventHandler(ExplorerTool_ButtonEvent);
        _projectExplorer.FlowchartTree_Event += new ProjectExplorer.FlowchartTreeEventHandler(FlowchartTree_Event);
        _projectExplorer.DataItemTree_Event += new ProjectExplorer.DataItemTreeEventHandler(DataItemTree_Event);
        _projectExplorer.DataLogTree_Event += new ProjectExplorer.DataLogTreeEventHandler(DataLogTree_Event);
        _projectExplorer.DocumentTree_Event += new ProjectExplorer.DocumentTreeEventHandler(DocumentTree_Event);

        // The panels and the message and cross-reference controls report user actions back here,
        // and this form turns them into project or FlowView calls.
        ucFlowchartPanel.Action_Event += new System.Action<FlowchartPanel.Action, int>(FlowchartPanel_ActionEvent);
        ucDataItemPanel.Action_Event += new DataItemPanel.ActionHandler(DataItemPanel_ActionEvent);
        ucDataLogPanel.Action_Event += new DataLogPanel.ActionHandler(DataLogPanel_ActionEvent);
        ucDocsPanel.Action_Event += new DocumentPanel.ActionHandler(DocumentPanel_ActionEvent);
        _projectMessagesControl.Action_Event += new ProjectMessages.MessageActionEventHandler(ProjectMessages_ActionEvent);
        _xrefControl.Action_Event += new XRefGridControl.XrefActionEventHandler(Xref_ActionEvent);

        // Project is still null here, so both methods set the no-project state: project-only menus
        // and items hidden, project buttons disabled.
        SetMenubarAttributes();
        SetToolbarAttributes();

        #region List of panels
        // Order must match ProjectExplorer.PanelType; see _infoPanelList.
        _infoPanelList = new List<InfoPanelBase>
        {
            ucProjectPanel, ucFlowchartPanel, ucScreenPanel, ucDataItemPanel, ucDataLogPanel, ucDocsPanel
        };

        // Each panel gets this form as its owner. Its host Panel is then hidden and docked to fill
        // the right side, overriding the designer's positions, so only the one that
        // ExplorerPanel_SelectEvent shows is visible. The cast throws if a panel is not hosted
        // directly in a Panel.
        foreach (InfoPanelBase elem in _infoPanelList)
        {
            elem.Initialize(this);
            Panel parent = (Panel) elem.Parent;
            parent.Visible = false;
            parent.Dock = DockStyle.Fill;
            // Relies on the designer names: controls named with "lbl" are the design-time captions
            // and are hidden, and controls named with "uc" fill their host.
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl.Name.StartsWith("lbl")) ctrl.Visible = false;
                if (ctrl.Name.StartsWith("uc"))  ctrl.Dock = DockStyle.Fill;
            }
        }
        #endregion
    }   //  end Form constructor

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// RestoreSettings
    /// </summary>
    //
    //---------------------------------------------------------------------------
    void    RestoreSettings()
    {
        // Called from Form_Load, so the saved layout is applied before any project opens. If
        // nothing has been saved, the splitters default to 256 and 512 pixels. The message control
        // is then resized, since its height follows the splitter.
        _registryTools.LoadFormSettings("Settings", this);
        splitContainerProject.SplitterDistance = (int) _registryTools.GetSetting("ProjectSplitPosition", 256);
        splitContainerMessage.SplitterDistance = (int) _registryTools.GetSetting("MessageSplitPosition", 512);
        ResizeProjectMessages();
    }

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// SaveSettings
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void    SaveSettings()
    {
        // Called first thing in Form_Closing, so the layout is stored even when the close is then
        // cancelled at the save prompt.
        _registryTools.SaveSetting("ProjectSplitPosition", splitContainerProject.SplitterDistance);
        _registryTools.SaveSetting("MessageSplitPosition", splitContainerMessage.SplitterDistance);
        _registryTools.SaveFormSettings("Settings", this);
    }

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Process command line arguments;
    /// </summary>
    /// <remarks>
    /// switches are 
    /// /AutoGrowBlocks
    /// /ShowBlockNumbers
    /// /Trace:App
    /// /Trace:AutoRoute
    /// /Trace:DebugEvents
    /// /Trace:EditEvents
    /// /Trace:Import
    /// /Trace:Mouse
    /// /Trace:Paint
    /// /Trace:PBEvents
    /// /Trace:LantaLorCommands
    /// </remarks>
    //
    //---------------------------------------------------------------------------
    private void ProcessCommandLineSwitches()
	{
		// Goes through every argument after index 0, which Environment.GetCommandLineArgs fills
		// with the program path. Matching is case-insensitive through ToLower. For example,
		// "/Trace:Paint D:\Work\Line1.pdb" sets FV_PaintTraceSwitch and takes the path. A later
		// path argument overwrites an earlier one.
		_cmdLineProjectPath = "";
		string cmdLineSwitch;
		for (int i = 0; i < Environment.GetCommandLineArgs().Length; i++)
		{
			if (i == 0)
			{
				//	special case for first argument
				continue;
            }
            else
			{
				cmdLineSwitch = Environment.GetCommandLineArgs()[i];
				switch (cmdLineSwitch.ToLower())
				{
					// These switches only set App-wide flags. The trace flags are read once, right
					// after this method, by ProcessTraceOptions.
					case "/autogrowblocks":			App.ConfigAutoGrowBlocks = true;		break;
					case "/showblocknumbers":		App.ConfigDisplayBlockNumbers = true;	break;
					case "/trace:app":				App.PC_AppTraceSwitch = true;			break;
					case "/trace:autoroute":		App.FV_AutoRouteTraceSwitch = true;		break;
					case "/trace:debugevents":		App.FV_DebugEventsTraceSwitch = true;	break;
					case "/trace:editevents":		App.FV_EditEventsTraceSwitch = true;	break;
					case "/trace:import":			App.FV_ImportTraceSwitch = true;		break;
					case "/trace:mouse":			App.FV_MouseTraceSwitch = true;			break;
					case "/trace:paint":			App.FV_PaintTraceSwitch = true;			break;
					case "/trace:pbevents":			App.PC_EventsTraceSwitch = true;		break;
					case "/trace:tndcommands":		App.LantaLorCommandsTraceSwitch = true;		break;

                    // These four only set fields of this form. BuildProject writes them into the
                    // project's flags.
                    case "/stickyrtids":            _swStickyRTIDs = true;                  break;
                    case "/stickysubchartorder":    _swStickySubchartOrder = true;          break;
                    case "/buildunusedcharts":      _swBuildUnusedCharts = true;            break;
                    case "/regeniomaptext":         _swRegenIOMapText = true;               break;

                    default:
                        // Unknown slash arguments are skipped silently. A second '/' makes it an
                        // absolute path (Linux), not a switch.
                        if (cmdLineSwitch[0] == '/' && cmdLineSwitch.IndexOf('/', 1) < 0) continue;      //  switch not recognized or processed
                        // For "/foo" the test above skips the argument. For "/home/u/p.pdb" a
                        // second slash is found at index 5, so the argument reaches this line and
                        // becomes the path.
                        _cmdLineProjectPath = cmdLineSwitch;        //  not a switch, assume it's the path, to be opened after form initialization
                        break;
				}
            }
		}
    }   //  ProcessCommandLineSwitches

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// SetUpTraceOption
    /// </summary>
    //
    //---------------------------------------------------------------------------
    void    SetUpTraceOption(bool traceSwitch, TraceSource traceSource, TraceEventType traceType, string traceHeader)
    {
        // With the switch on, the method writes an empty information line and then the header as
        // event id 1. With it off, all listeners are removed, so later writes to that source go
        // nowhere.
        if (traceSwitch)
        {
            traceSource.TraceInformation(string.Empty);
            traceSource.TraceEvent(traceType, 1, traceHeader);
        }
        else
        {
            traceSource.Listeners.Clear();
        }
    }   //  end SetUpTraceOption

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// ProcessTraceOptions
    /// </summary>
    /// <remarks>
    /// This method reads the trace options from the application's configuration file 
    /// and initializes the tracing functionality.
    /// </remarks>
    //
    //---------------------------------------------------------------------------
    private void ProcessTraceOptions()
    {
        //  This sets the value of the trace switch from the switch's initial value
        BooleanSwitch bs = new BooleanSwitch("PB_TraceSwitch", "ProjectBinder");

        //  ProjectPanel trace                 
        SetUpTraceOption(App.PC_AppTraceSwitch, App.PC_AppTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);

        //  AutoRoute trace                 
        SetUpTraceOption(App.FV_AutoRouteTraceSwitch, App.FV_AutoRouteTrace, TraceEventType.Information,
                        "Startup " + App.UserName + " on " + App.Machine);

        //  Edit events                
        SetUpTraceOption(App.FV_EditEventsTraceSwitch, App.FV_EditEventsTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);

        //  Import                
        SetUpTraceOption(App.FV_ImportTraceSwitch, App.FV_ImportTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);

        //  Mouse                
        SetUpTraceOption(App.FV_MouseTraceSwitch, App.FV_MouseTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);

        //  Paint
        SetUpTraceOption(App.FV_PaintTraceSwitch, App.FV_PaintTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);

        //  PC events
        SetUpTraceOption(App.PC_EventsTraceSwitch, App.PC_EventsTrace, TraceEventType.Information,
                        "Startup " + App.AppPath + " User " + App.UserName + " on " + App.Machine);
    }

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// SetMenubarAttributes
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void SetMenubarAttributes()
    {
        // Rebuilds the whole menu state from IsProjectOpen every time. For the new-chart, screen
        // and data-log entries only Visible is set, so the designer's Enabled = false on Screen
        // and DataLog Set stays in effect. Print, Print Project, Backup, Restore, Run
        // Debug-Stopped and every Debug item are set disabled whether or not a project is open.
        menuFile.Visible                    = true;
        menuView.Visible                    = false;
        menuProject.Visible                 = IsProjectOpen;
        menuDebug.Visible                   = IsProjectOpen;
        menuTools.Visible                   = IsProjectOpen;
        menuWindow.Visible                  = false;
        menuHelp.Visible                    = true;

        menuFileNew.Enabled                 = true;
        menuFileNewProject.Visible          = true;
        menuFileNewFlowchart.Visible        = IsProjectOpen;
        menuFileNewSubchart.Visible         = IsProjectOpen;
        menuFileNewScreen.Visible           = IsProjectOpen;
        menuFileNewDataLog.Visible          = IsProjectOpen;
        menuFileOpen.Visible                = true;
        menuFileLaunch.Visible              = false;
        menuFileClose.Visible               = IsProjectOpen;
        menuFileSeparate1.Visible           = true;
        menuFileSave.Visible                = IsProjectOpen;
        menuFileSaveAs.Visible              = IsProjectOpen;
        menuFileSeparate2.Visible           = IsProjectOpen;
        menuFilePrint.Visible               = IsProjectOpen;
        menuFilePrint.Enabled               = false;
        menuFilePrintProj.Visible           = IsProjectOpen;
        menuFilePrintProj.Enabled           = false;
        menuFileSeparate3.Visible           = IsProjectOpen;
        menuFileBackupProj.Visible          = IsProjectOpen;
        menuFileBackupProj.Enabled          = false;
        menuFileRestoreProj.Visible         = IsProjectOpen;
        menuFileRestoreProj.Enabled         = false;
        menuFileSeparate4.Visible           = IsProjectOpen;
        menuFileExit.Enabled                = true;


        menuViewStatusBar.Enabled           = true;
        menuViewRestore.Enabled             = true;


        // Run is enabled here when a project is open, which overrides the designer's Enabled =
        // false.
        menuProjectBuild.Enabled            = IsProjectOpen;
        menuProjectBuildAll.Enabled         = IsProjectOpen;
        menuProjectRun.Enabled              = IsProjectOpen;
        menuProjectRunDebug.Enabled         = false;
        menuProjectSep1.Enabled             = true;
        menuProjectXRef.Enabled             = true;
        menuProjectSep2.Enabled             = true;
        menuProjectSettings.Enabled         = true;
        menuProjectEFBOpts.Enabled          = true;

        menuDebugMonitor.Enabled            = false;
        menuDebugEdit.Enabled               = false;
        menuDebugUpdateRTE.Enabled          = false;

        menuToolsProjCenter.Enabled         = false;
        menuToolsFlowView.Enabled           = true;
        menuToolsIOView.Enabled             = false;
        menuToolsAppTracker.Enabled         = false;
        menuToolsSeparate1.Enabled          = false;
        menuToolsCEWatch.Visible            = false;
        menuToolsCEWatch.Enabled            = false;
        // The separator follows CE Watch, which is hidden just above, so it is hidden as well.
        menuToolsSeparate2.Visible          = menuToolsCEWatch.Visible;
        menuToolsOptions.Enabled            = true;

        menuWindowOutput.Enabled            = true;
        menuWindowExplorer.Enabled          = true;

        menuHelpLANTALOR.Enabled                 = true;
        menuHelpSeparate1.Enabled           = true;
        menuHelpAbout.Enabled               = true;
    }   //  end menubar attributes

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// SetToolbarAttributes
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void SetToolbarAttributes()
    {
        // For buttons that the designer made invisible (Print, Help, Monitor Mode, Edit Mode,
        // Update RTE), only Enabled is set, so they stay hidden. Cut, Copy and Paste are shown
        // only with a project open. ScreenView and AppTracker are enabled and then hidden at once.
        toolStrip1.Enabled                  = true;
        tbNew.Enabled                       = true;
        tbNewProject.Enabled                = true;
        tbNewFlowchart.Enabled              = IsProjectOpen;
        tbNewSubchart.Enabled               = IsProjectOpen;
        tbNewScreen.Enabled                 = IsProjectOpen;
        tbNewDatalogSet.Enabled             = IsProjectOpen;
        tbOpen.Enabled                      = true;
        tbSave.Enabled                      = IsProjectOpen;
        tbSeparator1.Enabled                = IsProjectOpen;
        tbPrint.Enabled                     = IsProjectOpen;
        tbHelp.Enabled                      = true;
        tbSeparator2.Visible                = true;
        tbMonitorMode.Enabled               = IsProjectOpen;
        tbEditMode.Enabled                  = IsProjectOpen;
        tbUpdateRTE.Enabled                 = IsProjectOpen;
        tbSeparator3.Visible                = IsProjectOpen;
        tbCut.Visible                       = IsProjectOpen;
        tbCopy.Visible                      = IsProjectOpen;
        tbPaste.Visible                     = IsProjectOpen;
        tbSeparator4.Enabled                = IsProjectOpen;
        tbFlowView.Enabled                  = IsProjectOpen;
        tbScreenView.Enabled                = IsProjectOpen;
        tbIOView.Enabled                    = IsProjectOpen;
        tbAppTracker.Enabled                = IsProjectOpen;
        tbScreenView.Visible                = false;
        tbAppTracker.Visible                = false;
        tbSeparator5.Enabled                = IsProjectOpen;
        tbBuild.Enabled                     = IsProjectOpen;
        tbRun.Enabled                       = IsProjectOpen;
    }   //  end toolbar attributes

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OnStartUp
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void Form_Load(object sender, EventArgs e)
    {
        // Restores the layout first. A path on the command line takes precedence, and the
        // auto-open setting is read only when there is none.
        RestoreSettings();
        if (_cmdLineProjectPath != "")
        {
            // From the File Explorer right click -> "Edit" context menu
            if (!File.Exists(_cmdLineProjectPath))
            {
                MessageBox.Show(string.Format(Properties.Resources.CommandLineOpenFileNotFound, _cmdLineProjectPath), "Project",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // After a missing command-line file, the attribute methods are called again so the
                // form shows the plain no-project state.
                SetToolbarAttributes();
                SetMenubarAttributes();
                return;
            }
            OpenProject(_cmdLineProjectPath);
        }
        else
        {
            // Defaults to 0 (off) when the value was never saved. The File menu check mark is
            // synced to it before any early return.
            bool autoOpenProject = ((int)_registryTools.GetSetting("AutoOpenLastProj", 0) != 0);
            menuFileAutoOpenLast.Checked = autoOpenProject;
            if (!autoOpenProject) return;               //  from the File->AutoOpenLastProject menu item
            string lastMru = _mruList.GetLast();
            // The last recent-file entry must still exist on disk. If it is gone, auto-open is
            // turned off in both the registry and the menu, so the warning does not come back at
            // the next start.
            if (!File.Exists(lastMru))
            {
                MessageBox.Show(string.Format(Properties.Resources.AutoOpen_FileNotFound, lastMru), "Auto Open Last Project",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _registryTools.SaveSetting("AutoOpenLastProj", 0);
                menuFileAutoOpenLast.Checked = false;
                SetToolbarAttributes();
                SetMenubarAttributes();
                return;
            }
            // The flag is written back as 1 before the open. If OpenProject throws, its catch
            // resets the flag to 0 and the exception leaves Form_Load.
            _registryTools.SaveSetting("AutoOpenLastProj", 1);
            OpenProject(_mruList.GetLast());
        }
    }   //  end Form_Load

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Form Closing Event
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
        // Open FlowView charts are closed before the project, and the cancel result is discarded
        // here. CloseProject then decides whether the form may close; a Cancel at its save prompt
        // keeps the form open with the project loaded.
        SaveSettings();
        _iFlowView?.CloseAllCharts(out _);
        if (Project != null)
        {
            //  Close project; if user cancelling, set cancel to true
            if (!CloseProject())
            {
                //  Don't Close the form, or , we'll not have gotten the chance to save the project
                e.Cancel = true;
            }
            else Project = null;
        }
    }   //  end Form_Closing

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Form Closed Event
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void Form_Closed(object sender, FormClosedEventArgs e)
    {
    }

    private void Form_Resize(object sender, EventArgs e)
    {
        // Only a return to the Normal state restores anything. Minimized returns early, so the
        // explorer, the message area and the subscribers are not relaid out for a minimized
        // window.
        switch (WindowState)
        {
            case FormWindowState.Maximized:
                break;

            case FormWindowState.Minimized:
                _wasMinimized = true;
                return;

            case FormWindowState.Normal:
                if (_wasMinimized)
                {
                    // Restores the panel size recorded during the last Normal resize, then records
                    // the current size for the next time the window is minimized.
                    splitContainerMessage.Panel2.Size = _panel2SizeBeforeMinimize;
                    _wasMinimized = false;
                }
                _panel2SizeBeforeMinimize = splitContainerMessage.Panel2.Size;
                break;

            default:
                break;
        }
        _projectExplorer.ReLayout();
        // The message area is kept as wide as the form on every resize, on top of its anchoring.
        splitContainerMessage.Width = Width;

        // Raised before ResizeProjectMessages, so subscribers see the new form size while the
        // message control still has its old size.
        Resize_Event?.Invoke();

        ResizeProjectMessages();
    }       

    private void Form_ResizeBegin(object sender, EventArgs e)
    {
        ResizeBegin_Event?.Invoke();
    }   //  Form_ResizeBegin

    private void Form_ResizeEnd(object sender, EventArgs e)
    {
        ResizeEnd_Event?.Invoke();
    }   //  Form_ResizeEnd

    private void SplitContainerProject_SplitterMoved(object sender, SplitterEventArgs e)
	{
		// Each move is saved at once, as well as by SaveSettings at closing.
		_registryTools.SaveSetting("ProjectSplitPosition", splitContainerProject.SplitterDistance);
        _projectExplorer.ReLayout();
	}   //  SplitContainerProject_SplitterMoved

    private void SplitContainerBuild_SplitterMoved(object sender, SplitterEventArgs e)
    {
        // Moving this splitter changes the height of Panel2, so the message control is refitted to
        // it.
        _registryTools.SaveSetting("MessageSplitPosition", splitContainerMessage.SplitterDistance);
        _projectExplorer.ReLayout();
        ResizeProjectMessages();
    }   //  SplitContainerBuild_SplitterMoved

    #region Methods in FlowView that affect the ProjectCenter UI
    #region PB events with event routing through FlowView
    //---------------------------------------------------------------------------
    //
    /// <remarks>
    /// Op here is to leave the pointers null so our methods know that FlowView is gone
    /// </remarks>
    //
    //---------------------------------------------------------------------------
    private void FlowViewClosingEvent()
    {
        // Subscribed to FlowView's CloseEvent in OpenFlowView. Once both references are null, the
        // next OpenFlowView builds a fresh form instead of showing a closed one.
        App.DebugWriteLine($"FlowViewClosingEvent, {splitContainerMessage.SplitterDistance}");
        _flowView = null;
        _iFlowView = null;
    }   //  FlowViewClosingEvent()

    #endregion

    #region Private helper methods

    /// <summary>
    /// Copies the files and, when copySubDirs is true, recurses into each subdirectory. Files are
    /// copied with overwrite set to false, so a file of the same name already at the destination
    /// throws IOException and stops the copy partway. The subdirectory list is taken before the
    /// destination is created, so a destination inside the source is not copied into itself.
    /// </summary>
    private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
    {
        // Get information about the source directory
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);

        // Check if the source directory exists
        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
        }

        // Cache directories before we start copying
        DirectoryInfo[] dirs = dir.GetDirectories();

        // Create the destination directory
        if (!Directory.Exists(destDirName))
        {
            // CreateDirectory also creates any missing parent folders of the destination.
            Directory.CreateDirectory(destDirName);
        }

        // Get the file contents of the directory to copy
        FileInfo[] files = dir.GetFiles();

        foreach (FileInfo file in files)
        {

            // Create the path to the new copy of the file
            string temppath = Path.Combine(destDirName, file.Name);

            // Copy the file
            file.CopyTo(temppath, false);
        }

        // If copySubDirs is true, copy the subdirs then
        if (copySubDirs)
        {
            // Uses the subdirectory list taken before copying began.
            foreach (DirectoryInfo subdir in dirs)
            {
                // Create the subdirectory
                string temppath = Path.Combine(destDirName, subdir.Name);

                // Copy the subdirs
                DirectoryCopy(subdir.FullName, temppath, copySubDirs);
            }
        }
    }   //  DirectoryCopy

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// ResizeProjectMessages
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void    ResizeProjectMessages()
    {
        // Puts the messages control at the top-left of the lower panel, 10 pixels narrower than
        // the split container and as tall as Panel2. For example, a 1093-pixel-wide container
        // gives a control 1083 pixels wide.
        _projectMessagesControl.Location = new Point(0, 0);
        _projectMessagesControl.Width   = splitContainerMessage.Width - 10;
        _projectMessagesControl.Height  = splitContainerMessage.Panel2.Height;
    }   //  end ResizeProjectMessages

    #endregion

    #region Open, Close, New, Save Project

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenProject
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private bool    OpenProject(string projFilePath)
	{
		// Returns false, with nothing opened, when no path is given, when the current project
		// refuses to close, or when the upgrade is cancelled or fails. Exceptions from opening are
		// rethrown after the form is reset. On success it returns true with Project, FlowWorks,
		// DataWorks, the panels, the explorer and a hidden FlowView all set up.
		if(projFilePath == "") return false;  

        if (Project != null)
		{
			// If the user cancels closing the current project, that project stays open and nothing
			// else changes.
			if (!CloseProject()) return false;
			// Until another project opens, the project area is hidden and the plain title shown.
			splitContainerMessage.Hide();
			Text = LANTALOR.Net.Utilities.Resources.Project_Resources.ProjectCenter_Title;
		}

        //	Check for the case where the file name passed in is the project INI file instead of the project database file.
        if (!File.Exists(projFilePath))
        {
            // Only when the given file is missing does it try the same name with ".pdb". For
            // example, a missing "Line1.ini" becomes "Line1.pdb" if that file exists; otherwise
            // the original path is kept.
            string   newProjFilePath = Path.ChangeExtension(projFilePath, ".pdb" );
            if (File.Exists(newProjFilePath)) projFilePath = newProjFilePath;
		}

        // Set from the upgrade dialog only. It is used after Project.Open to replace the HMI
        // folder with an empty edge project.
        bool        convertEFBChannels = false;

        // Project is assigned before the upgrade check. Each early return below, and the catch,
        // reset it to null so the form never holds a half-opened project.
        Project = new LANTALOR.Net.Project.CProject(projFilePath, Modes.Existing);
		try
		{
            // The older-format path: the user may cancel here, and a false result from
            // UpgradeFrom8X also stops the open. In both cases Project is cleared before
            // returning.
            if (Project.Is8XProject(projFilePath))
            {
                Dialogs.DlgUpgrade dlgUpgrade = new Dialogs.DlgUpgrade();
                dlgUpgrade.StartPosition = FormStartPosition.CenterParent;
                DialogResult dlgResult = dlgUpgrade.ShowDialog();
                if (dlgResult == DialogResult.Cancel)
                {
                    Project = null;
                    return false;
                }
                convertEFBChannels = dlgUpgrade.CreateEmptyEdgeProject;
                bool upgradeFromOldVersion = Project.UpgradeFrom8X(projFilePath);
                if (!upgradeFromOldVersion)
                {
                    Project = null;
                    return false;
                }
            }

			Project.Open();
            if (convertEFBChannels)
            {
                // Deletes the project's HMI folder with everything in it, recreates it empty,
                // copies the empty edge project into it, and renames the copied .app to the
                // project name. The names are joined by plain concatenation, so HMIDir must end
                // with a directory separator.
                string dir = App.ProjInfo.HMIDir;
                string name = App.ProjInfo.Name;
                Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
                CProject.CopyEmptyEdgeProject(dir);
                File.Move(dir + "EmptyProject.app", dir + name + ".app");
            }
		}
		catch (Exception)
		{
			// An open that throws leaves no project and turns auto-open off in both the menu and
			// the registry, so the next start does not try the same file again. A project closed
			// above to make room stays closed.
			Project = null;
            menuFileAutoOpenLast.Checked = false;
            _registryTools.SaveSetting("AutoOpenLastProj", 0);
            throw;
		}

		// Set only after the open succeeded, so these never point at a half-opened project.
		FlowWorks = Project.FlowWorks;
		DataWorks = Project.DataWorks;

		// For example, "D:\Work\Line1.pdb" gives the window title followed by " (Line1)".
		string projName = Path.GetFileNameWithoutExtension(projFilePath);
		Text = string.Format(LANTALOR.Net.Utilities.Resources.Project_Resources.ProjectCenter_Title + " ({0})", projName);

        // The message and explorer area is shown only while a project is open. It is hidden in the
        // constructor and in FileMenu_Close. It is shown before the panels and the messages are
        // set up: a hidden grid lays out its bound columns again when shown (Mono), and a hidden
        // Panel2 is not sized.
        splitContainerMessage.Visible = true;
        ResizeProjectMessages();

        // Every panel receives the new project before any of them is filled, and the message
        // control gets the tab position from the options.
        foreach (InfoPanelBase panel in _infoPanelList)    panel.Setup(Project);
        ucProjectPanel.UpdateForm("");
        ucFlowchartPanel.UpdateForm((CFlowchart) _projectExplorer.SelectedFlowchart);
        _projectMessagesControl.Setup(Project, _options.MessageTabsAtTop);



        // Project is now set, so both methods switch to the project-open state.
        SetMenubarAttributes();
        SetToolbarAttributes();

        // The explorer is given the registry store, the chart model, the settings and the data-log
        // manager only after the panels have been set up.
        _projectExplorer.Initialize(_registryTools, FlowWorks, Project.Settings);
        _projectExplorer.DataItemTree_Initialize(Project.Settings);
        _projectExplorer.DataLogTree_Initialize(Project.DataLogManager);

        // Creating FlowView here leaves _flowView and _iFlowView non-null for the whole time the
        // project is open, unless the user closes FlowView.
        OpenFlowView(); // Open in background to prevent errors and other chaos
        _flowView.Hide();

        // The upgrade log is loaded into the message area when it exists. The flag is cleared and
        // saved even when there is no log file.
        if (Project.Settings.HasFlag(eProjFlags.JustUpgraded))
        {
            // Check for conversion log file
            string updateFile = Project.ProjInfo.ProjectDir + "LANTALOR10Upgrade.log";
            if (File.Exists(updateFile))
                _projectMessagesControl.FillAndDisplayUpdateLog(updateFile);
            // The log is shown at the first open only.
            Project.Settings.ClearFlag(eProjFlags.JustUpgraded);
            Project.Save();
        }

        // Changes to the project's call tree refill the explorer's chart tree and refresh the
        // chart panel through UpdateFlowchartTree.
        Project.CallTreeChanged += UpdateFlowchartTree;
        return true;
	}   //  End OpenProject

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenProjectFromZip
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void    OpenProjectFromZip(string filePath, string fileTitle)
    {
    }   //  OpenProjectFromZip

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// CloseProject
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private bool    CloseProject()
	{
		// Returns false only when the user cancels a save prompt, and nothing has been unloaded
		// by then. Returns true with no project.
		if (Project == null) return true;

        // Open FlowView charts are closed before the project's save prompt, so that a new chart
        // discarded there leaves the project before it is saved.
        bool        cancelled = false;
        // A cancel while FlowView closes its charts stops the close before any prompt appears.
        // When FlowView is not open, cancelled stays false.
        _iFlowView?.CloseAllCharts(out cancelled);
        if (cancelled) return false;

        int         saveAnswer;

        // ForceSave saves without asking. Otherwise, unsaved changes bring up a Yes/No/Cancel
        // prompt: Yes saves, No closes without saving, and Cancel returns false with everything
        // still loaded.
        if (Project.ForceSave)
        {
            Project.Save();
        }
        else if (Project.HasChanges)    //  from *.pdb
        {
            saveAnswer = (int) MessageBox.Show(Properties.Resources.Prompt_ProjectSave, LANTALOR.Net.Utilities.Resources.Project_Resources.MessageBoxCaption, MessageBoxButtons.YesNoCancel);
            switch (saveAnswer)
            {
                case (int) DialogResult.Yes:
                    Project.Save();
                    break;

                case (int) DialogResult.No:
                    break;

                case (int) DialogResult.Cancel:
                    return false;
            }
        }

        // From here on nothing can cancel. Build results are cleared and the explorer and panels
        // release the project before Project.Close.
        BuildInformation.Clear();

        _projectExplorer.UnLoad();
        ucProjectPanel.UnLoad();
        ucFlowchartPanel.UnLoad();
        ucScreenPanel.UnLoad();
        ucDataItemPanel.UnLoad();
        ucDataLogPanel.UnLoad();

        Project.Close();
        Project = null;

        // Called after Project is null, so menus and buttons return to the no-project state.
        SetMenubarAttributes();
        SetToolbarAttributes();

        FlowWorks = null;
        DataWorks = null;
        // The FlowView form was created for this project, so it is closed and dropped. The next
        // OpenFlowView then builds one for the next project.
        _flowView?.Close();
        _flowView = null;

        return true;
    }   //  CloseProject

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// New Project
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void NewProject()
    {
        // The current project is closed before the dialog appears, as File > Close closes it, so
        // cancelling the dialog leaves no project open and no project area shown.
        FileMenu_Close(this, EventArgs.Empty);
        // Still open means the user cancelled at the save prompt, so no new project is offered.
        if (IsProjectOpen) return;

        // The dialog is disposed when the using block ends, on every path.
        using (NewProjectDialog dlg = new NewProjectDialog(NewProjectDialog.Mode.New, _registryTools))
        {
            dlg.StartPosition = FormStartPosition.CenterParent;
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // The project is created on disk first; OpenProject then loads it like any other file,
            // and it joins the recent list as an opened one does.
            CProject.CreateNewProject(dlg.ProjectPath, dlg.HmiFlag);
            // The new project joins the recent list only when it opened.
            if (OpenProject(dlg.ProjectPath)) _mruList.AddFile(dlg.ProjectPath);
        }
    }   //  NewProject

    #endregion

    #region Project Build, Run/Debug methods

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// BuildProject
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private   void    BuildProject()
	{
		// A wait cursor is shown for the build. When FlowView holds unsaved charts, the user must
		// confirm saving them; Cancel returns before anything is saved or built.
		Cursor.Current = Cursors.WaitCursor;
        if (_iFlowView != null && _iFlowView.DoChartsNeedSaving())
        {
            string msg = "There are unsaved flowchart changes in FlowView. Press OK to save changed and continue.";
            LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox dlg = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox(msg, "Build Project", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dlg.ShowDialog() != DialogResult.OK) return;
            _iFlowView.SaveModifiedCharts();
        }
        // Saved before building, so the build works from the stored project.
        if (Project.HasChanges) Project.Save();

		BuildInformation.Clear();

        // The four command-line switches are written into the project flags before each build,
        // both true and false values.
        CProjectSettings    projSettings = App.ProjInfo.Settings;
        projSettings.WriteFlag( eProjFlags.RegenIOMapText,                          _swRegenIOMapText );
        projSettings.WriteFlag( eProjFlags.StickyRTIDs,                             _swStickyRTIDs );
        projSettings.WriteFlag( eProjFlags.StickySubChartOrder,                     _swStickySubchartOrder );
        projSettings.WriteFlag( eProjFlags.BuildUnusedCharts,                       _swBuildUnusedCharts );

        // Saved again after the build, so that the cross-reference reload below reads the built
        // data from the stored project.
        Project.Build();

        Project.Save();

        //	Update the XRef grid.  We can't do this unless the Project is saved, because the XRef class will try to load 
        //	from the Project model which doesn't get updated unless the Project is saved.
        _projectMessagesControl.ReloadXRefGrid();

        Debug.WriteLine("Load done");
        // The build status dialog is modal; the cursor goes back to the default only after it
        // closes.
        DALSALIA.Dialogs.DlgBuildStatus   dlgBuildStatus = new DALSALIA.Dialogs.DlgBuildStatus();
        dlgBuildStatus.ShowDialog();
        Cursor.Current = Cursors.Default;
	}   //  BuildProject

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// RunProject
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void RunProject()
    {
        // Always false here, so this path always launches the runtime without the debug stop.
        bool bRunInDebugStopped = false;

        // Charts and project are saved first. Because the charts are already saved, the
        // unsaved-chart prompt in BuildProject does not appear when it is called on the next line.
        if (_iFlowView != null && _iFlowView.DoChartsNeedSaving()) _iFlowView.SaveModifiedCharts();
        if (Project.ForceSave || Project.HasChanges) Project.Save();
        // A build runs only when the current build information holds errors, and the count is
        // checked again afterwards. For example, 2 errors lead to a rebuild; 0 errors after it
        // launch the runtime, and errors still present show the error box instead.
        if (BuildInformation.ErrorCount > 0) BuildProject();

        if (BuildInformation.ErrorCount > 0)
        {
            LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox dlg = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox("Project has errors", "Run Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dlg.ShowDialog();
        }
        else LaunchRuntime(bRunInDebugStopped);
    }   //  RunProject

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// LaunchRuntime
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void LaunchRuntime(bool bRunInDebugStopped)
    {
        // Starts the runtime executable from the application's startup folder, passing the
        // project's .cfg path in quotes. For example, RuntimeDir "D:\Work\Runtime\" and Name
        // "Line1" give the argument "D:\Work\Runtime\Line1.cfg" in quotes. RuntimeDir must end
        // with a separator.
        CProjInfo projInfo = Project.ProjInfo;

        string strRTPath = Application.StartupPath;		//	typically C:\LANTALOR.10\LANTALOR.Net\bin
        strRTPath = Path.Combine(Application.StartupPath, "lantalor10rt.exe");

        ProcessStartInfo startInfo = new ProcessStartInfo(strRTPath);
        startInfo.Arguments = "\"" + projInfo.RuntimeDir + projInfo.Name + ".cfg\"";
        // A failure to start the process is shown in a message box rather than thrown, so Run
        // returns normally.
        try
        {
            Process.Start(startInfo);
        }
        catch (Exception exc)
        {
            LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox dlg = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dlg.ShowDialog();
        }
    }   //  end LaunchRuntime

    #endregion

    #region ProjectExplorer TreeView handers

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// TreeBar_PanelButtonSelectEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void    ExplorerPanel_SelectEvent(ProjectExplorer.PanelType panelType)
	{
		// Selecting the panel that is already current does nothing. Otherwise the previous host
		// Panel is hidden and the new one shown, so at most one info panel is visible.
		var     infoPanel = _infoPanelList[(int) panelType];
		if (_ucCurrent == infoPanel) return;

		if (_ucCurrent != null) _ucCurrent.Parent.Visible = false;
		infoPanel.Parent.Visible = true;
		_ucCurrent = infoPanel;
    }   //  TreeBar_PanelButtonSelectEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// TreeBar_ToolButtonSelectEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void ExplorerTool_ButtonEvent(ProjectExplorer.ToolType buttonType)
    {
        // Tool types not listed in the switch are ignored.
        switch (buttonType)
        {
            case ProjectExplorer.ToolType.FlowView: OpenFlowView(); break;
            case ProjectExplorer.ToolType.ScreenView: OpenScreenView(); break;
            case ProjectExplorer.ToolType.IOView: OpenIOView(); break;
            case ProjectExplorer.ToolType.AppTracker: OpenAppTracker(); break;
        }
    }   //  end TreeBar_ToolButtonSelectEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// FlowchartTree_Event
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void FlowchartTree_Event(ProjectExplorer.TreeAction action)
    {
        // New-chart actions are handled first, whatever is selected. A null selection means a
        // group node, which only clears the panel or updates its enablements.
        if (action == ProjectExplorer.TreeAction.NewFlowchart)
        {
            NewChartHandler(FCKind.Standard);
        }
        else if (action == ProjectExplorer.TreeAction.NewSubchart)
        {
            NewChartHandler(FCKind.Subchart);
        }
        else if (_projectExplorer.SelectedFlowchart == null)
        {
            // A group node: the panel is cleared and offers no chart action.
            if (action == ProjectExplorer.TreeAction.Select)
                ucFlowchartPanel.UpdateForm(null);
            else if (action == ProjectExplorer.TreeAction.UpdateEnablements)
                ucFlowchartPanel.UpdateEnablements(_projectExplorer.FCEnablements);
        }
        else
        {
            // Charts that are external modules get no action from the tree.
            if (_projectExplorer.SelectedFlowchart == null || _projectExplorer.SelectedFlowchart.IsExternalModule()) return;
            var     chart = (CFlowchart) _projectExplorer.SelectedFlowchart;
            switch (action)
            {
                case ProjectExplorer.TreeAction.UpdateEnablements:
                    ucFlowchartPanel.UpdateEnablements(_projectExplorer.FCEnablements);
                    break;

                case ProjectExplorer.TreeAction.Select:
                    ucFlowchartPanel.UpdateForm(chart);
                    break;

                // Opens FlowView if needed, then the chart, visible.
                case ProjectExplorer.TreeAction.Open:
                    OpenFlowView();
                    _iFlowView.OpenChart(chart.OID, ChartOptions.Slow, ChartVisibility.Visible);
                    break;

                // The chart is closed in FlowView, if FlowView is open, before it is deleted. The
                // project is saved at once and the tree refilled.
                case ProjectExplorer.TreeAction.Delete:
                    _iFlowView?.CloseChart(chart.OID);
                    FlowWorks.DeleteFlowchart(chart.OID);
                    Project.Save();
                    UpdateFlowchartTree();
                    break;

                // Cancel in the name dialog returns before anything is created. Otherwise the copy
                // is added, the tree refreshed and the copy opened in FlowView.
                case ProjectExplorer.TreeAction.Duplicate:
                    var dlg = new Dialogs.DlgGetChartName(FlowWorks)
                    {
                        OriginalName = chart.Name
                    };
                    if (dlg.ShowDialog() == DialogResult.Cancel) return;

                    var newChart = FlowWorks.DuplicateFlowchart(chart.OID, dlg.NewName);
                    UpdateFlowchartTree();

                    OpenFlowView();
                    _iFlowView.OpenChart(newChart.OID, ChartOptions.Slow, ChartVisibility.Visible);
                    break;

                case ProjectExplorer.TreeAction.Build:
                    Project.BuildFlowchart(chart.OID);
                    break;

                case ProjectExplorer.TreeAction.Rename:
                    break;

                case ProjectExplorer.TreeAction.Print:
                    break;
            }
        }
    }   //  FlowchartTree_Event

    /// <summary>
    /// Also attached to Project.CallTreeChanged in OpenProject. The chart panel follows the
    /// selection, which is gone when the chart was removed.
    /// </summary>
    private void UpdateFlowchartTree()
    {
        // Goes through the RefreshTree action to refill the tree. The panel then gets the current
        // selection, which is null when the chart was removed or when the selection is not a
        // CFlowchart.
        FlowchartPanel_ActionEvent(FlowchartPanel.Action.RefreshTree, 0);
        ucFlowchartPanel.UpdateForm(_projectExplorer.SelectedFlowchart as CFlowchart);
    }   //  UpdateFlowchartTree

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DataItemTree_Event
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DataItemTree_Event(ProjectExplorer.TreeAction action, DataItemType diType)
    {
        switch (action)
        {
            // Enablement updates need nothing for data items.
            case ProjectExplorer.TreeAction.UpdateEnablements:  break;


            case ProjectExplorer.TreeAction.Select:
                // Selecting a data-item type in the tree sets which type the data-item panel
                // shows.
                ucDataItemPanel.SetDataItemType(diType);
                break;

            // A cross-reference of the whole type is shown in the message area.
            case ProjectExplorer.TreeAction.XRef:
                _projectMessagesControl.XRefDataType(diType);
                break;
        }
    }   //  DataItemTree_Event

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DataLogTree_Event : to select a data log in the explorer
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DataLogTree_Event(ProjectExplorer.TreeAction action, CDataLogSet logSet)
    {
        switch (action)
        {
            // Only selection is acted on; the log set is handed to the data-log panel.
            case ProjectExplorer.TreeAction.Select:
                ucDataLogPanel.SelectDataLogSet(logSet);
                break;
        }
    }   //  DataLogTree_Event

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DocumentTree_Event
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DocumentTree_Event(ProjectExplorer.TreeAction action, string filePath)
    {
        switch (action)
        {
            // Select shows the document in the panel, while Open asks the panel to open it.
            case ProjectExplorer.TreeAction.Select:
                ucDocsPanel.SelectDocument(filePath);
                break;

            case ProjectExplorer.TreeAction.Open:
                ucDocsPanel.OpenDocument(filePath);
                break;
        }
    }   //  DocumentTree_Event

    #endregion

    #region Panel events

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// FlowchartPanel_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void FlowchartPanel_ActionEvent(FlowchartPanel.Action action, int arg)
    {
        // Acts on the explorer's current chart. MoveUp, MoveDown and ChangeOrder read the
        // selection without a null check, so they depend on the panel offering them only while a
        // chart is selected.
        switch (action)
        {
            case FlowchartPanel.Action.RefreshTree:
                _projectExplorer.FlowchartTree_Fill();
                break;

            case FlowchartPanel.Action.Open:
                // With no chart selected in the explorer there is nothing to open.
                if (_projectExplorer.SelectedFlowchart == null)
                    break;
                // Read before OpenFlowView runs.
                COID chartOID = _projectExplorer.SelectedFlowchart.OID;
                OpenFlowView();
                _flowView.OpenFlowchart(chartOID, ChartVisibility.Visible);
                break;

            case FlowchartPanel.Action.SelectNext:
                _projectExplorer.FlowchartTree_SelectNext();
                break;

            case FlowchartPanel.Action.SelectPrev:
                _projectExplorer.FlowchartTree_SelectPrev();
                break;

            case FlowchartPanel.Action.MoveUp:
                // After the move only the user-chart and subchart groups of the tree are refilled.
                FlowWorks.MoveChartUp(_projectExplorer.SelectedFlowchart);
                _projectExplorer.FlowchartTree_ReFill(FCGroup.UserAndSubchart);
                break;

            case FlowchartPanel.Action.MoveDown:
                FlowWorks.MoveChartDown(_projectExplorer.SelectedFlowchart);
                _projectExplorer.FlowchartTree_ReFill(FCGroup.UserAndSubchart);
                break;

            case FlowchartPanel.Action.ChangeOrder:
                // The order must lie in 0..MaxFlowchartOrder inclusive, and must differ from the
                // current one. For example, with a maximum of 99, an argument of 100 is ignored,
                // and so is the chart's own order.
                if (arg < 0 || arg > FlowWorks.FCContainer.MaxFlowchartOrder) break;
                if (_projectExplorer.SelectedFlowchart.Order == arg) break;
                FlowWorks.ChangeOrder(_projectExplorer.SelectedFlowchart, arg);
                _projectExplorer.FlowchartTree_ReFill(FCGroup.UserAndSubchart);
                break;

            case FlowchartPanel.Action.SaveProject:
                // Saves and then refills the whole chart tree.
                Project.Save();
                _projectExplorer.FlowchartTree_Fill();
                break;
        }
    }   //  FlowchartPanel_ActionEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DataItemPanel_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DataItemPanel_ActionEvent(DataItemPanel.Action action)
    {
        switch (action)
        {
            case DataItemPanel.Action.XRef:
                // Cross-references the data item selected in the panel.
                _projectMessagesControl.XRefDataItem(ucDataItemPanel.SelectedDataItemOID);
                break;
        }
    }   //  DataItemPanel_ActionEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DataLogPanel_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DataLogPanel_ActionEvent(DataLogPanel.Action action)
    {
        switch (action)
        {
            case DataLogPanel.Action.AddLogSet:
                // After a set is added, the tree is refilled and given the last set in the
                // manager's list. Last() throws if that list is empty.
                _projectExplorer.DataLogTree_Fill(Project.DataLogManager.LogSetList.Last());
                break;

            case DataLogPanel.Action.DeleteLogSet:
                // After a delete the tree is refilled with no set passed.
                _projectExplorer.DataLogTree_Fill();
                break;

            case DataLogPanel.Action.RenameLogSet:
                // Only the labels change: a refill would select the set again and fill the panel
                // again, rewriting the name box being typed in.
                _projectExplorer.DataLogTree_Relabel();
                break;
        }
    }   //  DataLogPanel_ActionEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// DocumentPanel_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void DocumentPanel_ActionEvent(DocumentPanel.Action action)
    {
        switch (action)
        {
            // Next and Previous move the selection in the explorer's document tree. Refill clears
            // the tree before filling it again.
            case DocumentPanel.Action.Next:
                _projectExplorer.DocumentTree_SelectNext();
                break;

            case DocumentPanel.Action.Previous:
                _projectExplorer.DocumentTree_SelectPrev();
                break;

            case DocumentPanel.Action.Refill:
                _projectExplorer.DocumentTree_Clear();
                _projectExplorer.DocumentTree_Fill();
                break;
        }   //  switch (group)
    }   //  DocumentPanel_ActionEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// ProjectMessages_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void ProjectMessages_ActionEvent(ProjectMessages.Action action)
    {
        switch (action)
        {
            // Opens FlowView if needed, opens the chart given by the message's document OID, then
            // goes to the message's element in it.
            case ProjectMessages.Action.GoToFlowchart:
                OpenFlowView();
                _iFlowView.OpenChart(_projectMessagesControl.SelectedDocOID, ChartOptions.Slow,
                                ChartVisibility.Visible);
                _iFlowView.GoToBlock(_projectMessagesControl.SelectedDocOID, _projectMessagesControl.SelectedElementID);
                break;
        }   //  switch (group)
    }   //  ProjectMessages_ActionEvent

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Project_OpenChart
    /// </summary>
    //
    //---------------------------------------------------------------------------
    public void Project_OpenChart( COID oid, int blockNum )
    {
        // Public entry that opens a chart by OID and moves to a block, using the same sequence as
        // the message and cross-reference handlers.
        OpenFlowView();
        _iFlowView.OpenChart(oid, ChartOptions.Slow, ChartVisibility.Visible);
        _iFlowView.GoToBlock(oid, blockNum);    //  Depends on OpenChart processing events and oyt out of the message loop
    }   //  Project_OpenChart

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// Xref_ActionEvent
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void Xref_ActionEvent(XRefGridControl.XRefAction action, COID docOID, string location)
    {
        // Only a go-to on a flowchart does anything. The location must parse as a block number:
        // "42" opens the chart at block 42, while "A3" does nothing. Screen, data-log and
        // data-item targets are ignored.
        switch (action)
        {
            case XRefGridControl.XRefAction.XREF_GOTO:
                switch (docOID.ObjType)
                {
                    case ObjectType.Flowchart:
                        if (!int.TryParse(location, out int blockId)) break;

                        OpenFlowView();
                        _iFlowView.OpenChart(docOID, ChartOptions.Slow, ChartVisibility.Visible);
                        _iFlowView.GoToBlock(docOID, blockId);
                        break;

                    case ObjectType.Screen: break;  //  GoToScreenPanel
                    case ObjectType.DataLogSet: break;  //  GoToDataLogPanel
                    case ObjectType.DataItem: break;  //  GoToDataItemPanel
                }
                break;
        }
    }   //  Project_XrefEvent

    #endregion

    #region Open Runtimes

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenFlowView
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void	OpenFlowView()
    {
        // The form is built only once per project. The close and new-chart events are subscribed
        // before Initialize and StartUp run. Later calls only show the form and bring the open
        // form named "FrmFlowView" to the front.
        if (_flowView == null)
        {
            string[] extendedFunctionModuleList = { "" };
            // FlowView is tied to the project open when it is created, which is why CloseProject
            // closes it.
            _flowView = new FrmFlowView(Project, extendedFunctionModuleList, this);
            _iFlowView = _flowView;
            _flowView.CloseEvent += FlowViewClosingEvent;
            _flowView.NewChartEvent += NewChartHandler;
            _flowView.Initialize();
            _flowView.StartUp();
            _flowView.Show();
        }
        else
        {
            _flowView.Show();
            Application.OpenForms["FrmFlowView"]?.BringToFront();
        }
	}   //	End of OpenFlowView

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenScreenView
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void   OpenScreenView()
    {
    }   //  OpenScreenView

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenIOView
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void   OpenIOView()
    {
        // Starts IOView from the application folder, passing the project's .tio file in quotes.
        // ProjectDir must end with a separator, since the name is appended directly. A failure to
        // start throws to the caller.
        string appPath = Path.Combine(App.AppPath, "IOView.exe");
        string args = "\"" + App.ProjInfo.ProjectDir + App.ProjInfo.Name + ".tio\"";
        Process p = Process.Start(appPath, args);
    }   //  OpenIOView

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// OpenAppTracker
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void    OpenAppTracker()
    {
    }   //  OpenAppTracker

    #endregion

    //---------------------------------------------------------------------------
    //
    /// <summary>
    /// NewChartHandler
    /// </summary>
    //
    //---------------------------------------------------------------------------
    private void NewChartHandler(FCKind fcKind)
    {
        // Also subscribed to FlowView's NewChartEvent, so new charts requested from inside
        // FlowView take the same path. The chart is created in the model before FlowView opens it.
        var chart = FlowWorks.NewChart(fcKind, "");
        _projectExplorer.FlowchartTree_Fill();
        OpenFlowView();     //  Makes sure FlowView is opened
        _iFlowView.OpenChart(chart.OID, ChartOptions.New, ChartVisibility.Visible);   //  Posts a message to FlowView to open the new chart
        _projectExplorer.FlowchartTree_Fill();
    }   //  NewChartHandler

    #endregion

}   //  end (1 of 2) class ProjectCenter

}   //  end of namespace DALSALIA


namespace DALSALIA        //  ProjectCenter events
{
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using LANTALOR.Net.Project;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.Utilities;
using System.Collections.Generic;
using System.Drawing;

#endregion

///<summary>LANTALOR.10.Net Project Center program.</summary>
partial class ProjectCenter						//  begin (2 of 2) class ProjectCenter
{
#region File Menu Events

private void FileMenu_New(object sender, EventArgs e)
{
}   //  end FileMenu_New

private void FileNewProject_Click(object sender, EventArgs e)
{
    // The menu item and the toolbar item both go through NewProject, which closes the current
    // project first.
    NewProject();
}   //  ClFileNewProject_Click

private void FileNewFlowchart_Click(object sender, EventArgs e)
{
    // The menu and toolbar new-chart items and the explorer's new-chart actions all go through
    // NewChartHandler.
    NewChartHandler(FCKind.Standard);
}   //  FileNewFlowchart_Click

private void FileNewSubchart_Click(object sender, EventArgs e)
{
    NewChartHandler(FCKind.Subchart);
}   //  FileNewSubchart_Click

private void FileNewScreen_Click(object sender, EventArgs e)
{
}   //  FileNewScreen_Click

private void FileNewDataLog_Click(object sender, EventArgs e)
{
    // The data-log panel is shown before the set is added, so the user sees the panel that
    // changes.
    ExplorerPanel_SelectEvent(ProjectExplorer.PanelType.DataLog);
    ucDataLogPanel.AddLogSet();
}   //  FileNewDataLog_Click

//---------------------------------------------------------------------------
//
/// <summary>
/// OnFileOpen
/// </summary>
//
//---------------------------------------------------------------------------
private void FileMenu_Open(object sender, EventArgs e)
{
    // The dialog starts in the last project's root folder when that folder still exists.
    OpenFileDialog  dlg = new OpenFileDialog();
    dlg.Filter = Properties.Resources.FileSelection;
    if (System.IO.Directory.Exists(_mruList.GetLastProjectRootDirectory())) dlg.InitialDirectory = _mruList.GetLastProjectRootDirectory();
    DialogResult    result = dlg.ShowDialog();
    if (result != DialogResult.OK) return;

    // Extensions are compared without regard to case. The two project formats go to OpenProject;
    // any other extension is reported as an error and the method returns.
    string  ext = System.IO.Path.GetExtension(dlg.FileName);
    if (string.Compare(ext, Properties.Resources.FileExtensionLantalorNet, true) == 0 ||
        string.Compare(ext, Properties.Resources.FileExtensionLantalor8,   true) == 0)
    {
        // A failed or cancelled open returns here, before the recent list is touched.
        if (!OpenProject(dlg.FileName)) return;
    }
    else if (string.Compare(ext, Properties.Resources.FileExtensionLantalorZip, true) == 0)
    {
        OpenProjectFromZip(dlg.FileName, "FileTitle");
    }
    else
    {
        LANTALOR.Net.Utilities.LantalorError.CError32(LantalorError.Severity.Severe, "IDS_INVALID_PRJ_EXT", ext, false, "D:\\.DALSALIA\\LANTALOR.Net\\ProjectCenter\\ProjectCenter_MenuEvents.cs", 75, "FileMenu_Open");
        return;
    }

    // The list records the path the opened project reports about itself, not the name chosen in
    // the dialog.
    if (IsProjectOpen) _mruList.AddFile(Project.ProjInfo.ProjectPath);
}   //  FileMenu_Open

private void FileMenu_Launch(object sender, EventArgs e)
{
}   //  FileMenu_Launch

private void FileMenu_Close(object sender, EventArgs e)
{
    // A cancel at the save prompt leaves everything unchanged. With no project open, CloseProject
    // returns true, so the area is hidden and the plain title shown anyway.
    if (!CloseProject()) return;
    SetMenubarAttributes();
    splitContainerMessage.Hide();
    Text = LANTALOR.Net.Utilities.Resources.Project_Resources.ProjectCenter_Title;
}   //  FileMenu_Close

private void FileMenu_AutoOpenLastProject(object sender, EventArgs e)
{
    // Flips the check mark and saves it as 1 or 0. Only turning it on with no project open also
    // opens the last recent project now.
    ToolStripMenuItem current = (ToolStripMenuItem) sender;
    current.Checked = !current.Checked;
    bool autoOpenProject = current.Checked;
    _registryTools.SaveSetting("AutoOpenLastProj", autoOpenProject ? 1 : 0);

    if (!autoOpenProject || Project != null) return;

    string lastMru = _mruList.GetLast();
    // An empty recent list shows a warning and leaves the setting on.
    if (lastMru == "")
    {
        MessageBox.Show(string.Format(Properties.Resources.AutoOpen_NoMruEntries, lastMru), "Auto Open Last Project",
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
    }

    if (!File.Exists(lastMru))
    {
        MessageBox.Show(string.Format(Properties.Resources.AutoOpen_FileNotFound, lastMru), "Auto Open Last Project",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // A missing file turns the setting off in the registry.
        _registryTools.SaveSetting("AutoOpenLastProj", 0);
        SetToolbarAttributes();
        SetMenubarAttributes();
		return;
	}

    OpenProject(_mruList.GetLast());
}   //  FileMenu_AutoOpenLastProject

private void FileMenu_Save(object sender, EventArgs e)
{
    // Saves only; the recent list and the window title do not change.
    Project.Save();
}   //  FileMenu_Save

private void FileMenu_SaveAs(object sender, EventArgs e)
{
    #region Get new project path
    // The old name and folder are read, and the project saved, before the dialog. After OK, the
    // whole old folder is copied into the new one, and the five companion files are renamed from
    // the old name to the new. For example, old name "Line1" and new name "Line2" in folder "D:\B"
    // turn "D:\B\Line1.ini" into "D:\B\Line2.ini".
    string oldProjectTitle = Project.ProjInfo.Name;
    string oldProjectPath = Project.ProjInfo.ProjectDir;
    Project.Save();
    using (NewProjectDialog dlg = new NewProjectDialog(NewProjectDialog.Mode.SaveAs, _registryTools))
    {
        dlg.ProjectName = oldProjectTitle;
        dlg.StartPosition = FormStartPosition.CenterParent;
        if (dlg.ShowDialog() != DialogResult.OK) return;
        // The copied files still carry the old title until they are renamed below.
        string pre = Path.Combine(dlg.ProjectDir, oldProjectTitle);     //  NewProject\OldName (old name not changed)
        string post = Path.Combine(dlg.ProjectDir, dlg.ProjectName);    //  NewProject\NewProject (new dir name and name changed)
        // Copies with overwrite off, so files already in the destination folder make this throw,
        // and the steps below then do not run.
        DirectoryCopy(oldProjectPath, dlg.ProjectDir, true);            //  copy companion files in old into new directory
        // Each of the five files must exist in the copy; a missing one makes File.Move throw and
        // stops the rest of the save-as.
        File.Move(pre + ".lantalor", post + ".lantalor");                         //  Renames companion files with new name (directory has changed, 
        File.Move(pre + ".xref", post + ".xref");
        File.Move(pre + ".ini", post + ".ini");                         //    but project name hasn't changed, so file names haven't changed.
        File.Move(pre + ".tio", post + ".tio");                         //   We only need to get them to match the new name, 
        File.Move(pre + "_FlowViewPreferences.xml", post + "_FlowViewPreferences.xml");                  
        // Only the files directly in the runtime folders are deleted; their subfolders are left.
        // The copy then holds no runtime output from the old project, but keeps its runtime
        // settings (.cfg, saved above) under the new name.
        string RuntimeDir = dlg.ProjectDir + "\\" + LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Runtime;
        if (Directory.Exists(RuntimeDir))
        {
            DirectoryInfo di = new DirectoryInfo(dlg.ProjectDir + "\\" + LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Runtime);
            foreach (FileInfo file in di.EnumerateFiles())
            {
                file.Delete();
            }   //  foreach files in directory
            // The old project's .cfg is copied under the new name into the emptied runtime folder.
            File.Copy(Path.Combine(oldProjectPath, LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Runtime, oldProjectTitle + ".cfg"), Path.Combine(RuntimeDir, dlg.ProjectName + ".cfg"));
        }   //  if RuntimeDir exists
        // The CE runtime folder is emptied the same way, but nothing is copied back into it.
        RuntimeDir = dlg.ProjectDir + "\\" + LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Runtime_CE;
        if (Directory.Exists(RuntimeDir))
        {
            DirectoryInfo di = new DirectoryInfo(dlg.ProjectDir + "\\" + LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Runtime_CE);
            foreach (FileInfo file in di.EnumerateFiles())
            {
                file.Delete();
            }   //  foreach files in directory
        }   //  if RuntimeDir exists
        // The original is closed and the copy opened, so later edits go to the copy.
        CloseProject();
        OpenProject(dlg.ProjectPath);
        // The title, file name and modify date are set on the copy just opened and saved at once.
        Project.Title = dlg.ProjectName;
        Project.FileName = Path.GetFileName(dlg.ProjectPath);
        Project.ModifyDate = DateTime.Now;
        Project.Save();
    }   //  using NewProjectDialog
    #endregion
}   //  FileMenu_SaveAs

private void	FileMenu_Print(object sender, EventArgs e)
{
}   //  FileMenu_Print

private void	FileMenu_PrintProj(object sender, EventArgs e)
{
}   //  FileMenu_PrintProj

private void	FileMenu_Backup(object sender, EventArgs e)
{
}   //  FileMenu_Backup

private void	FileMenu_Restore(object sender, EventArgs e)
{
}   //  FileMenu_Restore

private void MruFileOpen(string fileName)
{
    try
    {
        // The file joins the recent list only when the open succeeded.
        bool result = OpenProject(fileName);
        if (!result) return;

        _mruList.AddFile(fileName);
    }
    catch (FileNotFoundException)
    {
        LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox dlg = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.LantaLorMessageBox($"Unable to find '{Path.GetFileName(fileName)}'\nIt will be removed from the MRU", "MRU Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        dlg.ShowDialog();
        _mruList.RemoveFile(fileName);
    }
}   //  MruFileOpen

private void FileMenu_ClearMRUList(object sender, EventArgs e)
{
    // The File menu version also clears the auto-open check mark but leaves the registry value as
    // it is. The Tools menu version only clears the list.
    menuFileAutoOpenLast.Checked = false;
    _mruList.RemoveAll();
}   //  FileMenu_ClearMRUList

private void recentFilesToolStripMenuItem_Click( object sender, EventArgs e )
{
}


private void	FileMenu_Exit( object sender, EventArgs e )
{
            // Application.Exit raises FormClosing, so Form_Closing still saves the layout and asks
            // about unsaved changes.
            Application.Exit();
}   //  FileMenu_Exit

#endregion

#region View menu event

private void	ViewMenu_Click( object sender, EventArgs evt )
{
}   //  ViewMenu_Click

private void	ViewMenu_StatusBar( object sender, EventArgs evt )
{
    // The item starts checked in the designer, matching the visible status strip.
    ToolStripMenuItem   item = sender as ToolStripMenuItem;
    item.Checked = !item.Checked;
    statusStrip.Visible = item.Checked;
}   //  ViewMenu_StatusBar

private void	ViewMenu_RestoreDocking( object sender, EventArgs evt )
{
}   //  ViewMenu_RestoreDocking

#endregion

#region Project menu events

private void	ProjectMenu_Build(object sender, EventArgs e)
{
    BuildProject();
}   //  ProjectMenu_Build

private void	ProjectMenu_BuildAll(object sender, EventArgs e)
{
    // The BuildAll flag is set in the project settings, and then the same BuildProject path runs.
    App.ProjInfo.Settings.SetFlag(eProjFlags.BuildAll);
    BuildProject();
}   //  ProjectMenu_BuildAll

private void	ProjectMenu_Run(object sender, EventArgs e)
{
    RunProject();
}   //  ProjectMenu_Run

private void	ProjectMenu_RunDebug(object sender, EventArgs e)
{
}   //  ProjectMenu_RunDebug

private void ProjectMenu_XRef(object sender, EventArgs e)
{
    // The cross-reference grid is reloaded after the dialog closes, whatever the dialog returned.
    using (DALSALIA.Dialogs.DlgXRef dlg = new DALSALIA.Dialogs.DlgXRef(Project))
    {
        dlg.StartPosition = FormStartPosition.CenterParent;
        dlg.ShowDialog();
    }
    _projectMessagesControl.ReloadXRefGrid();
}

private void	ProjectMenu_Settings(object sender, EventArgs e)
{
    // Counters and registers are looked up by their generated type OID. Each flag is true when at
    // least one data item of that type exists, and both are passed to the settings dialog.
    COID        counterTypeOID  = LANTALOR.Net.DataWorks.CDataItem.GenerateTypeOID(DataItemType.Counter);
    bool        hasCounters     = DataWorks.DataItemList.FindAll(o => o.TypeOID == counterTypeOID).Count > 0;
    COID        registerTypeOID = LANTALOR.Net.DataWorks.CDataItem.GenerateTypeOID(DataItemType.Register);
    bool        hasRegisters    = DataWorks.DataItemList.FindAll(o => o.TypeOID == registerTypeOID).Count > 0;
    using (DALSALIA.Dialogs.ProjectSettingsDialog dlg = new DALSALIA.Dialogs.ProjectSettingsDialog(Project.Settings, hasCounters, hasRegisters))
    {
        dlg.StartPosition = FormStartPosition.CenterParent;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            // The data item tree and the project panel are updated only after OK.
            _projectExplorer.DataItemTree_Configure(Project.Settings);
            ucProjectPanel.UpdateForm("");
        }
    }   //  using
}   //  ProjectMenu_Settings

//---------------------------------------------------------------------------
//
/// <summary>
/// ProjectMenu_EFBOptions
/// </summary>
//
//---------------------------------------------------------------------------
private void ProjectMenu_EFBOptions(object sender, EventArgs e)
{
    // The selector edits this list in place. The project reads its enables back from the same list
    // only when the dialog returns OK, and then saves.
    List<SelectorListItem>  efbList = Project.GetExtendedFunctionList();

    using (DlgItemsSelector itemSelector = new DlgItemsSelector(efbList))
    {
        itemSelector.Text = "External Function Modules";
        itemSelector.StartPosition = FormStartPosition.CenterParent;
        itemSelector.ShowDialog();
        // The result is read from the dialog's DialogResult property after ShowDialog returns.
        // Results other than OK and Cancel change nothing.
        switch (itemSelector.DialogResult)
        {
            case DialogResult.Cancel:   return;
            case DialogResult.OK:       Project.UpdateExtendedFunctionEnables(efbList); Project.Save(); break;
        }   //  switch
    }   //  using
}   //  ProjectMenu_EFBOptions

//---------------------------------------------------------------------------
//
/// <summary>
/// ProjectMenu_MotionSelector
/// </summary>
//
//---------------------------------------------------------------------------
private void ProjectMenu_MotionSelector(object sender, EventArgs e)
{
    // Only one controller can be picked. On OK, the Description of the first selected item becomes
    // the project's controller, and the project is saved even when nothing was selected.
    List<SelectorListItem>  motionList = Project.GetMotionControllersList();

    using (DlgItemsSelector itemSelector = new DlgItemsSelector(motionList))
    {
        itemSelector.Text = "Motion Controller Selector";
        itemSelector.StartPosition = FormStartPosition.CenterParent;
        itemSelector.SingleSelection = true;
        itemSelector.ShowDialog();
        switch (itemSelector.DialogResult)
        {
            case DialogResult.Cancel: return;
            case DialogResult.OK:
                if (itemSelector.SelectedItemList.Count > 0)
                    Project.ChangeSelectedMotionController(itemSelector.SelectedItemList[0].Description);
                Project.Save();
                break;
        }   //  switch
    }   //  using
}   //  ProjectMenu_MotionSelector

#endregion

#region Debug menu events

private void    DebugMenu_Monitor(object sender, EventArgs e)
{
}   //  DebugMenu_Monitor

private void    DebugMenu_Edit(object sender, EventArgs e)
{
}   //  DebugMenu_Edit

private void    DebugMenu_UpdateRTE(object sender, EventArgs e)
{
}   //  DebugMenu_UpdateRTE

#endregion


#region Tools menu events

private void    ToolsMenu_ProjectCenter(object sender, EventArgs e)
{
}   //  ClToolsProjectCenter_Click

private void    ToolsMenu_FlowView(object sender, EventArgs e)
{
    OpenFlowView();
}   //  ToolsMenu_FlowView

private void    ToolsMenu_IOView(object sender, EventArgs e)
{
    OpenIOView();
}   //  ToolsMenu_IOView

private void    ToolsMenu_AppTracker(object sender, EventArgs e)
{
    OpenAppTracker();
}   //  ToolsMenu_AppTracker

private void    ToolsMenu_CEWatch(object sender, EventArgs e)
{
}   //  ToolsMenu_CEWatch

private void ToolsMenu_ClearMRU(object sender, EventArgs e)
{
    _mruList.RemoveAll();
}   //  ToolsMenu_ClearMRU

private void ToolsMenu_Options(object sender, EventArgs e)
{
    // The dialog edits _options in place; after OK the message-tab position is applied to the
    // message area.
    using (DlgOptions optionsDialog = new DlgOptions(_options))
    {
        optionsDialog.StartPosition = FormStartPosition.CenterParent;
        if (optionsDialog.ShowDialog() == DialogResult.OK)
        {
            _projectMessagesControl.SetTabsLocation(_options.MessageTabsAtTop);
        }
    }   //  using
}   //  ToolsMenu_Options

#endregion

#region Window menu events

private void    WindowMenu_Output(object sender, EventArgs e)
{
}   //  WindowMenu_Output

private void    WindowMenu_ProjExplorer(object sender, EventArgs e)
{
}   //  WindowMenu_ProjExplorer

#endregion

#region Help menu events

private void    HelpMenu_DALSALIA(object sender, EventArgs e)
{
}   //  HelpMenu_DALSALIA

private void    HelpMenu_About(object sender, EventArgs e)
{
    // Modal, and disposed when the using block ends.
    using (Dialogs.HelpAboutDialog dlg = new Dialogs.HelpAboutDialog())
    {
        dlg.ShowDialog();
    }   //  using
}   //  HelpMenu_About

private void HelpMenu_ErrorDecoder(object sender, EventArgs e)
{
    // Opened without blocking, with this form passed to it, so it stays open next to the main
    // window; each click creates a new one.
    DlgErrorDecoder dlg = new DlgErrorDecoder(this);
    dlg.StartPosition = FormStartPosition.CenterScreen;
    dlg.Show();
}   //  HelpMenu_ErrorDecoder

#endregion

#region Toolbar events

private void    tbNewProject_Click(object sender, System.EventArgs e)
{
    // The toolbar items reuse the menu code paths, so both behave the same.
    NewProject();
}   //  tbNewProject_Click

private void    tbNewFlowchart_Click(object sender, System.EventArgs e)
{
    NewChartHandler(FCKind.Standard);
}   //  tbNewFlowchart_Click

private void    tbNewSubchart_Click(object sender, System.EventArgs e)
{
    NewChartHandler(FCKind.Subchart);
}   //  tbNewSubchart_Click

private void    tbNewScreen_Click(object sender, System.EventArgs e)
{
}   //  tbNewScreen_Click

private void    tbNewDataLogSet_Click(object sender, System.EventArgs e)
{
    // Same path as File > New > DataLog Set: the panel is shown and a set added.
    FileNewDataLog_Click(sender, e);
}   //  tbNewDataLogSet_Click

private void    tbOpen_Click(object sender, System.EventArgs e)
{
    // Same path as File > Open, including the recent-list update.
    FileMenu_Open(sender, e);
}   //  tbOpen_Click

private void    tbSave_Click(object sender, System.EventArgs e)
{
    FileMenu_Save(sender, e);
}   //  tbSave_Click

private void  tbPrint_Click( object sender, System.EventArgs e )
{
}   //  tbPrint_Click

private void  tbHelp_Click( object sender, System.EventArgs e )
{
}   //  tbHelp_Click

private void  tbMonitorMode_Click( object sender, System.EventArgs e )
{
}   //  tbMonitorMode_Click

private void  tbEditMode_Click( object sender, System.EventArgs e )
{
}   //  tbEditMode_Click

private void  tbUpdateRTE_Click( object sender, System.EventArgs e )
{
}   //  tbUpdateRTE_Click

private void  tbCut_Click( object sender, System.EventArgs e )
{
}   //  tbCut_Click

private void  tbCopy_Click( object sender, System.EventArgs e )
{
}   //  tbCopy_Click

private void  tbPaste_Click( object sender, System.EventArgs e )
{
}   //  tbPaste_Click

private void  tbFlowView_Click( object sender, System.EventArgs e )
{
    // Opens or brings forward the same FlowView form as Tools > FlowView.
    OpenFlowView();
}   //  tbFlowView_Click

private void  tbScreenView_Click( object sender, System.EventArgs e )
{
}   //  tbScreenView_Click

private void  tbIOView_Click( object sender, System.EventArgs e )
{
    OpenIOView();
}   //  tbIOView_Click

private void  tbAppTracker_Click( object sender, System.EventArgs e )
{
}   //  tbAppTracker_Click

private void  tbBuild_Click( object sender, System.EventArgs e )
{
    // The same build as Project > Build Project, without setting the BuildAll flag.
    BuildProject();
}   //  tbBuild_Click

private void  tbRun_Click( object sender, System.EventArgs e )
{
    // The same save, build-if-errors and launch sequence as Project > Run.
    RunProject();
}   //  tbRun_Click

private void  tbTarget_Click( object sender, System.EventArgs e )
{
}   //  tbTarget_Click

#endregion


}   //  end (2 of 2) class ProjectCenter

}   //  end of namespace DALSALIA
