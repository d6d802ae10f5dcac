/*
 * Paints a flow chart with GDI+: block outlines (square, enable-style with rounded sides, and
 * diamond decision blocks) with their outgoing connector stubs, selection handles, block text, and
 * the line segments between cells with hop-overs, rounded corners, arrows and filled line ends.
 * Pens, brushes and fonts all come from the DrawingCache given to the constructor. Geometry comes
 * from DrawingMetrics with no offset for the cell's position, and blocks taller than one row shift
 * their lower parts down by (height - 1) cell heights. The block methods call ConnectorInx to
 * learn whether a segment leaves an anchor, then pick a stub length and pen from that, the
 * in-process point, selection state and App.MonitorMode. Segment clips each segment to the cell
 * being painted, trims it for cross-overs and corners, picks a pen, then draws the line, arcs, an
 * arrow and, through DrawPermanentLineEnd, a line end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
	/// <summary>
	/// Holds no state besides the shared cache, so one instance can paint any number of cells as
	/// long as each call gets a Graphics already set up for the target cell.
	/// </summary>
	internal sealed class FCE_Draw
	{
		/// <summary>
		/// Shared cache of pens, brushes and fonts. This class only borrows these objects and never
		/// disposes them, unlike the thin pens and GraphicsPaths it creates per call and disposes
		/// itself.
		/// </summary>
		private readonly DrawingCache _drawingCache;

		/// <summary>
		/// Stores the cache reference without checking it, so a null cache only fails at the first
		/// drawing call.
		/// </summary>
		public FCE_Draw(DrawingCache cache)
		{
			_drawingCache = cache;
		}

		// Square Blocks
		public void SquareBlock(Graphics g, Cells cells, Cell targetCell, Selections selection, SegmentPoint ipl, bool colorBlocks)
		{
			Rectangle rect;
			// Number of rows the block spans beyond the first. A one-row block gives 0 and a
			// three-row block gives 2, so every bottom-side coordinate below moves down by 2 *
			// CellSize.Height.
			int h = targetCell.Block.Height - 1;

			// The block's base height equals BlockRect.Width, which makes a one-row block square,
			// and each extra row adds one cell height. For example, with Width 40, cell height 60
			// and h = 1, the rectangle is 40 by 100. Rectangle.Ceiling rounds the float rectangle
			// up to whole pixels for the fill.
			rect = Rectangle.Ceiling(new RectangleF(DrawingMetrics.BlockRect.Left
				, DrawingMetrics.BlockRect.Top
				, DrawingMetrics.BlockRect.Width
				, DrawingMetrics.BlockRect.Width + (h * DrawingMetrics.CellSize.Height)));

			// colorBlocks chooses between the block fill brush and the plain designer brush. The
			// outline below uses BlockEdgePen in both cases.
			if (colorBlocks)
			{
				g.FillRectangle(_drawingCache.BlockFillBrush, rect);
			}
			else
			{
				g.FillRectangle(_drawingCache.DesignerBrush, rect);
			}
			// The edge is drawn after the fill, using the same float geometry, so it stays visible
			// on top of the filled area.
			g.DrawRectangle(_drawingCache.BlockEdgePen, DrawingMetrics.BlockRect.Left, DrawingMetrics.BlockRect.Top, DrawingMetrics.BlockRect.Width,
				DrawingMetrics.BlockRect.Width + (h * DrawingMetrics.CellSize.Height));
			// This is a "No Destination" block so don't draw out connector
			if (targetCell.Block is CNoDestinationBlock) return;

			// The result is dereferenced without a check, so any block that gets past the
			// CNoDestinationBlock test is expected to carry an out connection.
			Connection bottomConnection = targetCell.Block.Connections.Find(Connections.IsOutConnection);

			// An out connection with no source anchor means nothing leaves the bottom, so no stub
			// is drawn.
			if (bottomConnection.SourceAnchor == Anchor.None) return;

			// ConnectorInx returns -1 when no segment starts at this anchor. That case gets the
			// short "no connection" stub. Any other value gets the longer stub that meets the
			// first segment of the line.
			int connectorInx = ConnectorInx(cells, targetCell, bottomConnection.SourceAnchor);
			if (connectorInx == -1)
			{
				// When the in-process line starts at this cell, the unconnected stub is stretched
				// by OutConnectorIPLExtension and drawn with the in-process pen, so it meets the
				// line being drawn.
				if (ipl.Address == targetCell.Address)
				{
					g.DrawLine(_drawingCache.InProcessLinePen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (h * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (h * DrawingMetrics.CellSize.Height) + DrawingMetrics.OutConnectorIPLExtension);
				}
				else
				{
					Pen curPen;
					curPen = GetBlockTailLinePen(targetCell.Block);
					g.DrawLine(curPen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (h * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (h * DrawingMetrics.CellSize.Height));
				}
			}
			else if (LANTALOR.Net.Utilities.App.MonitorMode == false && selection.ConnectorIDs.Contains(connectorInx))
			{
				// Selected connectors are highlighted only outside monitor mode. In monitor mode
				// the same connector falls through to the normal tail pen.
				g.DrawLine(_drawingCache.LinePenSelected,
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + (h * DrawingMetrics.CellSize.Height),
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (h * DrawingMetrics.CellSize.Height));
			}
			else
			{
				Pen curPen;
				curPen = GetBlockTailLinePen(targetCell.Block);
				// This branch uses the same long stub as the selected case, but with the pen
				// GetBlockTailLinePen returns.
				g.DrawLine(curPen,
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + (h * DrawingMetrics.CellSize.Height),
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (h * DrawingMetrics.CellSize.Height));
			}
		}

		// Block with small vertical block on both sides. Used for enable block and first/last block of step with common processing 
		public void EnableBlock(Graphics g, Cells cells, Cell targetCell, Selections selection, bool colorBlocks)
		{
			// Extra rows beyond the first, as in SquareBlock. Only the lower arcs, the sides and
			// the bottom edge move by this amount.
			int h = targetCell.Block.Height - 1;

			// Anti-aliasing is switched on for the rounded outline and switched back to Default
			// once the outline is finished.
			g.SmoothingMode = SmoothingMode.HighQuality;

			// Per-call pen in the fill colour. It is created here and disposed after the fill,
			// because it is not part of the cache.
			Pen thinPen;
			if (colorBlocks)
			{
				thinPen = new Pen(_drawingCache.BlockFillBrush, 1.0f);
			}
			else
			{
				thinPen = new Pen(_drawingCache.DesignerBrush, 1.0f);
			}

			// The vertical offset as a float, so it can be added directly to the PointF and
			// RectangleF metrics.
			float y = h * DrawingMetrics.CellSize.Height;
			// The lower corner arcs are copied and moved down by y. The upper arcs stay at their
			// DrawingMetrics positions whatever the block height.
			RectangleF lowerRightArc = new RectangleF(new PointF(DrawingMetrics.EnableLowerRightArc.X, DrawingMetrics.EnableLowerRightArc.Y + y), DrawingMetrics.EnableLowerRightArc.Size);
			RectangleF lowerLeftArc = new RectangleF(new PointF(DrawingMetrics.EnableLowerLeftArc.X, DrawingMetrics.EnableLowerLeftArc.Y + y), DrawingMetrics.EnableLowerLeftArc.Size);

			// The outline is traced in one continuous order: upper-left arc, top edge, upper-right
			// arc, right side, lower-right arc, bottom edge, lower-left arc, left side.
			// GraphicsPath joins each piece to the end of the previous one, so reordering these
			// calls would add stray joining lines and spoil the fill.
			GraphicsPath block = new GraphicsPath();
			block.AddArc(DrawingMetrics.EnableUpperLeftArc, DrawingMetrics.EnableUpperLeftStartAngle, DrawingMetrics.EnableUpperLeftSweepAngle);
			block.AddLine(DrawingMetrics.EnableTopStart, new PointF(DrawingMetrics.EnableTopStart.X + DrawingMetrics.EnableWidth, DrawingMetrics.EnableTopStart.Y));
			block.AddArc(DrawingMetrics.EnableUpperRightArc, DrawingMetrics.EnableUpperRightStartAngle, DrawingMetrics.EnableUpperRightSweepAngle);
			block.AddLine(DrawingMetrics.EnableRightSideTop, new PointF(DrawingMetrics.EnableRightSideTop.X, DrawingMetrics.EnableRightSideTop.Y + DrawingMetrics.EnableHeight + y));
			block.AddArc(lowerRightArc, DrawingMetrics.EnableLowerRightStartAngle, DrawingMetrics.EnableLowerRightSweepAngle);
			block.AddLine(new PointF(DrawingMetrics.EnableBottomLeft.X + DrawingMetrics.EnableWidth, DrawingMetrics.EnableBottomLeft.Y + y), new PointF(DrawingMetrics.EnableBottomLeft.X, DrawingMetrics.EnableBottomLeft.Y + y));
			block.AddArc(lowerLeftArc, DrawingMetrics.EnableLowerLeftStartAngle, DrawingMetrics.EnableLowerLeftSweepAngle);
			block.AddLine(new PointF(DrawingMetrics.EnableLeftSideTop.X, DrawingMetrics.EnableLeftSideTop.Y + DrawingMetrics.EnableHeight + y), DrawingMetrics.EnableLeftSideTop);

			// Stroking the path in the fill colour before filling widens the filled shape by half
			// the pen width, so the fill reaches out under the edge lines drawn afterwards.
			g.DrawPath(thinPen, block);

			if (colorBlocks)
			{
				g.FillPath(_drawingCache.BlockFillBrush, block);
			}
			else
			{
				g.FillPath(_drawingCache.DesignerBrush, block);
			}
			// The temporary pen and path are released here. Everything drawn after this point uses
			// cached pens only.
			thinPen.Dispose();
			block.Dispose();
			// The visible edge is drawn piece by piece with the same arcs and lines as the path,
			// on top of the fill. Any change to the path above has to be mirrored here, or the
			// edge and the fill will no longer line up.
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.EnableUpperLeftArc, DrawingMetrics.EnableUpperLeftStartAngle, DrawingMetrics.EnableUpperLeftSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.EnableTopStart, new PointF(DrawingMetrics.EnableTopStart.X + DrawingMetrics.EnableWidth, DrawingMetrics.EnableTopStart.Y));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.EnableUpperRightArc, DrawingMetrics.EnableUpperRightStartAngle, DrawingMetrics.EnableUpperRightSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.EnableRightSideTop, new PointF(DrawingMetrics.EnableRightSideTop.X, DrawingMetrics.EnableRightSideTop.Y + DrawingMetrics.EnableHeight + y));
			g.DrawArc(_drawingCache.BlockEdgePen, lowerRightArc, DrawingMetrics.EnableLowerRightStartAngle, DrawingMetrics.EnableLowerRightSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, new PointF(DrawingMetrics.EnableBottomLeft.X + DrawingMetrics.EnableWidth, DrawingMetrics.EnableBottomLeft.Y + y), new PointF(DrawingMetrics.EnableBottomLeft.X, DrawingMetrics.EnableBottomLeft.Y + y));
			g.DrawArc(_drawingCache.BlockEdgePen, lowerLeftArc, DrawingMetrics.EnableLowerLeftStartAngle, DrawingMetrics.EnableLowerLeftSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, new PointF(DrawingMetrics.EnableLeftSideTop.X, DrawingMetrics.EnableLeftSideTop.Y + DrawingMetrics.EnableHeight + y), DrawingMetrics.EnableLeftSideTop);
			// From here on the connector stubs are drawn with the default smoothing mode.
			g.SmoothingMode = SmoothingMode.Default;

			Connection bottomConnection = targetCell.Block.Connections.Find(Connections.IsOutConnection);
			// Unlike SquareBlock and the diamond methods, this method has no in-process extension
			// and no monitor-mode check. When there is no source anchor, the else branch still
			// draws a short stub with the plain LinePen.
			if (bottomConnection.SourceAnchor != Anchor.None)
			{
				int connectorInx = ConnectorInx(cells, targetCell, bottomConnection.SourceAnchor);
				// No segment starts at the anchor, so the short unconnected stub is drawn.
				if (connectorInx == -1)
				{
					Pen curPen;
					curPen = GetBlockTailLinePen(targetCell.Block);
					g.DrawLine(curPen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + y,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + y);
				}
				else if (selection.ConnectorIDs.Contains(connectorInx))
					g.DrawLine(_drawingCache.LinePenSelected,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + y,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + y);
				else
				{
					Pen curPen;
					curPen = GetBlockTailLinePen(targetCell.Block);
					g.DrawLine(curPen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + y,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + y);
				}
			}
			else
				g.DrawLine(_drawingCache.LinePen,
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + y,
					DrawingMetrics.OutConnectorStart.X,
					DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + y);
		}

		// DiamondBlock
		public void DiamondBlock(Graphics g, Cells cells, Cell targetCell, Selections selection, SegmentPoint ipl, bool colorBlocks)
		{
			// Anti-aliasing is on for the diamond outline only and is reset to Default before the
			// connectors and labels are drawn.
			g.SmoothingMode = SmoothingMode.HighQuality;

			Pen curPen;
			Pen thinPen;

			// Extra rows beyond the first, kept as a float because it scales float metrics. It is
			// cast back to int further down for the right-connector offset.
			float height = targetCell.Block.Height - 1;

			// Temporary pen in the fill colour, used once to stroke the path before the fill and
			// then disposed.
			thinPen = colorBlocks ? new Pen(_drawingCache.BlockFillBrush, 1.0f) : new Pen(_drawingCache.DesignerBrush, 1.0f);

			// The path starts on the upper right slanted side and runs clockwise: upper-right arc,
			// right side, lower-right arc, both lower slanted sides, lower-left arc, left side,
			// upper-left arc, and back along the upper left slanted side. Only the straight sides
			// and everything below them are stretched by the extra rows.
			GraphicsPath diamond = new GraphicsPath();
			diamond.AddLine(DrawingMetrics.DiamondRightTopSideStart, DrawingMetrics.DiamondRightTopSideEnd);
			diamond.AddArc(DrawingMetrics.DiamondUpperRightCornerArc, DrawingMetrics.DiamondUpperRightCornerStartAngle, DrawingMetrics.DiamondUpperRightCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondRightSideStart.X, DrawingMetrics.DiamondRightSideStart.Y, DrawingMetrics.DiamondRightSideEnd.X, DrawingMetrics.DiamondRightSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondLowerRightCornerArc.X,
				DrawingMetrics.DiamondLowerRightCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerRightCornerArc.Width, DrawingMetrics.DiamondLowerRightCornerArc.Height,
				DrawingMetrics.DiamondLowerRightCornerStartAngle, DrawingMetrics.DiamondLowerRightCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondRightBottomStart.X, DrawingMetrics.DiamondRightBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondRightBottomEnd.X, DrawingMetrics.DiamondRightBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddLine(DrawingMetrics.DiamondLeftBottomStart.X, DrawingMetrics.DiamondLeftBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondLeftBottomEnd.X, DrawingMetrics.DiamondLeftBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondLowerLeftCornerArc.X,
				DrawingMetrics.DiamondLowerLeftCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerLeftCornerArc.Width, DrawingMetrics.DiamondLowerLeftCornerArc.Height,
				DrawingMetrics.DiamondLowerLeftCornerStartAngle, DrawingMetrics.DiamondLowerLeftCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondLeftSideStart.X, DrawingMetrics.DiamondLeftSideStart.Y, DrawingMetrics.DiamondLeftSideEnd.X,
				DrawingMetrics.DiamondLeftSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondUpperLeftCornerArc, DrawingMetrics.DiamondUpperLeftCornerStartAngle, DrawingMetrics.DiamondUpperLeftCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondLeftTopStart, DrawingMetrics.DiamondLeftTopEnd);

			// The path is stroked in the fill colour and then filled, which extends the fill under
			// the edge lines. The thin pen is disposed before the fill, which does not need it.
			g.DrawPath(thinPen, diamond);
			thinPen.Dispose();

			g.FillPath(colorBlocks ? _drawingCache.BlockFillBrush : _drawingCache.DesignerBrush, diamond);
			diamond.Dispose();
			// The edge lines repeat the path geometry with BlockEdgePen so they sit on top of the
			// fill. Both copies of the geometry must change together.
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightTopSideStart, DrawingMetrics.DiamondRightTopSideEnd);
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondUpperRightCornerArc, DrawingMetrics.DiamondUpperRightCornerStartAngle, DrawingMetrics.DiamondUpperRightCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightSideStart.X, DrawingMetrics.DiamondRightSideStart.Y, DrawingMetrics.DiamondRightSideEnd.X, DrawingMetrics.DiamondRightSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLowerRightCornerArc.X,
				DrawingMetrics.DiamondLowerRightCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerRightCornerArc.Width, DrawingMetrics.DiamondLowerRightCornerArc.Height,
				DrawingMetrics.DiamondLowerRightCornerStartAngle, DrawingMetrics.DiamondLowerRightCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightBottomStart.X, DrawingMetrics.DiamondRightBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondRightBottomEnd.X, DrawingMetrics.DiamondRightBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftBottomStart.X, DrawingMetrics.DiamondLeftBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondLeftBottomEnd.X, DrawingMetrics.DiamondLeftBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLowerLeftCornerArc.X,
				DrawingMetrics.DiamondLowerLeftCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerLeftCornerArc.Width, DrawingMetrics.DiamondLowerLeftCornerArc.Height,
				DrawingMetrics.DiamondLowerLeftCornerStartAngle, DrawingMetrics.DiamondLowerLeftCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftSideStart.X, DrawingMetrics.DiamondLeftSideStart.Y, DrawingMetrics.DiamondLeftSideEnd.X,
				DrawingMetrics.DiamondLeftSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondUpperLeftCornerArc, DrawingMetrics.DiamondUpperLeftCornerStartAngle, DrawingMetrics.DiamondUpperLeftCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftTopStart, DrawingMetrics.DiamondLeftTopEnd);
			g.SmoothingMode = SmoothingMode.Default;

			// A LoopBack segment anywhere in this cell makes the right-hand stub a fixed loop-back
			// stub instead of an ordinary connector.
			bool loop = false;
			foreach (Segment segment in targetCell.Segments)
			{
				if (segment.Type == LineType.LoopBack)
				{
					loop = true;
					break;
				}
			}

			Connection bottomConnection;
			Connection rightConnection;
			// Both connections are looked up by role and dereferenced directly, so a diamond block
			// is expected to have both a yes and a no connection.
			Connection yesConnection = targetCell.Block.Connections.Find(Connections.IsYes);
			Connection noConnection = targetCell.Block.Connections.Find(Connections.IsNo);

			string yesVerbage;
			string noVerbage;
			// Works out which connection leaves the bottom and which leaves the right. After this
			// branch, noVerbage holds the bottom label and yesVerbage the right label. When the
			// yes connection uses BottomCenter, the bottom shows FlowChart_Resources.Y and the
			// right shows FlowChart_Resources.N; otherwise they are the other way round.
			if (yesConnection.SourceAnchor == Anchor.BottomCenter)
			{
				yesVerbage = FlowChart_Resources.N;
				noVerbage = FlowChart_Resources.Y;
				bottomConnection = yesConnection;
				rightConnection = noConnection;
			}
			else
			{
				yesVerbage = FlowChart_Resources.Y;
				noVerbage = FlowChart_Resources.N;
				bottomConnection = noConnection;
				rightConnection = yesConnection;
			}

			// The right stub starts at one of two metric points, depending on whether the right
			// connection uses the BottomRight anchor.
			PointF rightConnectorPoint = rightConnection.SourceAnchor == Anchor.BottomRight ? DrawingMetrics.BottomRightConnectorStart : DrawingMetrics.RightConnectorStart;
			// Moves the right stub down by half the extra rows, rounded down by integer division.
			// Height 2 gives 1 / 2 = 0 rows, so it stays put. Height 3 gives 2 / 2 = 1 row, so it
			// moves down one cell height.
			rightConnectorPoint.Y += ((int)height / 2) * DrawingMetrics.CellSize.Height;

			// Looked up before the anchor test. For BottomCenter on a multi-row block,
			// ConnectorInx searches the block's bottom-row cell.
			int connectorInx = ConnectorInx(cells, targetCell, bottomConnection.SourceAnchor);
			if (bottomConnection.SourceAnchor != Anchor.None)
			{
				if (connectorInx == -1)
				{
					// No connection yet, and the in-process line starts here, so the stub is
					// lengthened with the in-process pen. This is the same rule SquareBlock uses.
					if (ipl.Address == targetCell.Address)
					{
						g.DrawLine(_drawingCache.InProcessLinePen,
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (height * DrawingMetrics.CellSize.Height) + DrawingMetrics.OutConnectorIPLExtension);
					}
					else
					{
						curPen = GetBlockTailLinePen(targetCell.Block);
						g.DrawLine(curPen,
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (height * DrawingMetrics.CellSize.Height));
					}
				}
				else if (LANTALOR.Net.Utilities.App.MonitorMode == false && selection.ConnectorIDs.Contains(connectorInx))
					g.DrawLine(_drawingCache.LinePenSelected,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (height * DrawingMetrics.CellSize.Height));
				else
				{
					curPen = GetBlockTailLinePen(targetCell.Block);
					g.DrawLine(curPen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (height * DrawingMetrics.CellSize.Height));
				}
			}

			// Bottom label. It sits just above BlockBottomY, raised by the edge pen width and
			// moved down with the extra rows. X is BlockCenterLineX minus a measured string width,
			// which puts the text's right side at the centre line.
			g.DrawString(noVerbage, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush,
			  new PointF(DrawingMetrics.BlockCenterLineX - g.MeasureString(yesVerbage, _drawingCache.BlockNumberFont).Width,
				DrawingMetrics.BlockBottomY - _drawingCache.BlockEdgePen.Width + (height * DrawingMetrics.CellSize.Height)));

			//check whether the right connection has color
			int rightConnectionInx = ConnectorInx(cells, targetCell, rightConnection.SourceAnchor);
			// Computed before any test of the right anchor, so the same flag serves both the
			// loop-back and the ordinary drawing branches below.
			bool rightConnectionSelected = selection.ConnectorIDs.Contains(rightConnectionInx);

			// For a loop, the stub starts at RightConnectorStart, without the half-height shift.
			// It has the loop-back length and is drawn whatever the right anchor is. It is
			// highlighted only when selected outside monitor mode.
			if (loop)
			{
				if (LANTALOR.Net.Utilities.App.MonitorMode == false && rightConnectionSelected)
				{
					g.DrawLine(_drawingCache.LinePenSelected,
						DrawingMetrics.RightConnectorStart.X,
						DrawingMetrics.RightConnectorStart.Y,
						DrawingMetrics.RightConnectorStart.X + DrawingMetrics.RightConnectorLoopBackLength,
						DrawingMetrics.RightConnectorStart.Y);
				}
				else
				{
					g.DrawLine(_drawingCache.LinePen,
						DrawingMetrics.RightConnectorStart.X,
						DrawingMetrics.RightConnectorStart.Y,
						DrawingMetrics.RightConnectorStart.X + DrawingMetrics.RightConnectorLoopBackLength,
						DrawingMetrics.RightConnectorStart.Y);
				}
			}
			else
			{
				// A right connection with no anchor draws no stub, but its label is still drawn at
				// the end of the method.
				if (rightConnection.SourceAnchor != Anchor.None)
				{
					// Short stub when no segment starts at the right anchor, and full-length stub
					// when one does. Selection here is not checked against monitor mode, unlike
					// the loop branch above.
					if (rightConnectionInx == -1)
					{
						g.DrawLine(_drawingCache.LinePen,
							rightConnectorPoint.X,
							rightConnectorPoint.Y,
							rightConnectorPoint.X + DrawingMetrics.RightConnectorNoConnectionLength,
							rightConnectorPoint.Y);
					}
					else if (rightConnectionSelected)
					{
						g.DrawLine(_drawingCache.LinePenSelected,
							rightConnectorPoint.X,
							rightConnectorPoint.Y,
							rightConnectorPoint.X + DrawingMetrics.RightConnectorConnectionLength,
							rightConnectorPoint.Y);
					}
					else
					{
						g.DrawLine(_drawingCache.LinePen,
							rightConnectorPoint.X,
							rightConnectorPoint.Y,
							rightConnectorPoint.X + DrawingMetrics.RightConnectorConnectionLength,
							rightConnectorPoint.Y);
					}
				}
			}

			// The right label is drawn with its top-left at the start of the stub, after the
			// half-height shift.
			g.DrawString(yesVerbage, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, rightConnectorPoint);
		}

		/// <summary>
		/// Decision block whose only out connection leaves the bottom. The right side gets a fixed
		/// loop-back drawing instead of a second connector, and its labels are fixed rather than
		/// chosen from the connection anchors.
		/// </summary>
		public void DiamondBlock_OneDestination(Graphics g, Cells cells, Cell targetCell, Selections selection, SegmentPoint iplStart, bool colorBlocks)
		{
			// Same rounded diamond as DiamondBlock. Smoothing goes to HighQuality for the outline
			// and back to Default afterwards.
			g.SmoothingMode = SmoothingMode.HighQuality;

			Pen curPen;
			Pen thinPen;

			// Extra rows beyond the first, used to stretch the sides and move the bottom down.
			float height = targetCell.Block.Height - 1;

			// Temporary fill-coloured pen. It strokes the path once before the fill and is
			// disposed after the fill.
			thinPen = colorBlocks ? new Pen(_drawingCache.BlockFillBrush, 1.0f) : new Pen(_drawingCache.DesignerBrush, 1.0f);

			// The path is traced in the same clockwise order as in DiamondBlock. Keep the two
			// methods in step if the shape changes.
			GraphicsPath diamond = new GraphicsPath();
			diamond.AddLine(DrawingMetrics.DiamondRightTopSideStart, DrawingMetrics.DiamondRightTopSideEnd);
			diamond.AddArc(DrawingMetrics.DiamondUpperRightCornerArc, DrawingMetrics.DiamondUpperRightCornerStartAngle, DrawingMetrics.DiamondUpperRightCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondRightSideStart.X, DrawingMetrics.DiamondRightSideStart.Y, DrawingMetrics.DiamondRightSideEnd.X, DrawingMetrics.DiamondRightSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondLowerRightCornerArc.X,
				DrawingMetrics.DiamondLowerRightCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerRightCornerArc.Width, DrawingMetrics.DiamondLowerRightCornerArc.Height,
				DrawingMetrics.DiamondLowerRightCornerStartAngle, DrawingMetrics.DiamondLowerRightCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondRightBottomStart.X, DrawingMetrics.DiamondRightBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondRightBottomEnd.X, DrawingMetrics.DiamondRightBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddLine(DrawingMetrics.DiamondLeftBottomStart.X, DrawingMetrics.DiamondLeftBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondLeftBottomEnd.X, DrawingMetrics.DiamondLeftBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondLowerLeftCornerArc.X,
				DrawingMetrics.DiamondLowerLeftCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerLeftCornerArc.Width, DrawingMetrics.DiamondLowerLeftCornerArc.Height,
				DrawingMetrics.DiamondLowerLeftCornerStartAngle, DrawingMetrics.DiamondLowerLeftCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondLeftSideStart.X, DrawingMetrics.DiamondLeftSideStart.Y, DrawingMetrics.DiamondLeftSideEnd.X,
				DrawingMetrics.DiamondLeftSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			diamond.AddArc(DrawingMetrics.DiamondUpperLeftCornerArc, DrawingMetrics.DiamondUpperLeftCornerStartAngle, DrawingMetrics.DiamondUpperLeftCornerSweepAngle);
			diamond.AddLine(DrawingMetrics.DiamondLeftTopStart, DrawingMetrics.DiamondLeftTopEnd);

			// Stroke in the fill colour, then fill, so the fill reaches under the edge lines drawn
			// next.
			g.DrawPath(thinPen, diamond);
			if (colorBlocks)
			{
				g.FillPath(_drawingCache.BlockFillBrush, diamond);
			}
			else
			{
				g.FillPath(_drawingCache.DesignerBrush, diamond);
			}
			thinPen.Dispose();
			diamond.Dispose();
			// The edge lines repeat the path geometry with BlockEdgePen on top of the fill.
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightTopSideStart, DrawingMetrics.DiamondRightTopSideEnd);
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondUpperRightCornerArc, DrawingMetrics.DiamondUpperRightCornerStartAngle, DrawingMetrics.DiamondUpperRightCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightSideStart.X, DrawingMetrics.DiamondRightSideStart.Y, DrawingMetrics.DiamondRightSideEnd.X, DrawingMetrics.DiamondRightSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLowerRightCornerArc.X,
				DrawingMetrics.DiamondLowerRightCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerRightCornerArc.Width, DrawingMetrics.DiamondLowerRightCornerArc.Height,
				DrawingMetrics.DiamondLowerRightCornerStartAngle, DrawingMetrics.DiamondLowerRightCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondRightBottomStart.X, DrawingMetrics.DiamondRightBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondRightBottomEnd.X, DrawingMetrics.DiamondRightBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftBottomStart.X, DrawingMetrics.DiamondLeftBottomStart.Y + (height * DrawingMetrics.CellSize.Height), DrawingMetrics.DiamondLeftBottomEnd.X, DrawingMetrics.DiamondLeftBottomEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLowerLeftCornerArc.X,
				DrawingMetrics.DiamondLowerLeftCornerArc.Y + (height * DrawingMetrics.CellSize.Height),
				DrawingMetrics.DiamondLowerLeftCornerArc.Width, DrawingMetrics.DiamondLowerLeftCornerArc.Height,
				DrawingMetrics.DiamondLowerLeftCornerStartAngle, DrawingMetrics.DiamondLowerLeftCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftSideStart.X, DrawingMetrics.DiamondLeftSideStart.Y, DrawingMetrics.DiamondLeftSideEnd.X,
				DrawingMetrics.DiamondLeftSideEnd.Y + (height * DrawingMetrics.CellSize.Height));
			g.DrawArc(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondUpperLeftCornerArc, DrawingMetrics.DiamondUpperLeftCornerStartAngle, DrawingMetrics.DiamondUpperLeftCornerSweepAngle);
			g.DrawLine(_drawingCache.BlockEdgePen, DrawingMetrics.DiamondLeftTopStart, DrawingMetrics.DiamondLeftTopEnd);
			g.SmoothingMode = SmoothingMode.Default;

			// Fixed labels: FlowChart_Resources.Y goes at the bottom and FlowChart_Resources.N at
			// the right.
			string noVerbage = FlowChart_Resources.N;
			string yesVerbage = FlowChart_Resources.Y;
			// this points to start point of N verbage which is the only output connection
			PointF rightConnectorPoint = DrawingMetrics.RightConnectorStart;

			// The only out connection. As in the other block methods, the result is used without a
			// null check.
			Connection bottomConnection = targetCell.Block.Connections.Find(Connections.IsOutConnection);
			int connectorInx = ConnectorInx(cells, targetCell, bottomConnection.SourceAnchor);
			// In debug builds this asserts that the connection has an anchor. The if below still
			// guards the drawing, so a release build with no anchor just skips the bottom stub.
			LANTALOR.Net.Utilities.App.DebugAssert(bottomConnection.SourceAnchor != Anchor.None, "bottomConnection.SourceAnchor != Anchors.None");
			if (bottomConnection.SourceAnchor != Anchor.None)
			{
				// The stub is chosen in the same order as in SquareBlock: an unconnected stub
				// (lengthened for the in-process line), then a selected one outside monitor mode,
				// then the normal tail pen.
				if (connectorInx == -1)
				{
					if (iplStart.Address == targetCell.Address)
					{
						g.DrawLine(_drawingCache.InProcessLinePen,
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (height * DrawingMetrics.CellSize.Height) + DrawingMetrics.OutConnectorIPLExtension);
					}
					else
					{
						curPen = GetBlockTailLinePen(targetCell.Block);
						g.DrawLine(curPen,
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
							DrawingMetrics.OutConnectorStart.X,
							DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorNoConnectionLength + (height * DrawingMetrics.CellSize.Height));
					}
				}
				else if (LANTALOR.Net.Utilities.App.MonitorMode == false && selection.ConnectorIDs.Contains(connectorInx))
					g.DrawLine(_drawingCache.LinePenSelected,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (height * DrawingMetrics.CellSize.Height));
				else
				{
					curPen = GetBlockTailLinePen(targetCell.Block);
					g.DrawLine(curPen,
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + (height * DrawingMetrics.CellSize.Height),
						DrawingMetrics.OutConnectorStart.X,
						DrawingMetrics.OutConnectorStart.Y + DrawingMetrics.OutConnectorConnectionLength + (height * DrawingMetrics.CellSize.Height));
				}
			}

			// Bottom label. X is the centre line minus a measured label width, and Y is the block
			// bottom raised by the edge pen width and moved down by the extra rows.
			g.DrawString(yesVerbage, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush,
			  new PointF(DrawingMetrics.BlockCenterLineX - g.MeasureString(noVerbage, _drawingCache.BlockNumberFont).Width,
				DrawingMetrics.BlockBottomY - _drawingCache.BlockEdgePen.Width + (height * DrawingMetrics.CellSize.Height)));

			// The loop-back pen follows the block's own selection, not a connector ID. In monitor
			// mode the selected pen is never used. Otherwise colorBlocks picks the DoLoop colour,
			// and the plain line pen is the fallback.
			if (LANTALOR.Net.Utilities.App.MonitorMode == false && selection.HasBlock(targetCell.Block.Address))
			{
				curPen = _drawingCache.LinePenSelected;
			}
			else if (colorBlocks)
			{
				curPen = _drawingCache.DoLoopLinePen;
			}
			else
			{
				curPen = _drawingCache.LinePen;
			}

			// The right stub is drawn without the half-height shift. It is 27 units shorter than
			// the loop-back stub DiamondBlock draws.
			g.DrawLine(curPen, DrawingMetrics.RightConnectorStart.X, DrawingMetrics.RightConnectorStart.Y, DrawingMetrics.RightConnectorStart.X + DrawingMetrics.RightConnectorLoopBackLength - 27f, DrawingMetrics.RightConnectorStart.Y);
			// The loop-back path is drawn as three separate strokes: points 0→1, 1→2 and 3→4.
			// Nothing is drawn between points 2 and 3.
			g.DrawLine(curPen, DrawingMetrics.DoLoopLoopBack[0], DrawingMetrics.DoLoopLoopBack[1]);
			g.DrawLine(curPen, DrawingMetrics.DoLoopLoopBack[1], DrawingMetrics.DoLoopLoopBack[2]);
			g.DrawLine(curPen, DrawingMetrics.DoLoopLoopBack[3], DrawingMetrics.DoLoopLoopBack[4]);

			// The right label is drawn with its top-left at RightConnectorStart.
			g.DrawString(noVerbage, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, rightConnectorPoint);
		}

		/// <summary>
		/// Returns the cached LinePen whatever block is passed in. The callers take the tail-stub
		/// colour from here.
		/// </summary>
		private Pen GetBlockTailLinePen(CBlockBase block)
		{
			//draw in standard foreground color.
			Pen pen = _drawingCache.LinePen;
			return pen;
		}

		/// <summary>
		/// Finds the connector leaving an anchor. For BottomCenter on a block taller than one row,
		/// it searches the block's bottom-row cell: a block at row 4 with height 3 is searched at
		/// row 6 in the same column. For any other anchor or height it searches targetCell itself.
		/// The index is not bounds-checked.
		/// </summary>
		private int ConnectorInx(Cells cells, Cell targetCell, Anchor originAnchor)
		{
			Cell anchorCell = (targetCell.Block.Height > 1) && (originAnchor == Anchor.BottomCenter) ? cells[targetCell.Address.Row + (targetCell.Block.Height - 1), targetCell.Address.Col] : targetCell;
			// -1 is the "no connector" result that the block methods test for. A segment ID of -1
			// or lower can never beat this starting value.
			int maxConnectorInx = -1;
			foreach (Segment segment in anchorCell.Segments)
			{
				// A segment counts only if it originates in this cell at exactly this anchor. When
				// several match, the highest ConnectorID is returned; for IDs 2 and 5 the result
				// is 5.
				if (segment.Start.Origin && (segment.Start.Anchor == originAnchor) && (segment.Start.Address == anchorCell.Address) && (segment.ConnectorID > maxConnectorInx))
				{
					maxConnectorInx = segment.ConnectorID;
				}
			}
			return maxConnectorInx;
		}

		// SelectionHandles
		public void SelectionHandles(Graphics g)
		{
			//.draw boundary rectangles
			g.DrawRectangle(_drawingCache.BlockEdgePen, DrawingMetrics.SelectionHandleTop.X, DrawingMetrics.SelectionHandleTop.Y, DrawingMetrics.SelectionHandleSize.Width, DrawingMetrics.SelectionHandleSize.Height);
			// The four handles are outlined first with the block edge pen, all the same size and
			// placed at their own metric positions.
			g.DrawRectangle(_drawingCache.BlockEdgePen, DrawingMetrics.SelectionHandleRight.X, DrawingMetrics.SelectionHandleRight.Y, DrawingMetrics.SelectionHandleSize.Width, DrawingMetrics.SelectionHandleSize.Height);
			g.DrawRectangle(_drawingCache.BlockEdgePen, DrawingMetrics.SelectionHandleBottom.X, DrawingMetrics.SelectionHandleBottom.Y, DrawingMetrics.SelectionHandleSize.Width, DrawingMetrics.SelectionHandleSize.Height);
			g.DrawRectangle(_drawingCache.BlockEdgePen, DrawingMetrics.SelectionHandleLeft.X, DrawingMetrics.SelectionHandleLeft.Y, DrawingMetrics.SelectionHandleSize.Width, DrawingMetrics.SelectionHandleSize.Height);

			// Each fill is inset by one unit on every side (width and height minus 2), so the
			// outline drawn above stays visible around the designer-coloured interior.
			g.FillRectangle(_drawingCache.DesignerBrush, DrawingMetrics.SelectionHandleTop.X + 1f, DrawingMetrics.SelectionHandleTop.Y + 1f, DrawingMetrics.SelectionHandleSize.Width - 2f, DrawingMetrics.SelectionHandleSize.Height - 2f);
			g.FillRectangle(_drawingCache.DesignerBrush, DrawingMetrics.SelectionHandleRight.X + 1f, DrawingMetrics.SelectionHandleRight.Y + 1f, DrawingMetrics.SelectionHandleSize.Width - 2f, DrawingMetrics.SelectionHandleSize.Height - 2f);
			g.FillRectangle(_drawingCache.DesignerBrush, DrawingMetrics.SelectionHandleBottom.X + 1f, DrawingMetrics.SelectionHandleBottom.Y + 1f, DrawingMetrics.SelectionHandleSize.Width - 2f, DrawingMetrics.SelectionHandleSize.Height - 2f);
			g.FillRectangle(_drawingCache.DesignerBrush, DrawingMetrics.SelectionHandleLeft.X + 1f, DrawingMetrics.SelectionHandleLeft.Y + 1f, DrawingMetrics.SelectionHandleSize.Width - 2f, DrawingMetrics.SelectionHandleSize.Height - 2f);
		}

		// BlockText
		public void BlockText(Graphics g, List<BlockText> textList, Font textFont)
		{
			// Every entry is drawn at its own Address point with the one font and brush passed in.
			// An empty list draws nothing.
			foreach (BlockText text in textList)
			{
				g.DrawString(text.Text, textFont, _drawingCache.BlockTextBrush, text.Address);
			}
		}

		// ----------------------------------------------------------
		/// <summary>
		/// This routine draws line connecting two cells.
		/// called for each segment which is connected across block
		/// </summary>
		public void Segment(Graphics g, LineStyles lineType, Segment targetSegment, Directions nextSegmentDirection, BlockAddress cellAddress
			, bool firstSegment, bool lastSegment, bool selected, bool drawInColor, CrossOverOptions crossOverOption, EasyTracStates easyTracState = EasyTracStates.Off)
		{
			// Draws the part of a segment that lies inside the cell at cellAddress. A segment
			// joining two cells is painted in two calls, one for each cell.
			PointF startPoint;
			PointF endPoint;

			// Local copies of the corner and cross-over flags. They are cleared below for the half
			// of a two-cell segment that lies outside the current cell.
			bool startCorner = targetSegment.Start.Corner;
			bool endCorner = targetSegment.End.Corner;

			bool startCrossOver = targetSegment.Start.CrossOver;
			bool endCrossOver = targetSegment.End.CrossOver;

			// The anchor enum value is used as an index into AnchorPoints, so the array order must
			// match the Anchor values.
			startPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.Start.Anchor];
			endPoint = PointF.Empty;
			// When both ends are in one cell, both points come straight from the anchor table.
			if (targetSegment.Start.Address == targetSegment.End.Address)
			{
				endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
			}
			else
			{
				// Bottom-to-top segment across two cells. In the start cell, the line runs from
				// the start anchor down InterCellLineLength; with an anchor at Y 100 and a length
				// of 10, it ends at Y 110. In the end cell, it runs from InterCellLineLength above
				// the end anchor to that anchor. The far end's corner and cross-over flags are
				// cleared because that end lies in the other cell.
				if (FCEUtil.OnTheBottom(targetSegment.Start.Anchor) && FCEUtil.OnTheTop(targetSegment.End.Anchor))
				{
					if (targetSegment.Start.Address == cellAddress)
					{
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.Start.Anchor];
						endPoint.Y += DrawingMetrics.InterCellLineLength;
						endCorner = false;
						endCrossOver = false;
					}
					else
					{
						startPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startPoint.Y -= DrawingMetrics.InterCellLineLength;
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startCorner = false;
						startCrossOver = false;
					}
				}
				else if (FCEUtil.OnTheTop(targetSegment.Start.Anchor) && FCEUtil.OnTheBottom(targetSegment.End.Anchor))
				{
					if (targetSegment.Start.Address == cellAddress)
					{
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.Start.Anchor];
						endPoint.Y -= DrawingMetrics.InterCellLineLength;
						endCorner = false;
						endCrossOver = false;
					}
					else
					{
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startPoint.Y += DrawingMetrics.InterCellLineLength;
						startCorner = false;
						startCrossOver = false;
					}
				}
				else if (FCEUtil.OnTheLeft(targetSegment.Start.Anchor) && FCEUtil.OnTheRight(targetSegment.End.Anchor))
				{
					if (targetSegment.Start.Address == cellAddress)
					{
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.Start.Anchor];
						endPoint.X -= DrawingMetrics.InterCellLineLength;
						endCorner = false;
						endCrossOver = false;
					}
					else
					{
						startPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startPoint.X += DrawingMetrics.InterCellLineLength;
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startCorner = false;
						startCrossOver = false;
					}
				}
				else if (FCEUtil.OnTheRight(targetSegment.Start.Anchor) && FCEUtil.OnTheLeft(targetSegment.End.Anchor))
				{
					if (targetSegment.Start.Address == cellAddress)
					{
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.Start.Anchor];
						endPoint.X += DrawingMetrics.InterCellLineLength;
						endCorner = false;
						endCrossOver = false;
					}
					else
					{
						startPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startPoint.X -= DrawingMetrics.InterCellLineLength;
						endPoint = DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor];
						startCorner = false;
						startCrossOver = false;
					}
				}
			}

			// Hop-over state. The "swapped" flags mark which arcs to draw, and the points give
			// their positions. With Break, the points are set but the flags stay false, so only a
			// gap is left where the lines cross.
			bool topHopOverSwapped = false;
			bool bottomHopOverSwapped = false;
			PointF topHopOverPoint = (PointF)Point.Empty;
			PointF bottomHopOverPoint = (PointF)Point.Empty;

			// A cross-over at the start, unless it is also a corner, pulls the start HopOverOffset
			// forward in the direction of travel. For vertical moves the hop arc sits at the new
			// start; for horizontal moves it sits HopOverOffset behind the old start, giving an
			// arc about two offsets wide.
			if (startCrossOver && !startCorner)
			{
				if ((crossOverOption == CrossOverOptions.HopOver) || (crossOverOption == CrossOverOptions.Break))
				{
					switch (targetSegment.Direction)
					{
						case Directions.Up:
							startPoint.Y -= DrawingMetrics.HopOverOffset;
							bottomHopOverPoint = startPoint;
							if (crossOverOption == CrossOverOptions.HopOver)
								bottomHopOverSwapped = true;
							break;
						case Directions.Down:
							startPoint.Y += DrawingMetrics.HopOverOffset;
							topHopOverPoint = startPoint;
							if (crossOverOption == CrossOverOptions.HopOver)
								topHopOverSwapped = true;
							break;
						case Directions.Right:
							bottomHopOverPoint = new PointF(startPoint.X - DrawingMetrics.HopOverOffset, startPoint.Y);
							startPoint.X += DrawingMetrics.HopOverOffset;
							if (crossOverOption == CrossOverOptions.HopOver)
								bottomHopOverSwapped = true;
							break;
						case Directions.Left:
							topHopOverPoint = new PointF(startPoint.X + DrawingMetrics.HopOverOffset, startPoint.Y);
							startPoint.X -= DrawingMetrics.HopOverOffset;
							if (crossOverOption == CrossOverOptions.HopOver)
								topHopOverSwapped = true;
							break;
					}
				}
			}

			// The same rule for the end. The end is pulled back by HopOverOffset, and the hop arc
			// point is placed at or beyond it, depending on direction.
			if (endCrossOver && !endCorner)
			{
				if ((crossOverOption == CrossOverOptions.HopOver) || (crossOverOption == CrossOverOptions.Break))
				{
					switch (targetSegment.Direction)
					{
						case Directions.Up:
							endPoint.Y += DrawingMetrics.HopOverOffset;
							topHopOverPoint = endPoint;
							if (crossOverOption == CrossOverOptions.HopOver)
								topHopOverSwapped = true;
							break;
						case Directions.Down:
							endPoint.Y -= DrawingMetrics.HopOverOffset;
							bottomHopOverPoint = endPoint;
							if (crossOverOption == CrossOverOptions.HopOver)
								bottomHopOverSwapped = true;
							break;
						case Directions.Right:
							topHopOverPoint = new PointF(endPoint.X + DrawingMetrics.HopOverOffset, endPoint.Y);
							endPoint.X -= DrawingMetrics.HopOverOffset;
							if (crossOverOption == CrossOverOptions.HopOver)
								topHopOverSwapped = true;
							break;
						case Directions.Left:
							bottomHopOverPoint = new PointF(endPoint.X - DrawingMetrics.HopOverOffset, endPoint.Y);
							endPoint.X += DrawingMetrics.HopOverOffset;
							if (crossOverOption == CrossOverOptions.HopOver)
								bottomHopOverSwapped = true;
							break;
					}
				}
			}


			// A start corner trims the start by HopOverOffset in the direction of travel. This is
			// the same amount an end corner is trimmed below, which leaves room for the rounded
			// corner arc.
			if (startCorner)
			{
				switch (targetSegment.Direction)
				{
					case Directions.Up:
						startPoint.Y -= DrawingMetrics.HopOverOffset;
						break;
					case Directions.Down:
						startPoint.Y += DrawingMetrics.HopOverOffset;
						break;
					case Directions.Right:
						startPoint.X += DrawingMetrics.HopOverOffset;
						break;
					case Directions.Left:
						startPoint.X -= DrawingMetrics.HopOverOffset;
						break;
				}
			}

			// cornerPoint is the top-left of the CornerArcSize box for the rounded corner.
			// Direction pairs not listed below leave it at the origin with a zero sweep.
			PointF cornerPoint = (PointF)Point.Empty;
			int cornerStartAngle = 0, cornerSweepAngle = 0;
			// The end is trimmed back by HopOverOffset, and the arc box is placed from the next
			// segment's direction. For example, going Up and then Right, the end drops by the
			// offset, the box's top-left is (end.X, end.Y - offset), and the arc sweeps 90 degrees
			// from 180.
			if (endCorner)
			{
				switch (targetSegment.Direction)
				{
					case Directions.Up:
						endPoint.Y += DrawingMetrics.HopOverOffset;
						switch (nextSegmentDirection)
						{
							case Directions.Left:
								cornerPoint = new PointF(endPoint.X - (DrawingMetrics.HopOverOffset * 2f), endPoint.Y - DrawingMetrics.HopOverOffset);
								cornerStartAngle = 270;
								cornerSweepAngle = 90;
								break;
							case Directions.Right:
								cornerPoint = new PointF(endPoint.X, endPoint.Y - DrawingMetrics.HopOverOffset);
								cornerStartAngle = 180;
								cornerSweepAngle = 90;
								break;
						}
						break;
					case Directions.Down:
						endPoint.Y -= DrawingMetrics.HopOverOffset;
						switch (nextSegmentDirection)
						{
							case Directions.Left:
								cornerPoint = new PointF(endPoint.X - (DrawingMetrics.HopOverOffset * 2f), endPoint.Y - DrawingMetrics.HopOverOffset);
								cornerStartAngle = 0;
								cornerSweepAngle = 90;
								break;
							case Directions.Right:
								cornerPoint = new PointF(endPoint.X, endPoint.Y - DrawingMetrics.HopOverOffset);
								cornerStartAngle = 90;
								cornerSweepAngle = 90;
								break;
						}
						break;
					case Directions.Right:
						endPoint.X -= DrawingMetrics.HopOverOffset;
						switch (nextSegmentDirection)
						{
							case Directions.Up:
								cornerPoint = new PointF(endPoint.X - DrawingMetrics.HopOverOffset, endPoint.Y - (DrawingMetrics.HopOverOffset * 2f));
								cornerStartAngle = 0;
								cornerSweepAngle = 90;
								break;
							case Directions.Down:
								cornerPoint = new PointF(endPoint.X - DrawingMetrics.HopOverOffset, endPoint.Y);
								cornerStartAngle = 0;
								cornerSweepAngle = -90;
								break;
						}
						break;
					case Directions.Left:
						endPoint.X += DrawingMetrics.HopOverOffset;
						switch (nextSegmentDirection)
						{
							case Directions.Up:
								cornerPoint = new PointF(endPoint.X - DrawingMetrics.HopOverOffset, endPoint.Y - (DrawingMetrics.HopOverOffset * 2f));
								cornerStartAngle = 90;
								cornerSweepAngle = 90;
								break;
							case Directions.Down:
								cornerPoint = new PointF(endPoint.X - DrawingMetrics.HopOverOffset, endPoint.Y);
								cornerStartAngle = 270;
								cornerSweepAngle = -90;
								break;
						}
						break;
				}
			}

			// Pen and brush are chosen together. The brush is used only to fill line ends.
			Pen linePen = null;
			Brush lineBrush = null;
			// Outside monitor mode, selection overrides everything else. Otherwise lineType
			// decides, and Permanent lines go on to use the segment type.
			if (!LANTALOR.Net.Utilities.App.MonitorMode)
			{
				if (selected)
				{
					linePen = _drawingCache.LinePenSelected;
					lineBrush = _drawingCache.LineBrush;
				}
				else
				{
					switch (lineType)
					{
						case LineStyles.InProcess:
							linePen = _drawingCache.InProcessLinePen;
							lineBrush = _drawingCache.LineBrush;
							break;
						case LineStyles.InProcessMouse:
							linePen = _drawingCache.InProcessMouseLinePen;
							lineBrush = _drawingCache.LineBrush;
							break;
						// Normal and LoopBack share the plain pen. DoLoop uses its own colour only
						// when drawInColor is set, but always uses the DoLoop brush for its line
						// end.
						case LineStyles.Permanent:
							switch (targetSegment.Type)
							{
								case LineType.Normal:
									linePen = _drawingCache.LinePen;
									lineBrush = _drawingCache.LineBrush;
									break;
								case LineType.LoopBack:
									linePen = _drawingCache.LinePen;
									lineBrush = _drawingCache.LineBrush;
									break;
								case LineType.DoLoop:
									if (drawInColor)
									{
										linePen = _drawingCache.DoLoopLinePen;
									}
									else
									{
										linePen = _drawingCache.LinePen;
									}
									lineBrush = _drawingCache.DoLoopLineBrush;
									break;
							}
							break;
					}
				}
			}
			else
			{
				// In monitor mode, selection and lineType are ignored. The EasyTrac state picks
				// the pen, and Off falls back to the DoLoop or plain pen rules.
				lineBrush = _drawingCache.LineBrush;
				switch (easyTracState)
				{
					case EasyTracStates.Off:
						if (targetSegment.Type == LineType.DoLoop)
						{
							if (drawInColor)
							{
								linePen = _drawingCache.DoLoopLinePen;
							}
							else
							{
								linePen = _drawingCache.LinePen;
							}
						}
						else
						{
							linePen = _drawingCache.LinePen;
						}
						break;
					case EasyTracStates.Never:
						linePen = _drawingCache.EasyTracNeverPen;
						break;
					case EasyTracStates.Sometimes:
						linePen = _drawingCache.EasyTracSometimesPen;
						break;
					case EasyTracStates.Always:
						linePen = _drawingCache.EasyTracAlwaysPen;
						break;
				}
			}

			// A loop-back segment ignores the computed endpoints. It draws the fixed LoopBack
			// strokes 0→1, 1→2 and 3→4, then a downward line end at the end anchor, whether or not
			// this is the last segment.
			if (targetSegment.Type == LineType.LoopBack)
			{
				g.DrawLine(linePen, DrawingMetrics.LoopBack[0], DrawingMetrics.LoopBack[1]);
				g.DrawLine(linePen, DrawingMetrics.LoopBack[1], DrawingMetrics.LoopBack[2]);
				g.DrawLine(linePen, DrawingMetrics.LoopBack[3], DrawingMetrics.LoopBack[4]);
				DrawPermanentLineEnd(g, Directions.Down, DrawingMetrics.AnchorPoints[(int)targetSegment.End.Anchor], linePen, lineBrush, selected);
				LANTALOR.Net.Utilities.App.FV_PaintTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 10, String.Format("Drawing a loopback line in cell @ {0},{1}", targetSegment.Start.Address.Row, targetSegment.Start.Address.Col));
			}
			else
			{
				// Only the arcs are anti-aliased. The straight line is drawn with Default
				// smoothing between the two arc passes.
				g.SmoothingMode = SmoothingMode.HighQuality;

				// Hop-over arc at the top or left end, drawn only for HopOver. Vertical segments
				// use a box centred on the hop point's X that reaches two offsets above it;
				// horizontal segments use a box ending at the hop point.
				if (topHopOverSwapped)
				{
					if ((targetSegment.Direction == Directions.Up) || (targetSegment.Direction == Directions.Down))
						g.DrawArc(linePen, topHopOverPoint.X - DrawingMetrics.HopOverOffset, topHopOverPoint.Y - (DrawingMetrics.HopOverOffset * 2f), DrawingMetrics.HopOverArcSize.Width, DrawingMetrics.HopOverArcSize.Height, 90f, -90f);
					else
						g.DrawArc(linePen, topHopOverPoint.X - (DrawingMetrics.HopOverOffset * 2f), topHopOverPoint.Y - DrawingMetrics.HopOverOffset, DrawingMetrics.HopOverArcSize.Width, DrawingMetrics.HopOverArcSize.Height, 270f, -90f);
				}
				g.SmoothingMode = SmoothingMode.Default;


				// Main stroke between the start and end points after all the trimming above.
				g.DrawLine(linePen, startPoint, endPoint);
				g.SmoothingMode = SmoothingMode.HighQuality;

				// Matching hop-over arc at the bottom or right end, which completes the bridge
				// over the crossing line.
				if (bottomHopOverSwapped)
				{
					if ((targetSegment.Direction == Directions.Up) || (targetSegment.Direction == Directions.Down))
						g.DrawArc(linePen, bottomHopOverPoint.X - DrawingMetrics.HopOverOffset, bottomHopOverPoint.Y, DrawingMetrics.HopOverArcSize.Width, DrawingMetrics.HopOverArcSize.Height, -90f, 90f);
					else
						g.DrawArc(linePen, bottomHopOverPoint.X, bottomHopOverPoint.Y - DrawingMetrics.HopOverOffset, DrawingMetrics.HopOverArcSize.Width, DrawingMetrics.HopOverArcSize.Height, 270f, 90f);
				}

				// The rounded corner is drawn at the trimmed end, and the next segment is expected
				// to start beyond it.
				if (endCorner)
					g.DrawArc(linePen, cornerPoint.X, cornerPoint.Y, DrawingMetrics.CornerArcSize.Width, DrawingMetrics.CornerArcSize.Height, cornerStartAngle, cornerSweepAngle);

				g.SmoothingMode = SmoothingMode.Default;

				// Filled line ends are drawn only on the last segment of permanent lines, so
				// in-process lines have no end marker.
				if (lastSegment && (lineType == LineStyles.Permanent))
				{
					DrawPermanentLineEnd(g, targetSegment.Direction, endPoint, linePen, lineBrush, selected);
				}

				// Draw Arrow
				PointF middlePoint = (PointF)default(Point);
				float lineLength = 0;

				switch (targetSegment.Direction)
				{
					case Directions.Up:
						middlePoint.X = startPoint.X;
						middlePoint.Y = startPoint.Y - ((startPoint.Y - endPoint.Y) / 2f);
						lineLength = startPoint.Y - endPoint.Y;
						break;
					case Directions.Down:
						middlePoint.X = endPoint.X;
						middlePoint.Y = endPoint.Y - ((endPoint.Y - startPoint.Y) / 2f);
						lineLength = endPoint.Y - startPoint.Y;
						break;
					case Directions.Left:
						middlePoint.Y = startPoint.Y;
						middlePoint.X = startPoint.X - ((startPoint.X - endPoint.X) / 2f);
						lineLength = startPoint.X - endPoint.X;
						break;
					case Directions.Right:
						middlePoint.Y = endPoint.Y;
						middlePoint.X = endPoint.X - ((endPoint.X - startPoint.X) / 2f);
						lineLength = endPoint.X - startPoint.X;
						break;
				}

				// Short segments, and segments marked Overlay, get no arrow.
				if ((lineLength > DrawingMetrics.ArrowDistance) && (!targetSegment.Overlay))
				{
					// The arrow pen follows lineType and segment type, as the line pen does, but
					// it does not use the EasyTrac pens. In monitor mode selection is ignored.
					Pen arrowPen = null;
					switch (lineType)
					{
						case LineStyles.InProcess:
							arrowPen = _drawingCache.InProcessLinePen;
							break;
						case LineStyles.InProcessMouse:
							arrowPen = _drawingCache.InProcessMouseLinePen;
							break;
						case LineStyles.Permanent:
							switch (targetSegment.Type)
							{
								case LineType.Normal:
									arrowPen = _drawingCache.LinePen;
									break;
								case LineType.LoopBack:
									arrowPen = _drawingCache.LinePen;
									break;
								case LineType.DoLoop:
									if (drawInColor)
									{
										arrowPen = _drawingCache.DoLoopLinePen;
									}
									else
									{
										arrowPen = _drawingCache.LinePen;
									}
									break;
							}
							break;
					}
					if (selected && !LANTALOR.Net.Utilities.App.MonitorMode)
						arrowPen = _drawingCache.LinePenSelected;

					// Two strokes run from the midpoint back against the direction of travel,
					// forming a chevron. For horizontal arrows, ArrowOffsetX and ArrowOffsetY swap
					// roles. Each case returns, so the trace below is written only when no arrow
					// was drawn.
					switch (targetSegment.Direction)
					{
						case Directions.Up:
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X - DrawingMetrics.ArrowOffsetX, middlePoint.Y + DrawingMetrics.ArrowOffsetY);
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X + DrawingMetrics.ArrowOffsetX, middlePoint.Y + DrawingMetrics.ArrowOffsetY);
							return;
						case Directions.Down:
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X - DrawingMetrics.ArrowOffsetX, middlePoint.Y - DrawingMetrics.ArrowOffsetY);
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X + DrawingMetrics.ArrowOffsetX, middlePoint.Y - DrawingMetrics.ArrowOffsetY);
							return;
						case Directions.Left:
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X + DrawingMetrics.ArrowOffsetY, middlePoint.Y - DrawingMetrics.ArrowOffsetX);
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X + DrawingMetrics.ArrowOffsetY, middlePoint.Y + DrawingMetrics.ArrowOffsetX);
							return;
						case Directions.Right:
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X - DrawingMetrics.ArrowOffsetY, middlePoint.Y - DrawingMetrics.ArrowOffsetX);
							g.DrawLine(arrowPen, middlePoint.X, middlePoint.Y, middlePoint.X - DrawingMetrics.ArrowOffsetY, middlePoint.Y + DrawingMetrics.ArrowOffsetX);
							return;
					}
				}
				// Verbose trace of the final endpoints, anchors and cell addresses of the segment.
				LANTALOR.Net.Utilities.App.FV_PaintTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 10,
					String.Format("Drawing segment from {0},{1} ({2}) ", startPoint.X, startPoint.Y, targetSegment.Start.Anchor)
					+ String.Format("Cell ({0},{1}) ", targetSegment.Start.Address.Row, targetSegment.Start.Address.Col)
					+ String.Format(" to {0},{1} ({2}) ", endPoint.X, endPoint.Y, targetSegment.End.Anchor)
					+ String.Format("Cell ({0},{1}) ", targetSegment.End.Address.Row, targetSegment.End.Address.Col));
			}
		}

		/// <summary>
		/// Draws a filled triangular line end with its tip at endAddress, pointing in the direction
		/// of travel. Right, Left and Down build the triangle. Up leaves the path empty, so nothing
		/// visible is drawn.
		/// </summary>
		private void DrawPermanentLineEnd(Graphics g, Directions direction, PointF endAddress, Pen linePen, Brush lineBrush, bool selected)
		{
			g.SmoothingMode = SmoothingMode.HighQuality;

			GraphicsPath endPath = new GraphicsPath();
			switch (direction)
			{
				case Directions.Right:
					// Two sides run from the tip to points LineEndOffset behind it and
					// LineEndOffset to either side, and the third line is the base. Because
					// GraphicsPath joins consecutive lines, the figure encloses one triangle.
					endPath.AddLine(endAddress.X, endAddress.Y, endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X, endAddress.Y, endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y + DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset, endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y + DrawingMetrics.LineEndOffset);
					break;
				case Directions.Left:
					endPath.AddLine(endAddress.X, endAddress.Y, endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X, endAddress.Y, endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y + DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset, endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y + DrawingMetrics.LineEndOffset);
					break;
				// Pointing down, the base lies LineEndOffset above the tip and spans LineEndOffset
				// to either side of it.
				case Directions.Down:
					endPath.AddLine(endAddress.X, endAddress.Y, endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X - DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset, endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset);
					endPath.AddLine(endAddress.X + DrawingMetrics.LineEndOffset, endAddress.Y - DrawingMetrics.LineEndOffset, endAddress.X, endAddress.Y);
					break;
			}
			// The triangle is filled first, then outlined. The outline uses the selected pen when
			// selected outside monitor mode, and the segment's pen otherwise.
			g.FillPath(lineBrush, endPath);
			if (selected && !LANTALOR.Net.Utilities.App.MonitorMode)
				g.DrawPath(_drawingCache.LinePenSelected, endPath);
			else
				g.DrawPath(linePen, endPath);
			endPath.Dispose();
			// Smoothing is left at None rather than Default, so arrow strokes that Segment draws
			// after this call use that mode.
			g.SmoothingMode = SmoothingMode.None;
		}
	}
}
