/*
 * Fixed pixel coordinates for drawing one flow block inside a 370 by 300 grid cell. They cover the
 * block outline in its square, enable, call and diamond forms, the connector lines and labels
 * around it, selection handles, anchor points, and rectangles covering its edges, anchor regions
 * and the lines between anchors. Every member is a static readonly field, and there are no
 * methods. Most values build on the block square at (33,33) with side 234, whose edges sit at 33
 * and 267 and whose center lines fall at 150. Arc angles follow the System.Drawing convention:
 * degrees from the positive x axis, growing clockwise because y grows downward, so negative sweeps
 * run counterclockwise.
 */
using System.Drawing;

namespace LANTALOR.Net.FlowView
{
	/// <summary>
	/// Provides all of the constants (known lengths) required to draw a
	/// FlowView Block, Connector, or SelectionHandle
	/// 
	/// In many cases these constants are built from other constants - in the
	/// event that a change is needed, we are guaranteed to have built into the
	/// code the various dependancies of one element on another.
	/// </summary>
	internal static class DrawingMetrics
	{
		#region For ALL Blocks

        /// <summary>
        /// The grid cell each block is drawn in. Anchor rows sit 15 px inside its edges at y 15,
        /// 150 and 285, and anchor columns at x 15, 150 and 355 (370 - 15).
        /// </summary>
        public static readonly SizeF CellSize = new SizeF(370, 300);

		/// <summary>The starting location (y coordinate) for the main block shape.</summary>
		public static readonly RectangleF BlockRect = new RectangleF(33F, 33F, 234F, 234F);

		/// <summary>The regular size</summary>
		public static readonly SizeF BlockSize = new SizeF(234F, 234F);

		/// <summary>The position where the block rectangle starts to be drawn</summary>
		public static readonly PointF BlockOrigin = new PointF(33F, 33F);

		/// <summary>The location (x coordinate) where the center line of each block resides.</summary>
		public static readonly float BlockCenterLineX = 150F;

		/// <summary>
		/// Equals BlockOrigin.Y + BlockSize.Height (33 + 234). The right edge is likewise 267 and
		/// the center is 33 + 234 / 2 = 150, the values most later coordinates reuse.
		/// </summary>
		public static readonly float BlockBottomY = 267F;

		/// <summary>Everything rendered outside the block starts at this X value/<summary>
		public static readonly float BlockOutsideTextStartX = 270F;

		public static readonly float BlockTextWidth = 262F;

		/// <summary>
		/// Center of the bottom edge, (BlockCenterLineX, BlockBottomY). Adding the lengths below,
		/// the out line ends at y 286 when connected and at y 277 when not.
		/// </summary>
		public static readonly PointF OutConnectorStart = new PointF(150F, 267F);
		public static readonly float OutConnectorIPLExtension = 9F;
		public static readonly float OutConnectorConnectionLength = 19F;
		public static readonly float OutConnectorNoConnectionLength = 10F;
		public static readonly PointF OutConnectorBlockNumber = new PointF(154, 266);
		public static readonly PointF OutConnectorWaitOneScan = new PointF(90, 266);


		/// <summary>
		/// Center of the right edge, (267, 150). Adding the lengths below gives line ends at x 344
		/// for a loop back (matching LoopBack[0]), 347 when connected and 330 when not.
		/// </summary>
		public static readonly PointF RightConnectorStart = new PointF(267, 150);
		public static readonly float RightConnectorLoopBackLength = 77F;
		public static readonly float RightConnectorConnectionLength = 80F;
		public static readonly float RightConnectorNoConnectionLength = 63F;
		/// <summary>
		/// Labels start 13 px right of the block edge at x 280, and the wait marker sits 15 px
		/// above the line.
		/// </summary>
		public static readonly PointF RightConnectorBlockNumber = new PointF(280, 150);
		public static readonly PointF RightConnectorWaitOneScan = new PointF(280, 135);
		/// <summary>
		/// Polyline for a loop back. It runs up from the right connector's end at x 344 to y 20,
		/// left across the top to the center line, then down to y 27, stopping 6 px above the block
		/// top at 33 and staying outside the block square throughout.
		/// </summary>
		public static readonly PointF[] LoopBack = new PointF[] {
			new PointF(344, 150),
			new PointF(344, 20),
			new PointF(149, 20),
			new PointF(150, 20),
			new PointF(150, 27)			// Connect to the block arrow
		};
		/// <summary>
		/// Same route as LoopBack, but it turns up at x 317, 50 px right of the block edge, which
		/// is inside the 344 vertical of the plain loop back.
		/// </summary>
		public static readonly PointF[] DoLoopLoopBack = new PointF[] {
			new PointF(317, 150),
			new PointF(317, 20),
			new PointF(149, 20),
			new PointF(150, 20),
			new PointF(150, 27)			// Connect to the block arrow
		};

