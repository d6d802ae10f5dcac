using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;


namespace LANTALOR.Net.FlowView
{
	public class FrmBlockMagnifier : Form
	{
		/// <summary>The editor paints the block under the mouse into this bitmap (one cell, scaled to its width).</summary>
		public Bitmap BlockBitmap = null;

		/// <summary>True when the screen point lies on the visible magnifier window.</summary>
		public bool HitTest(Point mousePoint)
		{
			return Visible && Bounds.Contains(mousePoint);
		} /* HitTest() */


		public FrmBlockMagnifier()
		{
			Text = "Block Magnifier";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			// Twice the size of a cell at 100% zoom shown at 40%: 370 x 300 scaled by 0.8.
			ClientSize = new Size(296, 240);
			BlockBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
			DoubleBuffered = true;
		} /* ctor() */

		protected override void OnPaint(PaintEventArgs e)
		{
			if (BlockBitmap != null) e.Graphics.DrawImage(BlockBitmap, 0, 0);
		}
	}




	internal struct FlowChartPoint
	{
		public BlockAddress Address;
		public Anchor Anchor;

		// --------------------------------------------------------------------------

		public FlowChartPoint(BlockAddress address, Anchor anchor)
		{
			// The address is copied, so later changes to the caller's address do not move this
			// point.
			Address = new BlockAddress(address);
			Anchor = anchor;
		} /* ctor() */

		public override string ToString()
		{
			return Address.ToString() + "(" + App.DbgAnchorNames[Anchor] + ")";
		}

	} // FlowChartPoint


	internal struct Measurement
	{
		public static Measurement NullRoute;
		public int Segments;
		public Directions Direction;

		// --------------------------------------------------------------------------

		static Measurement()
		{
			// No direction: the callers test Direction == None for points that are not in line.
			NullRoute.Direction = Directions.None;
			NullRoute.Segments = -1;
		}

		public Measurement(int newSegments, Directions newDirection)
		{
			Segments = newSegments;
			Direction = newDirection;
		} /* ctor() */

		// --------------------------------------------------------------------------

		/// <summary>
		/// Has this Measurement returned a route or not?
		/// </summary>

		public bool NoRoute
		{
			// A route counts as missing only when Segments equals -1, the NullRoute value. A
			// zero-segment measurement is still a route.
			get { return Segments == NullRoute.Segments; }
		}

	} // Measurement

	// ==========================================================================

	/// <summary>
	/// Loops Stack for Do & Loop Blocks
	/// </summary>
	internal struct DoLoopInfo
	{
		public BlockAddress DoBlockAddress;
		public BlockAddress CompanionBlockAddress;

		// --------------------------------------------------------------------------

		public DoLoopInfo(BlockAddress newDoBlock, BlockAddress newLoopBlock)
		{
			DoBlockAddress = newDoBlock;
			CompanionBlockAddress = newLoopBlock;
		} /* ctor() */

	} // DoLoopInfo

	// ==========================================================================

	internal struct MouseInfo
	{
		/// <summary>
		/// Is Rubber Band Cursor active?
		/// </summary>
		public bool InMove;

		/// <summary>
		/// Capture() has been called.
		/// </summary>
		public bool Captured;

		/// <summary>
		/// Mouse Coordinates
		/// </summary>
		public Point Position;

		/// <summary>
		/// Current Mouse X/Y relative to Block's Top Left.
		/// </summary>
		public Point CellRelative;

		/// <summary>
		/// Current Move Mode, for ObjMoveStart, ObjMoveDrag and ObjMoveEnd.
		/// </summary>
		public ObjectDragModes DragMode;

		public int Row;
		public int Col;

		/// <summary>
		/// Start of a block drag.
		/// </summary>
		public BlockAddress DragStart;

		public BlockAddress Address
		{
			get { return new BlockAddress(Row, Col); }
		}

		/// <summary>
		/// Anchor on Source Block of the Drag.
		/// </summary>
		public Anchor Anchor;

		/// <summary>
		/// Currently selected Route Segment.
		/// </summary>
		public MouseSegments Segment;

		/// <summary>
		/// When non-zero, there is an anonymous note inside the cell we are pointing at, which uniquely
		///  indentifies the note. We can use the AddressAndNoteNumber.UniqueNumber as an identifier to the specific note.
		/// </summary>
		public long NoteID;


