/*
 * Part of the flow chart editor form. It contains a helper that trims wrapped text to a height and
 * debug-only dumps of segments, routes and the cell grid. Drag-and-drop handlers turn a dropped
 * block type into a new block at the mouse position. The designer code builds the menus, selector
 * panels, image lists and chart container. Nested types sort do-loop address arrays by column and
 * carry page and print settings, and PrintInfo.SetDefaults seeds paper, printable area and margins
 * from the default printer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks; // for FlowWorks Chart stuff
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
	{
	internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
		{
		/// <summary>
		/// Drops trailing lines until the rest fit in Height, changing the caller's list, and
		/// returns the height they use. Every line is taken to be 1.1 times the height of the
		/// first, so Lines must not be empty. Example: line height 10, Height 35 and 5 lines give
		/// totals 10..50, so 2 lines go and 30 is returned.
		/// </summary>
		private static float TruncateSplitText(Graphics g, List<string> Lines, Font TextFont, float Height)
			{
			int linesToRemove = 0;
			// Only the first line is measured, and the 1.1 factor adds spacing between lines.
			float lineHeight = g.MeasureString(Lines[0], TextFont).Height * 1.1f;
			float totalHeight = 0f;

			foreach (string line in Lines)
				{
				totalHeight += lineHeight;
				// The total only grows, so once it passes Height every later line also counts. The
				// count is therefore exactly the number of trailing lines that do not fit.
				if (totalHeight > Height)
					linesToRemove++;
				}

			// Removes lines from the end of the list only, so the lines that are kept stay in
			// order.
			for (int n = 0; n < linesToRemove; n++)
				Lines.RemoveAt(Lines.Count - 1);

			// If Height is below one line height, every line is removed and 0 is returned.
			return lineHeight * Lines.Count;
			}

		#region DumpSegments, DumpRoute
		[Conditional("DEBUG")]
		private void DumpSegments(List<Segment> SegmentList)
			{
			string s = string.Empty;
			int j = 0;

			// The header widths match the row formats below, so the columns line up.
			Debug.Write(string.Format("{0,5} ", "Seg#"));
			Debug.Write(string.Format("{0,-8} {1,-15} {2,-6}", "Start", "Anchor", "Dir"));
			Debug.Write(string.Format(" {0,-6} {1,-6}", "XOver", "Crner"));
			Debug.WriteLine(string.Format("{0,-8} {1,-15} {2,-6} {3,-6} {4,-4}", "End", "Anchor", "Crner", "Overlay", "Con#"));

			Debug.Write(string.Format("{0,5} ", "----"));
			Debug.Write(string.Format("{0,-8} {1,-15} {2,-6}", "-----", "------", "---"));
			Debug.Write(string.Format(" {0,-6} {1,-6}", "-----", "-----"));
			Debug.WriteLine(string.Format("{0,-8} {1,-15} {2,-6} {3,-6} {4,-4}", "---", "------", "-----", "-------", "----"));

			foreach (Segment seg in SegmentList)
				{
				// j is the segment's position in the list passed in, not a stored number.
				Debug.Write(string.Format("{0,5} ", j));

				// Addresses print as [row,col] in decimal.
				s = "[" + Convert.ToString(seg.Start.Address.Row) + "," + Convert.ToString(seg.Start.Address.Col) + "]";
				Debug.Write(string.Format("{0,-8} {1,-15} {2,-6}", s, seg.Start.Anchor, seg.Direction));

				Debug.Write(string.Format(" {0,-6} {1,-6}", seg.Start.CrossOver, seg.Start.Corner));

				s = "[" + Convert.ToString(seg.End.Address.Row) + "," + Convert.ToString(seg.End.Address.Col) + "]";
				Debug.WriteLine(string.Format("{0,-8} {1,-15} {2,-6} {3,-6} {4,-4}", s, seg.End.Anchor, seg.End.Corner, seg.Overlay, seg.ConnectorID));
				j++;
				}
			}

		[Conditional("DEBUG")]
		private void DumpSegment(Segment segment)
			{
			List<Segment> ls = new List<Segment>();
			ls.Add(segment);
			DumpSegments(ls);
			}

		[Conditional("DEBUG")]
		private void DumpRoute(DetailedRoute Route)
			{
			Debug.WriteLine(string.Format("Route #{0} Status {1}", Route.RouteNumber, Route.Status));
			DumpSegments(Route.Segments);
			}

		/// <summary>
		/// Like the other Dump methods, this is marked Conditional, so calls to it are removed
		/// unless DEBUG is defined.
		/// </summary>
		[Conditional("DEBUG")]
		private void DumpCells()
			{
			for (int row = 0; row < FlowChartContainer.NumberOfRows; row++)
				{
				for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
					{
					// Row is printed as three hex digits and column as two, and an empty cell
					// prints as null.
					if (_cells[row, col] == null)
						Debug.WriteLine(string.Format("[0x{0:x3},0x{1:x2}] null", row, col));
					else
						Debug.WriteLine(string.Format("[0x{0:x3},0x{1:x2}] {2}", row, col, _cells[row, col].ToString()));
					}
				// A blank line separates grid rows.
				Debug.WriteLine("");
				}
			}
		#endregion

		#region FrmFlowChartEditor Events

		/// <summary>
		/// The payload is an int holding a BlockType value. DragEnter accepts only int data, so the
		/// cast here cannot meet another type.
		/// </summary>
		private void FrmFlowChartEditor_DragDrop(object sender, DragEventArgs e)
			{
			int blockdrawingmode = (int)e.Data.GetData(typeof(int));
			_blockDrawingMode = (BlockType)blockdrawingmode;
			Point FrmPnt = PointToClient(Control.MousePosition);
			var mevent = new MouseEventArgs(MouseButtons.None, 0, FrmPnt.X, FrmPnt.Y, 0);
			// A mouse move is built from the drop point so that _mouse is updated before
			// OutsideGrid is read. Without it, the block would be placed from the last tracked
			// position.
			Mouse_Move(sender, mevent);
			if (!_mouse.OutsideGrid)
				{
				CreateBlock();
				}
			// Drawing mode is set whether or not a block was created.
			_gridMode = GridModes.Drawing;
			}

		private void FrmFlowChartEditor_DragEnter(object sender, DragEventArgs e)
			{
			// Only int payloads are accepted, and DragDrop relies on that for its cast.
			if (e.Data.GetDataPresent(typeof(int)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
			}

		private void FrmFlowChartEditor_DragLeave(object sender, EventArgs e)
			{
			}

		private void FrmFlowChartEditor_DragOver(object sender, DragEventArgs e)
			{
			}

		#endregion FrmFlowChartEditor Events

		#region Designer
		/// <summary>
		/// The components container owns the three image lists, so disposing it disposes them.
		/// </summary>
		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		/// <summary>
		/// Top-level menus merge by MatchOnly, and the File items are inserted at merge indices 8
		/// to 12 of the matching parent menu. Zoom items use CheckOnClick, and most handlers are
		/// wired by name here.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmFlowChartEditor));
			this.MenuMain = new MenuStrip();
			this.mnuFile = new ToolStripMenuItem();
			this.mnuFileSave = new ToolStripMenuItem();
			this.mnuFileSaveAs = new ToolStripMenuItem();
			this.mnuFileClose = new ToolStripMenuItem();
			this.mnuFilePrint = new ToolStripMenuItem();
			this.mnuFilePrintPreview = new ToolStripMenuItem();
			this.mnuEdit = new ToolStripMenuItem();
			this.mnuEditUnDo = new ToolStripMenuItem();
			this.mnuEditReDo = new ToolStripMenuItem();
			this.mnuEditSep1 = new ToolStripSeparator();
			this.mnuEditCut = new ToolStripMenuItem();
			this.mnuEditCopy = new ToolStripMenuItem();
			this.mnuEditPaste = new ToolStripMenuItem();
			this.mnuEditDelete = new ToolStripMenuItem();
			this.mnuEditSep2 = new ToolStripSeparator();
			this.mnuEditOffsetDataItems = new ToolStripMenuItem();
			this.mnuEditGoto = new ToolStripMenuItem();
			this.mnuEditFindDataItem = new ToolStripMenuItem();
			this.mnuView = new ToolStripMenuItem();
			this.mnuViewSep1 = new ToolStripSeparator();
			this.mnuViewZoom = new ToolStripMenuItem();
			this.mnuViewZoom200 = new ToolStripMenuItem();
			this.mnuViewZoom190 = new ToolStripMenuItem();
			this.mnuViewZoom180 = new ToolStripMenuItem();
			this.mnuViewZoom175 = new ToolStripMenuItem();
			this.mnuViewZoom170 = new ToolStripMenuItem();
			this.mnuViewZoom160 = new ToolStripMenuItem();
			this.mnuViewZoom150 = new ToolStripMenuItem();
			this.mnuViewZoom140 = new ToolStripMenuItem();
			this.mnuViewZoom130 = new ToolStripMenuItem();
			this.mnuViewZoom125 = new ToolStripMenuItem();
			this.mnuViewZoom120 = new ToolStripMenuItem();
			this.mnuViewZoom110 = new ToolStripMenuItem();
			this.mnuViewZoom100 = new ToolStripMenuItem();
			this.mnuViewZoom75 = new ToolStripMenuItem();
			this.mnuViewZoom50 = new ToolStripMenuItem();
			this.mnuViewZoom25 = new ToolStripMenuItem();
			this.mnuViewComments = new ToolStripMenuItem();
			this.mnuViewNotes = new ToolStripMenuItem();
			this.mnuViewRefresh = new ToolStripMenuItem();
			this.ColSelectorPnl = new Panel();
			this.RowSelectorPnl = new Panel();
			this.RowColSelectorImages = new ImageList(this.components);
			this.BlockContextMenuImages = new ImageList(this.components);
			this.CellContextMenuImages = new ImageList(this.components);
			this.FlowChartContainer = new ChartContainerControl();
			this.MenuMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// MenuMain
			// 
			this.MenuMain.ImageScalingSize = new Size(20, 20);
			this.MenuMain.Items.AddRange(new ToolStripItem[] {
				this.mnuFile,
				this.mnuEdit,
				this.mnuView});
			resources.ApplyResources(this.MenuMain, "MenuMain");
			this.MenuMain.Name = "MenuMain";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuFileSave,
				this.mnuFileSaveAs,
				this.mnuFileClose,
				this.mnuFilePrint,
				this.mnuFilePrintPreview});
			this.mnuFile.MergeAction = MergeAction.MatchOnly;
			this.mnuFile.Name = "mnuFile";
			resources.ApplyResources(this.mnuFile, "mnuFile");
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.MergeAction = MergeAction.Insert;
			this.mnuFileSave.MergeIndex = 8;
			this.mnuFileSave.Name = "mnuFileSave";
			resources.ApplyResources(this.mnuFileSave, "mnuFileSave");
			this.mnuFileSave.Click += new EventHandler(this.mnuFileSave_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.MergeAction = MergeAction.Insert;
			this.mnuFileSaveAs.MergeIndex = 9;
			this.mnuFileSaveAs.Name = "mnuFileSaveAs";
			resources.ApplyResources(this.mnuFileSaveAs, "mnuFileSaveAs");
			this.mnuFileSaveAs.Click += new EventHandler(this.mnuFileSaveAs_Click);
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.MergeAction = MergeAction.Insert;
			this.mnuFileClose.MergeIndex = 10;
			this.mnuFileClose.Name = "mnuFileClose";
			resources.ApplyResources(this.mnuFileClose, "mnuFileClose");
			this.mnuFileClose.Click += new EventHandler(this.mnuClose_Click);
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.MergeAction = MergeAction.Insert;
			this.mnuFilePrint.MergeIndex = 11;
			this.mnuFilePrint.Name = "mnuFilePrint";
			resources.ApplyResources(this.mnuFilePrint, "mnuFilePrint");
			this.mnuFilePrint.Click += new EventHandler(this.mnuFilePrint_Click);
			// 
			// mnuFilePrintPreview
			// 
			this.mnuFilePrintPreview.MergeAction = MergeAction.Insert;
			this.mnuFilePrintPreview.MergeIndex = 12;
			this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
			resources.ApplyResources(this.mnuFilePrintPreview, "mnuFilePrintPreview");
			this.mnuFilePrintPreview.Click += new EventHandler(this.mnuFilePrintPreview_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuEditUnDo,
				this.mnuEditReDo,
				this.mnuEditSep1,
				this.mnuEditCut,
				this.mnuEditCopy,
				this.mnuEditPaste,
				this.mnuEditDelete,
				this.mnuEditSep2,
				this.mnuEditOffsetDataItems,
				this.mnuEditGoto,
				this.mnuEditFindDataItem});
			this.mnuEdit.MergeAction = MergeAction.MatchOnly;
			this.mnuEdit.Name = "mnuEdit";
			resources.ApplyResources(this.mnuEdit, "mnuEdit");
			this.mnuEdit.DropDownOpening += new EventHandler(this.mnuEdit_DropDownOpening);
			// 
			// mnuEditUnDo
			// 
			this.mnuEditUnDo.Name = "mnuEditUnDo";
			resources.ApplyResources(this.mnuEditUnDo, "mnuEditUnDo");
			this.mnuEditUnDo.Click += new EventHandler(this.mnuEditUnDo_Click);
			// 
			// mnuEditReDo
			// 
			this.mnuEditReDo.Name = "mnuEditReDo";
			resources.ApplyResources(this.mnuEditReDo, "mnuEditReDo");
			this.mnuEditReDo.Click += new EventHandler(this.mnuEditReDo_Click);
			// 
			// mnuEditSep1
			// 
			this.mnuEditSep1.Name = "mnuEditSep1";
			resources.ApplyResources(this.mnuEditSep1, "mnuEditSep1");
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Name = "mnuEditCut";
			resources.ApplyResources(this.mnuEditCut, "mnuEditCut");
			this.mnuEditCut.Click += new EventHandler(this.mnuEditCut_Click);
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Name = "mnuEditCopy";
			resources.ApplyResources(this.mnuEditCopy, "mnuEditCopy");
			this.mnuEditCopy.Click += new EventHandler(this.mnuEditCopy_Click);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Name = "mnuEditPaste";
			resources.ApplyResources(this.mnuEditPaste, "mnuEditPaste");
			this.mnuEditPaste.Click += new EventHandler(this.mnuEditPaste_Click);
			// 
			// mnuEditDelete
			// 
			this.mnuEditDelete.Name = "mnuEditDelete";
			resources.ApplyResources(this.mnuEditDelete, "mnuEditDelete");
			this.mnuEditDelete.Click += new EventHandler(this.mnuEditDelete_Click);
			// 
			// mnuEditSep2
			// 
			this.mnuEditSep2.Name = "mnuEditSep2";
			resources.ApplyResources(this.mnuEditSep2, "mnuEditSep2");
			// 
			// mnuEditOffsetDataItems
			// 
			this.mnuEditOffsetDataItems.Name = "mnuEditOffsetDataItems";
			resources.ApplyResources(this.mnuEditOffsetDataItems, "mnuEditOffsetDataItems");
			this.mnuEditOffsetDataItems.Click += new EventHandler(this.mnuEditOffsetDataItems_Click);
			// 
			// mnuEditGoto
			// 
			this.mnuEditGoto.Name = "mnuEditGoto";
			resources.ApplyResources(this.mnuEditGoto, "mnuEditGoto");
			this.mnuEditGoto.Click += new EventHandler(this.mnuEditGoto_Click);
			// 
			// mnuEditFindDataItem
			// 
			this.mnuEditFindDataItem.Name = "mnuEditFindDataItem";
			resources.ApplyResources(this.mnuEditFindDataItem, "mnuEditFindDataItem");
			this.mnuEditFindDataItem.Click += new EventHandler(this.mnuEditFindDataItem_Click);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuViewSep1,
				this.mnuViewZoom,
				this.mnuViewComments,
				this.mnuViewNotes,
				this.mnuViewRefresh});
			this.mnuView.MergeAction = MergeAction.MatchOnly;
			this.mnuView.Name = "mnuView";
			resources.ApplyResources(this.mnuView, "mnuView");
			// 
			// mnuViewSep1
			// 
			this.mnuViewSep1.Name = "mnuViewSep1";
			resources.ApplyResources(this.mnuViewSep1, "mnuViewSep1");
			// 
			// mnuViewZoom
			// 
			this.mnuViewZoom.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuViewZoom200,
				this.mnuViewZoom190,
				this.mnuViewZoom180,
				this.mnuViewZoom175,
				this.mnuViewZoom170,
				this.mnuViewZoom160,
				this.mnuViewZoom150,
				this.mnuViewZoom140,
				this.mnuViewZoom130,
				this.mnuViewZoom125,
				this.mnuViewZoom120,
				this.mnuViewZoom110,
				this.mnuViewZoom100,
				this.mnuViewZoom75,
				this.mnuViewZoom50,
				this.mnuViewZoom25});
			this.mnuViewZoom.Name = "mnuViewZoom";
			resources.ApplyResources(this.mnuViewZoom, "mnuViewZoom");
			this.mnuViewZoom.DropDownOpened += new EventHandler(this.mnuViewZoom_DropDownOpened);
			// 
			// mnuViewZoom200
			// 
			this.mnuViewZoom200.CheckOnClick = true;
			this.mnuViewZoom200.Name = "mnuViewZoom200";
			resources.ApplyResources(this.mnuViewZoom200, "mnuViewZoom200");
			this.mnuViewZoom200.Click += new EventHandler(this.mnuViewZoom200_Click);
			// 
			// mnuViewZoom190
			// 
			this.mnuViewZoom190.CheckOnClick = true;
			this.mnuViewZoom190.Name = "mnuViewZoom190";
			resources.ApplyResources(this.mnuViewZoom190, "mnuViewZoom190");
			this.mnuViewZoom190.Click += new EventHandler(this.mnuViewZoom190_Click);
			// 
			// mnuViewZoom180
			// 
			this.mnuViewZoom180.CheckOnClick = true;
			this.mnuViewZoom180.Name = "mnuViewZoom180";
			resources.ApplyResources(this.mnuViewZoom180, "mnuViewZoom180");
			this.mnuViewZoom180.Click += new EventHandler(this.mnuViewZoom180_Click);
			// 
			// mnuViewZoom175
			// 
			this.mnuViewZoom175.CheckOnClick = true;
			this.mnuViewZoom175.Name = "mnuViewZoom175";
			resources.ApplyResources(this.mnuViewZoom175, "mnuViewZoom175");
			this.mnuViewZoom175.Click += new EventHandler(this.mnuViewZoom175_Click);
			// 
			// mnuViewZoom170
			// 
			this.mnuViewZoom170.CheckOnClick = true;
			this.mnuViewZoom170.Name = "mnuViewZoom170";
			resources.ApplyResources(this.mnuViewZoom170, "mnuViewZoom170");
			this.mnuViewZoom170.Click += new EventHandler(this.mnuViewZoom170_Click);
			// 
			// mnuViewZoom160
			// 
			this.mnuViewZoom160.CheckOnClick = true;
			this.mnuViewZoom160.Name = "mnuViewZoom160";
			resources.ApplyResources(this.mnuViewZoom160, "mnuViewZoom160");
			this.mnuViewZoom160.Click += new EventHandler(this.mnuViewZoom160_Click);
			// 
			// mnuViewZoom150
			// 
			this.mnuViewZoom150.CheckOnClick = true;
			this.mnuViewZoom150.Name = "mnuViewZoom150";
			resources.ApplyResources(this.mnuViewZoom150, "mnuViewZoom150");
			this.mnuViewZoom150.Click += new EventHandler(this.mnuViewZoom150_Click);
			// 
			// mnuViewZoom140
			// 
			this.mnuViewZoom140.CheckOnClick = true;
			this.mnuViewZoom140.Name = "mnuViewZoom140";
			resources.ApplyResources(this.mnuViewZoom140, "mnuViewZoom140");
			this.mnuViewZoom140.Click += new EventHandler(this.mnuViewZoom140_Click);
			// 
			// mnuViewZoom130
			// 
			this.mnuViewZoom130.CheckOnClick = true;
			this.mnuViewZoom130.Name = "mnuViewZoom130";
			resources.ApplyResources(this.mnuViewZoom130, "mnuViewZoom130");
			this.mnuViewZoom130.Click += new EventHandler(this.mnuViewZoom130_Click);
			// 
			// mnuViewZoom125
			// 
			this.mnuViewZoom125.CheckOnClick = true;
			this.mnuViewZoom125.Name = "mnuViewZoom125";
			resources.ApplyResources(this.mnuViewZoom125, "mnuViewZoom125");
			this.mnuViewZoom125.Click += new EventHandler(this.mnuViewZoom125_Click);
			// 
			// mnuViewZoom120
			// 
			this.mnuViewZoom120.CheckOnClick = true;
			this.mnuViewZoom120.Name = "mnuViewZoom120";
			resources.ApplyResources(this.mnuViewZoom120, "mnuViewZoom120");
			this.mnuViewZoom120.Click += new EventHandler(this.mnuViewZoom120_Click);
			// 
			// mnuViewZoom110
			// 
			this.mnuViewZoom110.CheckOnClick = true;
			this.mnuViewZoom110.Name = "mnuViewZoom110";
			resources.ApplyResources(this.mnuViewZoom110, "mnuViewZoom110");
			this.mnuViewZoom110.Click += new EventHandler(this.mnuViewZoom110_Click);
			// 
			// mnuViewZoom100
			// 
			this.mnuViewZoom100.CheckOnClick = true;
			this.mnuViewZoom100.Name = "mnuViewZoom100";
			resources.ApplyResources(this.mnuViewZoom100, "mnuViewZoom100");
			this.mnuViewZoom100.Click += new EventHandler(this.mnuViewZoom100_Click);
			// 
			// mnuViewZoom75
			// 
			this.mnuViewZoom75.CheckOnClick = true;
			this.mnuViewZoom75.Name = "mnuViewZoom75";
			resources.ApplyResources(this.mnuViewZoom75, "mnuViewZoom75");
			this.mnuViewZoom75.Click += new EventHandler(this.mnuViewZoom75_Click);
			// 
			// mnuViewZoom50
			// 
			this.mnuViewZoom50.CheckOnClick = true;
			this.mnuViewZoom50.Name = "mnuViewZoom50";
			resources.ApplyResources(this.mnuViewZoom50, "mnuViewZoom50");
			this.mnuViewZoom50.Click += new EventHandler(this.mnuViewZoom50_Click);
			// 
			// mnuViewZoom25
			// 
			this.mnuViewZoom25.CheckOnClick = true;
			this.mnuViewZoom25.Name = "mnuViewZoom25";
			resources.ApplyResources(this.mnuViewZoom25, "mnuViewZoom25");
			this.mnuViewZoom25.Click += new EventHandler(this.mnuViewZoom25_Click);
			// 
			// mnuViewComments
			// 
			this.mnuViewComments.CheckOnClick = true;
			this.mnuViewComments.Name = "mnuViewComments";
			resources.ApplyResources(this.mnuViewComments, "mnuViewComments");
			this.mnuViewComments.Click += new EventHandler(this.mnuViewComments_Click);
			// 
			// mnuViewNotes
			// 
			this.mnuViewNotes.Name = "mnuViewNotes";
			resources.ApplyResources(this.mnuViewNotes, "mnuViewNotes");
			this.mnuViewNotes.Click += new EventHandler(this.mnuViewNotes_Click);
			// 
			// mnuViewRefresh
			// 
			this.mnuViewRefresh.Name = "mnuViewRefresh";
			resources.ApplyResources(this.mnuViewRefresh, "mnuViewRefresh");
			this.mnuViewRefresh.Click += new EventHandler(this.mnuViewRefresh_Click);
			// 
			// ColSelectorPnl
			// 
			this.ColSelectorPnl.BackColor = Color.White;
			resources.ApplyResources(this.ColSelectorPnl, "ColSelectorPnl");
			this.ColSelectorPnl.Name = "ColSelectorPnl";
			this.ColSelectorPnl.Paint += new PaintEventHandler(this.ColSelectorPnl_Paint);
			this.ColSelectorPnl.MouseClick += new MouseEventHandler(this.ColSelectorPnl_MouseClick);
			// 
			// RowSelectorPnl
			// 
			this.RowSelectorPnl.BackColor = Color.White;
			resources.ApplyResources(this.RowSelectorPnl, "RowSelectorPnl");
			this.RowSelectorPnl.Name = "RowSelectorPnl";
			this.RowSelectorPnl.Paint += new PaintEventHandler(this.RowSelectorPnl_Paint);
			this.RowSelectorPnl.MouseClick += new MouseEventHandler(this.RowSelectorPnl_MouseClick);
			this.RowSelectorPnl.MouseDown += new MouseEventHandler(this.RowSelectorPnl_MouseDown);
			// 
			// RowColSelectorImages
			// 
			this.RowColSelectorImages.ImageStream = ((ImageListStreamer)(resources.GetObject("RowColSelectorImages.ImageStream")));
			this.RowColSelectorImages.TransparentColor = Color.Transparent;
			this.RowColSelectorImages.Images.SetKeyName(0, "row-insert-above.gif");
			this.RowColSelectorImages.Images.SetKeyName(1, "row-insert-below.gif");
			this.RowColSelectorImages.Images.SetKeyName(2, "row-delete.gif");
			this.RowColSelectorImages.Images.SetKeyName(3, "row-delete-contents.gif");
			this.RowColSelectorImages.Images.SetKeyName(4, "col-insert-before.gif");
			this.RowColSelectorImages.Images.SetKeyName(5, "col-insert-after.gif");
			this.RowColSelectorImages.Images.SetKeyName(6, "col-delete.gif");
			// 
			// BlockContextMenuImages
			// 
			this.BlockContextMenuImages.ImageStream = ((ImageListStreamer)(resources.GetObject("BlockContextMenuImages.ImageStream")));
			this.BlockContextMenuImages.TransparentColor = Color.Transparent;
			this.BlockContextMenuImages.Images.SetKeyName(0, "properties.gif");
			// 
			// CellContextMenuImages
			// 
			this.CellContextMenuImages.ImageStream = ((ImageListStreamer)(resources.GetObject("CellContextMenuImages.ImageStream")));
			this.CellContextMenuImages.TransparentColor = Color.Transparent;
			this.CellContextMenuImages.Images.SetKeyName(0, "SelectWithTransparent.jpg");
			this.CellContextMenuImages.Images.SetKeyName(1, "connect.bmp");
			// 
			// FlowChartContainer
			// 
			resources.ApplyResources(this.FlowChartContainer, "FlowChartContainer");
			this.FlowChartContainer.Name = "FlowChartContainer";
			// 
			// FrmFlowChartEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.FlowChartContainer);
			this.Controls.Add(this.RowSelectorPnl);
			this.Controls.Add(this.ColSelectorPnl);
			this.Controls.Add(this.MenuMain);
			this.Name = "FrmFlowChartEditor";
			this.FormClosing += new FormClosingEventHandler(this.FCE_FormClosing);
			this.Load += new EventHandler(this.FCE_Load);
			this.ResizeEnd += new EventHandler(this.FCE_ResizeEnd);
			this.MenuMain.ResumeLayout(false);
			this.MenuMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			}
		#endregion

		#region Nested Types
		/// <summary>
		/// Orders address arrays by the column of their first element only, and ties compare equal.
		/// An empty array throws.
		/// </summary>
		private class DoLoopColumnComparer : IComparer<BlockAddress[]>
			{
			public int Compare(BlockAddress[] x, BlockAddress[] y)
				{
				// Ties return 0, so arrays in the same column keep no defined order under a sort
				// that is not stable.
				if (x[0].Col < y[0].Col)
					return -1;
				if (x[0].Col > y[0].Col)
					return 1;
				return 0;
				}
			}

		public class DataItemDescriptor
			{
			}

		/// <summary>
		/// The grid row and column that a printed page starts at.
		/// </summary>
		internal struct Page
			{
			/// <summary>
			/// Grid column and row at the page's top-left corner.
			/// </summary>
			public int StartCol;
			public int StartRow;

			public Page(int startCol, int startRow)
				{
				StartCol = startCol;
				StartRow = startRow;
				}
			}

		/// <summary>
		/// A mutable struct, so SetDefaults changes only the copy it is called on; calling it on a
		/// readonly field or on a value returned from a method leaves the stored value unchanged.
		/// </summary>
		internal struct PrintInfo
			{
			internal bool Preview;
			internal int Copies;
			internal string PrinterName;
			internal RectangleF PaperRect;
			internal RectangleF PrintableRect;
			internal Font Font;
			internal float LineHeight;
			internal RectangleF HeaderFooterRect;
			internal RectangleF RowColLabelRect;
			internal RectangleF FlowChartRect;
			internal bool Landscape;
			internal int ColumnsPerPage;
			internal int RowsPerPage;
			internal float LeftMargin;
			internal float RightMargin;
			internal float TopMargin;
			internal float BottomMargin;
			internal float Zoom;
			internal PrintRange PrintRange;
			internal int StartPage;
			internal int EndPage;
			internal int LastPage;
			internal List<BlockText> PageText;
			internal int PageNumber;
			internal PointF PageNumberPt;
			internal bool FirstTime;
			internal bool ColorPrinting;
			internal SortedList<int, Page> Pages;

			/// <summary>
			/// Font must be set before this is called, because it is used to measure LineHeight and
			/// a null font throws.
			/// </summary>
			internal void SetDefaults()
				{
				// printer units are hundredths of an inch, margins are in inches
				using (PrintDocument doc = new PrintDocument())
					{
					PageSettings pageSettings = doc.PrinterSettings.DefaultPageSettings;
					PaperRect = new RectangleF(pageSettings.Bounds.Location, pageSettings.Bounds.Size);
					PrintableRect = doc.PrinterSettings.DefaultPageSettings.PrintableArea;
					// The sample string has both tall and descending letters, so the height covers
					// a full line.
					LineHeight = doc.PrinterSettings.CreateMeasurementGraphics().MeasureString("Wy", Font).Height;
					}

				// Fixed grid counts per page, not derived from the paper size.
				RowsPerPage = 8;
				ColumnsPerPage = 5;

				BottomMargin = 0.5f;
				// Each margin is the larger of its default and the printer's unprintable strip on
				// that side. Example: a printable area starting 30 units in sets LeftMargin to
				// 0.30.
				BottomMargin = Math.Max(BottomMargin, (PaperRect.Bottom - PrintableRect.Bottom) / 100f);
				LeftMargin = 0.25f;
				LeftMargin = Math.Max(LeftMargin, (PrintableRect.Left - PaperRect.Left) / 100f);
				TopMargin = 0.25f;
				TopMargin = Math.Max(TopMargin, (PrintableRect.Top - PaperRect.Top) / 100f);
				RightMargin = 0.25f;
				RightMargin = Math.Max(RightMargin, (PaperRect.Right - PrintableRect.Right) / 100f);

				// Margins are converted back to hundredths. Example: an 850-wide page with 0.25
				// margins gives a width of 800.
				HeaderFooterRect = new RectangleF(
					PaperRect.Left + LeftMargin * 100f,
					PaperRect.Top + TopMargin * 100f,
					PaperRect.Width - (LeftMargin + RightMargin) * 100f,
					PaperRect.Height - (TopMargin + BottomMargin) * 100f);

				StartPage = 0;
				EndPage = 0;
				LastPage = 2;
				ColorPrinting = false;
				Copies = 1;
				FirstTime = false;
				PageNumber = 0;
				// Pages and PageText are left null, and code that pages through the output must
				// create them first.
				Pages = null;
				PageText = null;
				// Zoom starts at 0, so it has to be set before it is used to scale anything.
				Zoom = 0f;
				}
			}
		#endregion
		}

	}