		/// <summary>
		/// Lies on the block's right edge x 267 but on the cell's bottom anchor row y 285, below
		/// the block square, and equals AnchorPoints[14]. Its labels are 13 px right of the edge,
		/// like the right connector's.
		/// </summary>
		public static readonly PointF BottomRightConnectorStart = new PointF(267, 285);
		public static readonly PointF BottomRightConnectorBlockNumber = new PointF(280, 285);
		public static readonly PointF BottomRightConnectorWaitOneScan = new PointF(280, 265);

		/// <summary>The handle constants.</summary>
		public static readonly SizeF SelectionHandleSize = new SizeF(8F, 8F);
		/// <summary>
		/// Each handle is an 8 by 8 square whose corner sits 4 px up and left of a mid-edge point,
		/// so it is centered on that point. For example, (146,29) + 4 gives (150,33), the top
		/// center; the others center on (267,150), (150,267) and (33,150).
		/// </summary>
		public static readonly PointF SelectionHandleTop = new PointF(146F, 29F);
		public static readonly PointF SelectionHandleRight = new PointF(263F, 146F);
		public static readonly PointF SelectionHandleBottom = new PointF(146F, 263F);
		public static readonly PointF SelectionHandleLeft = new PointF(29F, 146F);

		/// <summary>The Enable constants.</summary>
		public static readonly RectangleF	EnableUpperLeftArc			= new RectangleF(new PointF(33F,  33F), new SizeF( 90F, 90F));
		/// <summary>
		/// The enable outline is a rounded square with 45 px radius corners, each arc in a 90 by 90
		/// box in a block corner, joined by straight edges. This arc starts at the left point (180
		/// degrees, written as -180) and sweeps 95 degrees, 5 past the top point at (78,33), so it
		/// overlaps the top edge slightly.
		/// </summary>
		public static readonly float EnableUpperLeftStartAngle			=-180F;
		public static readonly float EnableUpperLeftSweepAngle			=  95F;
		public static readonly PointF		EnableTopStart				= new PointF(81F,  33.4F);			// Start slightly above the centerline
		/// <summary>
		/// 81 + 134 = 215, which ends inside the upper right arc's span, whose top point is at x
		/// 222.
		/// </summary>
		public static readonly float EnableWidth						= 134F;	// The remaining distance across the top of the squared Block
		public static readonly RectangleF	EnableUpperRightArc			= new RectangleF(new PointF(177F,  33F), new SizeF( 90F, 90F));
		/// <summary>
		/// Starts 10 degrees before the top point at 270 and ends at 365, 5 degrees past the right
		/// point, again overlapping the straight edges.
		/// </summary>
		public static readonly float EnableUpperRightStartAngle			= 260F;
		public static readonly float EnableUpperRightSweepAngle			=  105F;
		public static readonly PointF		EnableRightSideTop			= new PointF(267F,  70F);
												// the remaining distance down on the right side of the squared Block
		public static readonly float EnableHeight						= 153F;
		/// <summary>
		/// EnableHeight runs the right edge from y 70 to 70 + 153 = 223, just past this arc's right
		/// point at (267,222). The arc starts there and sweeps 100 degrees, 10 past the bottom
		/// point.
		/// </summary>
		public static readonly RectangleF	EnableLowerRightArc			= new RectangleF(new PointF(177F, 177F), new SizeF( 90F, 90F));
		public static readonly float EnableLowerRightStartAngle			=   0F;
		public static readonly float EnableLowerRightSweepAngle			= 100F;
		public static readonly PointF		EnableBottomLeft			= new PointF(80F,  267F);			// Stop slightly left of the centerline
		public static readonly RectangleF	EnableLowerLeftArc			= new RectangleF(new PointF(33F, 177F), new SizeF( 90F, 90F));
		/// <summary>
		/// -280 degrees points the same way as 80, so this arc runs from 10 degrees before the
		/// bottom point to 185, 5 past the left point at (33,222).
		/// </summary>
		public static readonly float EnableLowerLeftStartAngle			=-280F;
		public static readonly float EnableLowerLeftSweepAngle			= 105F;
		public static readonly PointF		EnableLeftSideTop			= new PointF(33F,   76F);			// Don't reach all the way at the top, 76 vs 70

