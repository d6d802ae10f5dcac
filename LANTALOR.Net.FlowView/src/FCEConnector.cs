using System;
using System.Collections.Generic;
using System.Diagnostics;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// Describes one point in a segment.
    /// </summary>
    sealed class SegmentPoint
    {
        // Flags
        private int _SegmentFlags = 0x00;

        // SegmentPoint instance variables
        public Anchor Anchor;
        public BlockAddress Address;


        /// <summary>
        /// SegementPoint copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public SegmentPoint(SegmentPoint source)
        {
            // Only the Origin and End flags are carried over; CrossOver and Corner start cleared
            // in the copy. The address gets its own BlockAddress, so moving the copy leaves the
            // source's cell unchanged.
            Origin = source.Origin;
            End = source.End;
            Anchor = source.Anchor;
            // A new BlockAddress is built because Row and Col are changed in place by the move
            // methods; sharing one address would move both points.
            Address = new LANTALOR.Net.FlowWorks.BlockAddress(source.Address);
        }

        /// <summary>
        /// SegmentPoint constructor that also allows one to specify all the
        /// points properties.
        /// </summary>
        /// <param name="newOrigin"></param>
        /// <param name="newEnd"></param>
        /// <param name="newAnchor"></param>
        /// <param name="newAddress"></param>
        public SegmentPoint(bool newOrigin, bool newEnd, 
                        LANTALOR.Net.Utilities.Anchor newAnchor, 
                        LANTALOR.Net.FlowWorks.BlockAddress newAddress)
        {
            Origin = newOrigin;
            End = newEnd;
            Anchor = newAnchor;
            // The address is copied for the same reason as in the copy constructor; the caller's
            // BlockAddress is never changed through this point.
            Address = new LANTALOR.Net.FlowWorks.BlockAddress(newAddress);
        }

        /// <summary>
        /// Default SegmentPoint constructor.
        /// </summary>
        public SegmentPoint()
        {
            // A default point has the None address and no flags set; IsEmpty treats it as empty
            // because of that address.
            Address = BlockAddress.None;
        }

        /// <summary>
        /// Creates and returns a new SegmentPoint that is adjacent to the requested point when moving
        /// in the requested direction.
        /// ALGORITHM: 1: move point in the right direction and determine new CellAddress.
        ///            2: determine anchor points
        /// </summary>
        /// <param name="segmentPoint"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        // Assumes that all argments are in range and valid.
        public static SegmentPoint CreatetAdjacentSegmentPoint(SegmentPoint segmentPoint, Directions direction) {
            // If invalid Direction, there is no point there.
            if(direction == Directions.None) return null;


            // Make a copy of the point to move.
            SegmentPoint adjacentPoint = new SegmentPoint(segmentPoint);

            // Do a direction depended caculation, and crossing over a cell boundary.
            switch(direction) {
                // None is a zero-length move: the copy is returned with the same cell and anchor.
                case Directions.None:
                    break;

                // Each cell holds a 3x3 grid of anchors and one step moves half a cell. Going up,
                // Bottom moves to Center and Center to Top in the same cell, while Top crosses
                // into the row above and lands on Bottom. For example Center in row 3 gives
                // TopCenter in row 3, then BottomCenter in row 2.
                case Directions.Up:
                    if(FCEUtil.OnTheTop(adjacentPoint.Anchor)) {
                        // Row 0 has no row above, so a Top anchor cannot move up and null is
                        // returned instead of a negative row.
                        if(adjacentPoint.Address.Row == 0) return null;
                        adjacentPoint.Address.Row--;
                    }
                    switch(adjacentPoint.Anchor) {
                        case Anchor.TopLeft         : adjacentPoint.Anchor = Anchor.BottomLeft;         break;
                        case Anchor.TopCenter       : adjacentPoint.Anchor = Anchor.BottomCenter;       break;
                        case Anchor.TopRight        : adjacentPoint.Anchor = Anchor.BottomRight;        break;

                        case Anchor.MidLeft      : adjacentPoint.Anchor = Anchor.TopLeft;            break;
                        case Anchor.MidCenter          : adjacentPoint.Anchor = Anchor.TopCenter;          break;
                        case Anchor.MidRight     : adjacentPoint.Anchor = Anchor.TopRight;           break;

                        case Anchor.BottomLeft      : adjacentPoint.Anchor = Anchor.MidLeft;         break;
                        case Anchor.BottomCenter    : adjacentPoint.Anchor = Anchor.MidCenter;             break;
                        case Anchor.BottomRight     : adjacentPoint.Anchor = Anchor.MidRight;        break;
                        // Block anchors and NoAnchor are not part of the 3x3 grid, so they have no
                        // neighbour and yield null. The row may already have been changed on the
                        // copy, but the copy is dropped.
                        default                     : return null;
                    }
                    break;

                // The mirror of Up: Top moves to Center and Center to Bottom in the same cell, and
                // Bottom crosses into the next row and lands on Top.
                case Directions.Down:
                    if(FCEUtil.OnTheBottom(adjacentPoint.Anchor)) {
                        // The row is capped at App.Product.MaxRowIndex; past it there is no cell,
                        // so null is returned.
                        if(adjacentPoint.Address.Row >= App.Product.MaxRowIndex) return null;
                        adjacentPoint.Address.Row++;
                    }
                    switch(adjacentPoint.Anchor) {
                        case Anchor.TopLeft         : adjacentPoint.Anchor = Anchor.MidLeft;         break;
                        case Anchor.TopCenter       : adjacentPoint.Anchor = Anchor.MidCenter;             break;
                        case Anchor.TopRight        : adjacentPoint.Anchor = Anchor.MidRight;        break;
                        case Anchor.MidLeft      : adjacentPoint.Anchor = Anchor.BottomLeft;         break;
                        case Anchor.MidCenter          : adjacentPoint.Anchor = Anchor.BottomCenter;       break;
                        case Anchor.MidRight     : adjacentPoint.Anchor = Anchor.BottomRight;        break;
                        case Anchor.BottomLeft      : adjacentPoint.Anchor = Anchor.TopLeft;            break;
                        case Anchor.BottomCenter    : adjacentPoint.Anchor = Anchor.TopCenter;          break;
                        case Anchor.BottomRight     : adjacentPoint.Anchor = Anchor.TopRight;           break;

                        default                     : return null;
                   }
                    break;

                // Going left, Right moves to Center and Center to Left in the same cell, and Left
                // crosses into the previous column and lands on Right. For example TopLeft in
                // column 2 gives TopRight in column 1.
                case Directions.Left:
                    if(FCEUtil.OnTheLeft(adjacentPoint.Anchor)) {
                        // Column 0 has no column to its left, so a Left anchor cannot move and
                        // null is returned.
                        if(adjacentPoint.Address.Col == 0) return null;
                        adjacentPoint.Address.Col--;
                    }
                    switch(adjacentPoint.Anchor) {
                        case Anchor.TopLeft         : adjacentPoint.Anchor = Anchor.TopRight;           break;
                        case Anchor.TopCenter       : adjacentPoint.Anchor = Anchor.TopLeft;            break;
                        case Anchor.TopRight        : adjacentPoint.Anchor = Anchor.TopCenter;          break;

                        case Anchor.MidLeft      : adjacentPoint.Anchor = Anchor.MidRight;        break;
                        case Anchor.MidCenter          : adjacentPoint.Anchor = Anchor.MidLeft;         break;
                        case Anchor.MidRight     : adjacentPoint.Anchor = Anchor.MidCenter;             break;

                        case Anchor.BottomLeft      : adjacentPoint.Anchor = Anchor.BottomRight;        break;
                        case Anchor.BottomCenter    : adjacentPoint.Anchor = Anchor.BottomLeft;         break;
                        case Anchor.BottomRight     : adjacentPoint.Anchor = Anchor.BottomCenter;       break;

                        default                     : return null;
                    }
                    break;

                // The mirror of Left: Left moves to Center and Center to Right, and Right crosses
                // into the next column and lands on Left.
                case Directions.Right:
                    if(FCEUtil.OnTheRight(adjacentPoint.Anchor)) {
                        // The column is capped at App.Product.MaxColIndex; past it there is no
                        // cell, so null is returned.
                        if(adjacentPoint.Address.Col >= App.Product.MaxColIndex) return null;
                        adjacentPoint.Address.Col++;
                    }
                    switch(adjacentPoint.Anchor) {
                        case Anchor.TopLeft         : adjacentPoint.Anchor = Anchor.TopCenter;          break;
                        case Anchor.TopCenter       : adjacentPoint.Anchor = Anchor.TopRight;           break;
                        case Anchor.TopRight        : adjacentPoint.Anchor = Anchor.TopLeft;            break;

                        case Anchor.MidLeft      : adjacentPoint.Anchor = Anchor.MidCenter;             break;
                        case Anchor.MidCenter          : adjacentPoint.Anchor = Anchor.MidRight;        break;
                        case Anchor.MidRight     : adjacentPoint.Anchor = Anchor.MidLeft;         break;

                        case Anchor.BottomLeft      : adjacentPoint.Anchor = Anchor.BottomCenter;       break;
                        case Anchor.BottomCenter    : adjacentPoint.Anchor = Anchor.BottomRight;        break;
                        case Anchor.BottomRight     : adjacentPoint.Anchor = Anchor.BottomLeft;         break;

                        default                     : return null;
                    }
                    break;
            }

            // Returns a new instance; the point that was passed in is never changed.
            return adjacentPoint;
        }


        /// <summary>
        /// Changes the cell address and anchor of this SegmentPoint to be the adjacent point
        /// that would be found if moved in the requested direction.
        /// ALGORITHM: 1: move point in the right direction and determine new CellAddress.
        ///            2: determine anchor points
        /// </summary>
        /// <param name="direction"></param>
        public void MoveToNextPoint(Directions direction) {
            // If invalid Direction, there is no point there.
            if(direction == Directions.None) return;

            // Do a direction depended caculation, and crossing over a cell boundary.
            switch(direction) {
                // This moves the point in place using the same half-cell steps as
                // CreatetAdjacentSegmentPoint. Instead of returning null at the grid edge, it
                // keeps the current cell.
                case Directions.None:
                    break;

                case Directions.Up:
                    // The row only drops while above 0. The anchor switch below runs in either
                    // case.
                    if(FCEUtil.OnTheTop(Anchor) && Address.Row > 0) {
                        Address.Row--;
                    }
                    switch(Anchor) {
                        case Anchor.TopLeft         : Anchor = Anchor.BottomLeft;           break;
                        case Anchor.TopCenter       : Anchor = Anchor.BottomCenter;         break;
                        case Anchor.TopRight        : Anchor = Anchor.BottomRight;          break;

                        case Anchor.MidLeft      : Anchor = Anchor.TopLeft;              break;
                        case Anchor.MidCenter          : Anchor = Anchor.TopCenter;            break;
                        case Anchor.MidRight     : Anchor = Anchor.TopRight;             break;

                        case Anchor.BottomLeft      : Anchor = Anchor.MidLeft;           break;
                        case Anchor.BottomCenter    : Anchor = Anchor.MidCenter;               break;
                        // An anchor outside the 3x3 grid matches no case and is left as it is.
                        case Anchor.BottomRight     : Anchor = Anchor.MidRight;          break;
                    }
                    break;

                case Directions.Down:
                    // The row only grows while below MaxRowIndex.
                    if(FCEUtil.OnTheBottom(Anchor) && Address.Row < App.Product.MaxRowIndex) {
                        Address.Row++;
                    }
                    switch(Anchor) {
                        case Anchor.TopLeft         : Anchor = Anchor.MidLeft;           break;
                        case Anchor.TopCenter       : Anchor = Anchor.MidCenter;               break;
                        case Anchor.TopRight        : Anchor = Anchor.MidRight;          break;
                        case Anchor.MidLeft      : Anchor = Anchor.BottomLeft;           break;
                        case Anchor.MidCenter          : Anchor = Anchor.BottomCenter;         break;
                        case Anchor.MidRight     : Anchor = Anchor.BottomRight;          break;
                        case Anchor.BottomLeft      : Anchor = Anchor.TopLeft;              break;
                        case Anchor.BottomCenter    : Anchor = Anchor.TopCenter;            break;
                        case Anchor.BottomRight     : Anchor = Anchor.TopRight;             break;
                    }
                    break;

                case Directions.Left:
                    // The column only drops while above 0.
                    if(FCEUtil.OnTheLeft(Anchor) && Address.Col > 0) {
                        Address.Col--;
                    }
                    switch(Anchor) {
                        case Anchor.TopLeft         : Anchor = Anchor.TopRight;             break;
                        case Anchor.TopCenter       : Anchor = Anchor.TopLeft;              break;
                        case Anchor.TopRight        : Anchor = Anchor.TopCenter;            break;

                        case Anchor.MidLeft      : Anchor = Anchor.MidRight;          break;
                        case Anchor.MidCenter          : Anchor = Anchor.MidLeft;           break;
                        case Anchor.MidRight     : Anchor = Anchor.MidCenter;               break;

                        case Anchor.BottomLeft      : Anchor = Anchor.BottomRight;          break;
                        case Anchor.BottomCenter    : Anchor = Anchor.BottomLeft;           break;
                        case Anchor.BottomRight     : Anchor = Anchor.BottomCenter;         break;
                    }
                    break;

                case Directions.Right:
                    // The column only grows while below MaxColIndex.
                    if(FCEUtil.OnTheRight(Anchor) && Address.Col < App.Product.MaxColIndex) {
                        Address.Col++;
                    }
                    switch(Anchor) {
                        case Anchor.TopLeft         : Anchor = Anchor.TopCenter;            break;
                        case Anchor.TopCenter       : Anchor = Anchor.TopRight;             break;
                        case Anchor.TopRight        : Anchor = Anchor.TopLeft;              break;

                        case Anchor.MidLeft      : Anchor = Anchor.MidCenter;               break;
                        case Anchor.MidCenter          : Anchor = Anchor.MidRight;          break;
                        case Anchor.MidRight     : Anchor = Anchor.MidLeft;           break;

                        case Anchor.BottomLeft      : Anchor = Anchor.BottomCenter;         break;
                        case Anchor.BottomCenter    : Anchor = Anchor.BottomRight;          break;
                        case Anchor.BottomRight     : Anchor = Anchor.BottomLeft;           break;
                    }
                    break;
            }
        }


        // Flag related properties.
        public bool Origin    { get { return (_SegmentFlags & 0x01) == 0x01; } set { if(value) _SegmentFlags |=  0x01; else _SegmentFlags &= ~0x01; } }
        /// <summary>
        /// Each flag is one bit of _SegmentFlags: Origin is 0x01, End 0x02, CrossOver 0x04 and
        /// Corner 0x08. Setting one never touches the other bits.
        /// </summary>
        public bool End       { get { return (_SegmentFlags & 0x02) == 0x02; } set { if(value) _SegmentFlags |=  0x02; else _SegmentFlags &= ~0x02; } }

        public bool CrossOver   { get { return (_SegmentFlags & 0x04) == 0x04; } set { if(value) _SegmentFlags |=  0x04; else _SegmentFlags &= ~0x04; } }
        public bool Corner      { get { return (_SegmentFlags & 0x08) == 0x08; } set { if(value) _SegmentFlags |=  0x08; else _SegmentFlags &= ~0x08; } }

        // Convenient properties replacing the address subproperties.
        public int Row { get { return Address.Row; } set { Address.Row = value; } }
        /// <summary>
        /// These read and write Address directly, so they change the BlockAddress that this point
        /// owns.
        /// </summary>
        public int Col { get { return Address.Col; } set { Address.Col = value; } }

        // Convenience methods.
        public bool IsEmpty() {
            // A point is empty if either its address is None or its anchor is NoAnchor; one of the
            // two is enough.
            return Address == BlockAddress.None || Anchor == Anchor.None;
        }

        // support methods required to use for Hashtable keys
        public override bool Equals(object obj){
            if(obj == null || GetType() != obj.GetType()) return false;
            // Equality compares only the anchor and the cell address; the Origin, End, CrossOver
            // and Corner flags are ignored.
            return Anchor==((SegmentPoint)obj).Anchor && Address==((SegmentPoint)obj).Address;
        }
        public override int GetHashCode() {
            // From what Equals compares, so equal points are found as the same key.
            return Anchor.GetHashCode() ^ Address.GetHashCode();
        }
        public static bool operator==(SegmentPoint C1, SegmentPoint C2){
            // Two null references compare equal. Otherwise the call goes to Equals on the left
            // operand, which returns false for a null right operand.
            return ((object)C1 == null && (object)C2 == null) ? true : ((object)C1 == null) ? false : C1.Equals(C2);
        }
        public static bool operator!=(SegmentPoint C1, SegmentPoint C2){
            return ((object)C1 == null && (object)C2 == null) ? false : ((object)C1 == null) ? false : !C1.Equals(C2);
        }
        public override string ToString() {
            // Output is the address, the anchor name, then four flag characters (B, E, X, C) with
            // '.' for each flag that is clear. For example an origin point with no other flags
            // ends in "[B...]".
            return string.Format("{0}({1})[{2}{3}{4}{5}]",
                Address.ToString(), 
                App.DbgAnchorNames[Anchor],
                Origin ? 'B' : '.',
                End ? 'E' : '.',
                CrossOver ? 'X' : '.',
                Corner ? 'C' : '.');
        }
    }



    /// <summary>
    /// Describes a single segment in a connector.
    /// </summary>
    sealed class Segment
    {
        // Segment instance variables
        public SegmentPoint Start;	// Starting point for the segment
        public SegmentPoint End;	// Ending point for the segmemt
        public Directions Direction;// Direction of the segment
        public LineType Type;		// Type of segment.
        public bool Overlay;

        public int ConnectorID;   // Connector ID
        public bool GrabHandle;

        /// <summary>
        /// Constructor that takes the start and end points, the type, the direction and the connector ID.
        /// </summary>
        /// <param name="newStart"></param>
        /// <param name="newEnd"></param>
        /// <param name="newType"></param>
        /// <param name="newDirection"></param>
        /// <param name="newConnectorID"></param>
        public Segment(SegmentPoint newStart, SegmentPoint newEnd, LineType newType, Directions newDirection, int newConnectorID) {
            // The points are stored by reference, not copied. Changing a point through another
            // segment or list changes this segment too; use DeepCopy for independent points.
            Start = newStart;
            End = newEnd;

            Direction = newDirection;
            Type = newType;
            ConnectorID = newConnectorID;

            // Overlay always starts false and GrabHandle keeps its default, so neither value comes
            // from the arguments.
            Overlay = false;
        }

        /// <summary>
        /// A segment of no connector yet (connector ID -1), as the in-process line builds them.
        /// </summary>
        public Segment(SegmentPoint newStart, SegmentPoint newEnd, LineType newType, Directions newDirection)
            : this(newStart, newEnd, newType, newDirection, -1) { }

        /// <summary>
        /// Creates and returns a new Segment with the same values as "this" segemnt.
        /// </summary>
        /// <returns></returns>
        public Segment DeepCopy() {
            // Only the points, type, direction and connector ID are carried over. Overlay and
            // GrabHandle come back with their constructor defaults, and the copied points lose
            // CrossOver and Corner.
            return new Segment(new SegmentPoint(Start), new SegmentPoint(End), Type, Direction, ConnectorID);
        }


        // support methods required to use for Hashtable keys
        public override bool Equals(object obj){
            if(obj == null || GetType() != obj.GetType()) return false;
            // The start and end points are compared with SegmentPoint's ==, so their flags do not
            // count. GrabHandle is not part of equality.
            return ((Segment)obj).Start == Start && ((Segment)obj).End == End
                && ((Segment)obj).Direction == Direction
                && ((Segment)obj).Type == Type
                && ((Segment)obj).Overlay == Overlay
                && ((Segment)obj).ConnectorID == ConnectorID;
        }
        public override int GetHashCode() {
            return Start.GetHashCode() ^ End.GetHashCode() ^ ConnectorID;
        }
        public static bool operator==(Segment S1, Segment S2){
            return ((object)S1 == null && (object)S2 == null) ? true : ((object)S1 == null) ? false : S1.Equals(S2);
        }
        public static bool operator!=(Segment S1, Segment S2){
            return ((object)S1 == null && (object)S2 == null) ? false : ((object)S1 == null) ? false : !S1.Equals(S2);
        }


        public static Segment Empty { get
        {
            // Each read builds a new instance with NoAnchor and None points, so changing one
            // result never affects another.
            return new Segment(
                    new SegmentPoint(false, false, Anchor.None, BlockAddress.None), 
                    new SegmentPoint(false, false, Anchor.None, BlockAddress.None), 
                    LineType.Normal, Directions.None, 0);
        }}


        /// <summary>
        /// Regardless of the size of the cell and only using the anchor points, at which of the
        /// cell segments this segment lies. Used to highlite an existing segment.
        /// ALGORYTHM: This code could be made more eloquent, but this method is only used in the 
        ///            highlighte code.
        ///            Note: Point order in a segment is not directional.
        ///            enumerate all the valid combos of point. If the start & end match a combo then
        ///            return the associated cell segment identifier.
        /// </summary>
        /// <returns></returns>
        public SegmentID CellSegmentID { get { 
            // Start and end are treated as unordered: each pair appears under both of its anchors
            // and maps to the same ID, for example TopLeft-TopCenter and TopCenter-TopLeft both
            // give TL_TC.
            switch(Start.Anchor) {
                case Anchor.TopCenter :                  // Start.Anchor
                    switch(End.Anchor) {
                        case Anchor.TopLeft         : return SegmentID.TL_TC;           // End.Anchor
                        case Anchor.TopRight        : return SegmentID.TC_TR;
                        case Anchor.MidCenter          : return SegmentID.TC_CC;
                        case Anchor.BlockTop        : return SegmentID.TC_BkT;
                        case Anchor.BottomCenter    : return SegmentID.TC_pBC;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.TopLeft:						// Top Left
                    switch(End.Anchor) {
                        case Anchor.TopCenter       : return SegmentID.TL_TC;
                        case Anchor.MidLeft      : return SegmentID.TL_CL;
                        case Anchor.BottomLeft      : return SegmentID.TL_pBL;
                        case Anchor.TopRight        : return SegmentID.TL_pTR;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.MidLeft:							// Center Left
                    switch(End.Anchor) {
                        case Anchor.TopLeft         : return SegmentID.TL_CL;
                        case Anchor.MidCenter          : return SegmentID.CL_CC;
                        case Anchor.BottomLeft      : return SegmentID.CL_BL;
                        case Anchor.BlockLeft   : return SegmentID.CL_BkL;
                        case Anchor.MidRight     : return SegmentID.CL_pCR;

                        default                     : return SegmentID.BadCellSegmentID;
                   }

                case Anchor.BottomLeft :							// Bottom Left
                    switch(End.Anchor) {
                        case Anchor.MidLeft      : return SegmentID.CL_BL;
                        // BlockBottom is matched like BottomCenter here and in the Center and
                        // BottomRight cases, so it gives the same IDs.
                        case Anchor.BottomCenter: case Anchor.BlockBottom:
                                                      return SegmentID.BL_BC;
                        case Anchor.TopLeft         : return SegmentID.BL_nTL;
                        case Anchor.BottomRight     : return SegmentID.BL_pBR;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                // BlockBottom as a start is treated like BottomCenter.
                case Anchor.BottomCenter: case Anchor.BlockBottom:// Bottom Center
                    switch(End.Anchor) {
                        case Anchor.MidCenter          : return SegmentID.CC_BC;
                        case Anchor.BottomLeft      : return SegmentID.BL_BC;
                        case Anchor.BottomRight     : return SegmentID.BC_BR;
                        case Anchor.TopCenter       : return SegmentID.BC_nTC;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.BottomRight:							// Bottom Right
                    switch(End.Anchor) {
                        case Anchor.MidRight     : return SegmentID.CR_BR;
                        case Anchor.BottomCenter: case Anchor.BlockBottom:
                                                      return SegmentID.BC_BR;
                        case Anchor.BottomLeft      : return SegmentID.BR_nBL;
                        case Anchor.TopRight        : return SegmentID.BR_nTR;
                        case Anchor.BlockRightBottom: return SegmentID.BkBR_BR;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.MidRight:							// Center Right
                    switch(End.Anchor) {
                        case Anchor.TopRight        : return SegmentID.TR_CR;
                        case Anchor.MidCenter          : return SegmentID.CC_CR;
                        case Anchor.MidLeft      : return SegmentID.CR_nCL;
                        case Anchor.BottomRight     : return SegmentID.CR_BR;
                        case Anchor.BlockRight  : return SegmentID.BkR_CR;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.TopRight:							// Top Right
                    switch(End.Anchor) {
                        case Anchor.TopCenter       : return SegmentID.TC_TR;
                        case Anchor.TopLeft         : return SegmentID.TR_nTL;
                        case Anchor.MidRight     : return SegmentID.TR_CR;
                        case Anchor.BottomRight     : return SegmentID.TR_pBR;

                        default                     : return SegmentID.BadCellSegmentID;
                    }

                case Anchor.MidCenter:							// Center
                    switch(End.Anchor) {
                        case Anchor.TopCenter       : return SegmentID.TC_CC;
                        case Anchor.MidLeft      : return SegmentID.CL_CC;
                        case Anchor.MidRight     : return SegmentID.CC_CR;
                        case Anchor.BottomCenter: case Anchor.BlockBottom:
                                                      return SegmentID.CC_BC;

                        default                     : return SegmentID.BadCellSegmentID;
                    }
                // The block anchors pair only with the grid anchor beside them, or with each other
                // (BlockTop and BlockRightSide). Any other end gives BadCellSegmentID.
                case Anchor.BlockTop:
                    if(End.Anchor == Anchor.TopCenter) return SegmentID.TC_BkT;
                    if(End.Anchor == Anchor.BlockRight)return SegmentID.BkR_BkT;
                    return SegmentID.BadCellSegmentID;

                case Anchor.BlockLeft:
                    if(End.Anchor == Anchor.MidLeft) return SegmentID.CL_BkL;
                    return SegmentID.BadCellSegmentID;

                case Anchor.BlockRight:
                    if(End.Anchor == Anchor.MidRight) return SegmentID.BkR_CR;
                    if(End.Anchor == Anchor.BlockTop) return SegmentID.BkR_BkT;
                    return SegmentID.BadCellSegmentID;

                case Anchor.BlockRightBottom:
                    if(End.Anchor == Anchor.BottomRight)return SegmentID.BkBR_BR;
                    return SegmentID.BadCellSegmentID;
                
                // NoAnchor and any unlisted anchor give BadCellSegmentID rather than throwing.
                default:
                    return SegmentID.BadCellSegmentID;
            }
        }}

        // Enumeration of only the useful case.
        public enum SegmentID {
            TL_TC, TC_TR, TR_nTL, TL_CL, TC_CC,							// Top row
            TR_CR, CL_CC, CC_CR, CR_nCL, CL_BL,							// Center row
            CC_BC, CR_BR, BL_BC, BC_BR, BR_nBL, BL_nTL, BC_nTC, BR_nTR,	// Bottom row
            TC_BkT, CL_BkL, BkR_CR, BkBR_BR,							// Blocked by Connector
            TL_pBL, TC_pBC, TR_pBR, TL_pTR, CL_pCR, BL_pBR,				// Blocked by another Connector
            /// <summary>
            /// MaxCellSegmentID has the same value as BadCellSegmentID, so a count of the valid IDs
            /// excludes the bad one.
            /// </summary>
            BkR_BkT, BadCellSegmentID, MaxCellSegmentID = BadCellSegmentID
        };

        // Override the ToString for debugging purposes.
        public override string ToString() {
            // Printing the direction as the first 2 characters of an 'UpDnLfRtLp' string is a cheap trick!
            string directString = "--UpDnLfRtLp";

            // Direction value n takes characters 2n and 2n+1 of directString, so the enum order
            // must match the string. A value above 5 makes Substring throw
            // ArgumentOutOfRangeException.
            return string.Format("{0}->{1},{2},{3},C#={4}",
                Start, End,
                directString.Substring((int)Direction * 2, 2),
                Overlay ? "T" : "F",
                ConnectorID);
        }
    }



    /// <summary>
    /// List of segments that make up a connector.  
    /// </summary>
    sealed class FCEConnector : List<Segment>
    {

        // ================================== Constructors ==================================
        /// <summary>
        /// Default FCEConnector constructor.
        /// </summary>
        public FCEConnector() : base() {}

        /// <summary>
        /// FCEConnector constructor that takes an existing list of Segments to use as the base.
        /// </summary>
        /// <param name="segmentList"></param>
        public FCEConnector(List<Segment> segmentList) : base(){
            // A null list gives an empty connector. The segments themselves are shared, not
            // copied.
            if(segmentList != null) AddRange(segmentList);
        }

        /// <summary>
        /// Creates a deep copy of this connector, by making a deep copy of each segment in the original.
        /// </summary>
        /// <returns></returns>
        public FCEConnector DeepCopy() {
            // Each segment is copied through Segment.DeepCopy, so the new connector shares no
            // segments or points with this one. It still drops Overlay, GrabHandle, CrossOver and
            // Corner.
            FCEConnector dupEdge = new FCEConnector();
            foreach(Segment seg in this) {
                Segment dupSeg = seg.DeepCopy();
                dupEdge.Add(dupSeg);
            }
            return dupEdge;
        }


        // ================================== Properties ====================================
        /// <summary>
        /// Determines what the general type of this connector is, based on the type of the first
        /// segment in the connector.
        /// </summary>
        public LineType LineType { get {
            // An empty connector reports Normal.
            return Count == 0 ? LineType.Normal : this[0].Type;
        }}

        /// <summary>
        /// Returns the address of the cell that the first segment of the FCEdge starts in.
        /// </summary>
        /// <returns></returns>
        public BlockAddress StartCellAddress { get {
            // An empty connector gives None instead of throwing.
            if(Count == 0) return BlockAddress.None;
            return this[0].Start.Address;
        }}


        /// <summary>
        /// Returns the address of the cell that the last segment of the FCEdge ends in.
        /// </summary>
        /// <returns></returns>
        public BlockAddress EndCellAddress { get {
            if(Count == 0) return BlockAddress.None;
            return this[Count-1].End.Address;
        }}


        /// <summary>
        /// Returns the first point in the connector.
        /// </summary>
        public SegmentPoint FirstSegmentPoint { get {
            // These return the stored point itself, not a copy, and null when there are no
            // segments.
            return Count == 0 ? null : this[0].Start;
        }}


        /// <summary>
        /// Returns the last point in the connector.
        /// </summary>
        public SegmentPoint LastSegmentPoint { get {
            return Count == 0 ? null : this[Count-1].End;
        }}



        // ===================================== Methods ====================================
        /// <summary>
        /// Returns true if any segment in the connector starts or ends with the requested segment point.
        /// </summary>
        /// <param name="segmentPoint"></param>
        /// <returns></returns>
        public bool Contains(SegmentPoint segmentPoint) {
            // The first point needs special attention; an empty connector holds no point.
            if(Count > 0 && this[0].Start == segmentPoint) {
                return true;
            } else {
                foreach(Segment seg in this) {
                    if(seg.End == segmentPoint) return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Creates a route list that matches the route list in this connector in order.
        /// </summary>
        /// <returns></returns>
        public App.RouteList GetRouteList() {
            Directions[] directArray = new Directions[Count];
            // Directions are taken in segment order, one per segment.
            for(int i = 0; i < Count; i++) directArray[i] = this[i].Direction;
            return new App.RouteList(directArray);
        }


        /// <summary>
        /// Displays the route along with the starting and ending block addresses and Achor IDs for the route.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // An empty connector is handled first because the format below reads the first and
            // last segments.
            if(Count == 0) return "Empty FCEConnector";
            return string.Format("{0,2} segments, {1}<{2}> to {3}<{4}>",
                Count, this[0].Start.Address.ToString(), App.DbgAnchorNames[this[0].Start.Anchor],
                this[Count-1].End.Address.ToString(), App.DbgAnchorNames[this[Count-1].End.Anchor]);
        }


        /// <summary>
        /// Validates the correctness of the connector.
        /// </summary>
        /// <returns></returns>
        public bool Validate() {
            // Every failed check traces an event rather than returning early. Validity is decided
            // by whether the trace count rose, so one call can report several problems.
            int eventCount = App.EditEventsTraceCount;

            // A single segment is checked as a loopback: it must be LoopBack, keep one address,
            // and run from BlockRightSide to BlockTop. Only the first failing rule in that chain
            // is traced.
            if(Count == 1) {
                if(this[0].Type != LineType.LoopBack) {
                    App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_1SegNotLoopback, "Connector with only one segment is not flagged as a loopback segment.");
                } else if(this[0].Start.Address != this[0].End.Address) {
                    App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_LoopbackToDiffBlock, "Start and end points of a loopback segment have different addresses.");
                } else if(this[0].Start.Anchor != Anchor.BlockRight) {
                    App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_LoopbackStartNotRight, "First point in loopback connector not anchored at BlockRightSide.");
                } else if(this[0].End.Anchor != Anchor.BlockTop) {
                    App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_LoopbackEndNotTop, "Second point in loopback connector anchored at BlockTop.");
                }
            } else {
                for(int i = 0; i < Count; i++) {
                    if(this[i].Type == LineType.LoopBack)
                        App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_LoopbackNot1Seg, "Normal or DoLoop segment marked as a LoopBack.");
                    // Each segment is measured from its own points and must be in a straight line,
                    // agree with its stored Direction, and span exactly one step.
                    Measurement measurement = FCEUtil.MeasureDistance(this[i].Start.Address, this[i].Start.Anchor, this[i].End.Address, this[i].End.Anchor);

                    if(measurement.Direction == Directions.None)
                        App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_SegPointsNotInLine, "Start and end point in a segment are not in a line.");
                    else if(measurement.Direction != this[i].Direction) 
                        App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_SegDirectionWrong, "Segment direction does not match actual direction.");
                    else if(measurement.Segments == 0)
                        App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_SegPointsSame, "Start and end point in a segment are the same point.");
                    else if(measurement.Segments != 1)
                        App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_SegTooLong, "Start and end points are further apart then one segment.");

                    // The last segment has no successor, so the link check stops one segment
                    // short. Points are compared by anchor and address only.
                    if(i < Count-1) {
                        if(this[i].End != this[i+1].Start)
                            App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCECon_SegLinkBroken, "End point of a segment is not the same as the start point of the next segment.");
                    }
                }

            }


            // An empty connector runs no checks and so counts as valid.
            return eventCount == App.EditEventsTraceCount;
        }
    }
}
