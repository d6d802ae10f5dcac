using System;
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
        
        private void Mouse_Up(object sender, MouseEventArgs e)
        {
            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 40, $"Button Up: [{e.X},{e.Y}]");

            var offsetWidth = DrawingMetrics.CellSize.Width * this.FlowChartContainer.Zoom.sx;
            var offsetHeight = DrawingMetrics.CellSize.Height * this.FlowChartContainer.Zoom.sy;

            if (_mouse.ScrollTimer.Enabled)
                _mouse.ScrollTimer.Stop();

            CNote resizeNote = null;
            RedrawCellList RCL = null;

            switch (_mouse.DragMode)
            {
                case ObjectDragModes.None:

                    MouseClick_TrySelectConnector(e.Button != MouseButtons.Right);
                    break;

                case ObjectDragModes.ConnectorEdit:

                    // We already moved the connector when the mouse was moving
                    break;

                case ObjectDragModes.Selection:
                    
                    if (!_selection.SelRectP.Defined)
                    {
                        break;
                    }
                    _selection.SelRectP.Defined = false;
                    var SelRect = _selection.SelRectV.Selection;

                    // With Control held, the cells are added to the current selection.
                    if (!_keyDown[_key.Control])
                    {
                        // Give Selection a hard clear
                        Selection_Clear();
                    }

                    for (var r = 0; r < this.FlowChartContainer.NumberOfRows; r++)
                    {
                        for (var c = 0; c < this.FlowChartContainer.NumberOfCols; c++)
                        {
                            var cellRectangle = new RectangleF((float)c * DrawingMetrics.CellSize.Width, (float)r * DrawingMetrics.CellSize.Height, DrawingMetrics.CellSize.Width, DrawingMetrics.CellSize.Height);


                            if (cellRectangle.IntersectsWith(Rectangle.Ceiling(SelRect)))
                            {
                                if (_cells.ContainsBlock(r, c) || _cells.ContainsSegments(r, c) || _cells.ContainsNote(r, c))
                                {
                                    Selection_AddCell(new BlockAddress(r, c), IsControlKeyDown);
                                }
                            }
                        }
                    }

                    this.Cursor = Cursors.Default;
                    _cursorType = CursorTypes.Default;
                    this.Invalidate(RedrawModes.ViewPort);

                    break;

                case ObjectDragModes.SelectionMove:

                    var p = this.PointToScreen(new Point(e.X, e.Y));
                    // Move only after a real drag: the screen position must differ from the drag
                    // start by more than a third of a zoomed cell on either axis. With a 90-wide
                    // cell at zoom 1.5, the zoomed width is 135 and the threshold is 45 pixels.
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

                    // An empty rectangle means no resize took place, so nothing is recorded or
                    // redrawn.
                    if (_resizeNoteRect == Rectangle.Empty)
                    {
                        break;
                    }
                    resizeNote = _flowchart.FindNote(_selection.NoteIDs[0]);
                    // The note is added before and after the resize so that both its old and new
                    // areas are redrawn.
                    RCL = new RedrawCellList(this);
                    RCL.Add(resizeNote);

                    // This is recorded before LayoutRect changes, so the undo step is taken while
                    // the note still has its old layout.
                    _recorder.Start(RecorderOperationTypes.Resize, FlowChart_Resources.UnDo_Item_Note);
                    _recorder.RecordNoteStep(RecorderStepActions.Change, _selection.NoteIDs[0], resizeNote);
                    _recorder.Stop();

                    // Drawing the same reversible frame a second time removes it from the screen.
                    ControlPaint.DrawReversibleFrame(_resizeNoteRect, _drawingCache.DesignerBrush.Color, FrameStyle.Thick);
                    // The position shifts by the raw pixel delta, but the size is divided by zoom.
                    // A 300-pixel-wide frame at zoom 1.5 becomes width 200.
                    resizeNote.LayoutRect = new RectangleF(resizeNote.LayoutRect.X + (_resizeNoteRect.X - _resizeNoteStartRect.X), resizeNote.LayoutRect.Y + (_resizeNoteRect.Y - _resizeNoteStartRect.Y), _resizeNoteRect.Width / this.FlowChartContainer.Zoom.sx, _resizeNoteRect.Height / this.FlowChartContainer.Zoom.sy);
                    resizeNote.ChangesMade = true;
                    _resizeNoteRect = Rectangle.Empty;
                    _mouse.DragMode = ObjectDragModes.None;

                    var tbLines = Layout_Note(resizeNote);
                    // Remove first so that Add never meets an existing key for this note.
                    _cells[resizeNote.Address].Notes.Remove(resizeNote.ID);
                    _cells[resizeNote.Address].Notes.Add(resizeNote.ID, tbLines);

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

        private bool Mouse_IsOverHotZone()
        {
            var result = false;

            if (_mouse.InsideBlock)
            {
                if (!_cells.IsEmpty(_mouse.Row, _mouse.Col))
                {
                    // A block may span several cells, and the hot zone is read from its root cell.
                    var baBlock = _cells[_mouse.Row, _mouse.Col].IsRootCell ?
                        new BlockAddress(_mouse.Row, _mouse.Col) :
                        _cells[_mouse.Row, _mouse.Col].RootCell.Address;

                    if (!(_cells[baBlock].HotZone == Anchor.None))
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
