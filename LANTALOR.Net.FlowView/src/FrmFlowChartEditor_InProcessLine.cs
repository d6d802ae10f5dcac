/*
 * Grows, trims and cancels the connector line that the user is drawing across the editor's cell
 * grid, one anchor-to-anchor segment at a time. IPL_NextSegment maps a start anchor and a
 * direction to the next anchor. It moves into the neighbouring cell when a step crosses a cell
 * edge, and it refuses moves that break block rules. IPL_ExtendByOne checks that segment against
 * the line and the cells it touches, appends it to _inProcessLine and advances
 * _inProcessSegmentStart to its end. IPL_Continue reacts to the block anchor under the mouse by
 * taking one direct step, handing off to IPL_AutoRoute, or replaying the pending
 * _inProcessMouseLine segments. IPL_ResetSegment pops the last segment and IPL_Reset discards the
 * whole line; the methods share state through _inProcessLine, _inProcessMouseLine,
 * _inProcessSegmentStart, _direction and _iplError.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using System.Windows.Forms;
using AnchorPoint = LANTALOR.Net.Utilities.Anchor;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor
    {
        /// <summary>
        /// Carries the line being drawn towards the block anchor under the mouse. Only BlockTop and
        /// BlockLeft can be entered; BlockRight and BlockBottom end in a warning or a silent
        /// return. When _inProcessMouseLine is empty it takes a single measured step or defers to
        /// IPL_AutoRoute. Otherwise it may add a final step into the block and then replays the
        /// mouse line through IPL_ExtendByOne, stopping at the first error. For any other anchor
        /// the switch does nothing and only the replay below runs.
        /// </summary>
        private void IPL_Continue()
        {
            string startError = string.Empty;
            // temp receives the last pending mouse segment in the BlockTop and BlockLeft cases.
            Segment temp = Segment.Empty;

            switch (_mouse.Anchor)
            {
                case AnchorPoint.BlockTop:
                    // A block that refuses incoming connections ends the call silently, before any
                    // loop-back, measuring or routing is attempted.
                    if (_cells[_mouse.Row, _mouse.Col].Block.IncomingConnectionsAllowed == false) return;

                    // With no pending mouse segments, the connection has to be made directly from
                    // the current start point.
                    if (_inProcessMouseLine.Count == 0)
                    {
                        // Loop-back case: the start point is the MidRight anchor of a
                        // two-destination block in the same cell the mouse is over, and either
                        // nothing is committed yet or the line began at that cell. The partial
                        // line is dropped and _direction becomes None, which makes IPL_ExtendByOne
                        // build one LoopBack segment from BlockRight to BlockTop of that cell.
                        if (_cells.ContainsBlock(_inProcessSegmentStart.Address) &&
                            _cells[_inProcessSegmentStart.Address].Block is CTwoDestinationBlock &&
                            _inProcessSegmentStart.Anchor == AnchorPoint.MidRight &&
                            _inProcessSegmentStart.Address.Row == _mouse.Row &&
                            _inProcessSegmentStart.Address.Col == _mouse.Col &&
                            (_inProcessLine.Count == 0 || _inProcessSegmentStart.Address == _inProcessLine[0].Start.Address))
                        {
                            _inProcessLine.Clear();
                            _direction = Directions.None;
                            // paintFlag is false in this call, so the explicit viewport
                            // invalidation that follows does the repaint.
                            IPL_ExtendByOne(false, true, true, false, true);
                            Invalidate(RedrawModes.ViewPort);
                            return;
                        }

                        // The step is measured from the end of the last committed segment, or from
                        // the start point when nothing has been committed yet.
                        SegmentPoint temp2 = null;
                        if (_inProcessLine.Count == 0)
                        {
                            temp2 = _inProcessSegmentStart;
                        }
                        else
                        {
                            temp2 = _inProcessLine[_inProcessLine.Count - 1].End;
                        }

                        Measurement measurement = FCEUtil.MeasureDistance(temp2.Address, temp2.Anchor, new BlockAddress(_mouse.Row, _mouse.Col), _mouse.Anchor);
                        // A count of -1 or more than one segment means a single step cannot reach
                        // the block anchor, so IPL_AutoRoute takes over. Any other count uses the
                        // measured direction for exactly one IPL_ExtendByOne call.
                        if (measurement.Segments == -1 || measurement.Segments > 1)
                        {
                            IPL_AutoRoute();
                            return;
                        }

                        _direction = measurement.Direction;
                        // Painting, connecting and recording are on, errors are shown, and
                        // ingnoreSelectionFlag is false, so every block check in IPL_NextSegment
                        // applies.
                        IPL_ExtendByOne(true, true, true, false, true);

                        return;
                    }

                    // Only the last pending mouse segment matters. It must already stop at
                    // TopCenter, heading Down, in the very cell the mouse is over, and that cell
                    // must hold a block.
                    temp = _inProcessMouseLine[_inProcessMouseLine.Count - 1];
                    if (temp.End.Anchor == AnchorPoint.TopCenter &&
                        temp.Direction == Directions.Down &&
                        _cells[temp.End.Address] != null &&
                        _cells[temp.End.Address].Block != null && (_mouse.Row == temp.End.Address.Row && _mouse.Col == temp.End.Address.Col))
                    {
                        // Adds the final step from TopCenter into the block's top anchor in the
                        // same cell, keeping the Down direction. A mouse line of any other shape
                        // is rerouted instead.
                        _inProcessMouseLine.Add(new Segment(
                            new SegmentPoint(false, false, temp.End.Anchor, temp.End.Address),
                            new SegmentPoint(false, false, _mouse.Anchor, temp.End.Address),
                            LineType.Normal, temp.Direction));
                    }
                    else
                    {
                        IPL_AutoRoute();
                        return;
                    }

                    // Falls through to the replay below the switch, which now includes the step
                    // just added.
                    break;

                case AnchorPoint.BlockRight:
                    if (_cells[_mouse.Row, _mouse.Col].Block.IncomingConnectionsAllowed == false) return;

                    // Once the incoming check passes, every path through BlockRight ends in a
                    // warning and a return. A decision block, a compare block and any other block
                    // each get their own message, and no segment is added.
                    if (_cells[_mouse.Row, _mouse.Col].Block.Type == BlockType.Decision)
                    {
                        startError = FlowChart_Resources.Error_InProcessLine_ToBlockGeneric;

                        MessageBox.Show(startError, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }
                    if (_cells[_mouse.Row, _mouse.Col].Block.Type == BlockType.Compare)
                    {
                        startError = FlowChart_Resources.Error_InProcessLine_ToCompareNo_Lantalor;
                        MessageBox.Show(startError, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        startError = FlowChart_Resources.Error_NoConnectionRightSide_Lantalor;
                        MessageBox.Show(startError, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                case AnchorPoint.BlockLeft:
                    if (_cells[_mouse.Row, _mouse.Col].Block.IncomingConnectionsAllowed == false) return;
                    // Same flow as BlockTop, without the loop-back case: one measured step, or
                    // auto-routing when a single step is not enough.
                    if (_inProcessMouseLine.Count == 0)
                    {
                        // The measuring point is chosen as in BlockTop: the end of the last
                        // committed segment, or the start point.
                        SegmentPoint temp2 = null;
                        if (_inProcessLine.Count == 0)
                        {
                            temp2 = _inProcessSegmentStart;
                        }
                        else
                        {
                            temp2 = _inProcessLine[_inProcessLine.Count - 1].End;
                        }

                        Measurement measurement = FCEUtil.MeasureDistance(temp2.Address, temp2.Anchor, new BlockAddress(_mouse.Row, _mouse.Col), _mouse.Anchor);
                        if (measurement.Segments == -1 || measurement.Segments > 1)
                        {
                            IPL_AutoRoute();
                            return;
                        }

                        _direction = measurement.Direction;
                        IPL_ExtendByOne(true, true, true, false, true);
                        return;
                    }
                    // The last mouse segment must end at MidLeft moving Right in the mouse's cell,
                    // which is the horizontal counterpart of the BlockTop test.
                    temp = _inProcessMouseLine[_inProcessMouseLine.Count - 1];
                    if (temp.End.Anchor == AnchorPoint.MidLeft && temp.Direction == Directions.Right &&
                        _cells[temp.End.Address] != null &&
                        _cells[temp.End.Address].Block != null && (_mouse.Row == temp.End.Address.Row && _mouse.Col == temp.End.Address.Col))
                    {
                        // Adds the step from MidLeft into the block's left anchor of that cell,
                        // keeping the Right direction.
                        _inProcessMouseLine.Add(new Segment(
                            new SegmentPoint(false, false, temp.End.Anchor, temp.End.Address),
                            new SegmentPoint(false, false, _mouse.Anchor, temp.End.Address),
                            LineType.Normal, temp.Direction));
                    }
                    else
                    {
                        IPL_AutoRoute();
                        return;
                    }

                    break;

                case AnchorPoint.BlockBottom:
                    if (_cells[_mouse.Row, _mouse.Col].Block.IncomingConnectionsAllowed == false) return;
                    // The bottom of a block is refused as the end of a line, with a warning about
                    // outgoing connections, once the incoming check passes.
                    MessageBox.Show(FlowChart_Resources.Error_InProcessLineToOutgoingConnection,
                                            FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
            }

            // This point is reached after BlockTop or BlockLeft added a final step, or for any
            // anchor the switch does not handle. An empty mouse line leaves nothing to replay.
            if (_inProcessMouseLine.Count == 0) return;

            // Every replayed step moves in _direction, which is taken from the first pending
            // segment and is not changed by IPL_ExtendByOne inside the loop.
            _direction = _inProcessMouseLine[0].Direction;

            //-- Extend the line.
            Segment[] segments = new Segment[_inProcessMouseLine.Count];
            // The pending segments are copied out and the field is replaced by a fresh list before
            // replaying; the array length sets how many steps are tried. For example, three
            // pending segments allow up to three IPL_ExtendByOne calls, each continuing from the
            // _inProcessSegmentStart left by the one before.
            _inProcessMouseLine.CopyTo(segments);
            _inProcessMouseLine = new List<Segment>();
            for (int segment = 0; segment <= segments.GetUpperBound(0); segment++)
            {
                // paintFlag is false, so no per-step scrolling or cell redraws happen; the single
                // Invalidate after the loop repaints the viewport. A failed step sets _iplError
                // and ends the loop, leaving the line as far as it got.
                IPL_ExtendByOne(false, true, true, false, true);
                if (_iplError) break;
            }
            Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Undoes the most recent committed segment. With no committed segments it instead leaves
        /// connect mode and clears the start point, which ends the drawing. Otherwise the removed
        /// segment's start becomes the start point again, so the next IPL_ExtendByOne repeats the
        /// step from there.
        /// </summary>
        private void IPL_ResetSegment(bool paintFlag)
        {
            //If IPL is not currently active.
            if (_inProcessLine.Count == 0)
            {
                //-- Reset the mode.
                _connectMode = ConnectModes.None;

                //-- Clear the start point.
                _inProcessSegmentStart.Anchor = AnchorPoint.None;
                _inProcessSegmentStart.Address = BlockAddress.None;

                if (paintFlag) Invalidate(RedrawModes.ViewPort);

                return;
            }

            // The segment is read before RemoveAt so that its start point and both cells are still
            // known for the hop-over toggling and the redraw.
            Segment currentSegment = _inProcessLine[_inProcessLine.Count - 1];
            _inProcessSegmentStart = currentSegment.Start;
            _inProcessLine.RemoveAt(_inProcessLine.Count - 1);
            // Scrolls the view by the restored start point's cell.
            FlowChartContainer.SetTopCell(_inProcessSegmentStart.Address);

            //-- Toggle the hop-overs.
            IPL_ToggleCrossOver(currentSegment, _inProcessLine, false);
            // Both calls pass false, undoing the hop-over marks that IPL_ExtendByOne set with the
            // same two calls and true when this segment was added.
            IPL_ToggleCrossOver(currentSegment, false);

            if (paintFlag)
            {
                RedrawCellList redrawCells = new RedrawCellList(this);
                // Any pending mouse line is included in the redraw along with the removed
                // segment's cells.
                if (_inProcessMouseLine.Count > 0) redrawCells.Add(_inProcessMouseLine);

                // A segment that stayed inside one cell needs one redraw; one that crossed a cell
                // edge touches two cells, and both are redrawn. For example, TopRight of (2,4) to
                // TopLeft of (2,5) redraws both cells.
                if (_inProcessSegmentStart.Address == currentSegment.End.Address)
                {
                    redrawCells.Add(_inProcessSegmentStart.Address);
                }
                else
                {
                    redrawCells.Add(_inProcessSegmentStart.Address);
                    redrawCells.Add(currentSegment.End.Address);
                }

                redrawCells.Redraw();
            }
        }

        /// <summary>
        /// Abandons the line being drawn. It leaves connect mode, clears the start point and both
        /// segment lists, removes cells left with no block and no segments, repaints the cells the
        /// line covered, scrolls back to where it began and reports the cancellation in the host's
        /// status.
        /// </summary>
        private void IPL_Reset()
        {
            //-- Reset the mode.
            _connectMode = ConnectModes.None;

            //-- Clear the start point.
            _inProcessSegmentStart = new SegmentPoint();
            _inProcessSegmentStart.Anchor = AnchorPoint.None;

            // The affected cells must be collected before the lists are replaced below, because
            // afterwards the segments are gone and their addresses cannot be found.
            RedrawCellList redrawCells = new RedrawCellList(this);
            redrawCells.Add(_inProcessLine);
            redrawCells.Add(_inProcessMouseLine);

            //Corners and Hop-Overs require a full blown redraw to get them right...	    
            ResetCornersAndHopOvers();

            //-- downgrade the root cell's hotzone
            Cell rootCell = null;
            // The root is the cell where the first committed segment started. With no committed
            // segments there is no root, so no HotZone is cleared and no scroll happens at the
            // end.
            if (_inProcessLine.Count > 0)
            {
                rootCell = _cells[_inProcessLine[0].Start.Address];
                rootCell.HotZone = AnchorPoint.None;
            }

            //-- Delete the used segments.
            _inProcessLine = new List<Segment>();
            _inProcessMouseLine = new List<Segment>();

            //-- Delete any cell that is empty.
            foreach (BlockAddress address in redrawCells)
            {
                // A cell is removed only when it exists and has neither a block nor any segments,
                // so cells still holding a block or other segments stay.
                if (_cells[address] != null && _cells[address].Block == null && _cells[address].Segments.Count == 0)
                {
                    _cells[address] = null;
                }
            }

            // The redraw runs after the deletions, so removed cells are painted as they are left.
            redrawCells.Redraw();

            // Scrolls the view back to the cell where the abandoned line began.
            if (rootCell != null) FlowChartContainer.SetTopCell(rootCell.Address);

            _host.Status = FlowChart_Resources.Status_InProcessLineCancel;
        }

        /// <summary>
        /// Computes the one-step segment from a start anchor in a direction without changing the
        /// line. Cells use nine anchors named Top/Mid/Bottom by Left/Center/Right; a step moves to
        /// the neighbouring anchor, and a step across a cell edge lands on the facing anchor of the
        /// adjacent cell. Reaching the grid edge returns Segment.Empty without a message, while a
        /// refused block move also sets _iplError and may show the reason.
        /// </summary>
        private Segment IPL_NextSegment(SegmentPoint segmentStartPoint, Directions direction,
            bool displayErrors, bool ignoreSelectionFlag)
        {
            // Besides the assertion, an empty start point also returns Segment.Empty.
            App.DebugAssert(!segmentStartPoint.IsEmpty(), "!startPoint.IsEmpty()");
            if (segmentStartPoint.IsEmpty()) return Segment.Empty;

            // Only the four compass directions are expected here; IPL_ExtendByOne handles
            // Directions.None itself and never passes it on.
            App.DebugAssert(direction == Directions.Up | direction == Directions.Down |
                            direction == Directions.Left | direction == Directions.Right, "Direction == Up|Down|Left|Right");

            string error = string.Empty;
            // end starts blank and is filled in by the case that matches the start anchor and
            // direction.
            SegmentPoint end = new SegmentPoint();
            switch (segmentStartPoint.Anchor)
            {
                //If the segment starts at the top-left corner.
                case AnchorPoint.TopLeft:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.BottomLeft;
                            // Moving up from the top-left corner crosses into the cell above and
                            // lands on its BottomLeft. Row 0 has no cell above, so the step ends
                            // in an empty segment with no error.
                            if (segmentStartPoint.Address.Row == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row - 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.MidLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.TopRight;
                            if (segmentStartPoint.Address.Col == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row,
                                segmentStartPoint.Address.Col - 1).Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            // Moving right along the top edge reaches TopCenter of the same cell.
                            end.Anchor = AnchorPoint.TopCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.                   
                            BlockAddress rootCellAddress = FCEUtil.GetRootCellAddress(_cells, segmentStartPoint.Address);
                            // When the cell holds a block that is not selected and the selection
                            // is not ignored, the top edge may only be reached on the block's root
                            // cell. For a block that spans several cells, reaching TopCenter of a
                            // cell other than its root is refused with the multi-cell message.
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && !ignoreSelectionFlag && !_selection.HasBlock(rootCellAddress))
                            {
                                if (rootCellAddress != end.Address)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_MultiCellBlockConnect,
                                        FCEUtil.BlockTitle(_cells[rootCellAddress].Block.Type));
                                    goto Done;
                                }
                            }
                            break;
                    }
                    break;

                //If the segment starts at the top.
                case AnchorPoint.TopCenter:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.BottomCenter;
                            // Row 0 again stops the upward step without an error.
                            if (segmentStartPoint.Address.Row == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row - 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            // Moving down from TopCenter enters the middle of the cell, which is
                            // an entry through the top of any block there.
                            end.Anchor = AnchorPoint.MidCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.            
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && (!ignoreSelectionFlag || !_selection.HasBlock(end.Address)))
                            {
                                if (_cells[end.Address].Block.IncomingConnectionsAllowed == false)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_NoConnection,
                                        FCEUtil.BlockTitle(_cells[end.Address].Block.Type));
                                    goto Done;
                                }
                                else
                                {
                                    end.Anchor = AnchorPoint.BlockTop;
                                    end.End = true;
                                }
                            }
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            // Horizontal moves along the top edge stay inside the same cell.
                            end.Anchor = AnchorPoint.TopLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.TopRight;
                            end.Address = segmentStartPoint.Address;
                            break;
                    }
                    break;

                //If the segment starts at the top-right corner.
                case AnchorPoint.TopRight:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.BottomRight;
                            if (segmentStartPoint.Address.Row == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row - 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.MidRight;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            // Mirror of the TopLeft case: moving left along the top edge reaches
                            // TopCenter and meets the same root-cell rule.
                            end.Anchor = AnchorPoint.TopCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.                   
                            BlockAddress rootCellAddress = FCEUtil.GetRootCellAddress(_cells, segmentStartPoint.Address);
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && !ignoreSelectionFlag && !_selection.HasBlock(rootCellAddress))
                            {
                                if (rootCellAddress != end.Address)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_MultiCellBlockConnect,
                                        FCEUtil.BlockTitle(_cells[rootCellAddress].Block.Type));
                                    goto Done;
                                }
                            }
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.TopLeft;
                            // The last column has no cell to the right, so the step stops without
                            // an error; otherwise it lands on TopLeft of the next cell. For
                            // example, TopRight of (3,5) moving Right ends at TopLeft of (3,6).
                            if (segmentStartPoint.Address.Col == FlowChartContainer.NumberOfCols - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row, segmentStartPoint.Address.Col + 1).Address;
                            break;
                    }
                    break;

                //If the segment starts on the right.
                case AnchorPoint.MidRight:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.TopRight;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.BottomRight;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            // Moving left from MidRight would enter a block through its right
                            // side. That is refused with the generic message unless the selection
                            // is ignored or the block is selected.
                            end.Anchor = AnchorPoint.MidCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.                   
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && !ignoreSelectionFlag && !_selection.HasBlock(segmentStartPoint.Address))
                            {
                                error = FlowChart_Resources.Error_InProcessLine_ToBlockGeneric;
                                goto Done;
                            }
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.MidLeft;
                            if (segmentStartPoint.Address.Col == FlowChartContainer.NumberOfCols - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row, segmentStartPoint.Address.Col + 1).Address;
                            break;
                    }
                    break;

                //If the segment starts at the decision right corner.
                case AnchorPoint.BlockRight:
                    // BlockRight is only left by moving Right, which reaches MidRight of the same
                    // cell.
                    App.DebugAssert(direction == Directions.Right, "direction == Directions.Right");
                    if (direction == Directions.Right)
                    {
                        end.Anchor = AnchorPoint.MidRight;
                        end.Address = segmentStartPoint.Address;
                    }
                    break;

                //If the segment starts at the decision left corner.
                case AnchorPoint.BlockRightBottom:
                    // BlockRightBottom is likewise only left by moving Right, which reaches
                    // BottomRight of the same cell.
                    App.DebugAssert(direction == Directions.Right, "direction == Directions.Right");
                    if (direction == Directions.Right)
                    {
                        end.Anchor = AnchorPoint.BottomRight;
                        end.Address = segmentStartPoint.Address;
                    }
                    break;

                //If the segment starts at the bottom-right corner.
                case AnchorPoint.BottomRight:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.MidRight;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.TopRight;
                            // Moving down from the last row (MaxNumberRows - 1) stops without an
                            // error; otherwise the step lands on TopRight of the cell below.
                            if (segmentStartPoint.Address.Row == App.Product.MaxNumberRows - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row + 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.BottomCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.  
                            BlockAddress lastCellAddress = FCEUtil.GetLastCellAddress(_cells, segmentStartPoint.Address);
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && !ignoreSelectionFlag && !_selection.HasBlock(lastCellAddress))
                            {
                                if (lastCellAddress != end.Address)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_MultiCellBlockConnect,
                                        FCEUtil.BlockTitle(_cells[lastCellAddress].Block.Type));
                                    goto Done;
                                }
                            }
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.BottomLeft;
                            if (segmentStartPoint.Address.Col == FlowChartContainer.NumberOfCols - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row, segmentStartPoint.Address.Col + 1).Address;
                            break;
                    }
                    break;

                //If the segment starts at the bottom.
                case AnchorPoint.BottomCenter:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            // Moving up from BottomCenter enters a block from below. That is
                            // refused with the outgoing-connection message unless the selection is
                            // ignored or the start cell's block is selected.
                            end.Anchor = AnchorPoint.MidCenter;
                            end.Address = segmentStartPoint.Address;

                            if (_cells.ContainsBlock(end.Address) && !ignoreSelectionFlag && !_selection.HasBlock(segmentStartPoint.Address))
                            {
                                error = FlowChart_Resources.Error_InProcessLineToOutgoingConnection;
                                goto Done;
                            }
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            // end.Anchor is set before the row test, but on the last row the Done
                            // path returns Segment.Empty, so that anchor is not used.
                            end.Anchor = AnchorPoint.TopCenter;

                            if (segmentStartPoint.Address.Row == App.Product.MaxNumberRows - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row + 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.BottomLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.BottomRight;
                            end.Address = segmentStartPoint.Address;
                            break;
                    }

                    break;

                //If the segment starts at the bottom-left corner.
                case AnchorPoint.BottomLeft:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.MidLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.TopLeft;
                            if (segmentStartPoint.Address.Row == App.Product.MaxNumberRows - 1) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row + 1, segmentStartPoint.Address.Col).Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.BottomRight;
                            if (segmentStartPoint.Address.Col == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row, segmentStartPoint.Address.Col - 1).Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.BottomCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.  
                            BlockAddress lastCellAddress = FCEUtil.GetLastCellAddress(_cells, segmentStartPoint.Address);
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && !ignoreSelectionFlag && !_selection.HasBlock(lastCellAddress))
                            {
                                if (lastCellAddress != end.Address)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_MultiCellBlockConnect,
                                        FCEUtil.BlockTitle(_cells[lastCellAddress].Block.Type));
                                    goto Done;
                                }
                            }
                            break;
                    }

                    break;

                //If the segment starts on the left.
                case AnchorPoint.MidLeft:
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.TopLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.BottomLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.MidRight;
                            // Moving left from MidLeft crosses into the cell to the left and lands
                            // on its MidRight; column 0 stops the step without an error.
                            if (segmentStartPoint.Address.Col == 0) { goto Done; }
                            end.Address = _cells.GetCell(segmentStartPoint.Address.Row, segmentStartPoint.Address.Col - 1).Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            // Entering the middle from the left is an entry through a block's left
                            // side. It uses the same accept-or-refuse rule as the TopCenter-down
                            // case, and success yields BlockLeft marked End.
                            end.Anchor = AnchorPoint.MidCenter;
                            end.Address = segmentStartPoint.Address;

                            //-- If trying to connect to a block.            
                            if (_cells.ContainsBlock(segmentStartPoint.Address) && (!ignoreSelectionFlag || !_selection.HasBlock(end.Address)))
                            {
                                if (_cells[end.Address].Block.IncomingConnectionsAllowed == false)
                                {
                                    error = string.Format(FlowChart_Resources.Error_InProcessLine_NoConnection,
                                        FCEUtil.BlockTitle(_cells[end.Address].Block.Type));
                                    goto Done;
                                }
                                else
                                {
                                    end.Anchor = AnchorPoint.BlockLeft;
                                    end.End = true;
                                }
                            }
                            break;
                    }
                    break;


                //If the segment starts in the center.
                case AnchorPoint.MidCenter:
                    // From the centre, each direction reaches the matching mid-edge anchor of the
                    // same cell, with no block checks.
                    switch (direction)
                    {
                        //Segment is moving up.
                        case Directions.Up:
                            end.Anchor = AnchorPoint.TopCenter;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving down.
                        case Directions.Down:
                            end.Anchor = AnchorPoint.BottomCenter;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving left.
                        case Directions.Left:
                            end.Anchor = AnchorPoint.MidLeft;
                            end.Address = segmentStartPoint.Address;
                            break;

                        //Segment is moving right.
                        case Directions.Right:
                            end.Anchor = AnchorPoint.MidRight;
                            end.Address = segmentStartPoint.Address;
                            break;
                    }
                    break;
            }

            // The result runs from a new SegmentPoint built from the start to one built from end,
            // as a Normal line in the requested direction.
            return new Segment(new SegmentPoint(segmentStartPoint), new SegmentPoint(end), LineType.Normal, direction);

        // Every refusal jumps here. Grid-edge jumps leave error empty, so they return
        // Segment.Empty without touching _iplError; only block-rule refusals set the flag and,
        // when asked, show the message.
        Done:
            if (error != string.Empty)
            {
                _iplError = true;
                if (displayErrors)
                {
                    MessageBox.Show(error, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return Segment.Empty;
        }

        /// <summary>
        /// Commits one more segment in _direction from _inProcessSegmentStart. paintFlag controls
        /// scrolling and cell redraws, and connectFlag and recordFlag go to IPL_CompleteConnection.
        /// ingnoreSelectionFlag goes to IPL_NextSegment, and displayErrorFlag governs its messages
        /// and the overlay warnings here. On success the segment is appended and the start point
        /// moves to its end. Refusals set _iplError and return without appending, except the
        /// grid-edge test, which returns silently.
        /// </summary>
        private void IPL_ExtendByOne(bool paintFlag, bool connectFlag, bool recordFlag, bool ingnoreSelectionFlag, bool displayErrorFlag)
        {
            Segment nextSegment;
            //-- Connected to the right-hand corner of a decision.
            if (_direction == Directions.None)
            {
                // Directions.None is the loop-back request from IPL_Continue. It builds a single
                // LoopBack segment from the block's right corner to its top in the same cell, with
                // no validation, hop-over, corner or scroll handling.
                _iplError = false;
                nextSegment = new Segment(new SegmentPoint(true, false, AnchorPoint.BlockRight, _inProcessSegmentStart.Address),
                    new SegmentPoint(false, true, AnchorPoint.BlockTop, _inProcessSegmentStart.Address),
                    LineType.LoopBack, Directions.None);
                _iplError = false;
            }
            else
            {
                // A step off the outer edge of the grid is dropped before IPL_NextSegment is
                // called, and _iplError keeps its earlier value. For example, moving Up from any
                // Top anchor in row 0 returns here.
                if ((_direction == Directions.Up && FCEUtil.OnTheTop(_inProcessSegmentStart.Anchor) && _inProcessSegmentStart.Address.Row == 0) ||
                    (_direction == Directions.Down && FCEUtil.OnTheBottom(_inProcessSegmentStart.Anchor) &&
                        _inProcessSegmentStart.Address.Row == App.Product.MaxRowIndex) ||
                    (_direction == Directions.Left && FCEUtil.OnTheLeft(_inProcessSegmentStart.Anchor) && _inProcessSegmentStart.Address.Col == 0) ||
                    (_direction == Directions.Right && FCEUtil.OnTheRight(_inProcessSegmentStart.Anchor) &&
                        _inProcessSegmentStart.Address.Col == App.Product.MaxColIndex))
                {
                    return;
                }

                // The flag is cleared first so that a true value left by an earlier call does not
                // count as a failure of this step.
                _iplError = false;
                nextSegment = IPL_NextSegment(_inProcessSegmentStart, _direction, displayErrorFlag, ingnoreSelectionFlag);
                // Segment.Empty covers both a refused block move and a grid edge inside
                // IPL_NextSegment; both count as an error here.
                if (nextSegment == Segment.Empty)
                {
                    _iplError = true;
                    return;
                }

                //-- Toggle any hop-overs created.
                IPL_ToggleCrossOver(nextSegment, true);
                IPL_ToggleCrossOver(nextSegment, _inProcessLine, true);

                //-- Check for overlapping segment.
                foreach (Segment checkSegment in _inProcessLine)
                {
                    //-- If this is an overlay, don't mark the end point as a corner.
                    if (checkSegment.Start == nextSegment.Start &&
                        checkSegment.End == nextSegment.End &&
                        checkSegment.Direction == nextSegment.Direction)
                    {
                        nextSegment.Overlay = true;
                    }

                    if (checkSegment.End == nextSegment.Start && checkSegment.Start == nextSegment.End)
                    {
                        if (displayErrorFlag)
                        {
                            MessageBox.Show(FlowChart_Resources.Error_InProcessLineOverlay, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        _iplError = true;
                        return;
                    }
                }
                // The same two tests then run against the segments stored in the start cell and
                // then in the end cell. A reversal found there is refused with the general
                // line-overlay message instead of the in-process one.
                foreach (Segment checkSegment in _cells[nextSegment.Start.Address].Segments)
                {
                    //-- If this is an overlay, don't mark the end point as a corner.
                    if (checkSegment.Start == nextSegment.Start &&
                        checkSegment.End == nextSegment.End &&
                        checkSegment.Direction == nextSegment.Direction)
                    {
                        nextSegment.Overlay = true;
                    }
                    if (checkSegment.End == nextSegment.Start && checkSegment.Start == nextSegment.End)
                    {
                        if (displayErrorFlag)
                        {
                            MessageBox.Show(FlowChart_Resources.Error_LineOverlay, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        _iplError = true;
                        return;
                    }
                }
                foreach (Segment checkSegment in _cells[nextSegment.End.Address].Segments)
                {
                    //-- If this is an overlay, don't mark the end point as a corner.
                    if (checkSegment.Start == nextSegment.Start &&
                        checkSegment.End == nextSegment.End &&
                        checkSegment.Direction == nextSegment.Direction)
                    {
                        nextSegment.Overlay = true;
                    }
                    if (checkSegment.End == nextSegment.Start && checkSegment.Start == nextSegment.End)
                    {
                        if (displayErrorFlag)
                        {
                            MessageBox.Show(FlowChart_Resources.Error_LineOverlay, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        _iplError = true;
                        return;
                    }
                }

                //-- Mark the segment as a corner.
                if (_inProcessLine.Count > 0 && nextSegment.Direction != _inProcessLine[_inProcessLine.Count - 1].Direction)
                {
                    nextSegment.Start.Corner = true;
                    _inProcessLine[_inProcessLine.Count - 1].End.Corner = true;
                    _inProcessLine[_inProcessLine.Count - 1].End.CrossOver = false;
                }

                // Only the axis of movement is scrolled, so the view follows the new end cell.
                if (paintFlag)
                {
                    //-- Scroll vertically, if needed.
                    if (nextSegment.Direction == Directions.Down || nextSegment.Direction == Directions.Up)
                    {
                        FlowChartContainer.ScrollVertical(false, nextSegment.End.Address);
                    }

                    //-- Scroll horizontally, if needed.
                    if (nextSegment.Direction == Directions.Right || nextSegment.Direction == Directions.Left)
                    {
                        FlowChartContainer.ScrollHorizontal(false, nextSegment.End.Address);
                    }
                }
            }

            // Appending and moving the start point happen on every successful path, including the
            // loop-back, so the next call continues from this end.
            _inProcessLine.Add(nextSegment);
            _inProcessSegmentStart = nextSegment.End;

            // An end point flagged End means a block was reached. The connection is completed
            // before the repaint, and the paint, connect and record flags are passed on.
            if (nextSegment.End.End) IPL_CompleteConnection(paintFlag, connectFlag, recordFlag);

            //-- Paint the new segment.
            if (paintFlag)
            {
                // A step within one cell redraws that cell; a step across a cell edge redraws both
                // cells.
                if (nextSegment.Start.Address == nextSegment.End.Address)
                {
                    RedrawCell(nextSegment.Start.Address);
                }
                else
                {
                    RedrawCell(nextSegment.Start.Address);
                    RedrawCell(nextSegment.End.Address);
                }
            }
        }
    }
}