		/// <summary>Constants for the Call block.</summary>
		public static readonly PointF		CallBlockLeftStart			= new PointF(45F, 33F);
		/// <summary>
		/// The call block adds two vertical lines the full block height, from y 33 to 267. They sit
		/// at x 45, 12 px inside the left edge, and at x 252, 15 px inside the right edge.
		/// </summary>
		public static readonly PointF		CallBlockLeftEnd			= new PointF(45F, 267F);
		public static readonly PointF		CallBlockRightStart			= new PointF(252F, 33F);
		public static readonly PointF		CallBlockRightEnd			= new PointF(252F, 267F);

		/// <summary>
		/// Straight edges run from the top point (150,33) and the bottom point (150,267) toward the
		/// side corners. Each side corner is rounded by two 60 degree arcs of radius 35, joined by
		/// a short vertical line on the block edge. This first arc is centered at (232,135) and
		/// sweeps from 302 to 362 degrees, ending on the right edge.
		/// </summary>
		public static readonly PointF		DiamondRightTopSideStart	= new PointF(150, 33);
		public static readonly PointF		DiamondRightTopSideEnd		= new PointF(252, 106);
		public static readonly RectangleF	DiamondUpperRightCornerArc	= new RectangleF(new PointF(197, 100), new SizeF(70, 70));
		public static readonly float	DiamondUpperRightCornerStartAngle	= 302F;
		public static readonly float	DiamondUpperRightCornerSweepAngle	=  60F;

		/// <summary>
		/// Vertical join of the two right corner arcs, 27 px long, lying on the block's right edge.
		/// </summary>
		public static readonly PointF		DiamondRightSideStart		= new PointF(267F, 135F);
		public static readonly PointF		DiamondRightSideEnd			= new PointF(267F, 162F);

		/// <summary>
		/// Centered at (232,167), it sweeps from 350 to 410 (50) degrees, leaving the edge toward
		/// the lower right line that starts at (255,193).
		/// </summary>
		public static readonly RectangleF	DiamondLowerRightCornerArc	= new RectangleF(new PointF(197F, 132F), new SizeF(70F, 70F));
		public static readonly float	DiamondLowerRightCornerStartAngle	=  350F;
		public static readonly float	DiamondLowerRightCornerSweepAngle	=   60F;

		public static readonly PointF		DiamondRightBottomStart		= new PointF(255F, 193F);
		public static readonly PointF		DiamondRightBottomEnd		= new PointF(150F, 267F);

		/// <summary>
		/// The left half mirrors the right about x 150: 150 - 105 = 45 for the edge end, with the
		/// arc boxes at x 33 instead of 197.
		/// </summary>
		public static readonly PointF		DiamondLeftBottomStart		= new PointF(150F, 267F);
		public static readonly PointF		DiamondLeftBottomEnd		= new PointF( 45F, 193F);

		public static readonly RectangleF	DiamondLowerLeftCornerArc	= new RectangleF(new PointF( 33F, 132F), new SizeF(70F, 70F));
		/// <summary>
		/// -238 degrees equals 122, so this arc runs from 122 to 182 degrees around (68,167) and
		/// ends on the left edge.
		/// </summary>
		public static readonly float	DiamondLowerLeftCornerStartAngle	= -238F;
		public static readonly float	DiamondLowerLeftCornerSweepAngle	=   60F;

