/*
 * Fills the shared AdjacentRoutes collection with fixed step sequences that end at
 * Anchor.BlockLeft, one method per neighbouring cell: north-east, east and south-east. Each method
 * stores its AdjacentCellDirections value in a local, then adds one KeyValuePair per route. Each
 * pair joins a RouteDescriptor (a route number, a first anchor, BlockLeft, that direction and a
 * small variant number) to a RouteList of Up, Down, Left and Right steps. Routes that share a
 * first anchor within a method are alternatives: they reach the same net displacement with the
 * turns in a different order. None of the methods reads anything back or touches any state other
 * than AdjacentRoutes.
 */
using System.Collections.Generic;
namespace LANTALOR.Net.Utilities
{
    public static partial class App
    {
        // **************************************************
        // Северо-восточные маршруты
        // **************************************************
        private static void AutoRoute_BlockLeftSide_NorthEastRoutes()
        {
            // Every descriptor below reads this local instead of a literal, so each entry in the
            // method is tagged north-east. A block copied in from a sibling method takes on this
            // method's direction without further edits.
            AdjacentCellDirections adjacentCell = AdjacentCellDirections.NorthEast;

            // All four BottomCenter routes here (1300 to 1303) net three Right and four Up. This
            // one goes right twice, climbs four, then takes a single Right. Every route in the
            // file ends with a Right step, so keep that last step when editing.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1300, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                       )
            ));
            // Same totals as 1300 with the climb moved earlier: one Right, four Up, then two Right
            // gives 3 Right and 4 Up.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1301, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // This route opens with a Left, so it needs four Right after the climb to land on the
            // same totals: 4 − 1 = 3 Right, plus 4 Up, across nine steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1302, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Left,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // Splits the climb around the Right run: Left, three Up, three Right, one more Up, a
            // final Right. That traces to 4 − 1 = 3 Right and 3 + 1 = 4 Up, matching the other
            // BottomCenter entries.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1303, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Left,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The MidRight routes 1310 to 1312 net two Right and three Up, one Right and one Up
            // fewer than BottomCenter. This variant climbs all three first, then moves right
            // twice.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1310, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                       )
            ));
            // One Right, three Up and one Right: the same 2 Right, 3 Up totals as 1310, with the
            // first Right taken before the climb.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1311, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // Opens with a Left, so three Right follow the climb: 3 − 1 = 2 net Right with three
            // Up, in line with 1310 and 1311.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1312, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Left,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The BlockRight routes 1315 to 1317 net three Right and three Up, the same totals as
            // the MidCenter routes at the end of this method. Their variant arguments run 0, 1, 2
            // while the route numbers end in 5, 6, 7.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1315, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, three Up, one Right: the 3 Right, 3 Up totals of 1315 with one more Right
            // taken before the climb.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1316, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // At twelve steps this is the longest route in the method, and it overshoots. Four
            // Right and four Up are followed by two Left and one Down, then the final Right: 4 − 2
            // + 1 = 3 Right and 4 − 1 = 3 Up. Changing any middle step shifts the totals unless a
            // matching opposite step is changed too.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1317, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Left,
                            Directions.Left,
                            Directions.Down,
                            Directions.Right
                        )
            ));


            // The TopLeft routes 1320 and 1321 net four Right and two Up. Across first anchors in
            // this method, the Right count goes Left 4, Center 3, Right 2, and the Up count goes
            // Top 2, Mid 3, Bottom 4.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1320, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // A single Up before the Right run, then three Right, one Up and one Right, still 4
            // Right and 2 Up.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1321, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The TopCenter routes 1330 and 1331 net three Right and two Up. This one moves right
            // twice, climbs twice and ends with a Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1330, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // Up, two Right, Up, Right: the two Up steps are split around the Right pair, keeping
            // the 3 Right, 2 Up totals.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1331, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The TopRight routes are the shortest in this method at four steps, netting two Right
            // and two Up. This variant climbs first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1340, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Right, two Up, Right: the same 2 Right, 2 Up totals as 1340, with the climb placed
            // between the two Right steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1341, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The BottomRight routes 1350 and 1351 net two Right and four Up: the Right count of
            // the right column and the Up count of the bottom row.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1350, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Right, four Up, one Right, for the same 2 Right, 4 Up as 1350.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1351, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The BottomLeft routes have the largest totals here, four Right and four Up over
            // eight steps. This one takes two Right, the whole climb, then two Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1360, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Climbs in two pairs around a run of three Right: 2 + 2 = 4 Up and 3 + 1 = 4 Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1361, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The MidLeft routes 1370 to 1372 net four Right and three Up. This variant climbs all
            // three first, then moves right four times.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1370, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Up, three Right, two Up, one Right gives 4 Right and 3 Up; only the position of
            // the climb differs from 1370.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1371, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // Two Up, three Right, one Up, one Right: 4 Right and 3 Up again, with the split in
            // the climb moved one step later than in 1371.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1372, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The MidCenter routes 1380 and 1381 net three Right and three Up, the same as the
            // BlockRight entries 1315 to 1317. This variant climbs first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1380, Anchor.MidCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, three Up, one Right: the same 3 Right, 3 Up totals as 1380. This is the
            // last north-east entry.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1381, Anchor.MidCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right
                        )
            ));

        }

        // **************************************************
        // Восточные маршруты
        // **************************************************
        private static void AutoRoute_BlockLeftSide_EastRoutes()
        {
            // Tags every descriptor in this method with the east neighbour, the same way the local
            // in the north-east method does.
            AdjacentCellDirections adjacentCell = AdjacentCellDirections.East;

            // The BottomCenter routes 1400 to 1402 net three Right and one Up. In this method
            // Bottom anchors end one Up, Mid anchors end level and Top anchors end one Down. The
            // Right counts keep the Left 4, Center 3, Right 2 pattern.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1400, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, Up, Right: the same 3 Right, 1 Up as 1400, with the Up taken one step
            // later.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1401, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // Overshoots upward and comes back. Left, two Up, three Right, Down, Right traces to 4
            // − 1 = 3 Right and 2 − 1 = 1 Up.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1402, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Left,
                            Directions.Up,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The shortest route in the file: two Right with no vertical step. It is the only
            // MidRight entry in this method, so it has variant 0 alone.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1410, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // Three Right and nothing else. The route number ends in 6 while the variant argument
            // is 0, and this method has no other BlockRight entry.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1416, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The TopLeft routes 1420 to 1422 net four Right and one Down. This variant places the
            // Down just before the final Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1420, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // Climbs one and then drops two, so Up 1 against Down 2 leaves one Down net, with the
            // usual four Right for a Left anchor.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1421, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // Takes the single Down first and then four straight Right, for the same 4 Right, 1
            // Down totals.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1422, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The TopCenter routes 1430 and 1431 net three Right and one Down. This one drops
            // first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1430, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, Down, Right: the same totals as 1430, with the Down moved near the end.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1431, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The TopRight routes 1440 and 1441 net two Right and one Down. This one drops before
            // moving right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1440, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Right, Down, Right: the Down sits between the two Right steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1441, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The BottomRight routes 1450 and 1451 net two Right and one Up. They are 1440 and
            // 1441 with Down replaced by Up.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1450, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Right, Up, Right, the mirror of 1441.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1451, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // The BottomLeft routes 1460 to 1462 net four Right and one Up. They differ only in
            // where the single Up falls: after the third Right, after the second, or before the
            // first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1460, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));
            // The Up comes after two Right, one step earlier than in 1460.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1461, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // The Up comes before all four Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1462, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The MidLeft routes 1470 to 1472 net four Right and no vertical change. This variant
            // is a straight run.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1470, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Detours up and back down: the Up and the Down cancel, leaving four Right as in 1470.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1471, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Up,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // The mirror of 1471, going Down first and back Up before the final Right. The net is
            // still 4 Right and no vertical change.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1472, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Up,
                            Directions.Right
                        )
            ));

            // Three Right with no vertical step. This is the only MidCenter entry and the last
            // entry of the east method.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1480, Anchor.MidCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
        }

        // **************************************************
        // Юго-восточные маршруты
        // **************************************************
        private static void AutoRoute_BlockLeftSide_SouthEastRoutes()
        {
            // Tags every descriptor in this method with the south-east neighbour.
            AdjacentCellDirections adjacentCell = AdjacentCellDirections.SouthEast;

            // This method mirrors the north-east one vertically. Each first anchor has the totals
            // of the north-east anchor in the opposite row, with Up turned into Down. For example,
            // BottomCenter here nets 3 Right and 2 Down, while TopCenter 1330 nets 3 Right and 2
            // Up.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1500, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Down, two Right, Down, Right: the same 3 Right, 2 Down as 1500, with the descent
            // split around the Right pair.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1501, Anchor.BottomCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));


            // The MidRight routes 1510 to 1512 net two Right and three Down. Each one is the
            // matching 1310 to 1312 route step for step, with every Up replaced by Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1510, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Right, three Down, one Right: the south-east twin of 1311.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1511, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // Opens with a Left and needs three Right afterwards: 3 − 1 = 2 Right, with three
            // Down. This is the mirror of 1312.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (new RouteDescriptor(1512, Anchor.MidRight, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Left,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));


            // The BlockRight routes 1515 to 1517 net three Right and three Down. The first two
            // mirror 1315 and 1316.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1515, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, three Down, one Right, the mirror of 1316.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1516, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // Unlike 1317, this route does not overshoot vertically. Three Right, two Down, one
            // Left, one Down, then Right traces to 4 − 1 = 3 Right and 3 Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1517, Anchor.BlockRight, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Left,
                            Directions.Down,
                            Directions.Right
                        )
            ));


            // The TopLeft routes 1520 and 1521 net four Right and four Down, the mirror of the
            // north-east BottomLeft routes. This one descends fully first, then moves right four
            // times.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1520, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right, four Down, two Right, for the same 4 Right, 4 Down totals.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1521, Anchor.TopLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The TopCenter routes 1530 to 1532 net three Right and four Down. They differ in how
            // many Right steps come before the descent: zero, one or two.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1530, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Right before the four Down, then two Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1531, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Two Right before the four Down, then one Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1532, Anchor.TopCenter, Anchor.BlockLeft, adjacentCell, 2),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The TopRight routes 1540 and 1541 net two Right and four Down. This one descends
            // first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1540, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Right, four Down, one Right, for the same 2 Right, 4 Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1541, Anchor.TopRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The BottomRight routes 1550 and 1551 net two Right and two Down. They are the mirror
            // of the north-east TopRight routes 1340 and 1341.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1550, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // Right, two Down, Right, the mirror of 1341.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1551, Anchor.BottomRight, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right
                        )
            ));

            // The BottomLeft routes 1560 and 1561 net four Right and two Down. This one splits the
            // descent around a run of three Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1560, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // Both Down steps come first, then four straight Right.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1561, Anchor.BottomLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The MidLeft routes 1570 and 1571 net four Right and three Down. Two Down, three
            // Right, one Down and a final Right gives 2 + 1 = 3 Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1570, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Down,
                            Directions.Right
                        )
            ));
            // All three Down steps first, then four Right, the mirror of 1370.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1571, Anchor.MidLeft, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));

            // The MidCenter routes 1580 and 1581 net three Right and three Down, the same totals
            // as the BlockRight entries 1515 to 1517. This one descends first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>
            (
                    new RouteDescriptor(1580, Anchor.MidCenter, Anchor.BlockLeft, adjacentCell, 0),
                    new RouteList
                        (
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right,
                            Directions.Right
                        )
            ));
            // One Right, three Down, two Right gives 3 Right and 3 Down. This is the last entry
            // the file adds to AdjacentRoutes.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                    new RouteDescriptor(1581, Anchor.MidCenter, Anchor.BlockLeft, adjacentCell, 1),
                    new RouteList
                        (
                            Directions.Right,
                            Directions.Down,
                            Directions.Down,
                            Directions.Down,
                            Directions.Right,
                            Directions.Right
                        )
            ));
        }

    }
}
