/*
 * Checks and builds a table of fixed step lists that lead from an anchor point in a block's cell
 * to the block's top or left side, either inside that cell or in one of its eight neighbours.
 * ValidateRoutes replays each step list on a 9x9 sub-cell grid. It reports any route whose start
 * anchor, end anchor, first or last step, or end sub-cell breaks the rules.
 * AutoRoute_GenerateBlockLeftSideRoutes fills the shared static AdjacentRoutes with the left-side
 * entries, so it must run before validation for those entries to be checked. Each entry pairs a
 * RouteDescriptor (code, start anchor, end anchor, destination cell, pass number) with a RouteList
 * of Directions.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

#endregion

namespace LANTALOR.Net.Utilities
{
    public static partial class App
    {
        #region Route List
    
    
        /// <summary>
        /// Walks every route on a 9x9 sub-grid: 3x3 cells, each split into 3x3 sub-cells, with the
        /// block's own cell in the middle (sub-rows and sub-cols 3..5). Returns the number of
        /// routes that failed. Every failure is written to debug output. When reportErrors is true,
        /// each failure also shows a Retry/Cancel dialog.
        /// </summary>
        public static int ValidateRoutes(bool reportErrors)
        {
            // Written once per call, before any route is examined, so every failure line and the
            // closing summary follow this header in the debug output. Failure lines are indented
            // four spaces and the summary two, which nests them under this header.
            Debug.WriteLine("  Validating Adjacent Cell Routing database.");
    
            #region Member vars for start anchor Cell subrow and subcol
    
            // Start offsets within the home cell, indexed by (int)StartAnchor. The order must
            // follow the Anchor enum, and the array must be longer than the largest anchor value,
            // or line 140 throws. A -1 entry puts the start at sub-row 2, one step above the home
            // cell.
            int[] subRowStartAncorIntialized = new int[]
            {
                -1,
                -1,
                0,
                0,
                1,
                2,
                2,
                2,
                1,
                0,
                1,
                -1,
                2,
                1,
                2,
                -1
            };
    
            // Column counterpart of the start-row table, with the same indexing and length rule.
            // For example, an entry of 2 puts the start at subCol 3 + 2 = 5, the right edge of the
            // home cell.
            int[] subColStartAncorIntialized = new int[]
            {
                -1,
                -1,
                1,
                0,
                0,
                0,
                1,
                2,
                2,
                2,
                1,
                -1,
                1,
                1,
                1,
                -1
            };
    
            #endregion
    
            #region Member vars for dest Cell row and col
    
            // Expected cell row (0..2) of the route's end, indexed by (int)DestinationDirection.
            // Row 1 is the home cell's row, so an entry of 0 is the row above and 2 the row below.
            int[] destSubRow = new int[]
            {
                1,
                0,
                0,
                1,
                2,
                2,
                2,
                1,
                0
            };
    
            // Expected cell column (0..2), indexed the same way as destSubRow. These two tables
            // must stay aligned entry by entry with each other and with the AdjacentCellDirections
            // order.
            int[] destSubCol = new int[]
            {
                1,
                1,
                2,
                2,
                2,
                1,
                0,
                0,
                0
            };
    
            #endregion
    
            // Counts failing routes. Each route adds at most one, however many times it is
            // retried.
            int rc = 0;
            // Holds the button chosen on the failure dialog. It is assigned only when a route
            // fails while reportErrors is true, and it is read only straight after that
            // assignment.
            DialogResult dlgRC;
    
            // Current sub-row of the route being replayed, 0 at the top of the 9x9 grid and 8 at
            // the bottom. It is set from the start table on every pass before any step is applied,
            // so no position carries over from one route, or one retry, to the next.
            int subRow;
            // Current sub-column, 0 at the left edge and 8 at the right. Right adds one and Left
            // subtracts one, matching how Down and Up change subRow.
            int subCol;
    
            // Each entry is checked on its own, and a failure never stops the remaining routes
            // from being checked. The loop reads AdjacentRoutes directly, so it sees only what the
            // generators have already added. An empty collection skips the loop, returns 0 and
            // prints the all-valid message.
            foreach (KeyValuePair<RouteDescriptor, RouteList> kvp in AdjacentRoutes)
            {
                // The outer loop exists only so that Retry at line 254 can re-validate the same
                // route after the debugger break.
                while (true)
                {
                    // The failure message for this pass. Empty means nothing has failed yet. Every
                    // check below either tests or overwrites this one string, and its length alone
                    // decides whether the pass counts as a failure. Only the last message written
                    // survives, so when two checks fail, the later one is reported.
                    string s = string.Empty;

                    // Used as a breakable block: each check sets s and breaks to the report step.
                    // The break at line 237 ends it once all checks have run.
                    while (true)
                    {
                        #region Validate Anchors
    
                        // Only these anchors may start a route. Any other anchor is reported
                        // before line 140 uses it as a table index.
                        if (kvp.Key.StartAnchor != Anchor.TopCenter &&
                            kvp.Key.StartAnchor != Anchor.TopLeft &&
                            kvp.Key.StartAnchor != Anchor.MidLeft &&
                            kvp.Key.StartAnchor != Anchor.BottomLeft &&
                            kvp.Key.StartAnchor != Anchor.BottomCenter &&
                            kvp.Key.StartAnchor != Anchor.BottomRight &&
                            kvp.Key.StartAnchor != Anchor.MidRight &&
                            kvp.Key.StartAnchor != Anchor.TopRight
                            && kvp.Key.StartAnchor != Anchor.MidCenter
                            && kvp.Key.StartAnchor != Anchor.BlockRight)
                        {
                            // Reached for any anchor outside the ten listed, including BlockTop
                            // and BlockLeft. Breaking here also skips the start-table lookups, so
                            // an unlisted anchor is never used as an index. The {0,4} format
                            // right-aligns the route code in four characters: code 7 prints as
                            // 'Route #    7'.
                            s = String.Format("Route # {0,4}: Bad start anchor ({1}).", kvp.Key.RouteCode, kvp.Key.StartAnchor.ToString());
                            break;
                        }
    
                        // Every route in this table must end on the block's top or left side.
                        if (kvp.Key.EndAnchor != Anchor.BlockTop &&
                            kvp.Key.EndAnchor != Anchor.BlockLeft)
                        {
                            // Rejected before the replay because the last-step checks below only
                            // know these two entry sides. Every entry added by the left-side
                            // generators passes Anchor.BlockLeft here, so those entries never fail
                            // this check.
                            s = String.Format("Route # {0,4}: Bad end anchor ({1}).", kvp.Key.RouteCode, kvp.Key.EndAnchor.ToString());
                            break;
                        }
    
                        #endregion
    
                        // The + 3 shifts the start into the middle cell of the 9x9 grid. For
                        // example, an offset of 1 gives subRow 4, the centre sub-row of the home
                        // cell.
                        subRow = 3 + subRowStartAncorIntialized[(int)kvp.Key.StartAnchor];
                        // Same shift for columns. An offset of 0 gives subCol 3, the left edge of
                        // the home cell, and -1 gives subCol 2, the right-hand sub-column of the
                        // cell to the west. Both lookups use the same anchor index, so the two
                        // start tables must keep the same length and order.
                        subCol = 3 + subColStartAncorIntialized[(int)kvp.Key.StartAnchor];
    
                        #region Validate starting direction
    
                        // A route leaving the block's right side must step Right first.
                        // kvp.Value[0] assumes the list has at least one step.
                        if ((kvp.Key.StartAnchor == Anchor.BlockRight ||
                             kvp.Key.StartAnchor == Anchor.BlockRight) && kvp.Value[0] != Directions.Right)
                        {
                            // The element access runs only for BlockRight starts, because && skips
                            // it once the anchor test is false. Routes from any other start anchor
                            // may begin with any step. Every BlockRight entry in the generators
                            // begins with Right, for example Right, Up, Left, Left, Up, Up, Right
                            // in the north group, so they pass.
                            s = String.Format("Route # {0,4}: BlockRightSide origin route starts '{1}' rather than 'Right'.", kvp.Key.RouteCode, kvp.Value[0].ToString());
                            break;
                        }
    
                        #endregion
    
                        #region Validate finishing direction
    
                        // The final step must match the entry side: Down to enter from the top,
                        // Right to enter from the left. Count - 1 assumes a non-empty route.
                        if (kvp.Key.EndAnchor == Anchor.BlockTop &&
                            kvp.Value[kvp.Value.Count - 1] != Directions.Down)
                        {
                            // A BlockTop end requires the final step to be Down, entering the
                            // block from the sub-cell above it. No entry added in this file uses
                            // BlockTop as its end anchor, so this branch applies only to routes
                            // added elsewhere.
                            s = String.Format("Route # {0,4}: Destination is BlockTop but last direction is '{1}' rather than 'Bottom'.", kvp.Key.RouteCode, kvp.Value[kvp.Value.Count - 1].ToString());
                            break;
                        }
    
                        // Tested separately from the BlockTop case. By this point the end anchor
                        // is exactly one of the two allowed values, so at most one of these two
                        // checks can apply to a route.
                        if (kvp.Key.EndAnchor == Anchor.BlockLeft &&
                            kvp.Value[kvp.Value.Count - 1] != Directions.Right)
                        {
                            // The message quotes the actual last step so it can be compared with
                            // the route's list. Every left-side entry generated in this file ends
                            // with Right, for example TopLeftToBlockLeftSide is Down then Right,
                            // so only a list whose last entry is Up, Down or Left fails here.
                            s = String.Format("Route # {0,4}: Destination is BlockLeftSide but last direction is '{1}' rather than 'Right'.", kvp.Key.RouteCode, kvp.Value[kvp.Value.Count - 1].ToString());
                            break;
                        }
    
                        #endregion
    
                        #region Validate destinations
    
                        // Replays the steps one sub-cell at a time. Bounds are checked after every
                        // step, so a route that leaves the 9x9 grid and comes back still fails.
                        for (int i = 0; i < kvp.Value.Count; i++)
                        {
                            // Each case moves the position by exactly one sub-cell, so the end
                            // point is the start plus the net step counts. For example, Left,
                            // Left, Up, Right changes subCol by -1 and subRow by -1. A Directions
                            // value that matches no case leaves the position unchanged.
                            switch (kvp.Value[i])
                            {
                                // Up lowers the row index because sub-row 0 is the top edge of the
                                // grid.
                                case Directions.Up:
                                    --subRow;
                                    break;
                                // Down raises the row index, towards sub-row 8 at the bottom of
                                // the cell row below the home cell.
                                case Directions.Down:
                                    ++subRow;
                                    break;
                                // Left lowers the column index, towards sub-column 0 at the left
                                // edge of the western cell column.
                                case Directions.Left:
                                    --subCol;
                                    break;
                                // Right raises the column index. This is also the required last
                                // step of every BlockLeft route.
                                case Directions.Right:
                                    ++subCol;
                                    break;

                                // None and Loop are not moves. They only raise the assertion and
                                // leave the position unchanged.
                                case Directions.None:
                                case Directions.Loop:
                                    // Apart from this call, such a step has no effect: the
                                    // position does not move and s is not set. A None or Loop
                                    // entry therefore cannot by itself make the route fail.
                                    DebugAssert(false, "Bad direction.");
                                    break;
                            }

                            // Check the constraints
                            if (subRow < 0)
                                s = String.Format("Route # {0,4}: Small subRow ({1}).", kvp.Key.RouteCode, subRow);
                            else if (subRow > 8)
                                s = String.Format("Route # {0,4}: Large subRow ({1}).", kvp.Key.RouteCode, subRow);
                            else if (subCol < 0)
                                s = String.Format("Route # {0,4}: Small subCol ({1}).", kvp.Key.RouteCode, subCol);
                            else if (subCol > 8)
                                s = String.Format("Route # {0,4}: Large subCol ({1}).", kvp.Key.RouteCode, subCol);

                            // Stops replaying at the first step out of bounds. The end-cell checks
                            // below then run on that position.
                            if (s.Length != 0)
                            {
                                // Leaves only the step loop, not the check block, and keeps the
                                // out-of-range position. The end-cell checks below still run on
                                // that position and can replace the bounds message. For example,
                                // subRow -1 gives -1 / 3 = 0 and -1 % 3 = -1 in C#. For a
                                // destination whose row entry is 0, the reported message therefore
                                // becomes 'Ending subRow is -1 rather than 1.'
                                break;
                            }
                        }

                        #endregion

                        #region Validate end subRow and subCol


                        // Integer division picks the cell and modulo picks the sub-cell inside it.
                        // For example, subRow 7 gives cell row 7 / 3 = 2 and sub-row 7 % 3 = 1.
                        if (subRow / 3 != destSubRow[(int)kvp.Key.DestinationDirection])
                        {
                            // These four checks run for every route that reached the end of the
                            // replay, and else-if means only the first mismatch is reported. For
                            // example, an ending subRow of 4 gives 4 / 3 = 1, the home cell's row,
                            // so it fails for any destination whose row entry is 0 or 2.
                            s = String.Format("Route # {0,4}: Ending ending row is ({1}) rather than {2}.", kvp.Key.RouteCode, subRow / 3, destSubRow[(int)kvp.Key.DestinationDirection]);
                        }
                        else if (subRow % 3 != 1)
                        {
                            // The end must lie on the middle sub-row of its cell, meaning subRow
                            // 1, 4 or 7. For example, subRow 3 passes the cell test for row 1 (3 /
                            // 3 = 1) but fails here, because 3 % 3 = 0.
                            s = String.Format("Route # {0,4}: Ending subRow is {1} rather than 1.", kvp.Key.RouteCode, subRow % 3);
                        }
                        else if (subCol / 3 != destSubCol[(int)kvp.Key.DestinationDirection])
                        {
                            // Same cell test for columns, using destSubCol with the same
                            // DestinationDirection index as the row test. Together the two entries
                            // name one of the nine cells. For example, subCol 7 gives 7 / 3 = 2,
                            // the column east of the home cell.
                            s = String.Format("Route # {0,4}: Ending ending col is ({1}) rather than {2}.", kvp.Key.RouteCode, subCol / 3, destSubCol[(int)kvp.Key.DestinationDirection]);
                        }
                        else if (subCol % 3 != 1)
                        {
                            // With the row test, this requires every route to end on the centre
                            // sub-cell of its destination cell. For example, (subRow 1, subCol 4)
                            // is the centre of the cell directly above the home cell, and (subRow
                            // 1, subCol 1) is the centre of the top-left cell.
                            s = String.Format("Route # {0,4}: Ending subCol is {1} rather than 1.", kvp.Key.RouteCode, subCol % 3);
                        }

                        #endregion

                        // Unconditional exit once every check has run, whether s is empty or not.
                        // Nothing inside the check block changes between passes, so without this
                        // break a passing route would repeat the same checks without end.
                        break;
                    }

                    #region Report?

                    // A failure always counts and is always logged, whether or not dialogs are
                    // shown.
                    if (s.Length > 0)
                    {
                        // Incremented once per failing pass, not once per route. After Retry the
                        // same route is checked again and, if it still fails, counted again, so rc
                        // can exceed the number of distinct failing routes.
                        ++rc;
                        // Logged before any dialog is shown, so the message reaches the debug
                        // output whichever button is chosen. A route that fails again after Retry
                        // logs its message again.
                        Debug.WriteLine("    " + s);

                        // reportErrors is the caller's argument, and only the Cancel branch below
                        // changes it. Because a bool is passed by value, that change affects only
                        // the rest of this call.
                        if (reportErrors)
                        {
                            // Retry breaks into the debugger and then re-checks the same route, so
                            // the route table can be edited while stopped there. Cancel suppresses
                            // all further dialogs for this run.
                            dlgRC = MessageBox.Show(String.Format("Problem with route {0}.\n\n'{1}'\n\nPress Retry to break for debugging or cancel to continue.", kvp.Key.RouteCode.ToString(), s), "Autoroute Validate", MessageBoxButtons.RetryCancel);

                            // Any result other than Retry takes the else branch and switches
                            // dialogs off.
                            if (dlgRC == DialogResult.Retry)
                            {
                                // Stops in an attached debugger before the route is checked again.
                                // The repeat pass reads the route's anchors and steps afresh, so
                                // it sees them as they stand when execution resumes.
                                Debugger.Break();
                                // Jumps back to line 108 for the same kvp, which re-initialises s
                                // to empty before checking again.
                                continue;
                            }
                            else
                            {
                                // Switches off dialogs for every remaining route. Failures are
                                // still counted and logged.
                                reportErrors = false;
                            }
                        }
                    }

                    #endregion

                    // Leaves the retry loop after a single pass unless Retry was chosen.
                    break;
                }
            }

            // Summary after all routes. When Retry was used, the count reported here includes
            // repeated failures of the same route.
            if (rc > 0)
                Debug.WriteLine(String.Format("  {0} route(s) had errors!", rc));
            else
                Debug.WriteLine("  All routes validated!.");

            // Zero means every route passed every check.
            return rc;
        }
    
        #region Generate Routes

        /// <summary>
        /// Appends all block-left-side routes to AdjacentRoutes. AdjacentRoutes must already hold a
        /// list, and the call adds duplicates if made twice. The in-cell routes come first, then
        /// one group per neighbouring cell.
        /// </summary>
        public static void AutoRoute_GenerateBlockLeftSideRoutes()
        {
            #region Autoroutes for our block, between cells

            // Every in-cell entry uses AdjacentCellDirections.None with pass 0, so ValidateRoutes
            // checks all of them against the destSubRow and destSubCol entries at index (int)None.
            // For example, MidLeftToBlockLeftSide is a single Right, so it ends exactly one
            // sub-column to the right of where it starts.
            AutoRoute_BlockLeftSideInCellRoutes();

            #endregion

            #region Routes between our block and adjacent cells

            // The neighbour groups are called clockwise, starting at north-west. Each north-west
            // entry must net out to the top-left cell's centre. For example,
            // BottomCenterToNorthWestBlockLeftSidePass0 is four Lefts, four Ups and a Right, a net
            // three columns left and four rows up. From a start at subRow 5, subCol 4 it would end
            // at subRow 1, subCol 1, the centre of the top-left cell.
            AutoRoute_BlockLeftSide_NorthWestRoutes();
            // Each north entry must net out to the centre of the cell above. For example,
            // BottomLeftToNorthBlockLeftSidePass0 is four Ups and a Right: from a start at subRow
            // 5, subCol 3 it would reach subRow 1, subCol 4. Pass2 for the same anchor goes Down,
            // Right, Right, six Ups, Left, Left, Down, Right, which nets the same four rows up and
            // one column right by a longer path.
            AutoRoute_BlockLeftSide_NorthRoutes();
            // Runs after the north group, continuing the clockwise order with the north-east
            // neighbour.
            AutoRoute_BlockLeftSide_NorthEastRoutes();
            // Next in the clockwise order, for the neighbour directly to the east.
            AutoRoute_BlockLeftSide_EastRoutes();
            // Next in the clockwise order, for the south-east neighbour.
            AutoRoute_BlockLeftSide_SouthEastRoutes();
            // Next in the clockwise order, for the neighbour directly below.
            AutoRoute_BlockLeftSide_SouthRoutes();
            // Next in the clockwise order, for the south-west neighbour.
            AutoRoute_BlockLeftSide_SouthWestRoutes();
            // Last call in the clockwise order, for the west neighbour. After it returns, every
            // left-side group has been added and ValidateRoutes can check them.
            AutoRoute_BlockLeftSide_WestRoutes();

            #endregion
        }

        #region AutoRoute_BlockLeftSideInCellRoutes

        /// <summary>
        /// Routes that stay within the block's own cell. Each one ends with Right so that it enters
        /// the block from the left side.
        /// </summary>
        private static void AutoRoute_BlockLeftSideInCellRoutes()
        {
            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToBlockLeftSide, Anchor.TopLeft, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Down,
                    Directions.Right
                })));

            // TopCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopCenterToBlockLeftSide, Anchor.TopCenter, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopRightToBlockLeftSide, Anchor.TopRight, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToBlockLeftSide, Anchor.MidRight, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToBlockLeftSide, Anchor.BottomRight, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToBlockLeftSide, Anchor.BottomCenter, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToBlockLeftSide, Anchor.BottomLeft, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Right
                })));

            // MidLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidLeftToBlockLeftSide, Anchor.MidLeft, Anchor.BlockLeft, AdjacentCellDirections.None, 0),
                new RouteList(new Directions[]
                {
                    Directions.Right
                })));
        }

        #endregion

        #region AutoRoute_BlockLeftSide_NorthWestRoutes

        /// <summary>
        /// Routes to the north-west neighbour. Every route here must finish in that cell's centre
        /// sub-cell, moving Right. The last RouteDescriptor argument (0, 1, 2) separates
        /// alternative paths for the same start anchor.
        /// </summary>
        private static void AutoRoute_BlockLeftSide_NorthWestRoutes()
        {
            // Shared by every route in this method, so all of them are checked against the same
            // destSubRow and destSubCol entries.
            AdjacentCellDirections destCell = AdjacentCellDirections.NorthWest;

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthWestBlockLeftSidePass0, Anchor.BottomCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthWestBlockLeftSidePass1, Anchor.BottomCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthWestBlockLeftSidePass2, Anchor.BottomCenter, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthWestBlockLeftSidePass0, Anchor.MidRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthWestBlockLeftSidePass1, Anchor.MidRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthWestBlockLeftSidePass2, Anchor.MidRight, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthWestBlockLeftSidePass0, Anchor.BlockRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthWestBlockLeftSidePass1, Anchor.BlockRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthWestBlockLeftSidePass2, Anchor.BlockRight, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToNorthWestBlockLeftSidePass0, Anchor.TopLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToNorthWestBlockLeftSidePass1, Anchor.TopLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopCenterToNorthWestBlockLeftSidePass0, Anchor.TopCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopCenterToNorthWestBlockLeftSidePass1, Anchor.TopCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopRightToNorthWestBlockLeftSidePass0, Anchor.TopRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopRightToNorthWestBlockLeftSidePass1, Anchor.TopRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToNorthWestBlockLeftSidePass0, 
                Anchor.BottomRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToNorthWestBlockLeftSidePass1, 
                Anchor.BottomRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToNorthWestBlockLeftSidePass2, 
                Anchor.BottomRight, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToNorthWestBlockLeftSidePass0, 
                Anchor.BottomLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToNorthWestBlockLeftSidePass1, 
                Anchor.BottomLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidLeftToNorthWestBlockLeftSidePass0, 
                Anchor.MidLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidLeftToNorthWestBlockLeftSidePass1, 
                Anchor.MidLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidCenterToNorthWestBlockLeftSidePass0, 
                Anchor.MidCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidCenterToNorthWestBlockLeftSidePass1, 
                Anchor.MidCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));
        }

        #endregion

        #region AutoRoute_BlockLeftSide_NorthRoutes

        /// <summary>
        /// Routes to the north neighbour, the cell directly above. Each path must end in that
        /// cell's centre sub-cell and finish with a Right step. Alternatives for one anchor differ
        /// in the last RouteDescriptor argument.
        /// </summary>
        private static void AutoRoute_BlockLeftSide_NorthRoutes()
        {
            // Every entry below uses this destination, so each path must end in cell row 0 and
            // column 1 if the table entries for North hold those values.
            AdjacentCellDirections destCell = AdjacentCellDirections.North;

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthBlockLeftSidePass0, 
                Anchor.BottomCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthBlockLeftSidePass1, 
                Anchor.BottomCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right,
                    Directions.Right
                })));

            // BottomCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomCenterToNorthBlockLeftSidePass2, 
                Anchor.BottomCenter, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthBlockLeftSidePass0, 
                Anchor.MidRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthBlockLeftSidePass1, 
                Anchor.MidRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // MidRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidRightToNorthBlockLeftSidePass2, 
                Anchor.MidRight, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthBlockLeftSidePass0, 
                Anchor.BlockRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthBlockLeftSidePass1, 
                Anchor.BlockRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BlockRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BlockRightToNorthBlockLeftSidePass2, 
                Anchor.BlockRight, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Down,
                    Directions.Down,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToNorthBlockLeftSidePass0, 
                Anchor.TopLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToNorthBlockLeftSidePass1, 
                Anchor.TopLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right,
                    Directions.Right
                })));

            // TopLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopLeftToNorthBlockLeftSidePass2, 
                Anchor.TopLeft, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopCenterToNorthBlockLeftSidePass0, 
                Anchor.TopCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopCenterToNorthBlockLeftSidePass1, 
                Anchor.TopCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // TopRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopRightToNorthBlockLeftSidePass0, 
                Anchor.TopRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // TopRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.TopRightToNorthBlockLeftSidePass1, 
                Anchor.TopRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToNorthBlockLeftSidePass0, 
                Anchor.BottomRight, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomRightToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomRightToNorthBlockLeftSidePass1, 
                Anchor.BottomRight, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToNorthBlockLeftSidePass0, 
                Anchor.BottomLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToNorthBlockLeftSidePass1, 
                Anchor.BottomLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right,
                    Directions.Right
                })));

            // BottomLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.BottomLeftToNorthBlockLeftSidePass2, 
                Anchor.BottomLeft, Anchor.BlockLeft, destCell, 2),
                new RouteList(new Directions[]
                {
                    Directions.Down,
                    Directions.Right,
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));

            // MidLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidLeftToNorthBlockLeftSidePass0, 
                Anchor.MidLeft, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidLeftToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidLeftToNorthBlockLeftSidePass1, 
                Anchor.MidLeft, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right,
                    Directions.Right
                })));

            // MidCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidCenterToNorthBlockLeftSidePass0, 
                Anchor.MidCenter, Anchor.BlockLeft, destCell, 0),
                new RouteList(new Directions[]
                {
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidCenterToNorthBlockLeftSidePass1, 
                Anchor.MidCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Up,
                    Directions.Left,
                    Directions.Up,
                    Directions.Up,
                    Directions.Right
                })));

            // MidCenterToBlockLeftSide
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor((uint)BlockLeftSideRoute.MidCenterToNorthBlockLeftSidePass2, 
                Anchor.MidCenter, Anchor.BlockLeft, destCell, 1),
                new RouteList(new Directions[]
                {
                    Directions.Right,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Up,
                    Directions.Left,
                    Directions.Left,
                    Directions.Down,
                    Directions.Right
                })));
        }
        
        #endregion
        
        #endregion
        
        #endregion
    }
}
