/*
 * Fills the shared AdjacentRoutes collection with fixed step lists for three values of
 * AdjacentCellDirections: NorthEast, East and SouthEast, one method each. Each call to
 * AdjacentRoutes.Add passes one pair: a RouteDescriptor built from a numeric ID, a start Anchor,
 * the end Anchor BlockTop, the direction and an alternative index, together with a RouteList of
 * Directions steps. The methods share no state except that collection, and every list in the file
 * ends with a Down step. Within one start anchor, the alternatives change the order of steps but
 * keep the same count of Right minus Left and of Up minus Down. Those counts follow a regular grid
 * across anchors and directions, traced in the method comments.
 */
using System.Collections.Generic;

namespace LANTALOR.Net.Utilities
{
	public static partial class App
	{
		/// <summary>
		/// Adds the NorthEast entries, with IDs in the 300s. The tens digit of each ID marks the
		/// start anchor: 0 BottomCenter, 1 MidRight for 310 to 313 and BlockRight for 315 to 318, 2
		/// TopLeft, 3 TopCenter, 4 TopRight, 5 BottomRight, 6 BottomLeft, 7 MidLeft and 8
		/// MidCenter. The last constructor argument equals the ID minus the first ID of its anchor
		/// group, so it restarts at 0 for each anchor. Every list here has more Up than Down: 4 for
		/// bottom anchors, 3 for mid anchors and BlockRight, and 2 for top anchors.
		/// </summary>
		private static void AutoRoute_NorthEastRoutes()
		{
			// Held in a local so every descriptor below carries the same direction; entries in
			// this method differ only by ID, start anchor, index and steps.
			AdjacentCellDirections adjacentCellDirections = AdjacentCellDirections.NorthEast;
			// BottomCenter group, IDs 300 to 302, each netting 3 Right and 4 Up. Here 2 Right, 5
			// Up, 1 Right and 1 Down give Right 3 minus Left 0 = 3 and Up 5 minus Down 1 = 4.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(300u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[9]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// Same totals as 300, with one Right moved from before the climb to after it: 1 Right,
			// 5 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(301u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[9]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// The climb is split into 3 Up and 2 Up around three Right steps. Right 1 + 3 = 4
			// minus the single Left gives 3, and Up 5 minus the final Down gives 4, which matches
			// 300 and 301.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(302u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[11]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// MidRight group, IDs 310 to 313, each netting 2 Right and 3 Up, one Right and one Up
			// fewer than BottomCenter. Here 1 Right, 4 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(310u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// Climbs first: 4 Up, then 2 Right, then 1 Down. The net is still 2 Right and 3 Up.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(311u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 3 Right, 3 Up, 1 Left, 1 Down: Right 3 minus Left 1 = 2, and Up 4 minus Down 1
			// = 3.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(312u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[9]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// Same counts as 312, with the climb split into 2 and 2 around the three Right steps
			// instead of 1 and 3.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(313u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[9]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// BlockRight group, IDs 315 to 318. The tens digit stays 1 as for MidRight, but the
			// index restarts at 0. Each list nets 3 Right and 3 Up, one Right more than MidRight.
			// Here 2 Right, 4 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(315u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 4 Up, 2 Right, 1 Down, again 3 Right and 3 Up.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(316u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// Right 1 + 3 = 4 minus 1 Left = 3, and Up 1 + 3 = 4 minus the final Down = 3.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(317u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[10]
			{
				Directions.Right,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// Same totals as 317, with the climb split into 2 and 2 instead of 1 and 3.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(318u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[10]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// TopLeft group, IDs 320 and 321, each netting 4 Right and 2 Up. Compared with
			// BottomCenter's 3 and 4, that is one Right more and two Up fewer. Here 2 Right, 3 Up,
			// 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(320u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 3 Right, 3 Up, 1 Right, 1 Down, again netting 4 Right and 2 Up.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(321u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// TopCenter group, IDs 330 and 331, each netting 3 Right and 2 Up. Here 1 Right, 3 Up,
			// 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(330u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Right, 3 Up, 1 Right, 1 Down, the mirror order of 330.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(331u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// TopRight group, IDs 340 and 341, each netting 2 Right and 2 Up. At six steps these
			// are the shortest NorthEast lists.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(340u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// The same six steps as 340, with one Right moved ahead of the climb.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(341u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// BottomRight group, IDs 350 and 351, each netting 2 Right and 4 Up. Here 5 Up, 2
			// Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(350u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[8]
			{
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 5 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(351u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// BottomLeft group, IDs 360 and 361, each netting 4 Right and 4 Up. At ten steps,
			// together with 361, these are the longest NorthEast lists.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(360u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[10]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Up, 3 Right, 3 Up, 1 Right, 1 Down: Right 4, and Up 5 minus Down 1 = 4.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(361u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[10]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// MidLeft group, IDs 370 to 374 with indexes 0 to 4. Each list has nine steps, no
			// Left, and nets 4 Right and 3 Up. Here 3 Right, 4 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(370u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[9]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// 2 Right, 4 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(371u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[9]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// All four Up come first, then all four Right, then the Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(372u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[9]
			{
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 3 Right, 3 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(373u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[9]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// Alternates pairs of steps: 2 Up, 2 Right, 2 Up, 2 Right, then 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(374u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 4u), new RouteList(new Directions[9]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// MidCenter group, IDs 380 and 381, each netting 3 Right and 3 Up, the same counts as
			// BlockRight. Here 1 Right, 4 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(380u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Right, 4 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(381u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
		}
		/// <summary>
		/// Adds the East entries, with IDs in the 400s. It uses the same tens-digit-to-anchor
		/// scheme, with MidRight at 410 to 413 and BlockRight at 416 to 419, and indexes again
		/// restart at 0 per anchor. For each anchor, Right minus Left equals the NorthEast value,
		/// while Up minus Down is three lower: 1 for bottom anchors, 0 for mid anchors and
		/// BlockRight, and -1 for top anchors. So lists that start at a top anchor end with more
		/// Down than Up.
		/// </summary>
		private static void AutoRoute_EastRoutes()
		{
			// Carries East into every descriptor below.
			AdjacentCellDirections adjacentCellDirections = AdjacentCellDirections.East;
			// BottomCenter, IDs 400 to 403, each netting 3 Right and 1 Up. Here 2 Right, 2 Up, 1
			// Right, 1 Down, against 3 Right and 4 Up for 300.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(400u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 2 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(401u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// Starts with a Left, so four Right steps are needed to net 3; 2 Up minus 1 Down nets
			// 1.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(402u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[8]
			{
				Directions.Left,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 3 Up against 2 Down still nets 1 Up; both Down steps come at the end.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(403u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// MidRight, IDs 410 to 413, each netting 2 Right with Up and Down equal. Here the
			// shortest form is 1 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(410u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[4]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Up, 2 Right, 2 Down; the balance holds because the Up and Down counts match.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(411u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// Dips first: 2 Down in total against 2 Up, and 3 Right against 1 Left, for a net of 2
			// Right and 0.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(412u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[8]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// Like 412 with a deeper dip and climb: 3 Down against 3 Up, and 3 Right against 1
			// Left.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(413u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[10]
			{
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// BlockRight, IDs 416 to 419, each netting 3 Right and 0. Here 1 Right, 1 Up, 2 Right,
			// 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(416u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 2 Up, 2 Right, 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(417u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// Right 1 + 3 = 4 minus 1 Left = 3; the 2 Down steps cancel the 2 Up.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(418u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[9]
			{
				Directions.Right,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// Like 418 with the dip and climb one step deeper: 3 Down and 3 Up.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(419u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[11]
			{
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Up,
				Directions.Left,
				Directions.Down
			})));
			// TopLeft, IDs 420 and 421, each netting 4 Right and one more Down than Up. Here 4
			// Right, then 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(420u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 4 Right, 2 Down, still a net of 4 Right and 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(421u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// TopCenter, IDs 430 and 431, each netting 3 Right and 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(430u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[4]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 3 Right, 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(431u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// TopRight, IDs 440 and 441, each netting 2 Right and 1 Down. At three steps this is
			// the shortest list in the file.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(440u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[3]
			{
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 2 Right, 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(441u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[5]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// BottomRight, IDs 450 and 451, each netting 2 Right and 1 Up. Here 2 Up, 2 Right, 1
			// Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(450u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 2 Up, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(451u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// BottomLeft, IDs 460 to 462, each with 4 Right, 2 Up and 1 Down. They differ only in
			// where the pair of Up steps falls among the Right steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(460u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// The Up pair comes after three Right steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(461u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// The Up pair comes first.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(462u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[7]
			{
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// MidLeft, IDs 470 to 472, each netting 4 Right and 0. Here 3 Right, 1 Up, 1 Right, 1
			// Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(470u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// 1 Up, 4 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(471u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Down, 3 Right, 2 Up, 1 Right, 1 Down: 2 Up against 2 Down, and 4 Right.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(472u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[8]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// MidCenter, IDs 480 and 481, each netting 3 Right and 0. Here 2 Right, 1 Up, 1 Right,
			// 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(480u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Right,
				Directions.Up,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 1 Up, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(481u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Up,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
		}
		/// <summary>
		/// Adds the SouthEast entries, with IDs in the 500s. It uses the same anchor scheme, with
		/// MidRight at 510 to 512 and BlockRight at 515 to 517. Right minus Left again equals the
		/// value for the same anchor in the other two methods. Down exceeds Up by 2 for bottom
		/// anchors, 3 for mid anchors and BlockRight, and 4 for top anchors, three more than in
		/// East. No list here has an Up step; only 532 and 533 use Left.
		/// </summary>
		private static void AutoRoute_SouthEastRoutes()
		{
			// Carries SouthEast into every descriptor below.
			AdjacentCellDirections adjacentCellDirections = AdjacentCellDirections.SouthEast;
			// BottomCenter, IDs 500 and 501, each netting 3 Right and 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(500u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// One Down is moved to the front; the counts are unchanged.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(501u, Anchor.BottomCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[5]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// MidRight, IDs 510 to 512, each with 2 Right and 3 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(510u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down
			})));
			// 2 Down, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(511u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[5]
			{
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 2 Down, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(512u, Anchor.MidRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[5]
			{
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// BlockRight, IDs 515 to 517, with indexes restarting at 0. Each list has 3 Right and
			// 3 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(515u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down
			})));
			// 1 Right, 2 Down, 2 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(516u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Right, 2 Down, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(517u, Anchor.BlockRight, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// TopLeft, IDs 520 and 521, each with 4 Right and 4 Down over eight steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(520u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 3 Right, 3 Down, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(521u, Anchor.TopLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[8]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// TopCenter, IDs 530 to 533, each netting 3 Right and 4 Down. Here 1 Right, 3 Down, 2
			// Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(530u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 2 Right, 3 Down, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(531u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// Starts with a Left, so four Right steps net 3; the four Down steps come in two
			// pairs.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(532u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 2u), new RouteList(new Directions[9]
			{
				Directions.Left,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// 1 Left, 3 Down, 4 Right, 1 Down, for the same net of 3 Right and 4 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(533u, Anchor.TopCenter, Anchor.BlockTop, adjacentCellDirections, 3u), new RouteList(new Directions[9]
			{
				Directions.Left,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// TopRight, IDs 540 and 541, each with 2 Right and 4 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(540u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// 1 Right, 3 Down, 1 Right, 1 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(541u, Anchor.TopRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// BottomRight, IDs 550 and 551, each with 2 Right and 2 Down over four steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(550u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[4]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// Alternates single Right and Down steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(551u, Anchor.BottomRight, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[4]
			{
				Directions.Right,
				Directions.Down,
				Directions.Right,
				Directions.Down
			})));
			// BottomLeft, IDs 560 and 561, each with 4 Right and 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(560u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// One Down moved to the front.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(561u, Anchor.BottomLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down
			})));
			// MidLeft, IDs 570 and 571, each with 4 Right and 3 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(570u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[7]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down
			})));
			// One Down moved to the front.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(571u, Anchor.MidLeft, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[7]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
			// MidCenter, IDs 580 and 581, each with 3 Right and 3 Down. This step list equals the
			// one for 515; only the start anchor and ID differ.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(580u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 0u), new RouteList(new Directions[6]
			{
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down,
				Directions.Down
			})));
			// 1 Down, 3 Right, 2 Down.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(new RouteDescriptor(581u, Anchor.MidCenter, Anchor.BlockTop, adjacentCellDirections, 1u), new RouteList(new Directions[6]
			{
				Directions.Down,
				Directions.Right,
				Directions.Right,
				Directions.Right,
				Directions.Down,
				Directions.Down
			})));
		}
	}
}
