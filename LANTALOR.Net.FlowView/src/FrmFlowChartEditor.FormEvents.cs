using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;
using DrawingPoint = System.Drawing.Point;

using System.Windows.Forms.Design;


#pragma warning disable IDE0079
#pragma warning disable CA1806
#pragma warning disable CA1816
#pragma warning disable CA1854

namespace LANTALOR.Net.FlowView
{
	/// <summary>
	/// The FlowChart Editor. Used to design and maintain FlowCharts.
	/// </summary>
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
	{

		#region Member Fields

		private IContainer components = null;
		private ToolStripMenuItem mnuViewBlockMagnifier;

		#endregion

		#region Public Properties

		/// <summary>The <see cref="ChartVisibility"/> status of the Flow Chart Container control.</summary>
		public ChartVisibility ChartVisibility { get; set; } = ChartVisibility.Visible;

		#endregion

		#region Construction

		/// <summary>
		/// FrmFlowChartEditor constructor.
		/// </summary>
		public FrmFlowChartEditor()
		{
			_InstanceID= _NextInstanceID++;
			_FCE= this;
			DeferFlowChartRepaint= false;
			// This stays true until FCE_Load has finished wiring up all fields and handlers.
			_spinningUp= true;
			InitializeComponent();

			_errors = new ErrorList();
			mnuEditPasteOffset = new ToolStripMenuItem(FlowChart_Resources.EditPasteOffsetMenu, null, mnuEditPasteOffset_Click);
			// These merge settings place the items within the parent form's menus when the menus
			// are merged.
			mnuEdit.MergeAction = MergeAction.Insert;
			mnuEdit.MergeIndex = 1;
			mnuView.MergeAction = MergeAction.Insert;
			mnuView.MergeIndex = 2;
			mnuFileSaveAs.Enabled = false;
			mnuFileSaveAs.Visible = false;
			mnuFileSave.MergeIndex = 4;
			mnuFileClose.MergeIndex = 5;
			mnuFilePrint.MergeIndex = 6;
			mnuFileSave.Image = FlowChart_Resources.saveHS;
			mnuFileSave.ImageTransparentColor = Color.Black;
			mnuFilePrint.Image = FlowChart_Resources.PrintHS;
			mnuFilePrint.ImageTransparentColor = Color.Black;
			mnuFilePrintPreview.Visible = false;
			mnuFilePrintPreview.Enabled = false;
			mnuFilePrintPreview.MergeIndex = 7;
			KeysConverter keysConverter = new KeysConverter();
			mnuFileSave.ShortcutKeys = (Keys)keysConverter.ConvertFromString(FlowChart_Resources.MenuItemShortcut_Save);
			mnuFilePrint.ShortcutKeys = (Keys)keysConverter.ConvertFromString(FlowChart_Resources.MenuItemShortCut_Print);
			mnuEdit.DropDownItems.Add("-");
			mnuEditExpression = new ToolStripMenuItem(FlowChart_Resources.EditExpressionMenu, null, Block_EditExpression);
			mnuEditProperties = new ToolStripMenuItem(FlowChart_Resources.EditPropertiesMenu, null, Block_EditProperties);
			// Index 6 must not exceed the number of Edit items present at this point, or Insert
			// throws.
			mnuEdit.DropDownItems.Insert(6, mnuEditPasteOffset);
			mnuEdit.DropDownItems.AddRange(new ToolStripItem[]
			{
				mnuEditExpression,
				mnuEditProperties
			});
			EditMenuItemEnable(false, EditMenuItems.PasteOffset);
			mnuEditExpression.Enabled = false;
			mnuEditExpression.Image = FlowChart_Resources.Expression;
			mnuEditExpression.ImageTransparentColor = Color.Magenta;
			mnuEditProperties.Enabled = false;
			mnuEditProperties.Image = FlowChart_Resources.Properties;
			mnuEditProperties.ImageTransparentColor = Color.Magenta;
			mnuEditCut.Image = FlowChart_Resources.CutHS;
			mnuEditCut.ImageTransparentColor = Color.Black;
			mnuEditPaste.Image = FlowChart_Resources.PasteHS;
			mnuEditPaste.ImageTransparentColor = Color.Black;
			mnuEditCopy.Image = FlowChart_Resources.CopyHS;
			mnuEditCopy.ImageTransparentColor = Color.Black;
			mnuViewSep1.Visible = false;
			mnuViewBlockMagnifier = new ToolStripMenuItem("Block &Magnifier", null, mnuViewBlockMagnifier_Click);
			mnuView.DropDownItems.Add(mnuViewBlockMagnifier);
			ColSelectorPnl.Height = 20;
			RowSelectorPnl.Width = 20;
			_easyTracCellSegments = new EasyTracStates[30];
		}


		/// <summary>
		/// Initializes the Flow Chart Editor.
		/// </summary>
		/// <remarks>
		/// Moved from constructor to here pursuant to the following:
		/// "It is best practice to use code" only "in the constructor
		/// if you have to - for example for theming, bootstrapping,
		/// kick-starting or logging (as already stated).
		/// The sane advice for 'everything else' (amongst other guidance)
		/// is that if possible, every control should be self-contained.
		/// `Load` or `Shown` are the recommended places
		/// by Microsoft to run code that needs to wait until after
		/// the constructor & other stuff (since that other stuff is test code)."
		/// </remarks>
		private void FCE_Load(object sender, EventArgs e)
		{
			_mode= Modes.View;
			_redrawMode = RedrawModes.None;
			_gridMode = App.MonitorMode ? GridModes.Monitor : GridModes.Drawing;
			// Store the cached mode as Drawing initially,
			// because when a new Flow Chart is opened and
			// the first RTE is opened, we must have
			// Drawing mode stored as the one to restore.
			_cachedMode = GridModes.Drawing;
			_connectMode= ConnectModes.None;
			_blockDrawingMode= BlockType.None;
			_forceClose= false;
			_descriptionMode= false;
			_popUpMenu = false;
			_inProcessLine = new List<Segment>();
			_inProcessSegmentStart = new SegmentPoint();
			_inProcessSegmentStart.Anchor = LANTALOR.Net.Utilities.Anchor.None;
			_inProcessMouseLine= new List<Segment>();
			_inProcessDoLoop = new DoLoopInfo(BlockAddress.None, BlockAddress.None);
			_editBlockAddress= BlockAddress.None;
			_fceConnectors = new FCEConnectorList();
			_notes= new List<CNote>();
			_selection= new Selections();
			EditMenuItemEnable(false, EditMenuItems.CCP);

			_drawingCache = new DrawingCache();
			_draw = new FCE_Draw(_drawingCache);

			_blockCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Block.Cur");
			_connectCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Connect.Cur");
			_diamondCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Diamond.Cur");
			_noteResizeCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Hand.Cur");
			_moveCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Move.Cur");
			_pasteCursor= new Cursor(GetType(), "MDI_Children.LogicEditorCommon.Cursors.Paste.Cur");
			_cursorType= CursorTypes.Default;

			_mouse= new MouseInfo();
			_mouse.Captured= false;
			_mouse.Position= DrawingPoint.Empty;
			_mouse.DragMode= ObjectDragModes.None;
			_mouse.DragStart= BlockAddress.None;
			_mouse.CellRelative= DrawingPoint.Empty;
			_mouse.Row= 2;
			_mouse.Col= 2;
			_mouse.Anchor= LANTALOR.Net.Utilities.Anchor.None;
			_mouse.Segment= MouseSegments.None;
			_mouse.NoteResizeSide= Sides.None;
			_mouse.AutoScroll= false;
			_mouse.ScrollTimer = new Timer();
			_mouse.ScrollTimer.Tick += Mouse_ScrollTimerTick;
			_mouse.ScrollTimer.Interval = 250;
			_key= new KeyBits();
			// Each CreateMask takes the previous mask and returns the next bit, so the order here
			// fixes the bit values: Alt 0x1, BackSpace 0x2, Control 0x4, and so on up to PageDown
			// 0x4000. A new key must chain from the last mask, and at most 32 masks fit.
			_key.Alt = BitVector32.CreateMask();
			_key.BackSpace = BitVector32.CreateMask(_key.Alt);
			_key.Control = BitVector32.CreateMask(_key.BackSpace);
			_key.Delete = BitVector32.CreateMask(_key.Control);
			_key.DownArrow = BitVector32.CreateMask(_key.Delete);
			_key.Escape = BitVector32.CreateMask(_key.DownArrow);
			_key.LeftArrow = BitVector32.CreateMask(_key.Escape);
			_key.RightArrow = BitVector32.CreateMask(_key.LeftArrow);
			_key.Shift = BitVector32.CreateMask(_key.RightArrow);
			_key.UpArrow = BitVector32.CreateMask(_key.Shift);
			_key.ShiftToggle = BitVector32.CreateMask(_key.UpArrow);
			_key.Home = BitVector32.CreateMask(_key.ShiftToggle);
			_key.End = BitVector32.CreateMask(_key.Home);
			_key.PageUp = BitVector32.CreateMask(_key.End);
			_key.PageDown = BitVector32.CreateMask(_key.PageUp);
			_keyDown= new BitVector32(0);
			_blockPopUpMenu = new ContextMenuStrip();
			_notePopUpMenu = new ContextMenuStrip();
			_connectorPopUpMenu= new ContextMenuStrip();

			_host.Cell = App.ColumnNames[0] + Convert.ToString(0);
			FlowChartContainer.HorizontalScroll += HorizontalScrollEvent;
			FlowChartContainer.VerticalScroll += VerticalScrollEvent;
			FlowChartContainer.FlowChart.MouseLeave += Mouse_Leave;
			FlowChartContainer.FlowChart.MouseDown += Mouse_Down;
			FlowChartContainer.FlowChart.MouseMove += Mouse_Move;
			FlowChartContainer.FlowChart.MouseClick += Mouse_Click;
			FlowChartContainer.FlowChart.MouseDoubleClick += Mouse_DoubleClick;
			FlowChartContainer.FlowChart.MouseEnter += Mouse_Enter;
			FlowChartContainer.FlowChart.MouseUp += Mouse_Up;
			FlowChartContainer.FlowChart.Paint += FCE_Paint;

			// Drop handlers are attached only for the drop-down block toolbar style.
			if (_host.DropDownStyleBlockToolBar)
			{
				_FCE.FlowChartContainer.FlowChart.DragDrop += FrmFlowChartEditor_DragDrop;
				_FCE.FlowChartContainer.FlowChart.DragEnter += FrmFlowChartEditor_DragEnter;
				_FCE.FlowChartContainer.FlowChart.DragLeave += FrmFlowChartEditor_DragLeave;
				_FCE.FlowChartContainer.FlowChart.DragOver += FrmFlowChartEditor_DragOver;
				_FCE.FlowChartContainer.FlowChart.AllowDrop = true;
			}

			FlowChartContainer.KeyDown += FCE_KeyDown;
			FlowChartContainer.KeyUp += FCE_KeyUp;
			FlowChartContainer.LostFocus += FCE_LostFocus;
			_FCE.ClientSizeChanged += FCE_ClientSizeChanged;
			// A pick in FlowView's Window list raises only this Activated (Mono), not FlowView's
			// MdiChildActivate, so the editor state (zoom, magnifier) is set here too.
			_FCE.Activated += (s, e) => SetLogicEditorState();

			_rowSelectorPopUpMenu = new ContextMenuStrip();
			_rowSelectorPopUpMenu.Items.Add(FlowChart_Resources.RowSelectorContextMenu_InsertBefore, RowColSelectorImages.Images[0], mnuRowInsertBefore);
			_rowSelectorPopUpMenu.Items.Add(FlowChart_Resources.RowSelectorContextMenu_InsertAfter, RowColSelectorImages.Images[1], mnuRowInsertAfter);
			_rowSelectorPopUpMenu.Items.Add(FlowChart_Resources.RowSelectorContextMenu_DeleteRow, RowColSelectorImages.Images[2], mnuRowDelete);
			_rowSelectorPopUpMenu.Items.Add(FlowChart_Resources.RowSelectorContextMenu_DeleteRowContents, RowColSelectorImages.Images[3], mnuRowDeleteContents);

			// Product_Load runs after all fields, cursors and handlers have been set up.
			Product_Load();

			_spinningUp = false;
			// The debug focus starts at the top-left cell, so debug-mode arrows have a starting
			// point.
			_debugCellFocusAddress = new BlockAddress(0, 0);
		}


		private void CalculateZoomFactors()
		{
			// A new dictionary is built on every call, so calling this again never hits a
			// duplicate-key Add. Every key must still be a distinct resource string.
			_zoomFactors = new Dictionary<string, ZoomSetting>();
			// At 100% five cells span the chart's width. With a chart 1000 px wide and a cell 40
			// px wide, zoomBase is 1000 / 5 / 40 = 5, so 200% scales by 10 and 50% by 2.5.
			float zoomBase = FlowChartContainer.FlowChart.Width / 5f / DrawingMetrics.CellSize.Width;
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_200, new ZoomSetting(zoomBase * 2f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_190, new ZoomSetting(zoomBase * 1.90f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_180, new ZoomSetting(zoomBase * 1.80f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_175, new ZoomSetting(zoomBase * 1.75f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_170, new ZoomSetting(zoomBase * 1.70f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_160, new ZoomSetting(zoomBase * 1.60f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_150, new ZoomSetting(zoomBase * 1.50f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_140, new ZoomSetting(zoomBase * 1.40f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_130, new ZoomSetting(zoomBase * 1.30f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_125, new ZoomSetting(zoomBase * 1.25f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_120, new ZoomSetting(zoomBase * 1.20f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_110, new ZoomSetting(zoomBase * 1.10f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_100, new ZoomSetting(zoomBase * 1.00f, 1));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_75, new ZoomSetting(zoomBase * 0.75f, 2));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_50, new ZoomSetting(zoomBase * 0.50f, 3));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_25, new ZoomSetting(zoomBase * 0.25f, 5));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_20, new ZoomSetting(zoomBase * 0.20f, 5));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_15, new ZoomSetting(zoomBase * 0.15f, 5));
			_zoomFactors.Add(FlowChart_Resources_Invariant.Zoom_Percent_10, new ZoomSetting(zoomBase * 0.10f, 5));


			// The chart's stored Zoom must be one of the keys above, or this lookup throws
			// KeyNotFoundException.
			FlowChartContainer.Zoom.sx = _zoomFactors[_flowchart.Zoom].ZoomFactor;
			FlowChartContainer.Zoom.sy = _zoomFactors[_flowchart.Zoom].ZoomFactor;
		}


		/// <summary>
		/// Processes specific keydowns.
		/// </summary>
		/// <remarks>
		/// This subroutine receives keydowns and stores them
		/// for later processing by the flowchart.  If the keys
		/// hit were meant for cursor or block movement, the
		/// direction storage member is set, and the block section
		/// of the subroutine is executed.  The direction member
		/// can be used by other functions to examine where
		/// the arrow key that caused the subroutine to execute
		/// was expected.
		/// </remarks>
		private void FCE_KeyDown(object sender, KeyEventArgs e)
		{
			if (!e.Control && !e.Shift && !e.Alt)
			{
				// F12 and F11 act only without modifiers. They clear the key bits and return, so
				// no grid handling follows.
				switch (e.KeyCode)
				{
					case Keys.F12:
						Debugger.Break();
						_keyDown = new BitVector32(0);
						return;

					case Keys.F11:
						// Only one recorder window is created. Later F11 presses do nothing while
						// _frmRecorder is set.
						if (_frmRecorder == null)
						{
							_frmRecorder = new FrmRecorder();
							_frmRecorder.Setup(_host, this, _recorder);
							_frmRecorder.Show();
						}
						_keyDown = new BitVector32(0);
						return;
				}
			}

			// Only these key events should make it this far.
			_keyDown[_key.Alt] = e.Alt;
			_keyDown[_key.Control] = e.Control;
			_keyDown[_key.Shift] = e.Shift;
			_keyDown[_key.BackSpace] = e.KeyCode == Keys.Back;
			_keyDown[_key.Delete] = e.KeyCode == Keys.Delete;
			_keyDown[_key.DownArrow] = e.KeyCode == Keys.Down;
			_keyDown[_key.Escape] = e.KeyCode == Keys.Escape;
			_keyDown[_key.LeftArrow] = e.KeyCode == Keys.Left;
			_keyDown[_key.RightArrow] = e.KeyCode == Keys.Right;
			_keyDown[_key.UpArrow] = e.KeyCode == Keys.Up;
			_keyDown[_key.Home] = e.KeyCode == Keys.Home;
			_keyDown[_key.End] = e.KeyCode == Keys.End;
			_keyDown[_key.PageDown] = e.KeyCode == Keys.Prior;
			_keyDown[_key.PageUp] = e.KeyCode == Keys.Next;

			_host.CapsLock = Control.IsKeyLocked(Keys.Capital);
			_host.NumLock = Control.IsKeyLocked(Keys.NumLock);

			// Zoom In
			if (_mouse.DragMode == ObjectDragModes.None)
			{
				// Index changes stop at the first and last entries, so SelectedIndex stays in
				// range. Zooming is skipped while a drag is in progress.
				if (e.KeyCode == Keys.OemMinus && _host.tscboZoom.SelectedIndex != _host.tscboZoom.Items.Count - 1)
				{
					_host.tscboZoom.SelectedIndex++;
				}
				// Zoom Out
				else if (e.KeyCode == Keys.Oemplus && _host.tscboZoom.SelectedIndex != 0)
				{
					_host.tscboZoom.SelectedIndex--;
				}
			}


			switch (_gridMode)
			{
				case GridModes.Drawing:
					// Scroll Keys
					if (!_keyDown[_key.Control] && _inProcessSegmentStart.Anchor == LANTALOR.Net.Utilities.Anchor.None)
					{
						switch (e.KeyCode)
						{
							case Keys.Home:
								FlowChartContainer.ScrollToTop();
								break;
							case Keys.End:
								FlowChartContainer.SetBottomRow(ChartExtent.Row + 1);
								break;
							case Keys.Prior:
								FlowChartContainer.ScrollUpOnePage();
								break;
							case Keys.Next:
								FlowChartContainer.ScrollDownOnePage();
								break;
							case Keys.Down:
								FlowChartContainer.ScrollDownOneRow();
								break;
							case Keys.Up:
								FlowChartContainer.ScrollUpOneRow();
								break;
							case Keys.Left:
								FlowChartContainer.ScrollLeftOneCol();
								break;
							case Keys.Right:
								FlowChartContainer.ScrollRightOneCol();
								break;
						}
					}

					// Select All (Control + A)
					if (_keyDown[_key.Control] && e.KeyCode == Keys.A)
					{
						Selection_Clear();
						// Same range as used by _cells.AnythingInRow
						for (int row = 0; row < FlowChartContainer.NumberOfRows; row++)
						{
							for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
							{
								if (_cells.ContainsBlock(row, col) || _cells.ContainsSegments(row, col) || _cells.ContainsNote(row, col))
								{
									Selection_AddCell(new BlockAddress(row, col), false);
								}
							}
						}
						Invalidate(RedrawModes.ViewPort);
					}

					// Delete block/line/connector
					if (_keyDown[_key.Delete])
					{
						if (_inProcessSegmentStart.Anchor == LANTALOR.Net.Utilities.Anchor.None)
						{
							// Only a single selected row at or above the last populated visible
							// row is deleted as a row. MaxPopulatedRowNum is -1 when nothing
							// visible is populated, so no row qualifies then.
							if (_selection.IsSingleRowSelected(_flowchart) && _selection.Rows[0] <= MaxPopulatedRowNum)
							{
								int row = _selection.Rows[0];
								RowDelete(row);
								// The same row number is selected again after the delete, and the
								// selection is kept only if that row is now empty.
								Selection_AddRow(row);
								if (!_selection.IsEmpty(_cells))
								{
									Selection_Clear();
								}
								RedrawViewport();
							}
							else if (Selection_ItemsSelected)
							{
								// With several items selected, a single selected row is still
								// deleted as a row. Anything else deletes only the selected items.
								if (_selection.Rows.Count == 1)
									RowDelete(_selection.Rows[0]);
								else
									Selection_Delete(EditOpTypes.Delete, true, true);
							}

							_mouse.Segment = MouseSegments.None;
						}
						else
						{
							IPL_Reset();
						}
					}

					// Cancel/reset
					if (_keyDown[_key.Escape])
					{
						if (_inProcessEditConnector != null)
						{
							ConnectorEdit_Reset();
						}
						if (_inProcessSegmentStart.Anchor != LANTALOR.Net.Utilities.Anchor.None)
						{
							IPL_Reset();
						}
						// Reset dragging of a Note or a selection
						switch (_mouse.DragMode)
						{
							case ObjectDragModes.NoteResize:
								// A reversible frame drawn a second time over the same rectangle
								// erases the resize outline drawn earlier.
								ControlPaint.DrawReversibleFrame(_resizeNoteRect,
										_drawingCache.DesignerBrush.Color, FrameStyle.Thick);
								_resizeNoteRect = Rectangle.Empty;
								break;
							case ObjectDragModes.SelectionMove:
								Drag_DragOutLine();
								_drag.Clear();
								break;
						}
						Selection_Clear();
						if (_anchorsVisible)
						{
							Invalidate(RedrawModes.ViewPort);
						}
					}

					// 
					// Segment drawing section
					// 
					if (_inProcessSegmentStart.Anchor != LANTALOR.Net.Utilities.Anchor.None)
					{
						// Remove one IPL segment
						if (_keyDown[_key.BackSpace])
						{
							IPL_ResetSegment(true);
						}

						// Direction keys control direction of segment drawing
						else if (_keyDown[_key.UpArrow] || _keyDown[_key.DownArrow] || _keyDown[_key.LeftArrow] || _keyDown[_key.RightArrow])
						{
							if (_keyDown[_key.UpArrow])
								_direction = Directions.Up;
							else if (_keyDown[_key.DownArrow])
								_direction = Directions.Down;
							else if (_keyDown[_key.LeftArrow])
								_direction = Directions.Left;
							else if (_keyDown[_key.RightArrow])
								_direction = Directions.Right;

							// Any mouse-drawn preview line is dropped once keyboard steering
							// starts, so the two never combine.
							if (_inProcessMouseLine.Count > 0)
							{
								_inProcessMouseLine = new List<Segment>();
								Invalidate(RedrawModes.ViewPort);
							}

							// Pressing the direction opposite to the last segment removes that
							// segment instead of extending the line.
							if (_inProcessLine.Count > 0 && FCEUtil.ReverseDirection(_direction) == _inProcessLine[_inProcessLine.Count - 1].Direction)
							{
								IPL_ResetSegment(true);
							}
							else
							{
								if (_inProcessLine.Count == 0)
								{
									if (_inProcessSegmentStart.Anchor == LANTALOR.Net.Utilities.Anchor.MidRight && _direction == Directions.Left)
									{
										// Implies a wrap from one line to another.
										IPL_Reset();
									}
									else if (_inProcessSegmentStart.Anchor == LANTALOR.Net.Utilities.Anchor.BottomCenter && _direction == Directions.Up)
									{
										IPL_Reset();
									}
									else
									{
										IPL_ExtendByOne(true, true, true, false, true);
									}
								}
								else
								{
									IPL_ExtendByOne(true, true, true, false, true);
								}
							}
						}
					}

					// Undo a connector on a block
					if (_keyDown[_key.BackSpace] && _selection.BlockAddresses.Count == 0 && _selection.ConnectorIDs.Count == 1 && _selection.NoteIDs.Count == 0)
					{
						ConnectorEdit();
					}

					if (e.KeyCode == Keys.Insert)
					{
						// Rows can be inserted only offline and only when one whole row is
						// selected, with no columns.
						if (!App.OnLine && _selection.Rows.Count == 1 && _selection.Columns.Count == 0)
						{
							int row = _selection.Rows[0];
							RowInsertAt(row);
							Selection_AddRow(row);
							RedrawViewport();
						}
					}
					break;

				case GridModes.BlockDrop:
				case GridModes.BlockDrag:
					if (_keyDown[_key.Escape])
					{
						_gridMode = GridModes.Drawing;
						_cursorType = CursorTypes.Default;
						Cursor = Cursors.Default;
						_host.Status = FlowChart_Resources.Status_Ready;
					}
					break;

				case GridModes.Paste:
					if (_keyDown[_key.Escape])
					{
						_gridMode = GridModes.Drawing;
						_cursorType = CursorTypes.Default;
						Cursor = Cursors.Default;
						_host.Status = FlowChart_Resources.Status_Ready;
					}
					break;

				// In debug mode the arrow keys move the cell focus instead of scrolling.
				case GridModes.Debug:
					MoveDebugCellFocus();
					break;
			}
		}


		private int MaxPopulatedRowNum
		{
			get
			{
				// Only the visible columns are scanned, from TopRow to just past BottomRow. The
				// result is the highest row with a non-empty cell, or -1 when none is found.
				int result = -1;
				int bottomRow = FlowChartContainer.BottomRow;
				// The scan may reach up to two rows below BottomRow, but each step happens only
				// while the cell array still has that row. With BottomRow 30 and 100 rows, rows up
				// to 31 are read. With only 31 rows, it stops at row 30.
				if ((_cells._cells.GetUpperBound(0) + 1) > bottomRow) bottomRow++;
				if ((_cells._cells.GetUpperBound(0) + 1) > bottomRow) bottomRow++;
				int rightCol = FlowChartContainer.RightCol + 1;
				for (int row = FlowChartContainer.TopRow; row < bottomRow; row++)
				{
					for (int col = rightCol - 1; col >= FlowChartContainer.LeftCol; col--)
					{
						if (Cells[row, col] != null && !_cells[row, col].IsEmpty())
						{
							result = row;
						}
					}
				}


				return result;
			}
		}


		private void MoveDebugCellFocus()
		{
			// This works on a copy, so the focus field changes only when the address really
			// differs.
			BlockAddress startAddress = new BlockAddress(_debugCellFocusAddress);
			// Without a focus address, arrow keys do nothing in debug mode.
			if (startAddress == BlockAddress.None)
			{
				return;
			}
			// Only one arrow is honoured, in the order Up, Down, Left, Right. At a grid edge
			// nothing moves and the method returns.
			if (_keyDown[_key.UpArrow] && startAddress.Row > 0)
			{
				startAddress.Row--;
			}
			else if (_keyDown[_key.DownArrow] && startAddress.Row < FlowChartContainer.NumberOfRows - 1)
			{
				startAddress.Row++;
				if (_cells[startAddress] != null && _cells[startAddress].RootCell != null)
				{
					// Moving down steps past the rest of a tall block. From row 4 onto a block
					// rooted at row 5 with height 3, row 5 becomes 7, which is the block's last
					// row. The snap below then returns it to row 5.
					startAddress.Row += _cells[startAddress].RootCell.Block.Height - 1;
				}
			}
			else if (_keyDown[_key.LeftArrow] && startAddress.Col > 0)
			{
				startAddress.Col--;
			}
			else if (_keyDown[_key.RightArrow] && startAddress.Col < FlowChartContainer.NumberOfCols - 1)
			{
				startAddress.Col++;
			}
			else
			{
				return;
			}
			// The focus always rests on the top row of a multi-row block, whichever direction it
			// came from.
			if (_cells[startAddress] != null && _cells[startAddress].RootCell != null)
			{
				startAddress.Row = _cells[startAddress].RootCell.Address.Row;
			}
			if (_debugCellFocusAddress != startAddress)
			{
				// The existing focus object is updated in place and that same instance goes into
				// the selection, while _editBlockAddress gets its own copy.
				_debugCellFocusAddress.Row = startAddress.Row;
				_debugCellFocusAddress.Col = startAddress.Col;
				Selection_Clear();
				_selection.BlockAddresses.Add(_debugCellFocusAddress);
				_selection.AffectedCells.Add(_debugCellFocusAddress);
				_editBlockAddress = new BlockAddress(_debugCellFocusAddress);

				if (_keyDown[_key.UpArrow] || _keyDown[_key.DownArrow])
				{
					FlowChartContainer.ScrollVertical(true, _debugCellFocusAddress);
				}
				else if (_keyDown[_key.LeftArrow] || _keyDown[_key.RightArrow])
				{
					FlowChartContainer.ScrollHorizontal(true, _debugCellFocusAddress);
				}
				Invalidate(RedrawModes.All);
			}
		}


		private void FCE_KeyUp(object sender, KeyEventArgs e)
		{
			// Every key bit is cleared on release or focus loss, so a key let go in another window
			// does not stay down here.
			_keyDown = new BitVector32(0);
		}


		private void FCE_LostFocus(object sender, EventArgs e)
		{
			_keyDown = new BitVector32(0);
		}


		private void FCE_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Skip clean-up when closed by ending OS or Task manager,
			// or when exiting by unhandled exception handler
			if (e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.WindowsShutDown || App.UnhandledExceptionExit)
			{
				return;
			}

			_frmRecorder?.Close();

			// Set up Monitor mode state flag
			bool inMonitorMode = false;

			// If we're in monitor mode, turn it off
			if (App.MonitorMode)
			{
				// Monitor tracing stops before the save prompt. Monitor mode is restarted when the
				// close is cancelled, or at the end of a close that goes through.
				inMonitorMode = true;

				// Disable monitor-related items before we get rid of the at-tag
				_noPaint = true;
				EasyTracStop();

				// Now signal the host to end monitor mode
				_host.EzTrac_EndMonitorMode();
			}
			
			// Status for "unload cancel"
			e.Cancel = false;

			// Check if there are changes to be saved
			if (_flowchart.ChangesMade && !_forceClose)
			{
				// Chart repaints are deferred while the modal prompt is open.
				DeferFlowChartRepaint= true;
				string message = FlowChart_Resources.MsgBox_ChangesMade + " (" + Text + ")";
				DialogResult result = MessageBox.Show(FlowChart_Resources.ChangesMade, message, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				DeferFlowChartRepaint = false;
				switch (result)
				{
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
					case DialogResult.Yes:
						// The save handler is called with null EventArgs, so it must not read its
						// event argument.
						mnuFileSave_Click(this, null);
						break;
					case DialogResult.No:
						// Declining to save a chart that was never saved removes it from the
						// project.
						if (_mode == Modes.New)
						{
							_project.RemoveFlowChart(_flowchart);
						}
						break;
				}
			}

			// Continue to close them.
			if (e.Cancel)
			{
				if (inMonitorMode)
				{
					_noPaint = false;
					_host.EzTrac_BeginMonitorMode();
				}
				return;
			}

			// Very important clean-up step:
			// Need to clean up the RtfEditor Form that lives behind the document UI
			_flowchart.Unload();

			// The RTE monitor is paused while the host is told of the close. Afterwards its
			// earlier pause state is restored rather than set to false.
			bool pauseRTE_isPaused = _host.PauseRTEMonitor;
			_host.PauseRTEMonitor= true;
			_host.LogicEditorClosed(this);


			// Nothing is painted from here on because the drawing cache the paint handlers use
			// is disposed next; the editor may still be shown while FlowView closes the others.
			_noPaint = true;
			DeferFlowChartRepaint = true;
			((IDisposable)_drawingCache).Dispose();

			_rowSelectorPopUpMenu?.Dispose();
			_blockPopUpMenu?.Dispose();

			// Cursors
			_blockCursor?.Dispose();
			_diamondCursor?.Dispose();
			_connectCursor?.Dispose();
			_pasteCursor?.Dispose();
			_moveCursor?.Dispose();

			// Wrap up
			_host.PauseRTEMonitor= pauseRTE_isPaused;
			if (inMonitorMode)
			{
				_host.EzTrac_BeginMonitorMode();
			}
		}


		/// <summary>
		/// Repaints the Flow Chart Editor after resizing.
		/// </summary>
		/// <remarks>
		/// After a resize, the control's width and height members
		/// must be recalculated and the control must be redrawn.
		/// </remarks>
		private void FCE_ResizeEnd(object sender, EventArgs e)
		{
			Repaint();
		}


		private void FCE_ClientSizeChanged(object sender, EventArgs e)
		{
			Repaint();
		}

		#endregion

	}

}
