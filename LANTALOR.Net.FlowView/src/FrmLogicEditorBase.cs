/*
 * Base form for the flowchart logic editors. It holds the editing state they share (project,
 * flowchart, cells, connectors, notes, modes, cursors, zoom settings and recorder) and declares
 * virtual hooks that do nothing here. The host and the recorder window can call these hooks on any
 * editor, and derived editors override the ones they support. Each instance gets a sequential id
 * from a static counter. The grid mode and the block drawing mode raise BlockDropModeChanged when
 * a change can alter what MatchesBlockMode returns, so listeners can ask it again. FCOID and
 * ChartExtent read the flowchart and cells fields, so those must be filled before either is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView {
    internal partial class FrmLogicEditorBase : Form {

        #region object generator
        /// <summary>
        /// Set from _NextInstanceID when the form is built. The first editor created in the process
        /// gets 0, the next gets 1, and so on.
        /// </summary>
        protected int _InstanceID;
        public int InstanceID {
            get {
                return _InstanceID;
            }
        }
        /// <summary>
        /// Shared by all editors. Each constructor reads it and then increments it.
        /// </summary>
        protected static int _NextInstanceID = 0;
        #endregion

        // addresses the host FrmFlowView
        internal FrmFlowView _host;

        // data
        protected CProject _project;
        protected CFlowchart _flowchart;
        protected Cells _cells;
        protected ErrorList _errors;

        /// <summary>
        /// Reads the OID of the current flowchart, so it throws a NullReferenceException if
        /// Flowchart has not been set yet.
        /// </summary>
        public COID FCOID => _flowchart.OID;

        // popup menus
        protected ContextMenuStrip _rowSelectorPopUpMenu;
        protected ContextMenuStrip _blockPopUpMenu;
        // base class Note pop up
        protected ContextMenuStrip _notePopUpMenu;
        // base class Connector pop up
        protected ContextMenuStrip _connectorPopUpMenu;

        // status flags
        protected bool _spinningUp;
        protected bool _noPaint;
        protected bool _rowColSelectorVisible;
        protected bool _gridLinesVisible;
        protected bool _anchorsVisible;
        protected bool _colorBlocks;
        protected bool _autoZoom;
        protected bool _descriptionMode;
        protected bool _iplError;
        protected bool _popUpMenu;
        protected bool _pastingWithOffset = false;

        // forcing the app to shut down
        protected bool _forceClose;
        // what to do with the logic editor when it closes
        protected CloseOptions _closeOption;

        // recorder
        protected Recorder _recorder;
        internal Recorder Recorder {
            [DebuggerStepThrough]
            get { return _recorder; }
        }
        protected FrmRecorder _frmRecorder;
        /// <summary>
        /// Null until a derived editor assigns a recorder window. RecorderFormClosed sets it back
        /// to null when that window closes.
        /// </summary>
        internal FrmRecorder FrmRecorder {
            [DebuggerStepThrough]
            get { return _frmRecorder; }
        }

        // others
        protected BlockAddress _editBlockAddress;
        protected ToolStripMenuItem mnuEditExpression;
        protected ToolStripMenuItem mnuEditProperties;
        protected ToolStripMenuItem mnuEditPasteOffset;
        protected string _preferencesPrefix;
        protected CrossOverOptions _crossOverOption;

        // cursors
        protected CursorTypes _cursorType;
        protected Cursor _blockCursor;
        protected Cursor _diamondCursor;
        protected Cursor _connectCursor;
        protected Cursor _noteResizeCursor;
        protected Cursor _moveCursor;
        protected Cursor _pasteCursor;

        // flowchart document to print
        protected System.Drawing.Printing.PrintDocument _flowChartDocument;

        // FCE style connectors
        protected FCEConnectorList _fceConnectors;
        // in-process FCE style connector editing
        protected List<Segment> _inProcessEditConnector;

        // notes
        protected List<CNote> _notes;

        // support for screen scrolling
        protected System.Drawing.Bitmap _cellBuffer = null;

        // support for endless drawing without using excess memory
        protected DrawingCache _drawingCache;

        // possible moves
        protected List<DragObject> _drag;
        protected Point _dragStart;
        protected Point _resizeNoteStartPt;
        protected Rectangle _resizeNoteStartRect;
        protected Rectangle _resizeNoteRect;

        // keyboard in-process historys
        protected BitVector32 _keyDown;
        protected KeyBits _key;

        // mouse in-process history
        protected MouseInfo _mouse;

        // current keyboard/mouse edit mode
        protected Modes _mode;

        // what area of the screen needs to be redrawn
        protected RedrawModes _redrawMode;

        /// <summary>
        /// Backing store for _gridMode. Assign it only through the property, or
        /// BlockDropModeChanged will not fire.
        /// </summary>
        private GridModes privateGridMode;
        protected GridModes _gridMode {
            get { return privateGridMode; }
            set {
                // The XOR is true only when exactly one of the old and new values is BlockDrop.
                // The event therefore fires when the grid enters or leaves BlockDrop, but not for
                // BlockDrop to BlockDrop or for a move between two other modes.
                bool fireEvent = privateGridMode == GridModes.BlockDrop ^ value == GridModes.BlockDrop;
                privateGridMode = value;
                // The new value is stored before the call, so a handler that calls
                // MatchesBlockMode sees the updated mode.
                if (fireEvent && BlockDropModeChanged != null) BlockDropModeChanged(this);
            }
        }

        /// <summary>
        /// A plain delegate field rather than an event, so assigning with = replaces every earlier
        /// handler. It is invoked with the editor itself as its argument.
        /// </summary>
        public Action<object> BlockDropModeChanged;
        protected GridModes _cachedMode;

        protected ConnectModes _connectMode;

        private BlockType privateBlockDrawingMode;
        protected BlockType _blockDrawingMode {
            get { return privateBlockDrawingMode; }
            set {
                // Fires on any change of the drawing mode, even outside BlockDrop, because
                // MatchesBlockMode compares the tag against this value.
                bool fireEvent = !(privateBlockDrawingMode == value);
                privateBlockDrawingMode = value;
                if (fireEvent && BlockDropModeChanged != null) BlockDropModeChanged(this);
            }
        }

        /// <summary>
        /// Pairs a zoom factor with a scroll tick count. Instances are stored per string key in
        /// _zoomFactors.
        /// </summary>
        protected struct ZoomSetting {
            public ZoomSetting(float zoomFactor, int scrollTickCount) {
                ZoomFactor = zoomFactor;
                ScrollTickCount = scrollTickCount;
            }
            public float ZoomFactor;
            public int ScrollTickCount;
        };
        protected IDictionary<string, ZoomSetting> _zoomFactors;

        protected SegmentPoint _inProcessSegmentStart;
        protected DoLoopInfo _inProcessDoLoop;
        protected Directions _direction;
        protected List<Segment> _inProcessLine,
                                _inProcessMouseLine;
        protected List<Directions> _inProcessPrepend;
        protected SegmentPoint _inProcessPrependStart;

        protected BlockAddress _ipTopCell,
                               _debugCellFocusAddress;

        // EasyTrac
        protected List<EasyTracStates> _easyTracConnectorStates;
        protected EasyTracStates[] _easyTracCellSegments;

        /// <summary>
        /// Raises the row and column of a default BlockAddress with Math.Max for every non-null,
        /// non-empty cell found. The two maxima are kept separately, so the result need not be an
        /// occupied cell: filled cells at (2,5) and (4,1) give row 4, column 5.
        /// </summary>
        protected BlockAddress ChartExtent {
            get {
                BlockAddress address = new BlockAddress();
                // row and col hold the upper bounds of dimensions 0 and 1 of the underlying cell
                // array, read once before the scan.
                for (int row = _cells._cells.GetUpperBound(0), col = _cells._cells.GetUpperBound(1), r = 0; r < row; r++)
                    for (int c = 0; c < col; c++)
                        if (Cells[r, c] != null && !_cells[r, c].IsEmpty()) {
                            address.Row = Math.Max(r, address.Row);
                            address.Col = Math.Max(c, address.Col);
                        }
                return address;
            }
        }

        protected enum PaintDestination {
            Screen,
            Magnifier,
            Printer
        };

        /// <summary>
        /// Both constructors mark the form as spinning up, take the next instance id and create an
        /// empty error list. This one leaves _host null; it can be attached later through Host.
        /// </summary>
        internal FrmLogicEditorBase() {
            _spinningUp = true;
            _host = null;
            _InstanceID = _NextInstanceID++;
            InitializeComponent();
            _errors = new ErrorList();
        }
        /// <summary>
        /// Same set-up as the parameterless constructor, with the host attached at once.
        /// </summary>
        internal FrmLogicEditorBase(FrmFlowView host) {
            _spinningUp = true;
            _host = host;
            _InstanceID = _NextInstanceID++;
            InitializeComponent();
            _errors = new ErrorList();
        }
        internal CProject Project {
            get { return _project; }
            set { _project = value; }
        }
        internal CFlowchart Flowchart {
            get { return _flowchart; }
            set { _flowchart = value; }
        }

        internal Cells Cells {
            get { return _cells; }
        }

        internal virtual FCEConnectorList FCEConnectors {
            get { return _fceConnectors; }
            set { _fceConnectors = value; }
        }

        /// <summary>
        /// Write-only. The code reads the host through the internal _host field.
        /// </summary>
        public FrmFlowView Host {
            set { _host = value; }
        }

        /// <summary>
        /// From here on the hooks have empty or default bodies. A derived editor overrides the ones
        /// it supports, and calls that reach the base do nothing.
        /// </summary>
        internal virtual void New() {
        }

        internal virtual void Open(ErrorList errors, bool importing) {
        }

        internal virtual void Save() {
        }

        internal virtual void Repaint() {
        }

        internal virtual void Layout_AllText() {
        }

        // flowchart has been renamed
        internal virtual void FlowChartRenamed() {
        }

        internal virtual void BlockMagnifierSizeChanged() {
        }

        internal virtual void EditDropDownOpening() {
        }

        internal virtual void ViewDropDownOpening() {
        }

        internal virtual void Select_Block(BlockAddress Address) {
        }

        internal virtual void Selection_Clear() {
        }

        internal virtual void SetLogicEditorState() {
        }

        protected virtual void ResetZoomMenu() {
        }

        internal virtual void ResetDrawMode() {
        }

        internal virtual void RedrawCell(BlockAddress Address) {
        }

        internal virtual void Invalidate(RedrawModes RedrawMode) {
        }

        /// <summary>
        /// The base reports no unsaved changes.
        /// </summary>
        internal virtual bool ChangesMade {
            get {
                return false;
            }
        }

        /// <summary>
        /// The base always reports Unknown and ignores any value assigned.
        /// </summary>
        internal virtual CloseOptions CloseOption {
            get {
                return CloseOptions.Unknown;
            }
            set {
            }
        }

        /// <summary>
        /// Called from FrmRecorder's FormClosed handler. Clearing the reference leaves FrmRecorder
        /// null once that window is gone.
        /// </summary>
        internal void RecorderFormClosed() {
            _frmRecorder = null;
        }

        internal virtual void EditMenuItemEnable(bool enableState, EditMenuItems items) { }

        /// <summary>
        /// The base returns null, not an empty list, so callers must handle null.
        /// </summary>
        internal virtual List<BlockText> Layout_Note(CNote note) {
            return null;
        }

        // other
        internal virtual void DeleteCellBlock(BlockAddress cellAddress) {
        }

        internal virtual void SwapBlockYesNo(BlockAddress cellAddress) {
        }

        internal virtual void Recorder_EditUnDo() {
        }

        internal virtual void Recorder_EditReDo() {
        }

        internal virtual void Recorder_RowDelete(int row) {
        }

        internal virtual void Recorder_RowInsert(int row) {
        }

        internal virtual void Recorder_RungDelete(int row, bool deleteRow) {
        }

        internal virtual void Recorder_RungRemove(int row) {
        }

        internal virtual void Recorder_RungInsert(int row) {
        }

        internal virtual void Recorder_RungCreate(int row, int height) {
        }

        internal virtual void Recorder_CollapseLastRung(int row) {
        }

        public virtual void ToolBar_Cut() {
        }

        public virtual void ToolBar_Copy() {
        }

        public virtual void ToolBar_Paste() {
        }

        public virtual void ToolBar_UnDo() {
        }

        public virtual void ToolBar_ReDo() {
        }

        public virtual void ToolBar_ZoomIn() {
        }

        public virtual void ToolBar_ZoomOut() {
        }

        public virtual void ToolBar_Zoom() {
        }

        /// <summary>
        /// True only in BlockDrop mode, when the tag is a BlockType other than None that equals
        /// the current drawing mode. A null tag or any other type returns false.
        /// </summary>
        public bool MatchesBlockMode(object tag) {
            // IsInstanceOfType is false for a null tag, so the unboxing cast below runs only on a
            // boxed BlockType.
            if (_gridMode == GridModes.BlockDrop && typeof(BlockType).IsInstanceOfType(tag)) {
                BlockType blockType = (BlockType)tag;
                if (blockType != BlockType.None && blockType == _blockDrawingMode) return true;
            }
            return false;
        }
    }
}
