/*
 * Paints single cells of the flow chart editor grid: cell backgrounds, connector segments, blocks
 * with their shape, text, hot spots and connector labels, and a magnified copy of the block under
 * the mouse. FCE_PaintBlock is the per-block entry point. DrawBlockBackground runs first: it
 * resolves the root cell, sets the shared fill and text brush colors in _drawingCache, and may
 * shift the graphics up. The shape, text and number drawers then read those brushes and that
 * transform, and the shift is undone at the end. The magnifier path calls FCE_PaintBlock again on
 * a scaled bitmap graphics, so one set of drawing routines serves both the grid and the magnifier.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView {
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase {
        #region Private Methods

        /// <summary>
        /// Fills a one-cell rectangle starting at (0,0) of g, so where the cell lands comes only
        /// from g's current transform. When App.OnLine is set, the brush follows this precedence:
        /// Stopped flag, then Breakpoint flag, then a match of _debugCellFocusAddress against the
        /// cell or its root cell, else the plain designer brush. When it is not set, the fill shows
        /// selection instead.
        /// </summary>
        private void FCE_PaintBoarderAndBackground( Graphics g, BlockAddress cellAddress ) {
            int row = cellAddress.Row;
            int col = cellAddress.Col;
            // Begin with a blank fill of the instance grid and provide Monitor Mode and Designer Mode ModeChanged
            Rectangle cellBounds = Rectangle.Ceiling( new RectangleF( 0, 0, DrawingMetrics.CellSize.Width, DrawingMetrics.CellSize.Height ) );
            if( App.OnLine ) {
                Brush backgroundBrush = null;
                Cell cell = _cells[ row, col ];
                backgroundBrush = _drawingCache.DesignerBrush;
                if( cell != null ) { // is location.
                    // Stopped is tested before Breakpoint, so a cell that has both flags set shows
                    // the stopped brush.
                    if( ( _cells[ row, col ].DebugState & Cell.DebugStateFlags.Stopped ) != 0 ) { // if stopped.
                        backgroundBrush = _drawingCache.DesignerDebugStoppedBrush;
                    } else if( ( _cells[ row, col ].DebugState & Cell.DebugStateFlags.Breakpoint ) != 0 ) { // if breakpoint.
                        backgroundBrush = _drawingCache.DesignerDebugBreakpointBrush;
                    } else if( _debugCellFocusAddress == cellAddress ||
                        ( ( cell.RootCell != null ) && cell.RootCell.Address == _debugCellFocusAddress ) ) {
                        // A child cell of a multi-row block matches the focus through its RootCell
                        // address, so every row of a focused block gets this brush, not only its
                        // first row.
                        backgroundBrush = _drawingCache.DesignerEzTracBrush;
                    }
                } else if( _debugCellFocusAddress == cellAddress ) {
                    // An empty grid position can still carry the focus, so it gets the same brush
                    // even though it has no Cell.
                    backgroundBrush = _drawingCache.DesignerEzTracBrush;
                }
                g.FillRectangle( backgroundBrush, cellBounds );
            } else if( ( _selection.HasBlock( cellAddress ) && _cells.IsEmpty( cellAddress ) ) || ( ( _selection.Rows.Contains( row ) || _selection.Columns.Contains( col ) ) && !( row == 0 && col == 0 ) ) ) {
                // Reached when offline and either the address is a selected block position that
                // holds no cell, or its row or column is in the selected rows or columns. Cell
                // (0,0) is excluded only from the row/column test, so selecting row 0 or column 0
                // never highlights that corner cell.
                g.FillRectangle( _drawingCache.DesignerSelectedBrush, cellBounds );
            } else {
                g.FillRectangle( _drawingCache.DesignerBrush, cellBounds );
            }
        }

        /// <summary>
        /// Draws every stored segment of the cell's connectors. For each segment it looks, within
        /// the same cell, for a segment of the same ConnectorID whose Start equals this segment's
        /// End, and passes that segment's Direction so the drawer knows where the line continues.
        /// When there is no such follower, the default Directions value is passed. The inner search
        /// is quadratic in the cell's segment count.
        /// </summary>
        private void FCE_PaintSegments( Graphics g, int row, int col ) {
            // Cells with no Cell object or no segments draw nothing here, and the shared
            // _easyTracCellSegments array is left as it was.
            if( _cells[ row, col ] != null && _cells[ row, col ].Segments.Count > 0 ) {
                List<Segment> segments = _cells[ row, col ].Segments;
                // _easyTracCellSegments is a field shared between calls, so it is reset to Off
                // before this cell's segments are handled.
                for( int i = 0; i < _easyTracCellSegments.Length; i++ ) {
                    _easyTracCellSegments[ i ] = EasyTracStates.Off;
                }
                for( int i = 0; i < segments.Count; i++ ) {
                    Segment workingSegment = segments[ i ];
                    EasyTracStates easyTracStateOfSegment = EasyTracStates.Off;
                    Directions direction = default( Directions );
                    // Only the first matching follower is used; later segments with the same start
                    // and connector are ignored.
                    foreach( Segment workingSegment1 in segments ) {
                        if( workingSegment1.Start == workingSegment.End && workingSegment1.ConnectorID == workingSegment.ConnectorID ) {
                            direction = workingSegment1.Direction;
                            break;
                        }
                    }
                    // Each segment is drawn from its Start origin to its End end point, as
                    // permanent line style, highlighted when its connector is in the selection,
                    // and with an EasyTrac state of Off.
                    _draw.Segment( g, LineStyles.Permanent
                        , _cells[ row, col ].Segments[ i ]
                        , direction, new BlockAddress( row, col )
                        , workingSegment.Start.Origin, workingSegment.End.End
                        , _selection.ConnectorIDs.Contains( workingSegment.ConnectorID )
                        , true, _crossOverOption, easyTracStateOfSegment );
                }
            }
        }

        /// <summary>
        /// Returns EasyTracStates.Off for any segment passed in.
        /// </summary>
        private EasyTracStates FCE_Paint_GetSegmentEasyTracState( Segment workingSegment ) {
            EasyTracStates easyTracState = EasyTracStates.Off;
            return easyTracState;
        }

        /// <summary>
        /// Builds one closed GraphicsPath for the hot spot named by the cell's HotZone, outlines it
        /// and then fills it. BlockTop and BlockLeft use the HotSpotIn pen and brush, while
        /// BlockRightBottom, BlockRight and BlockBottom use the HotSpotOut pen and brush. The shape
        /// depends on the block's class (no, one or two destinations), on its Type for DoLoop and
        /// Begin, and on whether the block is one row high.
        /// </summary>
        private void FCE_DrawHotSpots( Graphics g, Cell targetCell ) {
            if( targetCell.HotZone == Utilities.Anchor.None ) return; // mouse is not hovering over block 


            // rowSpan is the number of rows below the first; only the BlockBottom shapes are moved
            // down by rowSpan times the cell height. For example, Height 3 with a cell height of
            // 40 moves them 80 units down, to the bottom edge of the block.
            int rowSpan = targetCell.Block.Height - 1;

            // High quality smoothing is used for the arcs; the last line sets it to Default rather
            // than to whatever mode g had before.
            g.SmoothingMode = SmoothingMode.HighQuality;
            GraphicsPath path = new GraphicsPath();
            switch( targetCell.HotZone ) {
                case Utilities.Anchor.BlockTop: // Inside HotZone
                    // DoLoop and Begin blocks get the same three-part diamond-style top shape as
                    // two-destination blocks, while other no- and one-destination blocks get a
                    // single arc.
                    if( targetCell.Block is CNoDestinationBlock || targetCell.Block is COneDestinationBlock ) {
                        if( targetCell.Block.Type == BlockType.DoLoop || targetCell.Block.Type == BlockType.Begin ) {
                            path.AddLine( DrawingMetrics.DiamondTopHotSpotLeftSideStart, DrawingMetrics.DiamondTopHotSpotLeftSideEnd );
                            path.AddLine( DrawingMetrics.DiamondTopHotSpotLeftSideEnd, DrawingMetrics.DiamondTopHotSpotRightSideEnd );
                            path.AddArc( DrawingMetrics.DiamondTopHotSpotArc, DrawingMetrics.DiamondTopHotSpotStartAngle, DrawingMetrics.DiamondTopHotSpotSweepAngle );
                        } else {
                            path.AddArc( DrawingMetrics.SquareBlockTopHotSpotArc, DrawingMetrics.SquareBlockTopHotSpotStartAngle, DrawingMetrics.SquareBlockTopHotSpotSweepAngle );
                        }
                    } else if( targetCell.Block is CTwoDestinationBlock ) {
                        path.AddLine( DrawingMetrics.DiamondTopHotSpotLeftSideStart, DrawingMetrics.DiamondTopHotSpotLeftSideEnd );
                        path.AddLine( DrawingMetrics.DiamondTopHotSpotLeftSideEnd, DrawingMetrics.DiamondTopHotSpotRightSideEnd );
                        path.AddArc( DrawingMetrics.DiamondTopHotSpotArc, DrawingMetrics.DiamondTopHotSpotStartAngle, DrawingMetrics.DiamondTopHotSpotSweepAngle );
                    }
                    // CloseFigure joins the last point back to the first, so the added lines and
                    // arcs form one closed region for both DrawPath and FillPath.
                    path.CloseFigure();
                    g.DrawPath( _drawingCache.HotSpotInPen, path );
                    g.FillPath( _drawingCache.HotSpotInBrush, path );
                    break;
                // The bottom-right hot spot is a single arc, and its coordinates are not shifted
                // by rowSpan.
                case Utilities.Anchor.BlockRightBottom: // Right HotSpot
                    path.AddArc( DrawingMetrics.DiamondBlockBottomRightSideArc
                        , DrawingMetrics.DiamondBlockBottomRightSideStartAngle
                        , DrawingMetrics.DiamondBlockBottomRightSideSweepAngle );
                    path.CloseFigure();
                    g.DrawPath( _drawingCache.HotSpotOutPen, path );
                    g.FillPath( _drawingCache.HotSpotOutBrush, path );
                    break;
                // A one-row block gets five pieces: left arc, upper line, top right arc, lower
                // line and a final arc. A taller block uses the MultiHigh angles for the first arc
                // and leaves out the final arc, and CloseFigure completes the outline. This case
                // is not shifted by rowSpan.
                case Utilities.Anchor.BlockRight: // Top Size
                    if( targetCell.Block.Height == 1 ) {
                        path.AddArc( DrawingMetrics.DiamondRightHotSpotLeftArc
                            , DrawingMetrics.DiamondRightHotSpotLeftArcStartAngle
                            , DrawingMetrics.DiamondRightHotSpotLeftArcSweepAngle );

                        path.AddLine( DrawingMetrics.DiamondRightHotSpotUpperLeftStart
                            , DrawingMetrics.DiamondRightHotSpotUpperLeftEnd );

                        path.AddArc( DrawingMetrics.DiamondRightHotSpotRightTopArc
                            , DrawingMetrics.DiamondRightHotSpotRightTopArcStartAngle
                            , DrawingMetrics.DiamondRightHotSpotRightTopArcSweepAngle );

                        path.AddLine( DrawingMetrics.DiamondRightHotSpotLowerLeftStart
                            , DrawingMetrics.DiamondRightHotSpotLowerLeftEnd );

                        path.AddArc( DrawingMetrics.DiamondRightHotSpotLeftTopArc
                            , DrawingMetrics.DiamondRightHotSpotLeftTopArcStartAngle
                            , DrawingMetrics.DiamondRightHotSpotLeftTopArcSweepAngle );
                    } else {
                        path.AddArc( DrawingMetrics.DiamondRightHotSpotLeftArc
                            , DrawingMetrics.DiamondRightHotSpotLeftArcStartAngleMultiHigh
                            , DrawingMetrics.DiamondRightHotSpotLeftArcSweepAngleMultiHigh );

                        path.AddLine( DrawingMetrics.DiamondRightHotSpotUpperLeftStart
                            , DrawingMetrics.DiamondRightHotSpotUpperLeftEnd );

                        path.AddArc( DrawingMetrics.DiamondRightHotSpotRightTopArc
                            , DrawingMetrics.DiamondRightHotSpotRightTopArcStartAngle
                            , DrawingMetrics.DiamondRightHotSpotRightTopArcSweepAngle );

                        path.AddLine( DrawingMetrics.DiamondRightHotSpotLowerLeftStart
                            , DrawingMetrics.DiamondRightHotSpotLowerLeftEnd );
                    }
                    path.CloseFigure();
                    g.DrawPath( _drawingCache.HotSpotOutPen, path );
                    g.FillPath( _drawingCache.HotSpotOutBrush, path );
                    break;
                // One-destination blocks use the five-piece diamond shape for DoLoop and a single
                // arc for every other Type. Two-destination blocks use the five-piece shape when
                // one row high. When taller, they use the MultiHigh arc angles and lower line end
                // and omit the last arc. No-destination blocks add nothing in this case.
                case Utilities.Anchor.BlockLeft: // Left
                    if( targetCell.Block is COneDestinationBlock ) {
                        switch( targetCell.Block.Type ) {
                            case BlockType.DoLoop:
                                path.AddArc( DrawingMetrics.DiamondLeftHotSpotLeftArc
                                    , DrawingMetrics.DiamondLeftHotSpotLeftArcStartAngle
                                    , DrawingMetrics.DiamondLeftHotSpotLeftArcSweepAngle );

                                path.AddLine( DrawingMetrics.DiamondLeftHotSpotUpperLeftStart
                                    , DrawingMetrics.DiamondLeftHotSpotUpperLeftEnd );

                                path.AddArc( DrawingMetrics.DiamondLeftHotSpotRightTopArc
                                    , DrawingMetrics.DiamondLeftHotSpotRightTopArcStartAngle
                                    , DrawingMetrics.DiamondLeftHotSpotRightTopArcSweepAngle );

                                path.AddLine( DrawingMetrics.DiamondLeftHotSpotLowerLeftStart
                                    , DrawingMetrics.DiamondLeftHotSpotLowerLeftEnd );

                                path.AddArc( DrawingMetrics.DiamondLeftHotSpotLeftTopArc
                                    , DrawingMetrics.DiamondLeftHotSpotLeftTopArcStartAngle
                                    , DrawingMetrics.DiamondLeftHotSpotLeftTopArcSweepAngle );
                                break;
                            default:
                                path.AddArc( DrawingMetrics.SquareBlockLeftHotSpotStartArc
                                    , DrawingMetrics.SquareBlockLeftHotSpotArcStartAngle
                                    , DrawingMetrics.SquareBlockLeftHotSpotArcSweepAngle );
                                break;
                        }
                    } else if( targetCell.Block is CTwoDestinationBlock ) {
                        if( targetCell.Block.Height == 1 ) {
                            path.AddArc( DrawingMetrics.DiamondLeftHotSpotLeftArc
                                , DrawingMetrics.DiamondLeftHotSpotLeftArcStartAngle
                                , DrawingMetrics.DiamondLeftHotSpotLeftArcSweepAngle );

                            path.AddLine( DrawingMetrics.DiamondLeftHotSpotUpperLeftStart
                                , DrawingMetrics.DiamondLeftHotSpotUpperLeftEnd );

                            path.AddArc( DrawingMetrics.DiamondLeftHotSpotRightTopArc
                                , DrawingMetrics.DiamondLeftHotSpotRightTopArcStartAngle
                                , DrawingMetrics.DiamondLeftHotSpotRightTopArcSweepAngle );

                            path.AddLine( DrawingMetrics.DiamondLeftHotSpotLowerLeftStart
                                , DrawingMetrics.DiamondLeftHotSpotLowerLeftEnd );

                            path.AddArc( DrawingMetrics.DiamondLeftHotSpotLeftTopArc
                                , DrawingMetrics.DiamondLeftHotSpotLeftTopArcStartAngle
                                , DrawingMetrics.DiamondLeftHotSpotLeftTopArcSweepAngle );
                        } else {
                            path.AddArc( DrawingMetrics.DiamondLeftHotSpotLeftArc
                                , DrawingMetrics.DiamondLeftHotSpotLeftArcStartAngleMultiHigh
                                , DrawingMetrics.DiamondLeftHotSpotLeftArcSweepAngleMultiHigh );

                            path.AddLine( DrawingMetrics.DiamondLeftHotSpotUpperLeftStart
                                , DrawingMetrics.DiamondLeftHotSpotUpperLeftEnd );

                            path.AddArc( DrawingMetrics.DiamondLeftHotSpotRightTopArc
                                , DrawingMetrics.DiamondLeftHotSpotRightTopArcStartAngle
                                , DrawingMetrics.DiamondLeftHotSpotRightTopArcSweepAngle );

                            path.AddLine( DrawingMetrics.DiamondLeftHotSpotLowerLeftStart
                                , DrawingMetrics.DiamondLeftHotSpotLowerLeftEndMultiHigh );
                        }
                    }
                    path.CloseFigure();
                    g.DrawPath( _drawingCache.HotSpotInPen, path );
                    g.FillPath( _drawingCache.HotSpotInBrush, path );
                    break;
                // Every X/Y pair here adds rowSpan * CellSize.Height to its Y, so the bottom hot
                // spot follows the bottom edge of multi-row blocks. No-destination blocks and most
                // one-destination blocks get one arc, while DoLoop, Begin and two-destination
                // blocks get two lines plus an arc.
                case Utilities.Anchor.BlockBottom: // Bottom
                    if( targetCell.Block is CNoDestinationBlock ) {
                        path.AddArc( DrawingMetrics.SquareBlockBottomHotSpotArc.X, DrawingMetrics.SquareBlockBottomHotSpotArc.Y + rowSpan * DrawingMetrics.CellSize.Height,
                            DrawingMetrics.SquareBlockBottomHotSpotArc.Width, DrawingMetrics.SquareBlockBottomHotSpotArc.Height,
                            DrawingMetrics.SquareBlockBottomHotSpotStartAngle, DrawingMetrics.SquareBlockBottomHotSpotSweepAngle );
                    } else if( targetCell.Block is COneDestinationBlock ) {
                        if( targetCell.Block.Type == BlockType.DoLoop || targetCell.Block.Type == BlockType.Begin ) {
                            path.AddLine( DrawingMetrics.DiamondBottomHotSpotLeftSideStart.X, DrawingMetrics.DiamondBottomHotSpotLeftSideStart.Y + rowSpan * DrawingMetrics.CellSize.Height
                                , DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.X, DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height );
                            path.AddLine( DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.X, DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height
                                , DrawingMetrics.DiamondBottomHotSpotRightSideEnd.X, DrawingMetrics.DiamondBottomHotSpotRightSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height );
                            path.AddArc( DrawingMetrics.DiamondBottomHotSpotArc.X, DrawingMetrics.DiamondBottomHotSpotArc.Y + rowSpan * DrawingMetrics.CellSize.Height,
                                DrawingMetrics.DiamondBottomHotSpotArc.Width, DrawingMetrics.DiamondBottomHotSpotArc.Height,
                                DrawingMetrics.DiamondBottomHotSpotStartAngle, DrawingMetrics.DiamondBottomHotSpotSweepAngle );
                        } else {
                            path.AddArc( DrawingMetrics.SquareBlockBottomHotSpotArc.X, DrawingMetrics.SquareBlockBottomHotSpotArc.Y + rowSpan * DrawingMetrics.CellSize.Height,
                                DrawingMetrics.SquareBlockBottomHotSpotArc.Width, DrawingMetrics.SquareBlockBottomHotSpotArc.Height,
                                DrawingMetrics.SquareBlockBottomHotSpotStartAngle, DrawingMetrics.SquareBlockBottomHotSpotSweepAngle );
                        }
                    } else if( targetCell.Block is CTwoDestinationBlock ) {
                        path.AddLine( DrawingMetrics.DiamondBottomHotSpotLeftSideStart.X, DrawingMetrics.DiamondBottomHotSpotLeftSideStart.Y + rowSpan * DrawingMetrics.CellSize.Height
                            , DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.X, DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height );
                        path.AddLine( DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.X, DrawingMetrics.DiamondBottomHotSpotLeftSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height
                            , DrawingMetrics.DiamondBottomHotSpotRightSideEnd.X, DrawingMetrics.DiamondBottomHotSpotRightSideEnd.Y + rowSpan * DrawingMetrics.CellSize.Height );
                        path.AddArc( DrawingMetrics.DiamondBottomHotSpotArc.X, DrawingMetrics.DiamondBottomHotSpotArc.Y + rowSpan * DrawingMetrics.CellSize.Height,
                            DrawingMetrics.DiamondBottomHotSpotArc.Width, DrawingMetrics.DiamondBottomHotSpotArc.Height,
                            DrawingMetrics.DiamondBottomHotSpotStartAngle, DrawingMetrics.DiamondBottomHotSpotSweepAngle );
                    }
                    path.CloseFigure();
                    g.DrawPath( _drawingCache.HotSpotOutPen, path );
                    g.FillPath( _drawingCache.HotSpotOutBrush, path );
                    break;
            }
            // The path is disposed after the switch, whichever case ran, so no GDI+ path object is
            // kept between paints.
            path.Dispose();
            g.SmoothingMode = SmoothingMode.Default;
        }

        /// <summary>
        /// Renders the block under the mouse into the magnifier form's bitmap and then tells the
        /// host the image changed. It does nothing when there is no magnifier form. The cell is
        /// scaled evenly by bitmap width over cell width. For example, a 200-pixel bitmap and a
        /// 40-unit cell give a scale of 5, so a 30-unit cell height fills 150 pixels.
        /// </summary>
        private void FCE_PaintBlockToBitmap() {
            if( _host.BlockMagnifierForm == null ) return;
            Bitmap bm = _host.BlockMagnifierForm.BlockBitmap;
            // Both operands are cast to float so the ratio keeps its fraction, for example 150 /
            // 40 gives 3.75 rather than 3.
            float scale = ( float )bm.Width / ( float )DrawingMetrics.CellSize.Width;
            Graphics g = Graphics.FromImage( bm );
            // The same factor is used for X and Y, so the block keeps its proportions and only the
            // width is guaranteed to match the bitmap.
            g.ScaleTransform( scale, scale );

            // The background fill is in unscaled cell units; the scale transform enlarges it. The
            // int casts drop any fraction of the cell size, for example 40.7 becomes 40.
            Brush backgroundBrush = new SolidBrush( Color.LemonChiffon );
            g.FillRectangle( backgroundBrush, new RectangleF( 0, 0, ( int )DrawingMetrics.CellSize.Width, ( float )( int )DrawingMetrics.CellSize.Height ) );
            backgroundBrush.Dispose();
            // The block drawn is the one at the mouse's current grid position, not the selected
            // block.
            int row = _mouse.Row;
            int col = _mouse.Col;
            Rectangle cellBounds = Rectangle.Ceiling( new RectangleF( 0, 0, DrawingMetrics.CellSize.Width, DrawingMetrics.CellSize.Height ) );
            //Paint Block 
            BlockAddress cellAddress = new BlockAddress( row, col );
            // Magnifier as the destination makes DrawBlockNumbers draw the block number whatever
            // App.ConfigDisplayBlockNumbers says. If the mouse cell holds no block, FCE_PaintBlock
            // returns at once and only the background is left.
            FCE_PaintBlock( g, PaintDestination.Magnifier, cellAddress, false );
            // The host is notified even when no block was drawn, so the magnifier shows the blank
            // background in that case.
            _host.BlockBitmapImageChanged();
        }

        /// <summary>
        /// Draws the whole block that covers cellAddress in a fixed order: background colors and
        /// transform, shape with hot spots, text, the block's own number, then the connector
        /// destination labels. It returns without drawing when the address holds no block. Each
        /// call is traced at Verbose level with the row and column.
        /// </summary>
        private void FCE_PaintBlock( Graphics g, PaintDestination destination, BlockAddress cellAddress, bool easyTrackActive ) {
            int row = cellAddress.Row;
            int col = cellAddress.Col;
            if( !_cells.ContainsBlock( cellAddress ) ) return;
            App.FV_PaintTrace.TraceEvent( TraceEventType.Verbose, 10
                , string.Format( "Drawing Block@ [{0},{1}]", row, col ) );
            bool colorBlocks;
            Cell targetCell;
            float blockOffset;
            // Must run first: it picks targetCell (the root cell for child rows), sets the shared
            // fill and text brush colors, and may translate g up to the root's origin.
            colorBlocks = DrawBlockBackground( g, row, col, out targetCell, out blockOffset );
            DrawBlockShape( g, targetCell, colorBlocks );
            DrawBlockText( g, targetCell );
            DrawBlockNumbers( g, destination, targetCell );
            // Two-destination blocks get labels for both their right and bottom connectors; every
            // other block gets only the label of its out connector.
            if( targetCell.Block is CTwoDestinationBlock ) DrawTwoDestBlockNumbers( g, targetCell );
            else DrawOneDestBlockNumbers( g, targetCell );
            // Undoes the upward translation from DrawBlockBackground by moving down by the same
            // amount. For a root cell blockOffset is 0 and g is left unchanged.
            if( blockOffset != 0 ) g.TranslateTransform( 0, blockOffset );
        }

        /// <summary>
        /// Chooses which cell supplies the paint data and sets the fill and text brush colors; it
        /// does not fill anything itself. The return value tells the shape drawer whether blocks
        /// are colored, which is true when _colorBlocks is set or App.MonitorMode is on.
        /// </summary>
        private bool DrawBlockBackground( Graphics g, int row, int col, out Cell targetCell, out float blockOffset ) {
            bool colorBlocks = _colorBlocks || App.MonitorMode;
            targetCell = null;
            blockOffset = 0.0f;
            // Precondition: a Cell exists at [row, col]. FCE_PaintBlock checks ContainsBlock
            // before calling.
            if( _cells[ row, col ].IsRootCell ) { // if rootCell
                targetCell = _cells[ row, col ];
            } else { // if Child, use Parents paint instructions.
                targetCell = _cells[ row, col ].RootCell;
                // A child row draws its root's block shifted up. For example, with the child at
                // row 7, the root at row 5 and a cell height of 40, blockOffset is 80 and g moves
                // up 80, so the part of the block that covers the child's cell is what lands
                // there.
                blockOffset = ( row - _cells[ row, col ].RootCell.Address.Row ) * DrawingMetrics.CellSize.Height;
                g.TranslateTransform( 0, -blockOffset );
            }
            // default to normal block text color
            _drawingCache.BlockTextBrush.Color = _drawingCache.BlockText;
            // Selection wins over monitor mode coloring. Selection handles are drawn only when
            // blocks are not colored, so never in monitor mode.
            if( _selection.HasBlock( targetCell.Address ) ) { // if root cell is among selection blocks.
                _drawingCache.BlockFillBrush.Color = _drawingCache.SelectedBlockFill;
                _drawingCache.BlockTextBrush.Color = _drawingCache.BlockSelectedText;
                if( !colorBlocks ) {
                    _draw.SelectionHandles( g );
                }
            } else if( App.MonitorMode ) {
                // In monitor mode the fill shows the block's EasyTrac state; the Off case falls
                // back to the same product fill color used in design mode.
                switch( targetCell.Block.EasyTracBlockState ) {
                    case EasyTracStates.Off:       // If can not determine show as never active
                        Product_BlockFillColor( targetCell );
                        break;
                    case EasyTracStates.Always:     //Active/pass
                        _drawingCache.BlockFillBrush.Color = _drawingCache.EasyTracAlwaysBlockFill;
                        break;
                    case EasyTracStates.Sometimes:    //Toggle green/red
                        _drawingCache.BlockFillBrush.Color = _drawingCache.EasyTracSometimesBlockFill;
                        break;
                    case EasyTracStates.Never:      //Inactive/fall
                        _drawingCache.BlockFillBrush.Color = _drawingCache.EasyTracNeverBlockFill;
                        break;
                }
            } else {
                Product_BlockFillColor( targetCell );
            }
            return colorBlocks;
        }

        /// <summary>
        /// Draws the block outline by class, then Type, and paints the hot spots after the shape so
        /// they lie on top. markedSegmentPoint is the start of a line being drawn. It is empty when
        /// no segment start is pending, the first point of _inProcessLine once that line has
        /// segments, and otherwise the pending start point.
        /// </summary>
        private void DrawBlockShape( Graphics g, Cell targetCell, bool colorBlocks ) {
            SegmentPoint markedSegmentPoint;
            if( _inProcessSegmentStart.Anchor == Utilities.Anchor.None ) {
                markedSegmentPoint = new SegmentPoint();
            } else if( _inProcessLine.Count > 0 ) {
                markedSegmentPoint = _inProcessLine[ 0 ].Start;
            } else {
                markedSegmentPoint = _inProcessSegmentStart;
            }


            switch( targetCell.Block ) {
                case CNoDestinationBlock _:
                    // No-destination blocks always receive an empty SegmentPoint, so no
                    // in-progress line start is marked on them.
                    _draw.SquareBlock( g, _cells, targetCell, _selection, new SegmentPoint(), colorBlocks );
                    FCE_DrawHotSpots( g, targetCell );
                    break;
                case COneDestinationBlock _:
                    switch( targetCell.Block.Type ) {
                        case BlockType.Enable:
                            // Enable blocks have their own drawer, and no marked segment point is
                            // passed to it.
                            _draw.EnableBlock( g, _cells, targetCell, _selection, colorBlocks );
                            FCE_DrawHotSpots( g, targetCell );
                            break;
                        case BlockType.Call:
                            _draw.SquareBlock( g, _cells, targetCell, _selection, new SegmentPoint(), colorBlocks );
                            // Call blocks get two extra vertical edge lines whose end Y grows by
                            // (Height - 1) cell heights so they run the full block. For example, a
                            // block two rows high extends them by one cell height.
                            g.DrawLine( _drawingCache.BlockEdgePen
                                    , DrawingMetrics.CallBlockLeftStart.X, DrawingMetrics.CallBlockLeftStart.Y
                                    , DrawingMetrics.CallBlockLeftEnd.X, DrawingMetrics.CallBlockLeftEnd.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
                            g.DrawLine( _drawingCache.BlockEdgePen
                                    , DrawingMetrics.CallBlockRightStart.X, DrawingMetrics.CallBlockRightStart.Y
                                    , DrawingMetrics.CallBlockRightEnd.X, DrawingMetrics.CallBlockRightEnd.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
                            FCE_DrawHotSpots( g, targetCell );
                            break;
                        case BlockType.DoLoop:
                            _draw.DiamondBlock_OneDestination( g, _cells, targetCell, _selection, markedSegmentPoint, colorBlocks );
                            FCE_DrawHotSpots( g, targetCell );
                            break;
                        case BlockType.Begin:
                            _draw.SquareBlock( g, _cells, targetCell, _selection, markedSegmentPoint, colorBlocks );
                            FCE_DrawHotSpots( g, targetCell );
                            break;
                        default:
                            _draw.SquareBlock( g, _cells, targetCell, _selection, markedSegmentPoint, colorBlocks );
                            FCE_DrawHotSpots( g, targetCell );
                            break;
                    }
                    break;
                case CTwoDestinationBlock _:
                    _draw.DiamondBlock( g, _cells, targetCell, _selection, markedSegmentPoint, colorBlocks );
                    FCE_DrawHotSpots( g, targetCell );
                    break;
            }
        }

        /// <summary>
        /// Picks the inside-text font from _descriptionMode. In description mode the italic font
        /// marks a block whose first inside text equals the no-comment resource string, so
        /// InsideText must hold at least one entry then. Outside text always uses the outside-text
        /// font.
        /// </summary>
        private void DrawBlockText( Graphics g, Cell targetCell ) {
            if( _descriptionMode ) {
                if( targetCell.InsideText[ 0 ].Text == FlowChart_Resources.BlockNoComment )
                    _draw.BlockText( g, targetCell.InsideText, _drawingCache.BlockDescItalicFont );
                else
                    _draw.BlockText( g, targetCell.InsideText, _drawingCache.BlockTitleDescFont );
            } else {
                _draw.BlockText( g, targetCell.InsideText, _drawingCache.BlockInsideTextFont );
            }
            _draw.BlockText( g, targetCell.OutsideText, _drawingCache.BlockOutsideTextFont );
            // BlockText paint cell constructs turn the brush color off/on to draw text use this to drawer following text in default color
            _drawingCache.BlockTextBrush.Color = _drawingCache.BlockText;
        }

        /// <summary>
        /// Labels the destination of the first out connection with its block number, column name
        /// and displayed row. App.ColumnNames is indexed by the destination's column, and
        /// App.FirstRow is added to its row; for example, row 0 with FirstRow 1 shows row 1.
        /// Nothing is drawn when there is no out connection or it has no destination block.
        /// </summary>
        private void DrawOneDestBlockNumbers( Graphics g, Cell targetCell ) {
            // draw the targets block number
            Connection c = targetCell.Block.Connections.Find( Connections.IsOutConnection );
            if( ( c?.DestBlock == null ) ) return;
            g.DrawString( string.Format( FlowChart_Resources.BlockNumberFormat_LantaLor
                , c.DestBlock.FormattedBlockNumber, App.ColumnNames[ c.DestBlock.Address.Col ], c.DestBlock.Address.Row + App.FirstRow )
                , _drawingCache.BlockNumberFont
                , _drawingCache.BlockTextBrush
                , DrawingMetrics.OutConnectorBlockNumber.X, DrawingMetrics.OutConnectorBlockNumber.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
            // The wait-one-scan indicator is drawn only for connections with OneScanWait set, and
            // it is shifted down with the block's extra rows like the label.
            if( c.OneScanWait ) {
                g.DrawString( FlowChart_Resources.BlockConnector_WaitOneScan_Indicator
                    , _drawingCache.BlockNumberFont
                    , _drawingCache.BlockTextBrush
                    , DrawingMetrics.OutConnectorWaitOneScan.X, DrawingMetrics.OutConnectorWaitOneScan.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
            }

        }

        /// <summary>
        /// Draws the block's own formatted number, right- and bottom-aligned to an offset point: X
        /// = offset minus text width and Y = offset minus text height. It draws only when
        /// destination is the enum's default value and App.ConfigDisplayBlockNumbers is set, or
        /// when destination is Magnifier.
        /// </summary>
        private void DrawBlockNumbers( Graphics g, PaintDestination destination, Cell targetCell ) {
            // draw the targets block number
            if( ( ( destination == default( PaintDestination ) && App.ConfigDisplayBlockNumbers ) || destination == PaintDestination.Magnifier ) ) {
                string blockNumberText;
                // Matching is by the runtime class name, so only classes named exactly
                // EnableBlock, BeginBlock or FreezeBlock skip the number.
                switch( targetCell.Block.GetType().Name ) {
                    case "EnableBlock":
                    case "BeginBlock":
                    case "FreezeBlock":
                        //don't do anything 
                        break;
                    default:
                        blockNumberText = targetCell.Block.FormattedBlockNumber;
                        var textSize = g.MeasureString( blockNumberText, _drawingCache.BlockNumberFont );
                        var blockNumberLocation = new PointF();
                        blockNumberLocation.X = DrawingMetrics.BlockNumberOffsetX - textSize.Width;
                        // Only the direct base class name is compared; a block whose immediate
                        // base is named TwoDestinationBlock uses the 2D vertical offset, and any
                        // other block uses the one-row offset.
                        if( targetCell.Block.GetType().BaseType.UnderlyingSystemType.Name == "TwoDestinationBlock" )
                            blockNumberLocation.Y = DrawingMetrics.BlockNumberOffsetY2D - textSize.Height;
                        else
                            blockNumberLocation.Y = DrawingMetrics.BlockNumberOffsetY - textSize.Height;
                        g.DrawString( blockNumberText, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, blockNumberLocation );
                        break;
                }
            }
        }

        /// <summary>
        /// Labels the destinations of a two-destination block's right-side and bottom connections.
        /// A missing connection or a missing destination leaves its label empty and skips it. The
        /// right label's position depends on whether the connection leaves from the
        /// BlockRightBottom anchor or the plain right side, and the label itself is not shifted for
        /// taller blocks.
        /// </summary>
        private void DrawTwoDestBlockNumbers( Graphics g, Cell targetCell ) {
            Connection rightC = targetCell.Block.Connections.Find( Connections.IsRightSideAnchorSource );
            Connection bottC = targetCell.Block.Connections.Find( Connections.IsBottomAnchorSource );
            string bottLabel = string.Empty, rightLabel = string.Empty;
            if( !( rightC?.DestBlock == null ) ) {
                rightLabel = string.Format( FlowChart_Resources.BlockNumberFormat_LantaLor
                    , rightC.DestBlock.FormattedBlockNumber, App.ColumnNames[ rightC.DestBlock.Address.Col ],
                    App.FirstRow + rightC.DestBlock.Address.Row );
            }
            if( !( bottC?.DestBlock == null ) ) {
                bottLabel = string.Format( FlowChart_Resources.BlockNumberFormat_LantaLor
                    , bottC.DestBlock.FormattedBlockNumber, App.ColumnNames[ bottC.DestBlock.Address.Col ], App.FirstRow + bottC.DestBlock.Address.Row );
            }
            //Draw right connector's wait one scan indicator
            if( rightLabel != string.Empty ) {
                PointF rightSideBlockNumberLocation;
                PointF rightSideWaitOneScanLocation;
                if( rightC.SourceAnchor == Utilities.Anchor.BlockRightBottom ) {
                    rightSideBlockNumberLocation = DrawingMetrics.BottomRightConnectorStart;
                    rightSideWaitOneScanLocation = DrawingMetrics.BottomRightConnectorWaitOneScan;
                } else {
                    rightSideBlockNumberLocation = DrawingMetrics.RightConnectorBlockNumber;
                    rightSideWaitOneScanLocation = DrawingMetrics.RightConnectorWaitOneScan;
                }
                g.DrawString( rightLabel, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, rightSideBlockNumberLocation );
                // The right-side wait indicator, unlike the right label, is shifted down by the
                // block's extra rows.
                if( rightC.OneScanWait ) {
                    g.DrawString( FlowChart_Resources.BlockConnector_WaitOneScan_Indicator
                        , _drawingCache.BlockNumberFont
                        , _drawingCache.BlockTextBrush
                        , rightSideWaitOneScanLocation.X, rightSideWaitOneScanLocation.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
                }
            }
            // With no bottom destination there is nothing left to draw, so the bottom label and
            // its wait indicator are skipped.
            if( bottLabel == string.Empty ) return;
            g.DrawString( bottLabel, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush
                , DrawingMetrics.OutConnectorBlockNumber.X, DrawingMetrics.OutConnectorBlockNumber.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
            //Draw wait one scan indicator (bottom connector)
            if( bottC.OneScanWait ) {
                g.DrawString( FlowChart_Resources.BlockConnector_WaitOneScan_Indicator
                    , _drawingCache.BlockNumberFont
                    , _drawingCache.BlockTextBrush
                    , DrawingMetrics.OutConnectorWaitOneScan.X, DrawingMetrics.OutConnectorWaitOneScan.Y + ( targetCell.Block.Height - 1 ) * DrawingMetrics.CellSize.Height );
            }
        }
        #endregion Private Methods

        #region Finishing Information

        /// <summary>
        /// The magnifier scale comes from the bitmap width, so a size change repaints the block at
        /// the new scale.
        /// </summary>
        internal override void BlockMagnifierSizeChanged() { FCE_PaintBlockToBitmap(); }
        /// <summary>
        /// Keeps the window caption equal to the flow chart's current name.
        /// </summary>
        internal override void FlowChartRenamed() { Text = _flowchart.Name; }
        #endregion
    }
}