		public Sides NoteResizeSide;

		/// <summary>
		/// True, the cell contains a Block.
		/// </summary>
		public bool CellHasBlock;

		/// <summary>
		/// We're dragging a block that extends beyond the bottom or right side of the chart.
		/// </summary>
		public bool OutsideGrid;

		/// <summary>
		/// True, the mouse has moved inside of the block we're using in a drag.
		/// </summary>
		public bool InsideBlock;



		/// <summary>
		/// Previous mouse args.
		/// </summary>
		public MouseEventArgs LastMoveArg;


		// Scroll when dragging against edge

		/// <summary>
		/// A Timer event scrolling the window.
		/// </summary>
		public Timer ScrollTimer;

		/// <summary>
		/// Automatically scrolling.
		/// </summary>
		public bool AutoScroll;

		/// <summary>
		/// A Timer event scrolling a window direction during drag.
		/// </summary>
		public Sides ScrollZone;

	} // MouseInfo

	// ==========================================================================

	/// <summary>
	/// Text of a block.
	/// </summary>
	internal struct BlockText
	{
		public string Text;
		public PointF Address;

		// --------------------------------------------------------------------------

		public BlockText(string text, PointF address)
		{
			Text = text;
			Address = address;
		} /* ctor() */

		public override string ToString()
		{
			return string.Format("{0,6:F1},{1,6:F1} {2}", Address.X, Address.Y, Text);
		}

	} // BlockText

	// ==========================================================================

	/// <summary>
	/// Represent the routes around a block defined in _routeAroundObject
	/// </summary>
	internal sealed class InCellRouteAround
	{
		internal App.RouteList RouteAround;
		internal MoveableRouteTypes Type;
		internal Segment Segment1;
		internal Segment Segment2;
		internal List<Segment> Segments = new List<Segment>();
		// 0 for no special connection point down right corner
		// 1 up
		// 2 up and right
		// 3 right
		// 4 down and right
		internal int ConnectorNumber = 0;
		internal InCellRoutes OpenRoute = InCellRoutes.AllBlocked;
	} // InCellRouteAround

	// ==========================================================================

	/// <summary>
	/// Define the object used while dragging
	/// </summary>
	internal sealed class DragObject
	{
		internal FlowChartObjectTypes Type;
		internal long NoteNumber;               // Used if Type == Note
        internal Point Start;
        internal Point Current;

		// --------------------------------------------------------------------------

		public DragObject(FlowChartObjectTypes type, Point start, Size outlinesz)
		{
			Type = type;
			Start = start;

            // Current is a separate copy of the start point, ready to be updated during the drag
            // while Start stays fixed.
            Current = new Point(start.X, start.Y);
            OutLineSz = outlinesz;
		} /* ctor() */

		public override string ToString()
		{
			return string.Format("Start:{0}, Size:{1}", Start, OutLineSz);
		}

		internal Size OutLineSz;

	}
	// ==========================================================================

	/// <summary>
	/// The description of the route.
	/// </summary>
	internal sealed class DetailedRoute
	{
		public UInt32 RouteNumber = 0;
		public List<Segment> Segments = new List<Segment>();
		public PathStatuses Status = PathStatuses.None;

