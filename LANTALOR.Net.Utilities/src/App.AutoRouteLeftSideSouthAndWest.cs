/*
 * Fills the shared AdjacentRoutes collection with fixed routes into the left side of a block, with
 * one method for each neighbouring direction: South, SouthWest and West. Each entry pairs a
 * RouteDescriptor with a RouteList of single-cell steps. The descriptor holds a numeric id, a
 * start anchor, the BlockLeft target, the method's direction and a driveCase. Alternatives from
 * one start anchor take consecutive ids, with driveCase counting 0, 1, 2. Nothing here reads or
 * clears AdjacentRoutes, so entries are appended in call order and the methods do not depend on
 * each other. Every route here ends with a Right step, and every route from BlockRight begins with
 * one.
 */
using System.Collections.Generic;

namespace LANTALOR.Net.Utilities
{
    public static partial class App
    {
        /// <summary>
        /// Routes for BlockFromLeft
        /// Directions: up, down, left, right
        /// </summary>
        private static void AutoRoute_BlockLeftSide_SouthRoutes()
        {
            //The anchor to the block is the middle. However, the arrow to the adjacent block is the right corner.
            AdjacentCellDirections directionToBlock = AdjacentCellDirections.South;

            /* To center ------------------------------------------------- */

            //Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1600, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Left, Directions.Down, Directions.Right))
            );

            //Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1601, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Down, Directions.Right, Directions.Right))
            );

            //Left Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1610, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Left Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1611, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right, Directions.Right))
            );

            //Left Center to School (DIST) option3
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1612, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );


            /* To edge ------------------------------------------------ */

            //Edge to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1615, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Edge to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                 new RouteDescriptor(1616, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                 new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
             );

            //Edge to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                 new RouteDescriptor(1617, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                 new RouteList(Directions.Right, Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
             );

            /* To corners ------------------------------------------------ */

            //TL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1620, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //TL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1621, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right, Directions.Right))
            );

            //TC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1630, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //TC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1631, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down, Directions.Right, Directions.Right))
            );

            //TC to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1632, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Right, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //TR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1640, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1641, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Down, Directions.Right))
            );

            //TR to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1642, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right, Directions.Right))
            );

            //BR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1650, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //BR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1651, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //BL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1660, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Right))
            );

            //BL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1661, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Right, Directions.Right))
            );

            //ML to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1670, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //ML to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1671, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Right, Directions.Right))
            );

            //MC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1680, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Down, Directions.Right))
            );

            //MC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1681, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Right, Directions.Right))
            );
        }

        /// <summary>
        /// Adds the 17xx routes for a block lying SouthWest, with two or three driveCase variants
        /// for each start anchor. These routes run extra Left steps before the closing Down and
        /// Right. From BottomCenter, the South route 1600 (Down, Left, Down, Right) nets two down
        /// and none across. Route 1700 here (Left×4, Down, Down, Right) nets three left and two
        /// down. The variants of one anchor reach the same net offset by a different order of
        /// steps. For example, 1760 (Left×3, Down, Down, Right) and 1761 (Down, Left×3, Down,
        /// Right) both end two left and two down.
        /// </summary>
        private static void AutoRoute_BlockLeftSide_SouthWestRoutes()
        {
            //The anchor to the block is the middle. However, the arrow to the adjacent block is the right corner.
            AdjacentCellDirections directionToBlock = AdjacentCellDirections.SouthWest;

           /* To center ------------------------------------------------- */

            //Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1700, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1701, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Left Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1710, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Left Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1711, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //Left Center to School (DIST) option3
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1712, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );


            /* To edge ------------------------------------------------ */

            //Edge to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1715, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Right, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Edge to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                 new RouteDescriptor(1716, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                 new RouteList(Directions.Right, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
             );

            //Edge to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                 new RouteDescriptor(1717, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                 new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
             );

            /* To corners ------------------------------------------------ */

            //TL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1720, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //TL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1721, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1730, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //TC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1731, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1740, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //TR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1741, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //BR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1750, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //BR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1751, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //BL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1760, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //BL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1761, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //ML to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1770, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //ML to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1771, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //MC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1780, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Down, Directions.Right))
            );

            //MC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1781, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );
        }

        /// <summary>
        /// Adds the 18xx routes for a block lying West. Here many routes use Up steps, so the end
        /// cell sits level with or above some starts rather than below them. From BottomCenter, the
        /// three routes all net three left and one up. These are 1800 (Left, Up, Up, Left×3, Down,
        /// Right), 1801 (Left, Left, Up, Up, Left, Left, Down, Right) and 1802 (Left×4, Up, Right).
        /// The BlockRight routes mirror each other. Route 1815 goes Right, Up, five Lefts, Down,
        /// Right, and 1816 swaps the Up and Down, so both net three left with no vertical change.
        /// </summary>
        private static void AutoRoute_BlockLeftSide_WestRoutes()
        {
            //The anchor to the block is the middle. However, the arrow to the adjacent block is the right corner.
            AdjacentCellDirections directionToBlock = AdjacentCellDirections.West;

            /* To center ------------------------------------------------- */

            //Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1800, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1801, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Center to School (DIST) option3
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1802, Anchor.BottomCenter, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //Left Center to School (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1810, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Left Center to School (DIST) option2
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1811, Anchor.MidRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );


            /* To edge ------------------------------------------------ */

            //Edge to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1815, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //Edge to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                 new RouteDescriptor(1816, Anchor.BlockRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                 new RouteList(Directions.Right, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
             );


            /* To corners ------------------------------------------------ */

            //TL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1820, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1821, Anchor.TopLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //TC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1830, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1831, Anchor.TopCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //TR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1840, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //TR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1841, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Down, Directions.Right))
            );

            //TR to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1842, Anchor.TopRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Down, Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right))
            );

            //BR to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1850, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //BR to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1851, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //BR to School option3 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1852, Anchor.BottomRight, Anchor.BlockLeft, directionToBlock, driveCase: 2),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right))
            );

            //BL to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1860, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //BL to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1861, Anchor.BottomLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right))
            );

            //ML to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1870, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //ML to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1871, Anchor.MidLeft, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Right))
            );

            //MC to School option1 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1880, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 0),
                new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Left, Directions.Left, Directions.Down, Directions.Right))
            );

            //MC to School option2 (DIST)
            AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
                new RouteDescriptor(1881, Anchor.MidCenter, Anchor.BlockLeft, directionToBlock, driveCase: 1),
                new RouteList(Directions.Down, Directions.Down, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right))
            );
        }
    }
}