		public static readonly PointF		DiamondLeftSideStart		= new PointF( 33F, 135F);
		public static readonly PointF		DiamondLeftSideEnd			= new PointF( 33F, 166F);

		public static readonly RectangleF	DiamondUpperLeftCornerArc	= new RectangleF(new PointF( 33F, 100F), new SizeF(70F, 70F));
		/// <summary>
		/// Runs from 180 to 240 degrees around (68,135), ending near (48,106), where the upper left
		/// edge meets it.
		/// </summary>
		public static readonly float	DiamondUpperLeftCornerStartAngle	= -180F;
		public static readonly float	DiamondUpperLeftCornerSweepAngle	=   60F;

		public static readonly PointF		DiamondLeftTopStart			= new PointF(150F, 33F);
		public static readonly PointF		DiamondLeftTopEnd			= new PointF( 48F, 106F);

		/// <summary>
		/// Left half of a 65 px radius circle centered at (262,282). Starting at 90 degrees, the
		/// bottom point, it sweeps clockwise through the left point (197,282) to the top point
		/// (262,217).
		/// </summary>
		public static readonly RectangleF	DiamondBlockBottomRightSideArc = new RectangleF(197F, 217F, 130F, 130F);
		public static readonly float	DiamondBlockBottomRightSideStartAngle	=  90F;
		public static readonly float	DiamondBlockBottomRightSideSweepAngle	= 180F;

		/// <summary>
		/// With DiamondTextRectSize, the text box spans x 82 to 217 and y 80 to 219, within the
		/// wide middle of the diamond. The title box uses the same size from (40,75).
		/// </summary>
		public static readonly PointF		DiamondTextRectStart		= new PointF(82, 80);
		public static readonly PointF		DiamondTitleRectStart		= new PointF(40, 75);
		public static readonly SizeF		DiamondTextRectSize			= new SizeF(135F, 139F);
		public static readonly PointF		DiamondTopText				= new PointF(140F, 53F);
		public static readonly PointF		DiamondBottomText			= new PointF(140, 237F);
		/// <summary>
		/// The first operand box spans x 40 to 260 and y 150 to 230.
		/// </summary>
		public static readonly PointF		DiamondFirstOprStart		= new PointF( 40F, 150F);
		public static readonly float	DiamondFirstOprWidth			= 220F;  // free space
		public static readonly float	DiamondFirstOprHeight			=  80F;
		public static readonly float	DiamondSecondOprWidth			= 219F;

		/// <summary>
		/// Pixel shifts for block numbers
		/// </summary>
		public static readonly float BlockNumberOffsetX = 264F;
		public static readonly float BlockNumberOffsetY = 33F;

		/// <summary>
		/// Pixel shifts for block numbers
		/// </summary>
		public static readonly float BlockNumberOffsetY2D = 43F;

		/// <summary>
		/// The locations that actions from each of the sides of the block
		/// will attach to.
		/// </summary>
		public static readonly PointF[] AnchorPoints = new PointF[16]
		{
			new PointF(),
			new PointF(),
			new PointF(150F, 15F),
			new PointF(15F, 15F),
			new PointF(15F, 150F),
			new PointF(15F, 285F),
			new PointF(150F, 285F),
			new PointF(355F, 285F),
			new PointF(355F, 150F),
			new PointF(355F, 15F),
			new PointF(150F, 150F),
			new PointF(150F, 33),
			new PointF(150F, 267F),
			new PointF(267F, 150F),
			new PointF(267F, 285F),
			new PointF(33F, 150F)
		};

