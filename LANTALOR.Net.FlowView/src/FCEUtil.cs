/*
 * Static helpers for the flowchart view that reason about connector lines on a grid of cells,
 * where each cell has a 3 by 3 set of edge and centre anchors plus some Block anchors. The anchor
 * predicates and SubRow/SubCol turn a cell address and an anchor into fine grid coordinates.
 * MeasureDistance uses those coordinates to find straight runs, and StraightLine walks a run one
 * anchor at a time through AdjacentAnchor, adding one Segment per step to the caller's list. Other
 * helpers pick the segments under the mouse, find the DoLoop whose rows cover a cell, average text
 * size at a zoom, and map block types to resource strings. The class keeps no fields, so results
 * come only from the arguments and the objects they refer to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using System.Resources;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// Only members of this assembly can reach these internal static helpers. No call keeps
    /// anything for a later call.
    /// </summary>
    static class FCEUtil
    {
        #region Anchor Location

        /// <summary>
        /// These four overloads pair an edge test on the point's anchor with one address coordinate
        /// of the cell. The top and bottom versions compare only the row, and the left and right
        /// versions compare only the column. A point in any column of the cell's row can therefore
        /// pass OnTheBottom.
        /// </summary>
        internal static Boolean OnTheBottom(SegmentPoint segmentPoint, Cell cell)
        {
            return (OnTheBottom(segmentPoint.Anchor) && (segmentPoint.Address.Row == cell.Address.Row));
        }
        internal static Boolean OnTheTop(SegmentPoint segmentPoint, Cell cell)
        {
            return (OnTheTop(segmentPoint.Anchor) && (segmentPoint.Address.Row == cell.Address.Row));
        }
        internal static Boolean OnTheLeft(SegmentPoint segmentPoint, Cell cell)
        {
            return (OnTheLeft(segmentPoint.Anchor) && (segmentPoint.Address.Col == cell.Address.Col));
        }
        internal static Boolean OnTheRight(SegmentPoint segmentPoint, Cell cell)
        {
            return (OnTheRight(segmentPoint.Anchor) && (segmentPoint.Address.Col == cell.Address.Col));
        }
        /// <summary>
        /// Only the three bottom-edge anchors count. Block anchors never count as being on an edge
        /// in this test or the three like it.
        /// </summary>
        internal static Boolean OnTheBottom(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.BottomLeft || TargetAnchor == Anchor.BottomCenter || TargetAnchor == Anchor.BottomRight;
        }
        internal static Boolean OnTheTop(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.TopLeft || TargetAnchor == Anchor.TopCenter || TargetAnchor == Anchor.TopRight;
        }
        internal static Boolean OnTheLeft(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.TopLeft || TargetAnchor == Anchor.MidLeft || TargetAnchor == Anchor.BottomLeft;
        }
        internal static Boolean OnTheRight(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.TopRight || TargetAnchor == Anchor.MidRight || TargetAnchor == Anchor.BottomRight;
        }
        /// <summary>
        /// The middle horizontal band is MidLeft, MidCenter, MidRight and BlockRight. BlockTop,
        /// BlockBottom, BlockLeft and BlockRightBottom are not part of this set.
        /// </summary>
        internal static Boolean OnTheHorizontalCenter(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.MidLeft || TargetAnchor == Anchor.BlockRight ||
                TargetAnchor == Anchor.MidRight || TargetAnchor == Anchor.MidCenter;
        }
        /// <summary>
        /// The middle vertical band is TopCenter, MidCenter, BottomCenter, BlockTop and BlockLeft.
        /// </summary>
        internal static Boolean OnTheVerticalCenter(Anchor TargetAnchor)
        {
            return TargetAnchor == Anchor.TopCenter || TargetAnchor == Anchor.MidCenter ||
                TargetAnchor == Anchor.BottomCenter || TargetAnchor == Anchor.BlockTop || TargetAnchor == Anchor.BlockLeft;
        }
        /// <summary>
        /// Only anchor positions inside a cell are compared, not addresses. TopLeft and TopRight
        /// give true, while MidLeft and TopCenter give false because they share no band.
        /// </summary>
        internal static Boolean InSameRow(Anchor startAnchor, Anchor endAnchor)
        {
            return (OnTheTop(startAnchor) && OnTheTop(endAnchor)) || (OnTheHorizontalCenter(startAnchor) && OnTheHorizontalCenter(endAnchor)) ||
                (OnTheBottom(startAnchor) && OnTheBottom(endAnchor));
        }
        /// <summary>
        /// This is the column counterpart of InSameRow: both anchors must lie on the left edge,
        /// both on the vertical centre set, or both on the right edge.
        /// </summary>
        internal static Boolean InSameCol(Anchor startAnchor, Anchor endAnchor)
        {
            return (OnTheLeft(startAnchor) && OnTheLeft(endAnchor)) || (OnTheVerticalCenter(startAnchor) && OnTheVerticalCenter(endAnchor)) ||
                (OnTheRight(startAnchor) && OnTheRight(endAnchor));
        }
        /// <summary>
        /// Only the two endpoints are compared with MidCenter. A segment is one anchor step, so
        /// this is enough to tell whether the step touches the cell centre.
        /// </summary>
        internal static Boolean GoesThroughCenter(Segment segment)
        {
            return ((segment.Start.Anchor == Anchor.MidCenter) || (segment.End.Anchor == Anchor.MidCenter));
        }
        /// <summary>
        /// Both endpoints must share one address and sit on the top edge. This matches steps inside
        /// one cell such as TopLeft to TopCenter, but not a step that crosses into the next cell.
        /// </summary>
        internal static Boolean InTopRow(Segment segment)
        {
            return (segment.Start.Address == segment.End.Address && OnTheTop(segment.Start.Anchor) && OnTheTop(segment.End.Anchor));
        }
        internal static Boolean InBottomRow(Segment segment)
        {
            return (segment.Start.Address == segment.End.Address && OnTheBottom(segment.Start.Anchor) && OnTheBottom(segment.End.Anchor));
        }
        #endregion //Anchor Location

        #region MeasureDistance

        /// <summary>
        /// This gives the anchor's virtual row inside its cell: 0 for the top, 1 for the middle, 2
        /// for the bottom. Most Block anchors sit in the middle row, and BlockRightBottom sits in
        /// the bottom row. Any other value returns -1 instead of throwing.
        /// </summary>
        internal static int SubRow(Anchor anchor)
        {
            switch (anchor)
            {
                //Top Row
                case Anchor.TopLeft:
                case Anchor.TopCenter:
                case Anchor.TopRight:
                    return 0;

                //Middle Row
                case Anchor.MidLeft:
                case Anchor.MidRight:
                case Anchor.MidCenter:
                case Anchor.BlockTop:
                case Anchor.BlockBottom:
                case Anchor.BlockRight:
                case Anchor.BlockLeft:
                    return 1;

                //Bottom Row
                case Anchor.BottomLeft:
                case Anchor.BottomCenter:
                case Anchor.BottomRight:
                case Anchor.BlockRightBottom:
                    return 2;

                //Not a row
                default:
                    return -1;
            }
        }
        /// <summary>
        /// This gives the anchor's virtual column inside its cell: 0 for left, 1 for middle, 2 for
        /// right. Every Block anchor, BlockRightBottom included, maps to the middle column. Unlike
        /// SubRow, any unlisted anchor, NullAnchor among them, throws.
        /// </summary>
        internal static int SubCol(Anchor anchor)
        {
            switch (anchor)
            {
                //Left Column
                case Anchor.TopLeft:
                case Anchor.MidLeft:
                case Anchor.BottomLeft:
                    return 0;

                //Middle Column
                case Anchor.TopCenter:
                case Anchor.BottomCenter:
                case Anchor.MidCenter:
                case Anchor.BlockTop:
                case Anchor.BlockBottom:
                case Anchor.BlockRight:
                case Anchor.BlockLeft:
                case Anchor.BlockRightBottom:
                    return 1;

                //Right Column
                case Anchor.TopRight:
                case Anchor.MidRight:
                case Anchor.BottomRight:
                    return 2;

                //Undefined Column
                default:
                    throw new Exception("FC.SubCol: Invalid anchor!");
            }
        }
        /// <summary>
        /// When the cell is missing, holds no block, or is itself the root, the result is a new
        /// BlockAddress built from the input. Otherwise the result is built from the address of the
        /// root cell recorded on that cell.
        /// </summary>
        internal static BlockAddress GetRootCellAddress(Cells cells, BlockAddress cellAddress)
        {
            if (null == cells[cellAddress])
            {
                //Cell is empty
                return new BlockAddress(cellAddress);
            }
            if (null == cells[cellAddress].Block)
            {
                //No Block
                return new BlockAddress(cellAddress);
            }
            if (cells[cellAddress].IsRootCell)
            {
                //Is Root Cell
                return new BlockAddress(cellAddress);
            }
            // At this point the cell is a non-root part of a block, so the root cell's address
            // stands for the whole block.
            return new BlockAddress(cells[cellAddress].RootCell.Address);
        }
        /// <summary>
        /// This finds the bottom cell of a block that spans several rows, in the root's column. An
        /// empty or blockless cell gives back a new address built from the input.
        /// </summary>
        internal static BlockAddress GetLastCellAddress(Cells cells, BlockAddress cellAddress)
        {
            if (null == cells[cellAddress])
            {
                return new BlockAddress(cellAddress);
            }
            if (null == cells[cellAddress].Block)
            {
                //No Block
                return new BlockAddress(cellAddress);
            }
            // Starting from the root, and not from the given cell, means any cell of a tall block
            // gives the same last cell.
            BlockAddress rootCellAddress = GetRootCellAddress(cells, cellAddress);
            // The debug checks require a block at both the root and the computed last cell. They
            // fire if Height does not match the cells the block occupies.
            App.DebugAssert(cells.ContainsBlock(rootCellAddress));
            BlockAddress lastCellAddress = new BlockAddress(rootCellAddress);
            // Height counts the root row, so one is taken off. For example, a root at row 4 with
            // Height 3 gives row 6.
            lastCellAddress.Row += cells[rootCellAddress].Block.Height - 1;
            App.DebugAssert(cells.ContainsBlock(lastCellAddress));

            return lastCellAddress;
        }
        /// <summary>
        /// Each endpoint becomes a fine coordinate of 3 times the cell index plus the anchor's
        /// sub-row or sub-column. Start (row 2, col 1) BottomCenter maps to (8, 4), and end (row 4,
        /// col 1) TopCenter maps to (12, 4). They share a column, so the result is 4 segments going
        /// Down. A pair that shares neither a fine row nor a fine column keeps NullRoute's starting
        /// values.
        /// </summary>
        internal static Measurement MeasureDistance(BlockAddress startAddress, Anchor startAnchor, BlockAddress endAddress, Anchor endAnchor)
        {
            // Returning early here also keeps NullAnchor away from SubCol, which would throw on
            // it.
            if (startAnchor == Anchor.NullAnchor || endAnchor == Anchor.NullAnchor)
                return Measurement.NullRoute;
            // Inside one cell, BottomCenter to BlockTop or BlockBottom is reported as no route.
            // Without this check, BottomCenter at fine (2,1) to BlockTop at (1,1) would measure as
            // 1 segment Up.
            if (startAddress == endAddress)
            {
                if ((startAnchor == Anchor.BottomCenter && endAnchor == Anchor.BlockTop) ||
                    (startAnchor == Anchor.BottomCenter && endAnchor == Anchor.BlockBottom))
                    return Measurement.NullRoute;
            }
            // The result starts from NullRoute's values and is changed only when the endpoints
            // line up.
            Measurement calcMeasurement = Measurement.NullRoute;

            // Map addresses (3 virtual rows per cell)
            int startRow = 3 * startAddress.Row + SubRow(startAnchor);
            int startCol = 3 * startAddress.Col + SubCol(startAnchor);
            int endRow = 3 * endAddress.Row + SubRow(endAnchor);
            int endCol = 3 * endAddress.Col + SubCol(endAnchor);

            // Calculate Distance
            if (startCol == endCol)
            {
                //Drawing vertically
                //Segments = distance between rows
                calcMeasurement.Segments = System.Math.Abs(endRow - startRow);
                // Identical endpoints give 0 segments and leave Direction at NullRoute's value.
                if (startRow < endRow) calcMeasurement.Direction = Directions.Down;
                else if (startRow > endRow) calcMeasurement.Direction = Directions.Up;
            }
            else if (startRow == endRow)
            {
                //Drawing horizontally
                //Segments = distance between columns
                calcMeasurement.Segments = System.Math.Abs(endCol - startCol);
                if (startCol < endCol) calcMeasurement.Direction = Directions.Right;
                else if (startCol > endCol) calcMeasurement.Direction = Directions.Left;
            }
            return calcMeasurement;
        }
        /// <summary>
        /// None and any other value not listed map to None.
        /// </summary>
        internal static Directions ReverseDirection(Directions Direction)
        {
            switch (Direction)
            {
                case Directions.Up: return Directions.Down;
                case Directions.Down: return Directions.Up;
                case Directions.Left: return Directions.Right;
                case Directions.Right: return Directions.Left;
            }
            return Directions.None;
        }
        /// <summary>
        /// This edits the route in place by deleting each adjacent step that is followed by its
        /// reverse, until none remain. Each pass removes at most one pair and then rescans from the
        /// start. [Right, Up, Down, Left] first loses Up,Down and then Right,Left, leaving an empty
        /// list. With SkipFirst the pair made of entries 0 and 1 is never compared, so the first
        /// entry is never removed.
        /// </summary>
        internal static void RemoveDoubleBacks(List<Directions> Route, Boolean SkipFirst)
        {
            Boolean UndepthNeeded;
            do
            {
                // Fewer than two entries cannot hold a pair. This is also how the loop ends once
                // removals shrink the route to zero or one entries.
                if (Route.Count < 2) return;
                UndepthNeeded = true;
                // Each pass starts comparing from the first entry, because an earlier removal can
                // bring two reversing steps next to each other.
                Directions LastDirection = Route[0];
                Directions ReverseDirection = Directions.None;
                for (int RouteDepth = 1; RouteDepth < Route.Count; RouteDepth++)
                {
                    // With SkipFirst, entry 1 only becomes the previous step for the next
                    // comparison and is never paired with entry 0.
                    if (RouteDepth == 1 && SkipFirst)
                    {
                        LastDirection = Route[RouteDepth];
                        continue;
                    }
                    switch (Route[RouteDepth])
                    {
                        case Directions.Up: ReverseDirection = Directions.Down; break;
                        case Directions.Down: ReverseDirection = Directions.Up; break;
                        case Directions.Left: ReverseDirection = Directions.Right; break;
                        case Directions.Right: ReverseDirection = Directions.Left; break;
                    }
                    if (LastDirection == ReverseDirection)
                    {
                        // This removes the previous step and the current one together. Example: at
                        // RouteDepth 2 in [Right, Up, Down, Left], entries 1 and 2 go, leaving
                        // [Right, Left].
                        Route.RemoveRange(RouteDepth - 1, 2);
                        UndepthNeeded = false;
                    }
                    // While nothing is removed, LastDirection follows the previous entry. After a
                    // removal the indices have shifted, so the pass stops and the outer loop scans
                    // again.
                    if (UndepthNeeded) LastDirection = Route[RouteDepth];
                    if (!UndepthNeeded) break;
                }
            } while (!UndepthNeeded);
        }

        #endregion //MeasureDistance

        /// <summary>
        /// A line segment under the mouse takes priority. Only when none matches does the lookup
        /// fall back to segments that start at the hovered anchor.
        /// </summary>
        internal static List<Segment> GetMouseSegments(Cells cells, MouseSegments mouseSegment, Anchor mouseAnchor, BlockAddress address)
        {
            List<Segment> selectedList = MouseSegment_Segments(cells, mouseSegment, address);
            // Count is never negative, so this test simply means the list is empty.
            if (selectedList.Count <= 0) selectedList = MouseAnchor_Segments(cells, mouseAnchor, address);
            return selectedList;
        }
        /// <summary>
        /// Only segments that start at this anchor in this cell are picked, so a segment that
        /// merely ends here is skipped. Anchors not in the case list, such as BottomRight, give an
        /// empty list.
        /// </summary>
        internal static List<Segment> MouseAnchor_Segments(Cells cells, Anchor mouseAnchor, BlockAddress address)
        {
            List<Segment> selectedList = new List<Segment>();
            switch (mouseAnchor)
            {
                case Anchor.TopLeft:
                case Anchor.TopCenter:
                case Anchor.TopRight:
                case Anchor.MidLeft:
                case Anchor.MidRight:
                case Anchor.MidCenter:
                case Anchor.BottomLeft:
                case Anchor.BottomCenter:
                case Anchor.BlockRight:
                case Anchor.BlockRightBottom:
                    foreach (Segment segment in cells[address].Segments)
                    {
                        if ((segment.Start.Anchor == mouseAnchor) && (segment.Start.Address == address))
                        {
                            // The debug check requires the cell's segment list to hold each
                            // segment only once.
                            App.DebugAssert(selectedList.Contains(segment) == false);
                            selectedList.Add(segment);
                        }
                    }
                    break;
            }
            return selectedList;
        }
        /// <summary>
        /// Most cases match a segment by its two anchors in either order and do not compare
        /// addresses. BlockBottom_Bottom also requires the start to be in this cell.
        /// BlockRightSide_Right matches only one direction, and LoopBack returns as soon as it
        /// finds its first match. An unknown value gives an empty list.
        /// </summary>
        internal static List<Segment> MouseSegment_Segments(Cells cells, MouseSegments MouseSegment, BlockAddress Address)
        {
            List<Segment> selectedList = new List<Segment>();
            foreach (Segment segment in cells[Address].Segments)
            {
                switch (MouseSegment)
                {
                    case MouseSegments.TopLeft_TopCenter:
                        if ((segment.Start.Anchor == Anchor.TopLeft && segment.End.Anchor == Anchor.TopCenter) ||
                                (segment.End.Anchor == Anchor.TopLeft && segment.Start.Anchor == Anchor.TopCenter))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.TopCenter_TopRight:
                        if ((segment.Start.Anchor == Anchor.TopCenter && segment.End.Anchor == Anchor.TopRight) ||
                                (segment.End.Anchor == Anchor.TopCenter && segment.Start.Anchor == Anchor.TopRight))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.Left_Center:
                        if ((segment.Start.Anchor == Anchor.MidLeft && segment.End.Anchor == Anchor.MidCenter) ||
                                (segment.End.Anchor == Anchor.MidLeft && segment.Start.Anchor == Anchor.MidCenter))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.Center_Right:
                        if ((segment.Start.Anchor == Anchor.MidCenter && segment.End.Anchor == Anchor.MidRight) ||
                                (segment.End.Anchor == Anchor.MidCenter && segment.Start.Anchor == Anchor.MidRight))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.BottomLeft_BottomCenter:
                        if ((segment.Start.Anchor == Anchor.BottomLeft && segment.End.Anchor == Anchor.BottomCenter) ||
                                (segment.End.Anchor == Anchor.BottomLeft && segment.Start.Anchor == Anchor.BottomCenter))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.BottomCenter_BottomRight:
                        if ((segment.Start.Anchor == Anchor.BottomCenter && segment.End.Anchor == Anchor.BottomRight) ||
                                (segment.End.Anchor == Anchor.BottomCenter && segment.Start.Anchor == Anchor.BottomRight))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.TopLeft_Left:
                        if ((segment.Start.Anchor == Anchor.TopLeft && segment.End.Anchor == Anchor.MidLeft) ||
                                (segment.End.Anchor == Anchor.TopLeft && segment.Start.Anchor == Anchor.MidLeft))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.Left_BottomLeft:
                        if ((segment.Start.Anchor == Anchor.MidLeft && segment.End.Anchor == Anchor.BottomLeft) ||
                                (segment.End.Anchor == Anchor.MidLeft && segment.Start.Anchor == Anchor.BottomLeft))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.TopCenter_Center:
                        if ((segment.Start.Anchor == Anchor.TopCenter && segment.End.Anchor == Anchor.MidCenter) ||
                                (segment.End.Anchor == Anchor.TopCenter && segment.Start.Anchor == Anchor.MidCenter))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.Center_BottomCenter:
                        if ((segment.Start.Anchor == Anchor.MidCenter && segment.End.Anchor == Anchor.BottomCenter) ||
                                (segment.End.Anchor == Anchor.MidCenter && segment.Start.Anchor == Anchor.BottomCenter))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.TopRight_Right:
                        if ((segment.Start.Anchor == Anchor.TopRight && segment.End.Anchor == Anchor.MidRight) ||
                                (segment.End.Anchor == Anchor.TopRight && segment.Start.Anchor == Anchor.MidRight))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.Right_BottomRight:
                        if ((segment.Start.Anchor == Anchor.MidRight && segment.End.Anchor == Anchor.BottomRight) ||
                                (segment.End.Anchor == Anchor.MidRight && segment.Start.Anchor == Anchor.BottomRight))
                            selectedList.Add(segment);
                        break;
                    // BottomCenter paired with TopCenter is the step across a cell boundary. It is
                    // selected only when its start lies in the hovered cell, so the matching step
                    // stored under a neighbouring start address is ignored.
                    case MouseSegments.BlockBottom_Bottom:
                        if (((segment.Start.Anchor == Anchor.BottomCenter && segment.End.Anchor == Anchor.TopCenter) ||
                                (segment.End.Anchor == Anchor.BottomCenter && segment.Start.Anchor == Anchor.TopCenter)) &&
                                (segment.Start.Address.Row == Address.Row) && (segment.Start.Address.Col == Address.Col))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.BlockTop_Top:
                        if ((segment.Start.Anchor == Anchor.TopCenter && segment.End.Anchor == Anchor.BlockTop) ||
                                (segment.End.Anchor == Anchor.TopCenter && segment.Start.Anchor == Anchor.BlockTop))
                            selectedList.Add(segment);
                        break;
                    case MouseSegments.BlockRightSide_Right:
                        // Only the BlockRight to MidRight direction is selected. A segment stored
                        // the other way round does not match.
                        if (segment.Start.Anchor == Anchor.BlockRight && segment.End.Anchor == Anchor.MidRight)
                            selectedList.Add(segment);
                        break;
                    // At most one LoopBack segment is returned, which is the first one found in
                    // the cell's list.
                    case MouseSegments.LoopBack:
                        if (segment.Type == LineType.LoopBack)
                        {
                            selectedList.Add(segment);
                            return selectedList;
                        }
                        break;
                }
            }
            return selectedList;
        }
        /// <summary>
        /// This walks from the start point in Direction one anchor step at a time and appends one
        /// Segment per step. Down from (row 0, col 0) MidCenter to (row 1, col 0) TopCenter gives
        /// two segments: MidCenter to BottomCenter in cell (0,0), then BottomCenter to TopCenter in
        /// cell (1,0). The end must differ from the start and lie along Direction, because the loop
        /// stops only when the moved-to address and anchor equal it. Otherwise it throws once a
        /// cell lookup yields null.
        /// </summary>
        internal static void StraightLine(int ConnectorNumber, Cells cells, List<Segment> SegmentList, Directions Direction, LineType Type,
                BlockAddress StartAddress, Anchor StartAnchor, BlockAddress EndAddress, Anchor EndAnchor)
        {
            // MoveToAnchor holds the current position. FromAnchor is only used to detect when a
            // step leaves the cell.
            Anchor MoveToAnchor = StartAnchor;
            Anchor FromAnchor = Anchor.NullAnchor;
            // A fresh address is built from the row and column so that the Row and Col changes
            // below do not touch StartAddress.
            BlockAddress MoveToAddress = new BlockAddress(StartAddress.Row, StartAddress.Col);
            do
            {
                // The cell must exist before a segment point can be placed in it. A null cell
                // throws instead of extending the grid.
                Cell moveToCell = cells.GetCell(MoveToAddress.Row, MoveToAddress.Col);
                if (moveToCell == null)
                {
                    throw new Exception("FCEUtil.StraightLine: Internal Error - Tried to expand flowchart beyond product limits.");
                }
                // The segment start takes the address of the cell actually found, paired with the
                // current anchor.
                SegmentPoint connectorStart = new SegmentPoint(false, false, MoveToAnchor, moveToCell.Address);
                // The plain step with Occupied false tells whether this move lands on the opposite
                // edge of a neighbouring cell.
                FromAnchor = FCEUtil.AdjacentAnchor(MoveToAnchor, Direction, false);
                // Reaching a far-edge anchor means the step has left the current cell, so the
                // address moves one row or column. An Up step lowers Row and a Down step raises
                // it. The column rule follows the same pattern.
                if (Direction == Directions.Up && (FromAnchor == Anchor.BottomLeft || FromAnchor == Anchor.BottomCenter || FromAnchor == Anchor.BottomRight)) MoveToAddress.Row--;
                if (Direction == Directions.Down && (FromAnchor == Anchor.TopLeft || FromAnchor == Anchor.TopCenter || FromAnchor == Anchor.TopRight)) MoveToAddress.Row++;
                if (Direction == Directions.Left && (FromAnchor == Anchor.TopRight || FromAnchor == Anchor.MidRight || FromAnchor == Anchor.BottomRight)) MoveToAddress.Col--;
                if (Direction == Directions.Right && (FromAnchor == Anchor.TopLeft || FromAnchor == Anchor.MidLeft || FromAnchor == Anchor.BottomLeft)) MoveToAddress.Col++;
                // The next anchor is worked out again for the cell being entered. An occupied cell
                // makes lines stop at BlockRight or BlockTop instead of running to MidCenter
                // through the block.
                MoveToAnchor = AdjacentAnchor(MoveToAnchor, Direction, null != cells[MoveToAddress.Row, MoveToAddress.Col] && null != cells[MoveToAddress.Row, MoveToAddress.Col].Block);
                // The cell being entered must also exist, and the segment end takes its address
                // together with the newly worked-out anchor.
                Cell connectorNextCell = cells.GetCell(MoveToAddress.Row, MoveToAddress.Col);
                if (connectorNextCell == null)
                {
                    throw new Exception("FCEUtil.StraightLine: Internal Error - Tried to expand flowchart beyond product limits.");
                }
                SegmentPoint connectorEnd = new SegmentPoint(false, false, MoveToAnchor, connectorNextCell.Address);
                // Each step becomes one Segment tagged with ConnectorNumber, Type and Direction,
                // added in walking order.
                SegmentList.Add(new Segment(connectorStart, connectorEnd, Type, Direction, ConnectorNumber));
            } while (MoveToAddress.Row != EndAddress.Row || MoveToAddress.Col != EndAddress.Col || MoveToAnchor != EndAnchor);
        }
        /// <summary>
        /// Returns the next anchor one step in the given direction. Edge anchors wrap to the
        /// opposite edge of the neighbouring cell, for example TopLeft moving Up gives
        /// BottomLeft. Occupied changes the result only for MidRight moving Left and
        /// TopCenter moving Down. Any pair not listed throws.
        /// </summary>
        internal static Anchor AdjacentAnchor(Anchor Anchor, Directions Direction, Boolean Occupied)
        {
            // The outer switch picks the direction and the inner switch the anchor. A break drops
            // to the throw at the end for any pair not listed, so Block anchors moving Right or Up
            // throw.
            switch (Direction)
            {
                case Directions.Left:
                    switch (Anchor)
                    {
                        case Anchor.TopLeft: return Anchor.TopRight;
                        case Anchor.MidLeft: return Anchor.MidRight;
                        case Anchor.BottomLeft: return Anchor.BottomRight;
                        case Anchor.TopCenter: return Anchor.TopLeft;
                        case Anchor.MidCenter: return Anchor.MidLeft;
                        case Anchor.BottomCenter: return Anchor.BottomLeft;
                        case Anchor.TopRight: return Anchor.TopCenter;
                        case Anchor.MidRight:
                            // Moving Left into an occupied cell stops at the block's right side
                            // instead of going on to its centre.
                            if (Occupied) return Anchor.BlockRight;
                            else return Anchor.MidCenter;
                        case Anchor.BottomRight: return Anchor.BottomCenter;
                        // Continuing Left from BlockRight reaches MidCenter, so a run that stopped
                        // at a block's side can still be extended.
                        case Anchor.BlockRight: return Anchor.MidCenter;
                    }
                    break;
                case Directions.Right:
                    switch (Anchor)
                    {
                        case Anchor.TopLeft: return Anchor.TopCenter;
                        case Anchor.MidLeft: return Anchor.MidCenter;
                        case Anchor.BottomLeft: return Anchor.BottomCenter;
                        case Anchor.TopCenter: return Anchor.TopRight;
                        case Anchor.MidCenter: return Anchor.MidRight;
                        case Anchor.BottomCenter: return Anchor.BottomRight;
                        case Anchor.TopRight: return Anchor.TopLeft;
                        case Anchor.MidRight: return Anchor.MidLeft;
                        case Anchor.BottomRight: return Anchor.BottomLeft;
                    }
                    break;
                case Directions.Up:
                    switch (Anchor)
                    {
                        case Anchor.TopLeft: return Anchor.BottomLeft;
                        case Anchor.MidLeft: return Anchor.TopLeft;
                        case Anchor.BottomLeft: return Anchor.MidLeft;
                        case Anchor.TopCenter: return Anchor.BottomCenter;
                        case Anchor.MidCenter: return Anchor.TopCenter;
                        case Anchor.BottomCenter: return Anchor.MidCenter;
                        case Anchor.TopRight: return Anchor.BottomRight;
                        case Anchor.MidRight: return Anchor.TopRight;
                        case Anchor.BottomRight: return Anchor.MidRight;
                    }
                    break;
                case Directions.Down:
                    switch (Anchor)
                    {
                        case Anchor.TopLeft: return Anchor.MidLeft;
                        case Anchor.MidLeft: return Anchor.BottomLeft;
                        case Anchor.BottomLeft: return Anchor.TopLeft;
                        case Anchor.TopCenter:
                            // Moving Down into an occupied cell stops at BlockTop. A later Down
                            // step from BlockTop reaches MidCenter.
                            if (Occupied) return Anchor.BlockTop;
                            else return Anchor.MidCenter;
                        case Anchor.MidCenter: return Anchor.BottomCenter;
                        case Anchor.BottomCenter: return Anchor.TopCenter;
                        case Anchor.TopRight: return Anchor.MidRight;
                        case Anchor.MidRight: return Anchor.BottomRight;
                        case Anchor.BottomRight: return Anchor.TopRight;
                        case Anchor.BlockTop: return Anchor.MidCenter;
                    }
                    break;
            }
            throw new Exception("FrmFlowChartEditor.AdjacentAnchor: Invalid Anchor passed");
        }
        /// <summary>
        /// Only rows are compared. A DoLoop in any column from 0 to maxCols-1 whose rows, from its
        /// own row to its LoopEndBlock's row, cover the target row counts. The target's column
        /// plays no part. Example: a DoLoop at (2,3) whose end block is at row 7 and a target at
        /// (5,0) give (2,3). When no DoLoop is found the result is BlockAddress.None.
        /// </summary>
        internal static BlockAddress CellInsideDoLoop(CFlowchart flowchart, Cells cells, BlockAddress targetCellAddress, int maxCols)
        {
            //If Target Cell is a DoLoop, it will be contained, return it
            if (cells.ContainsBlock(targetCellAddress) && cells[targetCellAddress].Block.Type == BlockType.DoLoop)
            {
                return targetCellAddress;
            }
            BlockAddress doLoop = BlockAddress.None;
            // Rows are scanned from the target upward and later matches overwrite earlier ones.
            // Only DoLoops whose row span contains the target count as matches, so the result is
            // the containing DoLoop in the smallest row number, and the rightmost one in that row.
            for (int row = targetCellAddress.Row; row >= 0; row--)
            {
                // ContainsBlock is checked first so that Block is read only from cells that hold
                // one.
                for (int col = 0; col < maxCols; col++) if (cells.ContainsBlock(row, col) && cells[row, col].Block.Type == BlockType.DoLoop)
                    {
                        // The flowchart's block at that address is cast to CDoLoopBlock, so a
                        // DoLoop-typed cell must map to a CDoLoopBlock.
                        CDoLoopBlock candidate = (CDoLoopBlock)flowchart.BlockReferenceForAddress(new BlockAddress(row, col));
                        if (targetCellAddress.Row >= candidate.Address.Row && targetCellAddress.Row <= candidate.LoopEndBlock.Address.Row)
                            doLoop = new BlockAddress(row, col);
                    }
            }
            if (doLoop == BlockAddress.None)
            {
                return doLoop; //No DoLoop So Don't Bother
            }
            CDoLoopBlock doLoopBlock = (CDoLoopBlock)flowchart.BlockReferenceForAddress(doLoop);
            if (targetCellAddress.Row >= doLoopBlock.Address.Row && targetCellAddress.Row <= doLoopBlock.LoopEndBlock.Address.Row)
            {
                return doLoop;
            }
            return BlockAddress.None;
        }
        /// <summary>
        /// The DoLoop's address is paired with the address of its LoopEndBlock. The block at that
        /// address must be a CDoLoopBlock, or the cast throws.
        /// </summary>
        internal static DoLoopInfo GetDoLoopInfo(Cells cells, BlockAddress DoLoop)
        {
            return new DoLoopInfo(DoLoop, ((CDoLoopBlock)cells[DoLoop.Row, DoLoop.Col].Block).LoopEndBlock.Address);
        }
        /// <summary>
        /// Each of the 52 letters is measured on its own, with the zoom factors set as the scale
        /// transform. The widths and heights are summed, then divided by 52 to give an average per
        /// character. The Graphics made from the window handle is disposed by the using block.
        /// </summary>
        internal static SizeF AverageCharacterSize(Font font, IntPtr FlowChartHwnd, float ZoomX, float ZoomY)
        {
            string s = @"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            SizeF totalSize = new SizeF();
            using (var g = Graphics.FromHwnd(FlowChartHwnd))
            {
                g.ScaleTransform(ZoomX, ZoomY);
                // The loop count and the divisor below both equal the length of s. Changing the
                // sample letters means changing both.
                for (int i = 0; i < 52; i++)
                {
                    SizeF c = g.MeasureString(s.Substring(i, 1), font);
                    totalSize.Width += c.Width;
                    totalSize.Height += c.Height;
                }
            }
            return new SizeF(totalSize.Width / 52, totalSize.Height / 52);
        }
        /// <summary>
        /// This maps each listed block type to its title resource string. Any type not listed gives
        /// an empty string, not an exception.
        /// </summary>
        internal static string BlockTitle(BlockType blockType)
        {
            switch (blockType)
            {
                case BlockType.Begin:
                    return FlowChart_Resources.BlockTitle_Begin;
                case BlockType.Calc:
                    return FlowChart_Resources.BlockTitle_Calculation;
                case BlockType.Call:
                    return FlowChart_Resources.BlockTitle_Call;
                case BlockType.COM:
                    return FlowChart_Resources.BlockTitle_Communication;
                case BlockType.Compare:
                    return FlowChart_Resources.BlockTitle_Compare;
                case BlockType.Control:
                    return FlowChart_Resources.BlockTitle_Control;
                case BlockType.Decision:
                    return FlowChart_Resources.BlockTitle_Decision;
                case BlockType.DoLoop:
                    return FlowChart_Resources.BlockTitle_DoLoop;
                case BlockType.Enable:
                    return FlowChart_Resources.BlockTitle_Enable;
                case BlockType.Freeze:
                    return FlowChart_Resources.BlockTitle_Freeze;
                case BlockType.Message:
                    return FlowChart_Resources.BlockTitle_Message;
                case BlockType.Motion:
                    return FlowChart_Resources.BlockTitle_Motion;
                case BlockType.Move:
                    return FlowChart_Resources.BlockTitle_Move;
                case BlockType.PID:
                    return FlowChart_Resources.BlockTitle_PID;
                case BlockType.Return:
                    return FlowChart_Resources.BlockTitle_Return;
                case BlockType.RunPgm:
                    return FlowChart_Resources.BlockTitle_RunPgm;
                case BlockType.SQL:
                    return FlowChart_Resources.BlockTitle_SQL;
                case BlockType.Wait:
                    return FlowChart_Resources.BlockTitle_Wait;
            }
            return string.Empty;
        }
        /// <summary>
        /// This works like BlockTitle but reads the BlockName_ resource set. Calc maps to the
        /// Calculation entry and COM to the Communication entry, and any type not listed gives an
        /// empty string.
        /// </summary>
        internal static string BlockName(BlockType BlockType)
        {
            switch (BlockType)
            {
                case BlockType.Begin:
                    return FlowChart_Resources.BlockName_Begin;
                case BlockType.Calc:
                    return FlowChart_Resources.BlockName_Calculation;
                case BlockType.Call:
                    return FlowChart_Resources.BlockName_Call;
                case BlockType.COM:
                    return FlowChart_Resources.BlockName_Communication;
                case BlockType.Compare:
                    return FlowChart_Resources.BlockName_Compare;
                case BlockType.Control:
                    return FlowChart_Resources.BlockName_Control;
                case BlockType.Decision:
                    return FlowChart_Resources.BlockName_Decision;
                case BlockType.DoLoop:
                    return FlowChart_Resources.BlockName_DoLoop;
                case BlockType.Enable:
                    return FlowChart_Resources.BlockName_Enable;
                case BlockType.Freeze:
                    return FlowChart_Resources.BlockName_Freeze;
                case BlockType.Message:
                    return FlowChart_Resources.BlockName_Message;
                case BlockType.Motion:
                    return FlowChart_Resources.BlockName_Motion;
                case BlockType.Move:
                    return FlowChart_Resources.BlockName_Move;
                case BlockType.PID:
                    return FlowChart_Resources.BlockName_PID;
                case BlockType.Return:
                    return FlowChart_Resources.BlockName_Return;
                case BlockType.RunPgm:
                    return FlowChart_Resources.BlockName_RunPgm;
                case BlockType.SQL:
                    return FlowChart_Resources.BlockName_SQL;
                case BlockType.Wait:
                    return FlowChart_Resources.BlockName_Wait;
            }
            return string.Empty;
        }
    }
}
