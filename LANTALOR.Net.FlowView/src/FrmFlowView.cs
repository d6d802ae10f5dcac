using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.FlowView.BlockDialogs;
using LANTALOR.Net.FlowView.Dialogs;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// FlowView's main window: the MDI container of the chart editors (FrmFlowChartEditor). It holds
    /// the block toolbar, the edit toolbar with the zoom combo and the status strip the editors
    /// write to, opens the block and note dialogs for them and answers the Project Center through
    /// IFlowView.
    /// </summary>
    public partial class FrmFlowView : Form, IFlowView
    {
        /// <summary>Raised when the FlowView window has closed.</summary>
        public event Action CloseEvent;
        /// <summary>Raised by File ▸ New Chart / New Subchart; the Project Center creates the chart.</summary>
        public event Action<FCKind> NewChartEvent;

        private readonly CProject _project;
        private readonly string[] _extendedFunctionModuleList;
        private readonly Form _owner;
        private readonly List<FrmFlowChartEditor> _sessions = new List<FrmFlowChartEditor>();

        private MenuStrip _menu;
        private ToolStrip _toolBar;
        private ToolStrip _blockToolBar;
        private StatusStrip _statusStrip;
        private ToolStripStatusLabel _statusLabel, _cellLabel, _capsLabel, _numLabel;
        private ToolStripItem _pressedBlockButton;
        private FrmBlockMagnifier _blockMagnifier;

        /// <summary>The zoom combo, 200% (index 0) down to 25%; the active editor reads it.</summary>
        internal ToolStripComboBox tscboZoom;

        public FrmFlowView(CProject project, string[] extendedFunctionModuleList, Form owner)
        {
            _project = project;
            _extendedFunctionModuleList = extendedFunctionModuleList;
            _owner = owner;
            // The Project Center finds this window by name in Application.OpenForms.
            Name = "FrmFlowView";
            Text = "FlowView";
            IsMdiContainer = true;
            Size = new Size(1100, 800);
            StartPosition = FormStartPosition.CenterScreen;
            ViewNotes = true;
        }

        #region Start-up

        /// <summary>Builds the menus, toolbars and status strip.</summary>
        public void Initialize()
        {
            SuspendLayout();
            _menu = new MenuStrip { Name = "MenuMain" };
            var mnuFile = new ToolStripMenuItem("&File") { Name = "mnuFile", MergeIndex = 0 };
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("&New Chart", null, (s, e) => NewChartEvent?.Invoke(FCKind.Standard)));
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("New &Subchart", null, (s, e) => NewChartEvent?.Invoke(FCKind.Subchart)));
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, (s, e) => FileOpen()));
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("&Rename Chart...", null, (s, e) => FileRename()));
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Chart P&roperties...", null, (s, e) => FileChartProperties()));
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Call C&hain...", null, (s, e) => FileCallChain()));
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Pr&eferences...", null, (s, e) => FilePreferences()));
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("E&xit FlowView", null, (s, e) => Close()));
            var mnuWindow = new ToolStripMenuItem("&Window") { Name = "mnuWindow", MergeIndex = 3 };
            mnuWindow.DropDownItems.Add(new ToolStripMenuItem("&Cascade", null, (s, e) => LayoutMdi(MdiLayout.Cascade)));
            mnuWindow.DropDownItems.Add(new ToolStripMenuItem("Tile &Horizontally", null, (s, e) => LayoutMdi(MdiLayout.TileHorizontal)));
            mnuWindow.DropDownItems.Add(new ToolStripMenuItem("Tile &Vertically", null, (s, e) => LayoutMdi(MdiLayout.TileVertical)));
            _menu.Items.AddRange(new ToolStripItem[] { mnuFile, mnuWindow });
            _menu.MdiWindowListItem = mnuWindow;
            MainMenuStrip = _menu;

            // Edit toolbar: the buttons call the active editor's ToolBar_* members.
            _toolBar = new ToolStrip { Name = "ToolBarMain" };
            _toolBar.Items.Add(ToolButton("Cut", e => e.ToolBar_Cut()));
            _toolBar.Items.Add(ToolButton("Copy", e => e.ToolBar_Copy()));
            _toolBar.Items.Add(ToolButton("Paste", e => e.ToolBar_Paste()));
            _toolBar.Items.Add(new ToolStripSeparator());
            _toolBar.Items.Add(ToolButton("Undo", e => e.ToolBar_UnDo()));
            _toolBar.Items.Add(ToolButton("Redo", e => e.ToolBar_ReDo()));
            _toolBar.Items.Add(new ToolStripSeparator());
            _toolBar.Items.Add(ToolButton("Zoom In", e => e.ToolBar_ZoomIn()));
            _toolBar.Items.Add(ToolButton("Zoom Out", e => e.ToolBar_ZoomOut()));
            tscboZoom = new ToolStripComboBox { Name = "tscboZoom", DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 70 };
            tscboZoom.Items.AddRange(new object[] {
                FlowChart_Resources_Invariant.Zoom_Percent_200, FlowChart_Resources_Invariant.Zoom_Percent_190,
                FlowChart_Resources_Invariant.Zoom_Percent_180, FlowChart_Resources_Invariant.Zoom_Percent_175,
                FlowChart_Resources_Invariant.Zoom_Percent_170, FlowChart_Resources_Invariant.Zoom_Percent_160,
                FlowChart_Resources_Invariant.Zoom_Percent_150, FlowChart_Resources_Invariant.Zoom_Percent_140,
                FlowChart_Resources_Invariant.Zoom_Percent_130, FlowChart_Resources_Invariant.Zoom_Percent_125,
                FlowChart_Resources_Invariant.Zoom_Percent_120, FlowChart_Resources_Invariant.Zoom_Percent_110,
                FlowChart_Resources_Invariant.Zoom_Percent_100, FlowChart_Resources_Invariant.Zoom_Percent_75,
                FlowChart_Resources_Invariant.Zoom_Percent_50, FlowChart_Resources_Invariant.Zoom_Percent_25 });
            tscboZoom.SelectedIndexChanged += (s, e) => { if (tscboZoom.SelectedIndex >= 0) ActiveEditor?.ToolBar_Zoom(); };
            _toolBar.Items.Add(tscboZoom);

            // Block toolbar: a click puts the active editor in drop mode for that block kind, a
            // drag starts the drag-and-drop of it.
            _blockToolBar = new ToolStrip { Name = "BlockToolBar", Dock = DockStyle.Left, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow };
            foreach (var kind in new[] {
                (BlockType.Calc, "Calc"), (BlockType.Call, "Call"), (BlockType.COM, "COM"), (BlockType.Compare, "Compare"),
                (BlockType.Control, "Control"), (BlockType.Decision, "Decision"), (BlockType.DoLoop, "Do Loop"),
                (BlockType.Motion, "Motion"), (BlockType.Move, "Move"), (BlockType.PID, "PID"), (BlockType.RunPgm, "Run"),
                (BlockType.SQL, "SQL"), (BlockType.Wait, "Wait"), (BlockType.Note, "Note") })
            {
                var button = new ToolStripButton(kind.Item2) { Tag = kind.Item1, Name = "tbBlock" + kind.Item1 };
                button.Click += (s, e) => ActiveEditor?.BlockToolBar_Click((BlockType)((ToolStripItem)s).Tag);
                button.MouseDown += (s, e) => _pressedBlockButton = (ToolStripItem)s;
                button.MouseUp += (s, e) => _pressedBlockButton = null;
                button.MouseMove += BlockButton_MouseMove;
                _blockToolBar.Items.Add(button);
            }

            _statusStrip = new StatusStrip { Name = "StatusBar" };
            _statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            _cellLabel = new ToolStripStatusLabel { AutoSize = false, Width = 60 };
            _capsLabel = new ToolStripStatusLabel { AutoSize = false, Width = 40 };
            _numLabel = new ToolStripStatusLabel { AutoSize = false, Width = 40 };
            _statusStrip.Items.AddRange(new ToolStripItem[] { _statusLabel, _cellLabel, _capsLabel, _numLabel });

            Controls.Add(_blockToolBar);
            Controls.Add(_toolBar);
            Controls.Add(_menu);
            Controls.Add(_statusStrip);
            ResumeLayout(true);

            _blockMagnifier = new FrmBlockMagnifier();
            _blockMagnifier.Owner = this;

            MdiChildActivate += (s, e) => ActiveEditor?.SetLogicEditorState();
            FormClosing += FlowView_FormClosing;
            FormClosed += (s, e) => CloseEvent?.Invoke();
            // The block dialogs look data items up through DataWorks.
            DataItemEntry.SetDataWorksRef(_project.DataWorks);
            LoadProjectPreferences();
        }

        /// <summary>
        /// Loads the project's FlowView preferences (&lt;ProjectDir&gt;\&lt;name&gt;_FlowViewPreferences.xml),
        /// copying the default file there first when the project has none; the chart editors read
        /// their colours, fonts and grid from it.
        /// </summary>
        private void LoadProjectPreferences()
        {
            CProjInfo info = _project?.ProjInfo ?? App.ProjInfo;
            if (info == null || string.IsNullOrEmpty(info.ProjectDir) || App.Preferences == null)
                return;
            string file = info.Name + App.ProjectPreferencesSuffix;
            string dir = info.ProjectDir.TrimEnd('\\', '/');
            string target = Path.Combine(dir, file);
            try
            {
                if (!File.Exists(target))
                {
                    string source = Path.Combine(App.UserPreferencesPath ?? string.Empty, App.DefaultProjectPreferencesFile);
                    if (!File.Exists(source))
                        source = Path.Combine(App.SupportDir ?? string.Empty, App.DefaultProjectPreferencesFile);
                    if (File.Exists(source))
                        File.Copy(source, target);
                }
                if (File.Exists(target))
                    App.Preferences[PrefType.Project].Load(dir, file, false);
            }
            catch (Exception ex)
            {
                App.DebugWriteLine("FrmFlowView: project preferences not loaded: " + ex.Message);
            }
        }

        /// <summary>Shows the ready state; the chart windows are opened later by OpenChart.</summary>
        public void StartUp()
        {
            Status = FlowChart_Resources.Status_Ready;
            CapsLock = Control.IsKeyLocked(Keys.CapsLock);
            NumLock = Control.IsKeyLocked(Keys.NumLock);
        }

        private ToolStripButton ToolButton(string text, Action<FrmFlowChartEditor> action)
        {
            return new ToolStripButton(text, null, (s, e) => { var editor = ActiveEditor; if (editor != null) action(editor); });
        }

        /// <summary>
        /// A move with the left button down after a press on a block button drags the kind of the
        /// button pressed; a fast first move can already be over another button.
        /// </summary>
        private void BlockButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DropDownStyleBlockToolBar || e.Button != MouseButtons.Left || ActiveEditor == null || _pressedBlockButton == null) return;
            var button = _pressedBlockButton;
            _pressedBlockButton = null;
            ActiveEditor.BlockToolBar_Drag((BlockType)button.Tag);
            // The editor's drop handlers take the block kind as an int and a Move effect.
            _blockToolBar.DoDragDrop((int)(BlockType)button.Tag, DragDropEffects.Move);
        }

        #endregion

        #region IFlowView

        public void OpenChart(COID chartOID, ChartOptions options, ChartVisibility visibility)
        {
            OpenEditor(chartOID, visibility, options.HasFlag(ChartOptions.New));
        }

        public void OpenFlowchart(COID chartOID, ChartVisibility visibility)
        {
            OpenEditor(chartOID, visibility, false);
        }

        public void CloseChart(COID chartOID)
        {
            var editor = FindEditor(chartOID);
            if (editor == null) return;
            editor.ForceClose();
            editor.Close();
        }

        public void CloseAllCharts(out bool cancelled)
        {
            cancelled = false;
            foreach (var editor in _sessions.ToList())
            {
                editor.Close();
                if (_sessions.Contains(editor))
                {
                    cancelled = true;
                    return;
                }
            }
        }

        public bool DoChartsNeedSaving()
        {
            return _sessions.Any(editor => editor.ChangesMade);
        }

        public void SaveModifiedCharts()
        {
            foreach (var editor in _sessions.Where(editor => editor.ChangesMade).ToList())
                editor.Save();
        }

        public void GoToBlock(COID chartOID, int blockNumber)
        {
            var editor = FindEditor(chartOID);
            if (editor == null) return;
            CBlockBase block = editor.Flowchart.BlockList.Find(b => !b.Deleted && b.Number == blockNumber);
            MakeActiveChart(editor);
            if (block != null) editor.GotoBlock(block.Address);
        }

        #endregion

        #region Chart windows

        internal IEnumerable<FrmFlowChartEditor> FCESessions => _sessions;

        internal bool ShuttingDown { get; private set; }

        private FrmFlowChartEditor ActiveEditor => ActiveMdiChild as FrmFlowChartEditor ?? (_sessions.Count == 1 ? _sessions[0] : null);

        private FrmFlowChartEditor FindEditor(COID chartOID)
        {
            return _sessions.Find(editor => editor.Flowchart != null && editor.Flowchart.OID == chartOID);
        }

        /// <summary>
        /// Opens a chart in an editor window, or brings its window forward when it is open. A new
        /// chart gets its start and end blocks (New); a saved one is read from its file (Open).
        /// </summary>
        private FrmFlowChartEditor OpenEditor(COID chartOID, ChartVisibility visibility, bool newChart)
        {
            var editor = FindEditor(chartOID);
            if (editor != null)
            {
                MakeActiveChart(editor);
                return editor;
            }
            var chart = _project.FlowWorks.FCContainer.FCList.Find(fc => fc.OID == chartOID) as CFlowchart;
            if (chart == null) return null;
            chart.Load();

            editor = new FrmFlowChartEditor();
            editor.Host = this;
            editor.Project = _project;
            editor.Flowchart = chart;
            editor.ChartVisibility = visibility;
            editor.MdiParent = this;
            _sessions.Add(editor);
            // Show runs the editor's Load, which sets up its grid state before New or Open.
            editor.Show();
            if (newChart)
                editor.New();
            else
            {
                editor.Open(new ErrorList(), false);
                // A chart marked for it (an imported one) gets its connectors routed now.
                if (chart.AutoRouteOnOpen)
                {
                    editor.AutoRouteGenerate();
                    chart.AutoRouteOnOpen = false;
                }
            }
            editor.SetLogicEditorState();
            if (visibility == ChartVisibility.Hidden) editor.Hide();
            else MakeActiveChart(editor);
            return editor;
        }

        internal bool MakeActiveChart(FrmFlowChartEditor editor)
        {
            if (!_sessions.Contains(editor)) return false;
            if (!editor.Visible) editor.Show();
            editor.Activate();
            return true;
        }

        internal void LogicEditorClosed(FrmLogicEditorBase editor)
        {
            _sessions.Remove(editor as FrmFlowChartEditor);
            Status = FlowChart_Resources.Status_Ready;
        }

        private void FlowView_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShuttingDown = true;
            CloseAllCharts(out bool cancelled);
            if (cancelled)
            {
                e.Cancel = true;
                ShuttingDown = false;
            }
        }

        #endregion

        #region Status strip and options

        internal string Status { set { _statusLabel.Text = value; } }
        internal string Cell { set { _cellLabel.Text = value; } }
        internal bool CapsLock { set { _capsLabel.Text = value ? "CAPS" : string.Empty; } }
        internal bool NumLock { set { _numLabel.Text = value ? "NUM" : string.Empty; } }

        /// <summary>The modal dialog (a form or a common dialog) open over FlowView, or null.</summary>
        internal System.ComponentModel.Component FocusDialog { get; set; }
        internal DoNotShowDialog DoNotShowAgain { get; set; }
        internal bool ViewNotes { get; set; }
        /// <summary>True when blocks are dragged from the block toolbar onto the chart.</summary>
        internal bool DropDownStyleBlockToolBar => true;
        internal bool PauseRTEMonitor { get; set; }

        #endregion

        #region Block magnifier

        internal FrmBlockMagnifier BlockMagnifierForm => _blockMagnifier;

        /// <summary>Switched on from View ▸ Block Magnifier; the editors show it over a block.</summary>
        internal bool BlockMagnifierEnabled
        {
            get => _blockMagnifierEnabled;
            set
            {
                _blockMagnifierEnabled = value;
                if (!value && _blockMagnifier != null) _blockMagnifier.Visible = false;
            }
        }
        private bool _blockMagnifierEnabled;

        internal void BlockBitmapImageChanged()
        {
            _blockMagnifier?.Invalidate();
        }

        #endregion

        #region Block and note edits

        /// <summary>
        /// Opens the dialog of the block's kind. Kinds without a dialog of their own are edited as
        /// an expression text (DlgExpressionBlock).
        /// </summary>
        internal void EditBlock(CBlockBase block, EditDialogTab tab)
        {
            DataItemEntry.SetDataWorksRef(_project.DataWorks);
            using (Form dialog = CreateBlockDialog(block, tab))
            {
                FocusDialog = dialog;
                // The dialogs store the new text; the block is parsed from it as a pasted block is.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    block.ParseExpressionString();
                FocusDialog = null;
            }
        }

        /// <summary>The edit dialog of the block's kind, on the given tab.</summary>
        internal static Form CreateBlockDialog(CBlockBase block, EditDialogTab tab)
        {
            Form dialog;
            switch (block.Type)
            {
                case BlockType.Begin: dialog = new DlgBeginBlock(block, tab); break;
                case BlockType.Call: dialog = new DlgCallBlock(block, tab); break;
                case BlockType.COM: dialog = new DlgComBlock(block, tab); break;
                case BlockType.Compare: dialog = new DlgCompareBlock(block, tab); break;
                case BlockType.Decision: dialog = new DlgDecisionBlock(block, tab); break;
                case BlockType.Motion: dialog = new DlgMotionBlock(block, tab); break;
                case BlockType.Move: dialog = new DlgMoveBlock(block, tab); break;
                case BlockType.PID: dialog = new DlgPIDBlock(block, tab); break;
                case BlockType.RunPgm: dialog = new DlgRunBlock(block, tab); break;
                case BlockType.SQL: dialog = new DlgSQLBlock(block, tab); break;
                case BlockType.Wait: dialog = new DlgWaitBlock(block, tab); break;
                default: dialog = new DlgExpressionBlock(block, tab); break;
            }
            return dialog;
        }

        /// <summary>
        /// Opens the note dialog. The change is recorded on the chart's recorder so it can be undone,
        /// and the note is laid out again.
        /// </summary>
        internal void EditNote(CNote note, float zoomX, float zoomY)
        {
            var editor = _sessions.Find(fce => fce.Flowchart.Notes.Contains(note));
            editor?.Recorder.Start(RecorderOperationTypes.Edit, FlowChart_Resources.UnDo_Item_Note);
            editor?.Recorder.RecordNoteStep(RecorderStepActions.Change, note.ID, note);
            DialogResult result;
            using (var dialog = new DlgNote())
            {
                dialog.Setup(note, zoomX, zoomY);
                FocusDialog = dialog;
                result = dialog.ShowDialog(this);
                FocusDialog = null;
            }
            if (editor == null) return;
            if (result == DialogResult.OK)
            {
                editor.Recorder.Stop();
                Cell cell = editor.Cells[note.Address];
                if (cell != null)
                {
                    cell.Notes.Remove(note.ID);
                    cell.Notes.Add(note.ID, editor.Layout_Note(note));
                }
            }
            else editor.Recorder.Rewind();
        }

        /// <summary>Lays the block's text out again in the editor that shows it and repaints.</summary>
        internal void ReDrawBlock(CBlockBase block)
        {
            var editor = _sessions.Find(fce => fce.Flowchart == block.Flowchart);
            if (editor == null || editor.Cells[block.Address] == null) return;
            block.UpdateBlockText();
            editor.Layout_BlockText(block);
        }

        /// <summary>Clears the cells the deleted block held in its editor.</summary>
        internal void DeleteBlock(CBlockBase block)
        {
            var editor = _sessions.Find(fce => fce.Flowchart == block.Flowchart);
            editor?.RedrawCell(block.Address);
        }

        /// <summary>
        /// Parses the block's new description and expression and returns its inside and outside
        /// display text (one line each, joined by new lines).
        /// </summary>
        internal void UpdateBlockContents(COID chartOID, COID blockOID, string description, string expression, ref string inside, ref string outside)
        {
            var editor = FindEditor(chartOID);
            CBlockBase block = editor?.Flowchart.BlockList.Find(b => b.OID == blockOID);
            if (block == null) return;
            block.Description = description;
            block.ExpressionString = expression;
            block.ParseExpressionString();
            block.UpdateBlockText();
            inside = string.Join(Environment.NewLine, block.InsideStrings);
            outside = string.Join(Environment.NewLine, block.OutsideStrings);
        }

        /// <summary>
        /// Exchanges the Yes and No branches of a two-destination block. With recordedSwap the
        /// block only takes over the swapped state recorded elsewhere (paste), without toggling it.
        /// </summary>
        internal void BlockSwapYesNo(CTwoDestinationBlock block, bool recordedSwap)
        {
            if (recordedSwap && block.ConnectionsSwapped) return;
            block.SwapYesNo();
            block.UpdateBlockText();
            ReDrawBlock(block);
        }

        /// <summary>
        /// Connects a do-loop's terminating block back to its DO block through the terminator's
        /// bottom branch (Yes, or No when the branches are swapped).
        /// </summary>
        internal void MakeLoopConnection(COID chartOID, CBlockBase doLoop, CBlockBase terminatorBlock, bool swapped, out bool success)
        {
            success = false;
            var terminator = terminatorBlock as CTwoDestinationBlock;
            if (terminator == null || !(doLoop is CDoLoopBlock loopBlock)) return;
            terminator.DoLoopBlock = loopBlock;
            loopBlock.LoopEndBlock = terminator;
            terminator.UpdateConnection(swapped ? ConnectionType.No : ConnectionType.Yes, doLoop, Utilities.Anchor.BottomCenter, Utilities.Anchor.BlockTop);
            success = true;
        }

        #endregion

        #region Menus the editors forward

        /// <summary>Edit ▸ Find Data Item: lists the blocks of the active chart that use a data item.</summary>
        internal void FindDataItem()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            string tag = Prompt("Find Data Item", "Data item:");
            if (string.IsNullOrEmpty(tag)) return;
            // Expressions name data items by OID, so the tag name is looked up and each block's
            // expression asked for that item.
            var item = _project.DataWorks.DataItemList.Find(d => string.Equals(d.Tagname, tag, StringComparison.OrdinalIgnoreCase));
            CBlockBase found = item == null ? null : editor.Flowchart.BlockList.Find(b => !b.Deleted && b.Expression != null && b.Expression.FindDataItem(item.OID));
            if (found != null) editor.GotoBlock(found.Address);
            else Status = string.Format("{0} is not used in {1}.", tag, editor.Flowchart.Name);
        }

        /// <summary>
        /// Edit ▸ Offset Data Items (and Paste with Offset, on the pasted blocks): asks for a data item
        /// type, a range of its indexes and an offset, then replaces each item of that type in the range
        /// that the selected blocks use by the item of that type the offset further on (item 3 offset
        /// by 2 becomes item 5), as one undoable edit. A block whose new item does not exist is left as
        /// it was.
        /// </summary>
        internal void EditDataOffsetItems()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            var offsetInfo = new COffsetInfo(_project.DataWorks);
            COffset offset = OffsetPrompt(offsetInfo);
            if (offset == null) return;
            editor.Recorder.Start(RecorderOperationTypes.Edit, FlowChart_Resources.UnDo_Item_Selection);
            bool changed = false;
            foreach (COID blockOID in editor.SelectedBlocks ?? new COID[0])
            {
                CBlockBase block = editor.Flowchart.BlockList.Find(b => b.OID == blockOID);
                if (block == null || block.Expression == null) continue;
                editor.Recorder.RecordBlockStep(RecorderStepActions.Change, block);
                string before = block.ExpressionString;
                if (block.Expression.OffsetAllDataItems(offsetInfo))
                    block.ExpressionString = block.Expression.GetExpressionString();
                else
                    MessageBox.Show(this, string.Format("The block at {0} is left as it was: a {1} item it uses has no {1} item {2} further on.",
                        App.ColumnNames[block.Col] + (block.Row + App.FirstRow), offset.m_eType, offset.m_nOffset),
                        FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                changed |= block.ExpressionString != before;
                // Parsed again from its text: the offset expression, or the one it had.
                block.ParseExpressionString();
                ReDrawBlock(block);
            }
            if (changed) editor.Recorder.Stop();
            else editor.Recorder.Rewind();
        }

        private void FileOpen()
        {
            using (var dialog = new DlgOpenFlowchart())
            {
                dialog.Setup(_project.FlowWorks.FCContainer);
                FocusDialog = dialog;
                // The dialog sets no DialogResult: the chart picked is SelectedFlowchart (null on Cancel).
                dialog.ShowDialog(this);
                FocusDialog = null;
                if (dialog.SelectedFlowchart != null) OpenFlowchart(dialog.SelectedFlowchart.OID, ChartVisibility.Visible);
            }
        }

        private void FileRename()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            using (var dialog = new DlgRenameChart())
            {
                dialog.Setup(DlgRenameChart.Mode.Rename, this, editor.Flowchart.Name);
                FocusDialog = dialog;
                bool ok = dialog.ShowDialog(this) == DialogResult.OK;
                FocusDialog = null;
                if (!ok) return;
                if (editor.Flowchart.Rename(dialog.NewName, out string error))
                {
                    editor.FlowChartRenamed();
                    _project.Save();
                }
                else Status = error;
            }
        }

        private void FileChartProperties()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            using (var dialog = new DlgChartProperties(editor.Flowchart))
            {
                FocusDialog = dialog;
                // The dialog applies its changes to the chart itself and sets no DialogResult.
                dialog.ShowDialog(this);
                FocusDialog = null;
                editor.Text = editor.Flowchart.Name;
                if (editor.Flowchart.NumberOfCols != editor.FlowChartContainer.NumberOfCols) editor.SetNumberOfColumns(editor.Flowchart.NumberOfCols);
                editor.Repaint();
            }
        }

        /// <summary>Lets the user pick the call chain the active chart is debugged in.</summary>
        private void FileCallChain()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            editor.GetCallChain();
            if (editor.CallChainList.Count < 2) return;
            using (var dialog = new DlgSelectCallChain(editor.Flowchart, editor.CallChainList))
            {
                FocusDialog = dialog;
                dialog.ShowDialog(this);
                FocusDialog = null;
                if (dialog.CallChain != null) editor.DebugContext = dialog.CallChain.GetDebugContext();
            }
        }

        private void FilePreferences()
        {
            using (var dialog = new DlgPreferences())
            {
                dialog.Setup(_project, App.ProjInfo.Name, this);
                FocusDialog = dialog;
                dialog.ShowDialog(this);
                FocusDialog = null;
            }
            foreach (var editor in _sessions)
            {
                editor.SetPreferences();
                editor.Repaint();
            }
        }

        /// <summary>
        /// Asks for the data item type, the first and last index of the range and the offset, and
        /// sets them in that type's entry of the offset info; null when cancelled.
        /// </summary>
        private COffset OffsetPrompt(COffsetInfo offsetInfo)
        {
            using (var form = new Form { Text = "Offset Data Items", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 160), MinimizeBox = false, MaximizeBox = false })
            {
                var type = new ComboBox { Name = "cboType", DropDownStyle = ComboBoxStyle.DropDownList };
                type.Items.AddRange(offsetInfo.Keys.Cast<object>().ToArray());
                var first = new TextBox { Name = "txtFirst" };
                var last = new TextBox { Name = "txtLast" };
                var offset = new TextBox { Name = "txtOffset" };
                Control[] fields = { type, first, last, offset };
                string[] labels = { "Type:", "First index:", "Last index:", "Offset:" };
                for (int i = 0; i < fields.Length; i++)
                {
                    form.Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + 30 * i), AutoSize = true });
                    fields[i].Location = new Point(100, 10 + 30 * i);
                    fields[i].Width = 190;
                    form.Controls.Add(fields[i]);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 130) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 130) };
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                FocusDialog = form;
                DialogResult result = form.ShowDialog(this);
                FocusDialog = null;
                if (result != DialogResult.OK || type.SelectedItem == null) return null;
                COffset entry = offsetInfo[(DataItemType)type.SelectedItem];
                if (!int.TryParse(first.Text, out entry.m_nStartID) || !int.TryParse(last.Text, out entry.m_nEndID) || !int.TryParse(offset.Text, out entry.m_nOffset))
                    return null;
                return entry;
            }
        }

        private string Prompt(string caption, string label)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 90), MinimizeBox = false, MaximizeBox = false })
            {
                var lbl = new Label { Text = label, Location = new Point(10, 12), AutoSize = true };
                var box = new TextBox { Location = new Point(10, 32), Width = 280 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 60) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 60) };
                form.Controls.AddRange(new Control[] { lbl, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                FocusDialog = form;
                DialogResult result = form.ShowDialog(this);
                FocusDialog = null;
                return result == DialogResult.OK ? box.Text.Trim() : null;
            }
        }

        #endregion

        #region EasyTrac monitor

        /// <summary>The runtime monitor (EasyTrac) is not connected here; nothing to stop.</summary>
        internal void EzTrac_EndMonitorMode() { }
        internal void EzTrac_BeginMonitorMode() { }

        #endregion
    }
}
