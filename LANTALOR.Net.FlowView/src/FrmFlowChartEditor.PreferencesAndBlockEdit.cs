/*
 * Loads project preferences into the shared drawing cache of pens, brushes, fonts and fill colors,
 * and into the editor's view flags, by moving the one Preferences object between key prefixes. It
 * then reports the selected blocks by their IDs and runs the block menu commands. Block_Edit
 * snapshots a block and its outgoing connectors before the host's edit dialog, reroutes any
 * destination the dialog changed, and records undo steps only when something differs. The
 * remaining handlers swap Yes/No branches, replace a DoLoop terminator and rewire its incoming
 * links, open a sub-chart named in a Call block, delete a connector through the selection, and
 * pick a text layout by connection count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
	/// <summary>
	/// Summary description for FrmFlowChartEditor.
	/// </summary>
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
	{
		#region attributes
		#region accessors

		/// <summary>
		/// Sets the preferences.
		/// </summary>
		public void SetPreferences()
		{
			//-----------------------------------
			// read in the preferencess
			//-----------------------------------
			Preferences	prefs	= App.Preferences[PrefType.Project];
			// The Prefix set here decides which keys the lookups below resolve. It is changed
			// several times further down, and the shared object is left with the FlowChart prefix
			// set at the end.
			prefs.Prefix			= _preferencesPrefix;
			// Errors left over from earlier reads are cleared before this pass's lookups.
			prefs.Errors.Clear();

			//-----------------------------------

			if (_drawingCache.DesignerBrush != null)
				_drawingCache.DesignerBrush.Dispose();
			// The old brush was disposed just above before this replacement. The same
			// dispose-then-create step recurs for the pens and brushes below, so calling
			// SetPreferences again releases the GDI objects from the previous call.
			_drawingCache.DesignerBrush		= new SolidBrush(prefs.Color("BackColor"));
			// The chart control's background uses the same BackColor as the designer brush.
			FlowChartContainer.FlowChart.BackColor	= prefs.Color("BackColor");

			//----
			if (_drawingCache.DesignerSelectedBrush != null)
				_drawingCache.DesignerSelectedBrush.Dispose();
			// Alpha 50 of 255 keeps about a fifth of the color's strength, so the selection fill
			// stays translucent over the blocks.
			Color	nextColor	= Color.FromArgb(50, prefs.Color("BackColorSelected"));
			_drawingCache.DesignerSelectedBrush	= new SolidBrush(nextColor);

			//----
			Color	hotSpotInColor		= prefs.Color("HotSpotInColor");
			if (_drawingCache.HotSpotInBrush != null)
				_drawingCache.HotSpotInBrush.Dispose();
			// Each hot spot kind uses one color for both its fill brush and its 2-pixel pen.
			_drawingCache.HotSpotInBrush	= new SolidBrush(hotSpotInColor);
			if (_drawingCache.HotSpotInPen != null)
				_drawingCache.HotSpotInPen.Dispose();
			_drawingCache.HotSpotInPen		= new Pen(hotSpotInColor, 2f);

			//----
			Color	hotSpotOutColor		= prefs.Color("HotSpotOutColor");
			if (_drawingCache.HotSpotOutBrush != null)
				_drawingCache.HotSpotOutBrush.Dispose();
			_drawingCache.HotSpotOutBrush	= new SolidBrush(hotSpotOutColor);
			if (_drawingCache.HotSpotOutPen != null)
				_drawingCache.HotSpotOutPen.Dispose();
			_drawingCache.HotSpotOutPen		= new Pen(hotSpotOutColor, 2f);

			//----
			if (_drawingCache.BlockEdgePen != null)
				_drawingCache.BlockEdgePen.Dispose();
			// Block outlines are 3 pixels wide, and the round join keeps their corners from
			// drawing sharp spikes.
			_drawingCache.BlockEdgePen			= new Pen(prefs.Color("BlockBorder"), 3f);
			_drawingCache.BlockEdgePen.LineJoin	= System.Drawing.Drawing2D.LineJoin.Round;

			//----
			if (_drawingCache.GridPen != null)
				_drawingCache.GridPen.Dispose();
			_drawingCache.GridPen			= new Pen(prefs.Color("GridLinesColor"), 1f);

			//----
			if (_drawingCache.SegmentAnchorPen != null)
				_drawingCache.SegmentAnchorPen.Dispose();
			// Alpha 127 makes segment anchors roughly half transparent.
			nextColor	= Color.FromArgb(127, prefs.Color("SegmentAnchorColor"));
			_drawingCache.SegmentAnchorPen	= new Pen(nextColor, 1f);
			//----
			if (_drawingCache.LinePen != null)
				_drawingCache.LinePen.Dispose();
			_drawingCache.LinePen			= new Pen(prefs.Color("ConnectingLinesColor"), 3f);
			_drawingCache.LinePen.LineJoin	= System.Drawing.Drawing2D.LineJoin.Round;

			// Arrows reuse the connecting-line color at alpha 150 with a 1-pixel pen.
			nextColor			= Color.FromArgb(150, prefs.Color("ConnectingLinesColor"));
			_drawingCache.ArrowPen		= new Pen(nextColor,1f);
			//----
			if (_drawingCache.LineBrush != null)
				_drawingCache.LineBrush.Dispose();
			_drawingCache.LineBrush			= new SolidBrush(prefs.Color("ConnectingLinesColor"));
			//----
			if (_drawingCache.LinePenSelected != null)
				_drawingCache.LinePenSelected.Dispose();
			_drawingCache.LinePenSelected	= new Pen(prefs.Color("ConnectingLinesSelectedColor"), 3f);
			_drawingCache.LinePenSelected.LineJoin	= System.Drawing.Drawing2D.LineJoin.Round;
			//----
			if (_drawingCache.InProcessLinePen != null)
				_drawingCache.InProcessLinePen.Dispose();
			_drawingCache.InProcessLinePen	= new Pen(prefs.Color("InProcessLineColor"), 3f);
			//----
			if (_drawingCache.InProcessMouseLinePen != null)
				_drawingCache.InProcessMouseLinePen.Dispose();
			_drawingCache.InProcessMouseLinePen	= new Pen(prefs.Color("InProcessMouseLineColor"), 3f);
			//----
			if (_drawingCache.DoLoopLinePen != null)
				_drawingCache.DoLoopLinePen.Dispose();
			_drawingCache.DoLoopLinePen		= new Pen(prefs.Color("DoLoopLinesColor"), 3f);
			//----
			if (_drawingCache.DoLoopLineBrush != null)
				_drawingCache.DoLoopLineBrush.Dispose();
			_drawingCache.DoLoopLineBrush	= new SolidBrush(prefs.Color("DoLoopLinesColor"));
			//----
			//Font stuff - Different style of using fonts
			//----
			if (_drawingCache.BlockHandlesBrush != null)
				_drawingCache.BlockHandlesBrush.Dispose();
			// The handle color is taken from BlockEdgePen, so that pen must be rebuilt above
			// before this line runs.
			_drawingCache.BlockHandlesBrush		= new SolidBrush(_drawingCache.BlockEdgePen.Color);

			//----
			if (_drawingCache.BlockTextBrush != null)
				_drawingCache.BlockTextBrush.Dispose();
			_drawingCache.BlockTextBrush		= new SolidBrush(prefs.Color("BlockTextColor"));
			// BlockText keeps the same text color as a plain Color, next to its brush.
			_drawingCache.BlockText				= _drawingCache.BlockTextBrush.Color;
			_drawingCache.BlockSelectedText		= prefs.Color("BlockSelectedTextColor");

			//----
			if (_drawingCache.BlockFillBrush != null)
				_drawingCache.BlockFillBrush.Dispose();
			// The generic fill brush is always white. Per-type and selected fill colors are stored
			// as plain colors instead.
			_drawingCache.BlockFillBrush		= new SolidBrush(Color.White);
			_drawingCache.BlockTitleDescFont	= prefs.Font("BlockTitleFont");	
			//block font size stuff
			_drawingCache.BlockDescItalicFont	= new Font(_drawingCache.BlockTitleDescFont.FontFamily, 
				_drawingCache.BlockTitleDescFont.SizeInPoints, FontStyle.Italic);
			_drawingCache.BlockInsideTextFont	= prefs.Font("BlockInsideTextFont");
			_drawingCache.BlockOutsideTextFont	= prefs.Font("BlockOutsideTextFont");
			_drawingCache.BlockNumberFont		= prefs.Font("BlockNumberFont");
			_drawingCache.SelectedBlockFill		= prefs.Color("BlockSelectedColor");
			//----

			prefs.Prefix						= "LantaLor.FlowChart.Blocks";
			// Under the Blocks prefix, each block type has its own fill color key of the form
			// Type.FillColor.
			_drawingCache.CalculateBlockFill	= prefs.Color("Calculate.FillColor");
			_drawingCache.CallBlockFill			= prefs.Color("Call.FillColor");
			_drawingCache.ControlBlockFill		= prefs.Color("Control.FillColor");
			_drawingCache.CommBlockFill			= prefs.Color("Comm.FillColor");
			_drawingCache.CompareBlockFill		= prefs.Color("Compare.FillColor");
			_drawingCache.DecisionBlockFill		= prefs.Color("Decision.FillColor");
			_drawingCache.DoLoopBlockFill		= prefs.Color("DoLoop.FillColor");
			_drawingCache.EnableBlockFill		= prefs.Color("Enable.FillColor");
			_drawingCache.FreezeBlockFill		= prefs.Color("Freeze.FillColor");
			_drawingCache.MotionBlockFill		= prefs.Color("Motion.FillColor");
			_drawingCache.MoveBlockFill			= prefs.Color("Move.FillColor");
			_drawingCache.PIDBlockFill			= prefs.Color("PID.FillColor");
			_drawingCache.ReturnBlockFill		= prefs.Color("Return.FillColor");
			_drawingCache.RunPgmBlockFill		= prefs.Color("RunPgm.FillColor");
			_drawingCache.SQLBlockFill			= prefs.Color("SQL.FillColor");
			_drawingCache.WaitBlockFill			= prefs.Color("Wait.FillColor");

			//----
			prefs.Prefix						= "LantaLor.FlowChart";
			// Back under the FlowChart prefix, only the EzTrac background brush is read before the
			// prefix moves again.
			if (_drawingCache.DesignerEzTracBrush != null)
				_drawingCache.DesignerEzTracBrush.Dispose();
			_drawingCache.DesignerEzTracBrush	= new SolidBrush(prefs.Color("BackColorEzTrac"));

			prefs.Prefix							= "LantaLor.FlowChart.Blocks.EzTrac";

			// Each EzTrac state (always, sometimes, never) keeps its fill color and a 3-pixel pen
			// built from a brush of that same color.
			_drawingCache.EasyTracAlwaysBlockFill	= prefs.Color("AlwaysFillColor");
			if (_drawingCache.EasyTracAlwaysPen != null)
				_drawingCache.EasyTracAlwaysPen.Dispose();
			_drawingCache.EasyTracAlwaysPen	= new Pen(
				new SolidBrush(_drawingCache.EasyTracAlwaysBlockFill),3f);

			_drawingCache.EasyTracSometimesBlockFill	= prefs.Color("SomeTimesFillColor");
			if (_drawingCache.EasyTracSometimesPen != null)
				_drawingCache.EasyTracSometimesPen.Dispose();
			_drawingCache.EasyTracSometimesPen	= new Pen(
				new SolidBrush(_drawingCache.EasyTracSometimesBlockFill),3f);

			_drawingCache.EasyTracNeverBlockFill	= prefs.Color("NeverFillColor");
			if (_drawingCache.EasyTracNeverPen != null)
				_drawingCache.EasyTracNeverPen.Dispose();
			_drawingCache.EasyTracNeverPen		= new Pen(
				new SolidBrush(_drawingCache.EasyTracNeverBlockFill),3f);

			//----
			prefs.Prefix						= "LantaLor.FlowChart.Blocks.Debug";
			// Under the Debug prefix, the breakpoint and stopped states each get a brush.
			if (_drawingCache.DesignerDebugBreakpointBrush != null)
				_drawingCache.DesignerDebugBreakpointBrush.Dispose();
			_drawingCache.DesignerDebugBreakpointBrush=new SolidBrush(prefs.Color("BreakpointColor"));
			if (_drawingCache.DesignerDebugStoppedBrush != null)
				_drawingCache.DesignerDebugStoppedBrush.Dispose();
			_drawingCache.DesignerDebugStoppedBrush=new SolidBrush(prefs.Color("StoppedColor"));

			//----
			prefs.Prefix						= "LantaLor.FlowChart.Ruler";
			// The key BackColor is read again here, this time under the Ruler prefix.
			if (_drawingCache.RulerFillBrush != null)
				_drawingCache.RulerFillBrush.Dispose();
			_drawingCache.RulerFillBrush		= new SolidBrush(prefs.Color("BackColor"));
			if (_drawingCache.RulerTextBrush != null)
				_drawingCache.RulerTextBrush.Dispose();
			_drawingCache.RulerTextBrush		= new SolidBrush(prefs.Color("FontColor"));
			if (_drawingCache.RulerEdgePen != null)
				_drawingCache.RulerEdgePen.Dispose();
			_drawingCache.RulerEdgePen			= new Pen(prefs.Color("BorderColor"), 2f);
			_drawingCache.RulerFont				= prefs.Font("Font");

			// The view flags below are read under this prefix, and it stays set on the shared
			// preferences after the method returns.
			prefs.Prefix						= "LantaLor.FlowChart";


			//----
			_autoZoom							= prefs.Item("AutoZoom") == "1" ? true : false;
			_rowColSelectorVisible				= prefs.Item("RowColSelectors") == "1" ? true : false;
			_gridLinesVisible					= prefs.Item("GridLines") == "1" ? true : false;
			_anchorsVisible						= prefs.Item("ConnectorAnchors") == "1" ? true : false;
			_colorBlocks						= prefs.Item("ColorBlocks") == "1" ? true : false;
			_descriptionMode					= prefs.Item("TextMode") == "1" ? true : false;
			if (_descriptionMode)
				mnuViewComments.Checked			= true;
			// The Notes menu check follows the host's ViewNotes setting, not a preference key.
			if (_host.ViewNotes)
				mnuViewNotes.Checked			= true;

			// A CrossOver value other than "0", "1" or "2" leaves _crossOverOption unchanged.
			switch (prefs.Item("CrossOver")) 
			{
				case "0" : _crossOverOption		= CrossOverOptions.None;		break;
				case "1" : _crossOverOption		= CrossOverOptions.Break;		break;
				case "2" : _crossOverOption		= CrossOverOptions.HopOver;		break;
			}
		}
		/// <summary>
		/// Returns null when nothing is selected. Cells that are empty or hold no block are
		/// skipped, so the array can be empty. If any remaining address fails to resolve to a
		/// block, the whole result is null rather than a partial list.
		/// </summary>
		public COID[] SelectedBlocks
		{
			get 
			{
				if (_selection.BlockAddresses.Count == 0)
					return null;
				else
				{
					// The capacity is the selection count, an upper bound on the number of IDs
					// added.
					var	ret = new List<COID>(_selection.BlockAddresses.Count);
					foreach (BlockAddress nextAddress in _selection.BlockAddresses)
					{
						if (_cells.IsEmpty(nextAddress) || _cells[nextAddress].Block == null)
							continue;
						//--------
						CBlockBase b	= _flowchart.BlockReferenceForAddress(nextAddress);
						if (b != null)
							ret.Add(_flowchart.BlockReferenceForAddress(nextAddress).OID);
						else
							return null;
					}
					return ret.ToArray();
				}
			}
		}

		/// <summary>
		/// Gives the OID of the first selected address that resolves to a block, in the selection's
		/// enumeration order. With no selection, or no resolvable block, it gives a new default
		/// COID.
		/// </summary>
		public COID								SelectedBlock
		{
			get 
			{
				if (_selection.BlockAddresses.Count == 0)
					return new COID();
				else
				{
					foreach (BlockAddress nextAddress in _selection.BlockAddresses)
					{
						if (!_cells.IsEmpty(nextAddress) && _cells[nextAddress].Block != null)
						{
							CBlockBase b	= _flowchart.BlockReferenceForAddress(nextAddress);
							if (b != null)
								return b.OID;
						}
					}
					return new COID();
				}
			}
		}

		public uint SelectedConnector
		{
			get
			{
				return 0;
			}
		}
		#endregion
		#endregion
		#region behavior
		#region public

		#endregion
		#region private

		/// <summary>
		/// Both menu handlers run the same Block_Edit flow and differ only in the dialog tab opened
		/// first.
		/// </summary>
		private void			Block_EditExpression(object sender, EventArgs e)
		{
			Block_Edit(EditDialogTab.expression);
		}

		private void			Block_EditProperties(object sender, EventArgs e)
		{
			Block_Edit(EditDialogTab.properties);
		}
		/// <summary>
		/// The column is kept and only the row moves. The BottomCenter anchor starts at the block's last row,
		/// other anchors at its middle row using integer division. Example: at row 10, Height 5
		/// gives 14 for south and 12 otherwise; Height 4 gives 13 and 11.
		/// </summary>
		internal BlockAddress	GetConnectorStartAddress(CBlockBase block, Connection con)
		{
			BlockAddress	ret		= new BlockAddress(block.Row, block.Col);
			int				adjust;
			if (con.SourceAnchor == Utilities.Anchor.BottomCenter)
				adjust			= block.Height-1;
			else
				adjust			= (block.Height-1)/2;
			ret.Row	+= adjust;
			return ret;
		}
		private void			Note_Edit(object sender, EventArgs e)
		{
			// The note ID comes from the mouse state recorded for the note under the cursor.
			Note_Edit(_mouse.NoteID);
		}
		private void			Note_Edit(long noteID)
		{
			// An unknown note ID does nothing.
			CNote				target		= _flowchart.FindNote(noteID);
			if (target == null)
				return;
			// The note is registered for redraw before the host's edit dialog, which gets the
			// current zoom factors, and is redrawn after it returns.
			RedrawCellList		redraw		= new RedrawCellList(this);
			redraw.Add(target);
			_host.EditNote(target, FlowChartContainer.Zoom.sx, FlowChartContainer.Zoom.sy);
			redraw.Redraw();
		}

		private void			Block_Edit(EditDialogTab initialTab)
		{
			//-----------------------------------
			// Get the block to edit
			//-----------------------------------
			CBlockBase				oldBlock	= GetBlockForEdit();

			// With no block to edit, the command ends before any undo operation is started.
			if (oldBlock == null)
			{
				// This should never happen.
				App.DebugAssert(false, "Should not get here, otherwise we ignore a user command without doing anything.");
				return;
			}

			// theBlock is a deep copy taken before the dialog. oldBlock is the live block that the
			// dialog edits.
			CBlockBase				theBlock	= oldBlock.DeepCopy();
			// Collects, by connector ID, the connectors leaving the block before the edit.
			// CCP_FindConnectorID gives -1 when no connector starts at that anchor. Delete steps
			// are recorded from this list later, after the live connectors may have been removed.
			FCEConnectorList		fceConnectors= new FCEConnectorList();
			foreach (Connection nextConn in theBlock.Connections)
			{
				int				conID		= CCP_FindConnectorID(theBlock.Address, nextConn.SourceAnchor);
				if (conID != -1) 
				{
					fceConnectors.Add(conID, _fceConnectors[conID]);
				}
			}
			//-----------------------------------
			// Edit the block
			//	Mark this chart visible
			//-----------------------------------
			if(_host.MakeActiveChart(this) == false)
			{
				// The recorder has not been started yet, so this early return leaves no undo entry
				// behind.
				App.DebugAssert(false, String.Empty);
				MessageBox.Show("This operation cannot be performed right now. The application is in invalid state.");
				return;
			}

			//-----------------------------------
			// Mark this Flowchart as dirty, so if
			//	we cancel the Edit, we know we
			//	need to clear it
			//	
			_recorder.Start(RecorderOperationTypes.Edit, String.Format(FlowChart_Resources.UnDo_Item_BlockType, FCEUtil.BlockName((oldBlock.Type))));									
			//-----------------------------------
			// Bring up the Edit dialog discluding
			//	this flowchart, so the move/size
			//	operations will not be recorded.
			//-----------------------------------
			_recorder.Pause();
			_host.Enabled = false;
			_host.Enabled = true;
			// The dialog edits the live block in place. Recording stays paused until ReStart
			// below.
			_host.EditBlock(oldBlock, initialTab);
			// A destination the Properties tab set or blanked: the old connector is deleted, and a
			// new destination is routed as a drawn connection is.
			for (int iLoop = 0; iLoop < oldBlock.Connections.Count; iLoop++)
			{
				Connection		conn		= oldBlock.Connections[iLoop];
				CBlockBase		dest		= conn.DestBlock;
				// Connections are matched by index between the live block and the pre-edit copy.
				// An unchanged destination needs no rerouting.
				if (dest == theBlock.Connections[iLoop].DestBlock)
					continue;
				// The old connector is deleted and the connection reset through UpdateConnection
				// before IPL_AutoRoute lays a route from the connector start cell to the top
				// anchor of the new destination.
				int				conID		= CCP_FindConnectorID(oldBlock.Address, conn.SourceAnchor);
				if (conID != -1)
					_fceConnectors.DeleteConnector(_cells, conID);
				oldBlock.UpdateConnection(conn.Type, null);
				if (dest != null)
					IPL_AutoRoute(new FlowChartPoint(GetConnectorStartAddress(oldBlock, conn), conn.SourceAnchor),
						new FlowChartPoint(dest.Address, Utilities.Anchor.BlockTop), true, false, true, false);
			}
			_host.ReDrawBlock(oldBlock);
			_recorder.ReStart();

			//-----------------------------------
			// The user edited the block, record it and
			//	any Connection changes before close
			//	the DropDup Editor.  Put the data record
			//	first, because we will never clear it
			//	when we record a size change.
			//
			bool			bChanges		= oldBlock.ChangesMade;
			// Changes include the block's own ChangesMade flag and any connection whose string
			// form differs from its pre-edit copy at the same index.
			for (int iLoop = 0; iLoop < oldBlock.Connections.Count; iLoop++)
				bChanges					|= oldBlock.Connections[iLoop].ToString() != theBlock.Connections[iLoop].ToString();
			if ((bChanges == false) || (theBlock.Type == BlockType.None))
			{
				// With no change, or a copy of type None, the operation started above is rewound
				// instead of being stopped with steps.
				_recorder.Rewind();
			}
			else
			{
				// The live block now holds the edited state and theBlock the copy taken before the
				// dialog. A connection that had a destination before the edit and has none or
				// another after it lost its connector, so a delete step is recorded from the
				// connector snapshot taken before the dialog opened; the connector routed to a new
				// destination is recorded as created.
				for (int Loop = 0; Loop < theBlock.Connections.Count; Loop++)
				{
					// Worked cases: A→B becomes A→C, so newDest is true and both a delete and a
					// create step are recorded. A→B is blanked, so the live anchor is None and
					// only the delete is recorded. No destination becomes A→C, so the copy's
					// anchor is None and only the create is recorded.
					bool		newDest			= oldBlock.Connections[Loop].DestBlock != theBlock.Connections[Loop].DestBlock;
					if ((oldBlock.Connections[Loop].DestAnchor == Utilities.Anchor.None || newDest) && theBlock.Connections[Loop].DestAnchor != Utilities.Anchor.None)
					{
						BlockAddress	curAddr		= GetConnectorStartAddress(theBlock,theBlock.Connections[Loop]);
						SegmentPoint	sPt			= new SegmentPoint(true, false, theBlock.Connections[Loop].SourceAnchor, curAddr);
						int				ID			= fceConnectors.GetConnectorID(sPt);
						// A connection that had a destination before the edit is expected to have
						// a connector in the pre-edit list.
						App.DebugAssert(ID != -1, String.Empty);
						_recorder.RecordConnectorStep(RecorderStepActions.Delete, fceConnectors, ID);
					}				
					if (newDest && oldBlock.Connections[Loop].DestAnchor != Utilities.Anchor.None)
						_recorder.RecordConnectorStep(RecorderStepActions.Create, CCP_FindConnectorID(oldBlock.Address, oldBlock.Connections[Loop].SourceAnchor), false);
				}			
				// After the connector steps, every connection of the pre-edit copy is recorded,
				// then the block itself, and Stop closes the operation.
				for (int Loop = 0; Loop < theBlock.Connections.Count; Loop++)
				{
					_recorder.RecordConnectionStep(RecorderStepActions.Change, theBlock, theBlock.Connections[Loop]);
				}
				_recorder.RecordBlockStep(RecorderStepActions.Change, theBlock);

				_recorder.Stop();
			}
			// Editor validation runs whether or not anything was recorded.
			ValidateFlowchartEditorState(_errors);
		}

		private void			Block_EditYesNo(object sender, EventArgs e)
		{
			//-----------------------------------
			// We got here from the label "Edit Yes/No Branches"
			//	Because the Yes/No branch is a background object,
			//	we don't need the Edit to get done before the undo record
			//	is made.
			//-----------------------------------
			_popUpMenu						= false;
			// The block under the mouse is expected to have two destinations. Any other block type
			// gives null here.
			CTwoDestinationBlock	theBlock	= _cells[_mouse.Row, _mouse.Col].Block as CTwoDestinationBlock;
			App.DebugAssert(theBlock != null, "targetBlock != null");
			_recorder.Start(RecorderOperationTypes.Edit, String.Format(FlowChart_Resources.UnDo_Item_BlockType, FCEUtil.BlockName((theBlock.Type))));
			// The Change step is recorded before the swap, so undo restores the pre-swap branches.
			_recorder.RecordBlockStep(RecorderStepActions.Change, theBlock);
			_host.BlockSwapYesNo(theBlock, false);
			// Only the cell under the mouse is redrawn.
			RedrawCell(new BlockAddress(_mouse.Row, _mouse.Col));
			_recorder.Stop();
		}

		public void				Block_MakeLoopConnection(COID flowChartOID, CBlockBase doLoop, CBlockBase terminatorBlock, bool swapped, out bool success)
		{
			// The loop connection is made by the host, which also reports the result in success.
			_host.MakeLoopConnection(flowChartOID, doLoop, terminatorBlock, swapped, out success);
		}
		private void			Block_ChangeDoLoopTerminator(object sender, EventArgs e)
		{
			App.DebugAssert(sender == null, "Nothing wrong here, just a message that this needs to be tested");

			// break the undo/redo chain, if the user agrees
			if (DialogResult.Cancel == MessageBox.Show("Changing the type of the DoLoop's termination block cannot be undone and proceeding will clear the Undo buffer.",
				"Change Termination Block", MessageBoxButtons.OKCancel, MessageBoxIcon.Information))
				return;
			// The undo history is erased only after the user confirms with OK.
			_recorder.EraseAll();

			Cell					theCell					= _cells[_mouse.Row, _mouse.Col];
			CTwoDestinationBlock	proposedTermBlock		= (CTwoDestinationBlock)theCell.Block;
			CTwoDestinationBlock	targetBlock				= null;

			CDoLoopBlock			sourceDoLoop			= proposedTermBlock.DoLoopBlock;
			List<CBlockBase> backLinks	= new List<CBlockBase>(),
							startLinks = new List<CBlockBase>();
			// Scans every non-deleted block for connections into the current terminator. A block
			// is added once per such connection, so startLinks can hold duplicates.
			foreach (CBlockBase block in _flowchart.BlockList)
			{
				if (block.Deleted)
					continue;

				foreach (Connection conn in block.Connections)
				{
					//--------
					// case 1: capture the back link into the DoLoop
					//--------
					if (conn.DestBlock == sourceDoLoop && block != proposedTermBlock)
						backLinks.Add(block);

					//--------
					// case 2: capture the connections into the TwoDestinationBlock
					//--------
					if (conn.DestBlock == proposedTermBlock)
						startLinks.Add(block);
				}
			}

			//-----------------------------------
			// back up the block
			//-----------------------------------
			_recorder.Start(RecorderOperationTypes.Edit, String.Format(FlowChart_Resources.UnDo_Item_BlockType, FCEUtil.BlockName((proposedTermBlock.Type))));
			// The delete step is recorded before the block is removed from the chart.
			_recorder.RecordBlockStep(RecorderStepActions.Delete, proposedTermBlock);

			_flowchart.DeleteBlock(proposedTermBlock);

			// Only Compare and Decision terminators get a replacement, created as a new block of
			// the same type.
			switch (proposedTermBlock.Type)
			{
				case BlockType.Compare:	
					targetBlock	= _flowchart.CreateNewBlock(BlockType.Compare) as CCompareBlock;	
					break;
				case BlockType.Decision:	
					targetBlock = _flowchart.CreateNewBlock(BlockType.Decision) as CDecisionBlock; 
					break;
			}
			App.DebugAssert(targetBlock != null, String.Empty);

			// The DoLoop and its new terminator are linked in both directions.
			targetBlock.DoLoopBlock							= sourceDoLoop;
			sourceDoLoop.LoopEndBlock						= targetBlock;

			targetBlock.Address								= proposedTermBlock.Address;
			// When the old block's connections are marked swapped, SwapYesNo is applied to it
			// first, so the list copied next is taken after that swap.
			if (proposedTermBlock.ConnectionsSwapped)
				proposedTermBlock.SwapYesNo();
			targetBlock.Connections.CopyFrom(proposedTermBlock.Connections);
			// Connections that pointed back to the old block are redirected to the new one.
			foreach (Connection conn in targetBlock.Connections)
			{
				if (conn.DestBlock != null && conn.DestBlock == proposedTermBlock)
				{
					conn.DestBlock	= targetBlock;
				}
			}
			_flowchart.AddBlock(targetBlock, true);
			theCell.Block									= targetBlock;

			// Incoming connections from the blocks collected earlier are redirected to the new
			// terminator, skipping blocks deleted since the scan.
			foreach (CBlockBase startBlock in startLinks)
			{
				if (startBlock.Deleted)	continue;
				foreach (Connection conn in startBlock.Connections)
				{
					if (conn.DestBlock == proposedTermBlock)
						conn.DestBlock					= targetBlock;
				}
			}
			_recorder.Rewind();
			_recorder.EraseAll();
			theCell.Block									= targetBlock;
			// The cell's text is laid out again for the new block, using the default fixed height
			// of 10.
			Layout_CellText(theCell);
			_recorder.Rewind();
			// The whole viewport is invalidated, because connections in other cells now reference
			// the new block.
			Invalidate(RedrawModes.ViewPort);
		}

		private void			Block_OpenSubChart(object sender, EventArgs e)
		{
			//-----------------------------------
			// Find out what chart this relates to
			//-----------------------------------
			Cell					cell				= _cells[_mouse.Row, _mouse.Col];
			CCallBlock				callBlock			= cell.Block as CCallBlock;
			// Only Call blocks whose expression begins with "Call $" open a sub-chart.
			if (callBlock == null || callBlock.ExpressionString == null || !callBlock.ExpressionString.StartsWith("Call $"))
				return;
			//-----------------------------------
			// Block found, find the $ and bring up the subchart
			//-----------------------------------
			string				strOID				= callBlock.ExpressionString.Substring(((string)"Call $").Length, 16);
			COID				oid					= new COID(strOID, COID.OIDType.DALSALIA);
			// An empty OID opens nothing.
			if (oid.IsEmpty)
				return;
			_host.OpenFlowchart(oid, ChartVisibility.Visible);
		}
		public void				DeleteConnector(CBlockBase sourceBlock, Connection connection)
		{
			//-----------------------------------
			// Make sure we don't have a bogus cell
			//-----------------------------------
			if (_cells.IsEmpty(sourceBlock.Address))
				throw new Exception("FrmFlowChartEditor:DeleteConnector Cell passed is null");
			//-----------------------------------
			// Clear the selection.  This function is called 
			//	only from the block Edit function, so it is 
			//	okay for us to clear the current selection.
			//-----------------------------------
			BlockAddress			curAddr				= GetConnectorStartAddress(sourceBlock, connection);
			// The connector is found from the segments in its start cell: the segment that
			// originates there at the connection's source anchor.
			int						connID				= -1;
			foreach (Segment nextSeg in _cells[curAddr].Segments)
			{
				if (nextSeg.Start.Origin 
					&& nextSeg.Start.Anchor	== connection.SourceAnchor 
					&& nextSeg.Start.Address == curAddr)
				{
					connID						= nextSeg.ConnectorID;
					break;
				}
			}
			// With no matching segment, the method returns before the current selection is
			// touched.
			if (connID == -1)
				return;
			// Deletion works through the selection, so the connector is made the only selected
			// item before Selection_Delete runs.
			Selection_Clear();
			//-----------------------------------
			// Select the connector
			//-----------------------------------
			Selection_AddConnector(connID);
			//-----------------------------------
			// Delete the connector without prompting
			//	the user for confirmation.
			//
			Selection_Delete(EditOpTypes.Delete, true, true);
		}

		internal void Layout_CellText(Cell targetCell)
		{
			// A fixed block height of 10 is the default used by this overload.
			Layout_CellText(targetCell, 10);
		}
		internal void Layout_CellText(Cell targetCell, int fixedBlockHeight)
		{
			if (targetCell.Block == null)
				return;
			// With no connections, the one-destination layout is used. With one, DoLoop blocks use
			// the two-destination layout and other blocks the one-destination layout. Two
			// connections use the two-destination layout. Any other count, or an empty cell, lays
			// out nothing.
			switch (targetCell.Block.Connections.Count)
			{
				case 0: Layout_OneDestinationBlockText (targetCell, fixedBlockHeight); break;
				case 1:	
					if (targetCell.Block.Type == BlockType.DoLoop)
						Layout_TwoDestinationBlockText(targetCell, fixedBlockHeight); 
					else
						Layout_OneDestinationBlockText(targetCell, fixedBlockHeight); 
					break;
				case 2: Layout_TwoDestinationBlockText(targetCell, fixedBlockHeight); break;
			}	
		}
		#endregion
		#endregion
	}
}
