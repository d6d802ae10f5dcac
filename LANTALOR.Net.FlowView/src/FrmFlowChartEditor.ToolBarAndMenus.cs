/*
 * Routes toolbar and menu commands from the host window into the flowchart editor form. Block
 * toolbar clicks and drags switch the grid into a drop or drag mode and set the cursor and status
 * text. Cut, copy, paste, undo and redo from the toolbar or shortcut keys go through the same menu
 * handlers, which return early while the application is online. Zoom is driven by the host's zoom
 * combo box: the View menu items only set its index, and ToolBar_Zoom applies the matching factor.
 * The last methods resolve the block being edited, move the selection to a block or cell, and skip
 * repaints while the form is starting, shutting down, disposing or minimized.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Project;
using LANTALOR.Net.FlowWorks;


namespace LANTALOR.Net.FlowView
{
	#region FlowChart Editor Form
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
	{
		#region FLOWVIEW <-> PARENT INTERFACE ROUTINES
		#region ToolBar Interface

		/// <summary>
		/// Puts the grid into block-drop mode for the chosen block type and shows the matching
		/// status prompt. Block types with no case below leave the status text as it was.
		/// </summary>
		public void BlockToolBar_Click(BlockType blockType)
		{
			_blockDrawingMode = blockType;
			// The previous mode is cached only when not already in BlockDrop, so picking several
			// block types in a row keeps the mode from before the first pick. Example: Select,
			// then Calc, then Wait leaves _cachedMode as Select, not BlockDrop.
			if (_gridMode != GridModes.BlockDrop) _cachedMode = _gridMode;
			_gridMode = GridModes.BlockDrop;
			// Clearing the selection and resetting the draw mode first stops an earlier selection
			// or partial drawing from mixing with the drop.
			Selection_Clear();
			ResetDrawMode();
			switch (blockType)
			{
				case BlockType.Calc: _host.Status = FlowChart_Resources.Status_CalculateBlockDrop; break;
				case BlockType.Call: _host.Status = FlowChart_Resources.Status_CallBlockDrop; break;
				case BlockType.Compare: _host.Status = FlowChart_Resources.Status_CompareBlockDrop; break;
				case BlockType.Control: _host.Status = FlowChart_Resources.Status_ControlBlockDrop; break;
				case BlockType.COM:
				{
					_host.Status = FlowChart_Resources.Status_CommBlockDrop;
				}
				break;
				case BlockType.Decision: _host.Status = FlowChart_Resources.Status_DecisionBlockDrop; break;
				case BlockType.DoLoop: _host.Status = FlowChart_Resources.Status_DoLoopBlockDrop; break;
				case BlockType.Message: _host.Status = FlowChart_Resources.Status_MessageBlockDrop; break;
				case BlockType.Move: _host.Status = FlowChart_Resources.Status_MoveBlockDrop; break;
				case BlockType.Motion: _host.Status = FlowChart_Resources.Status_MotionBlockDrop; break;
				case BlockType.PID: _host.Status = FlowChart_Resources.Status_PIDBlockDrop; break;
				case BlockType.RunPgm: _host.Status = FlowChart_Resources.Status_RunPgmBlockDrop; break;
				case BlockType.SQL: _host.Status = FlowChart_Resources.Status_SQLBlockDrop; break;
				case BlockType.Wait: _host.Status = FlowChart_Resources.Status_WaitBlockDrop; break;
				case BlockType.Note: _host.Status = FlowChart_Resources.Status_NoteBlockDrop; break;
			}
		}

		/// <summary>
		/// Same as BlockToolBar_Click, but for dragging from the toolbar: it uses the BlockDrag
		/// mode and also sets the drag cursor. Unlike the click path it does not call
		/// ResetDrawMode.
		/// </summary>
		public void BlockToolBar_Drag(BlockType blockType)
		{
			_blockDrawingMode = blockType;
			if (_gridMode != GridModes.BlockDrag) _cachedMode = _gridMode;
			_gridMode = GridModes.BlockDrag;
			Selection_Clear();
			// Compare and Decision get the diamond cursor and every other listed type gets the
			// block cursor. _cursorType is kept in step with Cursor so other code can tell which
			// shape is showing.
			switch (_blockDrawingMode)
			{
				case BlockType.Calc:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Call:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.COM:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Compare:
				{
					Cursor = _diamondCursor;
					_cursorType = CursorTypes.Diamond;
				}
				break;
				case BlockType.Control:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Decision:
				{
					Cursor = _diamondCursor;
					_cursorType = CursorTypes.Diamond;
				}
				break;
				case BlockType.DoLoop:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Message:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Move:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Motion:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.PID:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.RunPgm:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.SQL:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Wait:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
				case BlockType.Note:
				{
					Cursor = _blockCursor;
					_cursorType = CursorTypes.Block;
				}
				break;
			}
			// The status prompts are the same drop prompts that the click path uses.
			switch (blockType)
			{
				case BlockType.Calc:
				{
					_host.Status = FlowChart_Resources.Status_CalculateBlockDrop;
				}
				break;
				case BlockType.Call:
				{
					_host.Status = FlowChart_Resources.Status_CallBlockDrop;
				}
				break;
				case BlockType.Control:
				{
					_host.Status = FlowChart_Resources.Status_ControlBlockDrop;
				}
				break;
				case BlockType.COM:
				{
					_host.Status = FlowChart_Resources.Status_CommBlockDrop;
				}
				break;
				case BlockType.Compare:
				{
					_host.Status = FlowChart_Resources.Status_CompareBlockDrop;
				}
				break;
				case BlockType.Decision:
				{
					_host.Status = FlowChart_Resources.Status_DecisionBlockDrop;
				}
				break;
				case BlockType.DoLoop:
				{
					_host.Status = FlowChart_Resources.Status_DoLoopBlockDrop;
				}
				break;
				case BlockType.Message:
				{
					_host.Status = FlowChart_Resources.Status_MessageBlockDrop;
				}
				break;
				case BlockType.Move:
				{
					_host.Status = FlowChart_Resources.Status_MoveBlockDrop;
				}
				break;
				case BlockType.Motion:
				{
					_host.Status = FlowChart_Resources.Status_MotionBlockDrop;
				}
				break;
				case BlockType.PID:
				{
					_host.Status = FlowChart_Resources.Status_PIDBlockDrop;
				}
				break;
				case BlockType.RunPgm:
				{
					_host.Status = FlowChart_Resources.Status_RunPgmBlockDrop;
				}
				break;
				case BlockType.SQL:
				{
					_host.Status = FlowChart_Resources.Status_SQLBlockDrop;
				}
				break;
				case BlockType.Wait:
				{
					_host.Status = FlowChart_Resources.Status_WaitBlockDrop;
				}
				break;
				case BlockType.Note:
				{
					_host.Status = FlowChart_Resources.Status_NoteBlockDrop;
				}
				break;
			}
		}

		#region Cut, Copy and Paste

		/// <summary>
		/// The toolbar entry points pass null sender and args. The menu handlers they call never
		/// read those arguments, so they accept them.
		/// </summary>
		public override void ToolBar_Cut() { mnuEditCut_Click(null, null);}
		public override void ToolBar_Copy() { mnuEditCopy_Click(null, null); }
		public override void ToolBar_Paste() { mnuEditPaste_Click(null, null); }

		#endregion

		#region UnDo and Redo

		public override void ToolBar_UnDo() { mnuEditUnDo_Click(null, null); }

		public override void ToolBar_ReDo() { mnuEditReDo_Click(null, null); }

		#endregion

		#region Zoom

		/// <summary>
		/// Lower indexes are the larger zoom levels (ResetZoomMenu ties index 0 to mnuViewZoom200),
		/// so zooming in moves toward index 0 and stops there. The change in index is what triggers
		/// ToolBar_Zoom.
		/// </summary>
		public override void ToolBar_ZoomIn()
		{
			if (_host.tscboZoom.SelectedIndex == 0) return;
			_host.tscboZoom.SelectedIndex--;
		}

		/// <summary>
		/// Moves toward the last combo entry and stops at Items.Count - 1, so the index never goes
		/// past the end.
		/// </summary>
		public override void ToolBar_ZoomOut()
		{
			if (_host.tscboZoom.SelectedIndex == _host.tscboZoom.Items.Count - 1) return;
			_host.tscboZoom.SelectedIndex++;
		}

		/// <summary>
		/// Applies the zoom that is selected in the host combo box. It looks up the combo text in
		/// _zoomFactors, which is built on first use, and sets the same factor on both axes so the
		/// scale stays uniform.
		/// </summary>
		public override void ToolBar_Zoom()
		{
			if (_zoomFactors == null) CalculateZoomFactors();
			String newZoom = (String)_host.tscboZoom.SelectedItem;
			float NEWZOOMFACTOR = _zoomFactors[newZoom].ZoomFactor;
			// When the factor already matches, it returns here and skips the full redraw and the
			// trace.
			if (FlowChartContainer.Zoom.sx == NEWZOOMFACTOR) return;
			// The zoom text is stored on the flowchart so SetLogicEditorState can select the same
			// combo entry later.
			_flowchart.Zoom = newZoom;
			FlowChartContainer.Zoom.sx = NEWZOOMFACTOR;
			FlowChartContainer.Zoom.sy = NEWZOOMFACTOR;
			App.FV_PaintTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 10, string.Format("New Zoom Factor: ({0},{1})",FlowChartContainer.Zoom.sx,FlowChartContainer.Zoom.sy));	
			Invalidate(RedrawModes.All);
			// Focus goes back to the chart container, so keyboard input goes to the chart and not
			// to the combo box.
			FlowChartContainer.Focus();
		}

		#endregion
#endregion
#region File Menu Events

		/// <summary>
		/// A chart in New mode is first offered a rename dialog before Save runs, and after that
		/// the form title and mode follow the chart.
		/// </summary>
		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			if (_mode == Modes.New)
			{
				ResetDrawMode();
				// Ask for a name before saving...
				using (DlgRenameChart Rename = new DlgRenameChart())
				{
					Rename.Setup(DlgRenameChart.Mode.NewName, _host, _flowchart.Name);
					Rename.StartPosition = FormStartPosition.CenterParent;
					// FocusDialog points at the open dialog only while it is shown and is cleared
					// right after it closes.
					_host.FocusDialog = Rename;
					Rename.ShowDialog();
					_host.FocusDialog = null;
					// The chart is renamed only when the dialog returns OK. On cancel, Save runs
					// with the current name.
					if (Rename.DialogResult == DialogResult.OK) _flowchart.Rename(Rename.NewName, out string renameError);
				}
			}
			try
			{
				Save();
			}
			catch (Exception Ex)
			{
				// A save exception is caught here: its type goes to debug output and the user sees
				// a generic message. It does not propagate out of the handler.
				System.Diagnostics.Debug.WriteLine(Ex.GetType().ToString());
				MessageBox.Show("An error occurred while attempting to save the chart.");
			}
			// Call Save instead of SaveAs so don't have to display dialog.
			this.Text = _flowchart.Name;
			// The title and the move to Edit mode happen after the try block, so they run whether
			// Save succeeded or not.
			_mode = Modes.Edit;
		}

		private void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			// A chart still in New mode has no name yet, so Save As goes through Save, which
			// prompts for one.
			if (_mode == Modes.New)
			{
				mnuFileSave_Click(sender, e);
			}
			else
			{
				FlowchartSaveAs();
			}
		}

		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mnuFilePrint_Click(object sender, EventArgs e)
		{
			FilePrint(sender, e);
		}

		private void mnuFilePrintPreview_Click(object sender, EventArgs e)
		{
			FilePrintPreview(sender, e);
		}

		#endregion
#region Edit Menu Events

		/// <summary>
		/// Refreshes the Edit menu each time it opens. When online, every item is disabled and
		/// nothing else is checked.
		/// </summary>
		internal override void EditDropDownOpening()
		{
			if (App.OnLine)
			{
				EditMenuItemEnable(false, EditMenuItems.All);
				return;
			}
			// Delete needs a selection, and a selection that is just one row is excluded from this
			// check.
			mnuEditDelete.Enabled = !_selection.IsEmpty(_cells) && !_selection.IsSingleRowSelected(_flowchart);
			mnuEditOffsetDataItems.Enabled = _selection.HasAnyBlocks(_cells);
			// Undo and redo are also blocked while a connection is being drawn
			// (ConnectModes.InProcess). Otherwise the menu text names the top action, read with
			// Peek so the stack is left as it is.
			if (_recorder.UnDoStack.Count == 0 || _connectMode == ConnectModes.InProcess)
			{
				mnuEditUnDo.Text = FlowChart_Resources.UnDo_Menu_NothingToUndo;
				EditMenuItemEnable(false, EditMenuItems.UnDo);
			}
			else
			{
				mnuEditUnDo.Text = String.Format(FlowChart_Resources.UnDo_Menu, _recorder.UnDoStack.Peek().Description);
				EditMenuItemEnable(true, EditMenuItems.UnDo);
			}
			if (_recorder.ReDoStack.Count == 0 || _connectMode == ConnectModes.InProcess)
			{
				mnuEditReDo.Text = FlowChart_Resources.ReDo_Menu_NothingToRedo;
				EditMenuItemEnable(false, EditMenuItems.ReDo);
			}
			else
			{
				mnuEditReDo.Text = String.Format(FlowChart_Resources.ReDo_Menu, _recorder.ReDoStack.Peek().Description);
				EditMenuItemEnable(true, EditMenuItems.ReDo);
			}
			// Paste and Paste Offset are enabled together, only when the project paste buffer has
			// content.
			if (_project.PasteBuffer.Count > 0)	EditMenuItemEnable(true, EditMenuItems.Paste | EditMenuItems.PasteOffset);
			else EditMenuItemEnable(false, EditMenuItems.Paste | EditMenuItems.PasteOffset);
		}

		/// <summary>
		/// Sets the enabled state of each Edit item whose flag is in items, so one call can change
		/// several items. Items whose flags are not in the mask keep their current state.
		/// </summary>
		internal override void EditMenuItemEnable(bool enableState, EditMenuItems items)
		{
			if ((items & EditMenuItems.Cut) == EditMenuItems.Cut) mnuEditCut.Enabled = enableState;
			if ((items & EditMenuItems.Copy) == EditMenuItems.Copy) mnuEditCopy.Enabled = enableState;
			if ((items & EditMenuItems.Paste) == EditMenuItems.Paste) mnuEditPaste.Enabled = enableState;
			if ((items & EditMenuItems.PasteOffset) == EditMenuItems.PasteOffset) mnuEditPasteOffset.Enabled = enableState;
			if ((items & EditMenuItems.UnDo) == EditMenuItems.UnDo) mnuEditUnDo.Enabled = enableState;
			if ((items & EditMenuItems.ReDo) == EditMenuItems.ReDo) mnuEditReDo.Enabled = enableState;
		}

		private void mnuEditCut_Click(object sender, EventArgs e)
		{
			if (App.OnLine) return;
			_popUpMenu = false;
			CCP_Cut();
			// After cutting, the paste items follow whether the buffer now holds anything.
			EditMenuItemEnable(_project.PasteBuffer.Count > 0, EditMenuItems.Paste | EditMenuItems.PasteOffset);
		}

		private void mnuEditCopy_Click(object sender, EventArgs e)
		{
			if (App.OnLine) return;	// These are disabled when online but these can still get called.
			_popUpMenu = false;
			CCP_Copy();
			EditMenuItemEnable(_project.PasteBuffer.Count > 0, EditMenuItems.Paste | EditMenuItems.PasteOffset);
		}

		/// <summary>
		/// Does not paste at once. It switches the grid to Paste mode and simulates a mouse enter
		/// so the paste can start from the pointer, and disables Cut and Copy meanwhile. An empty
		/// buffer does nothing.
		/// </summary>
		private void mnuEditPaste_Click(object sender, EventArgs e)
		{
			if (App.OnLine) return;
			_popUpMenu = false;
			if (_project.PasteBuffer.Count > 0)
			{
				EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);
				_gridMode = GridModes.Paste;
				Mouse_Enter(this, new EventArgs());
			}
		}

		private void mnuEditPasteOffset_Click(object sender, EventArgs e)
		{
			// The offset flag is set before the shared paste path runs. It is not cleared in this
			// method.
			_pastingWithOffset = true;
			mnuEditPaste_Click(this, EventArgs.Empty);
		}

		private void mnuEditDelete_Click(object sender, EventArgs e)
		{
			if (App.OnLine) return;	// These are disabled when online but these can still get called.
			// When rows are selected, only the first row in the selection is deleted. Otherwise
			// the selected cells are deleted, and Cut and Copy are disabled because nothing is
			// left selected.
			if (_selection.Rows.Count > 0)
			{
				RowDelete(_selection.Rows[0]);
			}
			else
			{
				Selection_Delete(EditOpTypes.Delete, true, true);
				EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);
				// Paste stays enabled when the buffer still has content, since deleting does not
				// empty it.
				if (_project.PasteBuffer.Count == 0) EditMenuItemEnable(false, EditMenuItems.Paste | EditMenuItems.PasteOffset);
			}
		}

		private void mnuEditFindDataItem_Click(object sender, EventArgs e)
		{
			_host.FindDataItem();
		}

		private void mnuEditOffsetDataItems_Click(object sender, EventArgs e)
		{
			if (App.OnLine) return;	// These are disabled when online but these can still get called.
			if (App.OnLine) return;
			_host.EditDataOffsetItems();
		}

		/// <summary>
		/// Opens the Goto dialog, which returns either a block number or a cell. A GoToBlock of -1
		/// means the user picked a cell.
		/// </summary>
		private void mnuEditGoto_Click(object sender, EventArgs e)
		{
			ResetDrawMode();
			using (FrmGotoCell dlg = new FrmGotoCell())
			{
				dlg.Setup(this, _flowchart, FlowChartContainer.NumberOfRows, FlowChartContainer.NumberOfCols);
				_host.FocusDialog = dlg;
				dlg.ShowDialog();
				_host.FocusDialog = null;
				if (dlg.Result != DialogResult.OK) return;
				if (dlg.GoToBlock != -1)
				{
					CBlockBase goBlock = _flowchart.BlockReferenceForNumber(dlg.GoToBlock);
					// An unknown block number returns here without moving the view or changing the
					// selection.
					if (goBlock == null) { return; }
					GotoBlock(goBlock.Address);
				}
				else
				{
					// A cell that holds a block goes to that block's address. An empty cell is
					// scrolled to the top, and the window is restored first if it is minimized.
					if (_cells[dlg.GoToCell] != null && _cells[dlg.GoToCell].Block != null)
					{
						GotoBlock(_cells[dlg.GoToCell].Block.Address);
					}
					else
					{
						if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
						FlowChartContainer.SetTopCell(dlg.GoToCell);
						Selection_Clear();
						Selection_AddCell(dlg.GoToCell, IsControlKeyDown);
						Invalidate(RedrawModes.All);
					}
				}
			}
		}
		/// <summary>
		/// Undoes the top recorded action, then updates the Undo and Redo items from the sizes of
		/// both stacks.
		/// </summary>
		private void mnuEditUnDo_Click(object Sender, EventArgs e)
		{
			// Can be called by normal menu handler or from the shortcut key CTRL + Z
			if (App.OnLine) return;	// These are disabled when online but these can still get called.
			if (_recorder.UnDoStack.Count == 0) return;
			// Send flowchart name cuz the event will post/send before fileworks changes the property
			App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose,EditEventID.UnDoEvent,String.Format("Undo of {0} in '{1}'!",_recorder.UnDoStack.Peek().Description,_flowchart.Name));
			App.IndentEditEventsTrace();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			_recorder.UnDo();
			EditMenuItemEnable(_recorder.UnDoStack.Count > 0, EditMenuItems.UnDo);
			EditMenuItemEnable(_recorder.ReDoStack.Count > 0, EditMenuItems.ReDo);
			// After the undo the chart is rebuilt in this order: corners and hop-overs are
			// recomputed, the editor state is checked against _errors, and then the viewport is
			// redrawn.
			ResetCornersAndHopOvers();
			ValidateFlowchartEditorState(_errors);
			App.UnIndentEditEventsTrace();
			Invalidate(RedrawModes.ViewPort);
			_host.Status = FlowChart_Resources.Status_Ready;
			// The wait cursor is cleared and _cursorType is reset to Default, so the next mouse
			// move reselects the cursor.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			_cursorType = CursorTypes.Default;
		}
		/// <summary>
		/// Mirrors the undo handler, working from the redo stack.
		/// </summary>
		private void mnuEditReDo_Click(object Sender, EventArgs e)
		{
			// Can be called by normal menu handler or from the shortcut key CTRL + Y
			if (App.OnLine) return;	// These are disabled when online but these can still get called.
			if (_recorder.ReDoStack.Count == 0) return;
			App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.ReDoEvent, String.Format("Redo of {0} in '{1}'!", _recorder.ReDoStack.Peek().Description, _flowchart.Name));
			App.IndentEditEventsTrace();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// The status names the pending action before ReDo runs. The top entry moves off the
			// redo stack during ReDo, so it cannot be read afterward.
			_host.Status = String.Format("Reversing {0}", _recorder.ReDoStack.Peek().Description);
			_recorder.ReDo();
			EditMenuItemEnable(_recorder.UnDoStack.Count > 0, EditMenuItems.UnDo);
			EditMenuItemEnable(_recorder.ReDoStack.Count > 0, EditMenuItems.ReDo);
			ResetCornersAndHopOvers();
			ValidateFlowchartEditorState(_errors);
			App.UnIndentEditEventsTrace();
			Invalidate(RedrawModes.ViewPort);
			_host.Status = FlowChart_Resources.Status_Ready;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			_cursorType = CursorTypes.Default;
		}
		/// <summary>
		/// These entry points run the same handlers, so the online and empty-stack checks apply to
		/// calls from the recorder as well.
		/// </summary>
		internal override void Recorder_EditUnDo() {mnuEditUnDo_Click(null, null);}
		internal override void Recorder_EditReDo() {mnuEditReDo_Click(null, null);}

		#endregion

		#region View Menu Events
		/// <summary>
		/// Each zoom menu item only sets the combo index. The zoom itself is applied when the combo
		/// selection changes, so the menu and the toolbar share one path.
		/// </summary>
		private void mnuViewZoom200_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 0;
		}

		private void mnuViewZoom190_Click(object sender, System.EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 1;
		}

		private void mnuViewZoom180_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 2;
		}

		private void mnuViewZoom175_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 3;
		}

		private void mnuViewZoom170_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 4;
		}

		private void mnuViewZoom160_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 5;
		}

		private void mnuViewZoom150_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 6;
		}

		private void mnuViewZoom140_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 7;
		}

		private void mnuViewZoom130_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 8;
		}

		private void mnuViewZoom125_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 9;
		}

		private void mnuViewZoom120_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 10;
		}

		private void mnuViewZoom110_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 11;
		}

		private void mnuViewZoom100_Click(object sender, System.EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 12;
		}

		private void mnuViewZoom75_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 13;
		}

		private void mnuViewZoom50_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 14;
		}

		private void mnuViewZoom25_Click(object sender, EventArgs e)
		{
			_host.tscboZoom.SelectedIndex = 15;
		}

		/// <summary>
		/// Checks only the menu item whose fixed position matches the combo index. When the index
		/// is -1, none is checked.
		/// </summary>
		protected override void ResetZoomMenu ()
		{
			mnuViewZoom200.Checked = _host.tscboZoom.SelectedIndex == 0;
			mnuViewZoom190.Checked = _host.tscboZoom.SelectedIndex == 1;
			mnuViewZoom180.Checked = _host.tscboZoom.SelectedIndex == 2;
			mnuViewZoom175.Checked = _host.tscboZoom.SelectedIndex == 3;
			mnuViewZoom170.Checked = _host.tscboZoom.SelectedIndex == 4;
			mnuViewZoom160.Checked = _host.tscboZoom.SelectedIndex == 5;
			mnuViewZoom150.Checked = _host.tscboZoom.SelectedIndex == 6;
			mnuViewZoom140.Checked = _host.tscboZoom.SelectedIndex == 7;
			mnuViewZoom130.Checked = _host.tscboZoom.SelectedIndex == 8;
			mnuViewZoom125.Checked = _host.tscboZoom.SelectedIndex == 9;
			mnuViewZoom120.Checked = _host.tscboZoom.SelectedIndex == 10;
			mnuViewZoom110.Checked = _host.tscboZoom.SelectedIndex == 11;
			mnuViewZoom100.Checked = _host.tscboZoom.SelectedIndex == 12;
			mnuViewZoom75.Checked = _host.tscboZoom.SelectedIndex == 13;
			mnuViewZoom50.Checked = _host.tscboZoom.SelectedIndex == 14;
			mnuViewZoom25.Checked = _host.tscboZoom.SelectedIndex == 15;
		}

		private void mnuViewZoom_DropDownOpened(object sender, EventArgs e)
		{
			ResetZoomMenu ();
		}

		/// <summary>
		/// Saves the comment-display choice as the project preference "TextMode" ("1" or "0") under
		/// this editor's prefix. It then reads the value back, so _descriptionMode matches what was
		/// saved before the text is laid out again.
		/// </summary>
		private void mnuViewComments_Click(object sender, EventArgs e)
		{
			_descriptionMode = mnuViewComments.Checked;
			App.Preferences[PrefType.Project].Prefix = _preferencesPrefix;
			App.Preferences[PrefType.Project].UpdateDataElement("TextMode", _descriptionMode ? "1" : "0");
			_descriptionMode = App.Preferences[PrefType.Project].Item("TextMode") == "1";
			Layout_AllText();
		}

		private void mnuViewNotes_Click(object sender, EventArgs e)
		{
			App.DebugAssert((mnuViewNotes.Checked == _host.ViewNotes), "", 1527, "mnuViewNotes_Click", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
			// ViewNotes belongs to the host, so the toggle affects it as a whole. The menu check
			// is copied from it afterward.
			_host.ViewNotes = !_host.ViewNotes;
			mnuViewNotes.Checked = _host.ViewNotes;
			// It redraws only when the chart has notes, since there is nothing to show or hide
			// otherwise.
			if (_flowchart.Notes.Count > 0)
			{
				Invalidate(RedrawModes.ViewPort);
			}
		}
		private void mnuViewBlockMagnifier_Click(object sender, EventArgs e)
		{
			// When the magnifier is turned off while it is enabled, its form is hidden first,
			// because turning off the flag alone does not hide an open form.
			if (_host.BlockMagnifierForm != null && _host.BlockMagnifierEnabled) _host.BlockMagnifierForm.Visible = false;
			_host.BlockMagnifierEnabled = !_host.BlockMagnifierEnabled;
			mnuViewBlockMagnifier.Checked = _host.BlockMagnifierEnabled;
		}

		/// <summary>
		/// Rebuilds the displayed text of any block that has a description or expression, then lays
		/// out all text again. Blocks with both empty keep their current text.
		/// </summary>
		private void mnuViewRefresh_Click(object sender, EventArgs e)
		{
			ResetDrawMode();
			foreach (CBlockBase BackBlock in Flowchart.BlockList)
			{
				if (BackBlock.Description != "" || BackBlock.ExpressionString != "")
				{
					BackBlock.UpdateBlockText();
				}
			}
			Layout_AllText();
		}
		#endregion
		#endregion

		#region Form Property Overrides

		internal override FCEConnectorList FCEConnectors{get => _fceConnectors;set => _fceConnectors = value;}

		#endregion

		#region PUBLIC ROUTINES

		/// <summary>
		/// Only sets the force-close flag. It does not close the form.
		/// </summary>
		public void ForceClose()
		{
			_forceClose = true;
		}

		/// <summary>
		/// Makes the host zoom combo and the View and Edit menus match this chart when it becomes
		/// the active editor.
		/// </summary>
		internal override void SetLogicEditorState()
		{
			App.DebugAssert((_flowchart != null), "", 1582, "SetLogicEditorState", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
			// A null flowchart is reported through the assert and then thrown, so nothing below
			// runs without a chart.
			if (_flowchart == null) throw new Exception("FCE w/null Flowchart??? (SCR 80: How does this ever happen?)");
			_host.tscboZoom.SelectedItem = _flowchart.Zoom;
			ResetZoomMenu();
			// After ResetZoomMenu, the chain checks the item whose invariant zoom text equals the
			// stored zoom string. A string matching none of them leaves only the index-based
			// check.
			if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_200) mnuViewZoom200.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_190) mnuViewZoom190.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_180) mnuViewZoom180.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_175) mnuViewZoom175.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_170) mnuViewZoom170.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_160) mnuViewZoom160.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_150) mnuViewZoom150.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_140) mnuViewZoom140.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_130) mnuViewZoom130.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_125) mnuViewZoom125.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_120) mnuViewZoom120.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_110) mnuViewZoom110.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_100) mnuViewZoom100.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_75) mnuViewZoom75.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_50) mnuViewZoom50.Checked = true;
			else if (_flowchart.Zoom == FlowChart_Resources_Invariant.Zoom_Percent_25) mnuViewZoom25.Checked = true;
			mnuViewBlockMagnifier.Checked = _host.BlockMagnifierEnabled;
			// In monitor mode the edit items and the Notes check are left as they are.
			if (!App.MonitorMode)
			{
				EditMenuItemEnable((_selection != null && Selection_ItemsSelected), EditMenuItems.Cut | EditMenuItems.Copy);
				EditMenuItemEnable(_project.PasteBuffer != null && _project.PasteBuffer.Count > 0, EditMenuItems.Paste | EditMenuItems.PasteOffset);
				mnuViewNotes.Checked = _host.ViewNotes;
			}
		}

		/// <summary>
		/// Returns the address of the block being edited, moved to its root cell. A cell that
		/// belongs to a block but is not its root gives the root's address instead.
		/// </summary>
		public BlockAddress EditRootBlockAddress ()
		{
			BlockAddress editRootAddress = BlockAddress.None;
			if (_editBlockAddress != null)
			{
				// Addresses outside the container's row and column counts return
				// BlockAddress.None. A null _editBlockAddress also returns None.
				if (_editBlockAddress.Col < 0 || _editBlockAddress.Col > FlowChartContainer.NumberOfCols || _editBlockAddress.Row < 0 || _editBlockAddress.Row > FlowChartContainer.NumberOfRows)
				{
					editRootAddress = BlockAddress.None;
				}
				else if (_cells[_editBlockAddress] != null && _cells[_editBlockAddress].IsRootCell == false && _cells[_editBlockAddress].RootCell != null)
				{
					editRootAddress = _cells[_editBlockAddress].RootCell.Address;
				}
				else editRootAddress = _editBlockAddress;
			}
			return editRootAddress;
		}

		/// <summary>
		/// Returns null when there is no edit address. Otherwise the block is looked up by its root
		/// address, so a click on any cell of a block finds the same block.
		/// </summary>
		public CBlockBase GetBlockForEdit()
		{
			BlockAddress editRootBlockAddress = EditRootBlockAddress();
			if (editRootBlockAddress != BlockAddress.None)
			{
				return Flowchart.BlockReferenceForAddress(editRootBlockAddress);
			}
			else return null;
		}
		/// <summary>
		/// Redraws only the cells the selection change touched, not the whole view.
		/// </summary>
		internal override void Select_Block(BlockAddress Address)
		{
			Selection_Clear();
			Selection_AddCell(Address, IsControlKeyDown);
			_selection.AffectedCells.Redraw();
		}
		/// <summary>
		/// Scrolls so the address is at the top and selects it. It keeps a separate copy of the
		/// address as the debug focus cell, then redraws everything.
		/// </summary>
		public void GotoBlock(BlockAddress address)
		{
			FlowChartContainer.SetTopCell(address);
			Selection_Clear();
			Selection_AddCell(address, IsControlKeyDown);
			_debugCellFocusAddress = new BlockAddress(address);
			Invalidate(RedrawModes.All);
		}
		/// <summary>
		/// Skips redrawing during spin-up, host shutdown, disposal or when minimized. With
		/// auto-zoom on, the zoom factors are recalculated first, so a resize is reflected before
		/// the redraw.
		/// </summary>
		internal override void Repaint()
		{
			if (!_spinningUp && !_host.ShuttingDown && !Disposing && WindowState != FormWindowState.Minimized)
			{
				if (_autoZoom) CalculateZoomFactors();
				Invalidate(RedrawModes.All);
			}
		}
		#endregion
	}
	#endregion FlowChart Editor Form
}