		/// <summary>
		/// The anchor squares
		/// </summary>
		public static readonly RectangleF[] AnchorSquares = new RectangleF[15]
		{
			new RectangleF(),
			new RectangleF(),
			new RectangleF(145, 10, 9, 9),
			new RectangleF(10, 10, 9, 9),
			new RectangleF(10, 145, 9, 9),
			new RectangleF(10, 280, 9, 9),
			new RectangleF(145, 280, 9, 9),
			new RectangleF(350, 280, 9, 9),
			new RectangleF(350, 145, 9, 9),
			new RectangleF(350, 10, 9, 9),
			new RectangleF(145, 145, 9, 9),
			new RectangleF(),
			new RectangleF(),
			new RectangleF(),
			new RectangleF()
		};

        /// <summary>
        /// HopOverOffset of 10 is half the 20 px width of HopOverArcSize and CornerArcSize, so it
        /// equals the radius of those arcs.
        /// </summary>
        public static readonly float HopOverOffset = 10F;
        public static readonly SizeF CornerArcSize = new SizeF(20F, 20F);
        public static readonly float ArrowDistance = 130F;
        public static readonly float ArrowOffsetX = 8F;
        public static readonly float ArrowOffsetY = 12F;
        public static readonly float LineEndOffset = 5F;

        public static readonly Point NoteOffset = new Point(19, 14);

		/// <summary>
		/// Same rectangle as BlockRect. The three taller variants stay within the cell height of
		/// 300. Root runs y 33 to 300. Middle uses y = 300 - (267 + 33) = 0 with height 300, the
		/// full cell. Bottom runs from y 0 to 267, the block's bottom edge.
		/// </summary>
		public static readonly RectangleF InsideBlock = new RectangleF(33, 33, 234, 234);
        /// <summary>Root blocks (NodeID=0) have a taller rectangle</summary>
        public static readonly RectangleF InsideRootBlock = new RectangleF(33, 33, 234, 267);
        /// <summary>Depth-of-2 nodes (e.g., Do, Select) sit in the middle of an expanded Root square</summary>
        public static readonly RectangleF InsideMiddleBlock = new RectangleF(33, 300 - (267 + 33), 234, 300);
        /// <summary>Exit blocks (Bit Nodes) sit in the bottom of an expanded Root square</summary>
        public static readonly RectangleF InsideBottomBlock = new RectangleF(33, 300 - (33 + 267), 234, 267);

		/// <summary>
		/// Four strips cover the middle 134 px of each block edge, leaving 50 px at each corner.
		/// Top and bottom are 60 px deep (y 33 to 93 and 207 to 267); the sides are 50 px wide (x
		/// 33 to 83 and 217 to 267).
		/// </summary>
		public static readonly RectangleF BlockTop = new RectangleF(83, 33, 134, 60);
		public static readonly RectangleF BlockRightSide = new RectangleF(217, 83, 50, 134);
		public static readonly RectangleF BlockBottom = new RectangleF(83, 207, 134, 60);
		public static readonly RectangleF BlockLeftSide = new RectangleF(33, 83, 50, 134);
        public static readonly RectangleF BlockBottomRightSide = new RectangleF(202, 220, 65, 130);

		/// <summary>
		/// Nine regions split the 370 by 300 cell into a 3 by 3 grid of roughly 123 by 100 each.
		/// Each holds one AnchorPoints entry: TopLeft index 3 (15,15), Left 4, BottomLeft 5,
		/// BottomCenter 6, BottomRight 7 (355,285), Right 8, TopRight 9, TopCenter 2 and Center 10
		/// (150,150). Indices 11 to 15 are the block's top, bottom, right, lower right connector
		/// and left points, and 0 and 1 are empty. AnchorSquares holds 9 by 9 boxes set 5 px up and
		/// left of points 2 to 10; it has 15 entries, with 11 to 14 empty.
		/// </summary>
		public static readonly RectangleF AnchorTopLeft = new RectangleF(0, 0, 123, 100);
		public static readonly RectangleF AnchorTopCenter = new RectangleF(124, 0, 123, 100);
		public static readonly RectangleF AnchorTopRight = new RectangleF(247, 0, 123, 100);
		public static readonly RectangleF AnchorLeft = new RectangleF(0, 101, 123, 100);
		public static readonly RectangleF AnchorCenter = new RectangleF(124, 101, 123, 100);
		public static readonly RectangleF AnchorRight = new RectangleF(247, 101, 123, 100);
		public static readonly RectangleF AnchorBottomLeft = new RectangleF(0, 201, 123, 100);
		public static readonly RectangleF AnchorBottomCenter = new RectangleF(124, 201, 123, 100);
		public static readonly RectangleF AnchorBottomRight = new RectangleF(247, 201, 123, 100);

