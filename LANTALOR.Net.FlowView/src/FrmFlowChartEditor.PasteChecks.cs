using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        #region ROPES APIs

        //************************************************************************************
        // This is the cut, copy and paste area of the ropes APIs
        //************************************************************************************


        /// <summary>
        /// Gets the rectangle in screen coordinates which represents the
        /// fully-encompassing bounding rectangle of all the pasted blocks
        /// and connectors.
        /// </summary>
        /// <returns>A rectangle in screen coordinates.</returns>
        private Rectangle CCP_GetExtentOfPasteBuffer()
        {
            // Minimums start at int.MaxValue and maximums at 0 so the first item sets them. An
            // empty buffer leaves these seeds in place, which the asserts below reject.
            var top = int.MaxValue;
            var bottom = 0;
            var left = int.MaxValue;
            var right = 0;

            foreach (var pi in _project.PasteBuffer)
            {
                switch (pi.ItemType)
                {
                    case FlowChartObjectTypes.Block:
                    {
                        var item = pi as BlockPasteItem;

                        top = Math.Min(item.BlockAddress.Row, top);
                        // A block spans Height rows from its address, so a block at row 4 with
                        // height 2 reaches row 5. Horizontally only its own column counts.
                        bottom = Math.Max(item.BlockAddress.Row + item.Height - 1, bottom);

                        left = Math.Min(item.BlockAddress.Col, left);
                        right = Math.Max(item.BlockAddress.Col, right);

                        break;
                    }

                    case FlowChartObjectTypes.Connection:
                    {
                        var item = pi as ConnectionPasteItem;

                        // A connector adds to the extent only when it has a route and both of its
                        // end blocks are in the buffer.
                        if (item.RouteList != null && item.RouteList.Count > 0 &&
                            _project.PasteBuffer.HasBlock(item.SourceAddress, true) &&
                            _project.PasteBuffer.HasBlock(item.DestAddress, true))
                        {
                            // Scan through the directions of the routelist and get the
                            // maximum and minimum row and columns...
                            var segPoint = new SegmentPoint(false, false, item.SourceAnchor, item.SourceAddress);

                            for (var i = 0; i < ((ConnectionPasteItem) pi).RouteList.Count; i++)
                            {
                                // Each point is recorded before the step away from it, so the
                                // point reached after the last step is never recorded here. That
                                // point is expected to land on the destination block, which the
                                // condition above requires to be in the buffer and which is
                                // counted by its own entry.
                                top = Math.Min(segPoint.Address.Row, top);
                                bottom = Math.Max(segPoint.Address.Row, bottom);

                                left = Math.Min(segPoint.Address.Col, left);
                                right = Math.Max(segPoint.Address.Col, right);

                                // Move to the next point... our ultimate destination should be Address anyway...
                                segPoint.MoveToNextPoint(((ConnectionPasteItem) pi).RouteList[i]);
                            }
                        }
                        break;
                    }

                    case FlowChartObjectTypes.Note:
                    {
                        var note = (NotePasteItem) pi;

                        top = Math.Min(note.Row, top);
                        // LayoutRect is in pixels and is divided by the cell size, with the cast
                        // truncating. A bottom of 45 with cells 20 high adds 2 rows to the note's
                        // row.
                        var newBottom = note.Row + (int) (note.LayoutRect.Bottom / DrawingMetrics.CellSize.Height);
                        bottom = Math.Max(newBottom, bottom);

                        left = Math.Min(note.Col, left);
                        var newRight = note.Col + (int) (note.LayoutRect.Right / DrawingMetrics.CellSize.Width);
                        right = Math.Max(newRight, right);
                        break;
                    }
                }
            }

            App.DebugAssert(top >= 0, "top >= 0");
            App.DebugAssert(bottom >= top, "bottom >= top");
            App.DebugAssert(left >= 0, "left = 0");
            App.DebugAssert(right >= left, "right >= left");

            // The size is the plain difference of the extremes, not a count of cells. Rows 2 to 5
            // give a height of 3, and a buffer covering a single cell gives width and height 0.
            // The values are grid rows and columns, not pixels.
            return new Rectangle(left, top, right - left, bottom - top);
        }

        #region CCP_TestBlockDropability

        /// <summary>
        /// Checks whether a particular block in the paste buffer can be dropped in its
        /// current position... lots of checks are made for things that can prevent it
        /// from being dropped.
        /// </summary>
        /// <param name="opType">CCP_TestBlockDropability will test for Paste or Move operations.</param>
        /// <param name="pasteBlock">Must be an actual block... </param>
        /// <param name="connectorExcludeList">
        /// Should be null for paste operations, but for move operations, it will be a list of connectors
        /// which belong to the block (i.e, they are not obstructions).
        /// </param>
        /// <param name="sbError">
        /// A list of errors which prevent this block from being pasted, the error is appended to
        /// the string builder whether or not there is something in the string builder already.
        /// </param>
        /// <returns>False if there is an obstruction, true if everything is fine.</returns>
        private bool CCP_TestBlockDropability(EditOpTypes opType, BlockPasteItem pasteBlock,
            List<int> connectorExcludeList, StringBuilder sbError)
        {
            App.DebugAssert(opType == EditOpTypes.Paste || opType == EditOpTypes.Move,
                "opType == EditOpTypes.Paste || opType == EditOpTypes.Move");

            // Before appending to the string builder, you should make sure it's empty,,,
            var oldLength = sbError.Length;

            // Each row the block would cover is checked in the block's column. A block-on-block
            // obstruction stops the whole scan. A connector obstruction ends only the current
            // row's segment scan, so several rows may each append a line.
            for (var i = 0; i < pasteBlock.Height; i++)
            {
                var address = new BlockAddress(pasteBlock.BlockPasteAddress.Row + i, pasteBlock.BlockPasteAddress.Col);

                if (!_cells.IsEmpty(address))
                {
                    // There's a block in the cell already, we can't move our block on top of it...
                    if (_cells.ContainsBlock(address))
                    {
                        // On a move, a cell held by a block that is itself in the buffer at its
                        // old address is not an obstruction, since that block is leaving. On a
                        // paste every existing block obstructs.
                        if (opType != EditOpTypes.Move || _project.PasteBuffer.FindBlockItem(address, false) == null)
                        {
                            // Rows are shown offset by App.FirstRow, and columns by their
                            // App.ColumnNames entry.
                            sbError.Append(string.Format(FlowChart_Resources.CCP_CantDropReason1,
                                App.ColumnNames[address.Col], address.Row + App.FirstRow));
                            sbError.Append(Environment.NewLine);
                            break;
                        }
                    }

                    // Also reached when the cell's block is one being moved. Its connectors are
                    // still checked below unless they are in the exclude list.
                    var cell = _cells[address];

                    // There are connectors in the cell, and if we're encroaching on one, we can't drop it
                    // either, of course, we don't care if we are moving a block and we are colliding with
                    // our own connectors...
                    foreach (var segment in cell.Segments)
                    {
                        // Moving a block:  Don't worry about our own connectors...
                        if (opType == EditOpTypes.Move && connectorExcludeList != null &&
                            connectorExcludeList.Contains(segment.ConnectorID))
                        {
                            continue;
                        }

                        // This is because connectors can't go through the center of a block
                        if (FCEUtil.GoesThroughCenter(segment))
                        {
                            sbError.Append(string.Format(FlowChart_Resources.CCP_CantDropReason2,
                                App.ColumnNames[address.Col], address.Row + App.FirstRow));
                            sbError.Append(Environment.NewLine);
                            break;
                        }

                        // This is because a connector at the top can't be jammed in a block, if it is to connect to
                        // something above it
                        if (pasteBlock.Height > 1)
                        {
                            if (FCEUtil.InTopRow(segment) && i > 0)
                            {
                                sbError.Append(string.Format(FlowChart_Resources.CCP_CantDropReason3,
                                    App.ColumnNames[address.Col], address.Row + App.FirstRow));
                                sbError.Append(Environment.NewLine);
                                break;
                            }

                            // This is because a connector at the bottom can't be jammed in a block, if it is
                            // to connect to something on the bottom
                            if (FCEUtil.InBottomRow(segment) && i < pasteBlock.Height - 1)
                            {
                                sbError.Append(string.Format(FlowChart_Resources.CCP_CantDropReason4,
                                    App.ColumnNames[address.Col], address.Row + App.FirstRow));
                                sbError.Append(Environment.NewLine);
                                break;
                            }
                        }
                    }
                }
            }

            // If we've done anything here, this will be nonzero...
            return sbError.Length == oldLength;
        }

        #endregion

        #region CCP_TestForConnectorRoutability

        /// <summary>
        /// Checks whether a pasted connector can route in it's new position.
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="pasteConnection">Must be an actual connection.</param>
        /// <param name="sbError">
        /// An error string to describe that the connector can't route.  It will be appended
        /// to whatever's in the stringbuilder whether or not there is something in the string
        /// builder already.
        /// </param>
        /// <returns>True if it can route, false if it can't.</returns>
        private bool CCP_TestForConnectorRoutability(EditOpTypes opType, ConnectionPasteItem pasteConnection,
            StringBuilder sbError)
        {
            App.DebugAssert(opType == EditOpTypes.Paste || opType == EditOpTypes.Move,
                "opType == EditOpTypes.Paste || opType == EditOpTypes.Move");

            // Length before we routed...
            var oldLength = sbError.Length;

            // Are we Move vs. Paste?
            var movingConnection = opType == EditOpTypes.Move;

            // Find the blocks that the pasted block originally connected to. and use their
            // new paste addresses for our route.

            // We shouldn't even need these, since this function won't even get called if
            // either is null...
            var source = _project.PasteBuffer.FindBlockItem(pasteConnection.SourceAddress, false);
            // If either end block or the route list is missing, the check is skipped and the
            // method reports success.
            var dest = _project.PasteBuffer.FindBlockItem(pasteConnection.DestAddress, false);

            // And this we shouldn't need since we won't even be here if it's null...

            if (source != null && dest != null && pasteConnection.RouteList != null)
            {
                // HotLink connectors are not route-checked and always pass. The start row is taken
                // at the drop position. Right and Bottom anchors use the block's last row. Other
                // anchors use the middle row by integer division, so a 3-row block starts at
                // offset 1 and a 2-row block at offset 0.
                if (pasteConnection.LineType != LineType.LoopBack)
                {
                    // Test the connection to see if it can route... 
                    var address = new BlockAddress(source.BlockPasteAddress);

                    // Choose the correct connection point.  If the anchor is in the middle
                    // of our block, choose the center (2 rows / 2 ==> 1)
                    if (pasteConnection.SourceAnchor == Utilities.Anchor.BottomCenter)
                        address.Row += source.Height - 1;
                    else
                        address.Row += (source.Height - 1) / 2;

                    // Here's the routability check...
                    var dr = IPL_AutoRoute_DetailedRoute(pasteConnection.RouteList, address,
                        pasteConnection.SourceAnchor, movingConnection);

                    // If the detailed route returned a route status of Blocked...
                    if (dr.Status == PathStatuses.Blocked)
                    {
                        switch (opType)
                        {
                            case EditOpTypes.Move:
                            {
                                // On a move, the message names the block by its original address
                                // and by the type of the block still standing there in the chart.
                                // On a paste, it names the drop address and the buffered type.
                                sbError.AppendFormat(FlowChart_Resources.CCP_CantDropReason5_Move,
                                    FCEUtil.BlockTitle(_cells[source.BlockAddress].Block.Type),
                                    App.ColumnNames[source.BlockAddress.Col], source.BlockAddress.Row + App.FirstRow);
                                sbError.Append(Environment.NewLine);
                                break;
                            }

                            case EditOpTypes.Paste:
                            {
                                sbError.AppendFormat(FlowChart_Resources.CCP_CantDropReason5_Paste,
                                    FCEUtil.BlockTitle(source.BlockType), App.ColumnNames[address.Col],
                                    address.Row + App.FirstRow);
                                sbError.Append(Environment.NewLine);
                                break;
                            }
                        }
                    }
                }
            }

            // If we've done anything here, this will be nonzero...
            return sbError.Length == oldLength;
        }

        #endregion

        /// <summary>
        /// Determines whether or not all the DO's and LOOP's in your pasted buffer
        /// can be connected at their destinations, as would be made implicit by the drop.
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="sbError">StringBuilder to which the error description is appended upon error.</param>
        /// <param name="outsideFCEConnectorList">
        /// The outer connections made up of the block items in our paste buffer as addressed by where
        /// we have pasted them.  If our destination is blocked, we can't filter out connections which would have
        /// passed over existing blocks via their connections.  This is a tough search.  We can't look for blocks
        /// which may have blocked our existing buddy references because they could, indeed, blocked by our own pasted
        /// DoLoop.
        /// </param>
        /// <returns></returns>
        private void CCP_TestDoLoopRules(EditOpTypes opType, StringBuilder sbError,
            List<ConnectionPasteItem> outsideFCEConnectorList)
        {
            App.DebugAssert(opType == EditOpTypes.Paste || opType == EditOpTypes.Move,
                "opType == EditOpTypes.Paste || opType == EditOpTypes.Move");

            // This only is used if we have to move blocks and need to distinguish our moved DO's and LOOP's
            // from the blocks in the flowchart.
            var localExistingDoLoops = new List<BlockAddress[]>();

            // If we are doing a move, we have to distinguish between the blocks that are
            // already in their place and the ones that we are moving...  this only has to
            // be done for Move...
            if (opType == EditOpTypes.Move)
            {
                // Collects each buffered DO with its LOOP at their original addresses. The check
                // below then ignores those pairs where they stand in the chart and judges them
                // only at their drop positions. On a paste this list stays empty.
                foreach (var pi in _project.PasteBuffer)
                {
                    // Blocks are easy...
                    if (pi.ItemType == FlowChartObjectTypes.Block)
                    {
                        // We know that it is a block...
                        var item = pi as BlockPasteItem;

                        // We only care about DO's...
                        if (item.BlockType != BlockType.DoLoop)
                        {
                            continue;
                        }

                        // Each pair is stored as [0] the DO address and [1] the LOOP address, the
                        // order in which IsDoLoopValid matches skip entries.
                        var doLoop = new BlockAddress[2];
                        doLoop[0] = item.BlockAddress;
                        doLoop[1] = item.CompanionBlockAddress;

                        localExistingDoLoops.Add(doLoop);
                    }
                }
            }

            // You can't do this up above, because if we are doing a Move
            // operation, we have to know what we are checking against....
            foreach (var pi in _project.PasteBuffer)
            {
                // Blocks are easy...
                if (pi.ItemType == FlowChartObjectTypes.Block)
                {
                    // We know that it is a block...
                    var item = pi as BlockPasteItem;

                    // We only care about DO's...
                    if (item.BlockType != BlockType.DoLoop)
                    {
                        continue;
                    }

                    // Each DO is checked on its own, since every call adds only this one dropped
                    // pair to the chart's pairs. Checking stops at the first failure, so at most
                    // one DO/LOOP error is appended. The outcome is reported only through sbError.
                    if (!IsDoLoopValid(item.BlockPasteAddress, item.CompanionBlockPasteAddress, localExistingDoLoops,
                        sbError))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether a DO and its end LOOP are valid dropped into the chart.
        /// </summary>
        /// <param name="dropBlockDoAddress">Where the do is being dropped</param>
        /// <param name="dropBlockLoopAddress">Where the loop is being dropped</param>
        /// <param name="skipList">Sometimes, we ant to check against an existing flowchart, but not count some block locations, cuz we are moving and don't want them to count</param>
        /// <param name="sbError"></param>
        /// <returns></returns>
        private bool IsDoLoopValid(BlockAddress dropBlockDoAddress, BlockAddress dropBlockLoopAddress,
            List<BlockAddress[]> skipList, StringBuilder sbError)
        {
            // The logic for this portion is that the DO's that we are pasting are existing DO's
            // and LOOP's
            var existingDoLoops = new List<BlockAddress[]>();

            foreach (var block in _flowchart.BlockList)
            {
                // Blocks flagged Deleted are left out of the comparison.
                if (block is CDoLoopBlock && !block.Deleted)
                {
                    var doBlock = (CDoLoopBlock) block;

                    {
                        var skipThisDoLoop = false;
                        if (skipList != null)
                        {
                            for (var j = 0; j < skipList.Count; j++)
                            {
                                // A chart pair is skipped only when both its DO and its LOOP
                                // address match a skip entry.
                                if (skipList[j][0] == doBlock.Address
                                    && skipList[j][1] == doBlock.LoopEndBlock.Address)
                                {
                                    skipThisDoLoop = true;
                                    break;
                                }
                            }
                        }

                        if (!skipThisDoLoop)
                        {
                            var doLoop = new BlockAddress[2];
                            doLoop[0] = doBlock.Address;
                            doLoop[1] = doBlock.LoopEndBlock.Address;
                            existingDoLoops.Add(doLoop);
                        }
                    }
                }
            }

            // First, we'll add our new DO's to the list of existing ones...
            if (existingDoLoops.Count > 0)
            {
                var doLoopPair = new BlockAddress[2];
                doLoopPair[0] = dropBlockDoAddress;
                doLoopPair[1] = dropBlockLoopAddress;

                existingDoLoops.Add(doLoopPair);

                // Then we'll sort the list of DO's in our master list
                var dlcComparer = new DoLoopColumnComparer();
                // The sort is required. The tests below compare each pair only with the pairs
                // after it and flag a conflict by Col, so the order of the pairs decides which one
                // counts as the outer one.
                existingDoLoops.Sort(dlcComparer);

                // Then we'll iterate through the sorted list comparing their end points...
                for (var i = 0; i < existingDoLoops.Count; i++)
                {
                    var curDoLoop = existingDoLoops[i][0];
                    var curDoLoopEnd = existingDoLoops[i][1];

                    // All pairs are compared with each other, not only the dropped one. A conflict
                    // already present among the chart's own pairs also fails the drop.
                    for (var j = i + 1; j < existingDoLoops.Count; j++)
                    {
                        var curDoLoopCompareMe = existingDoLoops[j][0];
                        var curDoLoopEndCompareMe = existingDoLoops[j][1];

                        var errorOccurred = false;

                        if (curDoLoopCompareMe.Row > curDoLoopEnd.Row)
                        {
                            // If their start row is greater than our master end row, then
                            // this DoLoop can't encroach...
                            continue;
                        }

                        // Remember that sorted by column means sorted by FromLeft...  Only the end
                        // point should determine invalid boundary type drops...
                        if (curDoLoopEndCompareMe.Row < curDoLoop.Row)
                        {
                            // And obviously, if their loop is ending before our DO is starting
                            // then no conflict will occur with this one either...
                            continue;
                        }

                        // Example: a pair at rows 2 to 8 in column 1, and a later pair at rows 1
                        // to 10 in column 2. The later pair spans our DO row but sits to the
                        // right, so the first test flags it. The same later pair in column 1
                        // passes, since equal columns are not flagged.
                        if (curDoLoopCompareMe.Row <= curDoLoop.Row
                            && curDoLoopEndCompareMe.Row >= curDoLoop.Row
                            && curDoLoopCompareMe.Col > curDoLoop.Col)
                        {
                            // In this case, we've come across a situation in which they are starting
                            // before we are, and are ending after we are (encompassing us totally),
                            // but they are to our right, so they should have come after us, and we
                            // have a DO boundary issue...
                            errorOccurred = true;
                        }
                        else if (curDoLoopEndCompareMe.Row >= curDoLoopEnd.Row
                                 && curDoLoopCompareMe.Row <= curDoLoopEnd.Row
                                 && curDoLoopCompareMe.Col > curDoLoop.Col)
                        {
                            // This time, we've come across a situation in which they are starting
                            // before we end, but after we start, and are ending after we end or at
                            // any rate at the same time...  but they are to our right, so they should
                            // have come after us, and we have a conflict.
                            errorOccurred = true;
                        }

                        if (errorOccurred)
                        {
                            sbError.Append(FlowChart_Resources.Error_DoLoopInvalidBoundaryDrop);
                            sbError.Append(Environment.NewLine);
                            return false;
                        }
                    }
                }
            }

            // Also reached when the chart holds no other pairs. In that case a lone dropped pair
            // is never tested.
            return true;
        }

        #region IPL_Start

        private void IPL_Start()
        {
            // cell is taken before _mouse is moved to the root cell below. The block checks and
            // the final redraw therefore use the clicked cell, while the line starts at the
            // possibly moved _mouse address.
            var cell = _cells[_mouse.Row, _mouse.Col];

            // First off, we need to make sure that we are given our root cell, and offer its address...
            if (!_cells[_mouse.Row, _mouse.Col].IsRootCell
                && !(_cells[_cells[_mouse.Row, _mouse.Col].RootCell.Address].HotZone == Utilities.Anchor.BlockBottom))
            {
                // The redirect happens unless the clicked cell is itself a root cell or its root
                // cell's HotZone is Right.
                var rootBlockAddress = _cells[_mouse.Row, _mouse.Col].RootCell.Address;

                _mouse.Row = rootBlockAddress.Row;
                _mouse.Col = rootBlockAddress.Col;
            }

            // This should be taken care of in the UP func, but, hey...
            if (cell == null || cell.Block == null)
            {
                return;
            }

            // Filter out invalid working scenarios for In-Process Line.
            // First, we find our active outConnection for our start block...
            var outConnection = cell.Block.Connections.Find(Connections.IsOutConnection);

            // If we are on a one destination block, then we just find the outgoing connection and
            // offer the complete message if it's there...
            if (cell.Block is COneDestinationBlock)
            {
                // A connection whose DestAnchor is None is treated as unused. Any other value
                // means this block's only output is already taken.
                if (outConnection.DestAnchor != Utilities.Anchor.None)
                {
                    MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_OutboundConnectionExists,
                        FCEUtil.BlockTitle(outConnection.DestBlock.Type)),
                        FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A single destination block can only start from its Right anchor (which becomes Bottom)
                else if (_mouse.Anchor != Utilities.Anchor.BlockBottom)
                {
                    // Any other anchor on a one-destination block ends here without a message.
                    return;
                }
            }


            // Otherwise, we can do something more thorough, that does an evil
            // Earache-ish pirouette with the conditionals...
            var yesConnection = cell.Block.Connections.Find(Connections.IsYes);
            var noConnection = cell.Block.Connections.Find(Connections.IsNo);
            var rightSideConnection = cell.Block.Connections.Find(Connections.IsRightSideAnchorSource);
            var bottomConnection = cell.Block.Connections.Find(Connections.IsBottomAnchorSource);

            if (cell.Block.Type == BlockType.Compare)
            {
                // Both outputs taken means no new line can start from this block, whatever anchor
                // was clicked.
                if (yesConnection.DestAnchor != Utilities.Anchor.None && noConnection.DestAnchor != Utilities.Anchor.None)
                {
                    MessageBox.Show(FlowChart_Resources.Error_InProcessLine_CompareFull,
                        FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // On a Compare, an occupied right-side output blocks only a start from the Yes
                // anchor. On a Decision below, it blocks a start from Yes or No.
                if (rightSideConnection.DestAnchor != Utilities.Anchor.None && _mouse.Anchor == Utilities.Anchor.BlockRight)
                {
                    switch (rightSideConnection.Type)
                    {
                        case ConnectionType.Yes:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_CompareYesFull,
                                FCEUtil.BlockTitle(rightSideConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        case ConnectionType.No:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_CompareNoFull,
                                FCEUtil.BlockTitle(rightSideConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                }

                // The Right anchor is checked against the bottom output because a start from Right
                // is turned into a Bottom start further down.
                if (bottomConnection.DestAnchor != Utilities.Anchor.None && _mouse.Anchor == Utilities.Anchor.BlockBottom)
                {
                    switch (bottomConnection.Type)
                    {
                        case ConnectionType.Yes:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_CompareYesFull,
                                FCEUtil.BlockTitle(bottomConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        case ConnectionType.No:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_CompareNoFull,
                                FCEUtil.BlockTitle(bottomConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                }
            }

            if (cell.Block.Type == BlockType.Decision)
            {
                if (yesConnection.DestAnchor != Utilities.Anchor.None && noConnection.DestAnchor != Utilities.Anchor.None)
                {
                    MessageBox.Show(FlowChart_Resources.Error_InProcessLine_DecisionFull,
                        FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Unlike Compare, both the Yes and the No anchor are refused here when the
                // right-side output is taken.
                if (rightSideConnection.DestAnchor != Utilities.Anchor.None && (_mouse.Anchor == Utilities.Anchor.BlockRight || _mouse.Anchor == Utilities.Anchor.BlockRightBottom))
                {
                    switch (rightSideConnection.Type)
                    {
                        case ConnectionType.Yes:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_DecisionYesFull,
                                FCEUtil.BlockTitle(rightSideConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        case ConnectionType.No:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_DecisionNoFull,
                                FCEUtil.BlockTitle(rightSideConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                    }
                }

                if (bottomConnection.DestAnchor != Utilities.Anchor.None && _mouse.Anchor == Utilities.Anchor.BlockBottom)
                {
                    switch (bottomConnection.Type)
                    {
                        case ConnectionType.Yes:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_DecisionYesFull,
                                FCEUtil.BlockTitle(bottomConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        case ConnectionType.No:
                            MessageBox.Show(string.Format(FlowChart_Resources.Error_InProcessLine_DecisionNoFull,
                                FCEUtil.BlockTitle(bottomConnection.DestBlock.Type)),
                                FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                    }
                }
            }


            // ...And then we initialize our In-Process Line and variables...
            _connectMode = ConnectModes.InProcess;
            // Editing menu items stay disabled while the line is in progress.
            EditMenuItemEnable(false, EditMenuItems.All);

            _inProcessLine.Clear();

            // The start address is the possibly redirected _mouse position, not the clicked cell.
            _inProcessSegmentStart.Address = new BlockAddress(_mouse.Row, _mouse.Col);
            _inProcessSegmentStart.Origin = true;
            _inProcessSegmentStart.End = false;

            // Should never really connect to the right side, but we need to
            // attach to the bottom instead...
            if (_mouse.Anchor == Utilities.Anchor.BlockBottom)
            {
                _mouse.Anchor = Utilities.Anchor.BottomCenter;
            }

            _inProcessSegmentStart.Anchor = _mouse.Anchor;

            // Records the DO/LOOP enclosing the start cell, or a None pair when the cell is
            // outside any loop, for use while the line is routed.
            var dobLoopBlockAddress =
                FCEUtil.CellInsideDoLoop(_flowchart, _cells, _inProcessSegmentStart.Address, FlowChartContainer.RightCol);

            if (dobLoopBlockAddress == BlockAddress.None)
            {
                _inProcessDoLoop = new DoLoopInfo(BlockAddress.None, BlockAddress.None);
            }
            else
            {
                _inProcessDoLoop = FCEUtil.GetDoLoopInfo(_cells, dobLoopBlockAddress);
            }

            // But we have to do this for the YES and NO anchors to
            // make sure that they are going out horizontally...
            // Basically, the requirement is that they go out from the side horizontally...
            if (_cells[_inProcessSegmentStart.Address].Block.Type == BlockType.Compare ||
                _cells[_inProcessSegmentStart.Address].Block.Type == BlockType.Decision)
            {
                // Also filter out invalid Anchors, right now the code below only accounts for Left and Right
                // with the Yes and No Anchors as the initial transfer point...
                if (_inProcessSegmentStart.Anchor == Utilities.Anchor.BlockRight || _inProcessSegmentStart.Anchor == Utilities.Anchor.BlockRightBottom)
                {
                    if (_inProcessSegmentStart.Anchor == Utilities.Anchor.BlockRight)
                    {
                        // A Yes or No start first gets a segment within the same cell: Yes runs
                        // out to the Left side, No to the RightSide. The start then moves to that
                        // segment's end, so routing continues horizontally from the side of the
                        // block.
                        _inProcessLine.Add(new Segment(
                            new SegmentPoint(true, false, Utilities.Anchor.BlockRight, _inProcessSegmentStart.Address),
                            new SegmentPoint(false, false, Utilities.Anchor.MidRight, _inProcessSegmentStart.Address),
                            LineType.Normal, Directions.Right, -1));
                    }

                    else if (_inProcessSegmentStart.Anchor == Utilities.Anchor.BlockRightBottom)
                    {
                        _inProcessLine.Add(new Segment(
                            new SegmentPoint(true, false, Utilities.Anchor.BlockRightBottom, _inProcessSegmentStart.Address),
                            new SegmentPoint(false, false, Utilities.Anchor.BottomRight, _inProcessSegmentStart.Address),
                            LineType.Normal, Directions.Right, -1));
                    }

                    // From here on the line's start is the side point, not the Yes or No anchor
                    // itself.
                    _inProcessSegmentStart = _inProcessLine[0].End;
                }
            }

            if (_anchorsVisible)
            {
                // visiblity of anchors depends on type of line being routed..., so we need to Invalidate
                Invalidate(RedrawModes.ViewPort);
            }
            else
            {
                // Without visible anchors, only the clicked cell needs redrawing.
                RedrawCell(cell.Address);
            }

            _host.Status = FlowChart_Resources.Status_InProcessLineStart;
        }

        #endregion

        #endregion
    }
}
