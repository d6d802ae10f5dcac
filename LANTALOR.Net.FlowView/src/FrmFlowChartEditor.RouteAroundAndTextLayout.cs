/*
 * Reroutes connector lines that pass straight through a cell's centre so they go round one side of
 * the cell instead, recomputes the corner and crossover flags on connector segments, clears
 * hot-zone markers, and wraps block text into lines inside a rectangle. IPL_TestInCellRouteAround
 * finds each straight pass and picks a free side. IPL_ApplyInCellRouteAround then swaps the two
 * halves for the detour in both the cell's Segments and the matching connector in _fceConnectors.
 * IPL_ApplyInCellRouteAroundToRoute does the same on a local expansion and yields only directions.
 * The text layout methods go through Layout_CellText, Layout_InsideBlockTextEx and the word
 * wrapping of Layout_SplitLine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;
using static LANTALOR.Net.Utilities.App;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.DataWorks;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// FrmFlowChartEditor is a specialized application form that inherits from FrmLogicEditorBase.
    /// This form is specialized to edit flow control diagrams.
    /// </summary>
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        /// <summary>
        /// Sets or clears the CrossOver flag where a segment of SegmentCollection ends at the same
        /// cell address and anchor as TargetSegment starts or ends, and the two run at right
        /// angles. SetFlag is written as given, so the same scan both marks and unmarks hop-overs.
        /// A meeting point that is a Corner of the compared segment is skipped, because a turn
        /// there is not a crossing.
        /// </summary>
        private void IPL_ToggleCrossOver(Segment TargetSegment, List<Segment> SegmentCollection, bool SetFlag)
        {
            int cnt = SegmentCollection.Count;
            Segment Compare;

            for (int Search = 0; Search < cnt; Search++)
            {
                Compare = SegmentCollection[Search];
                // Both address and anchor must match; the same anchor in a different cell is a
                // different point.
                if ((Compare.End.Address == TargetSegment.End.Address) && (Compare.End.Anchor == TargetSegment.End.Anchor))
                {
                    //End of Target = End of Compare
                    if (((TargetSegment.Direction == Directions.Left) || (TargetSegment.Direction == Directions.Right)) && ((Compare.Direction == Directions.Up) || (Compare.Direction == Directions.Down)) && !Compare.End.Corner)
                    {
                        // Horizontal target meeting a vertical Compare: the mark goes on the
                        // target's own end.
                        TargetSegment.End.CrossOver = SetFlag;
                    }
                    if (((TargetSegment.Direction == Directions.Up) || (TargetSegment.Direction == Directions.Down)) && ((Compare.Direction == Directions.Left) || (Compare.Direction == Directions.Right)) && !Compare.End.Corner)
                    {
                        // Vertical target meeting a horizontal Compare: the mark goes on the
                        // horizontal line instead, on Compare's end and on the start of the next
                        // entry in the collection, so both sides of the meeting point carry it.
                        SegmentCollection[Search].End.CrossOver = SetFlag;                           //current segment
                        SegmentCollection[Search + 1].Start.CrossOver = SetFlag;     //opposite segment
                    }
                }
                else if ((Compare.End.Address == TargetSegment.Start.Address) && (Compare.End.Anchor == TargetSegment.Start.Anchor))
                {
                    //Start of Target = End of Compare
                    if (((TargetSegment.Direction == Directions.Left) || (TargetSegment.Direction == Directions.Right)) && ((Compare.Direction == Directions.Up) || (Compare.Direction == Directions.Down)) && !Compare.End.Corner)
                    {
                        // At the target's start only the horizontal-target case is handled; a
                        // vertical target starting on a horizontal line's end sets nothing here.
                        TargetSegment.Start.CrossOver = SetFlag;
                    }
                }
            }
        }

        /// <summary>
        /// Finds every connector that passes straight through targetCell, meaning one segment from
        /// an edge midpoint to MidCenter and a second from MidCenter to the opposite edge midpoint
        /// with the same ConnectorID. For each pass it then picks a free side of the cell to detour
        /// round. It returns the candidates, with OpenRoute and RouteAround filled where a side was
        /// found.
        /// </summary>
        private List<InCellRouteAround> IPL_TestInCellRouteAround(Cell targetCell)
        {
            List<InCellRouteAround> inCellMoveableRoutes = new List<InCellRouteAround>();

            foreach (Segment segment1 in targetCell.Segments)
            {
                // Left-to-right pass: the first half enters at MidLeft and stops at the centre.
                if (segment1.Start.Anchor == Utilities.Anchor.MidLeft && segment1.End.Anchor == Utilities.Anchor.MidCenter)
                {
                    foreach (Segment segment2 in targetCell.Segments)
                    {
                        if (segment2.Start.Anchor == Utilities.Anchor.MidCenter && segment2.End.Anchor == Utilities.Anchor.MidRight && segment2.ConnectorID == segment1.ConnectorID)
                        {
                            // Segments holds the two halves in travel order, the entering half
                            // first and the leaving half second.
                            InCellRouteAround routeAround = new InCellRouteAround();

                            routeAround.Segments.Add(segment1);
                            routeAround.Segments.Add(segment2);
                            routeAround.ConnectorNumber = segment1.ConnectorID;
                            routeAround.Type = MoveableRouteTypes.HorizontalLeft2Right;
                            inCellMoveableRoutes.Add(routeAround);
                            // Here the inner search ends at the first matching second half; the
                            // other three directions keep scanning, so a duplicate second half
                            // there adds another entry.
                            break;
                        }
                    }
                }
                // Right-to-left pass, mirrored: MidRight to the centre, then the centre to
                // MidLeft.
                if (segment1.Start.Anchor == Utilities.Anchor.MidRight && segment1.End.Anchor == Utilities.Anchor.MidCenter)
                {
                    foreach (Segment segment2 in targetCell.Segments)
                    {
                        if (segment2.Start.Anchor == Utilities.Anchor.MidCenter && segment2.End.Anchor == Utilities.Anchor.MidLeft && segment2.ConnectorID == segment1.ConnectorID)
                        {
                            InCellRouteAround routeAround = new InCellRouteAround();

                            routeAround.Segments.Add(segment1);
                            routeAround.Segments.Add(segment2);
                            routeAround.ConnectorNumber = segment1.ConnectorID;
                            routeAround.Type = MoveableRouteTypes.HorizontalRight2Left;
                            inCellMoveableRoutes.Add(routeAround);
                        }
                    }
                }
                // Top-to-bottom pass through the centre.
                if (segment1.Start.Anchor == Utilities.Anchor.TopCenter && segment1.End.Anchor == Utilities.Anchor.MidCenter)
                {
                    foreach (Segment segment2 in targetCell.Segments)
                    {
                        if (segment2.Start.Anchor == Utilities.Anchor.MidCenter && segment2.End.Anchor == Utilities.Anchor.BottomCenter && segment2.ConnectorID == segment1.ConnectorID)
                        {
                            InCellRouteAround routeAround = new InCellRouteAround();

                            routeAround.Segments.Add(segment1);
                            routeAround.Segments.Add(segment2);
                            routeAround.ConnectorNumber = segment1.ConnectorID;
                            routeAround.Type = MoveableRouteTypes.VerticalTopToBottom;
                            inCellMoveableRoutes.Add(routeAround);
                        }
                    }
                }
                // Bottom-to-top pass through the centre.
                if (segment1.Start.Anchor == Utilities.Anchor.BottomCenter && segment1.End.Anchor == Utilities.Anchor.MidCenter)
                {
                    foreach (Segment segment2 in targetCell.Segments)
                    {
                        if (segment2.Start.Anchor == Utilities.Anchor.MidCenter && segment2.End.Anchor == Utilities.Anchor.TopCenter && segment2.ConnectorID == segment1.ConnectorID)
                        {
                            InCellRouteAround routeAround = new InCellRouteAround();

                            routeAround.Segments.Add(segment1);
                            routeAround.Segments.Add(segment2);
                            routeAround.ConnectorNumber = segment1.ConnectorID;
                            routeAround.Type = MoveableRouteTypes.VerticalBottomToTop;
                            inCellMoveableRoutes.Add(routeAround);
                        }
                    }
                }
            }

            //initialise cell state
            foreach (InCellRouteAround routeAround in inCellMoveableRoutes)
            {
                // Each candidate tries its first-choice side, then the opposite side only while
                // OpenRoute is still None. A side is usable when none of the four edge segments
                // tracing it exists in the cell, and when no candidate already uses that same side
                // in the opposite travel direction. Candidates are handled in list order, so
                // earlier ones get first pick.
                switch (routeAround.Type)
                {
                    case MoveableRouteTypes.HorizontalLeft2Right:
                        //route is blocked so long as there is a segment anywhere along the route around
                        if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopLeft, Utilities.Anchor.MidLeft, Directions.Down) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopCenter, Utilities.Anchor.TopLeft, Directions.Right) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopRight, Utilities.Anchor.TopCenter, Directions.Right) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidRight, Utilities.Anchor.TopRight, Directions.Up))
                        {
                            // Looks through all candidates for one already holding the top route
                            // running right to left.
                            bool routeAlreadyOpen = false;

                            foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                            {
                                if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheTopRightLeft) routeAlreadyOpen = true;
                            }
                            if (!routeAlreadyOpen)
                            {
                                routeAround.OpenRoute = InCellRoutes.AcrossTheTopLeftRight;
                                // The detour directions from the MidLeft start are Down, Right,
                                // Right, Up; IPL_ApplyInCellRouteAround later expands these into
                                // segments.
                                routeAround.RouteAround = new RouteList(new Directions[] { Directions.Down, Directions.Right, Directions.Right, Directions.Up });
                            }
                        }
                        // Falls back to the bottom side only if the top side was blocked by a
                        // segment or already taken.
                        if (routeAround.OpenRoute == InCellRoutes.None)
                        {
                            if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomLeft, Utilities.Anchor.MidLeft, Directions.Up) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomCenter, Utilities.Anchor.BottomLeft, Directions.Right) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomRight, Utilities.Anchor.BottomCenter, Directions.Right) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidRight, Utilities.Anchor.BottomRight, Directions.Down))
                            {
                                bool routeAlreadyOpen = false;

                                foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                                {
                                    if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheBottomRightLeft) routeAlreadyOpen = true;
                                }
                                if (!routeAlreadyOpen)
                                {
                                    routeAround.OpenRoute = InCellRoutes.AcrossTheBottomLeftRight;
                                    // Bottom detour for the same pass: Up, Right, Right, Down.
                                    routeAround.RouteAround = new RouteList(new Directions[] { Directions.Up, Directions.Right, Directions.Right, Directions.Down });
                                }
                            }
                        }
                        break;
                    // Right-to-left pass: the same scheme as left-to-right with the edges
                    // mirrored, top side first and bottom side as fallback, each refused if the
                    // left-to-right route on it is already taken.
                    case MoveableRouteTypes.HorizontalRight2Left:
                        if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopRight, Utilities.Anchor.MidRight, Directions.Down) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopCenter, Utilities.Anchor.TopRight, Directions.Left) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopLeft, Utilities.Anchor.TopCenter, Directions.Left) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidLeft, Utilities.Anchor.TopLeft, Directions.Up))
                        {
                            bool routeAlreadyOpen = false;

                            foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                            {
                                if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheTopLeftRight) routeAlreadyOpen = true;
                            }
                            if (!routeAlreadyOpen)
                            {
                                routeAround.OpenRoute = InCellRoutes.AcrossTheTopRightLeft;
                                routeAround.RouteAround = new RouteList(new Directions[] { Directions.Down, Directions.Left, Directions.Left, Directions.Up });
                            }
                        }
                        if (routeAround.OpenRoute == InCellRoutes.None)
                        {
                            if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomRight, Utilities.Anchor.MidRight, Directions.Down) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomCenter, Utilities.Anchor.BottomRight, Directions.Left) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomLeft, Utilities.Anchor.BottomCenter, Directions.Left) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomLeft, Utilities.Anchor.MidLeft, Directions.Up))
                            {
                                bool routeAlreadyOpen = false;

                                foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                                {
                                    if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheBottomLeftRight) routeAlreadyOpen = true;
                                }
                                if (!routeAlreadyOpen)
                                {
                                    routeAround.OpenRoute = InCellRoutes.AcrossTheBottomRightLeft;
                                    routeAround.RouteAround = new RouteList(new Directions[] { Directions.Up, Directions.Left, Directions.Left, Directions.Down });
                                }
                            }
                        }
                        break;
                    // Top-to-bottom pass detours round the left side first, then the right side,
                    // each refused if the bottom-to-top route on that side is already taken.
                    case MoveableRouteTypes.VerticalTopToBottom:
                        if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopLeft, Utilities.Anchor.TopCenter, Directions.Right) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidLeft, Utilities.Anchor.TopLeft, Directions.Up) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomLeft, Utilities.Anchor.MidLeft, Directions.Up) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomCenter, Utilities.Anchor.BottomLeft, Directions.Left))
                        {
                            bool routeAlreadyOpen = false;

                            foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                            {
                                if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheLeftSideBottomTop) routeAlreadyOpen = true;
                            }
                            if (!routeAlreadyOpen)
                            {
                                routeAround.OpenRoute = InCellRoutes.AcrossTheLeftSideTopBottom;
                                routeAround.RouteAround = new RouteList(new Directions[] { Directions.Left, Directions.Down, Directions.Down, Directions.Right });
                            }
                        }
                        if (routeAround.OpenRoute == InCellRoutes.None)
                        {
                            if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopRight, Utilities.Anchor.TopCenter, Directions.Left) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidRight, Utilities.Anchor.TopRight, Directions.Up) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomRight, Utilities.Anchor.MidRight, Directions.Up) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomCenter, Utilities.Anchor.BottomRight, Directions.Right))
                            {
                                bool routeAlreadyOpen = false;

                                foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                                {
                                    if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheRightSideBottomTop) routeAlreadyOpen = true;
                                }
                                if (!routeAlreadyOpen)
                                {
                                    routeAround.OpenRoute = InCellRoutes.AcrossTheRightSideTopBottom;
                                    routeAround.RouteAround = new RouteList(new Directions[] { Directions.Right, Directions.Down, Directions.Down, Directions.Left });
                                }
                            }
                        }
                        break;
                    // Bottom-to-top pass: left side first, right side as fallback, each refused if
                    // the top-to-bottom route on that side is already taken.
                    case MoveableRouteTypes.VerticalBottomToTop:
                        if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomLeft, Utilities.Anchor.BottomCenter, Directions.Right) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidLeft, Utilities.Anchor.BottomLeft, Directions.Down) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopLeft, Utilities.Anchor.MidLeft, Directions.Down) &&
                            !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopCenter, Utilities.Anchor.TopLeft, Directions.Left))
                        {
                            bool routeAlreadyOpen = false;

                            foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                            {
                                if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheLeftSideTopBottom) routeAlreadyOpen = true;
                            }
                            if (!routeAlreadyOpen)
                            {
                                routeAround.OpenRoute = InCellRoutes.AcrossTheLeftSideBottomTop;
                                routeAround.RouteAround = new RouteList(new Directions[] { Directions.Left, Directions.Up, Directions.Up, Directions.Right });
                            }
                        }
                        if (routeAround.OpenRoute == InCellRoutes.None)
                        {
                            if (!IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.BottomRight, Utilities.Anchor.BottomCenter, Directions.Left) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.MidRight, Utilities.Anchor.BottomRight, Directions.Down) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopRight, Utilities.Anchor.MidRight, Directions.Down) &&
                                !IPL_SegmentExistsInCell(targetCell, Utilities.Anchor.TopCenter, Utilities.Anchor.TopRight, Directions.Right))
                            {
                                bool routeAlreadyOpen = false;

                                foreach (InCellRouteAround tempRouteAround in inCellMoveableRoutes)
                                {
                                    if (tempRouteAround.OpenRoute == InCellRoutes.AcrossTheRightSideTopBottom) routeAlreadyOpen = true;
                                }
                                if (!routeAlreadyOpen)
                                {
                                    routeAround.OpenRoute = InCellRoutes.AcrossTheRightSideBottomTop;
                                    routeAround.RouteAround = new RouteList(new Directions[] { Directions.Right, Directions.Up, Directions.Up, Directions.Left });
                                }
                            }
                        }
                        break;
                    // Any other type gets no route here.
                    default: break;
                }
            }

            //check if we are all blocked
            foreach (InCellRouteAround routeAround in inCellMoveableRoutes)
            {
                // A single AllBlocked candidate discards every candidate; the empty list returned
                // leaves IPL_ApplyInCellRouteAround with nothing to do.
                if (routeAround.OpenRoute == InCellRoutes.AllBlocked) return new List<InCellRouteAround>();
            }

            // Candidates for which neither side was usable are still returned, with no side
            // assigned by this method.
            return inCellMoveableRoutes;
        }

        /// <summary>
        /// Replaces each candidate's straight pass through targetCell with its RouteAround detour,
        /// editing both the cell's segment list and the connector's list in _fceConnectors. It
        /// works in two passes. The first locates the two halves of every candidate and the second
        /// rewrites them, so each pair is found among the cell's segments as they stood before any
        /// change.
        /// </summary>
        private void IPL_ApplyInCellRouteAround(Cell targetCell, List<InCellRouteAround> RouteAround, bool StartRecorder)
        {
            foreach (InCellRouteAround routeAround in RouteAround)
            {                
                //Now to find the segment for this cell and connector
                foreach (Segment segment in targetCell.Segments)
                {
                    // Only connectors present in _fceConnectors are matched; a candidate for a
                    // missing connector keeps whatever Segment1 and Segment2 it already had.
                    if (segment.ConnectorID == routeAround.ConnectorNumber && _fceConnectors.ContainsKey(routeAround.ConnectorNumber))
                    {
                        // The anchor pairs are the same ones IPL_TestInCellRouteAround matched:
                        // Segment1 is the half entering the centre, Segment2 the half leaving it.
                        switch (routeAround.Type)
                        {
                            case MoveableRouteTypes.HorizontalLeft2Right:
                                if (segment.Start.Anchor == Utilities.Anchor.MidLeft && segment.End.Anchor == Utilities.Anchor.MidCenter) routeAround.Segment1 = segment;
                                if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.MidRight) routeAround.Segment2 = segment;
                                break;
                            case MoveableRouteTypes.HorizontalRight2Left:
                                if (segment.Start.Anchor == Utilities.Anchor.MidRight && segment.End.Anchor == Utilities.Anchor.MidCenter) routeAround.Segment1 = segment;
                                if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.MidLeft) routeAround.Segment2 = segment;
                                break;
                            case MoveableRouteTypes.VerticalTopToBottom:
                                if (segment.Start.Anchor == Utilities.Anchor.TopCenter && segment.End.Anchor == Utilities.Anchor.MidCenter) routeAround.Segment1 = segment;
                                if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.BottomCenter) routeAround.Segment2 = segment;
                                break;
                            case MoveableRouteTypes.VerticalBottomToTop:
                                if (segment.Start.Anchor == Utilities.Anchor.BottomCenter && segment.End.Anchor == Utilities.Anchor.MidCenter) routeAround.Segment1 = segment;
                                if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.TopCenter) routeAround.Segment2 = segment;
                                break;
                        }
                    }
                }
            }

            foreach (InCellRouteAround routeAround in RouteAround)
            {                
                // Same guard as the first pass, so _fceConnectors is only indexed with a connector
                // number found in it.
                if (_fceConnectors.ContainsKey(routeAround.ConnectorNumber))
                {
                    //have found the segments so will read in from there
                    
                    //delete the exitting junctions
                    targetCell.Segments.Remove(routeAround.Segment2);
                    // The leaving half is removed from both lists, because the detour built from
                    // Segment1's start covers its stretch of line as well.
                    _fceConnectors[routeAround.ConnectorNumber].Remove(routeAround.Segment2);

                    //Create new Route for hop over that has the exact same source as original route
                    DetailedRoute detailedRoute = this.IPL_AutoRoute_DetailedRoute(routeAround.RouteAround, targetCell.Address, routeAround.Segment1.Start.Anchor, false);
                    // New segments are stamped with the connector's number before insertion, so
                    // afterwards they are found as part of this connector.
                    foreach (Segment segment in detailedRoute.Segments)
                    {
                        segment.ConnectorID = routeAround.ConnectorNumber;
                    }
                    // Segment1 gives way to the whole detour, first in the connector and then in
                    // the cell, with the same detailedRoute.Segments passed to both so the two
                    // lists stay in step.
                    ReplaceSegment(_fceConnectors[routeAround.ConnectorNumber], routeAround.Segment1, detailedRoute.Segments);
                    ReplaceSegment(targetCell.Segments, routeAround.Segment1, detailedRoute.Segments);
                }
            }
        }

        /// <summary>
        /// Expands route from startAddress and startAnchor, finds the two halves of routeAround's
        /// connector that meet at the centre, and lays routeAround's own route from segment1's
        /// start in their place. Only the directions of that route-around are returned.
        /// </summary>
        private RouteList IPL_ApplyInCellRouteAroundToRoute(RouteList route, BlockAddress startAddress, Anchor startAnchor, InCellRouteAround routeAround)
        {
            // Expands the whole route into segments so the connector's two halves can be found by
            // their anchors.
            DetailedRoute startingDetailedRoute = this.IPL_AutoRoute_DetailedRoute(route, startAddress, startAnchor, false);
            Segment segment1 = Segment.Empty;
            Segment segment2 = Segment.Empty;

            foreach (Segment segment in startingDetailedRoute.Segments)
            {
                // Only segments carrying routeAround's ConnectorNumber are considered; the anchor
                // pairs match those in IPL_ApplyInCellRouteAround.
                if (segment.ConnectorID == routeAround.ConnectorNumber)
                {
                    switch (routeAround.Type)
                    {
                        case MoveableRouteTypes.HorizontalLeft2Right:
                            if (segment.Start.Anchor == Utilities.Anchor.MidLeft && segment.End.Anchor == Utilities.Anchor.MidCenter) segment1 = segment;
                            if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.MidRight) segment2 = segment;
                            break;
                        case MoveableRouteTypes.HorizontalRight2Left:
                            if (segment.Start.Anchor == Utilities.Anchor.MidRight && segment.End.Anchor == Utilities.Anchor.MidCenter) segment1 = segment;
                            if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.MidLeft) segment2 = segment;
                            break;
                        case MoveableRouteTypes.VerticalTopToBottom:
                            if (segment.Start.Anchor == Utilities.Anchor.TopCenter && segment.End.Anchor == Utilities.Anchor.MidCenter) segment1 = segment;
                            if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.BottomCenter) segment2 = segment;
                            break;
                        case MoveableRouteTypes.VerticalBottomToTop:
                            if (segment.Start.Anchor == Utilities.Anchor.BottomCenter && segment.End.Anchor == Utilities.Anchor.MidCenter) segment1 = segment;
                            if (segment.Start.Anchor == Utilities.Anchor.MidCenter && segment.End.Anchor == Utilities.Anchor.TopCenter) segment2 = segment;
                            break;
                    }

                }

                // Segment.Empty marks a half not yet found; the scan stops once both are set, and
                // otherwise runs to the end with the missing half left as Segment.Empty.
                if (segment1 != Segment.Empty && segment2 != Segment.Empty)
                {
                    //have what we need so now need to apply changes
                    break;
                }
            }

            // startingDetailedRoute is local to this method and is not returned; these edits are
            // made only on that local copy of the route.
            startingDetailedRoute.Segments.Remove(segment2);

            // The detour starts at the entering half's own start address and anchor, so it begins
            // where the straight pass began.
            DetailedRoute returnDetailedRoute = this.IPL_AutoRoute_DetailedRoute(routeAround.RouteAround, segment1.Start.Address, segment1.Start.Anchor, false);

            ReplaceSegment(startingDetailedRoute.Segments, segment1, returnDetailedRoute.Segments);

            // Collects one direction per expanded detour segment in order, so the length of the
            // returned list follows how many segments IPL_AutoRoute_DetailedRoute produced.
            RouteList ret = new RouteList();
            foreach (Segment segment in returnDetailedRoute.Segments)
            {
                ret.Add(segment.Direction);
            }
            return ret;
        }

        /// <summary>
        /// True when targetCell holds a segment with exactly this start anchor, end anchor and
        /// direction; a segment between the same anchors running the other way does not count. The
        /// route-around tests use it to see whether a side of the cell is already occupied.
        /// </summary>
        private static bool IPL_SegmentExistsInCell(Cell targetCell, Anchor startAnchor, Anchor endAnchor, Directions direction)
        {
            // An empty cell is answered early; the loop below would give the same false.
            if (targetCell.Segments.Count == 0) return false;

            foreach (Segment segment in targetCell.Segments)
            {
                if (segment.Start.Anchor == startAnchor && segment.End.Anchor == endAnchor && segment.Direction == direction)
                {
                    return true;
                }
            }

            return false;
        }

        #region Hots... 
        //----------------------------------------------------------------------------------------

        /// <summary>
        /// Sets the corner and hop-over flags of every connector again: a point is a corner where
        /// the connector turns, and a hop-over where a straight run crosses another line.
        /// </summary>
        private void ResetCornersAndHopOvers()
        {
            // First pass, over every connector: clear every CrossOver flag and recompute Corner
            // from each segment's neighbours in the same connector.
            foreach (FCEConnector connector in _fceConnectors.Values)
            {
                // Null entries in the connector dictionary are skipped in both passes.
                if (connector == null) continue;
                for (int i = 0; i < connector.Count; i++)
                {
                    Segment segment = connector[i];
                    segment.Start.CrossOver = false;
                    segment.End.CrossOver = false;
                    // A connector's first segment never has a start corner, nor its last an end
                    // corner. For directions Right, Right, Down, segment 1 gets End.Corner,
                    // segment 2 gets Start.Corner and segment 0 gets neither.
                    segment.Start.Corner = i > 0 && connector[i - 1].Direction != segment.Direction;
                    segment.End.Corner = i < connector.Count - 1 && connector[i + 1].Direction != segment.Direction;
                }
            }
            // The crossover pass starts only after every connector has been cleared; in a single
            // pass, clearing a later connector could wipe marks that checking an earlier connector
            // had already set on it.
            foreach (FCEConnector connector in _fceConnectors.Values)
            {
                if (connector == null) continue;
                foreach (Segment segment in connector)
                {
                    // Only segments whose start and end cells both exist in _cells are checked for
                    // crossings.
                    if (_cells[segment.Start.Address] != null && _cells[segment.End.Address] != null)
                        IPL_ToggleCrossOver(segment, true);
                }
            }
        }

        /// <summary>
        /// Clears the hot-zone marker of every occupied cell from TopRow to BottomRow and from
        /// LeftCol to RightCol, all inclusive, and adds each changed cell's address to hotties for
        /// redrawing.
        /// </summary>
        private void ClearHots(RedrawCellList hotties)
        {
            // Row and FarRow are exclusive bounds, one past BottomRow and one past RightCol; Row2
            // walks the rows and FarRow bounds the columns.
            for (int Row = FlowChartContainer.BottomRow + 1, FarRow = FlowChartContainer.RightCol + 1, Row2 = FlowChartContainer.TopRow; Row2 < Row; Row2++)
                for (int Col = FlowChartContainer.LeftCol; Col < FarRow; Col++)
                {
                    // Empty cells are skipped before the cell indexer is read.
                    if (!_cells.IsEmpty(Row2, Col))
                    {
                        // Cells with no hot zone are left out, so hotties lists only cells whose
                        // marker actually changed.
                        if (_cells[Row2, Col].HotZone != Utilities.Anchor.None)
                        {
                            _cells[Row2, Col].HotZone = Utilities.Anchor.None;
                            hotties.Add(new BlockAddress(Row2, Col));
                        }
                    }
                }
        }

        #endregion
        #region Layout... TEXT ++
        //----------------------------------------------------------------------------------------

        internal override void Layout_AllText()
        {
            // With no argument, block heights are kept as they are.
            Layout_AllText(false);
        }

        /// <summary>
        /// Lays out the text of every root cell that has a block, across the whole grid rather than
        /// a visible range, then invalidates the view port once after all cells are done.
        /// </summary>
        public void Layout_AllText(bool allowBlockHeightChange)
        {
            for (int Row = 0; Row < FlowChartContainer.NumberOfRows; Row++)
                for (int Col = 0; Col < FlowChartContainer.NumberOfCols; Col++)
                {
                    // Each block's text is laid out only from its root cell, so other cells of the
                    // same block are not laid out again.
                    if ((_cells[Row, Col] != null) && (_cells[Row, Col].Block != null) && _cells[Row, Col].IsRootCell)
                    {
                        if (allowBlockHeightChange)
                        {
                            // With height change allowed, Layout_CellText is passed 10 in place of
                            // the block's current height; otherwise the current height is passed.
                            Layout_CellText(_cells[Row, Col], 10);
                        }
                        else
                        {
                            Layout_CellText(_cells[Row, Col], _cells[Row, Col].Block.Height);
                        }
                    }
                }

            Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Lays out one block's text through the cell at the block's address, then invalidates the
        /// view port.
        /// </summary>
        public void Layout_BlockText(CBlockBase block)
        {
            //Lay out the primary text
            this.Layout_CellText(_cells[block.Address]);

            this.Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Places blockText inside layoutRect and returns one BlockText per line, each with its
        /// top-left drawing point. Centred alignments leave layoutRect unchanged, while every other
        /// alignment left-aligns lines at layoutRect.X and writes back, through ref, a layoutRect
        /// whose height is exactly the height of the lines.
        /// </summary>
        private static List<BlockText> Layout_InsideBlockTextEx(Graphics g, string blockText, Font textFont, ref RectangleF layoutRect, TextAlignments textAlignment)
        {
            const float kLineSpacing = 1.1F;
            List<BlockText> blockTextList = new List<BlockText>();
            // The whole string is measured in one piece; its Height sets the line spacing and its
            // Width decides whether wrapping is needed.
            SizeF size = g.MeasureString(blockText, textFont);
            // Lines are seperated by a percentage of the font height
            float lineSpacing = size.Height * kLineSpacing;
            float topMargin = 0.0F;

            if ((textAlignment == TextAlignments.TopCenter) || (textAlignment == TextAlignments.Center) || (textAlignment == TextAlignments.BottomCenter))
            {
                // Text that fits on one line is placed in a single piece. With X 10, width 100 and
                // a text width of 60, the text starts at X = 10 + (100 - 60) / 2 = 30. Center also
                // puts Y halfway down the spare height, and BottomCenter puts the text's bottom on
                // the rectangle's bottom.
                if (size.Width <= layoutRect.Width)
                {
                    switch (textAlignment)
                    {
                        case TextAlignments.TopCenter:
                            blockTextList.Add(new BlockText(blockText, new PointF(layoutRect.X + (layoutRect.Width - size.Width) / 2, layoutRect.Y)));
                            break;
                        case TextAlignments.Center:
                            blockTextList.Add(new BlockText(blockText, new PointF(layoutRect.X + (layoutRect.Width - size.Width) / 2, layoutRect.Y + (layoutRect.Height - size.Height) / 2)));
                            break;
                        case TextAlignments.BottomCenter:
                            blockTextList.Add(new BlockText(blockText, new PointF(layoutRect.X + (layoutRect.Width - size.Width) / 2, layoutRect.Y + layoutRect.Height - size.Height)));
                            break;
                    }
                    return blockTextList;
                }
                else
                {
                    // Too wide for one line: wrap into lines, then pass them with the available
                    // height to TruncateSplitText, whose result is taken as the total text height
                    // for vertical placement.
                    List<string> tempLines = Layout_SplitLine(g, blockText, textFont, layoutRect.Width);
                    float blockTextSize = FrmFlowChartEditor.TruncateSplitText(g,tempLines, textFont, layoutRect.Height);
                    topMargin = 0.0F;
                    switch (textAlignment)
                    {
                        case TextAlignments.TopCenter:
                            topMargin = layoutRect.Y;
                            break;
                        case TextAlignments.Center:
                            // With Y 0, height 100 and a text height of 66, the first line is
                            // drawn at 17.
                            topMargin = layoutRect.Y + (layoutRect.Height - blockTextSize) / 2;
                            break;
                        case TextAlignments.BottomCenter:
                            topMargin = layoutRect.Y + (layoutRect.Height - blockTextSize);
                            break;
                    }
                    foreach (string tempLine in tempLines)
                    {
                        // Each line is centred on its own measured width, not on the widest
                        // line's.
                        float stringSize = g.MeasureString(tempLine, textFont).Width;
                        blockTextList.Add(new BlockText(tempLine, new PointF(layoutRect.X + (layoutRect.Width - stringSize) / 2, topMargin)));
                        topMargin += lineSpacing;
                    }
                    return blockTextList;
                }
            }
            else
            {
                // Any other alignment: wrap without truncation, then resize layoutRect to the
                // lines' total height; 3 lines at a spacing of 22 make it 66 high, whatever height
                // it had before.
                List<string> tempLines = Layout_SplitLine(g, blockText, textFont, layoutRect.Width);
                layoutRect = new RectangleF(layoutRect.X, layoutRect.Y, layoutRect.Width, lineSpacing * tempLines.Count);
                
                topMargin = layoutRect.Y;
                foreach (string tempLine in tempLines)
                {
                    blockTextList.Add(new BlockText(tempLine, new PointF(layoutRect.X, topMargin)));
                    topMargin += lineSpacing;
                }                
                return blockTextList;
            }
        }

        /// <summary>
        /// Takes a string and splits it on multiple lines that no longer exceed the given input width value.
        /// Does not break up any individual words or break up on partial words.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="s"></param>
        /// <param name="TextFont"></param>
        /// <param name="Width"></param>
        /// <returns></returns>
        private static List<string> Layout_SplitLine(Graphics g, string s, Font TextFont, float Width)
        {
            List<string> lines = new List<string>();
            string TempString;
            SizeF Size;
            // An empty string gives an empty list without entering the loop.
            if (s.Length == 0)
            {
                return lines;
            }
            // Each pass takes one line off the front of s, until what remains fits or is used up.
            while (s.Length > 0)
            {
                TempString = string.Empty;
				// Grows TempString one character at a time until its measured width passes Width;
				// if the whole of s fits, the loop ends without a break.
				for (int Search = 0; Search < s.Length; Search++)
				{
					TempString += s.Substring(Search, 1);
					if (g.MeasureString(TempString, TextFont).Width > Width)
					{
						// Breaks at the last space in the overflowing prefix; TempString is a
						// prefix of s, so that index is valid in s, and the space itself is
						// dropped. With "ab cd" overflowing at "ab c", SpacePos is 2, the line is
						// "ab" and s becomes "cd".
						int SpacePos = TempString.LastIndexOf(" ");
						if (SpacePos != -1)
						{
							lines.Add(s.Substring(0, SpacePos));
							s = s.Substring(SpacePos + 1, s.Length - (SpacePos + 1));
						}
						else
						{
							// With no space, the break falls before the character that overflowed,
							// at index Search. If even the first character is too wide, Search 0
							// is raised to 1, so one character is taken and the loop still
							// advances. If three characters of "abcdef" fit, the line is "abc" and
							// s becomes "def".
							Search = Math.Max(Search, 1);
							lines.Add(s.Substring(0, Search));
							s = s.Substring(Search, s.Length - Search);
						}
						break;
					}
				}
				// s can be empty here when the split used all of it, as when a three-character "ab
				// " overflows and is cut at its trailing space.
				if (s == string.Empty)
				{
					return lines;
				}
				// What remains is added whole once it fits; otherwise the loop splits it again.
				Size = g.MeasureString(s, TextFont);
				if (Size.Width <= Width)
				{
					lines.Add(s);
					return lines;
				}
            }
            throw (new Exception("FrmFlowChartEditor.SplitInsideText Can't split " + s));
        }

        #endregion
    }
}
