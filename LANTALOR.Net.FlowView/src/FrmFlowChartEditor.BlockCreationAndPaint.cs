/*
 * Creates flowchart blocks and notes where the user clicks, and paints the editor grid.
 * CreateBlock sends notes to CreateNote. Other block kinds go through DropIsAllowed, which calls
 * CreateBlock_DropTest and DoLoopDropAllowed, and then to CreateAndDropBlock. That method places
 * the block, adds a DO loop's terminating IF block and loop line, and splits a line that ran
 * through the drop cell, all inside one recorder operation. Auto-scroll uses a timer on _mouse
 * that speeds up while the pointer stays near a window edge. Invalidate stores _redrawMode and
 * calls FCE_Paint, which uses FCE_PaintSetup to draw either into the _cellBuffer bitmap or
 * straight to the screen, and ends by setting the mode back to None.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Collections.Generic;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;
using CellAnchor = LANTALOR.Net.Utilities.Anchor;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
		#region Recorder

		/// <summary>
		/// Handles a click in block-drawing mode at the mouse's cell. Notes go straight to
		/// CreateNote; other kinds must pass DropIsAllowed before CreateAndDropBlock runs. Holding
		/// Control keeps the block tool active for further drops; otherwise the grid returns to
		/// plain drawing mode with the default cursor.
		/// </summary>
		private void CreateBlock()
		{
			BlockAddress localBlockPointer = new BlockAddress(_mouse.Row, _mouse.Col);

			if (_blockDrawingMode == BlockType.Note)
			{
				CreateNote(localBlockPointer);
				// The note path returns before the validation and full repaint below, because
				// CreateNote redraws only its own note and resets the drawing mode itself.
				return;
			}

			if (DropIsAllowed(localBlockPointer))
				CreateAndDropBlock(localBlockPointer);
			// A refused drop that ends the block tool takes its prompt away, as Escape does.
			else if (!_keyDown[_key.Control])
				_host.Status = FlowChart_Resources.Status_Ready;

			// Control is read again after the drop, so the same key state that decided the status
			// text also decides whether the tool stays active.
			if (!_keyDown[_key.Control])
			{
				_gridMode = GridModes.Drawing;
				_cursorType = CursorTypes.Default;
				Cursor = Cursors.Default;
			}

			// Runs after every block attempt, allowed or refused, and then repaints everything,
			// including the row and column selector panels.
			ValidateFlowchartEditorState(_errors);
			Invalidate(RedrawModes.All);
		}

		/// <summary>
		/// Drops a block of the current drawing kind at an address DropIsAllowed has already
		/// accepted. Every step between _recorder.Start and the Stop at the end forms one recorded
		/// operation: removing the interfering line, creating the block, adding a DO loop
		/// terminator and rerouting the line.
		/// </summary>
		private void CreateAndDropBlock(BlockAddress dropAddress)
		{
			// A drop in either of the last two rows grows the grid by two rows, capped at the
			// product row limit. For example, with 50 rows a drop at row 48 asks for min(52,
			// MaxNumberRows) rows, so row 50, where a DO loop terminator would go, falls inside
			// the grid. If ExpandArray returns false, an exception is raised.
			if (dropAddress.Row >= FlowChartContainer.NumberOfRows - 2)
			{
				if (!_cells.ExpandArray(Math.Min(FlowChartContainer.NumberOfRows + 2, App.Product.MaxNumberRows), FlowChartContainer.NumberOfCols))
				{
					throw new Exception("FrmFlowChartEditor.Block_Create: Internal Error - Tried to expand " +
						"flowchart beyond product rows limit.");
				}
				// OriginalRowCount is taken from the container's row count as read after the
				// expansion.
				_flowchart.OriginalRowCount = FlowChartContainer.NumberOfRows;
			}

			Cell dropCell = Cells[dropAddress];

			// Empty grid positions hold null, so the Cell object is created first to give the
			// block a home.
			if (dropCell == null)
			{
				_cells[dropAddress.Row, dropAddress.Col] = new Cell(dropAddress.Row, dropAddress.Col);
				dropCell = _cells[dropAddress.Row, dropAddress.Col];
			}

			// Create block at the drop cell
			CBlockBase newBlock = Product_CreateBlock(_blockDrawingMode);
			
			// The status line names the block kind and the cell in column-and-row form: the column
			// name from App.ColumnNames followed by the row offset by App.FirstRow. For example,
			// row 4 with FirstRow 1 shows 5.
			_host.Status = string.Format(FlowChart_Resources.Status_BlockDropped, FCEUtil.BlockName(newBlock.Type), App.ColumnNames[dropAddress.Col] + Convert.ToString(dropAddress.Row + App.FirstRow));

			// DO loops get their own action label because this operation also creates the
			// terminating IF block and its loop line.
			if (newBlock.Type == BlockType.DoLoop)
				_recorder.Start(RecorderOperationTypes.Create, FlowChart_Resources.Recorded_Action_CreateDoLoop);
			else		
			    _recorder.Start(RecorderOperationTypes.Create, FCEUtil.BlockName(newBlock.Type));

            // Opening a new recorded operation disables Redo and blanks the action name in its
            // label.
            mnuEditReDo.Enabled = false;
            mnuEditReDo.Text = string.Format(FlowChart_Resources.ReDo_Menu, string.Empty);

			// The connector is looked up while the cell still holds only the line. The object is
			// kept so that its segment list can still drive CreateBlock_AutoConnect after the line
			// itself has been deleted.
			FCEConnector interferingConnector = GetInterferingConnector(dropCell);
			if (interferingConnector != null)
			{
                // Remove original connector before dropping block into the interfering connector path
                Selection_Clear();
			    // Index 0 reads the connector's first segment, whose ConnectorID identifies the
			    // whole connector for selection and deletion.
			    Selection_AddConnector(interferingConnector[0].ConnectorID);
                Selection_Delete(EditOpTypes.Delete, true, false);
			}

            // Row and Col are set before AddBlock so the flowchart receives the block at its final
            // position.
            newBlock.Row = dropAddress.Row;
            newBlock.Col = dropAddress.Col;

			_flowchart.AddBlock(newBlock, false);
			
			// The cell is given the block and marked as its root cell, and its text is laid out
			// before the creation step is recorded.
			dropCell.Block = newBlock;
			dropCell.IsRootCell = true;
			Layout_CellText(dropCell);
            _recorder.RecordBlockStep(RecorderStepActions.Create, newBlock);

            
			// Create terminating IF block beneath new DO loop block and link them
			if (newBlock.Type.Equals(BlockType.DoLoop))
			{
				CreateBlock_DoLoopTerminator((CDoLoopBlock)newBlock);
			}

			// Rerouting runs only after the block sits in the cell, so the two new paths can end
			// at the block and start from it.
			if (interferingConnector != null)
			{
                CreateBlock_AutoConnect(dropCell.Address, interferingConnector);
			}
		    
			_recorder.Stop();
		}
		
		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure: project block limit,
		/// chart block limit, an unfinished line, the cell's contents, the column range and, for DO
		/// loops, the space below. Most refusals show a warning, and true is returned only when
		/// every check passes.
		/// </summary>
		private bool DropIsAllowed(BlockAddress dropAddress)
		{
		    // For example, with MaxBlocksPerProject 200 and 200 blocks already present, 201 > 200
		    // refuses the drop.
		    if (_project.BlockCount + 1 > App.Product.MaxBlocksPerProject)
		    {
		        MessageBox.Show(string.Format(FlowChart_Resources.Error_BlockCountExceeded_Project, App.Product.MaxBlocksPerProject), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		        return false;
		    }
		    
			// The chart limit compares the highest block number, not a count of blocks. With
			// MaxBlocksPerChart 100, a highest number of 99 gives 100 >= 100 and the drop is
			// refused.
			int maxBlockNumber = _flowchart.GetHighestBlockNumber();

			// if no blocks have been created, maxBlockNumber = 1000000
		    if (maxBlockNumber != 1000000 && maxBlockNumber + 1 >= App.Product.MaxBlocksPerChart)
		    {
		        MessageBox.Show(string.Format(FlowChart_Resources.Error_BlockCountExceeded_Flowchart, App.Product.MaxBlocksPerChart), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		        return false;
		    }

			// Cannot drop block if a line is in process
            if (_inProcessLine.Count > 0)
                return false;


			// Cannot drop block onto another block, nor onto a line that cannot take one
			Cell cell = Cells[dropAddress];
			// When the test fails, cell is never null, because a null cell passes. A failing cell
			// without a block means a line there cannot take one, which earns a warning; a cell
			// already holding a block is refused silently.
			if (!CreateBlock_DropTest(dropAddress, cell))
			{
				if (cell.Block == null)
					MessageBox.Show(string.Format(FlowChart_Resources.CCP_CantDropReason2, App.ColumnNames[dropAddress.Col], dropAddress.Row + App.FirstRow), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

		    // A column at or beyond NumberOfCols is refused without a message.
		    if (!(dropAddress.Col < FlowChartContainer.NumberOfCols))
		        return false;


			if (_blockDrawingMode == BlockType.DoLoop)
		    {
		        if (!DoLoopDropAllowed(dropAddress))
		            return false;
		    }
		    return true;
		}

        /// <summary>
        /// A DO loop takes three rows: the DO block, one empty row and the terminating IF block two
        /// rows down. Both cells below must be empty before IsDoLoopValid checks the loop against
        /// the rest of the chart.
        /// </summary>
        private bool DoLoopDropAllowed(BlockAddress dropAddress){
            if(!(_cells.IsEmpty(dropAddress.Row + 1, dropAddress.Col) && _cells.IsEmpty(dropAddress.Row + 2, dropAddress.Col))) // invalid since space is occupied.
            {
                MessageBox.Show(FlowChart_Resources.Error_CellOccupiedDoLoop, FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            
            //  Check that if we perform an insert that the doLoop will in tact.  inspects down stream as well.
            BlockAddress ifLoopAddress = new BlockAddress(dropAddress.Row + 2, dropAddress.Col);
			var messageBuilder = new StringBuilder();
			// On failure, IsDoLoopValid has written the reasons into messageBuilder, and that text
			// becomes the warning.
			if (!IsDoLoopValid(dropAddress, ifLoopAddress, null, messageBuilder))
			{
				messageBuilder.Length -= Environment.NewLine.Length; // Remove trailing CRLF
				MessageBox.Show(messageBuilder.ToString(), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
        } 
        
		/// <summary>
		/// Returns FCEConnector that has a segment entering a designated cell (if exists)
		/// </summary>
		private FCEConnector GetInterferingConnector(Cell dropCell)
		{
			// Check each segment for linking anchors
			foreach (Segment s in dropCell.Segments)
			{
				// A linking-anchor end inside the cell means a line passes through it. That
				// connector is returned when it qualifies for auto-connect (never for a DO loop).
				if (s.Start.Anchor == CellAnchor.MidCenter || s.End.Anchor == CellAnchor.MidCenter)
				{
					// A MidCenter segment that doesn't qualify is passed over, and the scan goes
					// on to the cell's remaining segments.
					if (_blockDrawingMode != BlockType.DoLoop && CreateBlock_IsAutoConnectAvailable(dropCell.Address))
					{
						return _fceConnectors[s.ConnectorID];
					}
				}
			}
			// Null tells CreateAndDropBlock to skip both the line deletion and the rerouting.
			return null;
		}
        
		/// <summary>
		/// Create a note based on the location of the mouse click and add it to the notes collection.
		/// </summary>
		private void CreateNote(BlockAddress cellLocation)
		{
			// The note's address comes from ChartRow and ChartCol. Unlike a block drop, a missing
			// cell there is not created; it raises an exception instead.
			CNote myNote = Product_CreateNote();
			myNote.ChartRow = cellLocation.Row;
			myNote.ChartCol = cellLocation.Col;
			
			// Create new cell if needed.
			Cell cell = _cells.GetCell(myNote.Address.Row, myNote.Address.Col);
			if (cell == null)
				throw new Exception("FrmFlowChartEditor.Block_Create:  Internal Error - Tried to expand flowchart beyond product limits.");

			// Update the collections with the new note.
			cell.Notes.Add(myNote.ID, Layout_Note(myNote));

			// Redraw note
			RedrawCellList redraw = new RedrawCellList(this);
			// Only the new note is redrawn, not the whole view.
			redraw.Add(myNote);
			redraw.Redraw();

            // The note is recorded as its own operation with a single creation step, after it is
            // already on screen.
            _recorder.Start(RecorderOperationTypes.Create, string.Format(FlowChart_Resources.Note, myNote.ID));
            _recorder.RecordNoteStep(RecorderStepActions.Create, myNote.ID, myNote);
            _recorder.Stop();

			// The note tool ends after one note whatever the state of the Control key.
			_gridMode = GridModes.Drawing;
			_cursorType = CursorTypes.Default;
			Cursor = Cursors.Default;
		}

        /// <summary>
        /// Decides whether a block fits in dropCell. The drop is refused while the in-process line
        /// has any segment, allowed on a missing cell and refused on a cell holding a block. In a
        /// cell with lines, the first segment with a MidCenter end decides: the drop passes only if
        /// the block is not a DO loop and the line qualifies for auto-connect. A cell with no
        /// MidCenter end allows the drop.
        /// </summary>
        private bool CreateBlock_DropTest(BlockAddress dropAddress, Cell dropCell)
        {
            FCEConnector interferingConnector = null;

            // The loop body returns on its first pass, so a single segment in _inProcessLine is
            // enough to refuse.
            foreach (Segment s in _inProcessLine)
            {
                return false;
            }

            if (dropCell == null)
            {
                return true;
            }
            else if (dropCell.Block != null)
            {
                return false;
            }
            else
            {    // some lines in dropCell
                foreach (Segment s in dropCell.Segments)
                {
                    if (s.Start.Anchor == CellAnchor.MidCenter || s.End.Anchor == CellAnchor.MidCenter)
                    {
                        if (_blockDrawingMode != BlockType.DoLoop && CreateBlock_IsAutoConnectAvailable(dropAddress))
                        {
                            interferingConnector = _fceConnectors[s.ConnectorID];
                            return true;
                       }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;  // no connector endpts in dropCell
            }
        }
		/// <summary>
		/// Creates an "IF" block to the current Block as being for DoLoop
		/// </summary>
		private void CreateBlock_DoLoopTerminator(CDoLoopBlock doLoopBlock)
		{ 
			// The terminator is a Compare block, added to the flowchart before it is placed in a
			// cell.
			CCompareBlock terminatingIFBlock = _flowchart.CreateNewBlock(BlockType.Compare) as CCompareBlock;
			_flowchart.AddBlock(terminatingIFBlock, false);

			// Establish linking of complementary blocks
			terminatingIFBlock.DoLoopBlock = doLoopBlock;
			// The DO and IF blocks refer to each other both directly and by OID through AuxOID.
			terminatingIFBlock.AuxOID = doLoopBlock.OID;
			doLoopBlock.LoopEndBlock = terminatingIFBlock;
			doLoopBlock.AuxOID = terminatingIFBlock.OID;
            
			// Put created IF block in cell two slots below DO block 
			Cell doLoopCell = _cells[doLoopBlock.Row, doLoopBlock.Col];
			// The cell two rows down must already exist here; it is not created.
			if (_cells.GetCell(doLoopBlock.Row + 2, doLoopBlock.Col) == null)
			{
				throw new Exception("FrmFlowChartEditor.Block_Create:  Internal Error - Tried to expand flowchart beyond product limits.");
			}
			Cell emptyCell = _cells.GetCell(doLoopBlock.Row + 1, doLoopBlock.Col);
			Cell loopEndCell = _cells[doLoopBlock.Row + 2, doLoopBlock.Col];

			loopEndCell.Block = terminatingIFBlock;
			Layout_CellText(loopEndCell);
			terminatingIFBlock.Row = doLoopBlock.Row + 2;
			terminatingIFBlock.Col = doLoopBlock.Col;
			App.FV_PaintTrace.TraceEvent(TraceEventType.Verbose, (int)PaintTraceID.Flowchart_Editor_OnMouseDown, 
				string.Format("CreateBlock: New Block created in cell [{0},{1}]", doLoopBlock.Row + 2, doLoopBlock.Col));
            // The IF block's creation is recorded as its own step, after the DO block's step.
            _recorder.RecordBlockStep(RecorderStepActions.Create, loopEndCell.Block);

            // Hookup lines to make formal DO loop
			List<Segment> segmentList = new List<Segment>();

			// The loop line is built piece by piece. This first segment runs left along the bottom
			// of the IF cell, from its BottomCenter to its BottomLeft corner.
			segmentList.Add(new Segment(
			    new SegmentPoint(true, false, CellAnchor.BottomCenter, loopEndCell.Address),
                new SegmentPoint(false, false, CellAnchor.BottomLeft, loopEndCell.Address),
                LineType.Normal, Directions.Left, _fceConnectors.NextConnectorID));

			// StraightLine appends the vertical run upward from the IF cell's BottomLeft to the DO
			// cell's TopLeft.
			FCEUtil.StraightLine(_fceConnectors.NextConnectorID,_cells, segmentList, Directions.Up, LineType.Normal, loopEndCell.Address, CellAnchor.BottomLeft, doLoopCell.Address, CellAnchor.TopLeft);

			// Now assign the correct corner seq  ... bend up from terminating IF block
			segmentList[segmentList.Count - 1].Start.Corner = false;
			// The last segment of that run ends where the line turns right along the top of the DO
			// cell, so its end is flagged as a corner.
			segmentList[segmentList.Count - 1].End.Corner = true;

			// Runs right along the top of the DO cell to its TopCenter, with both ends flagged as
			// corners.
			segmentList.Add( new Segment(
			    new SegmentPoint(false, false, CellAnchor.TopLeft, doLoopCell.Address),
                new SegmentPoint(false, false, CellAnchor.TopCenter, doLoopCell.Address),
                LineType.Normal, Directions.Right, _fceConnectors.NextConnectorID));

			segmentList[segmentList.Count - 1].Start.Corner = true;
			segmentList[segmentList.Count - 1].End.Corner = true;

			// Runs down from TopCenter into the DO block's BlockTop anchor, which closes the loop.
			segmentList.Add(new Segment(new SegmentPoint(false, false, CellAnchor.TopCenter, doLoopCell.Address),
                new SegmentPoint(false, true, CellAnchor.BlockTop, doLoopCell.Address),
                LineType.Normal, Directions.Down, _fceConnectors.NextConnectorID));

			segmentList[segmentList.Count - 1].Start.Corner = true;
			segmentList[segmentList.Count - 1].End.Corner = false;

			//Connect block
			loopEndCell.Block.UpdateConnection(ConnectionType.Yes, doLoopCell.Block, CellAnchor.BottomCenter, CellAnchor.BlockTop);

		    // The Yes connection just made is found by the DO block's address so that the recorder
		    // can store it.
		    _recorder.RecordConnectionStep(RecorderStepActions.Create, terminatingIFBlock, terminatingIFBlock.Connections.FindConnection(doLoopBlock.Address));

			//Record
			_fceConnectors.AddConnector(_cells, new FCEConnector(segmentList));
            // Every segment was tagged with NextConnectorID read before AddConnector ran; once the
            // connector is added, LastConnectorID names it for the recorder.
            _recorder.RecordConnectorStep(RecorderStepActions.Create, _fceConnectors.LastConnectorID, false);
		}

		/// <summary>
		/// Decides from the segments with a MidCenter end in the drop cell whether a line through
		/// the cell can be split around a new block. No such ends allows the drop and more than two
		/// refuses it. With two, they are ordered incoming then outgoing, and only a
		/// Right-then-Down or Down-then-Down pair passes.
		/// </summary>
		private bool CreateBlock_IsAutoConnectAvailable(BlockAddress dropAddress)
		{
			App.DebugAssert(_cells[dropAddress] != null, @"_Cells[dropAddress] != null");

			var connectorLines = new List<Segment>();
			foreach (Segment s in _cells[dropAddress].Segments)
			{
				if (s.Start.Anchor == CellAnchor.MidCenter || s.End.Anchor == CellAnchor.MidCenter)
					connectorLines.Add(s);
			}

			// no connector endpoints in cell - yes, we can autoconnect
			if (connectorLines.Count == 0) return true;
			
			// more than 2 connector endpoints in cell (3 connectors pass through) - cannot auto connect
			if (connectorLines.Count > 2) return false;

			var incomingConnectorLine = connectorLines[0];
			var outgoingConnectorLine = connectorLines[1];

			// The pair is swapped unless the first segment ends where the second starts. For
			// example, a line arriving from the left (Right) and leaving downward (Down) passes,
			// but one that carries on Right is refused, because the second path is later routed
			// from the block's BottomCenter.
			if (incomingConnectorLine.End != outgoingConnectorLine.Start)
			{
				incomingConnectorLine = connectorLines[1];
				outgoingConnectorLine = connectorLines[0];
			}

			switch (incomingConnectorLine.Direction)
			{
				case Directions.Right:
					return outgoingConnectorLine.Direction == Directions.Down;

				case Directions.Down:
                    return (outgoingConnectorLine.Direction == Directions.Down);

				default:
					return false;
			}
		}

		/// <summary>
		/// Splits the original connector at the drop cell into two routed connectors. The first
		/// runs from the original start point to the new block; the second runs from the block's
		/// BottomCenter along the rest of the old path.
		/// </summary>
		private void CreateBlock_AutoConnect(BlockAddress dropAddress, FCEConnector originalConnector)
		{
			// get direction list for pathToDropAddress
			var directionListFirstPath = new List<Directions>();
			var index = 0;
			var searchPoint = new SegmentPoint(false, false, CellAnchor.MidCenter, dropAddress);

			// Collects the directions of the segments before the one that ends at the drop cell's
			// MidCenter. Trace for segments [Right, Down, Down into the centre, Down out of it,
			// Down]: the loop stops at index 2 with Right, Down collected.
			while (originalConnector[index].End != searchPoint)
			{
				directionListFirstPath.Add(originalConnector[index].Direction);
				index++;
			}

			App.DebugAssert(originalConnector[index].Start.Anchor == CellAnchor.MidLeft ||
				originalConnector[index].Start.Anchor == CellAnchor.TopCenter, 
				@"Original Connector enters dropCell at Left or TopCenter Anchor");

			//Add last direction
			directionListFirstPath.Add(originalConnector[index].Start.Anchor == CellAnchor.TopCenter ? Directions.Down : Directions.Right);

			// Route pathToDropAddress
			IPL_RouteConnector(new FlowChartPoint(originalConnector.FirstSegmentPoint.Address, originalConnector.FirstSegmentPoint.Anchor), directionListFirstPath, false, false, true, true);

			// get direction list for secondPath
			index += 2; // skip over original "crossing" segment
			// The segments into and out of MidCenter crossed the block's cell, so both are
			// skipped. In the example, index 4 onward gives a second path of just Down.
			var directionListSecondPath = new List<Directions>();

			for (; index < originalConnector.Count; index++)
			{
				directionListSecondPath.Add(originalConnector[index].Direction);
			}

			// Route secondPath
			IPL_RouteConnector(new FlowChartPoint(dropAddress, CellAnchor.BottomCenter), directionListSecondPath, false, false, true, true);
		}

		#endregion

		#region Mouse
		/// <summary>
		/// Sets up timer and sets scrolling directions based on mouse's proximity to the screen
		/// </summary>
		private void AutoScrollInZone()
		{
			// Determine if mouse in scroll zone
			SetScrollZone();
			// The timer starts at 150 ms only when it isn't already running, so repeated mouse
			// moves inside the zone don't undo its speed-up.
			if (_mouse.ScrollZone != Sides.None)
			{
				// Activate scrolling
				if (!_mouse.ScrollTimer.Enabled)
				{
					_mouse.ScrollTimer.Interval = 150;
					_mouse.ScrollTimer.Start();
				}
			}
			else
			{
				// Leaving every zone stops the timer, which also ends the speed-up.
				if (_mouse.ScrollTimer.Enabled)
				{
					_mouse.ScrollTimer.Stop();
				}
			}
		}
		
		/// <summary>
		/// Updates a scroll zone (depending on if mouse is in one of the edges of the window)
		/// </summary>
		private void SetScrollZone()
		{
			// Get mouse position client relative
			var mousePosition = PointToClient(Cursor.Position);
			// Each zone is a 40-pixel band along one edge. Later tests overwrite earlier ones, so
			// in a corner Top or Bottom wins over Left or Right, and Bottom wins over Top when the
			// view is under 80 pixels tall.
			_mouse.ScrollZone = Sides.None;

			// Set the used-defined mouse scroll zone based on where the mouse is and the width, height
			// of the important aspect of the window
			if (mousePosition.X < 40)
				_mouse.ScrollZone = Sides.Left;

			if (mousePosition.X > FlowChartContainer.Width - 40)
				_mouse.ScrollZone = Sides.Right;

			if (mousePosition.Y < 40)
			{
				_mouse.ScrollZone = Sides.Top;
			}

			if (mousePosition.Y > FlowChartContainer.Height - 40)
			{
				_mouse.ScrollZone = Sides.Bottom;
			}
		}

		private void Mouse_ScrollTimerTick(object sender, EventArgs e)
		{
			// Turn off selection rectangle
			SetScrollZone();
			if (_selection.SelRectP.Defined)
			{
				// DrawReversibleFrame inverts screen pixels, so drawing the dashed selection frame
				// again erases it before the view moves. Defined is then cleared so the frame
				// isn't inverted a second time.
				ControlPaint.DrawReversibleFrame(_selection.SelRectP.SelRect, _drawingCache.DesignerBrush.Color, FrameStyle.Dashed);
				_selection.SelRectP.Defined = false;
			}

			// Each tick scrolls one row or one column step toward the zone's edge unless the view
			// is already at that limit. With no zone, the timer switches itself off.
			switch (_mouse.ScrollZone)
			{
				case Sides.Top:
					if (FlowChartContainer.VerticalScrollBar.RowValue != 0)
						FlowChartContainer.ScrollUp(1);
					break;

				case Sides.Bottom:
				    if (FlowChartContainer.TopRow < FlowChartContainer.NumberOfRows - 1)
						FlowChartContainer.ScrollDown(1);
					break;

				case Sides.Left:
					if (FlowChartContainer.HorizontalScrollBar.ColumnValue != 0)
						FlowChartContainer.ScrollLeftOneTick();
					break;

				case Sides.Right:
					if (FlowChartContainer.LeftCol < FlowChartContainer.NumberOfCols - 1)
						FlowChartContainer.ScrollRightOneTick();
					break;

				case Sides.None:
					_mouse.ScrollTimer.Enabled = false;
					break;
			}

			// Speed up timer as we hit the edge
			if (_mouse.ScrollTimer.Enabled)
			{
				// Each tick cuts 10 ms from the interval, down to a floor of 50 ms: starting from
				// 150, the floor is reached after ten ticks.
				_mouse.ScrollTimer.Interval = (int) Math.Max(50, _mouse.ScrollTimer.Interval - 10);
			}
		}
		#endregion

		/// <summary>
		/// Paints at once rather than waiting for a window paint message. All also invalidates the
		/// row and column selector panels and then paints as ViewPort does. Any other mode is
		/// stored and the method returns without painting.
		/// </summary>
		internal override void Invalidate(RedrawModes redrawMode)
		{
			_redrawMode = redrawMode;
			switch (redrawMode)
			{
				case RedrawModes.All:
					RowSelectorPnl.Invalidate();
					ColSelectorPnl.Invalidate();
					_redrawMode = RedrawModes.ViewPort;
					break;
				case RedrawModes.ViewPort:
					break;
				default:
					return;
			}

			if (FlowChartContainer.FlowChart.IsDisposed) 
				return;

			// The Graphics comes from the chart control's window and the clip is its whole client
			// area, so FCE_PaintSetup treats the call as a full viewport paint. The using block
			// disposes the Graphics afterwards.
			using (var graphics = Graphics.FromHwnd(FlowChartContainer.FlowChart.Handle))
			{
				FCE_Paint(
					this,
					new PaintEventArgs(graphics, FlowChartContainer.FlowChart.ClientRectangle)
				);
			}
		}

		/// <summary>
		/// Paints the visible cells, then the in-process line and then the notes. In ViewPort mode
		/// everything is drawn into _cellBuffer and copied to the screen in one step. Otherwise
		/// drawing goes straight onto e.Graphics, and only cells meeting the clip rectangle have
		/// their contents redrawn.
		/// </summary>
		private void FCE_Paint(object sender, PaintEventArgs e)
		{
			var displayCellNumbers = App.MonitorMode;
			App.FV_PaintTrace.TraceEvent(TraceEventType.Verbose, (int)PaintTraceID.Flowchart_Editor_FCE_Paint, 
				string.Format(@"Flowchart Paint: Clipping Rectangle: ({0},{1}) {2} X {3}",
						e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Height, e.ClipRectangle.Width));
			// Find first and last cells to paint
		    Graphics g;
		    int cellRowCount, cellColCount;
            if (!FCE_PaintSetup(e, out g, out cellRowCount, out cellColCount))
                return;

		    // Start painting the cells
			for (int row = FlowChartContainer.TopRow; row < cellRowCount; row++)
			{
				for (int col = cellColCount - 1; col >= FlowChartContainer.LeftCol; col--)
				{
					var blockLocation = new BlockAddress(row,col);
				    // Offsets are measured from the scroll position in unzoomed units. Because
				    // FCE_PaintSetup applied the zoom scale first, the shift is zoomed along with
				    // the drawing; for example, row 12 with RowValue 10 and a 40-unit cell height
				    // moves 80 units down.
				    var verticalTranslation = (int)((row - FlowChartContainer.VerticalScrollBar.RowValue) * DrawingMetrics.CellSize.Height);
				    var horizontalTranslation = (int)((col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * DrawingMetrics.CellSize.Width);

				    g.TranslateTransform(horizontalTranslation, verticalTranslation);
				    var drawCell = false;
					if (_redrawMode == RedrawModes.ViewPort)
						drawCell = true;
                    else if (e.ClipRectangle.IntersectsWith(FlowChartContainer.CellRectangleZoom(row, col)))
                        drawCell = true;

					if (drawCell)
					{
						App.FV_PaintTrace.TraceEvent(TraceEventType.Verbose, (int)PaintTraceID.Flowchart_Editor_FCE_Paint, 
							string.Format(@"Clip Intersect@ Physical [{0},{1}]]", row, col));

						FCE_PaintBoarderAndBackground(g, blockLocation);
						// Draw blank grid
						var gridRectangle = Rectangle.Ceiling(new RectangleF(0, 0, DrawingMetrics.CellSize.Width, DrawingMetrics.CellSize.Height));
						if (_gridLinesVisible)
							g.DrawRectangle(_drawingCache.GridPen, gridRectangle);

						// If draw inside cell, draw anchors
						if ((_inProcessSegmentStart.Anchor != CellAnchor.None) && _anchorsVisible)
						{
							g.DrawRectangle(_drawingCache.SegmentAnchorPen, 
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.TopLeft]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen, 
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.TopCenter]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen, 
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.TopRight]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen,
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.MidRight]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen,
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.BottomRight]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen,
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.BottomCenter]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen,
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.BottomLeft]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen,
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.MidLeft]));
							g.DrawRectangle(_drawingCache.SegmentAnchorPen, 
								Rectangle.Ceiling(DrawingMetrics.AnchorSquares[(int)CellAnchor.MidCenter]));
						}
						FCE_PaintBlock(g, PaintDestination.Screen, blockLocation, displayCellNumbers);
						FCE_PaintSegments(g, row, col);
					}
					// Paint in-process line segments, BASE solid, then Bottom & Right solid
					if (_inProcessSegmentStart.Anchor != CellAnchor.None)
					{
						// A start point that has no segments yet, on an existing cell, draws
						// nothing at that cell.
						var isBareSegmentStart = _inProcessLine.Count == 0 && _inProcessMouseLine.Count == 0 && _cells[_inProcessSegmentStart.Address] != null &&
							_inProcessSegmentStart.Address.Row == row && _inProcessSegmentStart.Address.Col == col;

						if (!isBareSegmentStart)
						{
							var baseSolidDone = false;
							var bottomRightSolidDone = false;

							for (var i = 0; i < _inProcessLine.Count; i++)
							{
								// Both flags are recomputed for each i, so only the first segment
								// gets baseSolidDone and only the last gets bottomRightSolidDone.
								baseSolidDone = i == 0;
								bottomRightSolidDone = i == _inProcessLine.Count - 1;

								if ((_inProcessLine[i].Start.Address.Row == row) && (_inProcessLine[i].Start.Address.Col == col) ||
									(_inProcessLine[i].End.Address.Row == row) && (_inProcessLine[i].End.Address.Col == col))
								{
									// Every segment except the last is given the direction of the
									// segment that follows it, i + 1; the last gets None.
									var priorDirection = Directions.None;
									if (!bottomRightSolidDone)
										priorDirection = _inProcessLine[i + 1].Direction;

									// This is not to be drawn as a selected line even if it's in the selected list!
									_draw.Segment(g, LineStyles.InProcess, _inProcessLine[i],
										priorDirection, new BlockAddress(row, col),
										baseSolidDone, bottomRightSolidDone, false, true, _crossOverOption);
								}
							}

							// Paint in-process mouse move segments, all as a solid
							if (_inProcessMouseLine.Count > 0)
							{
								// Every mouse segment is drawn with the first mouse segment's
								// direction, and none of them sets baseSolidDone.
								var mouseDirection = _inProcessMouseLine[0].Direction;

								for (var i = 0; i < _inProcessMouseLine.Count; i++)
								{
									bottomRightSolidDone = i == _inProcessMouseLine.Count - 1;

									if ((_inProcessMouseLine[i].Start.Address.Row == row) && (_inProcessMouseLine[i].Start.Address.Col == col) ||
										(_inProcessMouseLine[i].End.Address.Row == row) && (_inProcessMouseLine[i].End.Address.Col == col))
										_draw.Segment(g, LineStyles.InProcessMouse, _inProcessMouseLine[i],
											mouseDirection, new BlockAddress(row, col),
											false, bottomRightSolidDone, false, true, _crossOverOption);
								}
							}
						}
					}

					// Return graphics to 0,0 position, for next cell
					g.TranslateTransform(-horizontalTranslation, -verticalTranslation);
				}
			}

			// Display Notes
			if (_host.ViewNotes)
			{
				// This is the visible region in unzoomed chart units, covering LeftCol through
				// RightCol and TopRow through BottomRow inclusive. Notes whose layout rectangle
				// misses it are skipped.
				var pagingRectangle = new RectangleF(FlowChartContainer.LeftCol * DrawingMetrics.CellSize.Width,
													FlowChartContainer.TopRow * DrawingMetrics.CellSize.Height,
													(FlowChartContainer.RightCol - FlowChartContainer.LeftCol +1) * DrawingMetrics.CellSize.Width,
													(FlowChartContainer.BottomRow - FlowChartContainer.TopRow + 1) * DrawingMetrics.CellSize.Height);

			    // GenericDefault is cloned because its alignment and flags are changed for each
			    // note.
			    var stringFormat = (StringFormat)(StringFormat.GenericDefault.Clone());
				stringFormat.FormatFlags |= StringFormatFlags.LineLimit;
				stringFormat.Trimming = StringTrimming.EllipsisCharacter;

				foreach (CNote myNote in _flowchart.Notes)
				{
					if (myNote.Deleted) 
						continue;

					// Get notes layout rectangle
				    var noteRectangle = new RectangleF(
						myNote.Address.Col * DrawingMetrics.CellSize.Width + myNote.LayoutRect.Left,
						myNote.Address.Row * DrawingMetrics.CellSize.Height + myNote.LayoutRect.Top,
						myNote.LayoutRect.Width, myNote.LayoutRect.Height);

					if (!pagingRectangle.IntersectsWith(noteRectangle)) 
						continue;

					// Establish transformation for painting
				    var verticalTranslation = (int)((myNote.Address.Row - FlowChartContainer.VerticalScrollBar.RowValue) * DrawingMetrics.CellSize.Height);
				    var horizontalTranslation = (int)((myNote.Address.Col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * DrawingMetrics.CellSize.Width);
				    g.TranslateTransform(horizontalTranslation, verticalTranslation);

					var isSelectedNote = _selection.NoteIDs.Contains(myNote.ID);

					// Draw background
					if (myNote.Border | isSelectedNote)
					{
						// A frame is drawn when the note has its Border flag set or is selected.
						g.DrawRectangle(_drawingCache.BlockEdgePen, myNote.LayoutRect.Left,
										myNote.LayoutRect.Top, myNote.LayoutRect.Width, myNote.LayoutRect.Height);
					}

					// Draw pull handles for selected note
					if (isSelectedNote)
					{
						using (var solidBrush = new SolidBrush(_drawingCache.BlockEdgePen.Color))
						{
                            // Two 10-unit handles straddle the middle of the bottom edge and the
                            // middle of the right edge. For a note 100 wide at X 0, the bottom
                            // handle starts at X 45.
                            g.FillRectangle(solidBrush,
                                Rectangle.Ceiling(new RectangleF(
                                    myNote.LayoutRect.X + (myNote.LayoutRect.Width - 10f) / 2.0f,
                                    myNote.LayoutRect.Y + myNote.LayoutRect.Height - 5f,
                                    10, 10))
                                );

                            g.FillRectangle(solidBrush,
                                Rectangle.Ceiling(new RectangleF(
                                    myNote.LayoutRect.X + myNote.LayoutRect.Width - 5f,
                                    myNote.LayoutRect.Y + (myNote.LayoutRect.Height - 10f) / 2.0f,
                                    10, 10))
                                );
						}
					}

					// Draw note.
					stringFormat.LineAlignment = stringFormat.Alignment = myNote.Alignment == NoteAlign.Center ? StringAlignment.Center : StringAlignment.Near;
					// A note aligned Center is centred both across and down; any other alignment
					// draws from the top-left of the layout rectangle.
					g.DrawString(string.Format("{0}", myNote.Text), myNote.Font, _drawingCache.BlockTextBrush,
								myNote.LayoutRect, stringFormat);
					g.TranslateTransform(-horizontalTranslation, -verticalTranslation);
				}
			}
			
			// Replace painted buffer if necessary.
			if (_redrawMode == RedrawModes.ViewPort)
			{
				// The finished buffer is copied to the screen at the origin, replacing the whole
				// viewport in one draw.
				e.Graphics.DrawImage(_cellBuffer, new Point(0, 0));

				// IMPORTANT: Avoid "double disposal" of the graphics object.
				if (g != null && g != e.Graphics)
				{
					g.Dispose();
				}
			}

			// Removes the zoom scale that direct-mode painting left on e.Graphics. Resetting the
			// mode makes the next paint derive it from its own clip.
			e.Graphics.ResetTransform();
			_redrawMode = RedrawModes.None;
		}
        
        /// <summary>
        /// Prepares the drawing surface and the limits of the cell loop; false means nothing is
        /// painted. It refuses while _noPaint is set or the designer brush is missing, and in
        /// ViewPort mode also when the clip is empty or the background fill fails.
        /// </summary>
        private bool FCE_PaintSetup(PaintEventArgs e, out Graphics g, out int rowCount, out int colCount)
        {
            g = null;
            rowCount = 0;
            colCount = 0;
            if (_noPaint || _drawingCache.DesignerBrush == null) {
                _redrawMode = RedrawModes.None;
                return false;
            }

            rowCount = FlowChartContainer.BottomRow;
            // rowCount starts at BottomRow and grows by at most two while the cell array has more
            // rows. BottomRow 20 gives 22 with a 30-row array and 21 with a 21-row array.
            if ((_cells._cells.GetUpperBound(0) + 1) > rowCount) rowCount++;
            if ((_cells._cells.GetUpperBound(0) + 1) > rowCount) rowCount++;
            // colCount is one past RightCol, so the column loop reaches RightCol itself.
            colCount = FlowChartContainer.RightCol + 1;
            // A clip equal to the whole client area turns any mode into ViewPort.
            if (e.ClipRectangle.Equals(FlowChartContainer.FlowChart.ClientRectangle))
                _redrawMode = RedrawModes.ViewPort;

            if (_redrawMode == RedrawModes.ViewPort)
            {
                // The buffer is rebuilt only when it is missing or differs in size from the clip;
                // a clip with zero width or height paints nothing.
                if (_cellBuffer == null || _cellBuffer.Width != e.ClipRectangle.Width || _cellBuffer.Height != e.ClipRectangle.Height)
                {
                    if (e.ClipRectangle.Width == 0 || e.ClipRectangle.Height == 0)
                        return false;
                    _cellBuffer?.Dispose();
                    _cellBuffer = new Bitmap(e.ClipRectangle.Width, e.ClipRectangle.Height, e.Graphics);
                }
                g = Graphics.FromImage(_cellBuffer);
                try
                {
                    // The background is filled before the zoom is applied, and an exception while
                    // filling aborts the paint.
                    g.FillRectangle(_drawingCache.DesignerBrush, FlowChartContainer.ClientRectangle);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                g = e.Graphics;
            }

            // The zoom scale goes onto whichever surface is used, before FCE_Paint adds its
            // per-cell and per-note translations.
            g.ScaleTransform(FlowChartContainer.Zoom.sx, FlowChartContainer.Zoom.sy);
            
            return true;
        }
    }
}
