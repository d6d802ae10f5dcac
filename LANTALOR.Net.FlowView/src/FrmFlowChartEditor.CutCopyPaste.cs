using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using static LANTALOR.Net.Utilities.App;
using LANTALOR.Net.Project;

namespace LANTALOR.Net.FlowView
{
	//=================================================================================================

	/// <summary>
	/// LANTALOR.Net Flowchart Editor.
	/// </summary>
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
	{
		//=============================================================================================
		#region M : CCP_Move() : bool

		/// <summary>
		/// Move the Selection into the PasteBuffer.
		/// </summary>
		/// <returns>True if the pasting was successful and false if unsuccessful.</returns>
		private bool CCP_Move()
		{
			int NumBlocks = 0, NumConnections = 0, NumNotes = 0;

			LANTALOR.Net.Utilities.App.TraceEditEvent( TraceEventType.Verbose, EditEventID.MoveEvent, "CCP_Move in flowchart '" + this._flowchart.Name + "'!" );
			LANTALOR.Net.Utilities.App.IndentEditEventsTrace();

			try
			{
				// Verify that the selection can be moved.
				StringBuilder errorSB = new StringBuilder( "" );

				SortedList<int, InCellRouteAround> routesAroundInBlocks = new SortedList<int, InCellRouteAround>();

				List<int>	  selectedConnectorIDs = _selection.ConnectorIDs;

				// Serialize selection into the paste buffer.
				this.CCP_SerializeSelection();

				Rectangle pasteBufferExtents = this.CCP_GetExtentOfPasteBuffer();

				BlockAddress topLeftPasteCorner = this.CCP_GetTopLeftPasteCorner();

				// If possible, move mouse into selection so that FindLineConnectors at that mouse position will want to produce
				// a hop over around selected lines.

				// Calculate offset from BlockPasteAddress to DragStart before DragStart is adjusted.
				if ( _mouse.DragStart.Row != pasteBufferExtents.Top || _mouse.DragStart.Col != pasteBufferExtents.Left )
				{
					// This keeps the grab point relative to the selection. For example, a drag
					// started at row 7 with the top at 5 and the mouse at row 9 leaves the mouse
					// at row 7, so the top row lands at 7.
					if ( _mouse.DragStart.Row  >  pasteBufferExtents.Top  ) _mouse.Row = _mouse.Row - (_mouse.DragStart.Row - pasteBufferExtents.Top);
					else                                                    _mouse.Row = _mouse.Row - (_mouse.DragStart.Row - pasteBufferExtents.Top);
					if ( _mouse.DragStart.Col  >  pasteBufferExtents.Left ) _mouse.Col = _mouse.Col - (_mouse.DragStart.Col - pasteBufferExtents.Left);
					else													_mouse.Col = _mouse.Col - (_mouse.DragStart.Col - pasteBufferExtents.Left );

					// From here on DragStart is the top-left of the selection, so the mouse minus
					// the extents is the move offset.
					_mouse.DragStart = new BlockAddress( pasteBufferExtents.Top, pasteBufferExtents.Left );
				}

				// For example, mouse (7,3) with extents top 5 and left 1 gives an offset of (2,2).
				BlockAddress moveOffset = new BlockAddress( _mouse.Row - pasteBufferExtents.Top, _mouse.Col - pasteBufferExtents.Left );

				// A real drag with a zero offset moves nothing, so nothing is recorded. The buffer
				// is still cleared by the finally block.
				if ( _mouse.DragStart != BlockAddress.None && moveOffset.Row == 0 && moveOffset.Col == 0 ) return false;

				// Translate paste addresses to new location.
				foreach ( PasteItem pasteItem in _project.PasteBuffer )
				{
					BlockPasteItem blockPasteItem = pasteItem as BlockPasteItem;
					if ( blockPasteItem != null )
					{
						// Every block's paste address is its old address plus the offset. For
						// example, (4,2) with offset (2,2) becomes (6,4).
						blockPasteItem.BlockPasteAddress = new BlockAddress( blockPasteItem.BlockAddress.Row + moveOffset.Row,
																blockPasteItem.BlockAddress.Col + moveOffset.Col );
						// A companion that is moved with the block is shifted too. A companion
						// that stays behind keeps its old address so the pair can be relinked
						// below.
						if ( _project.PasteBuffer.HasBlock( blockPasteItem.CompanionBlockAddress, false ) )
						{
							blockPasteItem.CompanionBlockPasteAddress = new BlockAddress( blockPasteItem.CompanionBlockAddress.Row + moveOffset.Row,
																blockPasteItem.CompanionBlockAddress.Col + moveOffset.Col );
						}
						else blockPasteItem.CompanionBlockPasteAddress = new BlockAddress( blockPasteItem.CompanionBlockAddress );
					}
				}

				// Rows are limited by the product maximum because the chart can grow rows while
				// dropping. Columns are limited by the current column count.
				if ( (moveOffset.Row + pasteBufferExtents.Top  >= 0) &&
					 (moveOffset.Row + pasteBufferExtents.Bottom <= (App.Product.MaxNumberRows - 1)) &&
					 (moveOffset.Col + pasteBufferExtents.Left   >= 0) &&
					 (moveOffset.Col + pasteBufferExtents.Right	 <= (this.FlowChartContainer.NumberOfCols - 1)) )
				{
				}
				else
				{
					errorSB.AppendFormat( FlowChart_Resources.CCP_CantMoveReason5 );
					errorSB.Append( Environment.NewLine );
				}

				// When the bounds test fails, the drop and loop tests are not run at all.
				if ( errorSB.Length > 0 )
				{
				}
				else
				{
					// Check that blocks can move.
					foreach ( PasteItem pasteItem in _project.PasteBuffer )
					{
						// Only blocks and connections are tested. Notes are placed without any
						// drop test.
						switch ( pasteItem.ItemType )
						{
							case FlowChartObjectTypes.Block:
								// No previous connections dropped w/ block.
								this.CCP_TestBlockDropability( EditOpTypes.Move, (BlockPasteItem)pasteItem, selectedConnectorIDs, errorSB );
								break;
							case FlowChartObjectTypes.Connection:
								this.CCP_TestForConnectorRoutability( EditOpTypes.Move, (ConnectionPasteItem)pasteItem, errorSB );
								break;
							}
					}

					// Loop rules are tested only when every block and connection test has passed.
					if ( errorSB.Length == 0 )
					{
						this.CCP_TestDoLoopRules( EditOpTypes.Move, errorSB, null );
					}

				}

					// If the selection can't move, show the user all of the errors.
					if ( errorSB.Length > 0 )
					{
						// Each reason ends with a NewLine, as in the bounds case. The last one is
						// dropped so the message box has no trailing blank line.
						errorSB.Length = errorSB.Length - System.Environment.NewLine.Length;
						MessageBox.Show( FlowChart_Resources.CCP_CantMoveHeader + Environment.NewLine + errorSB.ToString(),
										  FlowChart_Resources.MsgBox_ActionIncomplete,
										  MessageBoxButtons.OK,
										  MessageBoxIcon.Warning );
						// Reset flags affected by CCP_TestForConnectorRoutability.
						_inProcessSegmentStart = new SegmentPoint();
						// The routability test may leave a half-built line and drawing mode
						// behind, so both are put back before returning.
						_inProcessSegmentStart.Anchor = Utilities.Anchor.None;
						_inProcessLine = new List<Segment>();
						_gridMode  = GridModes.Drawing;
						_cursorType = CursorTypes.Default;
						this.Cursor = Cursors.Default;
						this.ValidateFlowchartEditorState( _errors );

						LANTALOR.Net.Utilities.App.UnIndentEditEventsTrace();
						return false;
					}
					else
					{
						// Count items for undo string and record menu string.
						_project.PasteBuffer.PasteItemsCount( ref NumBlocks, ref NumConnections, ref NumNotes );
						string UndoString;
						// Connection counts never affect the label. Any mix of blocks and notes,
						// for example 2 blocks and 1 note, uses the generic Selection label.
						if ( NumBlocks == 1 && NumNotes == 0 ) UndoString = FlowChart_Resources.UnDo_Item_Block;
						else if ( NumBlocks >  1 && NumNotes == 0 ) UndoString = FlowChart_Resources.UnDo_Item_Blocks;
						else if ( NumBlocks == 0 && NumNotes == 1 ) UndoString = FlowChart_Resources.UnDo_Item_Note;
						else if ( NumBlocks == 0 && NumNotes >  1 ) UndoString = FlowChart_Resources.UnDo_Item_Notes;
						else UndoString = FlowChart_Resources.UnDo_Item_Selection;

						// Prepare to record the changes.
						_recorder.Start( RecorderOperationTypes.Move, UndoString );

						// Connections that join a selected block to an unselected one are gathered
						// before the delete at the Selection_Delete call, because they must be
						// rebuilt against the new addresses once the blocks land.
						List<ConnectionPasteItem> crossBoarderConnections = new List<ConnectionPasteItem>();

						// Find connections that cross borders.
						for ( int Row = 0;  Row < this.FlowChartContainer.NumberOfRows;  Row++ )
						{
							for ( int Col = 0;  Col < this.FlowChartContainer.NumberOfCols;  Col++ )
							{
								if ( this._cells.ContainsRootBlock( Row, Col ) )
								{
									CBlockBase b = this._cells[Row,Col].Block;

									// For each connection...
									foreach ( Connection c in b.Connections )
									{
										// Find the line connector that enters the anchor on the "starting" row.
										if ( c.DestBlock == null ) continue;

										BlockAddress ba = b.Address;
										// Bottom and Next anchors leave from the last row of a
										// tall block, and side anchors leave from the middle row.
										// For example, a block of height 4 at row 10 starts at row
										// 13 for Bottom and at row 11 for Left or Right.
										if ( c.SourceAnchor == Utilities.Anchor.BottomCenter ) ba.Row = ba.Row + b.Height - 1;
										else ba.Row = ba.Row + (b.Height - 1) / 2;

										FCEConnector ld = this._fceConnectors.GetConnector( new SegmentPoint( true, false, c.SourceAnchor, ba ) );

										// Deal with connections that cross blocks.
										BlockPasteItem sourceItem = this._project.PasteBuffer.FindBlockItem( b.Address, true );
										BlockPasteItem destItem   = null;
										if ( c.DestBlock != null ) destItem = this._project.PasteBuffer.FindBlockItem( c.DestBlock.Address, true );
										// The unselected source keeps its address, but the
										// destination is given its new paste address.
										if ( sourceItem == null && destItem != null )
										{
											// The block is not being pasted, but it connects to one that is...
											// When the destination block is pasted into it's new position,
											// re-connect to this connection.
											RouteList routeList = null;
											if ( ld != null ) routeList = ld.GetRouteList();

											ConnectionPasteItem connectionItem = new ConnectionPasteItem( b.Address, destItem.BlockPasteAddress,
																						c.Type, LineType.None, c.SourceAnchor, c.DestAnchor,
																						c.OneScanWait, routeList );
											crossBoarderConnections.Add( connectionItem );
										}
										else if ( sourceItem != null && destItem == null )
										{
											// The block is being pasted, but it connects to one that is not...
											// When the source block is pasted into it's new position,
											// attach to it's old destination.
											BlockAddress newSourceCellAddress = new BlockAddress( ba.Row + moveOffset.Row, ba.Col + moveOffset.Col );

											// Was the connection routed from different start location?
											RouteList routeList = null;
											if ( ld != null ) routeList = ld.GetRouteList();

											// The source is the anchor row shifted by the offset,
											// not the root cell. Reading the block through that
											// cell works because every row of a tall block
											// references the same block.
											ConnectionPasteItem connectionItem = new ConnectionPasteItem( newSourceCellAddress, c.DestBlock.Address,
																						c.Type, LineType.None, c.SourceAnchor, c.DestAnchor,
																						c.OneScanWait, routeList );
											crossBoarderConnections.Add( connectionItem );
										}
									}
								}
							}
						}

						// Delete original selection.
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Delete Selection ***" );
						// The original selection is deleted inside the same recorder session that
						// later re-creates it, so one undo restores both halves. Deleting first
						// also empties the old cells, so a move that overlaps its own footprint
						// can still drop its blocks.
						this.Selection_Delete( EditOpTypes.Move, true, false );

						// Paste Operation:
						//		1) Drop blocks.
						//		2) Restore connections (including restoration of multi-destation connections such as:
						//				- Do Loop
						//				- Timer + Done, Counter + Done, Shift with both
						//				- Pulse
						//		3) Update connections.
						//		4) Insert connectors.
						//		5) Update cross-border connections/connectors.
						//		6) Drop notes:
						//			a) All are added to the flowchart from beginning to end with no resorting.
						//			b) All known connections are sent to the list for fixup.
						//			c) Other connections included in the paste are sent to list for fixup.
						//			d) Connections are fixed up in a batch from beginning to end.

						// Drop blocks...
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Paste Selection ***" );
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Drop Blocks ***" );
						foreach ( PasteItem pasteItem in this._project.PasteBuffer )
						{
							// Drop ALL the blocks in the paste buffer.
							BlockPasteItem blockPasteItem = pasteItem as BlockPasteItem;
							if ( blockPasteItem == null ) continue;

							Cell destCell = this._cells.GetCell( blockPasteItem.BlockPasteAddress );
							if ( destCell == null )
							{
								// Displayed chart is expanded as much as possible (64 rows x 64 cols),
								// but paste would force it beyond limit.
								throw new Exception( "FrmFlowChartEditor.CCP_Move:  Internal Error - Tried to expand flowchart beyond product limits." );
							};

							// Add a couple of extra rows if one of the ones that were pasted are on the bottom 2 rows.
							if ( blockPasteItem.BlockPasteAddress.Row >= FlowChartContainer.NumberOfRows - 2 )
							{
								// A block landing in the bottom two rows grows the chart by two
								// rows, up to the product maximum. For example, 20 rows with a
								// block at row 18 becomes 22 rows.
								if ( !this._cells.ExpandArray( Math.Min( FlowChartContainer.NumberOfRows + 2, App.Product.MaxNumberRows ), FlowChartContainer.NumberOfCols ) )
								{
									throw new Exception( "FrmFlowChartEditor.CCP_Move: Internal Error - Tried to expand flowchart beyond product limits." );
								};
							}

							// Blocks are restored by OID rather than re-created, so the moved
							// block keeps its identity. Only its address, text layout and cells
							// change.
							CBlockBase pasteBlock = this._flowchart.RestoreBlock( blockPasteItem.Block.OID );
							LANTALOR.Net.Utilities.App.DebugAssert( pasteBlock != null, "" );
							pasteBlock.Deleted = false;
							BlockAddress newAddress = blockPasteItem.BlockPasteAddress;
							pasteBlock.Address = newAddress;
							pasteBlock.UpdateBlockText();
							this._cells[newAddress].Block = pasteBlock;
							// The root cell owns the block. Each lower row of a tall block points
							// at the same block and back at the root cell.
							this._cells[newAddress].IsRootCell = true;
							if ( pasteBlock.Height > 1 )
							{
								for ( int rowsDeep = 1; rowsDeep < pasteBlock.Height; rowsDeep++ )
								{
									if ( this._cells[newAddress.Row+rowsDeep,newAddress.Col] == null ) this._cells[newAddress.Row+rowsDeep,newAddress.Col] = new Cell( newAddress.Row+rowsDeep, newAddress.Col );

									this._cells[newAddress.Row+rowsDeep,newAddress.Col].Block = pasteBlock;
									this._cells[newAddress.Row+rowsDeep,newAddress.Col].RootCell = this._cells[newAddress];
									this._cells[newAddress.Row+rowsDeep,newAddress.Col].IsRootCell = false;
								}
							}

							// Layout text in block
							this.Layout_CellText( this._cells[blockPasteItem.BlockPasteAddress], blockPasteItem.Height );

							// The create step is recorded only after the block is fully placed in
							// its cells.
							this._recorder.RecordBlockStep( RecorderStepActions.Create, pasteBlock );

							// Apply in-cell-route-arounds.
							List<InCellRouteAround> routesListAround = new List<InCellRouteAround>();
							foreach ( KeyValuePair<int,InCellRouteAround> routesPair in routesAroundInBlocks )
							{
								routesListAround.Add( routesPair.Value );
							}
							if ( routesListAround.Count > 0 ) this.IPL_ApplyInCellRouteAround( this._cells[newAddress], routesListAround, false );
						}

						// Go through list, fix do drop/restore paste do loop block connections.
						foreach ( PasteItem pasteItem in this._project.PasteBuffer )
						{
							BlockPasteItem blockPasteItem = pasteItem as BlockPasteItem;
							if ( blockPasteItem == null ) continue;

							// This pass runs only after every block has been dropped, because a
							// companion's new cell may belong to a later item in the buffer. A
							// companion that was not moved is still found at its old address, as
							// set when the paste addresses were translated.
							CBlockBase pasteBlock = this._cells[blockPasteItem.BlockPasteAddress].Block;
							if ( pasteBlock.Type == BlockType.DoLoop )
							{
								((CDoLoopBlock)pasteBlock).LoopEndBlock = (CTwoDestinationBlock)this._cells[blockPasteItem.CompanionBlockPasteAddress].Block;
							}
							else if ( pasteBlock is CTwoDestinationBlock && blockPasteItem.CompanionBlockPasteAddress != BlockAddress.None )
							{
								((CTwoDestinationBlock)pasteBlock).DoLoopBlock = (CDoLoopBlock)this._cells[blockPasteItem.CompanionBlockPasteAddress].Block;
							}
						}

						// Go through list, fix up do drop/restore paste do loop block connections.
						foreach ( PasteItem pasteItem in this._project.PasteBuffer )
						{
							BlockPasteItem blockPasteItem = pasteItem as BlockPasteItem;
							if ( blockPasteItem == null ) continue;

							CBlockBase pasteBlock = this._cells[blockPasteItem.BlockPasteAddress].Block;
							// Loop connections are made in a separate pass, after both halves of
							// every Do Loop pair have been linked to each other in the pass above.
							if ( pasteBlock.Type == BlockType.DoLoop )
							{
								CTwoDestinationBlock loopEndBlock = ((CDoLoopBlock)pasteBlock).LoopEndBlock;
								if ( loopEndBlock != null )
								{
									bool BlockAlreadyHasDoLoop;
									Block_MakeLoopConnection( this._flowchart.OID, pasteBlock,
										loopEndBlock, loopEndBlock.ConnectionsSwapped, out BlockAlreadyHasDoLoop );
								}
							}
						}

						// Regenerate inner connections.  (Do /Restore...)
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Restore Inner Connections ***" );
						foreach ( PasteItem pasteItem in this._project.PasteBuffer )
						{
							ConnectionPasteItem connectionItem = pasteItem as ConnectionPasteItem;
							if ( connectionItem == null ) continue;

							BlockPasteItem pasteSourceBlock;

							pasteSourceBlock = this._project.PasteBuffer.FindBlockItem( connectionItem.SourceAddress, false );
							// The source is looked up by its original address and then read from
							// its new cell.
							LANTALOR.Net.Utilities.App.DebugAssert( pasteSourceBlock != null, "pasteSourceBlock != null" ); // Connections must come AFTER all blocks.
							CBlockBase pasteSourceBlock2 = this._cells[pasteSourceBlock.BlockPasteAddress].Block;

							Connection sourceConn = null;
							// Regenerate connection.
							if ( connectionItem.ConnectionType == ConnectionType.Out )
							{
								List<Connection> outConnections = pasteSourceBlock2.Connections;
								sourceConn = outConnections.Find( Connections.IsOutConnection );
							}
							else if ( connectionItem.ConnectionType == ConnectionType.Yes )
							{
								List<Connection> outConnections = pasteSourceBlock2.Connections;
								sourceConn = outConnections.Find( Connections.IsYes );
							}
							else if ( connectionItem.ConnectionType == ConnectionType.No )
							{
								List<Connection> outConnections = pasteSourceBlock2.Connections;
								sourceConn = outConnections.Find( Connections.IsNo );
							}
							else
							{
								throw new Exception( "FrmFlowChartEditor.CCP_Move: Invalid connection type in paste buffer!" );
							}

							// The connection is recorded before it is changed, so undo can return
							// it to its earlier state.
							this._recorder.RecordConnectionStep( RecorderStepActions.Change, pasteSourceBlock2, sourceConn );

							BlockPasteItem pasteDestBlock = this._project.PasteBuffer.FindBlockItem( connectionItem.DestAddress, true );
							if ( pasteDestBlock != null )
							{
								sourceConn.DestBlock = this._cells[pasteDestBlock.BlockPasteAddress].Block;
								sourceConn.DestAnchor = connectionItem.DestAnchor;

								if ( connectionItem.RouteList != null )
								{
									// Regenerate connector.
									this._inProcessLine = new List<Segment>();
									// The start point follows the same row rule as the
									// cross-border scan, counting from the block's new address.
									this._inProcessSegmentStart.Address = new BlockAddress( pasteSourceBlock.BlockPasteAddress );
									if ( sourceConn.SourceAnchor == Utilities.Anchor.BottomCenter )
										this._inProcessSegmentStart.Row += pasteSourceBlock2.Height - 1;
									else
										this._inProcessSegmentStart.Row += (pasteSourceBlock2.Height-1)/2;
									this._inProcessSegmentStart.Anchor = connectionItem.SourceAnchor;
									this._inProcessSegmentStart.Origin = true;

									// Pass init...
									foreach ( Directions direction in connectionItem.RouteList )
									{
										this._direction = direction;
										this.IPL_ExtendByOne(false,false,false,false,false);
										if ( this._iplError ) break;
									}
									if ( !this._iplError )
									{
										// Second pass...
										if ( connectionItem.LineType == LineType.DoLoop )
										{
											// LastConnectorID is the connector just built. A
											// Separate line, the return to a Do Loop, has all of
											// its segments retagged.
											foreach ( Segment seg in this._fceConnectors[this._fceConnectors.LastConnectorID] ) seg.Type = LineType.DoLoop;
										}

										this._recorder.RecordConnectorStep( RecorderStepActions.Create, this._fceConnectors.LastConnectorID, false );
									}
									else
									{
										// When a route cannot be rebuilt, the partial line is
										// discarded and the connection falls back to an Auto
										// anchor with no drawn connector.
										this.IPL_Reset();
										sourceConn.DestAnchor = Utilities.Anchor.None;
									}
								}
							}
							else
							{
								// Re-connect source block to destination block.
								pasteSourceBlock2.UpdateConnection( connectionItem.ConnectionType, sourceConn.DestBlock,
											  connectionItem.SourceAnchor, connectionItem.DestAnchor );
							}
						}

						// Update cross-boarder connections and place cross-boarder connectors...
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Update cross-boarder connections/connectors ***" );
						foreach ( ConnectionPasteItem connectionItem in crossBoarderConnections )
						{
							// Update connection...
							LANTALOR.Net.Utilities.App.DebugAssert( this._cells[connectionItem.SourceAddress] != null, "_Cells[connectionPasteItem.SourceAddress] != null" );
							CBlockBase sourceBlock = this._cells[connectionItem.SourceAddress].Block;
							LANTALOR.Net.Utilities.App.DebugAssert( sourceBlock != null, "sourceBlock != null" );
							LANTALOR.Net.Utilities.App.DebugAssert( this._cells[connectionItem.DestAddress] != null, "_Cells[connectionPasteItem.DestAddress] != null" );
							CBlockBase destBlock = this._cells[connectionItem.DestAddress].Block;
							LANTALOR.Net.Utilities.App.DebugAssert( destBlock != null, "sourceBlock != null" );

							Connection conn = sourceBlock.Connections.FindConnection( connectionItem.ConnectionType );
							LANTALOR.Net.Utilities.App.DebugAssert( conn != null, "connection != null" );
							conn.SourceAnchor = connectionItem.SourceAnchor;
							conn.DestAnchor = connectionItem.DestAnchor;
							conn.DestBlock = destBlock;
							conn.OneScanWait = connectionItem.OneScanWait;
							conn.DestAnchor = Utilities.Anchor.None;

							this._recorder.RecordConnectionStep( RecorderStepActions.Create, sourceBlock, conn );

							// Update connector...
							if ( connectionItem.RouteList != null )
							{
								// Routing may fail without adding a connector, so the count shows
								// whether anything needs to be recorded.
								int prevConnectorCount = this._fceConnectors.Count;

								BlockAddress startCellAddress = sourceBlock.Address;
								if ( conn.SourceAnchor == Utilities.Anchor.BottomCenter )
									startCellAddress.Row = startCellAddress.Row + sourceBlock.Height - 1;
								else if ( conn.SourceAnchor == Utilities.Anchor.BlockRight || conn.SourceAnchor == Utilities.Anchor.BlockRightBottom )
								{
									// This is a centered-block...
									startCellAddress.Row = startCellAddress.Row + (sourceBlock.Height-1)/2;
									// The source starts on the middle row. An even height anchors
									// Right and an odd height anchors Left. For example, height 2
									// at row 4 starts at row 4 on the Right, and height 3 at row 4
									// starts at row 5 on the Left.
									if ( sourceBlock.Height%2 == 0 ) conn.SourceAnchor = Utilities.Anchor.BlockRightBottom;
									else conn.SourceAnchor = Utilities.Anchor.BlockRight;
								}
								this.IPL_AutoRoute( new FlowChartPoint( startCellAddress, conn.SourceAnchor ),
												new FlowChartPoint( connectionItem.DestAddress, connectionItem.DestAnchor ),
												false, false, true, false );

								// Record step only if it really was routed...
								if ( this._fceConnectors.Count == prevConnectorCount + 1 ) this._recorder.RecordConnectorStep( RecorderStepActions.Create, this._fceConnectors.LastConnectorID, false );
							};
						}

						// Drop Pasted Notes...
						this._recorder.RecordNoOpStep( RecorderStepActions.NoOp, "*** Drop Notes ***" );
						foreach ( PasteItem pasteItem in this._project.PasteBuffer )
						{
							// Drop ALL the notes in the paste buffer.
							NotePasteItem notePasteItem = pasteItem as NotePasteItem;
							if ( notePasteItem == null ) continue;

							CNote newNote = new CNote();

							// Convert drop point to rectangle...
							float x2 = DrawingMetrics.CellSize.Width * this.FlowChartContainer.Zoom.sx;
							float y2 = DrawingMetrics.CellSize.Height * this.FlowChartContainer.Zoom.sy;
							RectangleF r = new RectangleF(
								new PointF( (notePasteItem.Address.Col - this.FlowChartContainer.HorizontalScrollBar.ColumnValue) * x2,
											(notePasteItem.Address.Row - this.FlowChartContainer.VerticalScrollBar.RowValue) * y2 ),
								new SizeF( x2, y2 ) );

							newNote.Address = new BlockAddress( notePasteItem.Address.Row + moveOffset.Row,
									notePasteItem.Address.Col + moveOffset.Col );
							newNote.ChangesMade = true;
							newNote.ID = -1L;
							newNote.Border = notePasteItem.Border;
							newNote.Alignment = notePasteItem.Alignment;
							newNote.Font = notePasteItem.Font;
							newNote.Text = notePasteItem.Text;

							newNote.LayoutRect.Height = notePasteItem.LayoutRect.Height;
							newNote.LayoutRect.Width = notePasteItem.LayoutRect.Width;

							// Position note at mouse position...
							newNote.LayoutRect.X = this._mouse.CellRelative.X;
							newNote.LayoutRect.Y = this._mouse.CellRelative.Y;
							// Notes are re-created with a fresh ID rather than restored like
							// blocks.
							newNote.ID = this._flowchart.GetNextNoteID();

							this._flowchart.Notes.Add( newNote );
							Cell noteCell = this._cells.GetCell( newNote.Address );
							if ( noteCell == null )
							{
								throw new Exception( "FrmFlowChartEditor.CCP_Move:  Internal Error - Tried to expand flowchart beyond product limits." );
							}

							// The note is keyed by its ID narrowed to Int32.
							noteCell.Notes.Add( (Int32)newNote.ID, this.Layout_Note( newNote ) );
							noteCell.NoteList.Add( newNote );

							this._recorder.RecordNoteStep( RecorderStepActions.Create, (Int32)newNote.ID, newNote );
						}

						// Stopping the recorder closes the single undo step that covers both the
						// delete and the paste.
						this._recorder.Stop();
						this.ValidateFlowchartEditorState( this._errors );

						LANTALOR.Net.Utilities.App.UnIndentEditEventsTrace();
						this.ResetCornersAndHopOvers();
						this.Invalidate( RedrawModes.All );
						this.EditMenuItemEnable( false, EditMenuItems.Cut | EditMenuItems.Copy );
						this._host.Status = FlowChart_Resources.Status_PasteComplete;

						return true;					
					}
			}
			finally
			{
				// The buffer is cleared on every exit, including early returns and thrown
				// exceptions.
				this._project.PasteBuffer.Clear();
			}
		}

		#endregion M : CCP_Move() : bool

		//=============================================================================================
		#region M : CCP_SerializeSelection() : void

		/// <summary>
		/// Copy selection into the PasteBuffer.
		/// </summary>
		private void CCP_SerializeSelection()
		{
			// The buffer is cleared first so it holds only the current selection.
			this._project.PasteBuffer.Clear();
			this._project.PasteBuffer.SourceFlowchart = this.Flowchart;

			// Add blocks to paste list.
			foreach ( BlockAddress BA in this._selection.BlockAddresses )
			{
				if ( this._cells[BA] != null && this._cells[BA].Block != null )
				{
					CBlockBase b = this._cells[BA].Block;
					BlockAddress sourceConnectorAddress = BlockAddress.None;

					// Add block...
					BlockPasteItem newPasteBlock = new BlockPasteItem( b );
					this._project.PasteBuffer.Add( newPasteBlock );

					foreach ( Connection c in b.Connections )
					{
						// YesNoSwapped is true whenever Yes leaves from any anchor other than
						// Bottom.
						if ( c.Type == ConnectionType.Yes )
							newPasteBlock.YesNoSwapped = !( c.SourceAnchor == Utilities.Anchor.BottomCenter );

						// Add connection...
						if ( c.DestBlock == null ) continue;

						BlockAddress startCellAddress = BA;
						RouteList routeList = null;
						LineType	lineType = LineType.Normal;

						// If routed...
						if ( c.DestAnchor != Utilities.Anchor.None )
						{
							// Get starting cell address for route and route list.
							int	fceConnectorID = this.CCP_FindConnectorID( BA, c.SourceAnchor );
							// A routed connection stores its connector's start cell, which can
							// differ from the block's root cell, along with its directions. An
							// Auto destination keeps no route.
							LANTALOR.Net.Utilities.App.DebugAssert( fceConnectorID != -1, "fceConnectorID != -1" );
							startCellAddress = _fceConnectors[fceConnectorID].StartCellAddress;
							routeList        = this.CCP_GetRoute( fceConnectorID );
						}

						// Determine type of line.
						lineType = LineType.Normal;
						CTwoDestinationBlock b2 = b as CTwoDestinationBlock;
						if ( b2 != null )
						{
							// A return to the owning Do Loop is drawn Separate. A block's own Left
							// connection back to itself is treated as a Do line.
							if ( b2.DoLoopBlock != null && b2.DoLoopBlock.Address == c.DestBlock.Address )
							{
								lineType = LineType.DoLoop;
							}
							else if ( c.DestBlock.Address == BA && c.SourceAnchor == Utilities.Anchor.BlockRight )
							{
								// We delayed considering this connection a "Do-Loop" until just now...
								lineType = LineType.LoopBack;
							}
						}

						// Create paste item...
						ConnectionPasteItem newPasteConnection =
							new ConnectionPasteItem( startCellAddress, c.DestBlock.Address, c.Type, lineType, c.SourceAnchor,
													 c.DestAnchor, c.OneScanWait, routeList );
						this._project.PasteBuffer.Add( newPasteConnection );
					}
				}
			}

			// Add notes to paste buffer.
			foreach ( Int64 noteID in _selection.NoteIDs )
			{
				CNote note = this._flowchart.FindNote( noteID );
				NotePasteItem newPasteNote = new NotePasteItem( note.Address, note.LayoutRect,
													note.Border, note.Alignment, note.Font, note.Text, noteID );
				this._project.PasteBuffer.Add( newPasteNote );
			}
		}

		#endregion M : CCP_SerializeSelection() : void

		#region M : CCP_FindConnectorIndex() : int

		/// <summary>
		/// Try to figure out which connector the block's connection drives.
		/// </summary>
		public int CCP_FindConnectorIndex( BlockAddress cellAddress, Anchor anchor )
		{
			Cell sourceCell = this._cells[cellAddress];
			Cell cell = null;
			if ( sourceCell.Block.Height > 1 )
			{
				// Only Bottom searches the last row. Every other anchor, Next included, searches
				// the middle row.
				if ( anchor == Utilities.Anchor.BottomCenter ) cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1),sourceCell.Address.Col];
				else cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1)/2,sourceCell.Address.Col];
			}
			else cell = sourceCell;

			// Go through the segment list and find the match...
			foreach ( Segment s in cell.Segments )
			{
				// The match is the origin segment that starts in this exact cell with the same
				// anchor.
				if ( s.Start.Origin && s.Start.Address == cell.Address && s.Start.Anchor == anchor )
				{
					// This returns the position in the connector collection, not the connector ID.
					// It returns -1 when no segment matches.
					int fceConnectorIndex = this._fceConnectors.IndexOfKey( s.ConnectorID );
					return fceConnectorIndex;
				}
			}

			return -1;
		}

		#endregion M : CCP_FindConnectorIndex() : int

		#region M : CCP_FindConnectorID() : int

		/// <summary>
		/// Try to figure out which connector the block's connection drives.
		/// </summary>
		public int CCP_FindConnectorID( BlockAddress cellAddress, Anchor anchor )
		{
			Cell sourceCell = this._cells[cellAddress];
			Cell cell = null;
			if ( sourceCell.Block.Height > 1 )
			{
				if ( anchor == Utilities.Anchor.BottomCenter ) cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1),sourceCell.Address.Col];
				else if ( anchor == Utilities.Anchor.BlockRight ) cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1)/2,sourceCell.Address.Col];
				else if ( anchor == Utilities.Anchor.BlockRightBottom ) cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1)/2,sourceCell.Address.Col];
				else cell = this._cells[sourceCell.Address.Row+(sourceCell.Block.Height-1)/2,sourceCell.Address.Col];
			}
			else cell = sourceCell;

			// Go through the segment list and find the match...
			foreach ( Segment s in cell.Segments )
			{
				if ( s.Start.Origin && s.Start.Address == cell.Address && s.Start.Anchor == anchor )
				{
					return s.ConnectorID;
				}
			}

			return -1;
		}

		#endregion M : CCP_FindConnectorID() : int

		#region M : CCP_GetRoute() : RouteList

		/// <summary>
		/// Get the route list for the specified connector number.
		/// </summary>
		/// <param name="connectorNumber">Connector number.</param>
		/// <returns>Route list or null if connectorNumber == -1</returns>
		private RouteList CCP_GetRoute( int connectorNumber )
		{
			// A value of -1 means no connector was found, so there is no route.
			if ( connectorNumber == -1 ) return null;
			LANTALOR.Net.Utilities.App.DebugAssert( this._fceConnectors.ContainsKey( connectorNumber ), "_Connectors.ContainsKey(connectorNumber)" );
			// When assertions are off, an unknown connector still yields null instead of throwing.
			if ( !this._fceConnectors.ContainsKey( connectorNumber ) ) return null;

			// The route is the segment directions in order, replayed cell by cell when connections
			// are restored.
			RouteList routeList = new RouteList();

			// Read list from _Connectors.
			foreach ( Segment seg in _fceConnectors[connectorNumber] ) 
				routeList.Add( seg.Direction );

			return routeList;
		}

		#endregion M : CCP_GetRoute() : RouteList

		#region M : CCP_GetTopLeftPasteCorner() : BlockAddress

		/// <summary>
		/// Return smallest row and smallest col present in paste buffer.
		/// </summary>
		/// <returns>Smallest row and smallest col present in paste buffer.</returns>
		private BlockAddress CCP_GetTopLeftPasteCorner()
		{
			// The seed is larger than any valid index, so an empty buffer returns the row and
			// column counts unchanged.
			BlockAddress ret = new BlockAddress( FlowChartContainer.NumberOfRows, FlowChartContainer.NumberOfCols );

			foreach ( PasteItem pasteItem in this._project.PasteBuffer )
			{
				switch ( pasteItem.ItemType )
				{
				case FlowChartObjectTypes.Block:
					ret.Row = Math.Min( ret.Row, ((BlockPasteItem)pasteItem).BlockAddress.Row );
					ret.Col = Math.Min( ret.Col, ((BlockPasteItem)pasteItem).BlockAddress.Col );
					break;
				case FlowChartObjectTypes.Connection:
					// Connections count by their source address, which may be a connector's start
					// cell rather than a root cell.
					ret.Row = Math.Min( ret.Row, ((ConnectionPasteItem)pasteItem).SourceAddress.Row );
					ret.Col = Math.Min( ret.Col, ((ConnectionPasteItem)pasteItem).SourceAddress.Col );
					break;
				case FlowChartObjectTypes.Note:
					ret.Row = Math.Min( ret.Row, ((NotePasteItem)pasteItem).Address.Row );
					ret.Col = Math.Min( ret.Col, ((NotePasteItem)pasteItem).Address.Col );
					break;
				}
			}
			
			return ret;
		}

		#endregion M : CCP_GetTopLeftPasteCorner() : BlockAddress

	}
}
