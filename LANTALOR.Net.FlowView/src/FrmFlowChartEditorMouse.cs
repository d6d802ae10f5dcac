/*
 * Handles mouse input on the flow chart grid. MouseMove_GetMouseInfo turns a panel point into a
 * cell address and fills the shared _mouse state: the point inside the cell, the anchor, the
 * segment strip and the note under the point. The click, right-click and hot-zone methods then
 * read that state, so it must be filled before they run. Mouse_Up finishes whatever drag
 * _mouse.DragMode records: a rubber-band selection, a selection move or a note resize. With no
 * drag, it tries to select a connector instead. Mouse_Enter and Mouse_Leave set the cursor, the
 * focus, the magnifier and the hot spots.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor
    {
        #region Private Methods
        
        /// <summary>
        /// Ends the drag named by _mouse.DragMode. After the switch, DragMode and NoteResizeSide
        /// are reset to None whichever case ran, including the cases that break early.
        /// </summary>
        private void Mouse_Up(object sender, MouseEventArgs e)
        {
            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 40, $"Button Up: [{e.X},{e.Y}]");

            // One cell's size in screen pixels at the current zoom. SelectionMove needs a move of
            // more than a third of it before it acts. For example, a 60-unit cell at zoom 1.5 is
            // 90 pixels, so the threshold is 30.
            var offsetWidth = DrawingMetrics.CellSize.Width * this.FlowChartContainer.Zoom.sx;
            var offsetHeight = DrawingMetrics.CellSize.Height * this.FlowChartContainer.Zoom.sy;

            // Stops the scroll timer if it is running, so that it does not keep firing after the
            // button is released.
            if (_mouse.ScrollTimer.Enabled)
                _mouse.ScrollTimer.Stop();

            CNote resizeNote = null;
            RedrawCellList RCL = null;

            switch (_mouse.DragMode)
            {
                case ObjectDragModes.None:

                    // A release with no drag counts as a click. The right button passes false, so
                    // the current selection is never cleared by a right click.
                    MouseClick_TrySelectConnector(e.Button != MouseButtons.Right);
                    break;

                case ObjectDragModes.ConnectorEdit:

                    // We already moved the connector when the mouse was moving
                    break;

                case ObjectDragModes.Selection:
                    
                    // Without a defined rubber-band rectangle nothing is selected. The cursor is
                    // left as it was, and only the reset after the switch runs.
                    if (!_selection.SelRectP.Defined)
                    {
                        break;
                    }
                    // The rectangle is marked undefined before it is used, so a later release
                    // cannot act on it again.
                    _selection.SelRectP.Defined = false;
                    var SelRect = _selection.SelRectV.Selection;

                    // Holding Ctrl adds the rubber-band cells to the existing selection instead of
                    // replacing it.
                    if (!_keyDown[_key.Control])
                    {
                        // Give Selection a hard clear
                        Selection_Clear();
                    }

                    // Every cell of the grid is tested. Each cell rectangle is built in unzoomed
                    // units, counting from row 0, column 0. The selection rectangle is passed
                    // through Rectangle.Ceiling, which rounds each of its values up to an integer.
                    for (var r = 0; r < this.FlowChartContainer.NumberOfRows; r++)
                    {
                        for (var c = 0; c < this.FlowChartContainer.NumberOfCols; c++)
                        {
                            var cellRectangle = new RectangleF((float)c * DrawingMetrics.CellSize.Width, (float)r * DrawingMetrics.CellSize.Height, DrawingMetrics.CellSize.Width, DrawingMetrics.CellSize.Height);


                            if (cellRectangle.IntersectsWith(Rectangle.Ceiling(SelRect)))
                            {
                                // Empty cells touched by the rectangle are skipped. Only cells
                                // holding a block, connector segments or a note join the
                                // selection.
                                if (_cells.ContainsBlock(r, c) || _cells.ContainsSegments(r, c) || _cells.ContainsNote(r, c))
                                {
                                    Selection_AddCell(new BlockAddress(r, c), IsControlKeyDown);
                                }
                            }
                        }
                    }

                    this.Cursor = Cursors.Default;
                    _cursorType = CursorTypes.Default;
                    // Repaints the view port so that the new selection is shown.
                    this.Invalidate(RedrawModes.ViewPort);

                    break;

                case ObjectDragModes.SelectionMove:

                    // The release point is turned into screen coordinates before it is compared
                    // with _dragStart. Max minus min of the two absolute values is their distance.
                    // With a 30-pixel threshold, a move of 25 pixels across and 10 down does
                    // nothing. A move of 31 pixels in either direction moves the selection. An
                    // empty selection is never moved.
                    var p = this.PointToScreen(new Point(e.X, e.Y));
                    if ((!_selection.IsEmpty(_cells)) &&
                        ((Math.Max(Math.Abs(_dragStart.X), Math.Abs(p.X)) - Math.Min(Math.Abs(_dragStart.X), Math.Abs(p.X)) > (int)(offsetWidth / 3f)) ||
                        (Math.Max(Math.Abs(_dragStart.Y), Math.Abs(p.Y)) - Math.Min(Math.Abs(_dragStart.Y), Math.Abs(p.Y)) > (int)(offsetHeight / 3f))))
                    {
                        Drag_DragOutLine();
                        CCP_Move();
                    }

                    this.Cursor = Cursors.Default;
                    _cursorType = CursorTypes.Default;

                    break;

                case ObjectDragModes.NoteResize:

                    // An empty resize frame means there is nothing to apply, so the note keeps its
                    // size.
                    if (_resizeNoteRect == Rectangle.Empty)
                    {
                        break;
                    }
                    // The resized note is the first selected note. It is added to RCL now, at its
                    // old size, and again after the change, so both the old area and the new area
                    // are repainted.
                    resizeNote = _flowchart.FindNote(_selection.NoteIDs[0]);
                    RCL = new RedrawCellList(this);
                    RCL.Add(resizeNote);

                    // The undo step is recorded and closed before LayoutRect is changed.
                    _recorder.Start(RecorderOperationTypes.Resize, FlowChart_Resources.UnDo_Item_Note);
                    _recorder.RecordNoteStep(RecorderStepActions.Change, _selection.NoteIDs[0], resizeNote);
                    _recorder.Stop();

                    // Drawing the same reversible frame a second time restores the pixels under
                    // it. This removes any frame shown at _resizeNoteRect before the note is
                    // repainted.
                    ControlPaint.DrawReversibleFrame(_resizeNoteRect, _drawingCache.DesignerBrush.Color, FrameStyle.Thick);
                    // Both the pixel delta of the position and the size are divided by zoom.
                    // A 300-pixel-wide frame at zoom 1.5 becomes width 200.
                    resizeNote.LayoutRect = new RectangleF(resizeNote.LayoutRect.X + (_resizeNoteRect.X - _resizeNoteStartRect.X) / this.FlowChartContainer.Zoom.sx, resizeNote.LayoutRect.Y + (_resizeNoteRect.Y - _resizeNoteStartRect.Y) / this.FlowChartContainer.Zoom.sy, _resizeNoteRect.Width / this.FlowChartContainer.Zoom.sx, _resizeNoteRect.Height / this.FlowChartContainer.Zoom.sy);
                    resizeNote.ChangesMade = true;
                    _resizeNoteRect = Rectangle.Empty;
                    _mouse.DragMode = ObjectDragModes.None;

                    // The note's text is laid out again for its new size. Its entry in the cell's
                    // Notes is then removed and added back, so the entry holds the new lines.
                    var tbLines = Layout_Note(resizeNote);
                    _cells[resizeNote.Address].Notes.Remove(resizeNote.ID);
                    _cells[resizeNote.Address].Notes.Add(resizeNote.ID, tbLines);

                    // RCL now covers the note before and after the resize, and a single Redraw
                    // repaints both.
                    RCL.Add(resizeNote);
                    RCL.Redraw();

                    this.Cursor = Cursors.Default;
                    _cursorType = CursorTypes.Default;

                    break;
            }

            // Reset outside of the case block because the two do not always belong together.
            _mouse.DragMode = ObjectDragModes.None;
            _mouse.NoteResizeSide = Sides.None;
        }

        /// <summary>
        /// Maps a point on the chart panel to its cell and fills _mouse: the point inside the cell,
        /// whether the cell holds a block and the point is on it, the anchor under the point (a
        /// block's hot spot - BlockTop, BlockRight, BlockBottom, BlockLeft, BlockRightBottom - or
        /// else one of the nine cell zones), the connector segment strip and the note under it.
        /// Returns BlockAddress.None off the grid.
        /// </summary>
        private BlockAddress MouseMove_GetMouseInfo(Point location, float cellWidth, float cellHeight)
        {
            _mouse.InsideBlock = false;
            // Unzoomed chart coordinates of the point; the scroll values count cells.
            float chartX = location.X / FlowChartContainer.Zoom.sx + FlowChartContainer.HorizontalScrollBar.ColumnValue * DrawingMetrics.CellSize.Width;
            float chartY = location.Y / FlowChartContainer.Zoom.sy + FlowChartContainer.VerticalScrollBar.RowValue * DrawingMetrics.CellSize.Height;
            // Negative points, and points past the last row or column, lie off the grid. In these
            // cases _mouse is left without a cell, anchor, segment or note.
            if (location.X < 0 || location.Y < 0 || chartX < 0 || chartY < 0) return BlockAddress.None;
            int col = (int)(chartX / DrawingMetrics.CellSize.Width);
            int row = (int)(chartY / DrawingMetrics.CellSize.Height);
            if (row >= FlowChartContainer.NumberOfRows || col >= FlowChartContainer.NumberOfCols) return BlockAddress.None;
            var inCell = new PointF(chartX - col * DrawingMetrics.CellSize.Width, chartY - row * DrawingMetrics.CellSize.Height);
            // CellRelative keeps whole pixels only. The tests below use the unrounded inCell.
            _mouse.CellRelative = Point.Truncate(inCell);

            Cell cell = _cells[row, col];
            // A grid position may hold no Cell object at all, so null counts as a cell without a
            // block.
            _mouse.CellHasBlock = cell != null && cell.Block != null;
            if (_mouse.CellHasBlock)
            {
                // The block's own coordinates: the root row is at 0 and each further row adds one
                // cell height. Top and bottom hot spots sit on the first and last rows, the side
                // ones on the middle row ((Height - 1) / 2), where the side exits are.
                Cell root = cell.IsRootCell || cell.RootCell == null ? cell : cell.RootCell;
                int height = cell.Block.Height;
                // Example: a block of Height 3, with the mouse in the root row + 2, adds two cell
                // heights to Y. lastRow is then 2 heights and middleRow is 1. For Height 2,
                // integer division makes middleRow 0, so the side hot spots stay on the first row.
                var inBlock = new PointF(inCell.X, inCell.Y + (row - root.Address.Row) * DrawingMetrics.CellSize.Height);
                float lastRow = (height - 1) * DrawingMetrics.CellSize.Height;
                float middleRow = ((height - 1) / 2) * DrawingMetrics.CellSize.Height;
                // The inside rectangle is lengthened by lastRow, so it spans every row of a
                // multi-row block.
                RectangleF blockRect = new RectangleF(DrawingMetrics.InsideBlock.X, DrawingMetrics.InsideBlock.Y, DrawingMetrics.InsideBlock.Width, DrawingMetrics.InsideBlock.Height + lastRow);
                _mouse.InsideBlock = blockRect.Contains(inBlock);
                // The first test that matches wins. For a CTwoDestinationBlock, BlockRightBottom
                // is tested before BlockRight, so where the two areas overlap the lower right exit
                // is chosen.
                if (DrawingMetrics.BlockTop.Contains(inBlock)) _mouse.Anchor = Utilities.Anchor.BlockTop;
                else if (Shifted(DrawingMetrics.BlockBottom, lastRow).Contains(inBlock)) _mouse.Anchor = Utilities.Anchor.BlockBottom;
                else if (cell.Block is CTwoDestinationBlock && Shifted(DrawingMetrics.BlockBottomRightSide, middleRow).Contains(inBlock)) _mouse.Anchor = Utilities.Anchor.BlockRightBottom;
                else if (Shifted(DrawingMetrics.BlockRightSide, middleRow).Contains(inBlock)) _mouse.Anchor = Utilities.Anchor.BlockRight;
                else if (Shifted(DrawingMetrics.BlockLeftSide, middleRow).Contains(inBlock)) _mouse.Anchor = Utilities.Anchor.BlockLeft;
            }
            // The nine cell zones are tried only when no block hot spot has set the anchor. They
            // are tested from the top left to the bottom right, and the first match wins.
            if (_mouse.Anchor == Utilities.Anchor.None)
            {
                if (DrawingMetrics.AnchorTopLeft.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.TopLeft;
                else if (DrawingMetrics.AnchorTopCenter.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.TopCenter;
                else if (DrawingMetrics.AnchorTopRight.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.TopRight;
                else if (DrawingMetrics.AnchorLeft.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.MidLeft;
                else if (DrawingMetrics.AnchorCenter.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.MidCenter;
                else if (DrawingMetrics.AnchorRight.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.MidRight;
                else if (DrawingMetrics.AnchorBottomLeft.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.BottomLeft;
                else if (DrawingMetrics.AnchorBottomCenter.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.BottomCenter;
                else if (DrawingMetrics.AnchorBottomRight.Contains(inCell)) _mouse.Anchor = Utilities.Anchor.BottomRight;
            }

            // The segment strip under the point, when the cell holds connector segments; on the
            // block's body the block is what the mouse is over.
            if (cell != null && cell.Segments.Count > 0 && !_mouse.InsideBlock)
            {
                // The strips are tested in a fixed order, and the first one containing the point
                // is kept. LoopBack is tested last and matches if any of its rectangles contains
                // the point.
                if (DrawingMetrics.Segment_BlockTop_Top.Contains(inCell)) _mouse.Segment = MouseSegments.BlockTop_Top;
                else if (DrawingMetrics.Segment_BlockBottom_Bottom.Contains(inCell)) _mouse.Segment = MouseSegments.BlockBottom_Bottom;
                else if (DrawingMetrics.Segment_BlockRightSide_Right.Contains(inCell)) _mouse.Segment = MouseSegments.BlockRightSide_Right;
                else if (DrawingMetrics.Segment_TopLeft_TopCenter.Contains(inCell)) _mouse.Segment = MouseSegments.TopLeft_TopCenter;
                else if (DrawingMetrics.Segment_TopCenter_TopRight.Contains(inCell)) _mouse.Segment = MouseSegments.TopCenter_TopRight;
                else if (DrawingMetrics.Segment_Left_Center.Contains(inCell)) _mouse.Segment = MouseSegments.Left_Center;
                else if (DrawingMetrics.Segment_Center_Right.Contains(inCell)) _mouse.Segment = MouseSegments.Center_Right;
                else if (DrawingMetrics.Segment_BottomLeft_BottomCenter.Contains(inCell)) _mouse.Segment = MouseSegments.BottomLeft_BottomCenter;
                else if (DrawingMetrics.Segment_BottomCenter_BottomRight.Contains(inCell)) _mouse.Segment = MouseSegments.BottomCenter_BottomRight;
                else if (DrawingMetrics.Segment_TopLeft_Left.Contains(inCell)) _mouse.Segment = MouseSegments.TopLeft_Left;
                else if (DrawingMetrics.Segment_Left_BottomLeft.Contains(inCell)) _mouse.Segment = MouseSegments.Left_BottomLeft;
                else if (DrawingMetrics.Segment_TopCenter_Center.Contains(inCell)) _mouse.Segment = MouseSegments.TopCenter_Center;
                else if (DrawingMetrics.Segment_Center_BottomCenter.Contains(inCell)) _mouse.Segment = MouseSegments.Center_BottomCenter;
                else if (DrawingMetrics.Segment_TopRight_Right.Contains(inCell)) _mouse.Segment = MouseSegments.TopRight_Right;
                else if (DrawingMetrics.Segment_Right_BottomRight.Contains(inCell)) _mouse.Segment = MouseSegments.Right_BottomRight;
                else if (Array.Exists(DrawingMetrics.Segment_LoopBack, r => r.Contains(inCell))) _mouse.Segment = MouseSegments.LoopBack;
            }

            // Notes lie over cells and may run past their own cell, so each note's rectangle is
            // placed on the chart and tested there.
            foreach (CNote note in _flowchart.Notes)
            {
                // Deleted notes are skipped and can never be hit.
                if (note.Deleted) continue;
                var noteRect = note.LayoutRect;
                // LayoutRect is relative to the note's own cell. Offsetting it by that cell's
                // unzoomed position puts it in the same units as chartX and chartY. The first note
                // in _flowchart.Notes that contains the point wins.
                noteRect.Offset(note.Address.Col * DrawingMetrics.CellSize.Width, note.Address.Row * DrawingMetrics.CellSize.Height);
                if (noteRect.Contains(chartX, chartY))
                {
                    _mouse.NoteID = note.ID;
                    break;
                }
            }
            return new BlockAddress(row, col);
        }

        /// <summary>
        /// RectangleF is a struct, so rect is a copy. Offset moves only the copy, and the
        /// DrawingMetrics value passed in stays unchanged.
        /// </summary>
        private static RectangleF Shifted(RectangleF rect, float dy)
        {
            rect.Offset(0, dy);
            return rect;
        }

        /// <summary>
        /// A click that ends no drag selects the connector whose segment lies under the mouse
        /// (clearing the selection first unless Ctrl is held or clearFirst is false).
        /// </summary>
        private void MouseClick_TrySelectConnector(bool clearFirst)
        {
            // Connectors are picked only in Drawing mode, outside an unfinished connect, and on
            // the grid.
            if (_gridMode != GridModes.Drawing || _connectMode == ConnectModes.InProcess || _mouse.OutsideGrid) return;
            // A block body, a note (NoteID -1 means none) or an empty cell take precedence, so no
            // connector is picked there.
            if (_mouse.InsideBlock || _mouse.NoteID != -1L || _cells.IsEmpty(_mouse.Row, _mouse.Col)) return;
            List<Segment> segments = FCEUtil.GetMouseSegments(_cells, _mouse.Segment, _mouse.Anchor, _mouse.Address);
            // The selection is cleared only after segments have been found. A click on empty space
            // between segments therefore leaves the selection as it was.
            if (segments.Count == 0) return;
            if (clearFirst && !IsControlKeyDown) Selection_Clear();
            // A fresh AffectedCells list is made before the connectors are added, and it is
            // redrawn once after the loop.
            _selection.AffectedCells = new RedrawCellList(this);
            foreach (Segment segment in segments)
            {
                // Several segments under the mouse may share one connector, and the Contains test
                // adds it only once. IDs missing from _fceConnectors are skipped.
                if (_fceConnectors.ContainsKey(segment.ConnectorID) && !_selection.ConnectorIDs.Contains(segment.ConnectorID))
                    Selection_AddConnector(segment.ConnectorID);
            }
            _selection.AffectedCells.Redraw();
        }

        /// <summary>
        /// The right button opens the pop-up menu of what lies under the mouse: a block, a note or a
        /// selected connector.
        /// </summary>
        private void MouseClick_RightClick(Point location)
        {
            // No menu opens while App.OnLine is set or during a connect.
            if (App.OnLine || _connectMode == ConnectModes.InProcess) return;
            ContextMenuStrip menu = null;
            // The order decides which menu opens: a block body, then a note, then a selection that
            // holds connectors. Each menu's items are cleared and built again on every right
            // click.
            if (_mouse.InsideBlock && _cells.ContainsBlock(_mouse.Row, _mouse.Col))
            {
                CBlockBase block = _cells[_mouse.Row, _mouse.Col].Block;
                menu = _blockPopUpMenu;
                menu.Items.Clear();
                menu.Items.Add(FlowChart_Resources.EditExpressionMenu, FlowChart_Resources.Expression, Block_EditExpression);
                menu.Items.Add(FlowChart_Resources.EditPropertiesMenu, FlowChart_Resources.Properties, Block_EditProperties);
                // Two-destination blocks also get Swap Yes/No. The terminator item is added only
                // when DoLoopBlock is set.
                if (block is CTwoDestinationBlock twoDest)
                {
                    menu.Items.Add("Swap &Yes/No", null, Block_EditYesNo);
                    if (twoDest.DoLoopBlock != null) menu.Items.Add("Change Do Loop &Terminator", null, Block_ChangeDoLoopTerminator);
                }
                if (block.Type == BlockType.Call) menu.Items.Add("&Open Subchart", null, Block_OpenSubChart);
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(mnuEditCut.Text, FlowChart_Resources.CutHS, mnuEditCut_Click);
                menu.Items.Add(mnuEditCopy.Text, FlowChart_Resources.CopyHS, mnuEditCopy_Click);
                menu.Items.Add(mnuEditDelete.Text, null, mnuEditDelete_Click);
            }
            else if (_mouse.NoteID != -1L)
            {
                menu = _notePopUpMenu;
                menu.Items.Clear();
                menu.Items.Add("&Edit Note...", null, Note_Edit);
                menu.Items.Add(mnuEditCut.Text, FlowChart_Resources.CutHS, mnuEditCut_Click);
                menu.Items.Add(mnuEditCopy.Text, FlowChart_Resources.CopyHS, mnuEditCopy_Click);
                menu.Items.Add(mnuEditDelete.Text, null, mnuEditDelete_Click);
            }
            else if (_selection.ConnectorIDs.Count > 0)
            {
                menu = _connectorPopUpMenu;
                menu.Items.Clear();
                // The handler ignores its sender and arguments and calls ConnectorEdit for the
                // current selection.
                menu.Items.Add("&Redraw Line", null, (s, e) => ConnectorEdit());
                menu.Items.Add(mnuEditDelete.Text, null, mnuEditDelete_Click);
            }
            // When nothing under the mouse has a menu, _popUpMenu is left unchanged.
            if (menu == null) return;
            // The click that closes the menu must not act on the chart (Mouse_Down tests this).
            _popUpMenu = true;
            menu.Show(FlowChartContainer.FlowChart, location);
        }

        /// <summary>
        /// Entering the chart takes the keyboard focus (when FlowView has it) and shows the cursor
        /// of the current grid mode.
        /// </summary>
        private void Mouse_Enter(object sender, EventArgs e)
        {
            // Focus moves to the chart only when this form already holds the focus or the host is
            // the active form.
            if (ContainsFocus || Form.ActiveForm == _host) FlowChartContainer.Focus();
            // Paste mode forces the paste cursor, and BlockDrop or BlockDrag forces the block
            // cursor. Otherwise the last _cursorType is kept. The choice is stored back so later
            // code sees the cursor actually shown.
            CursorTypes cType = _gridMode == GridModes.Paste ? CursorTypes.Paste :
                (_gridMode == GridModes.BlockDrop || _gridMode == GridModes.BlockDrag) ? CursorTypes.Block : _cursorType;
            switch (cType)
            {
                case CursorTypes.Paste: Cursor = _pasteCursor; break;
                case CursorTypes.Block: Cursor = _blockCursor; break;
                case CursorTypes.Connect: Cursor = _connectCursor; break;
                default: Cursor = Cursors.Default; break;
            }
            _cursorType = cType;
        }

        /// <summary>Leaving the chart hides the magnifier and the hot spots.</summary>
        private void Mouse_Leave(object sender, EventArgs e)
        {
            // The magnifier stays visible when the pointer has left the chart onto the magnifier
            // itself. HitTest is given MousePosition, which is in screen coordinates.
            if (_host.BlockMagnifierForm != null && !_host.BlockMagnifierForm.HitTest(MousePosition))
                _host.BlockMagnifierForm.Visible = false;
            // ClearHots collects the cells whose hot spots it clears, and one Redraw repaints
            // them.
            RedrawCellList hotCells = new RedrawCellList(this);
            ClearHots(hotCells);
            hotCells.Redraw();
            Cursor = Cursors.Default;
            _cursorType = CursorTypes.Default;
        }

        /// <summary>
        /// Returns true only when the mouse is on a block body and that block's root cell has a
        /// HotZone other than None.
        /// </summary>
        private bool Mouse_IsOverHotZone()
        {
            var result = false;

            if (_mouse.InsideBlock)
            {
                if (!_cells.IsEmpty(_mouse.Row, _mouse.Col))
                {
                    // For a cell below a block's first row, the HotZone is read from the block's
                    // root cell.
                    var baBlock = _cells[_mouse.Row, _mouse.Col].IsRootCell ?
                        new BlockAddress(_mouse.Row, _mouse.Col) :
                        _cells[_mouse.Row, _mouse.Col].RootCell.Address;

                    if (!(_cells[baBlock].HotZone == Utilities.Anchor.None))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