		/// <summary>
		/// Bands 14 px thick along the lines between anchors. The horizontal ones cover y 8 to 22,
		/// 143 to 157 and 278 to 292 around rows 15, 150 and 285, split at x 150 into a left half
		/// and a right half reaching x 368.
		/// </summary>
		public static readonly RectangleF Segment_TopLeft_TopCenter = new RectangleF(0, 8, 150, 14);
		public static readonly RectangleF Segment_TopCenter_TopRight = new RectangleF(150, 8, 218, 14);
		public static readonly RectangleF Segment_Left_Center = new RectangleF(0, 143, 150, 14);
		public static readonly RectangleF Segment_Center_Right = new RectangleF(150, 143, 218, 14);
		public static readonly RectangleF Segment_BottomLeft_BottomCenter = new RectangleF(0, 278, 150, 14);
		public static readonly RectangleF Segment_BottomCenter_BottomRight = new RectangleF(150, 278, 218, 14);

        /// <summary>
        /// The vertical bands cover x 8 to 22, 143 to 157 and 348 to 362 around columns 15, 150 and
        /// 355, split at y 150.
        /// </summary>
        public static readonly RectangleF Segment_TopLeft_Left = new RectangleF(8, 0, 14, 150);
        public static readonly RectangleF Segment_Left_BottomLeft = new RectangleF(8, 150, 14, 150);
        public static readonly RectangleF Segment_TopCenter_Center = new RectangleF(143, 0, 14, 150);
        public static readonly RectangleF Segment_Center_BottomCenter = new RectangleF(143, 150, 14, 150);
        public static readonly RectangleF Segment_TopRight_Right = new RectangleF(348, 0, 14, 150);
        public static readonly RectangleF Segment_Right_BottomRight = new RectangleF(348, 150, 14, 150);
        /// <summary>
        /// Short bands run from the block's bottom edge at 267 to the cell bottom at 300, and from
        /// the cell top down to the block top at 33.
        /// </summary>
        public static readonly RectangleF Segment_BlockBottom_Bottom = new RectangleF(143, 267, 14, 33);
        public static readonly RectangleF Segment_BlockTop_Top = new RectangleF(143, 0, 14, 33);
        /// <summary>
        /// Runs from the right edge at 267 out 90 px to 357. It is also the third band of
        /// Segment_LoopBack, whose first two, (150,15,200,10) and (339,15,10,140), cover LoopBack's
        /// run along y 20 and its rise at x 344.
        /// </summary>
        public static readonly RectangleF Segment_BlockRightSide_Right = new RectangleF(267, 143, 90, 14);

		/// <summary>To make the loopback lines more descriptive (and I needed arrow tips</summary>
		/// here for element expansion and vice versa)
		public static readonly RectangleF[] Segment_LoopBack = new RectangleF[3] {
			new RectangleF(150, 15, 200, 10),
			new RectangleF(339, 15,  10, 140),
			Segment_BlockRightSide_Right
		};

		#region Selectors


		#region Selector -  From Top (11)

		/// <remarks>So that we always have the same spacing, on the edges w/ arrows<remarks>
		public static readonly RectangleF SquareBlockTopHotSpotArc = new RectangleF(85, -33, 130, 130);
		/// <summary>
		/// The square block's top selector is a half circle of radius 65 centered at (150,32), at
		/// the top edge. From 0 to 180 degrees it sweeps clockwise through the lower half, from
		/// (215,32) down to (150,97) and back to (85,32).
		/// </summary>
		public static readonly float SquareBlockTopHotSpotStartAngle = 0F;
		public static readonly float SquareBlockTopHotSpotSweepAngle = 180F;

