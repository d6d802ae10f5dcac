/*
 * Holds program-wide state as static members of App: a schema constant, preferences names,
 * configuration flags, folder paths, trace sources with on/off booleans, and lookup tables keyed
 * by block type, anchor and help topic. The routing part builds AdjacentRoutes, a list that pairs
 * a RouteDescriptor with a RouteList of Up/Down/Left/Right steps. A RouteDescriptor holds a route
 * code, start anchor, end anchor, neighbouring-cell direction and a fifth value.
 * AutoRoute_GenerateRoutes is the entry point: it first tries an XML file of routes and falls back
 * to the built-in per-direction tables when the file is missing or fails to load. The list is only
 * ever appended to, so routes should be generated once before anything reads them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LANTALOR.Net.Utilities {
	public static partial class App {
		/// <summary>
		/// A const, so code compiled against it keeps the value it saw when it was built, even if
		/// this value later changes.
		/// </summary>
		public const ushort FlowchartSchema = 2;

		/// <summary>
		/// Begins with a backslash, so it can be joined to a base folder by plain concatenation;
		/// Path.Combine would treat it as rooted and drop the base folder.
		/// </summary>
		public const string PreferencesFolderRoot = @"\Fernhill Works\DALSALIA";
		/// <summary>
		/// Already carries its leading underscore and the .xml extension, so a caller supplies only
		/// the part that goes in front of it.
		/// </summary>
		public const string ProjectPreferencesSuffix = @"_FlowViewPreferences.xml";

		public static string ProjectPreferencesFile;
		public static string HelpFile;
		public static CProjInfo ProjInfo;

		// "Diagnostic" is not a true diagnostic, but an export preference 
		// that allows block numbers to be displayed in the exported flowchart.
		// IT SHOULD BE USED FOR DEBUG PURPOSES ONLY.
		public static bool ConfigDisplayBlockNumbers;
		/// <summary>
		/// These flags are plain mutable statics with no locking, and they read false until
		/// something sets them.
		/// </summary>
		public static bool ConfigAutoRouteAllConnections;
		public static bool ConfigAutoGrowBlocks;  //ignore user changes to block size?

		/// <summary>
		/// The readonly fields from here on can be assigned only by a static initializer or by the
		/// static constructor of App; they are fixed once the type is initialized.
		/// </summary>
		public static readonly string AppPath; // The main path for where the lantalor software is running
		public static readonly string InstallDir; // The main path for all related software

		public static readonly string HelpDir; // path to html help and such, starts with InstallDir
		public static readonly string SupportDir; //path to Powered software
		public static readonly string EFBDir; //path to EFB software
		public static readonly string UserPreferencesPath;

		/// <summary>
		/// Readonly fixes only the reference; the Stopwatch itself can still be started, stopped
		/// and reset by any caller.
		/// </summary>
		public static readonly Stopwatch StopWatch;
		public static readonly string Machine;
		public static readonly string UserName;

		/// <summary>
		/// Readonly does not protect the array's elements, which callers can still overwrite.
		/// </summary>
		public static readonly string[] ColumnNames;
		/// <summary>
		/// SortedList orders entries by the enum key's underlying value, and Add throws on a key
		/// that is already present, so each key maps to at most one string.
		/// </summary>
		public static readonly SortedList<BlockType, string> BlockNames;
		public static readonly SortedList<BlockType, string> DbgBlockNames;
		public static readonly SortedList<Anchor, string> DbgAnchorNames;
		public static readonly DateTime NoDateDate;
		public static readonly SortedList<HelpID, string> HelpTopics;
		/// <summary>
		/// Eight of the nine booleans below share their name prefix with one of these TraceSources;
		/// LantaLorCommandsTraceSwitch is the one that does not. The booleans are separate fields
		/// from each TraceSource's own Switch property.
		/// </summary>
		public static readonly TraceSource PC_AppTrace;
		public static readonly TraceSource PC_EventsTrace;
		public static readonly TraceSource FV_AutoRouteTrace;
		public static readonly TraceSource FV_DebugEventsTrace;
		public static readonly TraceSource FV_EditEventsTrace;
		public static readonly TraceSource FV_ImportTrace;
		public static readonly TraceSource FV_MouseTrace;
		public static readonly TraceSource FV_PaintTrace;
		public static bool PC_AppTraceSwitch;
		public static bool PC_EventsTraceSwitch;
		public static bool FV_AutoRouteTraceSwitch;
		public static bool FV_DebugEventsTraceSwitch;
		public static bool FV_EditEventsTraceSwitch;
		public static bool FV_ImportTraceSwitch;
		public static bool FV_MouseTraceSwitch;
		public static bool FV_PaintTraceSwitch;
		public static bool LantaLorCommandsTraceSwitch;
		/// <summary>
		/// Starts as an empty string rather than null, and because it is private only members of
		/// App can change it.
		/// </summary>
		static string EditEventsTraceIndent = "";
		public static int EditEventsTraceCount;
		public static PreferencesManager Preferences;
		public static ProductPreferences Product;

		//If OnLine == true, the target device is connected and LANTALOR can write to it
		public static bool OnLine;
		public static bool MonitorMode;
		public static bool UnhandledExceptionExit;

		/// <summary>
		/// A list of pairs rather than a dictionary, so it keeps insertion order and holds several
		/// routes with the same anchors and direction as alternatives; finding a route means
		/// scanning it. Nothing shown here clears it.
		/// </summary>
		public static List<KeyValuePair<RouteDescriptor, RouteList>> AdjacentRoutes = new List<KeyValuePair<RouteDescriptor, RouteList>>();

		// LastPrinter is the name of the last used printer as set by the user's output preferences.
		public static string LastPrinter;

		public static int FirstRow;  //first empty row in grid
		public static AdjacentCellAutoroutes AdjacentCellAutorouteDS;
		public static List<TargetType> SupportedTargets;

		/// <summary>
		/// Fills AdjacentRoutes either from the file or from the built-in tables. When the file
		/// loads successfully, only the file's routes are added. autoRouteDS receives the whole
		/// file, but only its RouteDescriptor table is read back. A second call appends a second
		/// copy, because the list is not cleared first.
		/// </summary>
		public static void AutoRoute_GenerateRoutes(AdjacentCellAutoroutes autoRouteDS) {
			// A fixed absolute path on drive C; if no file is there, only the built-in tables are
			// used.
			string simpleName = "c:\\autoroutes.xml";
			// Set only after every row has been converted. An exception anywhere leaves it false,
			// and the built-in tables are then appended.
			bool dataWasLoaded = false;
			if (File.Exists(simpleName)) {
				// Any exception from ReadXml or from converting a row is swallowed. Rows converted
				// before the failure stay in AdjacentRoutes, and the built-in tables are added
				// after them.
				try {
					// first read in the dataset from file
					autoRouteDS.ReadXml(simpleName);

					// One builder is reused for every row; 256 is only its starting capacity, and
					// it grows for longer direction strings.
					StringBuilder sb = new StringBuilder(256);
					// Only RouteDescriptor rows are used; any other tables the file loads into
					// autoRouteDS are ignored here.
					foreach (AdjacentCellAutoroutes.RouteDescriptorRow rdr in autoRouteDS.RouteDescriptor.Rows) {
						// The integer columns are cast straight to the enums, and such a cast
						// never throws, so a number outside an enum's defined members still gives
						// a value of that enum type.
						var rd = new RouteDescriptor(rdr.RouteCode, (Anchor)rdr.StartAnchor, (Anchor)rdr.EndAnchor, (AdjacentCellDirections)rdr.DestCellDirection, rdr.RoutePriority);
						var rl = new RouteList();
						// Setting Length to 0 empties the text left over from the previous row
						// before this row's direction string is appended.
						sb.Length = 0;
						sb.Append(rdr.DirectionList);
						// Each character is one step. For example, DirectionList "RUU LD" gives
						// Right, Up, Up, Left, Down, and the space is skipped.
						for (int i = 0; i < sb.Length; i++) {
							// The match is case-sensitive and has no default branch, so lowercase
							// letters and any other characters are dropped rather than rejected;
							// an empty string yields an empty RouteList.
							switch (sb[i]) {
							case 'U': rl.Add(Directions.Up); break;
							case 'D': rl.Add(Directions.Down); break;
							case 'L': rl.Add(Directions.Left); break;
							case 'R': rl.Add(Directions.Right); break;
							}
						}
						KeyValuePair<RouteDescriptor, RouteList> kv = new KeyValuePair<RouteDescriptor, RouteList>(rd, rl);
						// Rows are appended in file order, and the list keeps that order.
						AdjacentRoutes.Add(kv);
					}
					dataWasLoaded = true;
				} catch (Exception) { }
			}
			// A missing file and a failed load both end up here. A file that parses but has no
			// RouteDescriptor rows sets dataWasLoaded without adding anything, so the list stays
			// empty.
			if (!dataWasLoaded) {
				// The tables are appended with in-cell routes first, then the eight neighbouring
				// directions clockwise starting from north-west, so each group forms a contiguous
				// run of the list.
				AutoRoute_InCellRoutes();
				AutoRoute_NorthWestRoutes();
				AutoRoute_NorthRoutes();
				AutoRoute_NorthEastRoutes();
				AutoRoute_EastRoutes();
				AutoRoute_SouthEastRoutes();
				AutoRoute_SouthRoutes();
				AutoRoute_SouthWestRoutes();
				AutoRoute_WestRoutes();
			}
		}

		/// <summary>
		/// Routes that start and end in the same cell (AdjacentCellDirections.None). Each one ends
		/// at BlockTop with a final Down step, and codes step by 10 per start anchor.
		/// </summary>
		static void AutoRoute_InCellRoutes() {
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(1, Anchor.TopLeft, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(10, Anchor.TopCenter, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(20, Anchor.TopRight, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Left, Directions.Down)));
			// Anchors below the top climb first: one Up from the middle row (30, 70) and two from
			// the bottom row (40, 60), then turn across toward the top.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(30, Anchor.MidRight, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(40, Anchor.BottomRight, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(50, Anchor.BottomCenter, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// Mirror image of code 50, leaving to the left instead of the right, with the fifth
			// argument set to 1 instead of 0.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				 new RouteDescriptor(51, Anchor.BottomCenter, Anchor.BlockTop, AdjacentCellDirections.None, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				 new RouteDescriptor(60, Anchor.BottomLeft, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				 new RouteDescriptor(70, Anchor.MidLeft, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Up, Directions.Right, Directions.Down)));
			// Uses exactly the same steps as code 50, only from the BlockRightBottom anchor.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				 new RouteDescriptor(80, Anchor.BlockRightBottom, Anchor.BlockTop, AdjacentCellDirections.None, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
		}
		/// <summary>
		/// Routes into the north-west cell, codes 100-181. The tens digit groups them by start
		/// anchor (100 BottomCenter, 110 MidRight, 115 BlockRight, 120 TopLeft, and so on), and the
		/// last digit numbers the alternatives. Each route nets exactly three more Left steps than
		/// a North route from the same anchor. For example, code 100 is Right 1, Up 5, Left 4,
		/// Down, a net three left and five up.
		/// </summary>
		static void AutoRoute_NorthWestRoutes() {
			AdjacentCellDirections ac = AdjacentCellDirections.NorthWest;
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(100, Anchor.BottomCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down)));
			// Like 100, routes 101-105 all net three Left and five Up; they differ only in where
			// the horizontal moves are split around the climb.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(101, Anchor.BottomCenter, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(102, Anchor.BottomCenter, Anchor.BlockTop, ac, 3),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// The fifth argument does not follow code order here: 103 carries 5, 104 carries 4 and
			// 105 carries 1, while the position in the list follows code order.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(103, Anchor.BottomCenter, Anchor.BlockTop, ac, 5),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(104, Anchor.BottomCenter, Anchor.BlockTop, ac, 4),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(105, Anchor.BottomCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			// From MidRight, four Up steps reach the same height that BottomCenter reaches with
			// five, and every route nets four Left. Route 110 climbs first, while 111 and 112 move
			// part of the way left before the climb.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(110, Anchor.MidRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(111, Anchor.MidRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(112, Anchor.MidRight, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// Routes 115-117 repeat the shapes of 110-112 exactly, with one extra Right step in
			// front, so they net three Left.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(115, Anchor.BlockRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(116, Anchor.BlockRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(117, Anchor.BlockRight, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// Top-row anchors need only three Up steps. TopLeft nets two Left, TopCenter three and
			// TopRight four.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(120, Anchor.TopLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(121, Anchor.TopLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(130, Anchor.TopCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(131, Anchor.TopCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(140, Anchor.TopRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(141, Anchor.TopRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			// Bottom-row anchors climb five Up steps, and the net Left is again set by the column:
			// four for BottomRight and two for BottomLeft.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(150, Anchor.BottomRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(151, Anchor.BottomRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(152, Anchor.BottomRight, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Left, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(160, Anchor.BottomLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(161, Anchor.BottomLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(170, Anchor.MidLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(171, Anchor.MidLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// MidCenter and BlockRight start routes here, but neither appears in the in-cell
			// table, which has BlockRightBottom instead.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(180, Anchor.MidCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(181, Anchor.MidCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
		}
		/// <summary>
		/// Routes into the cell directly north, codes 200-282. Centre anchors and BlockRight net
		/// zero horizontally, right-side anchors net one Left and left-side anchors one Right. The
		/// climb is three Up from the top row, four from the middle row and five from the bottom
		/// row; for example, 280 is Left, Up 4, Right, Down.
		/// </summary>
		static void AutoRoute_NorthRoutes() {
			AdjacentCellDirections ac = AdjacentCellDirections.North;
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(200, Anchor.BottomCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			// Variants of 200: 201 detours left instead of right, 202 widens the detour to two
			// steps left, and 203 to two steps right, and each one comes back to net zero.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(201, Anchor.BottomCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(202, Anchor.BottomCenter, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(203, Anchor.BottomCenter, Anchor.BlockTop, ac, 3),
				new RouteList(Directions.Right, Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(210, Anchor.MidRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(211, Anchor.MidRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			// Both MidRight variants 212 and 213 cross two Left partway up and come back one
			// Right, which keeps the net at one Left.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(212, Anchor.MidRight, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(213, Anchor.MidRight, Anchor.BlockTop, ac, 3),
				new RouteList(Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			// BlockRight routes first step Right, then come back by the same amount, so they net
			// zero like the centre anchors.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(215, Anchor.BlockRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(216, Anchor.BlockRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(217, Anchor.BlockRight, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Right, Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(218, Anchor.BlockRight, Anchor.BlockTop, ac, 3),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			// TopLeft nets one Right; route 221 starts one step Left and makes up for it with two
			// Right steps.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(220, Anchor.TopLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(221, Anchor.TopLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(230, Anchor.TopCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(231, Anchor.TopCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(240, Anchor.TopRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(241, Anchor.TopRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(250, Anchor.BottomRight, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(251, Anchor.BottomRight, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Left, Directions.Down)));
			// BottomLeft routes climb five Up steps and net one Right; 262 uses the same steps as
			// 260.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(260, Anchor.BottomLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(261, Anchor.BottomLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(262, Anchor.BottomLeft, Anchor.BlockTop, ac, 2),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(270, Anchor.MidLeft, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(271, Anchor.MidLeft, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Right, Directions.Down)));
			// 281 widens 280 to two steps each way, and 282 leaves to the right instead; all three
			// net zero horizontally.
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(280, Anchor.MidCenter, Anchor.BlockTop, ac, 0),
				new RouteList(Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(281, Anchor.MidCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Left, Directions.Left, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Right, Directions.Right, Directions.Down)));
			AdjacentRoutes.Add(new KeyValuePair<RouteDescriptor, RouteList>(
				new RouteDescriptor(282, Anchor.MidCenter, Anchor.BlockTop, ac, 1),
				new RouteList(Directions.Right, Directions.Up, Directions.Up, Directions.Up, Directions.Up, Directions.Left, Directions.Down)));
		}
	}
}
