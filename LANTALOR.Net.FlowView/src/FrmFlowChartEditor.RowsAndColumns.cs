/*
 * Draws the row and column rulers beside the flowchart grid and turns clicks on them into
 * whole-row, whole-column or whole-grid selections. It also handles the row pop-up menu: deleting
 * a row's contents, deleting a row, and inserting a row. Deleting or inserting a row rewrites the
 * shared _cells array in place, moves blocks, notes and connector segments by one row, and then
 * registers each changed segment again in the cells it touches. Both operations erase the undo
 * buffer first. Insertion records its steps with _recorder, while deletion erases the buffer again
 * when it finishes. The scroll handlers repaint the matching ruler and the viewport.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Mime;
using System.Security.Permissions;
using System.Linq;

using LANTALOR.Net.Utilities;
using static LANTALOR.Net.Utilities.App;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        #region Row Selector Panel *****************

        /// <summary>
        /// Paints one ruler cell for each visible row from TopRow through BottomRow, labelled row +
        /// App.FirstRow. It first looks for this editor among the host's sessions and skips the
        /// whole paint while that session's DeferFlowChartRepaint is set.
        /// </summary>
        private void RowSelectorPnl_Paint(object sender, PaintEventArgs e)
        {
            // Sessions are matched by InstanceID and the loop stops at the first match. If no
            // session matches, painting goes ahead.
            foreach (FrmFlowChartEditor flowchartEditor in _host.FCESessions)
            {
                if (flowchartEditor.InstanceID == _InstanceID)
                {
                    if (flowchartEditor.DeferFlowChartRepaint)
                    {
                        bool defer = flowchartEditor.DeferFlowChartRepaint;
                        string msg = $"EDIFY: RowSelectorPnl_Paint defer paint<ID={_InstanceID} DeferFlowChartRepaint={defer.ToString()}>";
                        PC_EventsTrace.TraceEvent(TraceEventType.Warning, 200, msg);
                        return;
                    }
                    break;
                }
            }

            try
            {
                // When the drawing cache has no ruler brush, nothing is drawn.
                if (_drawingCache.RulerFillBrush == null)
                    return;

                FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 60, "Row Selector Paint");

                Graphics graphics = e.Graphics;
                float yValue = 0F;
                // Row height is the cell height scaled by the vertical zoom. For example, a cell
                // 20 high at zoom 1.5 gives 30 pixels.
                float rowHeight = DrawingMetrics.CellSize.Height * FlowChartContainer.Zoom.sy;

                using (StringFormat stringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center })
                {
                    int rowStart = FlowChartContainer.TopRow;
                    int rowEnd = FlowChartContainer.BottomRow;
                    for (int row = rowStart; row <= rowEnd; row++)
                    {
                        // The offset is measured from the first scrolled row and truncated to
                        // whole pixels. For example, row 12 with RowValue 10 and a height of 30
                        // gives 60.
                        yValue = (int)((row - FlowChartContainer.VerticalScrollBar.RowValue) * rowHeight);
                        // The translation lets each rectangle be drawn at the origin. It is undone
                        // after each row, so offsets never build up across rows.
                        graphics.TranslateTransform(0, yValue);

                        // Convert.ToInt32 rounds the fractional height to the nearest integer
                        // rather than truncating it, so the cell can be a pixel taller than the
                        // truncated offsets between rows.
                        Rectangle rectangle = new Rectangle(0, 0, RowSelectorPnl.Width, Convert.ToInt32(rowHeight));
                        graphics.FillRectangle(_drawingCache.RulerFillBrush, rectangle);
                        graphics.DrawRectangle(_drawingCache.RulerEdgePen, rectangle);
                        graphics.DrawString(Convert.ToString(row + App.FirstRow), _drawingCache.RulerFont, _drawingCache.RulerTextBrush, rectangle, stringFormat);
                        graphics.TranslateTransform(0, -yValue);
                    }
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the drawing calls ends this paint pass. The handler
                // then logs every session's defer flag, numbered with a running counter.
                int row = 0;
                foreach (FrmFlowChartEditor flowchartEditor in _host.FCESessions)
                {
                    bool defer = flowchartEditor.DeferFlowChartRepaint;
                    string msg = $"EXCEPTION: RowSelectorPnl_Paint exception caught<{row++}. ID={_InstanceID} frmID={flowchartEditor.InstanceID} DeferFlowChartRepaint={defer.ToString()}>";
                    PC_EventsTrace.TraceEvent(TraceEventType.Error, 200, msg);
                }
            }
        }

        /// <summary>
        /// Paints a fixed 20 by 20 corner square, then one ruler cell for each visible column. The
        /// columns are shifted 21 pixels right so they start after the square.
        /// </summary>
        private void ColSelectorPnl_Paint(object sender, PaintEventArgs e)
        {
            if (_drawingCache.RulerFillBrush == null || _noPaint)
                return;

            FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 50, "Column Selector Paint");

            Graphics graphics = e.Graphics;

            graphics.FillRectangle(_drawingCache.RulerFillBrush, new Rectangle(0, 0, 20, 20));                                         // Upper Left corner square
            graphics.DrawRectangle(_drawingCache.RulerEdgePen, new Rectangle(1, 1, 18, 18));                                   // Upper Left corner square border
            float xValue = 0F;
            float colWidth = DrawingMetrics.CellSize.Width * FlowChartContainer.Zoom.sx;
            using (StringFormat stringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center })
            {
                // LeftCol and RightCol are both included.
                for (int col = FlowChartContainer.LeftCol; col < FlowChartContainer.RightCol + 1; col++)
                {
                    // For example, column 3 with ColumnValue 1 and a width of 40 gives (3 - 1) *
                    // 40 + 21 = 101.
                    xValue = (int)((col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * colWidth) + 21;
                    graphics.TranslateTransform(xValue, 0);
                    Rectangle rectangle = new Rectangle(0, 0, Convert.ToInt32(colWidth), ColSelectorPnl.Height);
                    graphics.FillRectangle(_drawingCache.RulerFillBrush, rectangle);
                    graphics.DrawRectangle(_drawingCache.RulerEdgePen, rectangle);
                    // ColumnNames is indexed directly by column number, so it needs an entry for
                    // every column up to RightCol.
                    graphics.DrawString(ColumnNames[col], _drawingCache.RulerFont, _drawingCache.RulerTextBrush, rectangle, stringFormat);
                    graphics.TranslateTransform(-xValue, 0);
                }
            }
        }

        /// <summary>
        /// Activates this MDI child when it is not the active one, so the click that follows acts
        /// on this editor.
        /// </summary>
        private void RowSelectorPnl_MouseDown(object sender, MouseEventArgs e)
        {
            if (!ReferenceEquals(_host.ActiveMdiChild, this))
            {
                Activate();
            }
        }

        /// <summary>
        /// Selects the row under the click and, for the right button, opens the row pop-up menu.
        /// Nothing happens in Debug grid mode or while _inProcessLine has entries.
        /// </summary>
        private void RowSelectorPnl_MouseClick(object sender, MouseEventArgs e)
        {
            if (_gridMode == GridModes.Debug || _inProcessLine.Count > 0)
                return;

            float yValue = 0F;
            float rowHeight = DrawingMetrics.CellSize.Height * FlowChartContainer.Zoom.sy;

            int rowStart = FlowChartContainer.TopRow;
            // The bound is one past BottomRow, so BottomRow is included, as it is in the paint
            // loop.
            int rowEnd = FlowChartContainer.BottomRow + 1;
            for (int row = rowStart; row < rowEnd; row++)
            {
                yValue = (int)((row - FlowChartContainer.VerticalScrollBar.RowValue) * rowHeight);
                RectangleF rectangle = new RectangleF(0, yValue, RowSelectorPnl.Width, rowHeight);
                // Rectangle.Ceiling rounds the fractional cell outward, so pixels on the boundary
                // belong to the first row that contains them. If no row matches, _mouse.Row keeps
                // its earlier value.
                if (Rectangle.Ceiling(rectangle).Contains(e.Location))
                {
                    _mouse.Row = row;
                    break;
                }
            }

            FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 50, $"Mouse Click on Row Selector Panel @ Row {_mouse.Row}");

            // Without Control held, the existing selection is replaced. With Control held, the row
            // is added to it.
            if (!_keyDown[_key.Control] && Selection_ItemsSelected)
                Selection_Clear();

            Selection_AddRow(_mouse.Row);

            Invalidate(RedrawModes.ViewPort);

            // The left button only selects. The right button selects and then shows the menu.
            if (e.Button == MouseButtons.Left)
                return;

            if (e.Button == MouseButtons.Right)
            {
                // Items 0 and 1 need room for another row under MaxNumberRows, and item 0 also
                // needs a row above 0. Item 2 needs a row between 1 and MaxPopulatedRowNum. Item 3
                // needs a non-empty selection.
                _rowSelectorPopUpMenu.Items[0].Enabled = FlowChartContainer.NumberOfRows < App.Product.MaxNumberRows && _mouse.Row > 0;
                _rowSelectorPopUpMenu.Items[1].Enabled = FlowChartContainer.NumberOfRows < App.Product.MaxNumberRows;
                _rowSelectorPopUpMenu.Items[2].Enabled = _mouse.Row > 0 && _mouse.Row <= MaxPopulatedRowNum;
                _rowSelectorPopUpMenu.Items[3].Enabled = !_selection.IsEmpty(_cells);

                Point screenPoint = PointToScreen(new Point(e.X, e.Y));
                // The menu opens just inside the right edge of the ruler, level with the click.
                _rowSelectorPopUpMenu.Show(screenPoint.X + RowSelectorPnl.Width - 5, screenPoint.Y);
            }
        }
        #endregion

        #region Column Selector Panel **************
        /// <summary>
        /// Selects the clicked column, or the whole grid when the corner square is clicked. The hit
        /// test starts at column 0 rather than LeftCol, so columns scrolled off to the left are
        /// also tested.
        /// </summary>
        private void ColSelectorPnl_MouseClick(object sender, MouseEventArgs e)
        {
            if (_gridMode == GridModes.Debug)
                return;

            float xValue = 0F;
            float colWidth = DrawingMetrics.CellSize.Width * FlowChartContainer.Zoom.sx;

            for (int col = 0; col < FlowChartContainer.RightCol + 1; col++)
            {
                xValue = (int)((col - FlowChartContainer.HorizontalScrollBar.ColumnValue) * colWidth) + 21;
                RectangleF rectangle = new RectangleF(xValue, 0, colWidth, ColSelectorPnl.Height);
                if (Rectangle.Ceiling(rectangle).Contains(e.Location))
                {
                    _mouse.Col = col;
                    break;
                }
            }

            FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 50, $"Mouse Click, Column Selector Panel X={e.X}, Column Selected={_mouse.Col}");

            if (e.Button == MouseButtons.Left)
            {
                if (!_keyDown[_key.Control] && Selection_ItemsSelected)
                    Selection_Clear();

                // X below 22 falls on the corner square and its border. In that case every cell is
                // selected, and each row and column index is added to the selection once.
                if (e.X < 22)
                {
                    for (int row = 0; row < FlowChartContainer.NumberOfRows; row++)
                    {
                        for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                        {
                            Selection_AddCell(new BlockAddress(row, col), IsControlKeyDown);
                            if (!_selection.Rows.Contains(row)) _selection.Rows.Add(row);
                            if (!_selection.Columns.Contains(col)) _selection.Columns.Add(col);
                        }
                    }

                    Invalidate(RedrawModes.ViewPort);
                }
                else
                {
                    // A column that is already selected is not added a second time.
                    if (!_selection.Columns.Contains(_mouse.Col))
                        Selection_AddColumn(_mouse.Col);

                    Invalidate(RedrawModes.ViewPort);
                }
            }
        }
        #endregion

        #region Row Pop-UP Menu Event Handlers
        /// <summary>
        /// Deletes the selected cells' contents. It asks for confirmation first unless the
        /// selection is a single row. Passing true for both flags differs from the false, false
        /// used by RowDelete. The recorder is stopped afterwards.
        /// </summary>
        private void mnuRowDeleteContents(object sender, EventArgs e)
        {
            if (!_selection.IsSingleRowSelected(_flowchart))
            {
                DialogResult response = MessageBox.Show(RichTextFormat(FlowChart_Resources.RowDeleteWithDoLoopWarning), FlowChart_Resources.MsgBox_ConfirmDelete, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (response == DialogResult.Cancel)
                    return;
            }

            Selection_Delete(EditOpTypes.Delete, true, true);
            _recorder.Stop();
        }

        private void mnuRowDelete(object sender, EventArgs e)
        {
            RowDelete(_mouse.Row);
        }

        /// <summary>
        /// Removes a whole row and moves everything below it up one row. After two optional
        /// confirmations it erases the undo buffer and checks the row. It then deletes the row's
        /// blocks and notes, deletes connectors running sideways through it, trims the vertical
        /// connectors that cross it, and shifts the cells up. Finally it re-routes the deleted
        /// connectors and moves the notes below the row.
        /// </summary>
        private void RowDelete(int deleteRow)
        {
            if (!_selection.IsSingleRowSelected(_flowchart))
            {
                DialogResult response = MessageBox.Show(RichTextFormat(FlowChart_Resources.RowDeleteWithDoLoopWarning), FlowChart_Resources.MsgBox_ConfirmDelete, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (response == DialogResult.Cancel)
                    return;
            }

            if ((_host.DoNotShowAgain & DoNotShowDialog.DeleteRowWarning) == 0)
            {
                if (DialogResult.Cancel == MessageBox.Show
                    ("Deleting a Row cannot be undone and proceeding will clear the Undo buffer.", "Delete Row", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                {
                    return;
                }
            }
            // The flag is set whenever the method gets this far, so this warning appears at most
            // once for this host.
            _host.DoNotShowAgain |= DoNotShowDialog.DeleteRowWarning;

            // Row deletion is not recorded as an undoable step, so the buffer is cleared before
            // anything changes.
            _recorder.EraseAll();

            TraceEditEvent(TraceEventType.Verbose, EditEventID.RowDeleteEvent,
                           $"RowDelete(row={_mouse.Row})in flowchart '{_flowchart.Name}'!");
            IndentEditEventsTrace();

            // This check runs before any change, so a refusal leaves the flowchart exactly as it
            // was.
            for (int col1 = 0; col1 < FlowChartContainer.NumberOfCols; col1++)
            {
                if (!_cells.ContainsBlock(deleteRow, col1))
                    continue;

                // This is true for Enable, Freeze, Begin and Return blocks. A row holding any of
                // them cannot be deleted.
                if (!(_cells[deleteRow, col1].Block.Type != BlockType.Enable && _cells[deleteRow, col1].Block.Type != BlockType.Freeze
                    && _cells[deleteRow, col1].Block.Type != BlockType.Begin)
                    || _cells[deleteRow, col1].Block.Type == BlockType.Return)
                {
                    Selection_Clear();
                    MessageBox.Show(string.Format(FlowChart_Resources.Error_Delete_RowHasPermanentBlock,
                        App.BlockNames[_cells[deleteRow, col1].Block.Type]), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // A block taller than one row would be split if only one of its rows were removed.
                if (_cells[deleteRow, col1].Block.Height != 1)
                {
                    Selection_Clear();
                    MessageBox.Show(FlowChart_Resources.Error_Delete_MulitHighBlock, FlowChart_Resources.MsgBox_ActionIncomplete,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
            }

            Selection_Clear();
            for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
            {
                // Every block or note in the row is selected and deleted in one call.
                if (!_cells.IsEmpty(deleteRow, col) && (_cells.ContainsBlock(deleteRow, col) || _cells.ContainsNote(deleteRow, col)))
                {
                    Selection_AddCell(new BlockAddress(deleteRow, col), IsControlKeyDown);
                }
            }
            Selection_Delete(EditOpTypes.Delete, false, false);

            // The list is keyed by connector ID, so a connector with several sideways segments in
            // the row is collected only once.
            var deleteConnectors = new FCEConnectorList();
            for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
            {
                if (!_cells.IsEmpty(deleteRow, col))
                {
                    foreach (Segment segment in _cells[deleteRow, col].Segments)
                    {
                        // Connectors with a Right or Left segment in the deleted row are deleted
                        // outright. They are kept in this list so they can be auto-routed again
                        // once rows have shifted.
                        if (segment.Direction == Directions.Right || segment.Direction == Directions.Left)
                        {
                            if (!deleteConnectors.ContainsKey(segment.ConnectorID))
                                deleteConnectors.Add(segment.ConnectorID, _fceConnectors[segment.ConnectorID]);
                        }
                    }
                }
            }

            // The collected connectors are deleted here. Their FCEConnector objects stay in
            // deleteConnectors so their endpoints can be used to route them again later.
            Selection_Clear();
            foreach (KeyValuePair<int, FCEConnector> kvp in deleteConnectors)
                Selection_AddConnector(kvp.Key);
            Selection_Delete(EditOpTypes.Delete, false, false);

            // Collects the connectors that, after the deletions above, still have a segment that
            // starts or ends in the deleted row.
            var adjustConnectorNumber = new List<int>();
            for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
            {
                if (!_cells.IsEmpty(deleteRow, col))
                {
                    foreach (Segment segment in _cells[deleteRow, col].Segments)
                    {
                        if (segment.End.Address.Row == deleteRow && !adjustConnectorNumber.Contains(segment.ConnectorID))
                            adjustConnectorNumber.Add(segment.ConnectorID);

                        if (segment.Start.Address.Row == deleteRow && !adjustConnectorNumber.Contains(segment.ConnectorID))
                            adjustConnectorNumber.Add(segment.ConnectorID);
                    }
                }
            }

            // Every segment of those connectors is removed from every cell. They are added back
            // once their addresses have been shifted, so no cell keeps a segment under an old
            // address.
            foreach (int connectorNum in adjustConnectorNumber)
            {
                for (int row1 = 0; row1 < FlowChartContainer.NumberOfRows; row1++)
                {
                    for (int col1 = 0; col1 < FlowChartContainer.NumberOfCols; col1++)
                    {
                        if (!_cells.IsEmpty(row1, col1) && _cells[row1, col1].Segments.Count > 0)
                        {
                            for (int i = _cells[row1, col1].Segments.Count - 1; i >= 0; i--)
                            {
                                if (_cells[row1, col1].Segments[i].ConnectorID == connectorNum)
                                    _cells[row1, col1].Segments.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            // The loop walks backwards so RemoveAt does not skip the next segment. For example,
            // with deleteRow 4, a segment going down from row 2 to row 7 becomes 2 to 6.
            foreach (int connectorNum in adjustConnectorNumber)
            {
                List<Segment> fceConnector = _fceConnectors[connectorNum];
                for (int i = fceConnector.Count - 1; i >= 0; i--)
                {
                    // Segments that start in the deleted row are dropped. Ends below it move up
                    // one row. An Up segment that ended in the deleted row now ends one row
                    // higher, where its line stops.
                    if (fceConnector[i].Start.Address.Row == deleteRow)
                        fceConnector.RemoveAt(i);
                    else
                    {
                        if (fceConnector[i].Start.Address.Row > deleteRow)
                            fceConnector[i].Start.Address.Row--;
                        if (fceConnector[i].End.Address.Row > deleteRow)
                            fceConnector[i].End.Address.Row--;
                        else if (fceConnector[i].End.Address.Row == deleteRow && fceConnector[i].Direction == Directions.Up)
                            fceConnector[i].End.Address.Row--;
                    }
                }
            }

            // Each row from deleteRow down takes the contents of the row below it. The last row is
            // set to null rather than the array being shrunk.
            for (int row = deleteRow; row < FlowChartContainer.NumberOfRows; row++)
            {
                for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                {
                    if (row == FlowChartContainer.NumberOfRows - 1)
                    {
                        _cells[row, col] = null;
                        continue;
                    }

                    _cells[row, col] = _cells[row + 1, col];

                    if (_cells[row, col] == null)
                        continue;

                    // The moved cell's Row is updated to its new index.
                    _cells[row, col].Row = row;

                    if (_cells.IsEmpty(row, col))
                        continue;

                    // Only a block's root cell moves the block, so a block covering several cells
                    // is moved once.
                    if (_cells.ContainsBlock(row, col) && _cells[row, col].IsRootCell)
                    {
                        CBlockBase fcBlock = _cells[row, col].Block;
                        fcBlock.Row = row;
                        Flowchart.MoveBlock(fcBlock, fcBlock.Address.Col, fcBlock.Address.Row);
                    }
                    // The adjusted connectors' segments were removed from all cells earlier, so
                    // they are not moved a second time here. Only segments still held by the
                    // shifted cells are updated.
                    foreach (Segment segment in _cells[row, col].Segments)
                    {
                        if (segment.Start.Address.Row == row + 1) segment.Start.Address.Row--;
                        if (segment.End.Address.Row == row + 1) segment.End.Address.Row--;
                    }

                }
            }

            // Each shifted segment is added back to its start cell, and also to its end cell when
            // the end is a different cell. A missing cell throws.
            foreach (int connectorNum in adjustConnectorNumber)
            {
                foreach (Segment segment in _fceConnectors[connectorNum])
                {
                    Cell cell = _cells.GetCell(segment.Start.Address);
                    if (cell == null)
                    {
                        throw new Exception("FrmFlowChartEditor.RowDelete:  Internal Error - Tried to expand flowchart beyond product limits.");
                    }
                    cell.Segments.Add(segment);

                    if (segment.Start.Address != segment.End.Address)
                    {
                        var end_cell = _cells.GetCell(segment.End.Address);
                        if (end_cell == null)
                        {
                            throw new Exception("FrmFlowChartEditor.RowDelete:  Internal Error - Tried to expand flowchart beyond product limits.");
                        }
                        end_cell.Segments.Add(segment);
                    }
                }
            }

            // Resets the origin and end flags, then marks the first segment's start and the last
            // segment's end. The segments removed above may have held these flags.
            foreach (int connectorNum in adjustConnectorNumber)
            {
                foreach (Segment segment in _fceConnectors[connectorNum])
                {
                    segment.Start.Origin = false; segment.Start.End = false;
                    segment.End.Origin = false; segment.End.End = false;
                }
                _fceConnectors[connectorNum][0].Start.Origin = true;
                _fceConnectors[connectorNum][_fceConnectors[connectorNum].Count - 1].End.End = true;
            }

            // Endpoints below the deleted row move up one row. Endpoints in the deleted row keep
            // their address. Each connector is then routed again from its start anchor to its end
            // with no end anchor.
            foreach (FCEConnector fceConnector in deleteConnectors.Values)
            {
                if (fceConnector[0].Start.Address.Row > deleteRow) fceConnector[0].Start.Address.Row--;
                if (fceConnector[fceConnector.Count - 1].End.Address.Row > deleteRow) fceConnector[fceConnector.Count - 1].End.Address.Row--;

                IPL_AutoRoute(new FlowChartPoint(fceConnector[0].Start.Address, fceConnector[0].Start.Anchor),
                              new FlowChartPoint(fceConnector[fceConnector.Count - 1].End.Address, Utilities.Anchor.None),
                              false, false, true, false);
            }

            // Notes in the deleted row were removed with the row's contents. Notes below it move
            // up one row and are laid out again.
            foreach (CNote note in _flowchart.Notes)
            {
                if (note.Address.Row > deleteRow)
                {
                    note.ChartRow--;
                    note.ChangesMade = true;
                    Layout_Note(note);
                }
            }

            // The undo buffer is erased a second time, so any steps recorded by the deletions
            // above are dropped too.
            ResetCornersAndHopOvers();
            ValidateFlowchartEditorState(_errors);
            UnIndentEditEventsTrace();
            _recorder.EraseAll();

            Invalidate(RedrawModes.All);
        }


        /// <summary>
        /// Inserts at the clicked row, so the new row appears before it. The assert requires a row
        /// above 0.
        /// </summary>
        private void mnuRowInsertBefore(object sender, EventArgs e)
        {
            App.DebugAssert(_mouse.Row > 0);
            RowInsertAt(_mouse.Row);
        }

        /// <summary>
        /// Inserts one row below the clicked row.
        /// </summary>
        private void mnuRowInsertAfter(object sender, EventArgs e)
        {
            App.DebugAssert(_mouse.Row > 0);
            RowInsertAt(_mouse.Row + 1);
        }

        /// <summary>
        /// Inserts an empty row at insertRow and moves everything at or below it down one row.
        /// Appending after the last row only grows the array. Otherwise it shifts the cells,
        /// blocks, notes and segments, and splits any connector that crosses the new row. Those
        /// steps are recorded so undo can restore them. It reads row insertRow - 1, so insertRow
        /// must be at least 1.
        /// </summary>
        private void RowInsertAt(int insertRow)
        {
            // While App.OnLine is set, the method returns without doing anything.
            if (App.OnLine)
                return;

            if ((_host.DoNotShowAgain & DoNotShowDialog.InsertRowWarning) == 0)
            {
                if (DialogResult.Cancel == MessageBox.Show
                    ("Inserting a Row cannot be undone and proceeding will clear the Undo buffer.", "Insert Row", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                {
                    return;
                }
            }
            _host.DoNotShowAgain |= DoNotShowDialog.InsertRowWarning;

            _recorder.EraseAll();

            TraceEditEvent(TraceEventType.Verbose, EditEventID.RowInsertEvent,
                           $"RowInsert at row={insertRow} in flowchart '{_flowchart.Name}'!");
            IndentEditEventsTrace();

            App.DebugAssert(insertRow < App.Product.MaxRowIndex);
            if (FlowChartContainer.NumberOfRows == App.Product.MaxNumberRows)
            {
                MessageBox.Show(string.Format(FlowChart_Resources.Error_Insert_TooManyRows, App.Product.MaxNumberRows), FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // A non-null cell that is not a root cell belongs to a block that starts higher
                // up. Inserting a row there would split that block, so the insert is refused.
                if (insertRow < FlowChartContainer.NumberOfRows)
                {
                    for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                    {
                        Cell cell = _cells[insertRow, col];
                        if (cell == null || cell.IsRootCell)
                            continue;
                        MessageBox.Show(FlowChart_Resources.Error_Insert_MulitHighBlock,
                                        FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The braces only group the steps that are recorded under this one Insert
                // operation.
                _recorder.Start(RecorderOperationTypes.Insert, FlowChart_Resources.UnDo_Item_Row);
                {
                    // Appending at the bottom needs no shifting. Only the row step is recorded and
                    // the array grows.
                    if (insertRow == FlowChartContainer.NumberOfRows)
                    {
                        _recorder.RecordRowStep(RecorderStepActions.Insert, insertRow);
                        if (!_cells.ExpandArray(FlowChartContainer.NumberOfRows + 1, FlowChartContainer.NumberOfCols))
                        {
                            throw new Exception("FrmFlowChartEditor.RowInsertAfter: Internal Error - Tried to expand flowchart beyond product limits.");
                        }
                        Invalidate(RedrawModes.All);
                        _recorder.Rewind();
                    }
                    else
                    {
                        // Collects the connectors with a segment in the row above that starts or
                        // ends at insertRow. These cross the gap where the new row goes. Each one
                        // is recorded for removal once.
                        var connectors = new List<int>();

                        for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                        {
                            if (!_cells.IsEmpty(insertRow - 1, col))
                            {
                                foreach (Segment segment in _cells[insertRow - 1, col].Segments)
                                {
                                    if ((segment.End.Address.Row == insertRow || segment.Start.Address.Row == insertRow) && !connectors.Contains(segment.ConnectorID))
                                    {
                                        connectors.Add(segment.ConnectorID);
                                        _recorder.RecordConnectorStep(RecorderStepActions.Remove, segment.ConnectorID, false);
                                    }
                                }
                            }
                        }

                        if (!_cells.ExpandArray(FlowChartContainer.NumberOfRows + 1, FlowChartContainer.NumberOfCols))
                        {
                            throw new Exception("FrmFlowChartEditor.RowInsertAfter: Internal Error - Tried to expand flowchart beyond product limits.");
                        }

                        _recorder.RecordRowStep(RecorderStepActions.Insert, insertRow);

                        // The loop walks from the bottom up, so each row is moved before the row
                        // above overwrites it. Row insertRow is left as null.
                        for (int row = FlowChartContainer.NumberOfRows - 1; row > insertRow; row--)
                        {
                            for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                            {
                                if (_cells[row - 1, col] != null)
                                {
                                    _cells[row, col] = _cells[row - 1, col];
                                    _cells[row - 1, col] = null;
                                    // The cell's address, a root block's position, and the row of
                                    // every note the cell holds each move down by one.
                                    _cells[row, col].Address.Row += 1;
                                    if (_cells[row, col].Block != null)
                                    {
                                        if (_cells[row, col].IsRootCell)
                                        {
                                            CBlockBase fcBlock = _cells[row, col].Block;
                                            fcBlock.Row += 1;
                                            Flowchart.MoveBlock(fcBlock, fcBlock.Address.Col, fcBlock.Address.Row);
                                        }
                                    }
                                    foreach (long noteIndex in _cells[row, col].Notes.Keys)
                                    {
                                        CNote note = _flowchart.FindNote(noteIndex);
                                        if (note != null)
                                            note.ChartRow += 1;
                                    }
                                    _cells[row - 1, col] = null;
                                }
                            }
                        }

                        // Every endpoint at or below insertRow in any connector moves down one
                        // row. For example, with insertRow 5, a segment from row 3 to row 6
                        // becomes 3 to 7.
                        foreach (FCEConnector fceConnector in _fceConnectors.Values)
                        {
                            foreach (Segment fceSegment in fceConnector)
                            {
                                if (fceSegment.Start.Address.Row >= insertRow) fceSegment.Start.Address.Row += 1;
                                if (fceSegment.End.Address.Row >= insertRow) fceSegment.End.Address.Row += 1;
                            }
                        }

                        // In each column, the segments that leave the upper cell through its
                        // bottom or enter the lower cell through its top now cross the empty row.
                        // They are removed from both cells.
                        var fceSegments = new List<Segment>();
                        for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                        {
                            Cell upperCell = _cells[insertRow - 1, col];
                            fceSegments.Clear();
                            if (upperCell != null)
                            {
                                foreach (Segment curSegment in upperCell.Segments)
                                {
                                    if ((FCEUtil.OnTheBottom(curSegment.Start, upperCell) && curSegment.Direction == Directions.Down) ||
                                        (FCEUtil.OnTheBottom(curSegment.End, upperCell) && curSegment.Direction == Directions.Up))
                                    {
                                        fceSegments.Add(curSegment);
                                    }
                                }
                            }
                            foreach (Segment fceSegment in fceSegments)
                            {
                                upperCell.Segments.Remove(fceSegment);
                            }

                            Cell lowerCell = _cells[insertRow + 1, col];
                            fceSegments.Clear();
                            if (lowerCell != null)
                            {
                                foreach (Segment curSegment in lowerCell.Segments)
                                {
                                    if ((FCEUtil.OnTheTop(curSegment.Start, lowerCell) && curSegment.Direction == Directions.Up) ||
                                        (FCEUtil.OnTheTop(curSegment.End, lowerCell) && curSegment.Direction == Directions.Down))
                                    {
                                        fceSegments.Add(curSegment);
                                    }
                                }
                            }
                            foreach (Segment fceSegment in fceSegments)
                            {
                                lowerCell.Segments.Remove(fceSegment);
                            }

                        }

                        // Any segment of a crossing connector that measures more than one step is
                        // split at the point next to its start. The new piece covers the rest and
                        // is inserted right after it. The loop then reaches that new piece, so a
                        // longer segment is split again. The shortened piece is registered in its
                        // cells, and the remaining piece is registered when the split leaves
                        // exactly two steps.
                        foreach (int connectorNumber in connectors)
                        {
                            FCEConnector fceConnector = _fceConnectors[connectorNumber];

                            for (int i = 0; i < fceConnector.Count; i++)
                            {
                                Measurement distance = FCEUtil.MeasureDistance(fceConnector[i].Start.Address, fceConnector[i].Start.Anchor, fceConnector[i].End.Address, fceConnector[i].End.Anchor);

                                if (distance.Segments > 1)
                                {
                                    SegmentPoint newSegmentStart = SegmentPoint.CreatetAdjacentSegmentPoint(fceConnector[i].Start, distance.Direction);
                                    App.DebugAssert(newSegmentStart != null);

                                    Segment newSegment = new Segment(new SegmentPoint(newSegmentStart), fceConnector[i].End, fceConnector[i].Type, distance.Direction, connectorNumber);
                                    fceConnector.Insert(i + 1, newSegment);

                                    fceConnector[i].End = newSegmentStart;

                                    Cell newCell = _cells.GetCell(fceConnector[i].Start.Address);
                                    if (newCell == null)
                                    {
                                        throw new Exception("FrmFlowChartEditor.RowInsertAfter:  Internal Error - Tried to expand flowchart beyond product limits.");
                                    }
                                    newCell.Segments.Add(fceConnector[i]);

                                    if (fceConnector[i].Start.Address.Row != fceConnector[i].End.Address.Row)
                                    {
                                        newCell = _cells.GetCell(fceConnector[i].End.Address);
                                        if (newCell == null)
                                        {
                                            throw new Exception("FrmFlowChartEditor.RowInsertAfter:  Internal Error - Tried to expand flowchart beyond product limits.");
                                        }
                                        newCell.Segments.Add(fceConnector[i]);
                                    }

                                    if (distance.Segments == 2)
                                    {
                                        newCell = _cells.GetCell(newSegment.Start.Address);
                                        if (newCell == null)
                                        {
                                            throw new Exception("FrmFlowChartEditor.RowInsertAfter:  Internal Error - Tried to expand flowchart beyond product limits.");
                                        }
                                        newCell.Segments.Add(newSegment);

                                        if (newSegment.Start.Address.Row != newSegment.End.Address.Row)
                                        {
                                            newCell = _cells.GetCell(newSegment.End.Address);
                                            if (newCell == null)
                                            {
                                                throw new Exception("FrmFlowChartEditor.RowInsertAfter:  Internal Error - Tried to expand flowchart beyond product limits.");
                                            }
                                            newCell.Segments.Add(newSegment);
                                        }
                                    }
                                }
                            }
                            App.DebugAssert(_fceConnectors[connectorNumber].Validate());
                        }

                        // Resets the origin and end flags on the first and last segments after the
                        // splits. A Restore step is then recorded for each connector, to pair with
                        // the Remove step recorded earlier.
                        foreach (int connectorNumber in connectors)
                        {
                            foreach (Segment fceSegment in _fceConnectors[connectorNumber])
                            {
                                fceSegment.Start.Origin = false; fceSegment.Start.End = false;
                                fceSegment.End.Origin = false; fceSegment.End.End = false;
                            }
                            _fceConnectors[connectorNumber][0].Start.Origin = true;
                            _fceConnectors[connectorNumber][_fceConnectors[connectorNumber].Count - 1].End.End = true;
                            _recorder.RecordConnectorStep(RecorderStepActions.Restore, connectorNumber, false);
                        }

                        ResetCornersAndHopOvers();
                        ValidateFlowchartEditorState(_errors);
                        UnIndentEditEventsTrace();

                        _recorder.Rewind();

                        // The selection is replaced with an empty one bound to this editor, any
                        // drag is cancelled, and Cut and Copy are turned off.
                        _selection.SelRectP.Defined = false;
                        _mouse.DragMode = ObjectDragModes.None;

                        _selection = new Selections();
                        _selection.AffectedCells = new RedrawCellList(this);
                        EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);

                        Invalidate(RedrawModes.All);
                    }
                }
            }
        }

        #endregion

        #region Misc Methods parts

        /// <summary>
        /// Repaints the column ruler when the rulers are shown, and always repaints the viewport.
        /// </summary>
        private void HorizontalScrollEvent(object sender, EventArgs e)
        {
            FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 40, $"Horizontal Scroll to {FlowChartContainer.HorizontalScrollBar.ColumnValue}");

            if (_rowColSelectorVisible)
                ColSelectorPnl.Invalidate();
            Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Repaints the row ruler when the rulers are shown, and always repaints the viewport.
        /// </summary>
        private void VerticalScrollEvent(object sender, EventArgs e)
        {
            FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 40, $"Vertical Scroll to {FlowChartContainer.VerticalScrollBar.RowValue}");

            if (_rowColSelectorVisible)
                RowSelectorPnl.Invalidate();
            Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Drops the selection without invalidating anything, and gives the new selection a fresh
        /// RedrawCellList bound to this editor.
        /// </summary>
        public void Selection_ClearNoRepaint()
        {
            _selection.SelRectP.Defined = false;
            _selection = new Selections();
            _selection.AffectedCells = new RedrawCellList(this);
        }
        #endregion
    }
}
