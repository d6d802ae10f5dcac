/*
 * Builds the connector line being drawn in the flowchart editor, reroutes it, and turns it into a
 * registered connector. Mouse extension goes straight along the start cell's row or column, one
 * segment at a time. When the pointer leaves both the row and the column, control passes to
 * auto-routing, which picks a route (a fixed self-loop, an adjacent-cell table entry or a
 * deterministic search). The route is turned into a list of directions and replayed through
 * IPL_ExtendByOne. The methods share _inProcessLine, _inProcessMouseLine, _inProcessSegmentStart,
 * _inProcessPrepend/_inProcessPrependStart and _direction, which each replay sets before every
 * step.
 */
namespace LANTALOR.Net.FlowView
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Windows.Forms;

	using LANTALOR.Net.Utilities;
	using LANTALOR.Net.FlowWorks;

	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
	{
		/// <summary>
		/// Registers _inProcessLine as a new connector, optionally retargets the start block's
		/// connection and records undo steps, then resets all in-process state. A recording session
		/// is started here only when the recorder is stopped, and it is stopped only if it was
		/// started here, so steps join any operation a caller already has open.
		/// </summary>
		private void IPL_CompleteConnection(bool paintFlag, bool connectFlag, bool recordFlag)
		{
			Segment segFirst;
			Segment segLast;

			bool recordingStarted;

			// Only right, bottom-center and right-bottom are valid start anchors; any other start
			// asserts in debug and discards the line.
			switch (_inProcessLine[0].Start.Anchor)
			{
				case Utilities.Anchor.BlockRight:
				case Utilities.Anchor.BottomCenter:
				case Utilities.Anchor.BlockRightBottom:
					break;
				default:
					App.DebugAssert(false, $"Oops! Bad Start Anchor: {_inProcessLine[0].Start.Anchor.ToString()}");
					IPL_Reset();
					return;
			}

			segFirst = _inProcessLine[0];
			segLast = _inProcessLine[_inProcessLine.Count - 1];

			// A line that leaves a two-destination block's right anchor and ends on the same
			// block's top is collapsed into one LoopBack segment (Right|Up) that replaces all
			// drawn segments. A line whose first segment is already LoopBack is kept as it is.
			if (segFirst.Type != LineType.LoopBack &&
				segFirst.Start.Address == segLast.End.Address &&
				segFirst.Start.Anchor == Utilities.Anchor.BlockRight && segLast.End.Anchor == Utilities.Anchor.BlockTop &&
				_cells[segFirst.Start.Address].Block is CTwoDestinationBlock
				)
			{
				Segment s = new Segment(
					new SegmentPoint(true, false, Utilities.Anchor.BlockRight, segFirst.Start.Address),
					new SegmentPoint(false, true, Utilities.Anchor.BlockTop, segFirst.Start.Address),
					LineType.LoopBack, Directions.Right | Directions.Up, -1);
				_inProcessLine.Clear();
				_inProcessLine.Add(s);
			}

			// After AddConnector, LastConnectorID names the new connector, and each of its
			// segments is stamped with that ID.
			_fceConnectors.AddConnector(_cells, new FCEConnector(_inProcessLine));
			foreach (Segment seg in _fceConnectors[_fceConnectors.LastConnectorID])
				seg.ConnectorID = _fceConnectors.LastConnectorID;

			recordingStarted = false;
			// With no recorder, recording is switched off for the whole call, so later recordFlag
			// checks never touch a null _recorder.
			if (_recorder == null)
			{
				recordFlag = false;
			}
			if (recordFlag)
			{
				if (_recorder.State == RecorderStates.Stopped)
				{
					_recorder.Start(RecorderOperationTypes.Create,
						string.Format(FlowChart_Resources.Connector, _fceConnectors.LastConnectorID));
					recordingStarted = true;
				}
			}

			if (connectFlag)
			{
				// For a one-destination block, the out connection is recorded before it is
				// changed, then retargeted to the block at the line's end, always leaving from
				// BottomCenter.
				if (_cells[_inProcessLine[0].Start.Address].Block is COneDestinationBlock)
				{
					if (recordFlag)
					{
						Connection cp = _cells[_inProcessLine[0].Start.Address].Block.Connections.Find(
							new System.Predicate<Connection>(Connections.IsOutConnection));
						_recorder.RecordConnectionStep(RecorderStepActions.Change,
							_cells[_inProcessLine[0].Start.Address].Block, cp);
					}
					_cells[_inProcessLine[0].Start.Address].Block.UpdateConnection(
						ConnectionType.Out,
						_cells[_inProcessLine[_inProcessLine.Count - 1].End.Address].Block,
						Utilities.Anchor.BottomCenter,
						_inProcessLine[_inProcessLine.Count - 1].End.Anchor
						);
				}
				else if (_cells[_inProcessLine[0].Start.Address].Block is CTwoDestinationBlock)
				{
					Connection cpTwoDest = null;
					// The start anchor selects which of the two outputs is retargeted:
					// BottomCenter selects the bottom-anchor source, and right or right-bottom
					// selects the right-side source; the connection's own Type is passed back to
					// UpdateConnection.
					switch (_inProcessLine[0].Start.Anchor)
					{
						case Utilities.Anchor.BottomCenter:
							cpTwoDest = _cells[_inProcessLine[0].Start.Address].Block.Connections.Find(
								new System.Predicate<Connection>(Connections.IsBottomAnchorSource));
							break;
						case Utilities.Anchor.BlockRight:
						case Utilities.Anchor.BlockRightBottom:
							cpTwoDest = _cells[_inProcessLine[0].Start.Address].Block.Connections.Find(
								new System.Predicate<Connection>(Connections.IsRightSideAnchorSource));
							break;
					}
					if (recordFlag)
					{
						_recorder.RecordConnectionStep(RecorderStepActions.Change,
							_cells[_inProcessLine[0].Start.Address].Block, cpTwoDest);
					}

					_cells[_inProcessLine[0].Start.Address].Block.UpdateConnection(
						cpTwoDest.Type,
						_cells[_inProcessLine[_inProcessLine.Count - 1].End.Address].Block,
						_inProcessLine[0].Start.Anchor,
						_inProcessLine[_inProcessLine.Count - 1].End.Anchor
						);
				}
			}

			// The connector-create step is recorded after any connection-change steps, so it comes
			// last in the recorded operation.
			if (recordFlag)
			{
				_recorder.RecordConnectorStep(RecorderStepActions.Create, _fceConnectors.LastConnectorID, false);
				if (recordingStarted)
				{
					_recorder.Stop();
				}
			}

			App.FV_MouseTrace.TraceEvent(TraceEventType.Verbose, 600, "Connector Complete");
			_connectMode = ConnectModes.None;
			_inProcessLine = new List<Segment>();
			_inProcessMouseLine = new List<Segment>();
			_inProcessSegmentStart = new SegmentPoint();
			_inProcessSegmentStart.Anchor = Utilities.Anchor.None;
			// Corner and hop-over markings left by the finished line are cleared before the view
			// is invalidated.
			ResetCornersAndHopOvers();

			if (paintFlag)
			{
				Invalidate(RedrawModes.ViewPort);
			}
			_inProcessEditConnector = null;
			if (paintFlag)
			{
				_host.Status = FlowChart_Resources.Status_Ready;
			}
		}

		/// <summary>
		/// Extends the line from its current end (or from _inProcessSegmentStart when it has no
		/// segments) toward the mouse cell. With no segments and a start whose row and column are
		/// both negative, there is nothing to extend from.
		/// </summary>
		private void IPL_ExtendbyMany(bool paintFlag, bool connectFlag, bool recordFlag)
		{
			Anchor startAnchor = Utilities.Anchor.None;
			Cell startCell = null;

			if (_inProcessLine.Count == 0)
			{
				if (_inProcessSegmentStart.Address.Col < 0 && _inProcessSegmentStart.Address.Row < 0)
				{
					return;
				}
				startAnchor = _inProcessSegmentStart.Anchor;
				startCell = _cells[_inProcessSegmentStart.Address];
			}
			else
			{
				startAnchor = _inProcessLine[_inProcessLine.Count - 1].End.Anchor;
				startCell = _cells[_inProcessLine[_inProcessLine.Count - 1].End.Address];
			}

			// A straight run cannot reach a cell that differs in both row and column; for example,
			// start row 2 col 1 and mouse row 4 col 3 is auto-routed. The same cell and anchor
			// means no change.
			if (_mouse.Col != startCell.Address.Col &&
				_mouse.Row != startCell.Address.Row
				)
			{
				IPL_AutoRoute();
				return;
			}
			else if (_mouse.Row == startCell.Address.Row &&
				_mouse.Col == startCell.Address.Col &&
				_mouse.Anchor == startAnchor
				)
			{
				return;
			}

			// Determine the # of segments and the direction:
			Measurement measurement = FCEUtil.MeasureDistance(startCell.Address, startAnchor,
					new BlockAddress(_mouse.Row, _mouse.Col), _mouse.Anchor
				);

			// If direction is None, auto-route instead.
			if (measurement.Direction == Directions.None)
			{
				IPL_AutoRoute();
				return;
			}

			// _iplError is cleared so that a failure inside any single-step extension stops the
			// loop at that step.
			_direction = measurement.Direction;
			_iplError = false;
			// Extend the line the requisite number of times.
			for (int i = 0; i < measurement.Segments; i++)
			{
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, true);
				if (_iplError) return;
			}
		}

		/// <summary>
		/// Auto-routes from the line's current end to the mouse. When segments already exist, the
		/// line's start and its segment directions are saved as the prepend, so the replay rebuilds
		/// the whole line from its first start followed by the new route.
		/// </summary>
		private void IPL_AutoRoute()
		{
			SegmentPoint previousSegment = null;

			if (_inProcessLine.Count > 0)
			{
				previousSegment = _inProcessLine[_inProcessLine.Count - 1].End;
			}
			else
			{
				previousSegment = _inProcessSegmentStart;
			}
			FlowChartPoint origin;
			FlowChartPoint destination;

			if (_inProcessLine.Count > 0)
			{
				_inProcessPrependStart = _inProcessLine[0].Start;
				_inProcessPrepend = new List<Directions>();
				foreach (Segment seg in _inProcessLine) _inProcessPrepend.Add(seg.Direction);
			}

			origin = new FlowChartPoint(previousSegment.Address, previousSegment.Anchor);
			destination = new FlowChartPoint(new BlockAddress(_mouse.Row, _mouse.Col), _mouse.Anchor);

			// Errors are reported and connections and recording are enabled, but painting is left
			// to the Invalidate that follows.
			IPL_AutoRoute(origin, destination, true, false, true, true);
			Invalidate(RedrawModes.ViewPort);
		}

		/// <summary>
		/// Finds a route from startFCP to endFCP and replays it as direction steps. A blocked route
		/// ends the call without changing the line; the failure is reported unless the flowchart is
		/// auto-routing on open.
		/// </summary>
		private void IPL_AutoRoute(FlowChartPoint startFCP,
			FlowChartPoint endFCP, bool reportErrors, bool paintFlag,
			bool connectFlag, bool recordFlag)
		{
			App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 10, 
				string.Format("AutoRoute Requested from {0}:{1}", startFCP.Address.ToString(), startFCP.Anchor) +
				string.Format(" to {0}:{1}", endFCP.Address.ToString(), endFCP.Anchor));
			// Right anchor to top of the same block gets a fixed loop: four one-cell steps, Right,
			// Up, Left, Down, starting from the block's right anchor.
			if (startFCP.Address == endFCP.Address &&
				startFCP.Anchor == Utilities.Anchor.BlockRight && endFCP.Anchor == Utilities.Anchor.BlockTop
				)
			{
				_inProcessSegmentStart = new SegmentPoint(true, false, Utilities.Anchor.BlockRight, startFCP.Address);
				_direction = Directions.Right;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, true);
				_direction = Directions.Up;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, true);
				_direction = Directions.Left;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, true);
				_direction = Directions.Down;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, true);
				return;
			}

			// The current top-left cell is saved so the scroll position can be restored after the
			// replay.
			_ipTopCell = new BlockAddress(FlowChartContainer.TopRow, FlowChartContainer.LeftCol);

			DetailedRoute route = null;

			AdjacentCellDirections cellDirection;

			// Cells that touch, diagonals included, or the same cell use the adjacent-route table;
			// any other pair uses the deterministic search.
			cellDirection = IPL_AutoRoute_AdjacentCell(startFCP.Address, endFCP.Address);
			if (cellDirection == AdjacentCellDirections.None &&
				(endFCP.Address.Row != startFCP.Address.Row ||
				endFCP.Address.Col != startFCP.Address.Col)
				)
			{
				App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 15, "Choosing Deterministic Routing");
				route = IPL_AutoRoute_FindRoute(startFCP, endFCP);
				if (route.Status == PathStatuses.Blocked)
				{
					if (!_flowchart.AutoRouteOnOpen)
					{
						// With a prepend, the failure is reported from the original start of the
						// whole line rather than from its current end.
						FlowChartPoint origin = _inProcessPrepend == null ? startFCP :
							new FlowChartPoint(_inProcessPrependStart.Address, _inProcessPrependStart.Anchor);

						IPL_AutoRoute_Failed(origin, endFCP, reportErrors);
					}
					return;
				}
			}
			else
			{
				App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 15, "Choosing Adjacent Cell Routing");
				List<App.AdjacentCellRoute> adjacentCellRouteDescriptors = null;

				// When both ends are in column 0, bias the route to the left
				if (startFCP.Address.Col == 0 && endFCP.Address.Col == 0)
				{
					adjacentCellRouteDescriptors = IPL_AutoRoute_AdjacentCellRoutes(
						startFCP.Anchor, endFCP.Anchor, cellDirection, Directions.Left);
				}
				else
				{
					adjacentCellRouteDescriptors = IPL_AutoRoute_AdjacentCellRoutes(
						startFCP.Anchor, endFCP.Anchor, cellDirection, Directions.Right);
				}
				// An empty table result falls back to the search; if that is also blocked, a
				// message box is shown whatever reportErrors says, with rows shifted by
				// App.FirstRow and columns given by name.
				if (adjacentCellRouteDescriptors.Count == 0)
				{
					// If no adjacentRoutes were defined, fall back
					route = IPL_AutoRoute_FindRoute(startFCP, endFCP);
					if (route.Status == PathStatuses.Blocked)
					{
						MessageBox.Show(string.Format(
							"Error: Internal Autorouting database has no path for {0}{1} {2}", 
							startFCP.Address.Row + App.FirstRow, App.ColumnNames[startFCP.Address.Col], startFCP.Anchor) +
							string.Format(" to {0}{1} {2} - Please report this error to technical Support.",
							endFCP.Address.Row + App.FirstRow, App.ColumnNames[endFCP.Address.Col], endFCP.Anchor),
							FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					// Candidates are tried in sorted order and the first Complete one is used; if
					// none completes, route keeps the last candidate tried, and its status sends
					// control to the fallback.
					foreach (App.AdjacentCellRoute descriptor in adjacentCellRouteDescriptors)
					{
						route = IPL_AutoRoute_DetailedRoute(descriptor.Descriptor, startFCP.Address);
						App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 20,
							string.Format("Testing Adjacent Route#{0}...", route.RouteNumber));
						if (route.Status == PathStatuses.Complete)
						{
							break;
						}
					}

					// If none found fall back...
					if (route.Status != PathStatuses.Complete)
					{
						route = IPL_AutoRoute_FindRoute(startFCP, endFCP);
						if (route.Status == PathStatuses.Blocked)
						{
							if (!_flowchart.AutoRouteOnOpen)
							{
								FlowChartPoint origin = _inProcessPrepend == null ? startFCP :
									new FlowChartPoint(_inProcessPrependStart.Address, _inProcessPrependStart.Anchor);
								IPL_AutoRoute_Failed(origin, endFCP, reportErrors);
							}
							return;
						}
					}
					App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 20, 
						string.Format("Adjacent Route#{0} was used.", route.RouteNumber));
				}
			}

			// Cells under the mouse preview line are collected and repainted only when painting is
			// requested.
			RedrawCellList cellList = new RedrawCellList(this);
			cellList.Add(_inProcessMouseLine);
			if (paintFlag)
			{
				cellList.Redraw();
			}

			// Check for a two-destination block whose route starts at its connected top:
			if (_cells.ContainsBlock(route.Segments[0].Start.Address) && 
				_cells[route.Segments[0].Start.Address].Block is CTwoDestinationBlock &&
				route.Segments[0].Start.Anchor == Utilities.Anchor.MidRight && _inProcessPrepend == null
				)
			{
				// Then insert a segment from the right anchor before it:
				BlockAddress seggy = route.Segments[0].Start.Address;
				route.Segments.Insert(0, new Segment(new SegmentPoint(true, false, Utilities.Anchor.BlockRight, seggy),
					new SegmentPoint(false, false, Utilities.Anchor.MidRight, seggy), LineType.Normal, Directions.Right, -1)
					);
			}

			List<Directions> segmentDirections = new List<Directions>();
			// The route's directions are appended to the saved prepend list itself, and the replay
			// starts from the saved start; otherwise it starts at the route's first point.
			if (_inProcessPrepend != null)
			{
				segmentDirections = _inProcessPrepend;
				foreach (Segment seg in route.Segments)
				{
					segmentDirections.Add(seg.Direction);
				}
				_inProcessSegmentStart = _inProcessPrependStart;
			}
			else
			{
				foreach (Segment seg in route.Segments)
				{
					segmentDirections.Add(seg.Direction);
				}
				_inProcessSegmentStart = route.Segments[0].Start;
			}

			// The start is marked as origin and the line is rebuilt from nothing, since every
			// segment is re-created by the replay.
			_inProcessSegmentStart.Origin = true;
			_inProcessLine = new List<Segment>();
			// Route the entire segment as we would from the keyboard:
			foreach (Directions direction in segmentDirections)
			{
				_direction = direction;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, reportErrors);
			}

			// reset _inProcessPrepend:
			_inProcessPrepend = null;
			_inProcessPrependStart = null;
			FlowChartContainer.SetTopCell(_ipTopCell);
			Invalidate(RedrawModes.ViewPort);
		}

		/// <summary>
		/// Rebuilds the line from startFCP by replaying a given list of directions; unlike the
		/// auto-router, it does not restore the saved top cell.
		/// </summary>
		private void IPL_RouteConnector(FlowChartPoint startFCP, List<Directions> routeList,
			bool reportErrors,
			bool paintFlag, bool connectFlag, bool recordFlag)
		{
			App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 10, 
				string.Format("AutoRoute Requested from {0}:{1}", _inProcessSegmentStart.Address.ToString(),
				_inProcessSegmentStart.Anchor) + string.Format(" from a list of directions"));
			RedrawCellList cellList = new RedrawCellList(this);
			cellList.Add(_inProcessMouseLine);
			if (paintFlag)
			{
				cellList.Redraw();
			}

			// The start point is always created fresh from startFCP, so any earlier start is
			// replaced.
			_inProcessSegmentStart = new SegmentPoint(false, false, startFCP.Anchor, startFCP.Address);
			_inProcessSegmentStart.Origin = true;
			_inProcessLine = new List<Segment>();
			// Route the entire segment as we would from the keyboard:
			foreach (Directions direction in routeList)
			{
				_direction = direction;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, reportErrors);
			}

			// reset _inProcessPrepend:
			_inProcessPrepend = null;
			_inProcessPrependStart = null;
			Invalidate(RedrawModes.ViewPort);
		}

		/// <summary>
		/// Reroutes the line so that it finishes along an existing connector: the line's directions
		/// come first, then the mouse line's if the line does not already end on the connector,
		/// then the connector's own directions from the joining segment to its end.
		/// </summary>
		private void IPL_RouteConnector(int fceConnectorID, bool reportErrors,
			bool paintFlag, bool connectFlag, bool recordFlag)
		{
			// If there is nothing to copy from then we're doomed:
			App.DebugAssert(_inProcessLine.Count > 0 || _inProcessMouseLine.Count > 0,
				"_InProcessLine.Count > 0 || _InProcessMouseLine.Count > 0");

			App.FV_AutoRouteTrace.TraceEvent(TraceEventType.Verbose, 10, 
				string.Format("AutoRoute Requested from {0}:{1}", _inProcessSegmentStart.Address.ToString(),
				_inProcessSegmentStart.Anchor) +
				string.Format(" to end of fceConnector #{0} @ {1}:{2}", fceConnectorID,
				_fceConnectors[fceConnectorID].LastSegmentPoint.Address.ToString(),
				_fceConnectors[fceConnectorID].LastSegmentPoint.Anchor));

			List<Directions> routeList = new List<Directions>();
			Segment lastSegment = null;

			// Generate this line's directions:
			foreach (Segment seg in _inProcessLine)
			{
				routeList.Add(seg.Direction);
			}
			if (_inProcessLine.Count > 0) lastSegment = _inProcessLine[_inProcessLine.Count - 1];

			// When the line is empty or its end is not on the connector, the mouse line's last
			// segment becomes the join point.
			if (lastSegment == null || !_fceConnectors[fceConnectorID].Contains(lastSegment.End))
			{
				// Append the MouseLine:
				foreach (Segment seg in _inProcessMouseLine)
				{
					routeList.Add(seg.Direction);
				}
				lastSegment = _inProcessMouseLine[_inProcessMouseLine.Count - 1];
			}

			// Stick in the second half of the fceConnector:
			bool foundSecondHalf = false;
			for (int i = 0; i < _fceConnectors[fceConnectorID].Count; i++)
			{
				// The |= makes the match latch, so every segment after the first whose start
				// equals the join point is added too. For a connector A, B, C joined at B's start,
				// the directions of B and C are appended.
				foundSecondHalf |= lastSegment.End == _fceConnectors[fceConnectorID][i].Start;
				if (foundSecondHalf)
				{
					routeList.Add(_fceConnectors[fceConnectorID][i].Direction);
				}
			}
			App.DebugAssert(foundSecondHalf, "IPL/IPML ended on the given FCEConnector");

			RedrawCellList cellList = new RedrawCellList(this);
			cellList.Add(_inProcessMouseLine);
			if (paintFlag)
			{
				cellList.Redraw();
			}

			// Second Half Found:
			_inProcessSegmentStart = (_inProcessLine.Count != 0 ? _inProcessLine[0].Start : _inProcessMouseLine[0].Start);
			_inProcessSegmentStart.Origin = true;
			_inProcessLine = new List<Segment>();
			// Route the entire segment as we would from the keyboard:
			foreach (Directions direction in routeList)
			{
				_direction = direction;
				IPL_ExtendByOne(paintFlag, connectFlag, recordFlag, false, reportErrors);
			}

			// reset _inProcessPrepend:
			_inProcessPrepend = null;
			_inProcessPrependStart = null;
			Invalidate(RedrawModes.ViewPort);
		}

		/// <summary>
		/// Collects adjacent-route table entries whose key equals a descriptor built from the two
		/// anchors and the cell direction, with the route number and last argument zero. StartBias
		/// is static and is set just before sorting, so it decides the order of this sort.
		/// </summary>
		private List<App.AdjacentCellRoute> IPL_AutoRoute_AdjacentCellRoutes(Anchor startAnchor,
			Anchor endAnchor, AdjacentCellDirections cellDirection, Directions startDirectionBias)
		{
			List<App.AdjacentCellRoute> routes = new List<App.AdjacentCellRoute>();
			App.RouteDescriptor cellDescriptor = new App.RouteDescriptor(0, startAnchor, endAnchor, cellDirection, 0);
			foreach (KeyValuePair<App.RouteDescriptor, App.RouteList> kvPair in App.AdjacentRoutes)
			{
				if (kvPair.Key == cellDescriptor)
				{
					routes.Add(new App.AdjacentCellRoute(kvPair.Key, kvPair.Value));
				}
			}
			if (routes.Count > 0)
			{
				App.AdjacentCellRoute.StartBias = startDirectionBias;
				routes.Sort();
			}
			return routes;
		}

		/// <summary>
		/// Returns the matching descriptors alone, in their default sort order, without setting
		/// StartBias.
		/// </summary>
		private List<App.RouteDescriptor> IPL_AutoRoute_AdjacentRoutes(Anchor startAnchor,
			Anchor endAnchor, AdjacentCellDirections cellDirection, Directions 
			startDirectionBias)
		{
			List<App.RouteDescriptor> routes = new List<App.RouteDescriptor>();
			App.RouteDescriptor cellDescriptor = new App.RouteDescriptor(0, startAnchor,
				endAnchor, cellDirection, 0);
			foreach (KeyValuePair<App.RouteDescriptor, App.RouteList> kvPair in App.AdjacentRoutes)
			{
				if (kvPair.Key == cellDescriptor) routes.Add(kvPair.Key);
			}
			if (routes.Count > 0)
			{
				routes.Sort();
			}
			return routes;
		}

		/// <summary>
		/// Gives the compass position of destination relative to origin, with rows growing
		/// downward, so North is row minus one. For example, origin row 3 col 3 and destination row
		/// 2 col 4 gives NorthEast. Non-touching cells and the same cell give None.
		/// </summary>
		private AdjacentCellDirections IPL_AutoRoute_AdjacentCell(BlockAddress origin,
			BlockAddress destination)
		{
			AdjacentCellDirections direction = AdjacentCellDirections.None;
			if (destination.Row == origin.Row)
			{
				if (destination.Col == origin.Col + 1) direction = AdjacentCellDirections.East;
				if (destination.Col == origin.Col - 1) direction = AdjacentCellDirections.West;
			}
			if (destination.Col == origin.Col)
			{
				if (destination.Row == origin.Row - 1) direction = AdjacentCellDirections.North;
				if (destination.Row == origin.Row + 1) direction = AdjacentCellDirections.South;
			}
			if (destination.Row == origin.Row - 1)
			{
				if (destination.Col == origin.Col + 1) direction = AdjacentCellDirections.NorthEast;
				if (destination.Col == origin.Col - 1) direction = AdjacentCellDirections.NorthWest;
			}
			if (destination.Row == origin.Row + 1)
			{
				if (destination.Col == origin.Col + 1) direction = AdjacentCellDirections.SouthEast;
				if (destination.Col == origin.Col - 1) direction = AdjacentCellDirections.SouthWest;
			}
			return direction;
		}

		/// <summary>
		/// Picks the dominant axis between two cells, and ties go horizontal. For example, start
		/// row 1 col 1 and end row 3 col 4 has a row gap of 2 and a column gap of 3, giving Right.
		/// For equal cells, the column is not greater, so the result is Left.
		/// </summary>
		private Directions IPL_AutoRoute_Direction(BlockAddress startAddress, BlockAddress endAddress)
		{
			Directions direction = Directions.None;
			if (System.Math.Max(startAddress.Row, endAddress.Row) - System.Math.Min(startAddress.Row,
				endAddress.Row) > System.Math.Max(startAddress.Col, endAddress.Col) -
				System.Math.Min(startAddress.Col, endAddress.Col))
			{
				if (endAddress.Row > startAddress.Row) direction = Directions.Down;
				else direction = Directions.Up;
			}
			else
			{
				if (endAddress.Col > startAddress.Col) direction = Directions.Right;
				else direction = Directions.Left;
			}
			return direction;
		}
	}
}
