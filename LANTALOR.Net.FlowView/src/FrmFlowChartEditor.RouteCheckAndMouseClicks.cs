/*
 * Validates auto-routed connector paths and cleans up when routing fails. Rebuilds or restores a
 * connector being re-edited, splices segment lists, and handles mouse double-click, click and
 * press on the flowchart grid. The drawing methods share the in-process state: _inProcessLine
 * holds the segments drawn so far, and _inProcessSegmentStart marks a line in progress unless its
 * anchor is None. The mouse handlers share _mouse, _selection and _cells. Mouse_Down sets
 * _mouse.DragMode and the drag or rubber-band start points, and Mouse_Click reads DragMode to tell
 * a finished drag from a plain click. ConnectorEdit keeps a backup in _inProcessEditConnector,
 * which ConnectorEdit_Reset restores and then clears.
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
        #region " IPL Auto-Route "
        /// <summary>
        /// Checks route for invalid, unwanted or intrusive paths. Side effect: Changes path if it continues into unselected blocks.
        /// </summary>
        /// <param name="segmentList">The path to be checked</param>
        /// <param name="ignoreSelectionFlag">Used for show-route only. Do we ignore selections to continue route?</param>
        private PathStatuses IPL_AutoRoute_CheckRoute(List<Segment> segmentList, bool ignoreSelectionFlag)
        {
            Segment currentSegment;
            PathStatuses ret = PathStatuses.Complete;
            // segCount is read once, so the first loop sees the list as passed in. When that loop
            // breaks, segIndex is left equal to badIndex, and the truncation test below relies on
            // this.
            int segIndex = 0, badIndex = -1, segCount = segmentList.Count;

            for (segIndex = 0; segIndex < segCount; segIndex++)
            {
                // Only hops that start and end in the same cell are examined here, that is, moves
                // across one cell's face.
                if (segmentList[segIndex].Start.Address == segmentList[segIndex].End.Address)
                {
                    currentSegment = segmentList[segIndex];
                    if (_cells.ContainsBlock(currentSegment.Start.Address))
                    {
                        // A hop on a selected block is not treated as an obstacle, and when
                        // ignoreSelectionFlag is true no cell is. Each anchor pair below marks the
                        // route as cutting through an unselected block; the first match stops the
                        // scan.
                        if ((!(ignoreSelectionFlag)) && (!_selection.HasBlock(currentSegment.Start.Address)))
                        {
                            if ((currentSegment.Start.Anchor == Utilities.Anchor.BottomCenter) && (currentSegment.End.Anchor == Utilities.Anchor.TopRight))
                            {
                                badIndex = segIndex;
                                break;
                            }
                            else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.MidRight) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.TopLeft))
                            {
                                badIndex = segIndex;
                                break;
                            }
                            else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BottomLeft) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.BlockRight))
                            {
                                badIndex = segIndex;
                                break;
                            }
                            else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BottomRight) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.TopRight))
                            {
                                badIndex = segIndex;
                                break;
                            }
                            else if (
                                (segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockBottom)
                                && (segmentList[segIndex].End.Anchor == Utilities.Anchor.BottomCenter)
                                && _cells[segmentList[segIndex].Start.Address].Block.Height > 1
                                && _cells[segmentList[segIndex].Start.Address].IsRootCell
                            )
                            {
                                // Reached only for the root (top) cell of a block taller than one
                                // row, where going down from BlockBottom or BlockLeft to
                                // BottomCenter would run into the block's lower cells.
                                badIndex = segIndex;
                                break;
                            }
                            else if (
                                (segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockLeft)
                                && (segmentList[segIndex].End.Anchor == Utilities.Anchor.BottomCenter)
                                && (_cells[segmentList[segIndex].Start.Address].Block.Height > 1)
                                && _cells[segmentList[segIndex].Start.Address].IsRootCell
                            )
                            {
                                badIndex = segIndex;
                                break;
                            }
                            else if (!_cells[segmentList[segIndex].Start.Address].IsRootCell)
                            {
                                // For a lower cell of a tall block, the root cell's row and the
                                // block height give the block's last row. Example: root at row 4,
                                // height 3 gives last row 4 + 3 - 1 = 6, so row 5 is an inner
                                // cell.
                                BlockAddress rootBA = _cells[segmentList[segIndex].Start.Address].RootCell.Address;
                                if (!((rootBA.Row + _cells[rootBA].Block.Height - 1) == _cells[segmentList[segIndex].Start.Address].Address.Row))
                                {
                                    // Inner cells of a tall block reject these four pairs, because
                                    // each of these hops would stay inside the block's body.
                                    if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockTop) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.MidRight))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                    else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.MidCenter) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.MidRight))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                    else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockBottom) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.BottomCenter))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                    else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockLeft) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.BottomCenter))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                }
                            }
                            // The block's last row has its own, shorter rule: only the BlockTop
                            // and MidCenter hops toward MidRight are rejected there. Downward hops
                            // are allowed because they leave the block.
                            if (!_cells[segmentList[segIndex].Start.Address].IsRootCell)
                            {
                                BlockAddress rootBA = _cells[segmentList[segIndex].Start.Address].RootCell.Address;
                                if ((rootBA.Row + _cells[rootBA].Block.Height - 1) == _cells[segmentList[segIndex].Start.Address].Address.Row)
                                {
                                    if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.BlockTop) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.MidRight))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                    else if ((segmentList[segIndex].Start.Anchor == Utilities.Anchor.MidCenter) && (segmentList[segIndex].End.Anchor == Utilities.Anchor.MidRight))
                                    {
                                        badIndex = segIndex;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // What happens after an intrusion depends on where the bad segment sits. If it is the
            // very first hop and more segments follow without the first hop's end being flagged as
            // an end, the whole route is rejected as Blocked.
            if (!(badIndex == -1))
            {
                if ((badIndex == 0) && ((segmentList.Count > 1 && !segmentList[0].End.End)))
                {
                    segmentList = new List<Segment>();
                    return PathStatuses.Blocked;
                }
                else if (!(segIndex == segmentList.Count - 1))
                {
                    // Removes from the tail back to badIndex inclusive. Example: 5 segments,
                    // badIndex 2 removes indices 4, 3 and 2 and keeps 0 and 1.
                    for (segIndex = segCount - 1; segIndex >= badIndex; segIndex--)
                        segmentList.RemoveAt(segIndex);

                    ret = PathStatuses.Blocked;
                }
            }

            // Second pass: reject any candidate hop that exactly reverses a hop already drawn in
            // the in-process line, so the route cannot double back over itself.
            if (_inProcessLine.Count > 0)
            {
                badIndex = -1;
                int inProcessIndex = _inProcessLine.Count - 1;
                segCount = segmentList.Count;

                // History is walked from the newest entry down to index 1; entry 0 is not
                // compared. The first reversal found ends both loops through the goto.
                for (int i = inProcessIndex; i > 0; i--)
                {
                    Segment history = _inProcessLine[i];
                    for (segIndex = 0; segIndex < segCount; segIndex++)
                    {
                        Segment current = segmentList[segIndex];
                        if (
                            (current.End == history.Start) && (current.Start == history.End)
                        )
                        {
                            badIndex = segIndex;
                            goto jumpCheck1;
                        }
                    }
                }
            jumpCheck1:;
                if (!(badIndex == -1))
                {
                    // A reversal at the first candidate hop leaves nothing usable, so the route is
                    // Blocked outright. Otherwise the route is cut back to just before the
                    // reversal.
                    if (badIndex == 0)
                    {
                        segmentList = new List<Segment>();
                        return PathStatuses.Blocked;
                    }
                    else
                    {
                        for (segIndex = segCount - 1; segIndex >= badIndex; segIndex--)
                            segmentList.RemoveAt(segIndex);

                        ret = PathStatuses.Blocked;
                    }
                }
            }

            // Third pass: check for overlap with connectors already on the chart. segCount is
            // re-read because the earlier passes may have shortened the list.
            badIndex = -1;
            segCount = segmentList.Count;
            List<Cell> CheckCells = new List<Cell>();

            // Gathers each distinct cell touched by the candidate route that already carries
            // segments. Cells without segments cannot cause an overlap and are skipped.
            foreach (Segment seg1 in segmentList)
            {
                if ((!CheckCells.Contains(_cells[seg1.Start.Address])) && (_cells[seg1.Start.Address].Segments.Count > 0))
                {
                    CheckCells.Add(_cells[seg1.Start.Address]);
                }
                if ((!CheckCells.Contains(_cells[seg1.End.Address])) && (_cells[seg1.End.Address].Segments.Count > 0))
                {
                    CheckCells.Add(_cells[seg1.End.Address]);
                }
            }

            foreach (Cell cell1 in CheckCells)
            {
                foreach (Segment seg1 in cell1.Segments)
                {
                    // A candidate overlaps an existing segment when it joins the same two points
                    // but runs the other way per Direction, or when its endpoints are swapped.
                    for (segIndex = 0; segIndex < segCount; segIndex++)
                    {
                        Segment seg2 = segmentList[segIndex];
                        if (
                            ((seg2.Start == seg1.Start) && (seg2.End == seg1.End) && (!(seg2.Direction == seg1.Direction)))
                            || ((seg2.Start == seg1.End) && (seg2.End == seg1.Start))
                        )
                        {
                            // While a selection is being moved, overlaps with connectors that
                            // belong to the selection are ignored. The continue only skips this
                            // candidate index, and the scan goes on.
                            if ((_mouse.DragMode == ObjectDragModes.SelectionMove) && (_selection.ConnectorIDs.Contains(seg1.ConnectorID)))
                            {
                                continue;
                            }
                            badIndex = segIndex;
                            goto jumpCheck;
                        }
                    }
                }
            }
        jumpCheck:;

            // Same outcome as the earlier passes: an overlap at index 0 blocks the route, and a
            // later overlap truncates it from that index on.
            if (!(badIndex == -1))
            {
                if (badIndex == 0)
                {
                    segmentList = new List<Segment>();
                    return PathStatuses.Blocked;
                }
                else
                {
                    for (segIndex = segCount - 1; segIndex >= badIndex; segIndex--)
                        segmentList.RemoveAt(segIndex);

                    ret = PathStatuses.Blocked;
                }
            }

            // Complete unless some pass truncated the list, in which case Blocked. Each early
            // return above is also Blocked.
            return ret;
        }
        /// <summary>
        /// Called when check route returns a complete fail
        /// </summary>
        private void IPL_AutoRoute_Failed(FlowChartPoint startFCP, FlowChartPoint endFCP, bool reportErrors)
        {
            // Chooses which start point and anchor to report, and whether to rewrite the start
            // block's outgoing connection to point straight at the end block.
            bool overrideBlockRedefinition = false;
            // we redefine the start endpoints
            Anchor overrideAnchor = startFCP.Anchor;
            if (_cells.ContainsBlock(startFCP.Address))
            {
                // A route that failed from a block's BottomCenter is reported with the BlockBottom
                // anchor, and the block's connection is rewritten.
                if (startFCP.Anchor == Utilities.Anchor.BottomCenter)
                {
                    overrideBlockRedefinition = true;
                    overrideAnchor = Utilities.Anchor.BlockBottom;
                }
                else if (_cells[startFCP.Address].Block is CTwoDestinationBlock)
                {
                    // A two-destination block keeps the anchor of the first drawn segment when one
                    // exists, because that segment records which exit the line left from.
                    if (_inProcessLine.Count > 0)
                    {
                        overrideBlockRedefinition = true;
                        overrideAnchor = _inProcessLine[0].Start.Anchor;
                    }
                    else
                    {
                        overrideBlockRedefinition = true;
                        overrideAnchor = startFCP.Anchor;
                    }
                }
            }
            else if (_inProcessLine.Count > 0)
            {
                overrideBlockRedefinition = false; // on inprocess from/to inprocess
                overrideAnchor = _inProcessLine[0].Start.Anchor;
            }
            else
            {
                // No block and no drawn segments means there is nothing to report or reset, so all
                // state is left as it was.
                return;
            }

            if (!(overrideBlockRedefinition))
            {
                // Without a rewrite, the reported start becomes _inProcessPrependStart, which is
                // asserted to sit on a block.
                startFCP = new FlowChartPoint(_inProcessPrependStart.Address, _inProcessPrependStart.Anchor);
                App.DebugAssert(_cells.ContainsBlock(startFCP.Address));
            }
            else
            {
                if (_cells[startFCP.Address].Block is COneDestinationBlock)
                {
                    // A one-destination block gets its single Out connection pointed at the end
                    // block from BottomCenter, with no end anchor fixed.
                    _cells[startFCP.Address].Block.UpdateConnection(
                        ConnectionType.Out
                        , _cells[endFCP.Address].Block
                        , Utilities.Anchor.BottomCenter
                        , Utilities.Anchor.None
                    );
                }
                else if (_cells[startFCP.Address].Block is CTwoDestinationBlock)
                {
                    Connection con = null;
                    // Only the BottomCenter, BlockRight and BlockRightBottom anchors rewrite a two-destination
                    // block. Any other anchor leaves it unchanged.
                    switch (startFCP.Anchor)
                    {
                        // The connection to rewrite is chosen by the exit side. The bottom exit
                        // and the right exits each have their own predicate to find the matching
                        // connection, and that connection's Type is kept.
                        case Utilities.Anchor.BottomCenter:
                            con = _cells[startFCP.Address].Block.Connections.Find(Connections.IsBottomAnchorSource);
                            _cells[startFCP.Address].Block.UpdateConnection(
                                con.Type
                                , _cells[endFCP.Address].Block
                                , Utilities.Anchor.BottomCenter
                                , Utilities.Anchor.None
                            );
                            break;
                        case Utilities.Anchor.BlockRight:
                        case Utilities.Anchor.BlockRightBottom:
                            con = _cells[startFCP.Address].Block.Connections.Find(Connections.IsRightSideAnchorSource);
                            _cells[startFCP.Address].Block.UpdateConnection(
                                con.Type
                                , _cells[endFCP.Address].Block
                                , startFCP.Anchor
                                , Utilities.Anchor.None
                            );
                            break;
                    }
                }
            }
            // An Utilities.Anchor.None start marks that no connector is in progress. ResetDrawMode and
            // Mouse_Down both test for it.
            IPL_Reset();
            _connectMode = ConnectModes.None;
            _inProcessSegmentStart = new SegmentPoint();
            _inProcessSegmentStart.Anchor = Utilities.Anchor.None;
            _inProcessLine = new List<Segment>();
            _inProcessMouseLine = new List<Segment>();

            // A full redraw is needed because both the connection and the drawn line may have
            // changed.
            Invalidate(RedrawModes.All);

            if (reportErrors)
            {
                // Columns are shown by name and rows are offset by App.FirstRow for display. For
                // example, if FirstRow were 1, row index 0 would appear as 1.
                string MessageText =
                    string.Format(
                        FlowChart_Resources.AutoRoute_UnableToRoute1b
                        , App.ColumnNames[startFCP.Address.Col]
                        , startFCP.Address.Row + App.FirstRow
                        , overrideAnchor
                        , App.ColumnNames[endFCP.Address.Col]
                        , endFCP.Address.Row + App.FirstRow
                        , endFCP.Anchor
                    );
                MessageBox.Show(App.RichTextFormat(MessageText), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion
        #region " InProcess Edit Connector "
        /// <summary>
        /// An in-process segment start with any anchor other than None means a line is being drawn,
        /// and only then is it cancelled.
        /// </summary>
        internal override void ResetDrawMode()
        {
            if (!(_inProcessSegmentStart.Anchor == Utilities.Anchor.None))
            {
                IPL_Reset();
            }
        }
        /// <summary>
        /// Edit: Rebuild a connection line
        /// </summary>
        private void ConnectorEdit()
        {
            // Clears the pop-up flag so that the next mouse press is not swallowed as a menu
            // dismissal.
            _popUpMenu = false;
            // Only the first selected connector is edited.
            int connectorID = _selection.ConnectorIDs[0];
            // Keeps an untouched copy of the connector as a backup, so ConnectorEdit_Reset can put
            // it back if the edit is abandoned.
            _inProcessEditConnector = _fceConnectors.CopyConnector(_fceConnectors[connectorID]);
            _connectMode = ConnectModes.InProcess;
            // Drawing resumes from a copy of the connector's own segments, so the user continues
            // from where the old line ran.
            _inProcessLine = _fceConnectors.CopyConnector(_fceConnectors[connectorID]);
            //Remove the last end-segment as we want to re-draw it.
            //Remove next-to-last end-segment so we get within one connection of target block but can have a target anchor
            for (int i = 0; i < 2 && _inProcessLine.Count > 0; i++)
                _inProcessLine.RemoveAt(_inProcessLine.Count - 1);
            // Example: a 5-segment connector keeps 3 segments and drawing resumes at the end of
            // segment index 2. A connector of one or two segments leaves nothing, and the
            // in-process segment is reset instead.
            if (_inProcessLine.Count == 0)
            {
                IPL_ResetSegment(true);
            }
            else
            {
                _inProcessSegmentStart = _inProcessLine[_inProcessLine.Count - 1].End;
            }

            // The original connector is deleted from the chart, and the user redraws its tail.
            Selection_Delete(EditOpTypes.Delete, true, false);
            // Edit menu items are disabled only while part of the old line remains in progress.
            if (_inProcessLine.Count > 0)
            {
                EditMenuItemEnable(false, EditMenuItems.All);
            }
        }
        /// <summary>
        /// Edit: Clear connection and reset original
        /// </summary>
        private void ConnectorEdit_Reset()
        {
            // Drops the most recent recorded item before restoring the backup.
            _recorder.EraseLastItem();
            // The backup is added as a new connector, so it may receive a different ID. Every one
            // of its segments is then stamped with LastConnectorID. This must follow AddConnector,
            // because that ID comes from this add.
            _fceConnectors.AddConnector(_cells, new FCEConnector(_inProcessEditConnector));
            foreach (Segment currentSegment in _fceConnectors[_fceConnectors.LastConnectorID])
                currentSegment.ConnectorID = _fceConnectors.LastConnectorID;

            // The first segment gives the source block and exit anchor, and the last segment gives
            // the target block and entry anchor.
            Segment sFirst = _inProcessEditConnector[0], sLast = _inProcessEditConnector[_inProcessEditConnector.Count - 1];
            CBlockBase blockStart = _cells[sFirst.Start.Address].Block, blockEnd = _cells[sLast.End.Address].Block;

            // Unlike IPL_AutoRoute_Failed, the original end anchor is restored here rather than
            // None.
            if (blockStart is COneDestinationBlock)
            {
                blockStart.UpdateConnection(
                    ConnectionType.Out
                    , blockEnd
                    , Utilities.Anchor.BottomCenter
                    , sLast.End.Anchor
                );
            }
            else if (blockStart is CTwoDestinationBlock)
            {
                Connection ActiveIndex = null;
                // For a two-destination block, only the bottom and right-side exits are restored;
                // any other start anchor leaves the block's connections as they are.
                switch (sFirst.Start.Anchor)
                {
                    case Utilities.Anchor.BottomCenter:
                        ActiveIndex = blockStart.Connections.Find(Connections.IsBottomAnchorSource);
                        blockStart.UpdateConnection(
                            ActiveIndex.Type
                            , blockEnd
                            , Utilities.Anchor.BottomCenter
                            , sLast.End.Anchor
                        );
                        break;
                    case Utilities.Anchor.BlockRight:
                    case Utilities.Anchor.BlockRightBottom:
                        ActiveIndex = blockStart.Connections.Find(Connections.IsRightSideAnchorSource);
                        blockStart.UpdateConnection(
                            ActiveIndex.Type
                            , blockEnd
                            , sFirst.Start.Anchor
                            , sLast.End.Anchor
                        );
                        break;
                }
            }

            // Clearing the backup ends the edit session.
            _inProcessEditConnector = null;
        }
        #endregion
        /// <summary>
        /// Splices replacementList in place of targetSegment, keeping order. Example: [A,B,C] with
        /// B replaced by [X,Y] gives [A,X,B,C], then [A,X,Y,B,C], then after removing B, [A,X,Y,C].
        /// If the target is not found, index ends at Count, so the replacements are appended and
        /// the Remove does nothing.
        /// </summary>
        private void ReplaceSegment(List<Segment> segmentList, Segment targetSegment, List<Segment> replacementList)
        {
            int index;
            for (index = 0; index < segmentList.Count; index++)
            {
                if (segmentList[index] == targetSegment)
                {
                    break;
                }
            }

            // Each insert goes at the advancing index, which keeps the replacements in their given
            // order just before the target.
            int replacementListCount = replacementList.Count;
            for (int i = 0; i < replacementListCount; i++)
            {
                segmentList.Insert(index, replacementList[i]);
                index++;
            }

            // Removes the first segment equal to targetSegment, which is the target since the
            // replacements were inserted ahead of it.
            segmentList.Remove(targetSegment);
        }
        #region Mouse events: Double Click, Click, Down, Move and Up
        private void Mouse_DoubleClick(object sender, MouseEventArgs e)
        {
            // Records the cell under the pointer before any editing starts.
            _editBlockAddress = new BlockAddress(_mouse.Row, _mouse.Col);
            // Any line in progress is cancelled, and any drag that the first click of the
            // double-click began is ended.
            ResetDrawMode();
            _mouse.DragMode = ObjectDragModes.None;
            // A block under the pointer takes priority over a note; a NoteID of -1 means no note
            // is under the pointer.
            if (_mouse.InsideBlock)
                Block_EditExpression(sender, e);
            else if (_mouse.NoteID != -1L)
                Note_Edit(_mouse.NoteID);
            _host.Status = FlowChart_Resources.Status_Ready;
        }
        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 100, string.Format("Click: [{0},{1}]", e.X, e.Y));
            _editBlockAddress = new BlockAddress(_mouse.Row, _mouse.Col);

            // A rubber-band selection under 6 pixels in either height or width counts as a click,
            // not a drag. Example: a 40×3 band is treated as a click.
            if (_mouse.DragMode != ObjectDragModes.None)
            {
                if (_mouse.DragMode == ObjectDragModes.Selection)
                {
                    if ((Math.Abs(_selection.SelRectP.SelRect.Height) < 6)
                    || (Math.Abs(_selection.SelRectP.SelRect.Width) < 6))
                    {
                        _mouse.DragMode = ObjectDragModes.None;
                    }
                }
            }

            // Any drag mode still set means the press was a real drag, so click handling is
            // skipped.
            if (_mouse.DragMode != ObjectDragModes.None)
            {
                return;
            }

            switch (e.Button)
            {
                // Right-click opens the context menu at the click point whatever the grid mode is.
                case MouseButtons.Right:
                    MouseClick_RightClick(e.Location);
                    break;
                default:
                    switch (_gridMode)
                    {
                        case GridModes.BlockDrop:
                            //Only create the block when it is dropped inside the grid
                            if (!_mouse.OutsideGrid)
                            {
                                CreateBlock();
                            }
                            break;
                        case GridModes.Drawing:
                            //Jump to the next segment if the first clicked inside the
                            //flowchart and the InProcessLine already has entries.
                            if (_connectMode == ConnectModes.InProcess)
                            {
                                // While a line is in progress, each click adds the next segment.
                                IPL_Continue();
                            }
                            else
                            {
                                bool isConnected = false;
                                // A new line can start only over a block, either from its bottom
                                // anchor or from a hot zone on the block's root cell. The cursor
                                // shows whether a connection began.
                                if (_cells.ContainsBlock(_mouse.Row, _mouse.Col))
                                {
                                    if (_mouse.Anchor == Utilities.Anchor.BlockBottom)
                                    {
                                        IPL_Start();
                                        isConnected = true;
                                    }
                                    else
                                    {
                                        // A press on a right-side exit starts from that exit.
                                        if (_mouse.Anchor == Utilities.Anchor.BlockRight)
                                            _mouse.Anchor = Utilities.Anchor.BlockRight;
                                        else
                                            if (_mouse.Anchor == Utilities.Anchor.BlockRightBottom)
                                            _mouse.Anchor = Utilities.Anchor.BlockRightBottom;
                                        BlockAddress targetBlockAddress = new BlockAddress(_mouse.Row, _mouse.Col);
                                        // Any cell of a tall block maps to its root cell, because
                                        // the hot zone is tracked there.
                                        if (!_cells[targetBlockAddress].IsRootCell)
                                            targetBlockAddress = _cells[targetBlockAddress].RootCell.Address;
                                        if (_cells[targetBlockAddress].HotZone != Utilities.Anchor.None)
                                        {
                                            IPL_Start();
                                            isConnected = true;
                                        }
                                    }
                                    // The cursor is updated only when the pointer is over a block.
                                    if (!isConnected)
                                    {
                                        Cursor = Cursors.Default;
                                        _cursorType = CursorTypes.Default;
                                    }
                                    else
                                    {
                                        Cursor = _connectCursor;
                                        _cursorType = CursorTypes.Connect;
                                    }
                                }
                            }
                            break;
                        case GridModes.Paste:
                            CCP_Paste();
                            // One paste per click; afterwards the grid returns to normal drawing
                            // mode.
                            _gridMode = GridModes.Drawing;
                            break;
                    }
                    break;
            }
        }
        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            // Pressing inside an inactive child window first brings this editor to the front.
            if (_host.ActiveMdiChild != this)
            {
                this.Activate();
            }
            App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 30, string.Format("Down: [{0},{1}] Button {2}", e.X, e.Y, e.Button));

            // Do nothing if we are connecting, pasting or dropping a block
            if (!(_inProcessSegmentStart.Anchor == Utilities.Anchor.None) || _gridMode == GridModes.Paste || _gridMode == GridModes.BlockDrop)
            {
                return;
            }

            // Ignore this mouse click if it was used to dismiss a menu
            if (_popUpMenu)
            {
                // The flag is consumed by this one press.
                _popUpMenu = false;
                return;
            }

            #region Calculate values for _selection and _dragStart
            // Cell size on screen is the base cell size scaled by the zoom factors. The selector
            // panels offset the grid only while they are visible.
            float cellWidth = DrawingMetrics.CellSize.Width * FlowChartContainer.Zoom.sx;
            float cellHeight = DrawingMetrics.CellSize.Height * FlowChartContainer.Zoom.sy;
            int RowSelectorPnlWidth = RowSelectorPnl.Visible ? RowSelectorPnl.Width : 0;
            int ColSelectorPnlHeight = ColSelectorPnl.Visible ? ColSelectorPnl.Height : 0;
            bool shouldCheckCtrlKeyDown = false;
            #endregion
            if (!Mouse_IsOverHotZone())
            {
                // A press on a connector segment in an occupied cell, not on a note or a note
                // edge, returns without changing the selection.
                if ((_mouse.Segment != MouseSegments.None) && !_cells.IsEmpty(_mouse.Row, _mouse.Col) && _mouse.NoteResizeSide == Sides.None && _mouse.NoteID == -1L)
                {
                    return;
                }


                // Presses on a lower cell of a tall block are mapped to the block's root cell, so
                // selection always uses the root address.
                BlockAddress rootBA;
                if (_cells.IsEmpty(_mouse.Row, _mouse.Col))
                {
                    rootBA = new BlockAddress(_mouse.Row, _mouse.Col);
                }
                else
                {
                    if (_cells.ContainsBlock(_mouse.Row, _mouse.Col) && !_cells[_mouse.Row, _mouse.Col].IsRootCell)
                    {
                        rootBA = _cells[_mouse.Row, _mouse.Col].RootCell.Address;
                    }
                    else
                    {
                        rootBA = new BlockAddress(_mouse.Row, _mouse.Col);
                    }
                }

                // The current selection is cleared when a plain press, or a press on an empty
                // cell, lands outside the selection and not on a note edge. It is also cleared
                // when the press is on a cell that is occupied but holds no block, no segment and
                // no note.
                bool deselectLastSelection = false;
                if ((_cells.IsEmpty(_mouse.Row, _mouse.Col) || !_keyDown[_key.Control]) && Selection_ItemsSelected && _mouse.NoteResizeSide == Sides.None && !_selection.HasBlock(rootBA))
                    deselectLastSelection = true;
                else
                if (!_cells.IsEmpty(_mouse.Row, _mouse.Col) && !_mouse.CellHasBlock &&
                    _mouse.Segment == MouseSegments.None && _mouse.NoteID == -1L && _mouse.NoteResizeSide == Sides.None && Selection_ItemsSelected)
                    deselectLastSelection = true;

                #region Set affected Cells (formerly selected; now unselected) and unselect them
                if (deselectLastSelection)
                    Selection_Clear();
                #endregion

                #region Set current Note/Block as selected as appropriate and redraw the current Cells
                // A note not yet selected is added. AffectedCells collects the cells whose look
                // changes, so only those are redrawn.
                if (_mouse.NoteID != -1L && !_selection.NoteIDs.Contains(_mouse.NoteID))
                {
                    _selection.AffectedCells = new RedrawCellList(this);
                    Selection_AddNote(_mouse.NoteID);
                    _selection.AffectedCells.Redraw();
                }
                else if (_mouse.InsideBlock && IsSelectable(_cells[_mouse.Row, _mouse.Col].Block.Type))
                {
                    _selection.AffectedCells = new RedrawCellList(this);
                    // Records whether the selection stays empty even after adding the block with
                    // Ctrl state. In that case the drag test below still allows the press to start
                    // a move.
                    bool wasSelectionEmpty = _selection.IsEmpty(_cells);
                    Selection_AddBlock(rootBA, IsControlKeyDown);
                    shouldCheckCtrlKeyDown = wasSelectionEmpty && _selection.IsEmpty(_cells);
                    _selection.AffectedCells.Redraw();
                    // The magnifier stays visible unless the pointer is over it, and it is
                    // repainted for the new selection.
                    if (_host.BlockMagnifierForm != null && _host.BlockMagnifierEnabled)
                    {
                        _host.BlockMagnifierForm.Visible = (_host.BlockMagnifierEnabled && !_host.BlockMagnifierForm.HitTest(Control.MousePosition));
                        FCE_PaintBlockToBitmap();
                    }
                }
                #endregion
            }
            else
            {
                // Over a hot zone, the selection is cleared when no line is in progress, since the
                // press may start a connection.
                if (_inProcessSegmentStart.Anchor == Utilities.Anchor.None)
                {
                    Selection_Clear();
                }
            }

            // A right press only updates the selection; it never starts a drag or resize.
            if (e.Button == MouseButtons.Right) return;

            // Resizing needs exactly one selected note and the pointer on one of its edges. It is
            // not available in Debug mode.
            if (_gridMode != GridModes.Debug && _selection.NoteIDs.Count == 1 && _mouse.NoteResizeSide != Sides.None)
            { //resize preparations
                CNote Note = _flowchart.FindNote(_selection.NoteIDs[0]);
                _resizeNoteStartPt = PointToScreen(new Point(e.X + RowSelectorPnlWidth, e.Y + ColSelectorPnlHeight));

                // The note's on-screen position is its cell offset from the scroll position times
                // the zoomed cell size, plus its zoomed layout offset and the selector panel
                // sizes.
                PointF PointResizeNoteView = new PointF((Note.Address.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * cellWidth,
                    (Note.Address.Row - FlowChartContainer.VerticalScrollBar.RowValue) * cellHeight);
                PointResizeNoteView.X += Note.LayoutRect.X * FlowChartContainer.Zoom.sx + RowSelectorPnlWidth;
                PointResizeNoteView.Y += Note.LayoutRect.Y * FlowChartContainer.Zoom.sy + ColSelectorPnlHeight;

                _resizeNoteRect = new Rectangle(
                    PointToScreen(Point.Ceiling(PointResizeNoteView)),
                    Size.Ceiling(new SizeF(Note.LayoutRect.Size.Width * FlowChartContainer.Zoom.sx, Note.LayoutRect.Size.Height * FlowChartContainer.Zoom.sy))
                );
                // A separate copy of the starting rectangle is kept, so the resize can be compared
                // against where it began.
                _resizeNoteStartRect = new Rectangle(_resizeNoteRect.Location, _resizeNoteRect.Size);

                _mouse.DragMode = ObjectDragModes.NoteResize;
            }
            else
            {
                if (_gridMode != GridModes.Debug)
                {
                    // The drag test uses the root cell address, since the selection stores blocks
                    // by root address.
                    BlockAddress rootBA = new BlockAddress(_mouse.Row, _mouse.Col);
                    if (_cells.ContainsBlock(rootBA) && !_cells[rootBA].IsRootCell)
                    {
                        rootBA = _cells[_mouse.Row, _mouse.Col].RootCell.Address;
                    }

                    bool ctrlCondition = _mouse.InsideBlock && shouldCheckCtrlKeyDown;
                    bool blockCondition = _mouse.InsideBlock && Selection_BlocksSelected && _selection.HasBlock(rootBA);
                    bool noteCondition = _selection.NoteIDs.Count > 0 && _selection.NoteIDs.Contains(_mouse.NoteID);
                    // A move drag starts when the press is on a selected block or note, or on a
                    // block in the Ctrl case above, unless the connect cursor is showing.
                    bool mouseOverBlockOrNoteCondition = ctrlCondition | blockCondition | noteCondition;
                    if (mouseOverBlockOrNoteCondition
                       && _cursorType != CursorTypes.Connect)
                    {
                        _dragStart = PointToScreen(_mouse.Position);

                        // Record where we are *in the focused block* at the start of this drag
                        _mouse.DragStart = new BlockAddress(_mouse.Row, _mouse.Col);

                        // One outline per selected block and note is built in screen coordinates.
                        // These outlines are what the move drag tracks.
                        _drag = new List<DragObject>();

                        foreach (BlockAddress blockAddress in _selection.BlockAddresses)
                        {
                            // Selected addresses that no longer hold a block are skipped.
                            if (!_cells.ContainsBlock(blockAddress))
                            {
                                continue;
                            }
                            PointF PointGeneric;
                            PointGeneric = new PointF();
                            // Example: with a base cell width of 100 and zoom 0.5, the cell is 50
                            // wide; column 7 scrolled to column 3 gives X = 50 × 4 = 200, before
                            // the block inset and panel width are added.
                            PointGeneric.X = cellWidth * (blockAddress.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue);
                            PointGeneric.Y = cellHeight * (blockAddress.Row - FlowChartContainer.VerticalScrollBar.RowValue);
                            PointGeneric.X += DrawingMetrics.BlockRect.Left * FlowChartContainer.Zoom.sx + RowSelectorPnlWidth;
                            PointGeneric.Y += DrawingMetrics.BlockRect.Top * FlowChartContainer.Zoom.sy + ColSelectorPnlHeight;
                            // A block taller than one row adds one cell height per extra row to
                            // its outline.
                            SizeF sizeForBlockRect = new SizeF(
                                DrawingMetrics.BlockRect.Width * FlowChartContainer.Zoom.sx,
                                (DrawingMetrics.BlockRect.Width + (_cells[blockAddress].Block.Height - 1) * DrawingMetrics.CellSize.Height) * FlowChartContainer.Zoom.sy
                            );
                            DragObject currentDragObject = new DragObject(
                                FlowChartObjectTypes.Block,
                                PointToScreen(Point.Ceiling(PointGeneric)),
                                Size.Ceiling(sizeForBlockRect)
                            );
                            _drag.Add(currentDragObject);
                        }
                        foreach (long noteNumber in _selection.NoteIDs)
                        {
                            CNote note = _flowchart.FindNote(noteNumber);
                            float dx = cellWidth * (note.Address.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue);
                            float dy = cellHeight * (note.Address.Row - FlowChartContainer.VerticalScrollBar.RowValue);
                            PointF PointGeneric = new PointF(dx, dy);
                            PointGeneric.X += note.LayoutRect.X * FlowChartContainer.Zoom.sx + RowSelectorPnlWidth;
                            PointGeneric.Y += note.LayoutRect.Y * FlowChartContainer.Zoom.sy + ColSelectorPnlHeight;
                            SizeF sizeForNoteRect = new SizeF(note.LayoutRect.Width * FlowChartContainer.Zoom.sx, note.LayoutRect.Height * FlowChartContainer.Zoom.sy);
                            // Note outlines are grown by one pixel in each direction.
                            sizeForNoteRect.Height += 1;
                            sizeForNoteRect.Width += 1;
                            _drag.Add(new DragObject(
                                FlowChartObjectTypes.Note,
                                PointToScreen(Point.Ceiling(PointGeneric)),
                                Size.Ceiling(sizeForNoteRect)));
                            _drag[_drag.Count - 1].NoteNumber = noteNumber;
                        }

                        // The move drag returns here, so the rubber-band setup below runs only
                        // when no move started.
                        _mouse.DragMode = ObjectDragModes.SelectionMove;
                        Cursor = _moveCursor;
                        _cursorType = CursorTypes.Move;
                        return;
                    }
                }

                // Otherwise the press starts a rubber-band selection; Mouse_Click later checks its
                // size.
                _mouse.DragMode = ObjectDragModes.Selection;
                PointF cellPoint = new PointF((_mouse.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * cellWidth,
                    (_mouse.Row - FlowChartContainer.VerticalScrollBar.RowValue) * cellHeight);
                // Converts the pointer to unzoomed flowchart coordinates. Example: base cell width
                // 100, zoom 0.5, mouse column 4 with scroll at column 2 gives cellPoint.X 100; e.X
                // 130 gives (130 − 100) / 0.5 = 60, plus 4 × 100 = 460.
                PointF viewportPoint = new PointF(((float)e.X - cellPoint.X) / FlowChartContainer.Zoom.sx, ((float)e.Y - cellPoint.Y) / FlowChartContainer.Zoom.sy);
                viewportPoint.X += _mouse.Col * DrawingMetrics.CellSize.Width;
                viewportPoint.Y += _mouse.Row * DrawingMetrics.CellSize.Height;
                _selection.SelRectV.Start = Point.Ceiling(viewportPoint);

                // Convert the current point from flowchart coordinates to screen coordinates
                _selection.SelRectP.Start = PointToScreen(new Point(e.X + (RowSelectorPnl.Visible ? RowSelectorPnl.Width : 0), e.Y + (ColSelectorPnl.Visible ? ColSelectorPnl.Height : 0)));
            }
        }
        #endregion
    }
}