		/// <summary>
		/// For a diamond the arc is centered at (150,35) and runs from 35 to 148 degrees. At 35
		/// degrees it reaches about (203,72), near (204,74); at 148 degrees it reaches about
		/// (95,69), near (94,70). The lines join those arc ends to the diamond's top point
		/// (150,33).
		/// </summary>
		public static readonly PointF DiamondTopHotSpotLeftSideStart = new PointF(204, 74);
		public static readonly PointF DiamondTopHotSpotLeftSideEnd = new PointF(150, 33);
		public static readonly PointF DiamondTopHotSpotRightSideEnd = new PointF(94, 70);

		public static readonly RectangleF DiamondTopHotSpotArc = new RectangleF(85, -30, 130, 130);
		public static readonly float DiamondTopHotSpotStartAngle = 35F;
		public static readonly float DiamondTopHotSpotSweepAngle = 113F;
		#endregion


		#region Selector -  From Right (13)
		/// <summary>
		/// Centered at (265,150) on the right edge, with radius 65. From 115 to 238 degrees the arc
		/// passes through the left point (200,150) and ends near (231,95), where the line to
		/// (251,105) along the diamond edge begins. The MultiHigh pair runs from 90 degrees, the
		/// bottom point (265,215), to 240.
		/// </summary>
		public static readonly RectangleF DiamondRightHotSpotLeftArc = new RectangleF(200, 85, 130, 130);
		public static readonly float DiamondRightHotSpotLeftArcStartAngle = 115F;  // draw from top
		public static readonly float DiamondRightHotSpotLeftArcSweepAngle = 123F;	// from top to bottom
		public static readonly float DiamondRightHotSpotLeftArcStartAngleMultiHigh = 90F;  // draw from top
		public static readonly float DiamondRightHotSpotLeftArcSweepAngleMultiHigh = 150F;	// from top to bottom

		public static readonly PointF DiamondRightHotSpotUpperLeftStart = new PointF(233, 94);			// horiz at 233 vert in 94 drawing tilts up
		public static readonly PointF DiamondRightHotSpotUpperLeftEnd = new PointF(251, 105);				// horiz at 251 vert in 105 drawing is out to the right

		/// <summary>
		/// Same box and angles as DiamondUpperRightCornerArc. The line and arc below match
		/// DiamondRightSide and DiamondLowerRightCornerArc, so the selector retraces the diamond's
		/// right corner.
		/// </summary>
		public static readonly RectangleF DiamondRightHotSpotRightTopArc = new RectangleF(197, 100, 70, 70);
		public static readonly float DiamondRightHotSpotRightTopArcStartAngle = 302F;
		public static readonly float DiamondRightHotSpotRightTopArcSweepAngle = 60F;

		public static readonly PointF DiamondRightHotSpotLowerLeftStart = new PointF(267F, 135);
		public static readonly PointF DiamondRightHotSpotLowerLeftEnd = new PointF(267, 162);

		public static readonly RectangleF DiamondRightHotSpotLeftTopArc = new RectangleF(197, 132, 70, 70);
		public static readonly float DiamondRightHotSpotLeftTopArcStartAngle = 350F;				// drawn counter clockwise again to right
		public static readonly float DiamondRightHotSpotLeftTopArcSweepAngle = 60F;
		#endregion


		#region Selector - From Left (15)
		/// <remarks>So that we always have the same spacing, on the edges w/ arrows<remarks>
		public static readonly RectangleF SquareBlockLeftHotSpotStartArc = new RectangleF(-32, 85, 130, 130);
		/// <summary>
		/// A half circle of radius 65 centered on the left edge at (33,150). The negative sweep
		/// runs counterclockwise from 90 degrees at the bottom (33,215), through the right point
		/// (98,150), to the top (33,85).
		/// </summary>
		public static readonly float SquareBlockLeftHotSpotArcStartAngle = 90F;
		public static readonly float SquareBlockLeftHotSpotArcSweepAngle = -180F;