		public override string ToString()
		{
			// A route with no segments prints as "Empty Route"; otherwise its directions print
			// comma-separated, such as "Up,Right".
			if (Segments.Count == 0) return "Empty Route";

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Segments.Count; i++ )
			{
				sb.AppendFormat("{0}", Segments[i].Direction.ToString());
				if (i < Segments.Count - 1) sb.Append(",");
			}
			return sb.ToString();
		}

	} // DetailedRoute

	// ==========================================================================

	/// <summary>
	/// This single cell contains information about the FlowChart object located at
    /// this cell within the grid.
	/// </summary>
	internal sealed class Cell
	{

		/// <summary>
		/// Specify in what the way the debugger has stopped at this cell.
		/// </summary>
		[Flags]
		public enum DebugStateFlags : byte
		{
			None = 0,
			Breakpoint = 1,		// User has placed a breakpoint at this block
			Stopped = 2			// The debugger has stopped here.
		}

		/// <summary>
		/// Examples: C1B1, C2B7
		/// </summary>
		public BlockAddress Address;

		/// <summary>
		/// The Block.
		/// </summary>
		public CBlockBase Block;

		/// <summary>
		/// Circuit Connector Content
		/// </summary>
		public List<Segment> Segments;

		/// <summary>
		/// Each note is associated with a 48bit "address & notenumber" number so when we display
		///  a note row/col+notenumber uniquely identifies it. Each cell can contain muliple notes,
		///  but each note has an address & it's own note number.
		/// </summary>
		public List<CNote> NoteList = null;

		public SortedList<Int64, List<BlockText>> Notes;

		public int Row
		{
			get { return this.Address.Row; }
			set { this.Address.Row = value; }
		}
		public int Col
		{
			get { return this.Address.Col; }
			set { this.Address.Col = value; }
		}

		/// <summary>
		/// Text of block.  Displayed INSIDE block's rectangle.
		/// </summary>
		public List<BlockText> InsideText;

		/// <summary>
		/// Text of block.  Displayed OUTSIDE block's rectangle.
		/// </summary>
		public List<BlockText> OutsideText;

		public Anchor HotZone;

		/// <summary>
		/// Point to block object for easy access.
		/// </summary>
		private Cell _rootCell;

		/// <summary>
		/// Put debug crap inside flags.
		/// </summary>
		public DebugStateFlags DebugState;

		/// <summary>
		/// True, if this cell is the root and contains the block.  If true, this
		///  cell is not referenced via block.RootCell.
		/// </summary>
		public bool IsRootCell;

		// --------------------------------------------------------------------------

		/// <summary>
		/// This cell has a default address of C#B#.
		/// </summary>
		public Cell()
		{
			SharedCtor();
			Address = new BlockAddress(0, 0);
		} /* ctor() */

		public Cell(int row, int col)
		{
			SharedCtor();
			Address = new BlockAddress(row, col);
		} /* ctor() */

		/// <summary>
		/// Copy ctor address.
		/// </summary>
		/// <param name="address"></param>
		public Cell(BlockAddress address)
		{
			SharedCtor();
			Address = new BlockAddress(address);
		} /* ctor() */

		private void SharedCtor()
		{
			// New cells begin as their own root. Cells that make up the rest of a larger block
			// must clear this flag and set RootCell.
			IsRootCell = true;
			HotZone = Anchor.None;

			Segments = new List<Segment>();
			InsideText = new List<BlockText>();
			OutsideText = new List<BlockText>();

			Notes = new SortedList<Int64, List<BlockText>>();
		}

		/// <summary>
		/// Return true if the cell contains no block and no route connectors.
		/// </summary>
		/// <returns></returns>
		public bool IsEmpty()
		{
			// Text lists and NoteList are not checked, so a cell holding only text still reports
			// empty.
			return Block == null && Notes.Count == 0 && Segments.Count == 0;
		} /* IsEmpty() */

		/// <summary>
		/// Return the address of the root cell of the block in this cell (which may be this cell address.
		/// Return null if no block in cell.  Block root cell may not exist.
		/// </summary>
		/// <returns></returns>
		public BlockAddress RootCellAddress
		{
			get
			{
				// Block is checked first, so a cell with no block gives None even if a root cell
				// was assigned. A non-root cell with a block but no _rootCell set will throw.
				if (Block == null) return BlockAddress.None;
				else if (IsRootCell) return Address;
				else return _rootCell.Address;
			}
		}

		/// <summary>
		/// Return the address of the root cell of the block in this cell (which may be this cell address.
		/// Return null if no block in cell.  Block root cell may not exist.
		/// </summary>
		/// <returns></returns>
		public Cell RootCell
		{
			get
			{
				if (Block == null) return null;
				else if (IsRootCell == true) return this;
				else return _rootCell;
			}
            set { _rootCell = value; }
		}
		/// <summary>
		/// Return the block in the root cell, which may be the block in the root cell.
		/// Return null if no block in cell.  Block root cell may not exist.
		/// </summary>
		/// <returns></returns>
		public CBlockBase RootBlock
		{
			get
			{
				if (Block == null) return null;
				else if (IsRootCell == true)return Block;
				// Reached only for non-root cells, which depend on the RootCell setter having been
				// called.
				return _rootCell.Block;
			}
		}

		/// <summary>
		/// Return true if the FCEConnector's "start cell address" belongs somewhere in the
		/// Block of this cell. Doesn't mean it IS the actual source cell, just part of the block.
		/// </summary>
		/// <param name="fceConnector"></param>
		/// <returns></returns>
		public bool ContainsFCEConnectorSourceBlock(FCEConnector fceConnector)
		{
			BlockAddress fceStart = fceConnector.StartCellAddress;

			if (fceStart == BlockAddress.None) return false;
			if (fceStart.Col != this.Col) return false;
			if (fceStart.Row < this.Row) return false;
			// Block is used without a null check, so this should only be called on cells that hold
			// a block. Example: Row 4 with Height 3 accepts start rows 4 to 6 in the same column.
			if (fceStart.Row > this.Row + Block.Height - 1) return false;
			return true;
		} /* IsFCEConnectorSourceBlock() */

        /// <summary>
        /// Return true if the FCEConnector's end cell address belongs somewhere in the
        ///  Block at this address. Doesn't mean it IS the actual source cell, just part of the block.
        /// </summary>
        /// <param name="fceConnector"></param>
        /// <returns></returns>
        public bool ContainsFCEConnectorDestBlock(FCEConnector fceConnector)
        {
            BlockAddress fceEnd = fceConnector.EndCellAddress;

            if (fceEnd == BlockAddress.None) return false;
            if (fceEnd.Col != this.Col) return false;
            if (fceEnd.Row < this.Row) return false;
            // Uses the same span as the source test: rows Row through Row + Height - 1, same
            // column only.
            if (fceEnd.Row > this.Row + Block.Height - 1) return false;
            return true;
        } /* IsFCEConnectorDestinationBlock() */

        public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("{0}", Address);

			if (IsEmpty()) sb.Append(" Empty!");
			else
			{
				if (Block == null) sb.Append(", No Block");
				else sb.AppendFormat(", {0} Block[{1},{2}]", Block.BlockName, Block.Number, Row - Block.Row);
				sb.AppendFormat(", {0} Segments, {1} Notes", Segments.Count, Notes.Count);
			}
			return sb.ToString();
		}
	} // Cell

	// ==========================================================================

	/// <summary>
	/// A two-dimensional array of cells.
	/// </summary>
	internal sealed class Cells
	{
		private ChartContainerControl _flowChartContainer;
		internal Cell[,] _cells;

		// --------------------------------------------------------------------------

		public Cells(int Rows, int Cols, ChartContainerControl FlowChartContainer)
		{
			_cells = new Cell[Rows, Cols];
			_flowChartContainer = FlowChartContainer;
		} /* ctor() */

		// --------------------------------------------------------------------------

		public Cell this[BlockAddress address]
		{
			// Indexes above the grid are clamped to the last row or column, so an oversized
			// address reads the edge cell instead of throwing. Example: in a 10x10 grid, row 15
			// reads row 9. Negative indexes are not clamped and throw.
			get { return _cells[Math.Min(address.Row, _cells.GetUpperBound(0)), Math.Min(address.Col, _cells.GetUpperBound(1))]; }
			set { _cells[address.Row, address.Col] = value; }
		}

		public Cell this[int row, int col]
		{
			get
			{
				App.DebugAssert((row >= _cells.GetLowerBound(0)), "row >= _Cells.GetLowerBound(0)", 579, "Item", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
				App.DebugAssert((col >= _cells.GetLowerBound(1)), "col >= _Cells.GetLowerBound(1)", 580, "Item", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
				// Reads clamp like the address indexer, so row 15 in a 10-row grid returns row 9.
				// The asserts above only catch negative indexes in debug builds.
				return _cells[Math.Min(row, _cells.GetUpperBound(0)), Math.Min(col, _cells.GetUpperBound(1))];
			}
			set
			{
				App.DebugAssert((row >= _cells.GetLowerBound(0)), "row >= _Cells.GetLowerBound(0)", 586, "Item", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
				App.DebugAssert((col >= _cells.GetLowerBound(1)), "col >= _Cells.GetLowerBound(1)", 587, "Item", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
				// Writes clamp too, so an out-of-range write silently replaces the edge cell. The
				// address setter does not clamp; it throws instead.
				_cells[Math.Min(row, _cells.GetUpperBound(0)), Math.Min(col, _cells.GetUpperBound(1))] = value;
			}
		}

		/// <summary>
		/// Return true, if Row,Col cell is null, empty, or you're asking for an index outside the array, which means it's empty too.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public bool IsEmpty(BlockAddress address)
		{
			return IsEmpty(address.Row, address.Col);
		} /* isEmpty() */

		/// <summary>
		/// Testing a cell outside our array bounds returns true, because it is always empty.
		/// </summary>
		public bool IsEmpty(int row, int col)
		{
			App.DebugAssert((row <= App.Product.MaxRowIndex), "Row <= App.Product.MaxRowIndex", 601, "IsEmpty", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
			App.DebugAssert((col <= App.Product.MaxColIndex), "Col <= App.Product.MaxColIndex", 602, "IsEmpty", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
			
			// An index past the allocated array counts as empty rather than throwing. A negative
			// index is not checked and will throw.
			if (row > _cells.GetUpperBound(0) || col > _cells.GetUpperBound(1)) return true;	// row/col outside array, always return empty
			if (_cells[row, col] == null) return true;											// if not outside, is it in array, or null?
			// Cell.IsEmpty already covers notes and segments, so the extra checks repeat it. A
			// non-null cell holding only a block still counts as non-empty here.
			return _cells[row, col].IsEmpty() && _cells[row, col].Notes.Count == 0 && _cells[row, col].Segments.Count == 0; // not null cell, is it empty?
		} /* isEmpty() */

		/// <summary>
		/// Return true if the address/cell contains a block.  Block may be subset of a larger
		/// block the call this an actual block cell.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public bool ContainsBlock(BlockAddress address)
		{
			return ContainsBlock(address.Row, address.Col);
		} /* IsBlock() */

		/// <summary>
		/// Return true if the address/cell contains a block.  Block may be subset of a larger
		/// block the call this an actual block cell.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		public bool ContainsBlock(int row, int col)
		{
			// Negative indexes are allowed here, so callers can pass -1 to skip a test and get
			// false back.
			if (row > _cells.GetUpperBound(0) || row < 0 ||
				col > _cells.GetUpperBound(1) || col < 0) 
			{
				// if caller passes -1 to tell the cell not to test it, we need to return false and not
				// attempt to use the array index because it'll throw an exception
				return false;
			}
            else
            {
                if (_cells[row, col] == null) return false;									// if not outside, is it in array, or null?
				else return _cells[row, col].Block != null;
			}
		} /* isBlock() */

		/// <summary>
		/// Return true if the address/cell contains teh ROOT block for the block at this address.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public bool ContainsRootBlock(BlockAddress address)
		{
			return ContainsRootBlock(address.Row, address.Col);
		} /* IsBlock() */

		public bool ContainsRootBlock(int row, int col)
		{
			if (ContainsBlock(row, col) == false) return false;
			return _cells[row, col].IsRootCell;
		} /* isBlock() */

		public bool ContainsSegments(BlockAddress address)
		{
			// These overloads do no bounds checks, unlike IsEmpty and ContainsBlock. An index
			// outside the array throws.
			return _cells[address.Row, address.Col] != null && _cells[address.Row, address.Col].Segments.Count > 0;
		}

		public bool ContainsSegments(int row, int col)
		{
			return _cells[row, col] != null && _cells[row, col].Segments.Count > 0;
		}

		public bool ContainsNote(BlockAddress address)
		{
			return _cells[address.Row, address.Col] != null && _cells[address.Row, address.Col].Notes.Count > 0;
		}

		public bool ContainsNote(int row, int col)
		{
			return _cells[row, col] != null && _cells[row, col].Notes.Count > 0;
		}

		/// <summary>
		/// Assumes all calls are exactly correct, and do not exceed the limits of cells[] and does not
		/// need to expand the Rows, Cols of the window.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public Cell GetCell(BlockAddress address)
		{
			return GetCell(address.Row, address.Col);
		} /* GetCell() */

		/// <summary>
		/// Assumes caller has ensured rows, cols ok.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="colIndex"></param>
		/// <returns></returns>
		public Cell GetCell(int rowIndex, int colIndex)
		{
			App.DebugAssert((rowIndex <= App.Product.MaxRowIndex), "row <= App.Product.MaxRowIndex", 759, "GetCell", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs"); 
			App.DebugAssert((colIndex <= App.Product.MaxColIndex), "col <= App.Product.MaxColIndex", 760, "GetCell", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");

			// expand array if necessary
			int newRows = Math.Max(rowIndex + 1, _flowChartContainer.NumberOfRows);	// compute new max row
			int newCols = Math.Max(colIndex + 1, _flowChartContainer.NumberOfCols);	// compute new max col

			// Example: with 20 rows, asking for row 24 gives newRows 25, so the grid is expanded
			// before the cell is created.
			if (newRows > _flowChartContainer.NumberOfRows || newCols > _flowChartContainer.NumberOfCols)
			{
				// Returns null when growth would pass the product limits, so callers must handle a
				// null cell.
				if (ExpandArray(newRows, newCols) == false) return null;
			}

			// Cells are created lazily, so a slot may stay null until GetCell touches it.
			if (_cells[rowIndex, colIndex] == null) _cells[rowIndex, colIndex] = new Cell(rowIndex, colIndex); 

			return _cells[rowIndex, colIndex];
		} /* GetCell() */


		/// <summary>
		/// Reallocate the _Cells private member.  Preserve what we already have.
		/// </summary>
		/// <param name="newRowSize"></param>
		/// <param name="newColSize"></param>
		public void ResizeArray(int newRowSize, int newColSize)
		{
			App.DebugAssert((newRowSize <= App.Product.MaxNumberRows), "newRowSize <= App.Product.MaxNumberRows", 784, "ResizeArray", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
			App.DebugAssert((newColSize <= App.Product.MaxNumberCols), "newColSize <= App.Product.MaxNumberCols", 785, "ResizeArray", "D:\\.DALSALIA\\LANTALOR.Net\\FlowView\\MDI_Children\\FlowchartDesigner\\FCE_Common.cs");
			
			// In release builds the asserts do nothing, so this throw is the real guard against
			// passing the limit. ExpandArray returns false in the same case instead.
			if (newRowSize > App.Product.MaxNumberRows || newColSize > App.Product.MaxNumberCols) throw new Exception("Cells.ResizeArray: Attempt to expand Cells array beyond product limits.");

			Cell[ , ] tempCells = new Cell[newRowSize, newColSize];

			// save our cells

			for (int row = 0; row < _flowChartContainer.NumberOfRows && row < newRowSize; row++)
			{
				for (int col = 0; col < _flowChartContainer.NumberOfCols && col < newColSize; col++)
					tempCells[row, col] = _cells[row, col];
			}

			// resize and assign CELLS back from tempCells, so we don't end up with null cells

			_cells = new Cell[newRowSize, newColSize];
			for (int i = 0; i < newRowSize; i++)
			{
				for (int j = 0; j < newColSize; j++) _cells[i, j] = tempCells[i, j];
			}
			
			// set panel size

			_flowChartContainer.SetPanelSize(newRowSize, newColSize);
		} /* ResizeArray() */


		public bool ExpandArray(int newRowSize, int newColSize)
		{
			if (newRowSize > App.Product.MaxNumberRows || newColSize > App.Product.MaxNumberCols) return false;
			// This only grows the grid. A request no larger than the current counts is treated as
			// success and changes nothing.
			if (newRowSize <= _flowChartContainer.NumberOfRows && newColSize <= _flowChartContainer.NumberOfCols) return true;

			var tempCells = new Cell[newRowSize, newColSize];

			// save our _Cells

			for (int row = 0; row < _flowChartContainer.NumberOfRows; row++)
			{
				for (int col = 0; col < _flowChartContainer.NumberOfCols; col++)
					tempCells[row, col] = _cells[row, col];
			}

			// resize and assign CELLS back from tempCells, so we don't end up with null cells; do NOT new Cell[]() them...

			_cells = tempCells;
			// The panel is resized after the array is swapped, so the container's counts match the
			// new bounds again.
			_flowChartContainer.SetPanelSize(newRowSize, newColSize);
			return true;
		} /* ExpandArray() */

		public bool ValidateSize(int rows, int cols)
		{
			// True only when the array is exactly rows x cols. Example: a 30x40 grid matches
			// ValidateSize(30, 40).
			return _cells.GetUpperBound(0) == (rows - 1) && _cells.GetUpperBound(1) == cols - 1;
		} /* ValidateSize() */

	} // Cells
}
