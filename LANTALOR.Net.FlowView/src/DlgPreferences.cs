/*
 * Edits the flow-chart project preferences, plus a few user-level settings, through a tabbed
 * dialog. Setup must run before the form is shown: it fixes the preference stores, the host and
 * the column range that DlgPreferences_Load relies on. Load copies values into check boxes, font
 * text boxes, colour swatches and two colour grids; each edit handler only updates its control and
 * sets ChangesMade. btnOK_Click asks DlgPreferencesSave what to do, then either writes every
 * control back through UpdatePreferencesIMDB and saves, or overwrites the project file with a
 * default one. The preference stores use a stateful Prefix, so each read or write must follow the
 * matching Prefix assignment, and one shared _OCP colour picker serves every colour button.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANTALOR.Net.FlowView.ColorPicker;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    public partial class DlgPreferences:Form
    {
        #region Private  Fields

        private DialogResult _Result;          // OK or Cancel setting for main dialog Confirm Abort
        private bool _CachedChangesMade;       // local cached copy of the Has Changes Made indicator

        /// <summary>
        /// Host form whose FocusDialog is pointed at each FontDialog while it is open and back at
        /// this dialog afterwards; it is also the parent for the help window.
        /// </summary>
        private FrmFlowView _host;
        /// <summary>
        /// Used only to find the project directory when preference files are reloaded.
        /// </summary>
        private CProject _project;
        /// <summary>
        /// Used to build the project file name "&lt;projectName&gt;_FlowViewPreferences.xml" when a
        /// reset reloads the project preferences.
        /// </summary>
        private string _projectName;
        /// <summary>
        /// The project-level store from App.Preferences, shared with the rest of the application;
        /// every read and write goes through its current Prefix.
        /// </summary>
        private Preferences _ProjectPreferences;

        /// <summary>
        /// The one live colour picker. Each colour button disposes the previous picker before it
        /// creates a new one, and every SelectedColorChanged handler reads the colour from this
        /// field, so the handler always sees the newest picker.
        /// </summary>
        private OfficeColorPicker _OCP;

        #endregion

        /// <summary>
        /// Builds the controls only; no preference values are read until Setup and the Load event
        /// run.
        /// </summary>
        public DlgPreferences()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the dialog is shown, because Load reads _ProjectPreferences and
        /// _project and assigns spinColumns.Value, which has to fall inside the range set here.
        /// </summary>
        public void Setup(CProject project, string projectName, FrmFlowView Host)
        {
            // Removes the fourth page, tabUnusedControls in the order InitializeComponent adds the
            // pages. The controls on it, such as chkHeaders, the toolbar options and the explorer
            // font and colours, are never shown, but Load still fills them and
            // UpdatePreferencesIMDB still writes them back.
            MainTab.TabPages.RemoveAt(3);
            
            _project                                       = project;
            _projectName                                   = projectName;
            _ProjectPreferences                            = App.Preferences[PrefType.Project];
            _CachedChangesMade = _ProjectPreferences.ChangesMade;
            _host = Host;
            // Stays Cancel unless btnOK_Click, btnCancel_Click or the error fallback in Load sets
            // another value.
            _Result = DialogResult.Cancel;
            spinColumns.Minimum                            = 5;
            // With a minimum of 5, a stored DefaultNumberOfColumns below 5 or above MaxNumberCols
            // makes the Value assignment in Load throw ArgumentOutOfRangeException.
            spinColumns.Maximum                            = App.Product.MaxNumberCols;
        }

        /// <summary>
        /// Callers read this after the dialog closes. OK means preferences were saved, reset or
        /// reloaded; Cancel means nothing changed or the save prompt chose ChangeNothing; Abort
        /// comes from the Cancel button.
        /// </summary>
        public DialogResult Result => _Result;

        #region Event Handlers 

        /// <summary>
        /// Fills every control from the stores. Each section sets Prefix first, because Item, Color
        /// and Font resolve their key under the current prefix; "BackColor" is read three times
        /// here under three different prefixes.
        /// </summary>
        private void DlgPreferences_Load(object sender, EventArgs e)
        {
            // ====================================
            // GENERAL TAB
            // ====================================
            App.Preferences[PrefType.User].Prefix = "LantaLor.User";
            // Restores the page that was selected when the dialog last closed, as stored by
            // DlgPreferences_FormClosing.
            MainTab.SelectedIndex                  = Convert.ToInt32(App.Preferences[PrefType.User].Item("Prefs"));
            chkToolbarLabels.Checked               = App.Preferences[PrefType.User].Item("ToolBarLabels") == "1";

            // "1" selects large icons and "2" small; any other value leaves both radio buttons as
            // the designer set them.
            switch ( App.Preferences[PrefType.User].Item("ToolBarIcons"))
            {
                case "1":
                    rbToolbarIconsLarge.Checked = true;
                    rbToolbarIconsSmall.Checked = false;
                    break;
                case "2":
                    rbToolbarIconsLarge.Checked = false;
                    rbToolbarIconsSmall.Checked = true;
                    break;
            }

            // Clears earlier errors so that the HasErrors check after all the reads reports only
            // failures from this Load.
            _ProjectPreferences.Errors.ResetErrors();
            //  ------------------------------
            // FlowChartExplorer Group
            //  ------------------------------
            _ProjectPreferences.Prefix = "LantaLor.FlowChartExplorer";
            // The swatch BackColor is the working value of each colour. FontProperties paints the
            // text box with it now, and UpdatePreferencesIMDB reads it back on save.
            pbxFlowChartTreeFontColor.BackColor = _ProjectPreferences.Color("TreeFontColor");
            pbxFlowChartTreeBackColor.BackColor = _ProjectPreferences.Color("BackColor");
            FontProperties(_ProjectPreferences.Font("TreeFont"), txtFlowChartTreeFont, pbxFlowChartTreeFontColor.BackColor, pbxFlowChartTreeBackColor.BackColor);

            //  ------------------------------
            // FlowChart general button tab
            //  ------------------------------
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            chkShowAnchors.Checked     = _ProjectPreferences.Item("ConnectorAnchors") == "1";
            chkAutoZoom.Checked        = _ProjectPreferences.Item("AutoZoom") == "1";
            chkGridLines.Checked       = _ProjectPreferences.Item("GridLines") == "1";
            spinColumns.Value          = decimal.Parse(_ProjectPreferences.Item("DefaultNumberOfColumns"));
            // Stored values are "0" none, "1" dive under and "2" hop over, the same mapping
            // UpdatePreferencesIMDB writes; any other value leaves all three radio buttons as
            // designed.
            switch (_ProjectPreferences.Item("CrossOver"))
            {
                case "0":
                    rbCrossingNone.Checked     = true;
                    rbCrossingDiveUnder.Checked = false;
                    rbCrossingHopOver.Checked   = false;
                    break;
                case "1":
                    rbCrossingNone.Checked     = false;
                    rbCrossingDiveUnder.Checked = true;
                    rbCrossingHopOver.Checked   = false;
                    break;
                case "2":
                    rbCrossingNone.Checked     = false;
                    rbCrossingDiveUnder.Checked = false;
                    rbCrossingHopOver.Checked   = true;
                    break;
            }
            
            chkHeaders.Checked         = _ProjectPreferences.Item("RowColSelectors") == "1";

            //  ------------------------------
            // FlowChart Rulers general styles
            //  ------------------------------
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Ruler";
            pbxRulerBackColor.BackColor = _ProjectPreferences.Color("BackColor");
            pbxRulerTextColor.BackColor = _ProjectPreferences.Color("FontColor");
            pbxRulerLines.BackColor = _ProjectPreferences.Color("BorderColor");
            FontProperties(_ProjectPreferences.Font("Font"), txtRulerFont, pbxRulerTextColor.BackColor, pbxRulerBackColor.BackColor);
            // The ruler edit buttons and their labels are enabled only when chkHeaders is checked,
            // so a project with RowColSelectors other than "1" cannot edit ruler colours or font
            // here.
            lblRulerBackColor.Enabled = chkHeaders.Checked;
            btnRulerBackColor.Enabled = chkHeaders.Checked;
            lblRulerTextColor.Enabled = chkHeaders.Checked;
            btnRulerTextColor.Enabled = chkHeaders.Checked;
            lblRulerLines.Enabled = chkHeaders.Checked;
            btnRulerLinesEdit.Enabled = chkHeaders.Checked;
            lblRulerFont.Enabled = chkHeaders.Checked;
            btnRulerFont.Enabled = chkHeaders.Checked;

            // ===============================
            //  DESIGNER COLORS
            // ===============================
            // setup grid properties, columns and populate it (caption, color swatch, edit button) there are 11 sets
            DesignerColorsGrid.AllowUserToAddRows        = false;
            // Rows are built in code at fixed positions that UpdatePreferencesIMDB reads back by
            // index, so users must not add, delete or reorder them.
            DesignerColorsGrid.AllowUserToDeleteRows     = false;
            DesignerColorsGrid.RowHeadersVisible         = false;
            DesignerColorsGrid.SelectionMode             = DataGridViewSelectionMode.CellSelect;
            DesignerColorsGrid.MultiSelect               = false;
            DesignerColorsGrid.AllowUserToOrderColumns   = false;

            // Column 0 holds the caption, column 1 the colour swatch image and column 2 the Edit
            // button; DesignerColorsGrid_CellMouseUp reacts only to column 2 and reads the colour
            // from column 1.
            DataGridViewTextBoxColumn txtColumn = new DataGridViewTextBoxColumn();
            txtColumn.ReadOnly = true;
            txtColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            txtColumn.ToolTipText = string.Empty;

            DataGridViewImageColumn imgColumn = new DataGridViewImageColumn();
            // Stretch scales the 5x5 bitmap from GridImage so the colour fills the whole cell.
            imgColumn.ImageLayout = DataGridViewImageCellLayout.Stretch;
            imgColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            imgColumn.ToolTipText = string.Empty;

            DataGridViewButtonColumn btnColumn = new DataGridViewButtonColumn();
            btnColumn.Text = DrameBex_Resources.Preferences_EditCaption;
            btnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            btnColumn.ToolTipText = string.Empty;

            DesignerColorsGrid.Columns.AddRange(new DataGridViewColumn[] { txtColumn, imgColumn, btnColumn });

            // Hooked here rather than in the designer, so the handler is attached once per Load.
            DesignerColorsGrid.CellMouseUp += DesignerColorsGrid_CellMouseUp;

            _ProjectPreferences.Prefix = "LantaLor.FlowChart";

            // Each row keeps its image in Cells[1].Value for display and the Color in
            // Cells[1].Tag. The Tag is what the colour picker starts from and what
            // UpdatePreferencesIMDB saves, so every row added must also set its Tag.
            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DesignerSurface,     GridImage(_ProjectPreferences.Color("BackColor")),                   DrameBex_Resources.Preferences_EditCaption);
            // Rows.Add appends, so row 0 is this first row; the eleven designer rows 0-10 match
            // the order of the UpdateColorElement calls at the end of UpdatePreferencesIMDB.
            DesignerColorsGrid.Rows[0].Cells[1].Tag = _ProjectPreferences.Color("BackColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DesignerSurface_Selected, GridImage(_ProjectPreferences.Color("BackColorSelected")),          DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[1].Cells[1].Tag = _ProjectPreferences.Color("BackColorSelected");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_MouseHotSpotIn,     GridImage(_ProjectPreferences.Color("HotSpotInColor")),              DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[2].Cells[1].Tag = _ProjectPreferences.Color("HotSpotInColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_MouseHotSpotOut,    GridImage(_ProjectPreferences.Color("HotSpotOutColor")),             DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[3].Cells[1].Tag = _ProjectPreferences.Color("HotSpotOutColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_GridLines,        GridImage(_ProjectPreferences.Color("GridLinesColor")),              DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[4].Cells[1].Tag = _ProjectPreferences.Color("GridLinesColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_SegmentAnchor,   GridImage(_ProjectPreferences.Color("SegmentAnchorColor")),          DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[5].Cells[1].Tag = _ProjectPreferences.Color("SegmentAnchorColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_Connector,         GridImage(_ProjectPreferences.Color("ConnectingLinesColor")),                DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[6].Cells[1].Tag = _ProjectPreferences.Color("ConnectingLinesColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_SelectedConnector, GridImage(_ProjectPreferences.Color("ConnectingLinesSelectedColor")), DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[7].Cells[1].Tag = _ProjectPreferences.Color("ConnectingLinesSelectedColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_InProcessLine, GridImage(_ProjectPreferences.Color("InProcessLineColor")),            DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[8].Cells[1].Tag = _ProjectPreferences.Color("InProcessLineColor");

            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_InProcessMouseLine, GridImage(_ProjectPreferences.Color("InProcessMouseLineColor")), DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[9].Cells[1].Tag = _ProjectPreferences.Color("InProcessMouseLineColor");

            // DoLoop color for the lines
            DesignerColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DoLoopLinesColor, GridImage(_ProjectPreferences.Color("DoLoopLinesColor")),              DrameBex_Resources.Preferences_EditCaption);
            DesignerColorsGrid.Rows[10].Cells[1].Tag = _ProjectPreferences.Color("DoLoopLinesColor");

            // Lets the grid grow to fit all eleven rows instead of scrolling.
            DesignerColorsGrid.AutoSize = true;


            // =====================================
            // BLOCK COLORS
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            // The four block fonts below pass Color.Empty, so FontProperties changes only the text
            // box font and text and keeps its designer colours.
            chkFillBlocks.Checked = _ProjectPreferences.Item("ColorBlocks") == "1";
            FontProperties(_ProjectPreferences.Font("BlockTitleFont"), txtBlockTextFont, Color.Empty, Color.Empty);
            FontProperties(_ProjectPreferences.Font("BlockInsideTextFont"), txtBlockInsideTextFont, Color.Empty, Color.Empty);
            FontProperties(_ProjectPreferences.Font("BlockOutsideTextFont"), txtBlockOutsideTextFont, Color.Empty, Color.Empty);
            FontProperties(_ProjectPreferences.Font("BlockNumberFont"), txtBlockNumberFont, Color.Empty, Color.Empty);

            BlockColorsGrid.AllowUserToAddRows        = false;
            BlockColorsGrid.AllowUserToDeleteRows     = false;
            BlockColorsGrid.RowHeadersVisible         = false;
            BlockColorsGrid.SelectionMode             = DataGridViewSelectionMode.CellSelect;
            BlockColorsGrid.MultiSelect               = false;
            BlockColorsGrid.AllowUserToOrderColumns   = false;

            txtColumn = new DataGridViewTextBoxColumn();
            txtColumn.ReadOnly = true;
            txtColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            txtColumn.ToolTipText = string.Empty;

            imgColumn = new DataGridViewImageColumn();
            imgColumn.ImageLayout = DataGridViewImageCellLayout.Stretch;
            imgColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            imgColumn.ToolTipText = string.Empty;

            btnColumn = new DataGridViewButtonColumn();
            btnColumn.Text = DrameBex_Resources.Preferences_EditCaption;
            btnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            btnColumn.ToolTipText = string.Empty;

            BlockColorsGrid.Columns.AddRange(new DataGridViewColumn[] { txtColumn, imgColumn, btnColumn });

            // Uses the same three-column layout as the designer grid, with new column objects,
            // because a column instance can belong to only one grid.
            BlockColorsGrid.CellMouseUp += BlockColorsGrid_CellMouseUp;

            // Block rows follow a fixed index map shared with UpdatePreferencesIMDB. Rows 0-3 use
            // LantaLor.FlowChart, 4-19 are fill colours under .Blocks, 20-22 come from
            // .Blocks.EzTrac, 23 is BackColorEzTrac back under LantaLor.FlowChart, and 24-25 come
            // from .Blocks.Debug.
            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockBorder, GridImage(_ProjectPreferences.Color("BlockBorder")), DrameBex_Resources.Preferences_EditCaption);
            // Row 0; BlockColorsGrid_CellMouseUp and UpdatePreferencesIMDB use the same index for
            // this key.
            BlockColorsGrid.Rows[0].Cells[1].Tag = _ProjectPreferences.Color("BlockBorder");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockText, GridImage(_ProjectPreferences.Color("BlockTextColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[1].Cells[1].Tag = _ProjectPreferences.Color("BlockTextColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockSelected, GridImage(_ProjectPreferences.Color("BlockSelectedColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[2].Cells[1].Tag = _ProjectPreferences.Color("BlockSelectedColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockSelectedText, GridImage(_ProjectPreferences.Color("BlockSelectedTextColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[3].Cells[1].Tag = _ProjectPreferences.Color("BlockSelectedTextColor");

            // =====================================
            // BLOCK COLORS FILL STYLES
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks";
            // From here the Prefix is LantaLor.FlowChart.Blocks, so "Calculate.FillColor" resolves
            // under that section.
            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_CalculateBlock, GridImage(_ProjectPreferences.Color("Calculate.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[4].Cells[1].Tag = _ProjectPreferences.Color("Calculate.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_CallBlock, GridImage(_ProjectPreferences.Color("Call.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[5].Cells[1].Tag = _ProjectPreferences.Color("Call.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_CommBlock, GridImage(_ProjectPreferences.Color("Comm.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[6].Cells[1].Tag = _ProjectPreferences.Color("Comm.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_ControlBlock, GridImage(_ProjectPreferences.Color("Control.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[7].Cells[1].Tag = _ProjectPreferences.Color("Control.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_CompareBlock, GridImage(_ProjectPreferences.Color("Compare.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[8].Cells[1].Tag = _ProjectPreferences.Color("Compare.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DecisionBlock, GridImage(_ProjectPreferences.Color("Decision.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[9].Cells[1].Tag = _ProjectPreferences.Color("Decision.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DoLoopBlock, GridImage(_ProjectPreferences.Color("DoLoop.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[10].Cells[1].Tag = _ProjectPreferences.Color("DoLoop.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_FreezeBlock, GridImage(_ProjectPreferences.Color("Freeze.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[11].Cells[1].Tag = _ProjectPreferences.Color("Freeze.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_EnableBlock, GridImage(_ProjectPreferences.Color("Enable.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[12].Cells[1].Tag = _ProjectPreferences.Color("Enable.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_MoveBlock, GridImage(_ProjectPreferences.Color("Move.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[13].Cells[1].Tag = _ProjectPreferences.Color("Move.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_PIDBlock, GridImage(_ProjectPreferences.Color("PID.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[14].Cells[1].Tag = _ProjectPreferences.Color("PID.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_WaitBlock, GridImage(_ProjectPreferences.Color("Wait.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[15].Cells[1].Tag = _ProjectPreferences.Color("Wait.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_RunPgmBlock, GridImage(_ProjectPreferences.Color("RunPgm.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[16].Cells[1].Tag = _ProjectPreferences.Color("RunPgm.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_SQLBlock, GridImage(_ProjectPreferences.Color("SQL.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[17].Cells[1].Tag = _ProjectPreferences.Color("SQL.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_MotionBlock, GridImage(_ProjectPreferences.Color("Motion.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[18].Cells[1].Tag = _ProjectPreferences.Color("Motion.FillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_ReturnBlock, GridImage(_ProjectPreferences.Color("Return.FillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[19].Cells[1].Tag = _ProjectPreferences.Color("Return.FillColor");

            // =====================================
            // BLOCK COLORS EZTRAC
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks.EzTrac";
            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockEzTracAlways, GridImage(_ProjectPreferences.Color("AlwaysFillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[20].Cells[1].Tag = _ProjectPreferences.Color("AlwaysFillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockEzTracSomeTimes, GridImage(_ProjectPreferences.Color("SomeTimesFillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[21].Cells[1].Tag = _ProjectPreferences.Color("SomeTimesFillColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockEzTracNever, GridImage(_ProjectPreferences.Color("NeverFillColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[22].Cells[1].Tag = _ProjectPreferences.Color("NeverFillColor");

            // =====================================
            // BLOCK COLORS FlowChart Top color Used when Eztrac is active
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            // Switched back to LantaLor.FlowChart so that row 23 reads BackColorEzTrac from the
            // same section as the block border rows.
            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_BlockEzTracActiveBlock, GridImage(_ProjectPreferences.Color("BackColorEzTrac")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[23].Cells[1].Tag = _ProjectPreferences.Color("BackColorEzTrac");

            // =====================================
            // BLOCK COLORS DEBUGGING
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks.Debug";
            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DebugBreakpointColor, GridImage(_ProjectPreferences.Color("BreakpointColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[24].Cells[1].Tag = _ProjectPreferences.Color("BreakpointColor");

            BlockColorsGrid.Rows.Add(DrameBex_Resources.Preferences_DebugStoppedColor, GridImage(_ProjectPreferences.Color("StoppedColor")), DrameBex_Resources.Preferences_EditCaption);
            BlockColorsGrid.Rows[25].Cells[1].Tag = _ProjectPreferences.Color("StoppedColor");


            // Checked only after every read, so one message lists all the keys that failed.
            if (_ProjectPreferences.Errors.HasErrors)
            {
                // App.ErrorListToMsgBox formats the collected errors for the message body.
                MessageBox.Show( DrameBex_Resources.Preferences_Error + Environment.NewLine + Environment.NewLine + App.ErrorListToMsgBox(_ProjectPreferences.Errors), DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Fall back to the complete Project Preferences File
                var PreferencesData = _ProjectPreferences.PreferencesContent(_project.ProjInfo.ProjectDir, "FlowChart_Project_Preferences.xml");
                _ProjectPreferences.Load(PreferencesData);
                //  Load Project Preferences
                _Result = DialogResult.OK;
                this.Close();
            }

            // Setting the controls above raised CheckedChanged and ValueChanged handlers that
            // marked the stores changed; clearing both flags here makes btnOK_Click treat an
            // untouched dialog as having no changes.
            _ProjectPreferences.ChangesMade = false;
            App.Preferences[PrefType.User].ChangesMade = false;

            //  --------------------------------------
            //  Allow certain functions while offLine
            //  --------------------------------------
            if (App.OnLine)
            {
                //Disables all controls on the Preferences dialog
                foreach (Control ctrl in Controls)
                    ctrl.Enabled = false;
                //Enables only the Cancel Button
                MainTab.Enabled = true;
                btnCancel.Enabled = true;
                btnCancel.Text = DrameBex_Resources.Close;
            }

        }

        /// <summary>
        /// Runs on every close, whether by OK, Cancel, the error fallback or the window's close
        /// box, so the selected page is remembered even when nothing else is saved.
        /// </summary>
        private void DlgPreferences_FormClosing(object sender, FormClosingEventArgs e)
        {
            App.Preferences[PrefType.User].Prefix = "LantaLor.User";
            // Sets the Prefix first because the user store's prefix may have been left elsewhere
            // by other code.
            App.Preferences[PrefType.User].UpdateDataElement("Prefs", Convert.ToString(MainTab.SelectedIndex));
        }

        private void chkToolbarLabels_Click(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void rbToolbarIconsLarge_Click(object sender, EventArgs e)
        {
            rbToolbarIconsLarge.Checked = true;
            rbToolbarIconsSmall.Checked = false;
            App.Preferences[PrefType.User].ChangesMade = true;
        }

        private void rbToolbarIconsSmall_Click(object sender, EventArgs e)
        {
            rbToolbarIconsSmall.Checked = true;
            rbToolbarIconsLarge.Checked = false;
            _ProjectPreferences.ChangesMade = true;
            App.Preferences[PrefType.User].ChangesMade = true;
        }

        /// <summary>
        /// Fires during Load as well, which is why Load clears ChangesMade at its end.
        /// </summary>
        private void spinColumns_ValueChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        /// <summary>
        /// Opens a FontDialog seeded with the current text box font and updates the text box with
        /// the chosen font.
        /// </summary>
        private void btnFlowChartTreeFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtFlowChartTreeFont.Font;
                dlg.ShowColor = false;
                // FocusDialog points at the font dialog while it is modal and goes back to this
                // form once ShowDialog returns.
                _host.FocusDialog = dlg;
                // The result is not checked; after a cancel dlg.Font still holds the font it was
                // given, so the text box redraws unchanged but ChangesMade is still set.
                dlg.ShowDialog();
                _host.FocusDialog = this;
                FontProperties(dlg.Font, txtFlowChartTreeFont, pbxFlowChartTreeFontColor.BackColor, pbxFlowChartTreeBackColor.BackColor);
                _ProjectPreferences.ChangesMade = true;
            }
        }

        private void btnFlowChartTreeFontColor_Click(object sender, EventArgs e)
        {

            if (_OCP != null)
                _OCP.Dispose();

            // The picker opens on the current swatch colour. Disposing the earlier picker first
            // keeps only one open at a time and stops its handler from firing later.
            _OCP = new OfficeColorPicker(pbxFlowChartTreeFontColor.BackColor);
            _OCP.SelectedColorChanged += OCP_FlowChartTreeFontColor_ColorChanged;
            // The button's Location is relative to its group box, so the group's Location is added
            // to place the picker near the button on the dialog.
            _OCP.Show(this, new Point(btnFlowChartTreeFontColor.Location.X + grpFlowChartExplorer.Location.X, btnFlowChartTreeFontColor.Location.Y + grpFlowChartExplorer.Location.Y));
        }

        private void OCP_FlowChartTreeFontColor_ColorChanged(object sender, EventArgs e)
        {
            // Reads the colour from the _OCP field, which holds the picker that raised the event,
            // since any earlier one has been disposed.
            pbxFlowChartTreeFontColor.BackColor = _OCP.Color;
            // Repaints the font text box in the new text colour so the preview matches the swatch.
            FontProperties(txtFlowChartTreeFont.Font, txtFlowChartTreeFont, pbxFlowChartTreeFontColor.BackColor,pbxFlowChartTreeBackColor.BackColor);
            _ProjectPreferences.ChangesMade = true;
        }

        private void btnFlowChartTreeBackColor_Click(object sender, EventArgs e)
        {

            if (_OCP != null)
                _OCP.Dispose();

            _OCP = new OfficeColorPicker(pbxFlowChartTreeBackColor.BackColor);
            _OCP.SelectedColorChanged += OCP_FlowChartTreeBackColor_ColorChanged;
            _OCP.Show(this, new Point(btnFlowChartTreeBackColor.Location.X + grpFlowChartExplorer.Location.X, btnFlowChartTreeFontColor.Location.Y + grpFlowChartExplorer.Location.Y));
        }

        private void OCP_FlowChartTreeBackColor_ColorChanged(object sender, EventArgs e)
        {
            pbxFlowChartTreeBackColor.BackColor = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
            FontProperties(txtFlowChartTreeFont.Font, txtFlowChartTreeFont, pbxFlowChartTreeFontColor.BackColor, pbxFlowChartTreeBackColor.BackColor);
        }

        private void chkAutoRenumber_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        /// <summary>
        /// The three crossing radio buttons share grpCrossOver, so WinForms already keeps them
        /// exclusive; clearing all three and then setting one gives the same result without relying
        /// on that.
        /// </summary>
        private void rbCrossingNone_Click(object sender, EventArgs e)
        {
            ResetCrossingOptions();
            rbCrossingNone.Checked = true;
            _ProjectPreferences.ChangesMade = true;
        }

        private void rbCrossingHopOver_Click(object sender, EventArgs e)
        {
            ResetCrossingOptions();
            rbCrossingHopOver.Checked = true;
            _ProjectPreferences.ChangesMade = true;
        }

        private void rbCrossingDiveUnder_Click(object sender, EventArgs e)
        {
            ResetCrossingOptions();
            rbCrossingDiveUnder.Checked = true;
            _ProjectPreferences.ChangesMade = true;
        }

        /// <summary>
        /// Used only by the crossing Click handlers, each of which sets one button right
        /// afterwards.
        /// </summary>
        private void ResetCrossingOptions()
        {
            rbCrossingNone.Checked = false;
            rbCrossingHopOver.Checked = false;
            rbCrossingDiveUnder.Checked = false;
        }

        private void btnRulerBackColor_Click(object sender, EventArgs e)
        {

            if (_OCP != null)
                _OCP.Dispose();

            _OCP = new OfficeColorPicker(pbxRulerBackColor.BackColor);
            _OCP.SelectedColorChanged += OCP_RulerBackColor_ColorChanged;
            // Adding the button width places the picker to the right of the Edit button rather
            // than over it.
            _OCP.Show(this, new Point(btnRulerBackColor.Location.X + btnRulerBackColor.Width + grpRulers.Location.X, btnRulerBackColor.Location.Y + grpRulers.Location.Y));
        }

        private void OCP_RulerBackColor_ColorChanged(object sender, EventArgs e)
        {
            pbxRulerBackColor.BackColor = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
            // The ruler text box previews both ruler colours, so a background change repaints it
            // too.
            FontProperties(txtRulerFont.Font, txtRulerFont,pbxRulerTextColor.BackColor,pbxRulerBackColor.BackColor);
        }

        private void btnRulerTextColor_Click(object sender, EventArgs e)
        {

            if (_OCP != null)
                _OCP.Dispose();

            _OCP = new OfficeColorPicker(pbxRulerTextColor.BackColor);
            _OCP.SelectedColorChanged +=OCP_RulerTextColor_ColorChanged;
            _OCP.Show(this, new Point(btnRulerTextColor.Location.X + btnRulerTextColor.Width + grpRulers.Location.X, btnRulerTextColor.Location.Y + grpRulers.Location.Y));
        }

        private void OCP_RulerTextColor_ColorChanged(object sender, EventArgs e)
        {
            pbxRulerTextColor.BackColor = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
            FontProperties(txtRulerFont.Font, txtRulerFont, pbxRulerTextColor.BackColor, pbxRulerBackColor.BackColor);
        }

        private void btnRulerLinesEdit_Click(object sender, EventArgs e)
        {

            if (_OCP != null)
                _OCP.Dispose();

            _OCP = new OfficeColorPicker(pbxRulerLines.BackColor);
            _OCP.SelectedColorChanged += OCP_RulerLines_ColorChanged;
            _OCP.Show(this, new Point(btnRulerLinesEdit.Location.X + btnRulerLinesEdit.Width + grpRulers.Location.X, btnRulerLinesEdit.Location.Y + grpRulers.Location.Y));
        }

        private void OCP_RulerLines_ColorChanged(object sender, EventArgs e)
        {
            // Ruler lines have no text preview, so only the swatch and the change flag are
            // updated.
            pbxRulerLines.BackColor = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
        }

        private void btnRulerFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtRulerFont.Font;
                dlg.ShowColor = false;
                _host.FocusDialog = dlg;
                dlg.ShowDialog();
                _host.FocusDialog = this;
                // Passes both ruler colours so the new font is shown in the ruler's colours.
                FontProperties(dlg.Font, txtRulerFont, pbxRulerTextColor.BackColor, pbxRulerBackColor.BackColor);
                _ProjectPreferences.ChangesMade = true;
            }
        }

        private void chkGridLines_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void chkShowAnchors_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void chkAutoZoom_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void chkHotSpots_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void chkRulers_CheckedChanged(object sender, EventArgs e)
        {
            lblRulerBackColor.Enabled = chkHeaders.Checked;
            btnRulerBackColor.Enabled = chkHeaders.Checked;
            lblRulerTextColor.Enabled = chkHeaders.Checked;
            btnRulerTextColor.Enabled = chkHeaders.Checked;
            lblRulerLines.Enabled = chkHeaders.Checked;
            btnRulerLinesEdit.Enabled = chkHeaders.Checked;
            lblRulerFont.Enabled = chkHeaders.Checked;
            btnRulerFont.Enabled = chkHeaders.Checked;
            _ProjectPreferences.ChangesMade = true;
        }

        /// <summary>
        /// Opens the colour picker for the row whose Edit button was clicked.
        /// </summary>
        private void DesignerColorsGrid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column 2 is the Edit button column; RowIndex is -1 for the column header row, so
            // header clicks are ignored.
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {

                if (_OCP != null)
                {
                    // Hides the earlier picker before disposing it so it leaves the screen at
                    // once.
                    _OCP.Hide();
                    _OCP.Dispose();
                }

                // Unboxes the Color stored in the swatch cell's Tag; a row whose Tag was never set
                // would throw here.
                _OCP = new OfficeColorPicker((Color)DesignerColorsGrid.Rows[e.RowIndex].Cells[1].Tag);
                _OCP.SelectedColorChanged += OCP_DesignerGrid_SelectedColorChanged;
                // The LostFocus handler only pumps pending window messages, so the grid repaints
                // while focus moves.
                _OCP.LostFocus += _OCP_LostFocus;
                // Places the picker so its right edge lines up with the start of the clicked row's
                // Edit button.
                var loc = GetColorPickerLocation(DesignerColorsGrid, _OCP, e.RowIndex);
               // Shown relative to the grid, because GetColorPickerLocation computes grid
               // coordinates.
               _OCP.Show(DesignerColorsGrid, loc);
            }
        }

        private void OCP_DesignerGrid_SelectedColorChanged(object sender, EventArgs e)
        {
            // Uses the grid's current cell to find the row, since a click on a cell also makes it
            // current; the row that is current when the colour changes is the one updated.
            DesignerColorsGrid.CurrentCell.OwningRow.Cells[1].Value = GridImage(_OCP.Color);
            // The Tag keeps the Color itself, because the swatch Value is only a bitmap and
            // UpdatePreferencesIMDB saves from the Tag.
            DesignerColorsGrid.CurrentCell.OwningRow.Cells[1].Tag = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
        }

        private void chkFillBlocks_CheckedChanged(object sender, EventArgs e)
        {
            _ProjectPreferences.ChangesMade = true;
        }

        private void btnEditBlockText_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtBlockTextFont.Font;
                dlg.ShowColor = false;
                _host.FocusDialog = dlg;
                dlg.ShowDialog();
                _host.FocusDialog = this;
                // Block fonts pass Color.Empty so the text box keeps its own colours.
                FontProperties(dlg.Font, txtBlockTextFont, Color.Empty, Color.Empty);
                _ProjectPreferences.ChangesMade = true;
            }
        }

        private void btnEditBlockInsideText_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtBlockInsideTextFont.Font;
                dlg.ShowColor = false;
                _host.FocusDialog = dlg;
                dlg.ShowDialog();
                _host.FocusDialog = this;
                FontProperties(dlg.Font, txtBlockInsideTextFont, Color.Empty, Color.Empty);
                _ProjectPreferences.ChangesMade = true;
            }
        }

        private void btnEditOutsideBlockText_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtBlockOutsideTextFont.Font;
                dlg.ShowColor = false;
                _host.FocusDialog = dlg;
                dlg.ShowDialog();
                _host.FocusDialog = this;
                FontProperties(dlg.Font, txtBlockOutsideTextFont, Color.Empty, Color.Empty);
                _ProjectPreferences.ChangesMade = true;
            }
        }

        private void btnEditBlockNumber_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font      = txtBlockNumberFont.Font;
                dlg.ShowColor = false;
                _host.FocusDialog = dlg;
                dlg.ShowDialog();
                _host.FocusDialog = this;
                FontProperties(dlg.Font, txtBlockNumberFont, Color.Empty, Color.Empty);
                _ProjectPreferences.ChangesMade = true;
            }
        }
        // Click Event handler for Block Colors grid row items
        // respond to Edit button click
        // create a new OCP instance, based on the color in the column 1 first 
        // Show it at the location where the user clicked
        // add SelectedColorChanged event for the ocp instance to the grids event handler

        private void BlockColorsGrid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Same rule as the designer grid: only Edit button cells in data rows open a picker.
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                if (_OCP != null)
                {
                    _OCP.Hide();
                    _OCP.Dispose();
                }

                // Starts the picker on the row's stored colour rather than on the swatch image.
                _OCP = new OfficeColorPicker((Color)BlockColorsGrid.Rows[e.RowIndex].Cells[1].Tag);
                _OCP.SelectedColorChanged += OCP_BlockColorsGrid_SelectedColorChanged;

                _OCP.LostFocus += _OCP_LostFocus;
                var loc = GetColorPickerLocation(BlockColorsGrid, _OCP, e.RowIndex);
                _OCP.Show(BlockColorsGrid, loc);
            }
        }

        // grid row items event handler to handle any of the changed color selections from the dropdown
        // change the color swatch image to reflect the new color
        // change the Tag property to reflect the new color - for easier updating of the storage of the values
        private void OCP_BlockColorsGrid_SelectedColorChanged(object sender, EventArgs e)
        {
            BlockColorsGrid.CurrentCell.OwningRow.Cells[1].Value = GridImage(_OCP.Color);
            BlockColorsGrid.CurrentCell.OwningRow.Cells[1].Tag = _OCP.Color;
            _ProjectPreferences.ChangesMade = true;
        }

        /// <summary>
        /// Closes at once when neither store has changes; otherwise it asks DlgPreferencesSave what
        /// to do and carries out that action before closing with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            PreferencesSaveActions SaveAction = PreferencesSaveActions.ChangeNothing;


            // Both the project and the user store count, so a change to either one leads to the
            // save prompt.
            if ((!_ProjectPreferences.ChangesMade) && (!App.Preferences[PrefType.User].ChangesMade))
            {
                // do nothing, exit
                _Result = DialogResult.Cancel;
                Close();
            }
            else
            {
                using (DlgPreferencesSave dlg = new DlgPreferencesSave())
                {
                    dlg.ShowDialog(this);
                    // Cancelling the save prompt returns without closing, so the user can keep
                    // editing.
                    if (dlg.Result == DialogResult.Cancel) return;

                    // ChangeNothing closes with Cancel without writing anything; any edits stay in
                    // the controls only and are dropped with the form.
                    if (dlg.Action == PreferencesSaveActions.ChangeNothing)
                    {
                        _Result = DialogResult.Cancel;
                        Close();
                        return;
                    }

                    SaveAction = dlg.Action;
                }

                switch (SaveAction)
                {
                    case PreferencesSaveActions.UpdateProject:
                        UpdatePreferencesIMDB();
                        // UpdatePreferencesIMDB first copies all control values into the store,
                        // and Save then writes the store to its source file.
                        _ProjectPreferences.Save();
                        break;
                    case PreferencesSaveActions.UpdateProjectAndDefault:
                        UpdatePreferencesIMDB();
                        _ProjectPreferences.Save();
                        // copy the current preferences to the default
                        File.Copy(_ProjectPreferences.SourceFile, App.UserPreferencesPath + "\\Default_FlowViewPreferences.xml", true);
                        break;
                    case PreferencesSaveActions.ResetProject:
                        // copy the default settings to the project file
                        // load the project file code from LoadProject
                        File.Copy(App.UserPreferencesPath + "\\Default_FlowViewPreferences.xml", _ProjectPreferences.SourceFile, true);
                        _ProjectPreferences.Load(_project.ProjInfo.ProjectDir, _projectName + "_FlowViewPreferences.xml",false);
                        break;
                    case PreferencesSaveActions.ResetProjectTemplate:
                        // copy the original settings into the user settings directory and overwrite the default
                        // copy the default settings to the project file
                        // load the project file code from LoadProject
                        File.Copy(App.SupportDir + "Default_FlowViewPreferences.xml", App.UserPreferencesPath + "\\Default_FlowViewPreferences.xml",true);
                        File.Copy(App.SupportDir + "Default_FlowViewPreferences.xml", _ProjectPreferences.SourceFile, true);
                        _ProjectPreferences.Load(_project.ProjInfo.ProjectDir, _projectName + "_FlowViewPreferences.xml", false);
                        break;
                }

                _Result = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Writes every control back into the stores, in memory only; btnOK_Click calls Save
        /// afterwards. The row indexes and the Prefix before each group must match the layout
        /// DlgPreferences_Load built, or values land under the wrong keys.
        /// </summary>
        private void UpdatePreferencesIMDB()
        {
            // ====================================
            // GENERAL TAB
            // ====================================
            App.Preferences[PrefType.User].Prefix = "LantaLor.User";
            App.Preferences[PrefType.User].UpdateDataElement("ToolBarLabels", chkToolbarLabels.Checked ? "1" : "0");
            // Anything other than large icons is stored as "2", the value Load reads as small.
            App.Preferences[PrefType.User].UpdateDataElement("ToolBarIcons", rbToolbarIconsLarge.Checked ? "1" : "2");

            _ProjectPreferences.Prefix = "LantaLor.FlowChartExplorer";
            _ProjectPreferences.UpdateColorElement("TreeFontColor", pbxFlowChartTreeFontColor.BackColor);
            _ProjectPreferences.UpdateColorElement("BackColor", pbxFlowChartTreeBackColor.BackColor);
            _ProjectPreferences.UpdateFontElement("TreeFont", txtFlowChartTreeFont.Font);

            string valueData = string.Empty;
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            // NumericUpDown.Value is a decimal; with the default of no decimal places, a value of
            // 12 is written as "12", which decimal.Parse in Load reads back.
            _ProjectPreferences.UpdateDataElement("DefaultNumberOfColumns", spinColumns.Value.ToString());
            _ProjectPreferences.UpdateDataElement("GridLines", chkGridLines.Checked ? "1" : "0");
            _ProjectPreferences.UpdateDataElement("ConnectorAnchors", chkShowAnchors.Checked ? "1" : "0");
            _ProjectPreferences.UpdateDataElement("AutoZoom", chkAutoZoom.Checked ? "1" : "0");

            // Same mapping as Load reads: "0" none, "1" dive under, "2" hop over. With no radio
            // button checked, valueData stays string.Empty and is written as is.
            if (rbCrossingNone.Checked) valueData = "0";
            else if (rbCrossingDiveUnder.Checked) valueData = "1";
            else if (rbCrossingHopOver.Checked) valueData = "2";
            _ProjectPreferences.UpdateDataElement("CrossOver", valueData);
            _ProjectPreferences.UpdateDataElement("ColorBlocks", chkFillBlocks.Checked ? "1" : "0");
            _ProjectPreferences.UpdateDataElement("RowColSelectors", chkHeaders.Checked ? "1" : "0");

            // Prefix is set again although it already holds LantaLor.FlowChart, so this block does
            // not depend on the one before it.
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            _ProjectPreferences.UpdateFontElement("BlockTitleFont", txtBlockTextFont.Font);
            _ProjectPreferences.UpdateFontElement("BlockInsideTextFont", txtBlockInsideTextFont.Font);
            _ProjectPreferences.UpdateFontElement("BlockOutsideTextFont", txtBlockOutsideTextFont.Font);
            _ProjectPreferences.UpdateFontElement("BlockNumberFont", txtBlockNumberFont.Font);

            // =================================
            // RULERS
            // =================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Ruler";
            _ProjectPreferences.UpdateColorElement("BackColor", pbxRulerBackColor.BackColor);
            _ProjectPreferences.UpdateColorElement("FontColor", pbxRulerTextColor.BackColor);
            _ProjectPreferences.UpdateColorElement("BorderColor", pbxRulerLines.BackColor);

            _ProjectPreferences.UpdateFontElement("Font", txtRulerFont.Font);

            // =====================================
            // BLOCK COLORS
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            // Each Tag was set in Load and replaced only by the picker handler, so it holds either
            // the loaded colour or the user's choice.
            _ProjectPreferences.UpdateColorElement("BlockBorder", (Color)BlockColorsGrid.Rows[0].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("BlockTextColor", (Color)BlockColorsGrid.Rows[1].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("BlockSelectedColor", (Color)BlockColorsGrid.Rows[2].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("BlockSelectedTextColor", (Color)BlockColorsGrid.Rows[3].Cells[1].Tag);

            // =====================================
            // BLOCK COLORS FILL STYLES
            // =====================================
            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks";

            _ProjectPreferences.UpdateColorElement("Calculate.FillColor", (Color)BlockColorsGrid.Rows[4].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Call.FillColor", (Color)BlockColorsGrid.Rows[5].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Comm.FillColor", (Color)BlockColorsGrid.Rows[6].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Control.FillColor", (Color)BlockColorsGrid.Rows[7].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Compare.FillColor", (Color)BlockColorsGrid.Rows[8].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Decision.FillColor", (Color)BlockColorsGrid.Rows[9].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("DoLoop.FillColor", (Color)BlockColorsGrid.Rows[10].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Freeze.FillColor", (Color)BlockColorsGrid.Rows[11].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Enable.FillColor", (Color)BlockColorsGrid.Rows[12].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Move.FillColor", (Color)BlockColorsGrid.Rows[13].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("PID.FillColor", (Color)BlockColorsGrid.Rows[14].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Wait.FillColor", (Color)BlockColorsGrid.Rows[15].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("RunPgm.FillColor", (Color)BlockColorsGrid.Rows[16].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("SQL.FillColor", (Color)BlockColorsGrid.Rows[17].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Motion.FillColor", (Color)BlockColorsGrid.Rows[18].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("Return.FillColor", (Color)BlockColorsGrid.Rows[19].Cells[1].Tag);

            // =====================================
            // BLOCK COLORS EZTRAC
            // =====================================


            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks.EzTrac";

            // Block rows 20-22, followed by 23 under LantaLor.FlowChart and 24-25 under Debug.
            _ProjectPreferences.UpdateColorElement("AlwaysFillColor", (Color)BlockColorsGrid.Rows[20].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("SomeTimesFillColor", (Color)BlockColorsGrid.Rows[21].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("NeverFillColor", (Color)BlockColorsGrid.Rows[22].Cells[1].Tag);

            // BackColorEzTrac is written under LantaLor.FlowChart, matching where Load read it for
            // row 23.
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            _ProjectPreferences.UpdateColorElement("BackColorEzTrac", (Color)BlockColorsGrid.Rows[23].Cells[1].Tag);

            _ProjectPreferences.Prefix = "LantaLor.FlowChart.Blocks.Debug";

            _ProjectPreferences.UpdateColorElement("BreakpointColor", (Color)BlockColorsGrid.Rows[24].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("StoppedColor", (Color)BlockColorsGrid.Rows[25].Cells[1].Tag);

            // The designer colours live under LantaLor.FlowChart; this must be set before the
            // BackColor write below, or that key would be written under the Debug section.
            _ProjectPreferences.Prefix = "LantaLor.FlowChart";
            // ===============================
            //  DESIGNER COLORS
            // ===============================

            _ProjectPreferences.UpdateColorElement("BackColor", (Color)DesignerColorsGrid.Rows[0].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("BackColorSelected", (Color)DesignerColorsGrid.Rows[1].Cells[1].Tag);

            _ProjectPreferences.UpdateColorElement("HotSpotInColor", (Color)DesignerColorsGrid.Rows[2].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("HotSpotOutColor", (Color)DesignerColorsGrid.Rows[3].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("GridLinesColor", (Color)DesignerColorsGrid.Rows[4].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("SegmentAnchorColor", (Color)DesignerColorsGrid.Rows[5].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("ConnectingLinesColor", (Color)DesignerColorsGrid.Rows[6].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("ConnectingLinesSelectedColor", (Color)DesignerColorsGrid.Rows[7].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("InProcessLineColor", (Color)DesignerColorsGrid.Rows[8].Cells[1].Tag);
            _ProjectPreferences.UpdateColorElement("InProcessMouseLineColor", (Color)DesignerColorsGrid.Rows[9].Cells[1].Tag);

            _ProjectPreferences.UpdateColorElement("DoLoopLinesColor", (Color)DesignerColorsGrid.Rows[10].Cells[1].Tag);
        }

        /// <summary>
        /// Abort, unlike the Cancel used for "no changes", tells the caller the user dismissed the
        /// dialog with the Cancel button. FormClosing still stores the selected page.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _Result = DialogResult.Abort;

            Close();
        }

        /// <summary>
        /// Works out, in grid coordinates, where to place the picker for a row. Y is the column
        /// header height plus the heights of the visible rows above the target row. X is the total
        /// width of every column except the last, less the picker width minus 2.
        /// </summary>
        private Point GetColorPickerLocation(DataGridView grid, OfficeColorPicker ocp, int rowIndex)
        {
            int locY = grid.ColumnHeadersHeight;
            int locX = (grid.RowHeadersVisible) ? grid.RowHeadersWidth : 0;
            // Starts at the first visible row so rows scrolled out of view are not counted. If the
            // target row is above that row the loop does not run, and the picker sits just under
            // the header.
            for (int i = grid.FirstDisplayedScrollingRowIndex; i < grid.RowCount && i < rowIndex; i++)
            {
                locY += grid.Rows[i].Height;
            }

            // Stops before the last column, the Edit button column. Example: columns 120 and 200
            // wide give 320; with a picker 150 wide, locX = 320 - 148 = 172, so the picker's right
            // edge at 322 sits 2 pixels inside the button column.
            for (int i = 0; i < grid.Columns.Count - 1; i++)
            {
                locX += grid.Columns[i].Width;
            }
            locX = locX - (ocp.Width - 2);

            return new Point(locX, locY);
        }

        /// <summary>
        /// Takes a font and uses the FontPropertyTextBox to show the information about the font to the user
        /// </summary>
        /// <param name="TargetFont"> The font whose attributes are going to be displayed</param>
        /// <param name="FontPropertyTextBox"> The text box whe the info is to be displayed</param>
        private void FontProperties(Font TargetFont, TextBox FontPropertyTextBox, Color ForeColor, Color BackColor)
        {
            // The size is rounded to whole points; Math.Round rounds halves to even, so 10.5 shows
            // as 10 and 11.5 as 12.
            string properties = TargetFont.Name + " " + Convert.ToString(Math.Round(TargetFont.Size, 0))
                                + DrameBex_Resources.Preferences_FontPoint + " ";
            // Style words are added straight after the point text in the order bold, italic,
            // underline, strikeout, taking any spacing from the resource strings.
            if (TargetFont.Bold)
                properties = properties + DrameBex_Resources.Preferences_FontBold;
            if (TargetFont.Italic)
                properties = properties + DrameBex_Resources.Preferences_FontItalic;
            if (TargetFont.Underline)
                properties = properties + DrameBex_Resources.Preferences_FontUnderLine;
            if (TargetFont.Strikeout)
                properties = properties + DrameBex_Resources.Preferences_FontStrikeThrough;
            FontPropertyTextBox.Font = TargetFont;
            FontPropertyTextBox.Text = properties;
            // Color.Empty means "leave as is", which lets the block font callers keep the text
            // box's designer colours.
            if (ForeColor != Color.Empty) FontPropertyTextBox.ForeColor = ForeColor;
            if (BackColor != Color.Empty) FontPropertyTextBox.BackColor = BackColor;
        }

        /// <summary>
        /// Pumps pending window messages when the picker loses focus.
        /// </summary>
        private void _OCP_LostFocus(object sender, EventArgs e)
        {
            Application.DoEvents() ;
        }

        /// <summary>
        /// Makes a 5x5 bitmap filled with one colour for a grid swatch cell; the Stretch layout
        /// scales it to the cell. The bitmap is handed to the grid cell and is not disposed here.
        /// </summary>
        private Bitmap GridImage(Color TargetColor)
        {
            Bitmap retVal = new Bitmap(5, 5);
            Graphics g = Graphics.FromImage(retVal);
            // use the Graphics object to create a full-color swatch
            SolidBrush br = new SolidBrush(TargetColor);
            // Fills the whole 5x5 area, so no transparent border shows once the image is
            // stretched.
            g.FillRectangle(br, new Rectangle(0, 0, 5, 5));
            br.Dispose();
            g.Dispose();
            return retVal;
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help topic for this dialog, with the host form as parent.
            Help.ShowHelp(_host, App.HelpFile, HelpNavigator.Topic, App.HelpTopics[HelpID.Dialog_Preferences]);
        }

        private void DlgPreferences_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees F1 before the focused control. Only plain F1
            // opens help; with Ctrl, Shift or Alt held it does nothing here.
            if (e.KeyCode == Keys.F1 && !e.Control && !e.Shift && !e.Alt)
                btnHelp_Click(null, null);
        }
        #endregion
    }
}
