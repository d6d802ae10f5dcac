/*
 * Keeps the flowchart editor's working collections: connectors stored under increasing integer IDs
 * and hooked into the cell grid, a duplicate-free list of cell addresses waiting to be repainted,
 * and the current selection with its frame rectangles. Adding a connector stores a new connector
 * built from the argument under the next ID, then registers each of its segments with the cells at
 * both ends, creating missing cells. Deleting a connector unhooks its segments before removing the
 * entry. Selections holds lists of block addresses, connector IDs and note IDs and answers queries
 * and a bounding extent from them. RedrawCellList gathers addresses from segments or notes and
 * later asks the owning editor to repaint each one.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Odbc;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
	#region internal sealed class FCEConnectorList : SortedList<int, FCEConnector>

/// <summary>
/// Entries may be null, so the lookups below skip them. IDs come from _NextConnectorID, which only
/// grows, so a removed ID comes back only through RestoreConnector.
/// </summary>
internal sealed class FCEConnectorList : SortedList<int, FCEConnector>
{

	#region Operations

		/// <summary>
		/// A null connector still takes a slot and an ID, but no cells are linked for it.
		/// </summary>
		public void AddConnector(Cells cellArray, FCEConnector fceConnector)
		{
			if (fceConnector!=null)
			{
				this.Add(_NextConnectorID, new FCEConnector(fceConnector));
				// Must follow Add, because LinkSegmentsToCells reads the connector back through
				// this[connectorID].
				LinkSegmentsToCells(cellArray, _NextConnectorID);
			}
			else
				this.Add(_NextConnectorID, null);

			// Incremented in both branches: adding a connector and then a null at ID 0 leaves
			// NextConnectorID at 2 and LastConnectorID at 1.
			_NextConnectorID++;
		}

		public void DeleteConnector(Cells cellArray, int connectorID)
		{
			// Unlinking has to come first, since it looks the connector up by ID; after Remove the
			// indexer would throw KeyNotFoundException.
			UnlinkSegmentsFromCells(cellArray, connectorID);

			this.Remove(connectorID);
		}

		/// <summary>
		/// Drops only the list entry and leaves its segments registered in the cells;
		/// RestoreConnector puts the entry back under the same ID without relinking.
		/// </summary>
		public void RemoveConnector(int connectorID)
		{
			this.Remove(connectorID);
		}

		/// <summary>
		/// Re-inserts the given object itself under its former ID. A duplicate key would also make
		/// SortedList.Add throw ArgumentException.
		/// </summary>
		public void RestoreConnector(FCEConnector fceConnector, int connectorID)
		{
			App.DebugAssert(this.ContainsKey(connectorID)==false);

			this.Add(connectorID, fceConnector);
		}

		/// <summary>
		/// Each segment is appended to the segment list of the cell at its start address and, when
		/// the end address differs, of the end cell too, so a segment inside one cell is registered
		/// once.
		/// </summary>
		public void LinkSegmentsToCells(Cells CellArray, int connectorID)
		{
			foreach (Segment segment in this[connectorID])
			{
				if (CellArray[segment.Start.Address]==null)	// the cell could not exist?
					CellArray[segment.Start.Address] = new Cell(segment.Start.Address);

				CellArray[segment.Start.Address].Segments.Add(segment);

				if (segment.Start.Address!=segment.End.Address)
				{
					if (CellArray[segment.End.Address]==null)	// the cell could not exist?
						CellArray[segment.End.Address] = new Cell(segment.End.Address);

					CellArray[segment.End.Address].Segments.Add(segment);
				}
			}
		}

		/// <summary>
		/// Mirror of LinkSegmentsToCells: a segment whose ends share row and column is removed from
		/// one cell, otherwise from both. The cells must already exist.
		/// </summary>
		public void UnlinkSegmentsFromCells(Cells cellArray, int connectorID)
		{
			foreach (Segment segment in this[connectorID])
			{
				if (segment.Start.Address.Row==segment.End.Address.Row && segment.Start.Address.Col==segment.End.Address.Col)
				{	// segment is just a handle or a straight up connector
					cellArray[segment.Start.Address].Segments.Remove(segment);
				}
				else
				{
					cellArray[segment.Start.Address].Segments.Remove(segment);
					cellArray[segment.End.Address].Segments.Remove(segment);
				}
			}
		}
#endregion

	#region Properties

		private int _NextConnectorID = 0;

		public int LastConnectorID
		{
			// ID given by the most recent AddConnector; -1 before any add.
			get { return _NextConnectorID-1; }
		}

		public int NextConnectorID
		{
			get { return _NextConnectorID; }
		}
#endregion

	#region Utilities

		/// <summary>
		/// Builds a detached copy with new segment points carrying the same flags, anchor and
		/// address. Nothing is added to this list and no ID is assigned.
		/// </summary>
		public FCEConnector CopyConnector(List<Segment> source)
		{
			FCEConnector destination = new FCEConnector();

			foreach (Segment segment in source)
			{
				SegmentPoint origin = segment.Start;
				SegmentPoint end    = segment.End;

				destination.Add(new Segment(
					new SegmentPoint(
						origin.Origin, origin.End, origin.Anchor, origin.Address),
					new SegmentPoint(
						end.Origin, end.End, end.Anchor, end.Address),
							segment.Type, segment.Direction, -1));
			}

			return destination;
		}

		/// <summary>
		/// A point flagged Origin is compared only with each connector's first point, a point
		/// flagged End only with its last. A point with neither flag matches nothing. The lowest
		/// matching ID wins; null if none.
		/// </summary>
		public FCEConnector GetConnector(SegmentPoint segmentPoint)
		{
			foreach (FCEConnector connector in this.Values)
			{
				if (connector==null)
					continue;

				if (segmentPoint.Origin)
				{
					if (connector.FirstSegmentPoint==segmentPoint)
						return connector;
				}
				else if (segmentPoint.End)
				{
					if (connector.LastSegmentPoint==segmentPoint)
						return connector;
				}
			}

			return null;
		}

		/// <summary>
		/// Same search as GetConnector, but returns the key, or -1 when nothing matches.
		/// </summary>
		public int GetConnectorID(SegmentPoint segmentPoint)
		{
			foreach (KeyValuePair<int, FCEConnector> pair in this)
			{
				if (pair.Value==null)
					continue;

				if (segmentPoint.Origin)
				{
					if (pair.Value.FirstSegmentPoint==segmentPoint)
						return pair.Key;
				}
				else if (segmentPoint.End)
				{
					if (pair.Value.LastSegmentPoint==segmentPoint)
						return pair.Key;
				}
			}

			return -1;
		}
#endregion
}

#endregion
	#region internal sealed class RedrawCellList : List<BlockAddress>

/// <summary>
/// Addresses stay unique so Redraw repaints each cell once, even when several segments or notes
/// touch it. Contains is a linear scan.
/// </summary>
internal sealed class RedrawCellList : List<BlockAddress>
{
#region Construction

		private FrmFlowChartEditor _owner;

		public RedrawCellList(FrmFlowChartEditor owner)
		{
			_owner = owner;
		}
#endregion
#region Operations

		/// <summary>
		/// new only hides List.Add, so calls through a List&lt;BlockAddress&gt; reference skip the
		/// duplicate check.
		/// </summary>
		public new void Add(BlockAddress item)
		{
			if (!base.Contains(item))
				base.Add(item);
		}

		public void Add(Segment segment)
		{
			if (!base.Contains(segment.Start.Address))
				base.Add(segment.Start.Address);

			if (!base.Contains(segment.End.Address))
				base.Add(segment.End.Address);
		}

		public void Add(List<Segment> segments)
		{
			IEnumerator<Segment> it = segments.GetEnumerator();
			while (it.MoveNext()) Add(it.Current);
		}

		/// <summary>
		/// Covers the note's cell area padded by one cell above and left and by extra cells below
		/// and right, clamped to the grid. Example: note at row 5, LayoutRect height 90, sy 1, cell
		/// height 40: top 4, 90/40 = 2.25 truncates to 2, bottom 4+2+1 = 7, then 8 unless the grid
		/// has fewer rows.
		/// </summary>
		public void Add(CNote note)
		{
			int top = Math.Max(note.Address.Row-1, 0);
			int bottom = top + (int)(note.LayoutRect.Height / _owner.FlowChartContainer.Zoom.sy / Math.Round((double)(DrawingMetrics.CellSize.Height / _owner.FlowChartContainer.Zoom.sy), 0)) + 1;
			bottom = Math.Min(bottom + 1, _owner.FlowChartContainer.NumberOfRows-1);

			int left = Math.Max(note.Address.Col-1, 0);
			int right = left + (int)(note.LayoutRect.Width / _owner.FlowChartContainer.Zoom.sx / Math.Round((double)(DrawingMetrics.CellSize.Width / _owner.FlowChartContainer.Zoom.sx), 0)) + 1;
			right = Math.Min(right + 1, _owner.FlowChartContainer.NumberOfCols-1);

			for (int r = top; r <= bottom; r++)
			{
				for (int c = left; c <= right; c++)
				{
					BlockAddress address = new BlockAddress(r, c);
					if (!base.Contains(address))
						base.Add(address);
				}
			}
		}

		/// <summary>
		/// Each queued address goes to the owner's RedrawCell in insertion order. The list is not
		/// cleared here.
		/// </summary>
		public void Redraw()
		{
			foreach (BlockAddress address in this)
				_owner.RedrawCell(address);
		}
#endregion
}
#endregion
	#region internal sealed class Selections

internal sealed class Selections
{
#region Construction

		public Selections()
		{
			BlockAddresses	= new List<BlockAddress>();
			ConnectorIDs	= new List<int>();
			NoteIDs			= new List<long>();
			AffectedCells	= null;
			Rows			= new List<int>();
			Columns			= new List<int>();
			SelRectP		= new PhysicalSelectionFrame();
			SelRectV		= new VirtualSelectionFrame();
		}
#endregion
#region Operations

		/// <summary>
		/// An address counts as a block only if its cell exists and holds a block, so a selection
		/// of empty cells alone is reported empty.
		/// </summary>
		public bool IsEmpty(Cells fceCells)
		{
			bool hasBlocks = HasAnyBlocks(fceCells);

			return !hasBlocks && ConnectorIDs.Count==0 && NoteIDs.Count==0;
		}

		/// <summary>
		/// Notes that FindNote cannot find are ignored, and connectors are not checked at all.
		/// </summary>
		public bool IsSingleRowSelected(CFlowchart flowchart)
		{
			if (Rows.Count!=1 || Columns.Count!=0)
				return false;
			else
			{
				bool result = true;

				foreach (BlockAddress address in BlockAddresses)
					result &= address.Row==Rows[0];

				foreach (long noteID in NoteIDs)
				{
					CNote note = flowchart.FindNote(noteID);

					if (note==null)
						continue;

					result &= note.Address.Row==Rows[0];
				}

				return result;
			}
		}

		/// <summary>
		/// Counts addresses whether or not their cells hold blocks, unlike HasAnyBlocks.
		/// </summary>
		public bool IsSingleBlockSelected()
		{
			return BlockAddresses.Count==1 && ConnectorIDs.Count==0 && NoteIDs.Count==0;
		}

		public bool IsSingleConnectorSelected()
		{
			return BlockAddresses.Count==0 && ConnectorIDs.Count==1 && NoteIDs.Count==0;
		}

		public bool IsSingleNoteSelected()
		{
			return BlockAddresses.Count==0 && ConnectorIDs.Count==0 && NoteIDs.Count==1;
		}

		public bool HasAnyBlocks(Cells fceCells)
		{
			bool anyBlocks = false;

			foreach (BlockAddress address in BlockAddresses)
			{
				anyBlocks |= fceCells[address]!=null && fceCells[address].Block!=null;
			}

			return anyBlocks;
		}

		/// <summary>
		/// Extent in cell units. Connectors count only when both end cells are selected too. With
		/// nothing selected, top stays int.MaxValue and the asserts fire. Width and height are
		/// differences, so a single selected cell gives a 0x0 rectangle.
		/// </summary>
		public Rectangle GetExtent(FCEConnectorList connectorList, SortedList<long, CNote> noteList)
		{
			int top = int.MaxValue;
			int bottom = 0;
			int left = int.MaxValue;
			int right = 0;

			foreach (BlockAddress address in BlockAddresses)
			{
				top = Math.Min(address.Row, top);
				bottom = Math.Max(address.Row, bottom);

				left = Math.Min(address.Col, left);
				right = Math.Max(address.Col, right);
			}

			foreach (int connectorID in ConnectorIDs)
			{
				// The indexer throws KeyNotFoundException if a selected ID is no longer in the
				// list.
				FCEConnector connector = connectorList[connectorID];

				if (!BlockAddresses.Contains(connector.StartCellAddress) || !BlockAddresses.Contains(connector.EndCellAddress))
					continue;

				foreach (Segment segment in connector)
				{
					top = Math.Min(segment.Start.Row, top);
					bottom = Math.Max(segment.Start.Row, bottom);

					left = Math.Min(segment.Start.Col, left);
					right = Math.Max(segment.Start.Col, right);

					top = Math.Min(segment.End.Row, top);
					bottom = Math.Max(segment.End.Row, bottom);

					left = Math.Min(segment.End.Col, left);
					right = Math.Max(segment.End.Col, right);
				}
			}

			foreach (long noteID in NoteIDs)
			{
				CNote note = noteList[noteID];

				top = Math.Min(note.ChartRow, top);
				// Example: ChartRow 4 with LayoutRect.Bottom 100 and cell height 40 gives 4 + 2 =
				// 6.
				int cellRow = note.ChartRow + (int)(note.LayoutRect.Bottom / DrawingMetrics.CellSize.Height);
				bottom = Math.Max(cellRow, bottom);
				left = Math.Min(note.ChartCol, left);
				int cellCol = note.ChartCol + (int)(note.LayoutRect.Right / DrawingMetrics.CellSize.Width);
				right = Math.Max(cellCol, right);
			}

			App.DebugAssert(top>=0);
			App.DebugAssert(bottom>=top);
			App.DebugAssert(left>=0);
			App.DebugAssert(right>=left);

			return new Rectangle(left, top, right-left, bottom-top);
		}

		public bool HasBlock(BlockAddress blockAddress)
		{
			return BlockAddresses.Contains(blockAddress);
		}

		public bool HasConnector(int connectorID)
		{
			return ConnectorIDs.Contains(connectorID);
		}

		public bool HasNote(int noteID)
		{
			return NoteIDs.Contains(noteID);
		}
#endregion
#region Properties

		internal List<BlockAddress> BlockAddresses;
		internal List<int> ConnectorIDs;
		internal List<long> NoteIDs;

		/// <summary>
		/// Left null by the constructor; it has to be assigned before use.
		/// </summary>
		internal RedrawCellList AffectedCells;

		/// <summary>
		/// IsSingleRowSelected reads these: a single-row selection means one entry in Rows and none
		/// in Columns.
		/// </summary>
		internal List<int> Columns;
		internal List<int> Rows;

		internal PhysicalSelectionFrame SelRectP;

		internal VirtualSelectionFrame SelRectV;
#endregion
}

#endregion
	#region internal sealed class PhysicalSelectionFrame

/// <summary>
/// Defined starts false, with Start and SelRect empty, until a frame is set.
/// </summary>
internal sealed class PhysicalSelectionFrame
{
#region Construction

		public PhysicalSelectionFrame()
		{
			Start = Point.Empty;
			SelRect = Rectangle.Empty;
			Defined = false;
		}
#endregion

		internal bool Defined;
		internal Point Start;
		internal Rectangle SelRect;
}

#endregion
	#region internal sealed class VirtualSelectionFrame

/// <summary>
/// Start and Selection both start empty; unlike the physical frame there is no Defined flag.
/// </summary>
internal sealed class VirtualSelectionFrame
{
#region Construction

		public VirtualSelectionFrame()
		{
			Start = Point.Empty;
			Selection = Rectangle.Empty;
		}
#endregion

		internal Point Start;
		internal Rectangle Selection;
}

#endregion
}
