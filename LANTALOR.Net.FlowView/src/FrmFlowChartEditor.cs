/*
 * Implements cut, copy and paste of flowchart content through the project's shared paste buffer.
 * Cut and copy both serialize the current selection into that buffer first. Paste re-bases the
 * buffered blocks onto the mouse cell and checks the block limit, the grid bounds, each block's
 * drop site, each connector's route and the do-loop rules. Only if every check passes does it open
 * one undo recording. Inside it, paste creates blocks, then loop links, then connections, then
 * notes, so later passes can look up the blocks made earlier by their paste address.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;

namespace LANTALOR.Net.FlowView {
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase {
		private List<List<Segment>> _linesList;
		private List<Segment> _lineSegmentsList;
		private PrintInfo _printInfo;
		private FrmFlowChartEditor _FCE;
		private FCE_Draw _draw;
		/// <summary>
		/// Paste fills this with the addresses of the newly pasted blocks so the data-offset step
		/// can act on them, then clears it again.
		/// </summary>
		private Selections _selection;
		public CallChainList CallChainList;
		public List<int> DebugContext;
		public bool DebugContextChanged;
		private MenuStrip MenuMain;
		private ToolStripMenuItem mnuFile;
		private ToolStripMenuItem mnuView;
		private Panel ColSelectorPnl;
		private Panel RowSelectorPnl;
		private ImageList RowColSelectorImages;
		private ImageList BlockContextMenuImages;
		/// <summary>
		/// Its row and column counts set the limits that paste checks against, and the grid is
		/// grown through the cell array when pasted blocks land near the bottom.
		/// </summary>
		internal ChartContainerControl FlowChartContainer;
		private ToolStripMenuItem mnuEdit;
		private ToolStripMenuItem mnuEditGoto;
		private ToolStripMenuItem mnuViewZoom;
		private ToolStripMenuItem mnuViewZoom200;
		private ToolStripMenuItem mnuViewZoom190;
		private ToolStripMenuItem mnuViewZoom180;
		private ToolStripMenuItem mnuViewZoom175;
		private ToolStripMenuItem mnuViewZoom170;
		private ToolStripMenuItem mnuViewZoom160;
		private ToolStripMenuItem mnuViewZoom150;
		private ToolStripMenuItem mnuViewZoom140;
		private ToolStripMenuItem mnuViewZoom130;
		private ToolStripMenuItem mnuViewZoom125;
		private ToolStripMenuItem mnuViewZoom120;
		private ToolStripMenuItem mnuViewZoom110;
		private ToolStripMenuItem mnuViewZoom100;
		private ToolStripMenuItem mnuViewZoom75;
		private ToolStripMenuItem mnuViewZoom50;
		private ToolStripMenuItem mnuViewZoom25;
		private ToolStripMenuItem mnuEditUnDo;
		private ToolStripMenuItem mnuViewComments;
		private ToolStripMenuItem mnuEditReDo;
		private ImageList CellContextMenuImages;
		private ToolStripMenuItem mnuFileSave;
		private ToolStripSeparator mnuEditSep1;
		private ToolStripMenuItem mnuEditCut;
		private ToolStripMenuItem mnuEditCopy;
		private ToolStripMenuItem mnuEditPaste;
		private ToolStripMenuItem mnuEditDelete;
		private ToolStripSeparator mnuEditSep2;
		private ToolStripSeparator mnuViewSep1;
		private ToolStripMenuItem mnuFileClose;
		private ToolStripMenuItem mnuViewNotes;
		private ToolStripMenuItem mnuFilePrint;
		private ToolStripMenuItem mnuFilePrintPreview;
		private ToolStripMenuItem mnuEditFindDataItem;
		private ToolStripMenuItem mnuEditOffsetDataItems;
		private ToolStripMenuItem mnuFileSaveAs;
		private ToolStripMenuItem mnuViewRefresh;

		/// <summary>
		/// Serializes before deleting, so the removed content is already in the paste buffer; the
		/// delete is recorded as a cut operation.
		/// </summary>
		void CCP_Cut() {
			CCP_SerializeSelection();
			Selection_Delete(EditOpTypes.Cut, true, true);
		}

		/// <summary>
		/// Unlike cut, nothing is deleted; the buffer is filled from the selection first, and then
		/// the copy-specific error text is passed to Selection_RemovePermanentBlocks.
		/// </summary>
		void CCP_Copy() {
			CCP_SerializeSelection();
			Selection_RemovePermanentBlocks(FlowChart_Resources.Error_Copy_SelectionHasPermanentBlock);
		}

		/// <summary>
		/// Returns true only after every check passes and all items are created. Otherwise all
		/// collected failure reasons are shown in one warning box and false is returned; the
		/// edit-event trace is indented on entry and unindented on both exits.
		/// </summary>
		bool CCP_Paste() {
			LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.PasteEvent, LANTALOR.Net.Utilities.App.BuildString("CCP_Paste in flowchart '", _flowchart.Name, "'!"));
			LANTALOR.Net.Utilities.App.IndentEditEventsTrace();
			int pasteBlockCount = 0;
			int pasteConnectorCount = 0;
			int pasteNoteCount = 0;

			StringBuilder pasteFailReasonSB = new StringBuilder();
			// The bounding rectangle and top-left corner are taken from the buffer's original
			// addresses, before any paste address is assigned.
			Rectangle pasteBoundingRect = CCP_GetExtentOfPasteBuffer();

			BlockAddress pasteTopLeftCornerAddr = CCP_GetTopLeftPasteCorner();
			int pasteBlocks = 0;
			// Blocks are counted up front so the per-chart block limit can be tested before
			// anything is created.
			foreach (PasteItem pItem in _project.PasteBuffer) {
				if (pItem.ItemType == FlowChartObjectTypes.Block) {
					pasteBlocks++;
				}
			}
			int preHighBlockNumber = _flowchart.GetHighestBlockNumber();
			// The limit test is skipped when the highest block number equals 1000000; otherwise,
			// with a highest number of 95, 6 pasted blocks and a limit of 100, 101 >= 100 and the
			// paste fails.
			if (preHighBlockNumber != 1000000 && (preHighBlockNumber + pasteBlocks) >= App.Product.MaxBlocksPerChart) {
				pasteFailReasonSB.AppendFormat(FlowChart_Resources.Error_BlockCountExceeded_Flowchart, LANTALOR.Net.Utilities.App.Product.MaxBlocksPerChart);
			}
			else {
				LANTALOR.Net.Utilities.App.DebugAssert(pasteFailReasonSB.Length == 0, "");
				// Example: mouse at row 10, col 5 and buffer corner at row 2, col 1 give a delta
				// of (8, 4), so a block stored at (3, 2) is pasted at (11, 6).
				BlockAddress adjustPasteDelta = new BlockAddress(_mouse.Row - pasteTopLeftCornerAddr.Row, _mouse.Col - pasteTopLeftCornerAddr.Col);
				// Adjust the block addresses within the paste buffer items - this saves adjusting the addresses
				// of the actual blocks, connections and notes within the paste buffer block itself.
				foreach (PasteItem pItem in _project.PasteBuffer) {
					// only blocks need paste addresses to be adjusted
					if (!(pItem is BlockPasteItem bpItem)) continue;
					else {
						bpItem.BlockPasteAddress = new BlockAddress(bpItem.BlockAddress.Row + adjustPasteDelta.Row, bpItem.BlockAddress.Col + adjustPasteDelta.Col);
						// A companion that is also in the buffer moves by the same delta; one
						// outside the buffer keeps its original address.
						if (_project.PasteBuffer.HasBlock(bpItem.CompanionBlockAddress, false)) {
							bpItem.CompanionBlockPasteAddress = new BlockAddress(bpItem.CompanionBlockAddress.Row + adjustPasteDelta.Row, bpItem.CompanionBlockAddress.Col + adjustPasteDelta.Col);
						}
						else {
							bpItem.CompanionBlockPasteAddress = new BlockAddress(bpItem.CompanionBlockAddress);
						}
					}
				}
				// With a delta row of 8 and a bounding Bottom of 45 against 50 maximum rows, 53 >
				// 49 rejects the paste; the left and top edges must not go below zero.
				if (adjustPasteDelta.Row + pasteBoundingRect.Top < 0 ||
					adjustPasteDelta.Row + pasteBoundingRect.Bottom > App.Product.MaxNumberRows - 1 ||
					adjustPasteDelta.Col + pasteBoundingRect.Left < 0 ||
					adjustPasteDelta.Col + pasteBoundingRect.Right > FlowChartContainer.NumberOfCols - 1) {
					pasteFailReasonSB.AppendFormat(FlowChart_Resources.CCP_CantMoveReason5);
					pasteFailReasonSB.Append(Environment.NewLine);
				}

				// Test each block and connection
				if (pasteFailReasonSB.Length <= 0) {
					foreach (PasteItem pItem in _project.PasteBuffer) {
						switch (pItem.ItemType) {
							case FlowChartObjectTypes.Block:
								CCP_TestBlockDropability(EditOpTypes.Paste, (BlockPasteItem) pItem, null, pasteFailReasonSB);
								break;
							case FlowChartObjectTypes.Connection:
								CCP_TestForConnectorRoutability(EditOpTypes.Paste, (ConnectionPasteItem) pItem, pasteFailReasonSB);
								break;
						}
					}

					if (pasteFailReasonSB.Length <= 0) {
						// Do-loop rules are checked only once each block and connector has passed
						// its own test.
						CCP_TestDoLoopRules(EditOpTypes.Paste, pasteFailReasonSB, null);
						if (pasteFailReasonSB.Length <= 0) {
							// all tests passed, gather undo descriptions for undo submenu
							_project.PasteBuffer.PasteItemsCount(ref pasteBlockCount, ref pasteConnectorCount, ref pasteNoteCount);
							string undoDesc;
							// Example: 2 blocks and no notes give the plural block text; 1 block
							// plus 1 note falls through to the generic selection text.
							if (pasteBlockCount == 1 && pasteNoteCount == 0) undoDesc = FlowChart_Resources.UnDo_Item_Block;
							else if (pasteBlockCount > 1 && pasteNoteCount == 0) undoDesc = FlowChart_Resources.UnDo_Item_Blocks;
							else if (pasteBlockCount == 0 && pasteNoteCount == 1) undoDesc = FlowChart_Resources.UnDo_Item_Note;
							else if (pasteBlockCount == 0 && pasteNoteCount > 1) undoDesc = FlowChart_Resources.UnDo_Item_Notes;
							else undoDesc = FlowChart_Resources.UnDo_Item_Selection;
							// Recording starts only after all tests pass, so a rejected paste
							// leaves no undo entry; every create step below belongs to this one
							// operation until Stop.
							_recorder.Start(RecorderOperationTypes.Paste, undoDesc);
							// Create the pasted blocks
							foreach (PasteItem pItem in _project.PasteBuffer) {
								if (!(pItem is BlockPasteItem bPItem)) continue;
								// Make sure the cells will fit into this flowchart.  The user might have
								// clicked to set the paste position near the bottom of the design area so
								// we might have to expand the design area.
								Cell destCell = _cells.GetCell(bPItem.BlockPasteAddress);
								if (destCell == null) throw new System.Exception("FrmFlowChartEditor.CCP_Paste:  Internal Error - Tried to expand flowchart beyond product limits.");
								// Example: with 40 rows, a block at row 38 grows the grid to 42
								// rows, capped at the product's maximum row count.
								if (bPItem.BlockPasteAddress.Row >= (FlowChartContainer.NumberOfRows - 2)) {
									if (!_cells.ExpandArray(Math.Min(FlowChartContainer.NumberOfRows + 2, App.Product.MaxNumberRows), FlowChartContainer.NumberOfCols)) throw new System.Exception("FrmFlowChartEditor.CCP_Paste: Internal Error - Tried to expand flowchart beyond product limits."); ;
								}
								// Create the block
								BlockAddress pasteAt = bPItem.BlockPasteAddress;
								CBlockBase destBlock = _flowchart.CreateNewBlock(bPItem.BlockType);
								switch (destBlock.Type) {
									// The reference after the opening parenthesis is rebuilt as an
									// OID with this flowchart's chart ID and the new block's ID,
									// and its hex value replaces the old text.
									case BlockType.Message:
										destBlock.ExpressionString = bPItem.ExpressionString;

										string tmpS = destBlock.ExpressionString;
										int i = tmpS.IndexOf("(");
										int j = tmpS.IndexOf(',');

										string oldReference = tmpS.Substring(i + 2, j - i - 2); // "2" to skip opening quote...each ref ends with comma

										COID pasteOID = new COID(oldReference, COID.OIDType.DALSALIA);
										pasteOID = pasteOID.SetChartID(destBlock.Flowchart.OID.ChartID);
										pasteOID = pasteOID.SetIndex(destBlock.OID.ID);

										destBlock.ExpressionString = tmpS.Replace(oldReference, pasteOID.HexValue); ;
										break;
									case BlockType.PID:
										// The tag name between the parentheses of the new block's
										// expression replaces the text in the pasted expression
										// that runs from the opening parenthesis to the second
										// comma; the PID map is then refreshed.
										string s = destBlock.ExpressionString;
										int beginIndex = s.IndexOf('(') + 1;
										int endIndex = s.IndexOf(')');
										string sTagName = s.Substring(beginIndex, endIndex - beginIndex);

										string defFile = bPItem.ExpressionString;
										beginIndex = defFile.IndexOf('(') + 1;
										int commaIndex = defFile.IndexOf(',');
										endIndex = defFile.IndexOf(',', commaIndex + 1);
										string sOldTagName = defFile.Substring(beginIndex, endIndex - beginIndex);
										destBlock.ExpressionString = defFile.Replace(sOldTagName, sTagName);

										_flowchart.UpdatePIDMap();
										break;
									default:
										destBlock.ExpressionString = bPItem.ExpressionString;
										break;
								}
								// Address and auxiliary info are set before parsing and text
								// update, so both see the final placement.
								destBlock.Address = pasteAt;
								destBlock.AuxInfo = bPItem.AuxInfo;
								destBlock.ParseExpressionString();
								destBlock.UpdateBlockText();

								_flowchart.AddBlock(destBlock, false);
								// A pasted SQL block gets a new GUID in braces format instead of
								// the source block's value.
								if (destBlock is CSQLBlock sBlock)
								{
									sBlock.AuxInfo = destBlock.AuxInfo;
									sBlock.GUID = Guid.NewGuid().ToString("B");
								}
								// make sure the cells record Yes/No connection overrides set by source flowchart blocks
								if (bPItem.YesNoSwapped) _host.BlockSwapYesNo((CTwoDestinationBlock) destBlock, true);
								if (destBlock.Description != "" || destBlock.ExpressionString != "") destBlock.UpdateBlockText();
								// The top cell is the root; a taller block also claims the cells
								// below it in the same column.
								_cells[pasteAt].Block = destBlock;
								_cells[pasteAt].IsRootCell = true;
								if (destBlock.Height > 1) {
									// Example: a height-3 block at row 11 marks rows 12 and 13 as
									// non-root cells whose RootCell is the cell at row 11.
									for (int i = 1; i < destBlock.Height; i++) {
										Cell cChild = _cells[pasteAt.Row + i, pasteAt.Col];
										if (cChild == null) cChild = new Cell(pasteAt.Row + i, pasteAt.Col);
										cChild.Block = destBlock;

										cChild.RootCell = _cells[pasteAt];
										cChild.IsRootCell = false;
									}
								}

								//set the location of the text in the newly created cell
								Layout_CellText(_cells[bPItem.BlockPasteAddress], bPItem.Height);

								// Here for undo purposes...
								_recorder.RecordBlockStep(RecorderStepActions.Create, destBlock);
							}
							// Create the connection references for loops first...
							foreach (PasteItem pItem in _project.PasteBuffer) {
								if (!(pItem is BlockPasteItem bPItem)) continue;
								if (bPItem.BlockType == BlockType.DoLoop) {
									((CDoLoopBlock)_cells[bPItem.BlockPasteAddress].Block).LoopEndBlock = (CTwoDestinationBlock) _cells[bPItem.CompanionBlockPasteAddress].Block;
								}
								if (bPItem.BlockType == BlockType.Compare || bPItem.BlockType == BlockType.Decision) {
									// A Compare or Decision block with no companion address is
									// left without a do-loop link.
									if (bPItem.CompanionBlockPasteAddress != BlockAddress.None) {
										switch (bPItem.BlockType) {
											case BlockType.Compare:
												((CCompareBlock)_cells[bPItem.BlockPasteAddress].Block).DoLoopBlock = (CDoLoopBlock) _cells[bPItem.CompanionBlockPasteAddress].Block;
												break;
											case BlockType.Decision:
												((CDecisionBlock)_cells[bPItem.BlockPasteAddress].Block).DoLoopBlock = (CDoLoopBlock) _cells[bPItem.CompanionBlockPasteAddress].Block;
												break;
										}
									}
								}
							}
							// Now update the connection references for loops...
							foreach (PasteItem pItem in _project.PasteBuffer) {
								if (!(pItem is BlockPasteItem bPItem)) continue;
								CBlockBase block = _cells[bPItem.BlockPasteAddress].Block;
								if (block.Type != BlockType.DoLoop) continue;
								CTwoDestinationBlock endBlock = ((CDoLoopBlock)block).LoopEndBlock;
								if (endBlock == null) continue;
								Block_MakeLoopConnection(_flowchart.OID, block, endBlock, endBlock.ConnectionsSwapped, out var success);
							}
							// Create the connections
							foreach (PasteItem pItem in _project.PasteBuffer) {
								if (!(pItem is ConnectionPasteItem cPItem)) continue;
								BlockPasteItem sourceBPI = _project.PasteBuffer.FindBlockItem(cPItem.SourceAddress, false);
								App.DebugAssert(sourceBPI != null, "sourceBPI != null");
								CBlockBase sourceBlock = _cells[sourceBPI.BlockPasteAddress].Block;

								BlockPasteItem destBPI = _project.PasteBuffer.FindBlockItem(cPItem.DestAddress, true);
								CBlockBase destBlock;
								Anchor AnchorType = cPItem.DestAnchor;
								// Both lookups use FindBlockItem; the destination lookup passes
								// true where the source lookup passes false.
								if (destBPI != null) {
									destBlock = _cells[destBPI.BlockPasteAddress].Block;
									AnchorType = cPItem.DestAnchor;
								}
								else {
									// When the destination is outside the buffer, the anchor is
									// cleared; only when pasting into the source flowchart is the
									// block at the original destination address used, otherwise
									// the connection gets a null destination.
									destBlock = null;
									AnchorType = Utilities.Anchor.None;
									if (_project.PasteBuffer.SourceFlowchart == this.Flowchart) {
										destBlock = _cells[cPItem.DestAddress].Block;
									}
								}
								sourceBlock.UpdateConnection(cPItem.ConnectionType, destBlock, cPItem.SourceAnchor, AnchorType);
								// A route is replayed only when both ends were pasted and a route
								// was stored.
								if (destBPI != null && cPItem.RouteList != null) {
									_inProcessLine = new List<Segment>();
									// Example: a block of height 3 starts the line at offset 2
									// when anchored BottomCenter, otherwise at (3 - 1) / 2 = 1.
									int sourceOffset = cPItem.SourceAnchor == Utilities.Anchor.BottomCenter ? sourceBlock.Height - 1 : (sourceBlock.Height - 1) / 2;
									_inProcessSegmentStart.Address = new BlockAddress(sourceBPI.BlockPasteAddress.Row + sourceOffset, sourceBPI.BlockPasteAddress.Col);
									_inProcessSegmentStart.Anchor = cPItem.SourceAnchor;
									_inProcessSegmentStart.Origin = true;

									// Each stored direction extends the in-process line by one
									// cell, rebuilding the original route from the new start.
									foreach (Directions d in cPItem.RouteList) {
										_direction = d;
										IPL_ExtendByOne(false, false, false, false, false);
										App.DebugAssert(!_iplError, "!_IPLError");
									}
									// Segments of the connector just created are marked as do-loop
									// lines when the source line was one.
									if (cPItem.LineType == LineType.DoLoop) {
										foreach (Segment seg in _fceConnectors[_fceConnectors.LastConnectorID]) {
											seg.Type = LineType.DoLoop;
										}
									}
									_recorder.RecordConnectorStep(RecorderStepActions.Create, _fceConnectors.LastConnectorID, false);
								}
							}
							// Create the notes
							foreach (PasteItem pItem in _project.PasteBuffer) {
								if (!(pItem is NotePasteItem nPItem)) continue;
								CNote note = _flowchart.CreateNewNote();
								// Notes have no stored paste address, so the same delta is applied
								// here directly.
								note.Address = new BlockAddress(nPItem.Address.Row + adjustPasteDelta.Row, nPItem.Address.Col + adjustPasteDelta.Col);
								note.ChangesMade = true;
								note.Border = nPItem.Border;
								note.Alignment = nPItem.Alignment;
								note.Font = nPItem.Font;
								note.Text = nPItem.Text;
								note.LayoutRect = nPItem.LayoutRect;
								Cell cell = _cells.GetCell(note.Address);
								if (cell == null) {
									throw new System.Exception("FrmFlowChartEditor.CCP_Paste:  Internal Error - Tried to expand flowchart beyond product limits.");
								}
								// The note is registered in its cell by ID together with its
								// computed layout.
								cell.Notes.Add((int)note.ID, Layout_Note(note));
								// Here for undo purposes...
								_recorder.RecordNoteStep(RecorderStepActions.Create, (int)note.ID, note);
							}

							// For an offset paste, the new blocks are selected only long enough
							// for the data-offset edit to act on them.
							if (_pastingWithOffset) {
								Selection_Clear();
								// after pasting blocks we select them then offset
								foreach (PasteItem pItem in _project.PasteBuffer) {
									if (!(pItem is BlockPasteItem bPItem)) continue;
									_selection.BlockAddresses.Add(bPItem.BlockPasteAddress);
								}
								_host.EditDataOffsetItems();
								_pastingWithOffset = false;
								Selection_Clear();
							}
							// Called on both the success and failure paths, so the buffer always
							// leaves this method with its paste addresses reset.
							_project.PasteBuffer.ResetPasteAddresses();
							_recorder.Stop();
							// Corners and hop-overs are recomputed because the new connectors may
							// cross existing lines.
							ResetCornersAndHopOvers();
							Invalidate(RedrawModes.All);
							EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);
							_host.Status = FlowChart_Resources.Status_PasteComplete;
							ValidateFlowchartEditorState(_errors);
							LANTALOR.Net.Utilities.App.UnIndentEditEventsTrace();

							return true;
						}
					}
				}
			}

			_project.PasteBuffer.ResetPasteAddresses();

			// Reasons are newline-terminated; the last newline is trimmed so the message box shows
			// no blank trailing line.
			if (pasteFailReasonSB.ToString().EndsWith(Environment.NewLine)) {
				pasteFailReasonSB.Length = pasteFailReasonSB.Length - Environment.NewLine.Length;
			}
			MessageBox.Show(FlowChart_Resources.CCP_CantPasteHeader + Environment.NewLine + pasteFailReasonSB.ToString(), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Resets the in-process line, grid mode and cursor so a failed paste leaves the editor
			// in normal drawing mode.
			_inProcessSegmentStart = new SegmentPoint();
			_inProcessSegmentStart.Anchor = Utilities.Anchor.None;
			_inProcessLine = new List<Segment>();
			_gridMode = GridModes.Drawing;
			_cursorType = CursorTypes.Default;
			this.Cursor = Cursors.Default;
			ValidateFlowchartEditorState(_errors);
			LANTALOR.Net.Utilities.App.UnIndentEditEventsTrace();

			return false;
		}
	}
}
