/*
 * Fills the shared AdjacentRoutes collection with fixed step sequences for three neighbour
 * directions (South, SouthWest and West), and can export that collection as XML. Each loader pairs
 * a RouteDescriptor, built from a code, a start anchor, an end anchor, the direction held in dir
 * and a trailing number that restarts at 0 within each start anchor, with a RouteList of single
 * Up, Down, Left or Right steps. Every route here ends at Anchor.BlockTop, and every step list
 * ends with Down. DumpRoutesXML reads AdjacentRoutes as it stands, so it writes only routes the
 * loaders have already added, with each step list encoded as a string of first letters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LANTALOR.Net.Utilities
{
    public static partial class App
    {

        #region Load Autoroutes

        /// <summary>
        /// Build and load all routes for the route list, south direction.
        /// </summary>
        private static void AutoRoute_SouthRoutes()
        {
            // dir is handed to every descriptor below, so all 27 routes this method adds carry
            // AdjacentCellDirections.South. Each code is a base per start anchor plus the trailing
            // constructor argument: BottomCenter 600, MidRight 610, BlockRight 615, TopLeft 620,
            // TopCenter 630, TopRight 640, BottomRight 650, BottomLeft 660, MidLeft 670 and
            // MidCenter 680. The SouthWest and West methods use the same offsets from 700 and 800,
            // so no code repeats across the three sets.
            AdjacentCellDirections dir = AdjacentCellDirections.South;

            // From BottomCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(600, Anchor.BottomCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down
                })));
            // Routes with the same start anchor share one net displacement and differ only in the
            // path they take. Here Right and Left cancel, leaving two Down steps, the same net as
            // 600 (Down, Down). A new alternative for a group needs to keep this net so that it
            // finishes where its siblings finish.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(601, Anchor.BottomCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Left, Directions.Down
                })));
            // Mirror of 601, with Left before the first Down and Right before the second, so the
            // detour falls on the other side while the net stays at two Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(602, Anchor.BottomCenter, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Right, Directions.Down
                })));

            // From MidRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(610, Anchor.MidRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Left, Directions.Down
                })));
            // MidRight routes net three Down and one Left. Route 610 takes its Left step after two
            // Down steps, and this one takes it after the first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(611, Anchor.MidRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Down, Directions.Down
                })));
            // Swings right before coming back: one Right against two Left leaves one net Left, and
            // with three Down steps this matches 610 and 611 in six steps rather than four.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(612, Anchor.MidRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down
                })));
            // Up counts against Down: four Down minus one Up is three down, and two Left minus one
            // Right is one left. That is the same net as the other MidRight routes, despite the
            // eight steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(613, Anchor.MidRight, Anchor.BlockTop, dir, 3),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down,
                    Directions.Right, Directions.Down
                })));

            // From BlockRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(615, Anchor.BlockRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Down
                })));
            // Every BlockRight route, in all three directions, opens with Right and nets one Left
            // step fewer than the MidRight group of the same direction. In South that net is three
            // Down and no sideways move, as 615 (Right, Down, Down, Left, Down) shows; 616
            // reorders the same five steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(616, Anchor.BlockRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Left, Directions.Down, Directions.Down
                })));
            // Two Right and two Left cancel, leaving three Down, so this seven-step path matches
            // 615 and 616.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(617, Anchor.BlockRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down
                })));
            // Right 2 minus Left 2 is zero and Down 4 minus Up 1 is three, which is again the
            // BlockRight net, reached in nine steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(618, Anchor.BlockRight, Anchor.BlockTop, dir, 3),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Down,
                    Directions.Down, Directions.Right, Directions.Down
                })));

            // From TopLeft to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(620, Anchor.TopLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Right, Directions.Down, Directions.Down
                })));
            // TopLeft routes net four Down and one Right. Route 620 turns right after two Down
            // steps, while 621 turns first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(621, Anchor.TopLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Down, Directions.Down
                })));

            // From TopCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(630, Anchor.TopCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Down, Directions.Down
                })));
            // TopCenter routes net four Down. This one steps Right, goes down three, steps back
            // Left and takes the last Down; 632 does the same on the left side.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(631, Anchor.TopCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down,
                    Directions.Down, Directions.Left, Directions.Down
                })));
            // Mirror of 631, with Left first and Right last; the net is four Down as well.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(632, Anchor.TopCenter, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down, 
                    Directions.Down, Directions.Right, Directions.Down
                })));

            // From TopRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(640, Anchor.TopRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Down
                })));
            // TopRight routes net four Down and one Left. The trailing comma after the last Down
            // in this initializer adds no element, so the array holds five steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(641, Anchor.TopRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, 
                })));
            // Two Left then one Right leaves one net Left, and with four Down steps this matches
            // 640 and 641.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(642, Anchor.TopRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down,
                    Directions.Right, Directions.Down
                })));

            // From Bottom Right to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(650, Anchor.BottomRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down, 
                })));
            // BottomRight routes are the shortest in this method, at one Left and two Down. Route
            // 650 leads with Left, and 651 puts it between the Down steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(651, Anchor.BottomRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Down
                })));

            // From Bottom Left to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(660, Anchor.BottomLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down,
                })));
            // BottomLeft mirrors BottomRight with one Right and two Down. Routes 660 and 661 place
            // the Right step first or between the Down steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(661, Anchor.BottomLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Right, Directions.Down,
                })));

            // From Mid Left to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(670, Anchor.MidLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Down
                })));
            // MidLeft routes net three Down and one Right, and 670, 671 and 672 place the Right
            // step first, second and third. The MidCenter route 680 below also nets three Down,
            // with its Right and Left cancelling.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(671, Anchor.MidLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Right, Directions.Down, Directions.Down,
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(672, Anchor.MidLeft, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Right, Directions.Down,
                })));

            // From mid center to block top
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(680, Anchor.MidCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Down,
                })));
        }

        /// <summary>
        /// Adds the 25 SouthWest routes, coded from 700 with the same per-anchor offsets as the
        /// South set. Every group here nets some Down steps and some Left steps and never a net
        /// Right; BottomCenter, for example, nets two Down and three Left.
        /// </summary>
        private static void AutoRoute_SouthWestRoutes()
        {
            // Every descriptor in this method takes this value.
            AdjacentCellDirections dir = AdjacentCellDirections.SouthWest;

            // From Bottom Center to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(700, Anchor.BottomCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));
            // BottomCenter routes net two Down and three Left. Routes 700 to 703 differ only in
            // where the first Down falls: after all three Left steps (700), before any of them
            // (701), after the first (702) or after the second (703).
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(701, Anchor.BottomCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(702, Anchor.BottomCenter, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Left, Directions.Left, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(703, Anchor.BottomCenter, Anchor.BlockTop, dir, 3),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Left, Directions.Down
                })));

            // From MidRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(710, Anchor.MidRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // MidRight routes net three Down and four Left. Route 710 goes down twice before the
            // Left run, and 711 goes down once.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(711, Anchor.MidRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));
            // Eleven steps: five Left minus one Right is four, and four Down minus one Up is
            // three, the same net as 710 and 711.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(712, Anchor.MidRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left,
                    Directions.Down, Directions.Down, Directions.Down, Directions.Right, Directions.Down
                })));

            // From BlockRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(715, Anchor.BlockRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, 
                    Directions.Left, Directions.Left, Directions.Down,
                })));
            // BlockRight nets three Down and three Left, one Left fewer than MidRight. In 715 and
            // 716 the leading Right is cancelled by one of the four Left steps, and the trailing
            // comma adds no element.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(716, Anchor.BlockRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Down, Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Left, Directions.Down, Directions.Down,
                })));
            // Left 5 minus Right 2 is three, and Down 4 minus Up 1 is three, matching 715 and 716
            // in twelve steps, the longest list in this file.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(717, Anchor.BlockRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Down, 
                    Directions.Down, Directions.Right, Directions.Down,
                })));

            // From TopLeft to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(720, Anchor.TopLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down
                })));
            // TopLeft nets four Down and two Left. Route 720 takes both Left steps together after
            // three Down, while 721 splits them around the Down run.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(721, Anchor.TopLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Down, 
                })));

            // From TopCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(730, Anchor.TopCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down, Directions.Down,
                    Directions.Left, Directions.Left, Directions.Down
                })));
            // TopCenter nets four Down and three Left. The two routes differ only in whether one
            // or two Left steps come before the Down run.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(731, Anchor.TopCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Down,
                    Directions.Down, Directions.Left, Directions.Down
                })));

            // From TopRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(740, Anchor.TopRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Down, 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Left,
                    Directions.Down
                })));
            // TopRight nets four Down and four Left, the largest shift in this method. Route 740
            // goes down first, 741 interleaves the two, and 742 goes all the way left and then all
            // the way down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(741, Anchor.TopRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Down, Directions.Down,
                    Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Down, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(742, Anchor.TopRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Left,
                    Directions.Down, Directions.Down, 
                    Directions.Down, Directions.Down
                })));

            // From BottomRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(750, Anchor.BottomRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Down, Directions.Down
                })));
            // BottomRight nets two Down and four Left. Route 751 takes one Down before the Left
            // run instead of taking both after it.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(751, Anchor.BottomRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Left,Directions.Down
                })));

            // From BottomLeft to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(760, Anchor.BottomLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));
            // BottomLeft nets two Down and two Left, moved in either order.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(761, Anchor.BottomLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Left, Directions.Down
                })));

            // From MidLeft to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(770, Anchor.MidLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down
                })));
            // MidLeft nets three Down and two Left. Route 771 goes down twice before turning,
            // while 770 turns first.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(771, Anchor.MidLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down, 
                })));

            // From MidCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(780, Anchor.MidCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Down, Directions.Down,
                    Directions.Down
                })));
            // MidCenter nets three Down and three Left. Route 781 takes one Down before the Left
            // run, whereas 780 takes all three after it.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(781, Anchor.MidCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Down, Directions.Left, Directions.Left, Directions.Left, 
                    Directions.Down, Directions.Down,
                })));
        }

        /// <summary>
        /// Build and load all routes for the route list, west direction.
        /// </summary>
        private static void AutoRoute_WestRoutes()
        {
            // All 23 West routes carry this value. Unlike the South sets, the vertical net depends
            // on the start anchor: BottomCenter, BottomRight and BottomLeft net one Up; MidRight,
            // BlockRight, MidLeft and MidCenter net zero; TopLeft, TopCenter and TopRight net one
            // Down. Every route still ends with a Down step.
            AdjacentCellDirections dir = AdjacentCellDirections.West;


            // From BottomCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(800, Anchor.BottomCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // BottomCenter nets one Up and three Left. In 800 the leading Right is paid back by a
            // fourth Left, while 801 and 802 take one or two Left steps before climbing.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(801, Anchor.BottomCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(802, Anchor.BottomCenter, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Down
                })));

            // From MidRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(810, Anchor.MidRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // MidRight nets four Left and no vertical move. Route 810 rises once and drops once,
            // and 811 rises twice and drops twice, both around the same run of four Left.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(811, Anchor.MidRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));

            // From BlockRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(815, Anchor.BlockRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // BlockRight again opens with Right and nets one Left fewer than MidRight, giving
            // three Left and no vertical move, with one or two Up steps undone by as many Down
            // steps.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(816, Anchor.BlockRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Right, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));

            // From TopLeft to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(820, Anchor.TopLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Down
                })));
            // TopLeft nets one Down and two Left. Route 821 rises first, so it needs a second Down
            // to reach the same net as 820.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(821, Anchor.TopLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));

            // From TopCenter to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(830, Anchor.TopCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // TopCenter follows the TopLeft pattern with three Left: 830 goes straight across and
            // then down, while 831 rises first and drops twice.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(831, Anchor.TopCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));

            // From TopRight to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(840, Anchor.TopRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            // TopRight follows the same pattern with four Left, so 841 is 840 with one Up added in
            // front and one Down added at the end.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(841, Anchor.TopRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down
                })));

            // From Bottom Right to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(850, Anchor.BottomRight, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left,
                    Directions.Down
                })));
            // BottomRight nets one Up and four Left. Routes 850 to 853 place the two Up steps
            // after zero, one, two or three Left steps, and each ends with a single Down.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(851, Anchor.BottomRight, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(852, Anchor.BottomRight, Anchor.BlockTop, dir, 2),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down
                })));
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(853, Anchor.BottomRight, Anchor.BlockTop, dir, 3),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left,
                    Directions.Down
                })));

            // From Bottom Left to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(860, Anchor.BottomLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down
                })));
            // BottomLeft nets one Up and two Left, with the climb taken before or after the first
            // Left.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(861, Anchor.BottomLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Down
                })));

            // From Mid Left to BlockTop
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(870, Anchor.MidLeft, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Up, Directions.Left, Directions.Left, Directions.Down
                })));
            // MidLeft nets two Left and no vertical move. Route 870 rises before both Left steps,
            // while 871 rises between them.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(871, Anchor.MidLeft, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Up, Directions.Left, Directions.Down
                })));

            // From mid center to block top
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(880, Anchor.MidCenter, Anchor.BlockTop, dir, 0),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Left, Directions.Up, Directions.Left, Directions.Down                    
                })));
            // MidCenter nets three Left and no vertical move. Route 880 climbs after two Left
            // steps, and 881 climbs after one.
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(881, Anchor.MidCenter, Anchor.BlockTop, dir, 1),
                new RouteList(new Directions[] { 
                    Directions.Left, Directions.Up, Directions.Left, Directions.Left, Directions.Down                    
                })));
        }

        #endregion

        /// <summary>
        /// Copies every entry of AdjacentRoutes into a new AdjacentCellAutoroutes dataset, one
        /// RouteDescriptor row per route, and writes the dataset out as XML. Only routes that the
        /// loader methods have already added are exported, and they appear in the collection's
        /// enumeration order.
        /// </summary>
        public static void DumpRoutesXML()
        {
            // One builder serves all routes. Its initial capacity of 256 is far above the longest
            // step list here, which is twelve steps (route 717) and so twelve letters.
            StringBuilder sb = new StringBuilder(256);

            // A fresh dataset is created on each call, so each export holds only the rows added
            // during that call.
            AdjacentCellAutoroutes dataset = new AdjacentCellAutoroutes();

            foreach (KeyValuePair<RouteDescriptor, RouteList> kvp in AdjacentRoutes)
            {
                // Setting Length to 0 clears the previous route's letters. Without this, each
                // DirectionList would carry every earlier route's letters as a prefix.
                sb.Length = 0;
                
                // NewRouteDescriptorRow creates a row with the table's schema but does not attach
                // it; the Rows.Add call below attaches it once all fields are set.
                AdjacentCellAutoroutes.RouteDescriptorRow drow = dataset.RouteDescriptor.NewRouteDescriptorRow();
                // Descriptor fields are cast to the row's column types: the direction and both
                // anchors to 16-bit signed, and the code and RoutePriority to 16-bit unsigned. The
                // codes used here, 600 to 881, fit in either.
                drow.DestCellDirection = (Int16)kvp.Key.DestinationDirection;
                drow.RouteCode = (UInt16)kvp.Key.RouteCode;
                drow.RoutePriority = (UInt16)kvp.Key.RoutePriority;
                drow.StartAnchor = (short)kvp.Key.StartAnchor;
                drow.EndAnchor = (short)kvp.Key.EndAnchor;

                foreach (Directions dir in kvp.Value)
                {
                    // Each step becomes the first letter of its enum name, so Up, Down, Left and
                    // Right give the distinct letters U, D, L and R. Route 601 (Right, Down, Left,
                    // Down), for example, becomes RDLD.
                    sb.Append(dir.ToString().Substring(0, 1));
                }
                // The letter string has one character per step, so its length equals the route's
                // step count.
                drow.DirectionList = sb.ToString();
                dataset.RouteDescriptor.Rows.Add(drow);
            }

            // WriteXml writes the whole dataset, with every row added in the loop above, to a
            // fixed file path.
            dataset.WriteXml(@"c:\autoroutes.xml");
        }

        public static void DumpRoutesCSV()
        {
            StringBuilder sb = new StringBuilder(256);
            foreach (KeyValuePair<RouteDescriptor, RouteList> kvp in AdjacentRoutes)
            {
            }
        }
    }
}
