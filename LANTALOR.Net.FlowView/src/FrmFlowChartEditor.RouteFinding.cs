/*
 * Plans orthogonal connector routes between two anchor points on the flowchart cell grid, as lists
 * of Up/Down/Left/Right steps that become concrete segments. FindRoute drives the search: it
 * repeatedly asks BestPath for the next straight run, backs up one step when every run is blocked,
 * and near the target tries stored adjacent-cell tails from AdjacentRoutes. BestPath uses
 * IsPathClear to probe each step, and IsPathClear reads the shared _inProcessLine list. The
 * list-based DetailedRoute turns a step list into segments through IPL_NextSegment and sets
 * _inProcessDoLoop first; at the end it resets _inProcessLine and _inProcessSegmentStart, so
 * in-process state only lasts until the next route is built.
 */
namespace LANTALOR.Net.FlowView
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;
    using System;    
    using LANTALOR.Net.DataWorks;
    using LANTALOR.Net.FlowWorks;
    using LANTALOR.Net.Utilities;
    using static LANTALOR.Net.Utilities.App;
    using LANTALOR.Net.FlowView;

    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        #region Private Features

        /// <summary>
        /// Returns a Blocked DetailedRoute when no route is found within 100 rounds, or after more
        /// than five failed adjacent-cell completions. Otherwise it returns the route built from
        /// the accumulated step list. The step list always describes a walk from startPoint, so a
        /// position can be rebuilt at any time by replaying it.
        /// </summary>
        private DetailedRoute IPL_AutoRoute_FindRoute(FlowChartPoint startPoint, FlowChartPoint endPoint)
        {
            // Overall heading toward the target; it is recomputed whenever the current position
            // changes, so each BestPath call is steered from where the route now stands.
            Directions direction = IPL_AutoRoute_Direction(startPoint.Address, endPoint.Address);
            FlowChartPoint chartPoint = new FlowChartPoint(startPoint.Address, startPoint.Anchor);
            RouteList workingRouteList = new RouteList();
            // Counts adjacent-cell completion rounds that failed. The sixth failure gives up, so
            // up to six rounds are tried before returning Blocked.
            int adjacentCellAttempts = 0;
            for (int RouteAttempt = 0; RouteAttempt < 100; ++RouteAttempt)
            {
                // Builds a text form of the steps so far, only for the trace message below.
                StringBuilder workingRoute = new StringBuilder();
                foreach (Directions d in workingRouteList)
                {
                    workingRoute.Append(d);
                    workingRoute.Append(";");
                }
                FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 200, "FindRoute: Top of the Loop, now on RouteAttempt {0} - Current Route: {1}", RouteAttempt, workingRoute.ToString());
                // Steps that double back on themselves are removed before the last step is read.
                // Without this, priorCell could be a step that is about to disappear.
                FCEUtil.RemoveDoubleBacks(workingRouteList, false);
                // BestPath will not start a run that reverses this step. With no steps yet, None
                // excludes nothing.
                Directions priorCell = (workingRouteList.Count > 0) ? workingRouteList[workingRouteList.Count - 1] : Directions.None;
                BestPath nextHop = IPL_AutoRoute_BestPath(direction, chartPoint, endPoint, priorCell);
                // The hop's steps are appended before it is checked, so in the reached-the-end
                // branch the list already includes the final hop.
                workingRouteList.AddRange(nextHop.Route);
                // An empty hop means all three candidate directions were blocked. If no steps have
                // been taken yet, nothing can be undone and the route is Blocked.
                if (nextHop.Route.Count == 0)
                {
                    if (workingRouteList.Count == 0)
                    {
                        return new DetailedRoute { Status = PathStatuses.Blocked };
                    }

                    FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 207, "FindRoute: All paths are blocked, backing up one segment and trying again");
                    // Backs up by dropping only the last step. The position is then rebuilt by
                    // replaying the remaining steps from the start anchor through IPL_NextSegment,
                    // rather than by stepping backwards.
                    workingRouteList.RemoveAt(workingRouteList.Count - 1);
                    SegmentPoint backSP = new SegmentPoint(false, false, startPoint.Anchor, startPoint.Address);
                    foreach (Directions d in workingRouteList)
                    {
                        backSP = IPL_NextSegment(backSP, d, false, false).End;
                    }
                    chartPoint = new FlowChartPoint(backSP.Address, backSP.Anchor);
                    direction = IPL_AutoRoute_Direction(chartPoint.Address, endPoint.Address);
                    continue;
                }
                else if (nextHop.End.Address == endPoint.Address
                    && nextHop.End.Anchor == endPoint.Anchor)
                {
                    // The hop ended exactly on the target address and anchor, so the full step
                    // list is expanded into segments from the original start.
                    return IPL_AutoRoute_DetailedRoute(workingRouteList, startPoint.Address, startPoint.Anchor, false);
                }
                else
                {
                    // A value other than None means the hop ended in a cell next to the target
                    // cell, so a stored short tail may be able to finish the route.
                    AdjacentCellDirections direction2 = IPL_AutoRoute_AdjacentCell(nextHop.End.Address, endPoint.Address);
                    if (direction2 != AdjacentCellDirections.None)
                    {
                        // The hop ended inside a block taller than one row, and not in its root
                        // cell.
                        if (_cells.ContainsBlock(nextHop.End.Address) && !_cells[nextHop.End.Address].IsRootCell)
                        {
                            FlowWorks.BlockAddress rootCell = _cells[nextHop.End.Address].RootCell.Address;
                            // Checks whether the hop row is the block's bottom row. For example, a
                            // root at row 3 with height 3 gives a bottom row of 5, so a hop ending
                            // at row 4 passes this test.
                            if (rootCell.Row + _cells[rootCell].Block.Height - 1 != nextHop.End.Address.Row)
                            {
                                // The anchor is on the block's side facing away from the target: a
                                // left anchor with the target further right, or a right anchor
                                // with the target further left. Any adjacent tail would have to
                                // cross the block, so normal hop-by-hop routing continues from
                                // here instead.
                                if ((FCEUtil.OnTheLeft(nextHop.End.Anchor) && nextHop.End.Address.Col < endPoint.Address.Col)
                                    || (FCEUtil.OnTheRight(nextHop.End.Anchor) && nextHop.End.Address.Col > endPoint.Address.Col))
                                {
                                    FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 209, "Find Route: Adjacent Cell Multi High block {0}{1}, continuing...", ColumnNames[nextHop.End.Address.Col].ToString(), nextHop.End.Address.Row - 1, nextHop.End.Anchor);
                                    direction = IPL_AutoRoute_Direction(nextHop.End.Address, endPoint.Address);
                                    chartPoint = nextHop.End;
                                    continue;
                                }
                            }
                        }
                        // Candidate tails for this start anchor, end anchor and neighbouring side,
                        // in the order they will be tried.
                        List<RouteDescriptor> adjacentDescriptors = IPL_AutoRoute_AdjacentRoutes(nextHop.End.Anchor, endPoint.Anchor, direction2, Directions.None);
                        FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 210, string.Format("FindRoute: Attempting to Complete the route from {0}{1} @ {2} to ", ColumnNames[nextHop.End.Address.Col].ToString(), nextHop.End.Address.Row + FirstRow, nextHop.End.Anchor) + string.Format("{0} from the {1} Cell, {2} Adjacent Routes to test...", endPoint.Anchor, direction2, adjacentDescriptors.Count));
                        foreach (RouteDescriptor rd in adjacentDescriptors)
                        {
                            // Holds the matched table entry's RouteCode, used only to label trace
                            // output.
                            uint routeNumber = 0;
                            RouteList workingAdjacentRoute = new RouteList();
                            // Each candidate starts from a fresh copy of the steps so far, so a
                            // failed tail never changes workingRouteList.
                            workingAdjacentRoute.AddRange(workingRouteList);
                            RouteList newRoute = null;
                            // Looks up the tail by a linear scan for an entry with equal
                            // StartAnchor, EndAnchor, DestinationDirection and RoutePriority. The
                            // first match wins.
                            foreach (KeyValuePair<RouteDescriptor, RouteList> thisAdjacentRoute in AdjacentRoutes)
                            {
                                if (((((thisAdjacentRoute.Key.StartAnchor == rd.StartAnchor)
                                            && (thisAdjacentRoute.Key.EndAnchor == rd.EndAnchor))
                                            && (thisAdjacentRoute.Key.DestinationDirection == rd.DestinationDirection))
                                            && (thisAdjacentRoute.Key.RoutePriority == rd.RoutePriority)))
                                {
                                    newRoute = thisAdjacentRoute.Value;
                                    routeNumber = thisAdjacentRoute.Key.RouteCode;
                                    break;
                                }
                            }
                            workingAdjacentRoute.AddRange(newRoute);
                            // Joining the tail can create back-and-forth pairs where the two parts
                            // meet. The flag is true only when the route so far has exactly one
                            // step.
                            FCEUtil.RemoveDoubleBacks(workingAdjacentRoute, workingRouteList.Count == 1);
                            // Each combined route is built as concrete segments from the original
                            // start. Only one whose status is Complete is accepted.
                            DetailedRoute routes = IPL_AutoRoute_DetailedRoute(workingAdjacentRoute, startPoint.Address, startPoint.Anchor, false);
                            FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 210, "Testing Adjacent Route#{0}...", routeNumber);
                            if (routes.Status == PathStatuses.Complete)
                            {
                                FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 20, "Adjacent Route#{0} being used to complete the deterministic path.", routeNumber);
                                return routes;
                            }
                        }
                        // All tails failed for this adjacent position. The search goes on from the
                        // hop end with another BestPath round, and the attempt count bounds how
                        // often this can repeat.
                        ++adjacentCellAttempts;
                        if (adjacentCellAttempts > 5)
                        {
                            FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 220, "FindRoute: Five tries later we still haven't found an adjacent path");
                            return new DetailedRoute { Status = PathStatuses.Blocked };
                        }
                        FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 220, String.Format("FindRoute: Last Hope attempt#{0}", adjacentCellAttempts));
                    }
                }
                // Ordinary progress: the hop end becomes the new position and the heading is
                // recomputed for the next round.
                direction = IPL_AutoRoute_Direction(nextHop.End.Address, endPoint.Address);
                chartPoint = nextHop.End;
            }
            FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 220, "FindRoute: Route Attempt Count exceeded giving up");
            return new DetailedRoute { Status = PathStatuses.Blocked };
        }

        /// <summary>
        /// Proposes the next straight run from startPoint, and returns an empty Route when nothing
        /// is usable. It builds up to three candidate runs, in this order: the requested direction,
        /// then the two directions perpendicular to it. A candidate that lands on the target
        /// address wins at once. Otherwise blocked candidates are dropped, and the rest are ranked
        /// by how close their end is to the target.
        /// </summary>
        private BestPath IPL_AutoRoute_BestPath(Directions direction, FlowChartPoint startPoint, FlowChartPoint finalPoint, Directions lastDirection)
        {
            FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 300, string.Format("BestPath: Requested {0} from {1}{2} @ {3} --> ", direction, ColumnNames[startPoint.Address.Col], startPoint.Address.Row + FirstRow, startPoint.Anchor) + string.Format("{0}{1} @ {2}", ColumnNames[finalPoint.Address.Col], finalPoint.Address.Row + FirstRow, finalPoint.Anchor));
            BestPath[] bpo;
            Anchor bpoEndAnchor;
            Directions oppositeDirection;
            Directions[] currentRoutes;
            Directions excludedDirection;
            int patience_diff_count;
            int LINE_START;
            int disqualifiedPaths;
            BestPath[] goodChoices;
            int goodChoicesIndex;
            int goodChoicesLength;
            FlowWorks.BlockAddress[] bestDistance;
            BestPath choice;
            FlowWorks.BlockAddress minDistance;
            // A BlockRight anchor can only leave by one Right step to MidRight in the same cell;
            // IsPathClear likewise refuses any other direction from this anchor. BlockRightBottom
            // likewise goes to BottomRight.
            if (startPoint.Anchor == Utilities.Anchor.BlockRight)
            {
                return new BestPath { End = new FlowChartPoint(startPoint.Address, Utilities.Anchor.MidRight), Route = new RouteList(new Directions[] { Directions.Right }) };
            }
            if (startPoint.Anchor == Utilities.Anchor.BlockRightBottom)
            {
                return new BestPath { End = new FlowChartPoint(startPoint.Address, Utilities.Anchor.BottomRight), Route = new RouteList(new Directions[] { Directions.Right }) };
            }
            // The opposite is only needed to pick the candidate order below. For example, Down
            // gives Up, which selects the order {Down, Left, Right}.
            switch (direction)
            {
                case Directions.Down:
                    oppositeDirection = Directions.Up;
                    break;
                case Directions.Up:
                    oppositeDirection = Directions.Down;
                    break;
                case Directions.Right:
                    oppositeDirection = Directions.Left;
                    break;
                case Directions.Left:
                    oppositeDirection = Directions.Right;
                    break;
                default:
                    oppositeDirection = Directions.None;
                    break;
            }
            // Each order lists the requested direction first, then the two perpendicular ones.
            // Lower indices win ties later, so this order is also the preference order.
            currentRoutes = null;
            switch (oppositeDirection)
            {
                case Directions.Up:
                    currentRoutes = new Directions[] { Directions.Down, Directions.Left, Directions.Right };
                    break;
                case Directions.Down:
                    currentRoutes = new Directions[] { Directions.Up, Directions.Left, Directions.Right };
                    break;
                case Directions.Right:
                    currentRoutes = new Directions[] { Directions.Left, Directions.Up, Directions.Down };
                    break;
                case Directions.Left:
                    currentRoutes = new Directions[] { Directions.Right, Directions.Up, Directions.Down };
                    break;
            }
            // The reverse of the previous step is never tried, so a run cannot undo the last move.
            // For example, after a Right step, Left is excluded.
            excludedDirection = Directions.None;
            switch (lastDirection)
            {
                case Directions.Down:
                    excludedDirection = Directions.Up;
                    break;
                case Directions.Up:
                    excludedDirection = Directions.Down;
                    break;
                case Directions.Right:
                    excludedDirection = Directions.Left;
                    break;
                case Directions.Left:
                    excludedDirection = Directions.Right;
                    break;
            }
            // Limits how many steps one run may take: three times the larger of the row and column
            // gaps. For example, start (row 2, col 1) and target (row 5, col 3) give max(3, 2) × 3
            // = 9. One more step is allowed when starting from BottomCenter, giving 10.
            patience_diff_count = Math.Max(Math.Max(startPoint.Address.Row, finalPoint.Address.Row) - Math.Min(startPoint.Address.Row, finalPoint.Address.Row), Math.Max(startPoint.Address.Col, finalPoint.Address.Col) - Math.Min(startPoint.Address.Col, finalPoint.Address.Col)) * 3;
            if (startPoint.Anchor == Utilities.Anchor.BottomCenter)
            {
                patience_diff_count++;
            }
            bpo = new BestPath[3];
            LINE_START = 0;
            
            // Each candidate walks straight in its single direction from the start point until it
            // is blocked, runs off the grid, lines up with the target, or reaches the step limit.
            for (LINE_START = 0; (LINE_START < 3); LINE_START++)
            {
                bpo[LINE_START].Route = new RouteList();
                FlowWorks.BlockAddress workingAddress = new FlowWorks.BlockAddress(startPoint.Address);
                bpoEndAnchor = startPoint.Anchor;
                bool foundEnd = false;
                while (!(foundEnd))
                {
                    // A step is taken only if its direction is not the excluded reversal and
                    // IsPathClear approves it from the current anchor.
                    if (((currentRoutes[LINE_START] != excludedDirection)
                                && IPL_AutoRoute_IsPathClear(workingAddress, bpoEndAnchor, currentRoutes[LINE_START])))
                    {
                        Cell tempCell = _cells.GetCell(workingAddress);
                        if ((tempCell == null))
                        {
                            throw new Exception("FrmFlowChartEditor.IPL_AutoRoute_BestPath:  Internal Error - Tried to expand flowchart beyond product limits.");
                        }
                        Segment nextSegment = IPL_NextSegment(new SegmentPoint(false, false, bpoEndAnchor, tempCell.Address), currentRoutes[LINE_START], false, false);
                        // IPL_NextSegment gave no usable end. The run stops at the last good
                        // position, and the refused step is not added.
                        if (((nextSegment.End.Address == FlowWorks.BlockAddress.None)
                                    || (nextSegment.End.Anchor == Utilities.Anchor.None)))
                        {
                            bpo[LINE_START].End.Address = new FlowWorks.BlockAddress(workingAddress);
                            bpo[LINE_START].End.Anchor = bpoEndAnchor;
                            foundEnd = true;
                            continue;
                        }
                        bpoEndAnchor = nextSegment.End.Anchor;
                        workingAddress = nextSegment.End.Address;
                        bpo[LINE_START].Route.Add(currentRoutes[LINE_START]);
                        // The run stops as soon as it shares a row or a column with the target.
                        // From there a later hop can turn straight toward the target.
                        if (((nextSegment.End.Address.Row == finalPoint.Address.Row)
                                    || (nextSegment.End.Address.Col == finalPoint.Address.Col)))
                        {
                            bpo[LINE_START].End.Address = nextSegment.End.Address;
                            // This case applies when the run has lined up on the target's column
                            // but not its row. The cell just below the end must hold something but
                            // no block.
                            if (((nextSegment.End.Address.Row != finalPoint.Address.Row)
                                        && (!(_cells.IsEmpty((nextSegment.End.Address.Row + 1), nextSegment.End.Address.Col)) 
                                        && (_cells[(nextSegment.End.Address.Row + 1), nextSegment.End.Address.Col].Block == null))))
                            {
                                Directions LastSegmentDirection = Directions.None;
                                Anchor LastSegmentEndPoint = Utilities.Anchor.None;
                                if (((bpoEndAnchor == Utilities.Anchor.TopLeft)
                                            || (bpoEndAnchor == Utilities.Anchor.MidLeft)
                                            || (bpoEndAnchor == Utilities.Anchor.BottomLeft))
                                            && (direction == Directions.Right) && (nextSegment.End.Address.Col == finalPoint.Address.Col))
                                {
                                    if ((!(_cells.ContainsBlock(nextSegment.End.Address)) && (nextSegment.End.Address.Col > finalPoint.Address.Col)))
                                    {
                                        LastSegmentDirection = Directions.Right;
                                        switch (bpoEndAnchor)
                                        {
                                            case Utilities.Anchor.TopLeft:
                                                LastSegmentEndPoint = Utilities.Anchor.TopCenter;
                                                break;
                                            case Utilities.Anchor.MidLeft:
                                                LastSegmentEndPoint = Utilities.Anchor.MidCenter;
                                                break;
                                            case Utilities.Anchor.BottomLeft:
                                                LastSegmentEndPoint = Utilities.Anchor.BottomCenter;
                                                break;
                                        }
                                    }
                                }
                                // When the run arrives on a right-side anchor while heading Left
                                // and lines up on the target's column, one more Left step is
                                // planned. It ends at the center anchor of the same level:
                                // TopRight goes to TopCenter, MidRight to MidCenter, BottomRight
                                // to BottomCenter.
                                if (((bpoEndAnchor == Utilities.Anchor.TopRight)
                                            || (bpoEndAnchor == Utilities.Anchor.MidRight)
                                            || (bpoEndAnchor == Utilities.Anchor.BottomRight))
                                            && (direction == Directions.Left) && (nextSegment.End.Address.Col == finalPoint.Address.Col))
                                {
                                    LastSegmentDirection = Directions.Left;
                                    switch (bpoEndAnchor)
                                    {
                                        case Utilities.Anchor.TopRight:
                                            LastSegmentEndPoint = Utilities.Anchor.TopCenter;
                                            break;
                                        case Utilities.Anchor.MidRight:
                                            LastSegmentEndPoint = Utilities.Anchor.MidCenter;
                                            break;
                                        case Utilities.Anchor.BottomRight:
                                            LastSegmentEndPoint = Utilities.Anchor.BottomCenter;
                                            break;
                                    }
                                }
                                // The extra sideways step is appended only if it is clear. The end
                                // anchor then moves to the center, while the end address stays the
                                // same.
                                if (((LastSegmentDirection != Directions.None)
                                            && IPL_AutoRoute_IsPathClear(nextSegment.End.Address, bpoEndAnchor, LastSegmentDirection)))
                                {
                                    bpo[LINE_START].Route.Add(LastSegmentDirection);
                                    bpoEndAnchor = LastSegmentEndPoint;
                                }
                            }
                            bpo[LINE_START].End.Anchor = bpoEndAnchor;
                            foundEnd = true;
                        }
                    }
                    else
                    {
                        bpo[LINE_START].End.Address = new FlowWorks.BlockAddress(workingAddress);
                        bpo[LINE_START].End.Anchor = bpoEndAnchor;
                        foundEnd = true;
                    }
                    // Checked after every pass, so a run never grows past patience_diff_count
                    // steps even if it is still clear.
                    if ((bpo[LINE_START].Route.Count == patience_diff_count))
                    {
                        FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 315, "          Maximum Hop Count of {0} segments reached for {1} Choice", patience_diff_count, currentRoutes[LINE_START]);
                        bpo[LINE_START].End.Address = new FlowWorks.BlockAddress(workingAddress);
                        bpo[LINE_START].End.Anchor = bpoEndAnchor;
                        foundEnd = true;
                    }
                }
            }
            
            // Trace output only. A column of -1 or 26 or more is printed as text instead of being
            // used as an index into ColumnNames.
            for (LINE_START = 0; (LINE_START < 3); LINE_START++)
            {
                StringBuilder routeSB = new StringBuilder();
                foreach (Directions d in bpo[LINE_START].Route)
                {
                    routeSB.Append(string.Format("{0}", d));
                    routeSB.Append(",");
                }
                if ((routeSB.Length > 0))
                {
                    routeSB.Length = (routeSB.Length - 1);
                }
                FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 320, string.Format("          Constructed Choice {0} is {1}", currentRoutes[LINE_START], ((routeSB.Length == 0) ? "Nothing" : routeSB.ToString())) + string.Format(" which takes us to {0}{1} @ {2}", ((bpo[LINE_START].End.Address.Col == -1) || (bpo[LINE_START].End.Address.Col >= 26) ? "Out of Range" : ColumnNames[bpo[LINE_START].End.Address.Col]), (bpo[LINE_START].End.Address.Row + FirstRow), bpo[LINE_START].End.Anchor));
            }
            // A candidate whose end address equals the target address is returned at once, in
            // preference order. Only the address is compared here; FindRoute checks the anchor
            // separately.
            for (LINE_START = 0; (LINE_START < 3); LINE_START++)
            {
                
                if ((bpo[LINE_START].End.Address == finalPoint.Address))
                {
                    {
                        FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 330, string.Format("BestPath1: Returning {0} from {1}{2}, {3} --> ", new object[] {
                                                                                                                                       direction,
                                                                                                                                       ColumnNames[startPoint.Address.Col],
                                                                                                                                       (startPoint.Address.Row + FirstRow),
                                                                                                                                       startPoint.Anchor
                                                                                                                                   }) + string.Format("{0}{1} @ {2} -- {3} Hops", new object[] {
                                                                                                                                                                                            (bpo[LINE_START].End.Address.Row + FirstRow),
                                                                                                                                                                                            ColumnNames[bpo[LINE_START].End.Address.Col],
                                                                                                                                                                                            bpo[LINE_START].End.Anchor,
                                                                                                                                                                                            bpo[LINE_START].Route.Count
                                                                                                                                                                                        }));
                    }
                    return bpo[LINE_START];
                }
            }
            // A candidate is disqualified if it took no steps or its end address is None.
            disqualifiedPaths = 0;
            for (LINE_START = 0; LINE_START < 3; LINE_START++)
                if (bpo[LINE_START].Route.Count == 0 || bpo[LINE_START].End.Address == FlowWorks.BlockAddress.None)
                    disqualifiedPaths++;
            if (disqualifiedPaths > 0)
            {
                // With all three disqualified, an empty Route is returned. FindRoute reads this as
                // blocked and backs up one step.
                if (disqualifiedPaths == 3)
                {
                    BestPath path;
                    path = new BestPath();
                    path.Route = new RouteList();
                    FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 0x14C, "All Possibilities blocked returning empty path");
                    return path;
                }
                // Copies the surviving candidates in their original order, so the requested
                // direction keeps its priority in the ranking below.
                goodChoices = new BestPath[3 - disqualifiedPaths];
                goodChoicesIndex = 0;
                
                for (LINE_START = 0; LINE_START < 3; LINE_START++)
                {
                    if (bpo[LINE_START].Route.Count != 0
                            && bpo[LINE_START].End.Address != FlowWorks.BlockAddress.None)
                    {
                        goodChoices[goodChoicesIndex] = new BestPath();
                        goodChoices[goodChoicesIndex].End = bpo[LINE_START].End;
                        goodChoices[goodChoicesIndex].Route = bpo[LINE_START].Route;
                        goodChoicesIndex++;
                    }
                }
                
            }
            else
            {
                goodChoices = new BestPath[3];

                for (LINE_START = 0; LINE_START < 3; LINE_START++)
                {
                    goodChoices[LINE_START] = new BestPath();
                    goodChoices[LINE_START].End = bpo[LINE_START].End;
                    goodChoices[LINE_START].Route = bpo[LINE_START].Route;
                }
                
            }
            
            goodChoicesLength = goodChoices.Length;
            // With only one usable direction, the run is cut to its first step and its end is
            // recomputed with IPL_NextSegment. FindRoute therefore re-plans after a single step
            // instead of committing to the whole run.
            if ((goodChoicesLength == 1))
            {
                FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 330, string.Format("BestPath: 1 Path not blocked, Returning {0} from {1}{2}, {3} --> ", new object[] {
                                                                                                                                                               direction,
                                                                                                                                                               ColumnNames[startPoint.Address.Col],
                                                                                                                                                               (startPoint.Address.Row + FirstRow),
                                                                                                                                                               startPoint.Anchor
                                                                                                                                                           }) + string.Format("{0}{1} @ {2} -- {3} Hops", new object[] {
                                                                                                                                                                                                    (goodChoices[0].End.Address.Row + FirstRow),
                                                                                                                                                                                                    ColumnNames[goodChoices[0].End.Address.Col],
                                                                                                                                                                                                    goodChoices[0].End.Anchor,
                                                                                                                                                                                                    goodChoices[0].Route.Count
                                                                                                                                                                                                }));
                if ((goodChoices[0].Route.Count > 1))
                {
                    Directions segment1Direction = goodChoices[0].Route[0];
                    goodChoices[0].Route = new RouteList();
                    goodChoices[0].Route.Add(segment1Direction);
                    Segment NextSpot = IPL_NextSegment(new SegmentPoint(false, false, startPoint.Anchor, startPoint.Address), segment1Direction, false, false);
                    goodChoices[0].End = new FlowChartPoint(NextSpot.End.Address, NextSpot.End.Anchor);
                }
                return goodChoices[0];
            }
            // Stores each candidate's distance to the target as a BlockAddress of absolute row and
            // column gaps.
            bestDistance = new FlowWorks.BlockAddress[goodChoicesLength];
            
            for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
            {
                // For example, an end at (4, 3) with the target at (4, 7) gives a gap of (0, 4).
                bestDistance[goodChoicesIndex] = new FlowWorks.BlockAddress(Math.Max(goodChoices[goodChoicesIndex].End.Address.Row, finalPoint.Address.Row) - Math.Min(goodChoices[goodChoicesIndex].End.Address.Row, finalPoint.Address.Row), 
                    
                    Math.Max(goodChoices[goodChoicesIndex].End.Address.Col, finalPoint.Address.Col) - Math.Min(goodChoices[goodChoicesIndex].End.Address.Col, finalPoint.Address.Col));
            }
            
            // The first candidate that already shares a row or column with the target is returned,
            // since it only needs a straight run. This holds even if another candidate ends
            // closer.
            for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
            {
                if (((bestDistance[goodChoicesIndex].Row == 0)
                            || (bestDistance[goodChoicesIndex].Col == 0)))
                {
                    return goodChoices[goodChoicesIndex];
                }
            }
            choice = new BestPath();
            minDistance = bestDistance[0];
            // For vertical headings, candidates are ranked by row gap only; otherwise by column
            // gap only. On a tie, the earliest candidate wins. For example, row gaps {3, 1, 1}
            // pick index 1.
            if (((direction == Directions.Down)
                        || (direction == Directions.Up)))
            {
                
                for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
                {
                    
                    if ((bestDistance[goodChoicesIndex].Row < minDistance.Row))
                    {
                        minDistance.Row = bestDistance[goodChoicesIndex].Row;
                    }
                }
                for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
                {
                    if ((bestDistance[goodChoicesIndex].Row == minDistance.Row))
                    {
                        choice = goodChoices[goodChoicesIndex];
                        break;
                    }
                }
            }
            else
            {
                for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
                {
                    if ((bestDistance[goodChoicesIndex].Col < minDistance.Col))
                    {
                        minDistance.Col = bestDistance[goodChoicesIndex].Col;
                    }
                }
                
                for (goodChoicesIndex = 0; (goodChoicesIndex < goodChoicesLength); goodChoicesIndex++)
                {
                    
                    if ((bestDistance[goodChoicesIndex].Col == minDistance.Col))
                    {
                        choice = goodChoices[goodChoicesIndex];
                        break;
                    }
                }
            }
            
            FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 330, String.Format(
                    "BestPath: Proposing {0} Hops, taking us to {1}{2} @ {3}...",
                    choice.Route.Count,
                    ColumnNames[choice.End.Address.Col],
                    (startPoint.Address.Row + FirstRow),
                    choice.End.Anchor
                ));
            return choice;
        }
        
        /// <summary>
        /// Decides whether one step in direction can be drawn from startAnchor in the cell at
        /// startAddress. It returns false at the grid edge and for a BlockRight anchor going
        /// anything but Right. It also returns false when IPL_NextSegment returns Segment.Empty, or
        /// a segment whose end has its End flag set. Finally, it returns false when the step would
        /// retrace a segment already in the line being drawn or already stored in that cell.
        /// </summary>
        private bool IPL_AutoRoute_IsPathClear(FlowWorks.BlockAddress startAddress, Anchor startAnchor, Directions direction)
        {
            if ((startAnchor == Utilities.Anchor.None))
            {
                return false;
            }
            // Steps that would leave the grid are refused before any cell is looked up. These are:
            // a left anchor in column 0 going Left, a right anchor in the last column going Right,
            // a top anchor in row 0 going Up, and a bottom anchor in the last row going Down.
            if (((FCEUtil.OnTheLeft(startAnchor)
                            && ((direction == Directions.Left)
                            && (startAddress.Col == 0))))
                        || ((FCEUtil.OnTheRight(startAnchor)
                            && ((direction == Directions.Right)
                            && (startAddress.Col == (FlowChartContainer.NumberOfCols - 1)))))
                        || ((FCEUtil.OnTheTop(startAnchor)
                            && ((direction == Directions.Up)
                            && (startAddress.Row == 0))))
                        || ((FCEUtil.OnTheBottom(startAnchor)
                            && ((direction == Directions.Down)
                            && (startAddress.Row == (FlowChartContainer.NumberOfRows - 1)))))
                        || ((startAnchor == Utilities.Anchor.BlockRight)
                            && (direction != Directions.Right)))
            {
                return false;
            }
            // A null cell means the address is outside the grid, which is reported as an internal
            // error rather than a blocked path.
            Cell startingCell = _cells.GetCell(startAddress);
            if ((startingCell == null))
            {
                throw new Exception("FrmFlowChartEditor.IPL_AutoRoute_IsPathClear:  Internal Error - Tried to expand flowchart beyond product limits.");
            }
            Segment nextSegment = IPL_NextSegment(new SegmentPoint(false, false, startAnchor, startingCell.Address), direction, false, false);
            if ((nextSegment == Segment.Empty))
            {
                return false;
            }
            if (nextSegment.End.End)
            {
                return false;
            }
            
            // _inProcessLine holds segments of the line currently being drawn. It is emptied at
            // the end of every list-based DetailedRoute call.
            if ((_inProcessLine.Count > 0))
            {
                
                foreach (Segment s in _inProcessLine)
                {
                    // A step conflicts if it has the same start and end as an existing segment but
                    // runs the other way, or if it is that segment reversed (start and end
                    // swapped).
                    if (((((s.Start == nextSegment.Start)
                                    && ((s.End == nextSegment.End)
                                    && (s.Direction != nextSegment.Direction)))
                                    || ((s.Start == nextSegment.End)
                                    && (s.End == nextSegment.Start)))))
                    {
                        return false;
                    }
                }
                
            }
            // Only segments already stored in the starting cell are checked, using the same rule
            // as above.
            if (!(_cells.IsEmpty(startAddress)))
            {
                
                foreach (Segment s in _cells[startAddress].Segments)
                {
                    if (((((s.Start == nextSegment.Start)
                                    && ((s.End == nextSegment.End)
                                    && (s.Direction != nextSegment.Direction)))
                                    || ((s.Start == nextSegment.End)
                                    && (s.End == nextSegment.Start)))))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the route for one stored adjacent-route descriptor. The descriptor is matched
        /// against AdjacentRoutes by the same four fields FindRoute compares. The steps are
        /// expanded from the descriptor's own start anchor, and RouteCode is copied into
        /// RouteNumber. A descriptor with no matching entry throws.
        /// </summary>
        private DetailedRoute IPL_AutoRoute_DetailedRoute(RouteDescriptor descriptor, FlowWorks.BlockAddress startingAddress)
        {
            RouteList localRouteList = null;
            
            foreach (KeyValuePair<RouteDescriptor, RouteList> thisAdjacentRoute in AdjacentRoutes)
            {
                
                if (((((thisAdjacentRoute.Key.StartAnchor == descriptor.StartAnchor)
                                && ((thisAdjacentRoute.Key.EndAnchor == descriptor.EndAnchor)
                                && ((thisAdjacentRoute.Key.DestinationDirection == descriptor.DestinationDirection)
                                && (thisAdjacentRoute.Key.RoutePriority == descriptor.RoutePriority)))))))
                {
                    localRouteList = thisAdjacentRoute.Value;
                    break;
                }
            }
            if ((localRouteList == null))
                throw new Exception("FrmFlowChartEditor.IPL_AutoRoute_DetailedRoute passed descriptor does not exist in autorouting IMDB");
            DetailedRoute returnRoute = IPL_AutoRoute_DetailedRoute(localRouteList, startingAddress, descriptor.StartAnchor, false);
            returnRoute.RouteNumber = descriptor.RouteCode;
            return returnRoute;
            
        }
        
        /// <summary>
        /// Expands a step list into concrete segments, each starting where the previous one ended.
        /// It is Blocked if any step yields Segment.Empty, or reaches an end point before the last
        /// step. A full expansion gets its final status from IPL_AutoRoute_CheckRoute. An empty
        /// list produces no segments, and the check alone decides its status.
        /// </summary>
        private DetailedRoute IPL_AutoRoute_DetailedRoute(RouteList workingRouteList, FlowWorks.BlockAddress startingAddress, Anchor startingAnchor, bool ignoreSelectionFlag)
        {
            
            // Only the four cardinal directions are valid steps; None or any other value trips the
            // debug assertion.
            foreach (Directions d in workingRouteList)
            {
                
                LANTALOR.Net.Utilities.App.DebugAssert(((d == Directions.Up)
                                || ((d == Directions.Down)
                                || ((d == Directions.Left)
                                || (d == Directions.Right)))), "Direction == Up|Down|Left|Right", 3014, "IPL_AutoRoute_DetailedRoute", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_InProcessLine.cs");
            }
            DetailedRoute returnRoute = new DetailedRoute();
            Cell currentCell = _cells.GetCell(startingAddress);
            if ((currentCell == null))
            {
                throw new Exception("FrmFlowChartEditor.IPL_AutoRoute_DetailedRoute:  Internal Error - Tried to expand flowchart beyond product limits.");
            }
            SegmentPoint workingSP = new SegmentPoint(false, false, startingAnchor, currentCell.Address);
            // Finds whether the start lies inside a do loop. _inProcessDoLoop is set before any
            // segment is built, so every IPL_NextSegment call below sees the loop that applies to
            // this route; it is reset to None addresses when there is no loop.
            FlowWorks.BlockAddress doLoopTop = FCEUtil.CellInsideDoLoop(_flowchart, _cells, startingAddress, FlowChartContainer.RightCol);
            if ((doLoopTop == FlowWorks.BlockAddress.None))
            {
                _inProcessDoLoop = new DoLoopInfo(FlowWorks.BlockAddress.None, FlowWorks.BlockAddress.None);
            }
            else
            {
                _inProcessDoLoop = FCEUtil.GetDoLoopInfo(_cells, doLoopTop);
            }
            // Marks the start of the in-process line. It is reset to a None anchor before
            // returning.
            _inProcessSegmentStart = workingSP;
            for (int x = 0; (x < workingRouteList.Count); x++)
            {
                Directions thisDirection = workingRouteList[x];
                // ignoreSelectionFlag is passed unchanged to both IPL_NextSegment and
                // IPL_AutoRoute_CheckRoute.
                Segment thisSegment = IPL_NextSegment(workingSP, thisDirection, false, ignoreSelectionFlag);
                if (!(thisSegment == Segment.Empty))
                {
                    LANTALOR.Net.Utilities.App.DebugAssert((((Convert.ToInt32(thisSegment.End.Anchor) != 0)
                                    || (thisSegment.Start.Address != FlowWorks.BlockAddress.None))
                                    || (thisSegment.End.Address != FlowWorks.BlockAddress.None)), "IPL_NextSegment returning an invalid Segment.", 3053, "IPL_AutoRoute_DetailedRoute", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_InProcessLine.cs");
                }
                // Reaching an end point is allowed only on the final step; earlier, it would mean
                // the route runs into a terminal before it is finished.
                if ((thisSegment == Segment.Empty)
                            || (thisSegment.End.End
                            && (x != (workingRouteList.Count - 1))))
                {
                    returnRoute.Status = PathStatuses.Blocked;
                    return returnRoute;
                }
                returnRoute.Segments.Add(thisSegment);
                // The next step starts from where this segment ends, so the segments form one
                // connected chain.
                workingSP = returnRoute.Segments[(returnRoute.Segments.Count - 1)].End;
            }
            returnRoute.Status = IPL_AutoRoute_CheckRoute(returnRoute.Segments, ignoreSelectionFlag);
            // The in-process state is cleared after every expansion, so later IsPathClear calls
            // start with no in-process segments.
            _inProcessLine = new List<Segment>();
            _inProcessSegmentStart = new SegmentPoint();
            _inProcessSegmentStart.Anchor = Utilities.Anchor.None;
            return returnRoute;
        }
        
        #endregion
        
    }
}