		public static readonly RectangleF DiamondLeftHotSpotLeftArc = new RectangleF(-32, 85, 130, 130);
		/// <summary>
		/// The diamond arc shares that box. 63 - 124 ends at -61 degrees, about (64,93), near
		/// DiamondLeftHotSpotUpperLeftEnd (66,93). MultiHigh runs from 90 to -60 instead.
		/// </summary>
		public static readonly float DiamondLeftHotSpotLeftArcStartAngle = 63F;
		public static readonly float DiamondLeftHotSpotLeftArcStartAngleMultiHigh = 90F;
		public static readonly float DiamondLeftHotSpotLeftArcSweepAngle = -124F;
		public static readonly float DiamondLeftHotSpotLeftArcSweepAngleMultiHigh = -150F;

		public static readonly PointF DiamondLeftHotSpotUpperLeftStart = new PointF(48, 106);			// Top Vert
		public static readonly PointF DiamondLeftHotSpotUpperLeftEnd = new PointF(66, 93);

		/// <summary>
		/// Same box and angles as DiamondUpperLeftCornerArc. The line and arc below match the
		/// diamond's left side and DiamondLowerLeftCornerArc.
		/// </summary>
		public static readonly RectangleF DiamondLeftHotSpotRightTopArc = new RectangleF(33, 100, 70, 70);
		public static readonly float DiamondLeftHotSpotRightTopArcStartAngle = -180F;
		public static readonly float DiamondLeftHotSpotRightTopArcSweepAngle = 60F;

		public static readonly PointF DiamondLeftHotSpotLowerLeftStart = new PointF(33, 135);
		public static readonly PointF DiamondLeftHotSpotLowerLeftEnd = new PointF(33, 162);
		/// <summary>
		/// 215 is 150 + 65, the lowest point of the 65 px radius selector arc.
		/// </summary>
		public static readonly PointF DiamondLeftHotSpotLowerLeftEndMultiHigh = new PointF(33, 215);	// line extended to line between block boxes

		public static readonly RectangleF DiamondLeftHotSpotLeftTopArc = new RectangleF(33, 132, 70, 70);
		public static readonly float DiamondLeftHotSpotLeftTopArcStartAngle = -238F;					// drawn counterclockwise from bottom to left
		public static readonly float DiamondLeftHotSpotLeftTopArcSweepAngle = 60F;
		#endregion


		#region Selector - From Bottom (12)
		/// <remarks>So that we always have the same spacing, on the edges w/ arrows<remarks>
		public static readonly RectangleF SquareBlockBottomHotSpotArc = new RectangleF(85, 200, 130, 130);
		/// <summary>
		/// Half circle of radius 65 centered at (150,265), near the bottom edge. The negative sweep
		/// runs counterclockwise from the right point (215,265), up through (150,200), to the left
		/// point (85,265).
		/// </summary>
		public static readonly float SquareBlockBottomHotSpotStartAngle = 0F;
		public static readonly float SquareBlockBottomHotSpotSweepAngle = -180F;

		/// <summary>
		/// In the same box, the diamond arc runs from 327 back to 214 degrees, ending near
		/// (204,229) and (96,229). The lines join those ends to the bottom point (150,267).
		/// </summary>
		public static readonly PointF DiamondBottomHotSpotLeftSideStart = new PointF(204, 229);
		public static readonly PointF DiamondBottomHotSpotLeftSideEnd = new PointF(150, 267);
		public static readonly PointF DiamondBottomHotSpotRightSideStart = new PointF(150, 267);
		public static readonly PointF DiamondBottomHotSpotRightSideEnd = new PointF(96, 229);
		public static readonly RectangleF DiamondBottomHotSpotArc = new RectangleF(85, 200, 130, 130);
		public static readonly float DiamondBottomHotSpotStartAngle = 327F;
		public static readonly float DiamondBottomHotSpotSweepAngle = -113F;
		#endregion


		#region HopOver
		/// <summary>
		/// 15 equals the gap between the cell edge and the outer anchor rows and columns.
		/// </summary>
		public static readonly float InterCellLineLength = 15F;
		public static readonly SizeF HopOverArcSize = new SizeF(20F, 20F);
		#endregion


		#endregion
		#endregion Constants for ALL Blocks
	}
}
