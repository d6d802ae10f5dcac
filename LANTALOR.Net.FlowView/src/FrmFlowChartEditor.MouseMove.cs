/*
 * Handles every mouse move over the flowchart editor grid. It drops repeated or re-entrant events,
 * picks the cursor, tracks the hovered cell and anchor, drives the block magnifier and the status
 * cell label, and runs left-button drags for note resizing, group moves and rubber-band selection.
 * While a connector is being drawn, it builds a straight preview line from the end of the
 * in-process line toward the hovered anchor. It then cuts that line short where it would enter a
 * block, double back on the in-process line or run against an existing segment, and redraws only
 * the cells that changed. State is carried between moves in fields such as _mouse, _selection,
 * _inProcessLine and _inProcessMouseLine, and _mouse.InMove marks a move that is still being
 * processed.
 */
namespace LANTALOR.Net.FlowView
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using System.Drawing;
    using LANTALOR.Net.FlowWorks;
    using LANTALOR.Net.Utilities;

    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        #region [Mouse Processing] -----------------------------------------------------------------
        // Special Handling for Selections
        // Group Drag
        // Sizing Comments
        // Away we go handling the mouse.
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            //Check if we've just repeated an old move
            if (this._mouse.LastMoveArg != null && this._mouse.LastMoveArg.X == e.X && this._mouse.LastMoveArg.Y == e.Y)
            {
                // A move to the same pixel as the last handled one does nothing. This test comes
                // before the InMove check, so a repeated position leaves the busy flag as it was.
                return;
            }
            if (this._mouse.InMove)
            {
                // A move that arrives while an earlier one is still being handled is dropped, not
                // queued. The flag is set just below and cleared on the paths that finish the
                // work.
                return;
            }
            this._mouse.InMove = true;

            // Hack to ensure the poll thread continues;
            this._mouse.LastMoveArg = e;

            // oldPos is filled from the stored row and column once the new cell is known. Together
            // with oldAncr it lets later steps tell whether the pointer reached a new cell or a
            // new anchor.
            BlockAddress oldPos = BlockAddress.None;
            BlockAddress newPos = BlockAddress.None;
            // The anchor is captured before it is reset two lines further down. Without this copy,
            // the hot-zone update could not see that the anchor changed within the same cell.
            Anchor oldAncr = this._mouse.Anchor;

            // On-screen size of one grid cell at the current zoom. For example, a 100 by 60 cell
            // at zoom factors 1.5 and 1.5 takes 150 by 90 pixels. Screen coordinates are divided
            // back by the zoom factors wherever unzoomed cell coordinates are needed.
            float width  = DrawingMetrics.CellSize.Width  * FlowChartContainer.Zoom.sx;
            float height = DrawingMetrics.CellSize.Height * FlowChartContainer.Zoom.sy;

            // These per-move values are cleared before the cell lookup. Later checks then see only
            // what was found for this move and nothing left over from an earlier one.
            this._mouse.CellHasBlock = false;
            this._mouse.NoteID = -1;
            this._mouse.Segment = MouseSegments.None;
            this._mouse.Position = new Point(e.X, e.Y);
            this._mouse.Anchor = Utilities.Anchor.None;

            //Mode Management.
            if (App.OnLine)
            {
                // While the application is online the grid is forced into Debug mode on every
                // move. On going offline, Debug falls back to Drawing, and any other mode is left
                // as it is.
                this._gridMode = GridModes.Debug;
            }
            else if (this._gridMode == GridModes.Debug)
            {
                this._gridMode = GridModes.Drawing;
            }

            // Cursor Management
            if (this._mouse.DragMode == ObjectDragModes.None)
            {
                // The cursor is worked out only when no object drag is in progress. During a drag,
                // the cursor chosen when the drag started stays in place.
                CursorTypes cType = CursorTypes.Default;

                if (this._gridMode == GridModes.BlockDrop || this._gridMode == GridModes.BlockDrag || this._gridMode == GridModes.Paste)
                {
                    // OutsideGrid still holds the result of the previous move here, because it is
                    // only updated after the cell lookup further down. The no-drop cursor
                    // therefore lags the pointer by one event.
                    if (this._mouse.OutsideGrid)
                    {
                        cType = CursorTypes.NoDrop;
                    }
                    else
                    {
                        if (this._gridMode == GridModes.BlockDrop || this._gridMode == GridModes.BlockDrag)
                        {
                            cType = CursorTypes.Block;
                        }
                        else if (this._gridMode == GridModes.Paste)
                        {
                            cType = CursorTypes.Paste;
                        }
                    }
                }

                // Move and resize feedback applies only when exactly one note is selected and a
                // lone connector is not. The note is looked up by the first selected note ID.
                if (!this._selection.IsSingleConnectorSelected() && this._selection.IsSingleNoteSelected())
                {
                    CNote note = this._flowchart.FindNote(this._selection.NoteIDs[0]);
                    // Screen position of the top-left corner of the note's anchor cell, relative
                    // to the scrolled view. For example, a note in column 5 with the view scrolled
                    // to column 2 and a zoomed cell width of 150 gives X = 3 × 150 = 450.
                    PointF lastOffset = new PointF(
                        (note.Address.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * width,
                        (note.Address.Row - FlowChartContainer.VerticalScrollBar.RowValue)      * height);
                    // Converts the pointer into unzoomed coordinates relative to that cell, the
                    // same space as note.LayoutRect. Example: e.X = 525, offset 450, zoom 1.5
                    // gives (525 − 450) / 1.5 = 50.
                    PointF mouseInBlock = new PointF((e.X - lastOffset.X) / FlowChartContainer.Zoom.sx, (e.Y - lastOffset.Y) / FlowChartContainer.Zoom.sy);
                    // Both the rectangle and the point are rounded up to whole pixels before the
                    // hit test. A pointer anywhere inside the note's layout shows the move cursor.
                    if (Rectangle.Ceiling(note.LayoutRect).Contains(Point.Ceiling(mouseInBlock)))
                    {
                        cType = CursorTypes.Move;
                    }

                    //RESIZING LOGIC STARTS HERE
                    this._mouse.NoteResizeSide = Sides.None;

                    // Bottom handle: a 10 by 10 square centred on the midpoint of the note's
                    // bottom edge. For LayoutRect (0, 0, 80, 40) it covers x 35 to 45 and y 35 to
                    // 45. It is tested before the right handle, so the bottom handle wins where
                    // the two overlap on a small note.
                    if (Rectangle.Ceiling(new RectangleF(note.LayoutRect.X + ((note.LayoutRect.Width - 10) / 2), note.LayoutRect.Y + note.LayoutRect.Height - 5, 10, 10)).Contains(Point.Ceiling(mouseInBlock)))
                    {
                        this._mouse.NoteResizeSide = Sides.Bottom;
                    }
                    else if (Rectangle.Ceiling(new RectangleF(note.LayoutRect.X + note.LayoutRect.Width - 5, note.LayoutRect.Y + ((note.LayoutRect.Height - 10) / 2), 10, 10)).Contains(Point.Ceiling(mouseInBlock)))
                    {
                        this._mouse.NoteResizeSide = Sides.Right;
                    }
                    
                    if (this._mouse.NoteResizeSide != Sides.None)
                    {
                        // The resize cursor overrides the move cursor, since a handle half
                        // overlaps the note's own rectangle.
                        cType = CursorTypes.NoteResize;
                    }
                }
                // An active connector start overrides every earlier choice, so the connect cursor
                // shows whenever a line is being drawn.
                if (this._inProcessSegmentStart.Anchor != Utilities.Anchor.None)
                {
                    cType = CursorTypes.Connect;
                }

                // Monitor mode has the last word and always shows the default cursor.
                if (App.MonitorMode) cType = CursorTypes.Default;
                // The Cursor property is only assigned when the chosen type differs from the one
                // recorded last time. Repeated moves inside one region then do not keep
                // reassigning the same cursor.
                if (this._cursorType != cType)
                {
                    switch (cType)
                    {
                        case CursorTypes.Default:
                            this.Cursor = Cursors.Default;
                            break;
                        case CursorTypes.Paste:
                            this.Cursor = this._pasteCursor;
                            break;
                        case CursorTypes.Move:
                            this.Cursor = this._moveCursor;
                            break;
                        case CursorTypes.NoteResize:
                            this.Cursor = this._noteResizeCursor;
                            break;
                        case CursorTypes.Block:
                            this.Cursor = this._blockCursor;
                            break;
                        case CursorTypes.Diamond:
                            this.Cursor = this._diamondCursor;
                            break;
                        case CursorTypes.Connect:
                            this.Cursor = this._connectCursor;
                            break;
                        case CursorTypes.NoDrop:
                            this.Cursor = Cursors.No;
                            break;
                    }
                    this._cursorType = cType;
                }
            }
          //GET CARDINAL SIDE OF BLOCK AND WHERE IT'S AT
            newPos = MouseMove_GetMouseInfo(e.Location, width, height);
            // Stored for the next move's cursor choice, as noted above.
            this._mouse.OutsideGrid = (newPos == BlockAddress.None);
            
            // Off the grid, the magnifier is hidden and the busy flag cleared. None of the cell,
            // drag or connector logic below runs for this move.
            if (newPos == BlockAddress.None)
            {
                // Ok, we're off the grid, just set the mouse senstive demon to sleep.
                this._mouse.InMove = false;
                if (this._host.BlockMagnifierForm != null)
                {
                    this._host.BlockMagnifierForm.Visible = false;
                }
            }
            else
            {
                // The previous row and column are kept before the stored position is overwritten
                // with the new cell.
                oldPos = new BlockAddress(this._mouse.Row, this._mouse.Col);
                this._mouse.Row = newPos.Row;
                this._mouse.Col = newPos.Col;

                if (this._host.BlockMagnifierForm != null && this._host.BlockMagnifierEnabled)
                {
                    // On entering a new cell, the magnifier is hidden over an empty cell. Over a
                    // cell holding a block, it is shown only if the pointer is not over the
                    // magnifier form itself, and the block image is repainted for the new cell.
                    if (oldPos != newPos)
                    {
                        if (this._cells[newPos] == null || this._cells[newPos].Block == null)
                        {
                            this._host.BlockMagnifierForm.Visible = false;
                        }
                        else
                        {
                            // MousePosition is the pointer in screen coordinates, which HitTest is
                            // given to check whether the pointer is over the magnifier form.
                            this._host.BlockMagnifierForm.Visible = (this._host.BlockMagnifierEnabled && !this._host.BlockMagnifierForm.HitTest(MousePosition));
                            FCE_PaintBlockToBitmap();
                        }
                    }
                    else
                    {
                        // Test that BlockMagnifierForm isn't in the way first. If it was, it would block the block in the cell that is under it since a mouse hover 
                        // only happens once and the block is not blanked first.
                        if (!this._host.BlockMagnifierForm.Visible && !this._host.BlockMagnifierForm.HitTest(MousePosition) && this._cells.ContainsBlock(this._mouse.Row, this._mouse.Col))
                        {
                            this._host.BlockMagnifierForm.Visible = (this._host.BlockMagnifierEnabled && !this._host.BlockMagnifierForm.HitTest(MousePosition));
                            FCE_PaintBlockToBitmap();
                        }
                    }
                }
                // The cell label in the host is refreshed only when the row or column changes. It
                // is the entry of App.ColumnNames for the column followed by the row number as
                // text.
                if (this._mouse.Row != oldPos.Row || this._mouse.Col != oldPos.Col)
                {
                    this._host.Cell = App.ColumnNames[this._mouse.Col] + Convert.ToString(this._mouse.Row);
                }

                // Dragging and Dropping
                if (this._gridMode == GridModes.BlockDrop || this._gridMode == GridModes.BlockDrag)
                {
                    this._mouse.InMove = false;
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Now see if we are dragging something
                        // But first correct the mouse screen position for the row and col panels (if visible)
                        Point pt = this.PointToScreen(new Point(
                            e.X + (RowSelectorPnl.Visible ? RowSelectorPnl.Width : 0),
                            e.Y + (ColSelectorPnl.Visible ? ColSelectorPnl.Height : 0)));
                        // pt is the pointer in screen coordinates, shifted by the row and column
                        // selector panels when they are visible. Both the note resize and the
                        // rubber-band selection below measure against it. ConnectorEdit and any
                        // other drag mode fall through to the hot-zone and connector handling.
                        switch (this._mouse.DragMode)
                        {
                            case ObjectDragModes.ConnectorEdit:
                                break;
                            case ObjectDragModes.NoteResize:
                                // The resize works on the first selected note, the same note whose
                                // handle set NoteResizeSide.
                                CNote note = this._flowchart.FindNote(this._selection.NoteIDs[0]);
                                //
                                // First erase the old resize block.
                                //
                                if (this._resizeNoteRect != Rectangle.Empty)
                                {
                                    // DrawReversibleFrame inverts the screen pixels along the
                                    // frame. Drawing the previous frame a second time restores the
                                    // original picture, and Rectangle.Empty means no frame has
                                    // been drawn yet.
                                    ControlPaint.DrawReversibleFrame(this._resizeNoteRect, this._drawingCache.DesignerBrush.Color, FrameStyle.Thick);
                                }

                                int delta = 0;
                                // Each side derives the new frame from the rectangle and screen
                                // point recorded when the resize began, not from the last move.
                                // Errors therefore do not add up over many events.
                                switch (this._mouse.NoteResizeSide)
                                {
                                    case Sides.Top:
                                        App.DebugAssert(false);
                                        // Top: the pointer's vertical travel is scaled by the zoom
                                        // factor. The top edge moves by that amount and the height
                                        // changes the other way. Example: a travel of −20 at zoom
                                        // 1.5 gives −30, so Y falls by 30 and the height grows by
                                        // 30.
                                        delta = pt.Y - this._resizeNoteStartPt.Y;
                                        delta = (int)(delta * FlowChartContainer.Zoom.sy);
                                        this._resizeNoteRect.Y = this._resizeNoteStartRect.Y + delta;
                                        if (delta < 0)
                                        {
                                            // Moving up Outside the note
                                            this._resizeNoteRect.Height = this._resizeNoteStartRect.Height + Math.Abs(delta);
                                        }
                                        else
                                        {
                                            // Moving down Inside the Note
                                            this._resizeNoteRect.Height = this._resizeNoteStartRect.Height - Math.Abs(delta);
                                        }
                                        break;
                                    case Sides.Bottom:
                                        // Bottom: only the height changes, by the raw screen-pixel
                                        // travel. Example: start height 40, start Y 300 and
                                        // current Y 325 give a height of 65. Dragging above the
                                        // start point shrinks it.
                                        delta = pt.Y - this._resizeNoteStartPt.Y;
                                        this._resizeNoteRect.Height = this._resizeNoteStartRect.Height + delta;
                                        break;
                                    case Sides.Left:
                                        App.DebugAssert(false);
                                        // Left: same scheme as the top edge on the horizontal
                                        // axis. The left edge shifts by the zoom-scaled travel and
                                        // the width grows when moving outward, left of the start,
                                        // and shrinks when moving inward.
                                        delta = pt.X - this._resizeNoteStartPt.X;
                                        delta = (int)(delta * FlowChartContainer.Zoom.sx);
                                        this._resizeNoteRect.X = this._resizeNoteStartRect.X + delta;
                                        if (delta < 0)
                                        {
                                            // Moving left Outside the note
                                            this._resizeNoteRect.Width = this._resizeNoteStartRect.Width + Math.Abs(delta);
                                        }
                                        else
                                        {
                                            // Moving right Inside the Note
                                            this._resizeNoteRect.Width = this._resizeNoteStartRect.Width - Math.Abs(delta);
                                        }
                                        break;
                                    case Sides.Right:
                                        // Right: only the width changes, by the raw horizontal
                                        // screen-pixel travel from the start point.
                                        delta = pt.X - this._resizeNoteStartPt.X;
                                        this._resizeNoteRect.Width = this._resizeNoteStartRect.Width + delta;
                                        break;
                                }
                                //
                                // Now redraw it
                                //
                                ControlPaint.DrawReversibleFrame(this._resizeNoteRect, this._drawingCache.DesignerBrush.Color, FrameStyle.Thick);
                                // While a note is being resized, the move ends here without
                                // updating hot zones or the connector preview.
                                this._mouse.InMove = false;
                                return;
                            case ObjectDragModes.SelectionMove:
                                // Drag_DragOutLine is called once with the old positions and once
                                // with the new ones. This matches the erase-then-draw order used
                                // for the reversible frames in this method.
                                this.Drag_DragOutLine();
                                Point mouse = this.PointToScreen(this._mouse.Position);
                                foreach (DragObject dragObject in this._drag)
                                {
                                    // Both branches compute Start plus the pointer's travel since
                                    // the drag began. Example: start X 100 and drag start X 400
                                    // give X 130 at pointer X 430 and X 80 at pointer X 380. Every
                                    // dragged object gets the same offset, so the group keeps its
                                    // layout.
                                    if (mouse.X > this._dragStart.X) dragObject.Current.X = dragObject.Start.X + (mouse.X - this._dragStart.X);
                                    else dragObject.Current.X = dragObject.Start.X - (this._dragStart.X - mouse.X);
                                    if (mouse.Y > this._dragStart.Y) dragObject.Current.Y = dragObject.Start.Y + (mouse.Y - this._dragStart.Y);
                                    else dragObject.Current.Y = dragObject.Start.Y - (this._dragStart.Y - mouse.Y);
                                }
                                this.Drag_DragOutLine();
                                // Called after each drag update so that a drag near the edge of
                                // the view can scroll the grid.
                                this.AutoScrollInZone();
                                this._mouse.InMove = false;
                                return;
                            case ObjectDragModes.Selection:
                                // The rubber band is tracked twice. SelRectV is in unzoomed chart
                                // coordinates and is used for the selection itself. SelRectP is in
                                // screen pixels and is used only for the dashed on-screen frame.
                                // The old frame is erased first when one was drawn.
                                if (this._selection.SelRectP.Defined)
                                {
                                    ControlPaint.DrawReversibleFrame(this._selection.SelRectP.SelRect, this._drawingCache.DesignerBrush.Color, FrameStyle.Dashed);
                                }
                                // Screen position of the top-left corner of the hovered cell
                                // within the scrolled view.
                                var onCellPoint = new PointF(
                                        (float)((this._mouse.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * width),
                                        (float)((this._mouse.Row - FlowChartContainer.VerticalScrollBar.RowValue) * height));

                                // The pointer's offset inside that cell, converted back to
                                // unzoomed units.
                                var inCellPoint = new PointF(
                                    (e.X - onCellPoint.X) / FlowChartContainer.Zoom.sx,
                                    (e.Y - onCellPoint.Y) / FlowChartContainer.Zoom.sy);

                                // Adding the cell's own origin turns the offset into an absolute,
                                // unzoomed chart coordinate that does not depend on scrolling.
                                // Example: cell width 100, zoom 2, column 3 with the view at
                                // column 1 gives an on-screen cell X of 400. Pointer X 460 gives
                                // (460 − 400) / 2 = 30, plus 300 = 330.
                                inCellPoint.X = inCellPoint.X + (this._mouse.Col * DrawingMetrics.CellSize.Width);
                                inCellPoint.Y = inCellPoint.Y + (this._mouse.Row * DrawingMetrics.CellSize.Height);

                                var inBlock = Point.Ceiling(inCellPoint);
                                // Min and Abs turn any two corners into a rectangle with a
                                // positive size, so dragging up or to the left works. Example:
                                // start X 330 and current X 200 give X 200 and width 130.
                                this._selection.SelRectV.Selection = new Rectangle(
                                            Math.Min(this._selection.SelRectV.Start.X, inBlock.X),
                                            Math.Min(this._selection.SelRectV.Start.Y, inBlock.Y),
                                            Math.Abs(inBlock.X - this._selection.SelRectV.Start.X),
                                            Math.Abs(inBlock.Y - this._selection.SelRectV.Start.Y));


                                // Marking the screen frame as drawn makes the next move erase it
                                // before drawing a new one.
                                this._selection.SelRectP.Defined = true;
                                this._selection.SelRectP.SelRect = new Rectangle(
                                            Math.Min(this._selection.SelRectP.Start.X, pt.X),
                                            Math.Min(this._selection.SelRectP.Start.Y, pt.Y),
                                            Math.Abs(pt.X - this._selection.SelRectP.Start.X),
                                            Math.Abs(pt.Y - this._selection.SelRectP.Start.Y));
                                ControlPaint.DrawReversibleFrame(this._selection.SelRectP.SelRect, this._drawingCache.DesignerBrush.Color, FrameStyle.Dashed);
                                this.AutoScrollInZone();
                                this._mouse.InMove = false;
                                return;
                        }
                    }

                    // Hot zones are only revisited when the pointer reaches a new cell or a new
                    // anchor within the same cell.
                    if (this._mouse.Row != oldPos.Row || this._mouse.Col != oldPos.Col || this._mouse.Anchor != oldAncr)
                    {
                        RedrawCellList cellsToRedraw = new RedrawCellList(this);
                        if (this._mouse.Row != oldPos.Row || this._mouse.Col != oldPos.Col)
                        {
                            // Leaving a cell clears the highlighted anchors, and ClearHots gathers
                            // the cells that must be repainted in the list.
                            ClearHots(cellsToRedraw);
                        }
                        if (this._mouse.CellHasBlock && !App.MonitorMode)
                        {
                            // For blocks that span several cells, the hot zone is kept on the root
                            // cell, so every part of the block shares one highlight.
                            var cell = this._cells[this._mouse.Row, this._mouse.Col];
                            if (!cell.IsRootCell)
                            {
                                cell = cell.RootCell;
                            }
                            // anchor is the anchor to highlight and stays None unless a rule
                            // allows the hovered anchor. A Return block only offers its top, and
                            // only while a connector is being drawn. Other blocks without a
                            // destination offer nothing.
                            var anchor = Utilities.Anchor.None;
                            if (cell.Block is CNoDestinationBlock)
                            {
                                // It's an EXIT shape
                                if (cell.Block.Type == BlockType.Return)
                                {
                                    if (this._inProcessSegmentStart.Anchor != Utilities.Anchor.None)
                                    {
                                        if (this._mouse.Anchor == Utilities.Anchor.BlockTop) anchor = this._mouse.Anchor;
                                    }
                                }
                            }
                            else
                            {
                                if (cell.Block is COneDestinationBlock)
                                {
                                    // One of the multi-row CPX and similar
                                    if (this._inProcessSegmentStart.Anchor == Utilities.Anchor.None)
                                    {
                                        if (this._mouse.Anchor == Utilities.Anchor.BlockBottom && cell.Block.Connections.Find(Connections.IsOutConnection).DestAnchor == Utilities.Anchor.None) anchor = this._mouse.Anchor;
                                    }
                                    else
                                    {
                                        if (cell.Block.IncomingConnectionsAllowed)
                                        {
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockTop) anchor = this._mouse.Anchor;
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockLeft) anchor = this._mouse.Anchor;
                                        }
                                    }
                                }
                                else
                                {
                                    if (cell.Block is CTwoDestinationBlock)
                                    {
                                        // Two-destination block, starting a line. The right and
                                        // right-bottom anchors are offered while the right-side
                                        // source connection is unconnected. The bottom anchor is
                                        // offered only if a bottom source connection exists and is
                                        // unconnected.
                                        if (this._inProcessSegmentStart.Anchor == Utilities.Anchor.None)
                                        {
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockRight && cell.Block.Connections.Find(Connections.IsRightSideAnchorSource).DestAnchor == Utilities.Anchor.None)
                                            {
                                                anchor = this._mouse.Anchor;
                                            }
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockRightBottom && cell.Block.Connections.Find(Connections.IsRightSideAnchorSource).DestAnchor == Utilities.Anchor.None)
                                            {
                                                anchor = this._mouse.Anchor;
                                            }
                                            var conn = cell.Block.Connections.Find(Connections.IsBottomAnchorSource);
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockBottom && conn != null && conn.DestAnchor == Utilities.Anchor.None)
                                            {
                                                anchor = this._mouse.Anchor;
                                            }
                                        }
                                        // not a start
                                        else
                                        {
                                            // Two-destination block, ending a line: its top, left
                                            // and right-bottom anchors accept the connector.
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockTop) anchor = this._mouse.Anchor;
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockLeft) anchor = this._mouse.Anchor;
                                            if (this._mouse.Anchor == Utilities.Anchor.BlockRightBottom) anchor = this._mouse.Anchor;
                                        }
                                    }
                                }
                            }

                            // The cell is repainted only when its highlight actually changes.
                            if (cell.HotZone != anchor)
                            {
                                cell.HotZone = anchor;
                                cellsToRedraw.Add(cell.Address);
                            }
                        }

                        if (cellsToRedraw.Count > 0)
                        {
                            cellsToRedraw.Redraw();
                        }
                    }

                    // The connector preview needs three things: a hovered anchor, an active
                    // segment start, and a start address on the grid. Otherwise the move ends
                    // here.
                    if (this._mouse.Anchor == Utilities.Anchor.None || this._inProcessSegmentStart.Anchor == Utilities.Anchor.None || this._inProcessSegmentStart.Address == BlockAddress.None)
                    {
                        this._mouse.InMove = false;
                    }
                    else
                    {
                        BlockAddress srcBlock;
                        Anchor srcAncr;
                        Directions srcDir;
                        Directions deltaDir;
                        BlockAddress lastSegBlock;
                        Anchor lastSegAnchor;
                        BlockAddress destBlock;
                        Anchor destAnchor;
                        Measurement segmentCount;
                        List<Segment> tmpCunx;

                        // If we have movement
                        // Measure how far we are from the start, we must always move away from the start
                        // ONE SEGMENT ONLY
                        // If we are lined up to extend the last segment, we MUST only extend in that direction 
                        // Directions start at North, flow clock-wise

                        srcBlock = BlockAddress.None;
                        // The preview grows from the end of the committed in-process line, or from
                        // the start anchor when nothing is committed yet. srcDir stays None in
                        // that case, so no direction is ruled out for the first segment.
                        srcAncr = Utilities.Anchor.NullAnchor;
                        srcDir = Directions.None;
                        if (this._inProcessLine.Count == 0)
                        {
                            srcBlock = this._inProcessSegmentStart.Address;
                            srcAncr = this._inProcessSegmentStart.Anchor;
                        }
                        else
                        {
                            srcBlock = this._inProcessLine[this._inProcessLine.Count - 1].End.Address;
                            srcAncr = this._inProcessLine[this._inProcessLine.Count - 1].End.Anchor;
                            srcDir = this._inProcessLine[this._inProcessLine.Count - 1].Direction;
                        }

                        App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 230, $"Move: In Process Line ends at [{srcBlock.Row},{srcBlock.Col}] @ {srcAncr}");

                        // Anchor positions in unzoomed chart coordinates: the cell origin plus the
                        // anchor's offset inside a cell, taken from DrawingMetrics.AnchorPoints
                        // indexed by the anchor value.
                        var srcPoint = Point.Ceiling(new PointF(
                            ((float)srcBlock.Col * DrawingMetrics.CellSize.Width) + DrawingMetrics.AnchorPoints[(int)srcAncr].X,
                            ((float)srcBlock.Row * DrawingMetrics.CellSize.Height) + DrawingMetrics.AnchorPoints[(int)srcAncr].Y));

                        var destPoint = Point.Ceiling(new PointF(
                            ((float)this._mouse.Col * DrawingMetrics.CellSize.Width) + DrawingMetrics.AnchorPoints[(int)this._mouse.Anchor].X,
                            ((float)this._mouse.Row * DrawingMetrics.CellSize.Height) + DrawingMetrics.AnchorPoints[(int)this._mouse.Anchor].Y));

                        deltaDir = Directions.None;
                        // The axis with the larger travel is preferred, but never in the direction
                        // opposite to the last committed segment. In that case the other axis is
                        // used. Example: source (100, 50), target (40, 70), srcDir Right.
                        // Horizontal travel 60 beats 20, Left is ruled out, and the target lies
                        // lower, so the result is Down. Identical points leave None.
                        if (Math.Abs(srcPoint.X - destPoint.X) > Math.Abs(srcPoint.Y - destPoint.Y))
                        {
                            // Horizontal Segment
                            if (destPoint.X > srcPoint.X && srcDir != Directions.Left)
                            {
                                // East
                                deltaDir = Directions.Right;
                            }
                            else if (destPoint.X < srcPoint.X && srcDir != Directions.Right)
                            {
                                // West
                                deltaDir = Directions.Left;
                            }
                            else if (destPoint.Y > srcPoint.Y)
                            {
                                // South
                                deltaDir = Directions.Down;
                            }
                            else if (destPoint.Y < srcPoint.Y)
                            {
                                // North
                                deltaDir = Directions.Up;
                            }
                        }
                        else
                        {
                            // Vertical
                            if (destPoint.Y > srcPoint.Y && srcDir != Directions.Up)
                            {
                                // South
                                deltaDir = Directions.Down;
                            }
                            else if (destPoint.Y < srcPoint.Y && srcDir != Directions.Down)
                            {
                                // North
                                deltaDir = Directions.Up;
                            }
                            else if (destPoint.X > srcPoint.X)
                            {
                                // East
                                deltaDir = Directions.Right;
                            }
                            else if (destPoint.X < srcPoint.X)
                            {
                                // West
                                deltaDir = Directions.Left;
                            }
                        }
                        App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 235, $"Move: Delta Direction {deltaDir}");

                        // Ok, figure out how many segments and which ones we should use
                        lastSegBlock = BlockAddress.None;
                        lastSegAnchor = Utilities.Anchor.NullAnchor;
                        // The preview is one straight run along one axis. A vertical run keeps the
                        // source column and takes the pointer's row. A horizontal run, also used
                        // when no direction was found, keeps the source row and takes the
                        // pointer's column.
                        if (deltaDir == Directions.Up || deltaDir == Directions.Down)
                        {
                            // Vertical
                            lastSegBlock.Col = srcBlock.Col;
                            lastSegBlock.Row = this._mouse.Row;
                        }
                        else
                        {
                            lastSegBlock.Row = srcBlock.Row;
                            lastSegBlock.Col = this._mouse.Col;
                        }
                        // Vertical run: the end anchor keeps the source anchor's column band
                        // (left, centre or right) and takes the pointer anchor's row band (top,
                        // middle or bottom). Example: source MidCenter and pointer TopRight give
                        // TopCenter. Block anchors fit none of the listed groups, so lastSegAnchor
                        // stays NullAnchor for them.
                        if (deltaDir == Directions.Up || deltaDir == Directions.Down)
                        {
                            // Vertical
                            switch (srcAncr)
                            {
                                case Utilities.Anchor.TopLeft:
                                case Utilities.Anchor.MidLeft:
                                case Utilities.Anchor.BottomLeft:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.TopRight) lastSegAnchor = Utilities.Anchor.TopLeft;
                                    if (this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.MidRight) lastSegAnchor = Utilities.Anchor.MidLeft;
                                    if (this._mouse.Anchor == Utilities.Anchor.BottomLeft || this._mouse.Anchor == Utilities.Anchor.BottomCenter || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.BottomLeft;
                                    break;
                                case Utilities.Anchor.TopCenter:
                                case Utilities.Anchor.MidCenter:
                                case Utilities.Anchor.BottomCenter:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.TopRight) lastSegAnchor = Utilities.Anchor.TopCenter;
                                    if (this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.MidRight) lastSegAnchor = Utilities.Anchor.MidCenter;
                                    if (this._mouse.Anchor == Utilities.Anchor.BottomLeft || this._mouse.Anchor == Utilities.Anchor.BottomCenter || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.BottomCenter;
                                    break;
                                case Utilities.Anchor.TopRight:
                                case Utilities.Anchor.MidRight:
                                case Utilities.Anchor.BottomRight:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.TopRight) lastSegAnchor = Utilities.Anchor.TopRight;
                                    if (this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.MidRight) lastSegAnchor = Utilities.Anchor.MidRight;
                                    if (this._mouse.Anchor == Utilities.Anchor.BottomLeft || this._mouse.Anchor == Utilities.Anchor.BottomCenter || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.BottomRight;
                                    break;
                            }
                        }
                        // Horizontal run: the end anchor keeps the source anchor's row band and
                        // takes the pointer anchor's column band. Example: source BottomLeft and
                        // pointer MidRight give BottomRight.
                        if (deltaDir == Directions.Right || deltaDir == Directions.Left)
                        {
                            // Horizontal
                            switch (srcAncr)
                            {
                                case Utilities.Anchor.BottomLeft:
                                case Utilities.Anchor.BottomCenter:
                                case Utilities.Anchor.BottomRight:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.BottomLeft) lastSegAnchor = Utilities.Anchor.BottomLeft;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.BottomCenter) lastSegAnchor = Utilities.Anchor.BottomCenter;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopRight || this._mouse.Anchor == Utilities.Anchor.MidRight || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.BottomRight;
                                    break;
                                case Utilities.Anchor.MidLeft:
                                case Utilities.Anchor.MidCenter:
                                case Utilities.Anchor.MidRight:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.BottomLeft) lastSegAnchor = Utilities.Anchor.MidLeft;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.BottomCenter) lastSegAnchor = Utilities.Anchor.MidCenter;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopRight || this._mouse.Anchor == Utilities.Anchor.MidRight || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.MidRight;
                                    break;
                                case Utilities.Anchor.TopLeft:
                                case Utilities.Anchor.TopCenter:
                                case Utilities.Anchor.TopRight:
                                    if (this._mouse.Anchor == Utilities.Anchor.TopLeft || this._mouse.Anchor == Utilities.Anchor.MidLeft || this._mouse.Anchor == Utilities.Anchor.BottomLeft) lastSegAnchor = Utilities.Anchor.TopLeft;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopCenter || this._mouse.Anchor == Utilities.Anchor.MidCenter || this._mouse.Anchor == Utilities.Anchor.BottomCenter) lastSegAnchor = Utilities.Anchor.TopCenter;
                                    if (this._mouse.Anchor == Utilities.Anchor.TopRight || this._mouse.Anchor == Utilities.Anchor.MidRight || this._mouse.Anchor == Utilities.Anchor.BottomRight) lastSegAnchor = Utilities.Anchor.TopRight;
                                    break;
                            }
                        }

                        App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 240, $"Move: End Anchor {lastSegAnchor}");

                        segmentCount = FCEUtil.MeasureDistance(srcBlock, srcAncr, lastSegBlock, lastSegAnchor);
                        // A measured length of 0 or −1 segments means there is nothing to extend,
                        // and the existing preview is left untouched.
                        if (segmentCount.Segments == -1 || segmentCount.Segments == 0)
                        {
                            this._mouse.InMove = false;
                        }
                        else
                        {
                            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 245, $"Move: Measured Distance as {segmentCount.Segments} Segments, bearing {segmentCount.Direction}");
                            // From here on, the bearing reported by the measurement is used in
                            // place of the direction chosen above.
                            deltaDir = segmentCount.Direction;
                            // The previous preview is copied before a fresh list replaces it. The
                            // copy is compared with the new line at the end so that only changed
                            // cells are redrawn.
                            tmpCunx = this._fceConnectors.CopyConnector(this._inProcessMouseLine);
                            this._inProcessMouseLine = new List<Segment>();
                            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 250,  $"Move: Resulting in a Straight Line from [{srcBlock.Row},{srcBlock.Col}] {srcAncr} " +
                                $" to [{lastSegBlock.Row},{lastSegBlock.Col}] {lastSegAnchor} bearing {deltaDir}");
                            FCEUtil.StraightLine(-1, this._cells, this._inProcessMouseLine, deltaDir, LineType.Normal, srcBlock, srcAncr, lastSegBlock, lastSegAnchor);

                            // Now see if our line bumps into a block or itself
                            // Start at Source anchor and go out
                            // A) See if we bumped into a block
                            int i = 0;
                            // Check A walks the new line from the source outward. A segment that
                            // stays inside one cell holding a block, with one of the listed anchor
                            // pairs, would cross into the block body. hit records the first such
                            // segment. A BottomLeft or BottomRight step to BottomCenter counts
                            // only at the root cell of a block more than one row tall.
                            int hit = -1;
                            int iCount = this._inProcessMouseLine.Count;
                            if (iCount > 0)
                            {
                                i = 0;
                                for (; i < iCount; i++)
                                {
                                    if (this._cells[this._inProcessMouseLine[i].Start.Address] != null &&
                                            this._cells[this._inProcessMouseLine[i].End.Address] != null &&
                                            this._inProcessMouseLine[i].Start.Address == this._inProcessMouseLine[i].End.Address &&
                                            this._cells[this._inProcessMouseLine[i].Start.Address].Block != null)
                                    {
                                        if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.BottomCenter && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.MidCenter)
                                        {
                                            hit = i;
                                            break;
                                        }
                                        else
                                        {
                                            if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.TopCenter && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BlockTop)
                                            {
                                                hit = i;
                                                break;
                                            }
                                            else
                                            {
                                                if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.MidRight && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BlockRight)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.MidLeft && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.MidCenter)
                                                    {
                                                        hit = i;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.BottomLeft && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BottomCenter)
                                                        {
                                                            if (this._cells[this._inProcessMouseLine[i].Start.Address].Block.Height > 1 && this._cells[this._inProcessMouseLine[i].Start.Address].IsRootCell)
                                                            {
                                                                hit = i;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.BottomRight && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BottomCenter)
                                                            {
                                                                if (this._cells[this._inProcessMouseLine[i].Start.Address].Block.Height > 1 && this._cells[this._inProcessMouseLine[i].Start.Address].IsRootCell)
                                                                {
                                                                    hit = i;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // In a non-root cell of a multi-row block, short steps
                                        // from a corner to the top or bottom centre also count as
                                        // entering the block. The bottom pairs apply only above
                                        // the block's last row, worked out as root row plus height
                                        // minus one.
                                        if (!this._cells[this._inProcessMouseLine[i].Start.Address].IsRootCell)
                                        {
                                            BlockAddress rootAddr = this._cells[this._inProcessMouseLine[i].Start.Address].RootCell.Address;
                                            if (rootAddr.Row + this._cells[rootAddr].Block.Height - 1 != this._cells[this._inProcessMouseLine[i].Start.Address].Address.Row)
                                            {
                                                if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.TopLeft && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.TopCenter)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                                else if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.TopRight && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.TopCenter)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                                else if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.BottomLeft && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BottomCenter)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                                else if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.BottomRight && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.BottomCenter)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                            }
                                        }
                                        // In the last row of a multi-row block only the top pairs
                                        // count, so a line may still run along the block's bottom
                                        // edge.
                                        if (!this._cells[this._inProcessMouseLine[i].Start.Address].IsRootCell)
                                        {
                                            BlockAddress rootAddr = this._cells[this._inProcessMouseLine[i].Start.Address].RootCell.Address;
                                            if (rootAddr.Row + this._cells[rootAddr].Block.Height - 1 == this._cells[this._inProcessMouseLine[i].Start.Address].Address.Row)
                                            {
                                                if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.TopLeft && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.TopCenter)
                                                {
                                                    hit = i;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (this._inProcessMouseLine[i].Start.Anchor == Utilities.Anchor.TopRight && this._inProcessMouseLine[i].End.Anchor == Utilities.Anchor.TopCenter)
                                                    {
                                                        hit = i;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The line is cut at the first blocked segment. Segment hit and
                            // everything after it are removed from the end backwards, so earlier
                            // indexes stay valid. Example: 5 segments with hit at 2 removes 4, 3
                            // and 2 and leaves 2. A hit at 0 empties the preview.
                            if (hit != -1)
                            {
                                App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 255, $"Move: Cutting off @ Segment {hit}, block in the way");
                                if (hit == 0)
                                {
                                    this._inProcessMouseLine = new List<Segment>();
                                    this._mouse.InMove = false;
                                }
                                else
                                {
                                    i = iCount - 1;
                                    for (; i >= hit; i--)
                                    {
                                        this._inProcessMouseLine.RemoveAt(i);
                                    }
                                }
                            }
                            // B) See if we bump into ourselves
                            hit = -1;
                            // Check B looks for a preview segment that is the exact reverse of a
                            // committed in-process segment, which would make the line double back
                            // on itself. The committed segments are scanned from the newest down
                            // to index 1.
                            int existingSegIndex = this._inProcessLine.Count - 1;
                            iCount = this._inProcessMouseLine.Count;
                            if (iCount > 0)
                            {
                                for (int j = existingSegIndex; j > 0 && hit == -1; j--)
                                {
                                    Segment inPLseg = this._inProcessLine[j];
                                    for (int k = 0; k < iCount; k++)
                                    {
                                        Segment mseg = this._inProcessMouseLine[k];
                                        if (mseg.End == inPLseg.Start && mseg.Start == inPLseg.End)
                                        {
                                            hit = k;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Trimmed the same way as for a blocked segment.
                            if (hit != -1)
                            {
                                App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 260, $"Move: Cutting off @ Segment {hit}, ran into the In Process Line");
                                if (hit == 0)
                                {
                                    this._inProcessMouseLine = new List<Segment>();
                                    this._mouse.InMove = false;
                                }
                                else
                                {
                                    i = iCount - 1;
                                    for (; i >= hit; i--)
                                    {
                                        this._inProcessMouseLine.RemoveAt(i);
                                    }
                                }
                            }
                            // C) See if we bump a permanent Segment that doesn't backtrack
                            hit = -1;
                            // Check C collects the distinct cells touched by the preview that
                            // already hold permanent segments. A preview segment with the same
                            // start and end as a permanent one but a different direction cuts the
                            // line there.
                            iCount = this._inProcessMouseLine.Count;
                            if (iCount > 0)
                            {
                                List<Cell> cellSegs = new List<Cell>();
                                foreach (Segment ms in this._inProcessMouseLine)
                                {
                                    if (!cellSegs.Contains(this._cells[ms.Start.Address]) && this._cells[ms.Start.Address].Segments.Count > 0) cellSegs.Add(this._cells[ms.Start.Address]);
                                    if (!cellSegs.Contains(this._cells[ms.End.Address]) && this._cells[ms.End.Address].Segments.Count > 0) cellSegs.Add(this._cells[ms.End.Address]);
                                }
                                foreach (Cell c in cellSegs)
                                {
                                    foreach (Segment cs in c.Segments)
                                    {
                                        for (i = 0; i < iCount; i++)
                                        {
                                            Segment ms = this._inProcessMouseLine[i];
                                            if (ms.Start.Address == cs.Start.Address && ms.End.Address == cs.End.Address && ms.Start == cs.Start && ms.End == cs.End && ms.Direction != cs.Direction)
                                            {
                                                hit = i;
                                                break;
                                            }
                                        }
                                        if (hit != -1) break;
                                    }
                                    // The two inner breaks leave only their own loops, so hit is
                                    // tested again to stop the outer scans once a match is found.
                                    if (hit != -1) break;
                                }
                            }
                            if (hit != -1)
                            {
                                App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 265, $"Move: Cutting off @ Segment {hit}, ran into a Permanent Line");
                                if (hit == 0)
                                {
                                    this._inProcessMouseLine = new List<Segment>();
                                    this._mouse.InMove = false;
                                }
                                else
                                {
                                    i = iCount - 1;
                                    for (; i >= hit; i--)
                                    {
                                        this._inProcessMouseLine.RemoveAt(i);
                                    }
                                }
                            }
                            // If the trimming left nothing to draw, the move is finished, though
                            // the old preview still has to be erased below.
                            if (this._inProcessMouseLine.Count == 0)
                            {
                                this._mouse.InMove = false;
                            }

                            this.AutoScrollInZone();

                            RedrawCellList cellsToRedraw = new RedrawCellList(this);
                            // When the first segment's direction changed or either line is empty,
                            // every cell of both the old and the new preview is queued for redraw.
                            // Otherwise, an equal length means the line is unchanged, and nothing
                            // is repainted.
                            if ((tmpCunx.Count > 0 && this._inProcessMouseLine.Count > 0 && tmpCunx[0].Direction != this._inProcessMouseLine[0].Direction) || tmpCunx.Count == 0 || this._inProcessMouseLine.Count == 0)
                            {
                                cellsToRedraw.Add(tmpCunx);
                                cellsToRedraw.Add(this._inProcessMouseLine);
                            }
                            else
                            {
                                if (tmpCunx.Count == this._inProcessMouseLine.Count)
                                {
                                    this._mouse.InMove = false;
                                    return;
                                }
                            }
                            List<Segment> moreCunx = null;
                            List<Segment> lessCunx = null;
                            // Do the Magic here
                            if (tmpCunx.Count > this._inProcessMouseLine.Count)
                            {
                                moreCunx = tmpCunx;
                                lessCunx = this._fceConnectors.CopyConnector(this._inProcessMouseLine);
                            }
                            else
                            {
                                moreCunx = this._fceConnectors.CopyConnector(this._inProcessMouseLine);
                                lessCunx = tmpCunx;
                            }
                            foreach (Segment s in lessCunx)
                            {
                                moreCunx.Remove(s);
                            }
                            foreach (Segment s in moreCunx)
                            {
                                cellsToRedraw.Add(s);
                            }
                            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 270, $"Move: Requesting Redraw of {cellsToRedraw.Count} Cells (Exiting)");
                            // The queued cells are repainted and the move is marked finished, so
                            // the next move event is processed.
                            cellsToRedraw.Redraw();
                            this._mouse.InMove = false;
                        }
                    }
                }
            }
        }
        #endregion ---------------------------------------------------------------------------------
    }
}
