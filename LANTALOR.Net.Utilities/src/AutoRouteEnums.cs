using System;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// Connection points of a flowchart cell. The order is fixed by App.ValidateRoutes and
    /// App.DbgAnchorNames; App's start-up checks that there are exactly 16 names.
    /// </summary>
    public enum Anchor
    {
        None,
        NullAnchor,
        TopCenter,
        TopLeft,
        MidLeft,
        BottomLeft,
        BottomCenter,
        BottomRight,
        MidRight,
        TopRight,
        MidCenter,
        BlockTop,
        BlockBottom,
        BlockRight,
        BlockRightBottom,
        BlockLeft
    }

    /// <summary>
    /// One step of an autoroute. Up, Down, Left and Right start with distinct letters: the route
    /// export writes the first letter of each step.
    /// </summary>
    public enum Directions
    {
        None,
        Up,
        Down,
        Left,
        Right,
        Loop
    }

    /// <summary>
    /// The cell beside the destination block that a route passes through; the order is fixed by
    /// App.ValidateRoutes (North, then clockwise).
    /// </summary>
    public enum AdjacentCellDirections
    {
        None,
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest
    }

    /// <summary>
    /// Route codes of the routes to a block's left side that App.RouteValidationAndLeftSideNorth.cs
    /// names. They follow the numbering of the other left-side routes (1300 NorthEast ... 1800
    /// West): 1000 in the cell, 1100 NorthWest, 1200 North; the tens give the start anchor and the
    /// units the pass.
    /// </summary>
    public enum BlockLeftSideRoute : uint
    {
        TopLeftToBlockLeftSide = 1001,
        TopCenterToBlockLeftSide = 1010,
        TopRightToBlockLeftSide = 1020,
        MidRightToBlockLeftSide = 1030,
        BottomRightToBlockLeftSide = 1040,
        BottomCenterToBlockLeftSide = 1050,
        BottomLeftToBlockLeftSide = 1060,
        MidLeftToBlockLeftSide = 1070,
        BottomCenterToNorthWestBlockLeftSidePass0 = 1100,
        BottomCenterToNorthWestBlockLeftSidePass1 = 1101,
        BottomCenterToNorthWestBlockLeftSidePass2 = 1102,
        MidRightToNorthWestBlockLeftSidePass0 = 1110,
        MidRightToNorthWestBlockLeftSidePass1 = 1111,
        MidRightToNorthWestBlockLeftSidePass2 = 1112,
        BlockRightToNorthWestBlockLeftSidePass0 = 1115,
        BlockRightToNorthWestBlockLeftSidePass1 = 1116,
        BlockRightToNorthWestBlockLeftSidePass2 = 1117,
        TopLeftToNorthWestBlockLeftSidePass0 = 1120,
        TopLeftToNorthWestBlockLeftSidePass1 = 1121,
        TopCenterToNorthWestBlockLeftSidePass0 = 1130,
        TopCenterToNorthWestBlockLeftSidePass1 = 1131,
        TopRightToNorthWestBlockLeftSidePass0 = 1140,
        TopRightToNorthWestBlockLeftSidePass1 = 1141,
        BottomRightToNorthWestBlockLeftSidePass0 = 1150,
        BottomRightToNorthWestBlockLeftSidePass1 = 1151,
        BottomRightToNorthWestBlockLeftSidePass2 = 1152,
        BottomLeftToNorthWestBlockLeftSidePass0 = 1160,
        BottomLeftToNorthWestBlockLeftSidePass1 = 1161,
        MidLeftToNorthWestBlockLeftSidePass0 = 1170,
        MidLeftToNorthWestBlockLeftSidePass1 = 1171,
        MidCenterToNorthWestBlockLeftSidePass0 = 1180,
        MidCenterToNorthWestBlockLeftSidePass1 = 1181,
        BottomCenterToNorthBlockLeftSidePass0 = 1200,
        BottomCenterToNorthBlockLeftSidePass1 = 1201,
        BottomCenterToNorthBlockLeftSidePass2 = 1202,
        MidRightToNorthBlockLeftSidePass0 = 1210,
        MidRightToNorthBlockLeftSidePass1 = 1211,
        MidRightToNorthBlockLeftSidePass2 = 1212,
        BlockRightToNorthBlockLeftSidePass0 = 1215,
        BlockRightToNorthBlockLeftSidePass1 = 1216,
        BlockRightToNorthBlockLeftSidePass2 = 1217,
        TopLeftToNorthBlockLeftSidePass0 = 1220,
        TopLeftToNorthBlockLeftSidePass1 = 1221,
        TopLeftToNorthBlockLeftSidePass2 = 1222,
        TopCenterToNorthBlockLeftSidePass0 = 1230,
        TopCenterToNorthBlockLeftSidePass1 = 1231,
        TopRightToNorthBlockLeftSidePass0 = 1240,
        TopRightToNorthBlockLeftSidePass1 = 1241,
        BottomRightToNorthBlockLeftSidePass0 = 1250,
        BottomRightToNorthBlockLeftSidePass1 = 1251,
        BottomLeftToNorthBlockLeftSidePass0 = 1260,
        BottomLeftToNorthBlockLeftSidePass1 = 1261,
        BottomLeftToNorthBlockLeftSidePass2 = 1262,
        MidLeftToNorthBlockLeftSidePass0 = 1270,
        MidLeftToNorthBlockLeftSidePass1 = 1271,
        MidCenterToNorthBlockLeftSidePass0 = 1280,
        MidCenterToNorthBlockLeftSidePass1 = 1281,
        MidCenterToNorthBlockLeftSidePass2 = 1282
    }
}
