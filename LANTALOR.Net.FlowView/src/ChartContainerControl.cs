/*
 * Hosts a flow chart picture surface with a vertical and a horizontal scroll bar, and maps between
 * scroll positions, grid rows and columns, and zoomed pixel coordinates. Each cell spans five
 * ticks on its bar, so a bar's Value divided by five gives a fractional row or column, which lets
 * the view sit part-way into a cell. SetPanelSize must be called with the grid size before
 * scrolling, because it sets each bar's range. The scroll and in-view methods read the bars, the
 * zoom factor and the cell size together. Every bar change is re-raised through the
 * HorizontalScroll and VerticalScroll events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
	/// <summary>
	/// Control that hosts the flow chart surface together with its
	/// horizontal and vertical scroll bars.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal sealed class ChartContainerControl : System.Windows.Forms.Control
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartContainerControl()
			{
			// Designer support (called by Visual Studio automatically).
			InitializeComponent();

			// Cell size is read once and truncated to whole pixels; zoom is applied on top of
			// these values and never changes them.
			CellWidth = (int)DrawingMetrics.CellSize.Width;
			CellHeight = (int)DrawingMetrics.CellSize.Height;

			// The wrappers need the scroll bars built by InitializeComponent, so they must be
			// created after that call.
			HorizontalScrollBar = new HorizontalScrollBarAlias(HorzScroll);
			VerticalScrollBar = new VerticalScrollBarAlias(VertScroll);
				
			_zoom = new ZoomFactor(1.0F,1.0F);
			}
			#endregion

		#region Exported behaviors
		public HorizontalScrollBarAlias HorizontalScrollBar;
		public VerticalScrollBarAlias VerticalScrollBar;

		public System.Windows.Forms.PictureBox FlowChart { get { return FlowChartPanel; } }

		/// <summary>
		/// Zoom is held by reference, so changing sx or sy on the shared object affects every later
		/// position calculation. The bar ranges set by SetPanelSize are not recomputed when zoom
		/// changes.
		/// </summary>
		public ZoomFactor Zoom
		{
			get { return _zoom; }
			set { _zoom = value ; }
		}

		/// <summary>
		/// Sets each bar's range at five ticks per cell, with a page step of one cell and a line
		/// step of one tick; for 40 rows the vertical Maximum becomes 200.
		/// </summary>
		public void SetPanelSize(int rows, int cols)
		{
			_numberOfRows = rows;
			_numberOfCols = cols;

			VertScroll.Maximum = rows*VertTicksPerCell;
			VertScroll.LargeChange = VertTicksPerCell;
			VertScroll.SmallChange = VertTicksPerCell/VertTicksPerCell;
			HorzScroll.Maximum = cols*HorzTicksPerCell;
			HorzScroll.LargeChange = HorzTicksPerCell;
			HorzScroll.SmallChange = HorzTicksPerCell/HorzTicksPerCell;
		}

		public int NumberOfRows {get {return _numberOfRows;}}
		public int NumberOfCols {get {return _numberOfCols;}}

		/// <summary>
		/// The fractional row value is truncated, so with Value 12 the top row is 2 even though the
		/// view starts 0.4 of a cell into it.
		/// </summary>
		public int TopRow {get {return (int)VerticalScrollBar.RowValue;}}
		/// <summary>
		/// Adds the number of whole zoomed cells that fit in the surface height to TopRow, capped
		/// at the last row. For example, a 400-pixel surface with 40-pixel cells at zoom 1 and top
		/// row 2 gives 12.
		/// </summary>
		public int BottomRow { get { return System.Math.Min( TopRow + (int)(FlowChartPanel.Height/ ( CellHeight * _zoom.sy  )), _numberOfRows-1 );}}
		/// <summary>
		/// Rounds up, so a partly visible last row counts toward the page, unlike BottomRow, which
		/// truncates.
		/// </summary>
		public int RowsPerPage { get { return (int)Math.Ceiling(FlowChartPanel.Height / (CellHeight * _zoom.sy)); } }
		public int LeftCol {get {return (int)HorizontalScrollBar.ColumnValue;}}
		public int RightCol {get {return System.Math.Min( LeftCol + (int)(FlowChartPanel.Width/( CellWidth* _zoom.sx)) , _numberOfCols-1);}}

		public int TopTick { get { return VerticalScrollBar.HostBar.Value; } }
		/// <summary>
		/// Divides the client height by the pixels per tick (a zoomed cell height over five) to
		/// count the ticks that fit on screen.
		/// </summary>
		public int BottomTick { get { return TopTick+  (int)(ClientRectangle.Height / (CellHeight *_zoom.sy/VertTicksPerCell)) ; } }
		public int LeftTick { get { return HorizontalScrollBar.HostBar.Value; } }
		public int RightTick { get { return  LeftTick + (int)(ClientRectangle.Width / (CellWidth * _zoom.sx/HorzTicksPerCell)); } }

		protected override bool IsInputKey(Keys AKeyData)
		{
			// Modifier bits are masked off, so Shift or Ctrl with an arrow key is also reported as
			// an input key.
			switch (AKeyData & (Keys.KeyCode))
			{
				case Keys.Escape:
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
				default:
					return base.IsInputKey(AKeyData);
			}
		}
		#region Scrolling

		/// <summary>
		/// Both calls use the partial-visibility test, so the view moves only when no part of the
		/// cell is on screen.
		/// </summary>
		public void SetTopCell(BlockAddress address)
		{
			ScrollVertical(false, address);
			ScrollHorizontal(false, address);
		}

		/// <summary>
		/// Places the top row so that the given row lands where BottomRow is now, keeping the
		/// current visible span and clamping at row 0.
		/// </summary>
		public void SetBottomRow(int rowNumber) { ScrollToRow(System.Math.Max(rowNumber - (BottomRow - TopRow), 0)); }

		/// <summary>
		/// Requires both the top-left and the bottom-right corner of the zoomed cell, measured from
		/// the fractional scroll origin, to lie within this control's Width and Height.
		/// </summary>
		public bool IsWholeCellInView(BlockAddress address)
		{
		float cellWidth = DrawingMetrics.CellSize.Width*Zoom.sx;
		float cellHeight = DrawingMetrics.CellSize.Height*Zoom.sy;
		PointF start = new PointF((address.Col-HorizontalScrollBar.ColumnValue) * cellWidth , (address.Row - VerticalScrollBar.RowValue)*cellHeight);
			if( (start.X <0 || start.X > Width) || (start.Y < 0 || start.Y > Height)) return false;
			start = new PointF((address.Col + 1-HorizontalScrollBar.ColumnValue) * cellWidth , (address.Row + 1 - VerticalScrollBar.RowValue)*cellHeight);
			if( (start.X <0 || start.X > Width) || (start.Y < 0 || start.Y > Height)) return false;
			return true;
		}
		/// <summary>
		/// Passes if the top-left corner is in the area (bounds included) or the bottom-right
		/// corner is in it (zero excluded), so a cell cut by an edge still counts.
		/// </summary>
		public bool IsCellInView(BlockAddress address)
		{
			float cellWidth = DrawingMetrics.CellSize.Width*Zoom.sx;
			float cellHeight = DrawingMetrics.CellSize.Height*Zoom.sy;
			PointF start = new PointF((address.Col-HorizontalScrollBar.ColumnValue) * cellWidth , (address.Row - VerticalScrollBar.RowValue)*cellHeight);
			PointF end = new PointF((address.Col + 1-HorizontalScrollBar.ColumnValue) * cellWidth , (address.Row + 1 - VerticalScrollBar.RowValue)*cellHeight);
			return ((start.X >=0 && start.X <= Width ) && (start.Y >=0 && start.Y <= Height)) ||
					((end.X > 0 && end.X <= Width) && (end.Y > 0 && end.Y <= Height));
		}

		/// <summary>
		/// With cursor true the whole cell must show; otherwise any part is enough. On failure the
		/// bar moves one cell plus the distance to the edge row. For TopRow 10 and row 8, Value
		/// drops by 5 + 2*5 = 15, from 50 to 35, putting row 7 at the top.
		/// </summary>
		public void ScrollVertical(bool cursor, BlockAddress address)
		{
			bool inView = cursor? IsWholeCellInView(address): IsCellInView(address);
			
			if(!inView)
			{
				int newValue = VertScroll.Value;
				if (address.Row <= TopRow) newValue-= VertTicksPerCell + Math.Abs(address.Row-TopRow)*VertTicksPerCell;
				else if (address.Row >= BottomRow) newValue+= VertTicksPerCell + Math.Abs(address.Row-BottomRow)*VertTicksPerCell;
				// The clamp keeps Value within the bar's range, since ScrollBar.Value throws
				// ArgumentOutOfRangeException outside Minimum to Maximum.
				if (newValue < 0) newValue = 0;
				else if (newValue > VertScroll.Maximum) newValue = VertScroll.Maximum;
				VertScroll.Value = newValue;
			}
		}

		/// <summary>
		/// These steppers clamp for the same reason; tickCount counts ticks, not rows.
		/// </summary>
		public void ScrollDown(int tickCount) { VertScroll.Value = System.Math.Min(VertScroll.Value + tickCount, VertScroll.Maximum); }
		public void ScrollUp(int tickCount) { VertScroll.Value = System.Math.Max(VertScroll.Value - tickCount, 0); }
		public void ScrollDownOneRow() { VertScroll.Value = System.Math.Min(VertScroll.Value + VertTicksPerCell, VertScroll.Maximum); }

		public void ScrollUpOneRow() { VertScroll.Value = System.Math.Max(VertScroll.Value - VertTicksPerCell, 0); }

		public void ScrollToTop() { VertScroll.Value = 0; }
		public void ScrollToBottom() { ScrollToRow(NumberOfRows - (BottomRow - TopRow)); }

		/// <summary>
		/// Advances one page, but never past the row at which a full page would end on the last
		/// row. With 100 rows, 12 rows per page and TopRow 95, the target is min(107, 88) = 88.
		/// </summary>
		public void ScrollDownOnePage() { ScrollToRow(System.Math.Min(TopRow + RowsPerPage, System.Math.Max(_numberOfRows - RowsPerPage, 0))); }

		public void ScrollUpOnePage() { ScrollToRow(System.Math.Max(TopRow - RowsPerPage, 0)); }

		/// <summary>
		/// Converts rows to ticks with no clamping, so callers must pass a row whose tick value
		/// lies within the bar's range.
		/// </summary>
		public void ScrollToRow(int rowNumber)
		{
			VertScroll.Value = VertTicksPerCell * rowNumber;
			
		}

		/// <summary>
		/// Applies the same rule as ScrollVertical to the horizontal bar, measured from LeftCol and
		/// RightCol.
		/// </summary>
		public void ScrollHorizontal(bool cursor, BlockAddress address)
		{
			bool inView = cursor? IsWholeCellInView(address): IsCellInView(address);
			
			if(!inView)
			{
				int newValue = HorzScroll.Value;
				if (address.Col <= LeftCol) newValue-= HorzTicksPerCell + Math.Abs(address.Col-LeftCol)*HorzTicksPerCell;
				else if (address.Col >= RightCol) newValue+= HorzTicksPerCell + Math.Abs(address.Col-RightCol)*HorzTicksPerCell;
				if (newValue < 0) newValue = 0;
				else if (newValue > HorzScroll.Maximum) newValue = HorzScroll.Maximum;
				HorzScroll.Value = newValue;
			}
		}

		/// <summary>
		/// One tick is a fifth of a column, so these two scroll by partial cells.
		/// </summary>
		public void ScrollLeftOneTick() { HorzScroll.Value = System.Math.Max(HorzScroll.Value - 1, 0); }

		public void ScrollRightOneTick() { HorzScroll.Value = System.Math.Min(HorzScroll.Value + 1, HorzScroll.Maximum); }

		public void ScrollLeftOneCol() { HorzScroll.Value = System.Math.Max(HorzScroll.Value - HorzTicksPerCell, 0); }

		public void ScrollRightOneCol() { HorzScroll.Value = System.Math.Min(HorzScroll.Value + HorzTicksPerCell, HorzScroll.Maximum); }
		#endregion

		/// <summary>
		/// Maps a cell to surface pixels from the fractional scroll origin. With HorzScroll at 7,
		/// ColumnValue is 1.4, so column 3 starts 1.6 zoomed widths from the left. Each size is
		/// reduced by one pixel, and Rectangle.Ceiling rounds every field up.
		/// </summary>
		public System.Drawing.Rectangle CellRectangleZoom(int Row, int Col)
		{        
			return Rectangle.Ceiling(new RectangleF(
				(Col-HorizontalScrollBar.ColumnValue) * (CellWidth*_zoom.sx),
				(Row - VerticalScrollBar.RowValue)  * (CellHeight*_zoom.sy),
				CellWidth*_zoom.sx-1,
				CellHeight*_zoom.sy-1));
		}

		public System.Drawing.Rectangle CellRectangleZoom(BlockAddress CellLocation)
		{        
			return CellRectangleZoom(CellLocation.Row,CellLocation.Col);
		}

		#endregion

		#region Event hookups & handlers
		/// <summary>
		/// Re-raises the change with this control as sender, so subscribers see the container
		/// rather than the inner bar.
		/// </summary>
		private void VScroll_ValueChanged(object sender, System.EventArgs e)
		{
			VerticalScroll(this,e);
		}
		private void HScroll_ValueChanged(object sender, System.EventArgs e)
		{
			HorizontalScroll(this,e);
		}

		public event EventHandler HorizontalScroll;
		public event EventHandler VerticalScroll;
		#endregion

		#region Private members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private FlowChartSurface FlowChartPanel;
		private System.Windows.Forms.VScrollBar VertScroll;
		private System.Windows.Forms.HScrollBar HorzScroll;
		private readonly int CellWidth;
		private readonly int CellHeight;

		/// <summary>
		/// Scroll ticks per cell; every row and column conversion in this class multiplies or
		/// divides by these.
		/// </summary>
		public const int HorzTicksPerCell = 5;
		public const int VertTicksPerCell = 5;
		/// <summary>
		/// Grid size stored by SetPanelSize; until then it is zero, which makes BottomRow and
		/// RightCol cap at -1.
		/// </summary>
		int _numberOfRows = 0;
		int _numberOfCols = 0;
		ZoomFactor _zoom;

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FlowChartPanel = new FlowChartSurface();
			this.VertScroll = new System.Windows.Forms.VScrollBar();
			this.HorzScroll = new System.Windows.Forms.HScrollBar();
			this.FlowChartPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// FlowChartPanel
			// 
			this.FlowChartPanel.Controls.Add(this.VertScroll);
			this.FlowChartPanel.Controls.Add(this.HorzScroll);
			this.FlowChartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FlowChartPanel.Location = new System.Drawing.Point(0, 0);
			this.FlowChartPanel.Name = "FlowChartPanel";
			this.FlowChartPanel.Size = new System.Drawing.Size(438, 402);
			this.FlowChartPanel.TabIndex = 0;
			// 
			// VertScroll
			// 
			this.VertScroll.Dock = System.Windows.Forms.DockStyle.Right;
			this.VertScroll.Location = new System.Drawing.Point(417, 0);
			this.VertScroll.Name = "VertScroll";
			this.VertScroll.Size = new System.Drawing.Size(21, 381);
			this.VertScroll.TabIndex = 1;
			this.VertScroll.ValueChanged += new System.EventHandler(this.VScroll_ValueChanged);
			// 
			// HorzScroll
			// 
			this.HorzScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.HorzScroll.Location = new System.Drawing.Point(0, 381);
			this.HorzScroll.Name = "HorzScroll";
			this.HorzScroll.Size = new System.Drawing.Size(438, 21);
			this.HorzScroll.TabIndex = 0;
			this.HorzScroll.ValueChanged += new System.EventHandler(this.HScroll_ValueChanged);
			// 
			// FlowChartContainerControl
			// 
			this.Controls.Add(this.FlowChartPanel);
			this.Controls.Add(this.HorzScroll);
			this.Controls.Add(this.VertScroll);
			this.Name = "FlowChartContainerControl";
			this.Size = new System.Drawing.Size(438, 402);
			this.FlowChartPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Scroll bar alias classes

		/// <summary>
		/// Per-axis scale factors read directly by the position calculations; being a mutable
		/// class, one instance is shared by reference.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public class ZoomFactor
		{
			public float sx;
			public float sy;

			public ZoomFactor(float newsx, float newsy)
				{
				sx = newsx;
				sy = newsy;
				}
		}

		/// <summary>
		/// ColumnValue turns the host bar's ticks into columns as a float, for example Value 12
		/// gives 2.4; RowValue below does the same for rows.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public class HorizontalScrollBarAlias
		{
			public System.Windows.Forms.ScrollBar HostBar;

			public HorizontalScrollBarAlias(System.Windows.Forms.ScrollBar Host) { HostBar = Host; }

			public float ColumnValue { get { return System.Convert.ToSingle(HostBar.Value) / System.Convert.ToSingle(ChartContainerControl.HorzTicksPerCell); } }
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public class VerticalScrollBarAlias
		{
			public System.Windows.Forms.ScrollBar HostBar;

			public VerticalScrollBarAlias(System.Windows.Forms.ScrollBar Host) { HostBar = Host; }

			public float RowValue { get { return System.Convert.ToSingle(HostBar.Value) / System.Convert.ToSingle(ChartContainerControl.VertTicksPerCell); } }
		}
		#endregion
	}
}
