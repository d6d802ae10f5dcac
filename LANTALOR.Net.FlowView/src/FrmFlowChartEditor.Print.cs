/*
 * Lets the user change the editor's column count and prints or previews the flowchart grid as a
 * set of tiled pages. Print takes a printer name, fills in _printInfo and runs CalculatePageLayout
 * before DoPrint. FilePrint instead takes its settings from the setup dialog and then prints or
 * opens a preview. In every path a PrintDocument raises PrintPage into FlowChart_Print once per
 * page. On its first call, FlowChart_Print builds the page map; on each call it draws headings,
 * cells, blocks, connection labels, lines and notes, then advances PageNumber. State is shared
 * through _printInfo, whose FirstTime flag must be set before each job, and through _drawingCache,
 * whose pens and brushes are switched to black and white for monochrome jobs and reloaded after
 * the last page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {

        /// <summary>
        /// Shrinks or grows the grid to numberOfColumns. If the new count would cut off a column
        /// that still holds a block, the user is warned first. Answering No returns with nothing
        /// changed; Yes deletes the blocks in the dropped columns before the grid is resized. The
        /// count is then capped at the product maximum, the cell array is resized, the flowchart is
        /// marked changed, the editor state is validated and everything is redrawn.
        /// </summary>
        internal void SetNumberOfColumns(
            int numberOfColumns)
        {

            // Need to check if any of the columns will be deleted as a result of this change.

            int rightmostColWithBlocks = GetRightmostNonEmptyColumn();

            // GetRightmostNonEmptyColumn returns -1 for an empty chart, so no warning is shown
            // then. Example: the rightmost block is in zero-based column 5 and numberOfColumns is
            // 4; 4 < 6 raises the warning, while 6 or more would pass silently.
            if (rightmostColWithBlocks >= 0 &&
                numberOfColumns < rightmostColWithBlocks + 1)
            {
                string warningMessage;

                // When exactly one column goes, the message names only the last current column.
                // Otherwise it names a range. Because ColumnNames is zero-based,
                // ColumnNames[numberOfColumns] is the first column dropped. Example: 10 columns
                // cut to 7 drops indices 7 to 9, so the range runs from ColumnNames[7] to
                // ColumnNames[9].
                if (FlowChartContainer.NumberOfCols - numberOfColumns == 1)
                {
                    warningMessage = string.Format(FlowChart_Resources.Properties_DecreaseColumnsWarning_Single, numberOfColumns, App.ColumnNames[FlowChartContainer.NumberOfCols - 1]);
                }
                else
                {
                    warningMessage = string.Format(FlowChart_Resources.Properties_DecreaseColumnsWarning_Multiple, numberOfColumns, App.ColumnNames[numberOfColumns], App.ColumnNames[FlowChartContainer.NumberOfCols - 1]);
                }

                DialogResult answer = MessageBox.Show(warningMessage,
                    FlowChart_Resources.Properties_DecreaseColumnsCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);

                if (answer == DialogResult.No)
                {
                    // Just leave states as is.

                    return;
                }

                // Delete blocks in these columns.

                Selection_Clear();

                // The selection is cleared first so that the delete below acts only on the cells
                // picked from column numberOfColumns rightwards, not on anything the user had
                // selected before.
                Selection_RightmostCells(numberOfColumns);

                Selection_Delete(EditOpTypes.Delete, true, false);
            }

            // The cap is applied after the warning check, so the resize never exceeds
            // App.Product.MaxNumberCols.
            if (numberOfColumns > App.Product.MaxNumberCols)
            {
                numberOfColumns = App.Product.MaxNumberCols;
            }

            // The row count is kept as it is; only the column dimension changes.
            _cells.ResizeArray(
                (int)FlowChartContainer.NumberOfRows,
                numberOfColumns);
                
            // These three steps mark the flowchart as modified, re-run validation against the new
            // grid size into _errors, and repaint every region.
            _flowchart.ChangesMade = true;

            ValidateFlowchartEditorState(_errors);

            Invalidate(RedrawModes.All);
        }

        /// <summary>
        /// Scans the cells array to figure out rightmost column that contains at least one block
        /// </summary>
        private int GetRightmostNonEmptyColumn()
        {
            // The outer loop walks from the last column leftwards and stops as soon as a column
            // with content is found. The inner break ends the row scan for that column. Example:
            // in 10 columns with the only block at row 3, column 6, columns 9, 8 and 7 are scanned
            // in full, then column 6 matches and 6 is returned. With no blocks the result stays
            // -1.
            int rightmostColWithBlocks = -1;

            // Start on right and go left

            for (int i = FlowChartContainer.NumberOfCols - 1; i >= 0 && rightmostColWithBlocks == -1; i--)
            {
                // Check every row of this column to see if there is anything there

                for (int j = 0; j < (int)FlowChartContainer.NumberOfRows; j++)
                {
                    // A null cell and a cell that reports IsEmpty both count as empty.
                    if (_cells[j, i] != null && !_cells[j, i].IsEmpty())
                    {
                        rightmostColWithBlocks = i;
                        break;
                    }
                }
            }

            return rightmostColWithBlocks;
        }

        /// <summary>
        /// Passes the Edit menu's DropDownOpening event on to the shared EditDropDownOpening
        /// routine.
        /// </summary>
        private void mnuEdit_DropDownOpening(
            object sender, 
            EventArgs e)
        {
            EditDropDownOpening();
        }

        /// <summary>
        /// This printing path shows no dialog: it uses the editor's font and the given printer,
        /// applies SetDefaults, and then lays out and prints. CalculatePageLayout must run before
        /// DoPrint because FlowChart_Print relies on the Zoom, ColumnsPerPage, RowsPerPage,
        /// LastPage and rectangles that it fills in. Exceptions from DoPrint are not caught here.
        /// </summary>
        internal void Print(
            string printerName)
        {
            _printInfo.Font = Font;
            _printInfo.PrinterName = printerName;
            _printInfo.SetDefaults();
            CalculatePageLayout();
            DoPrint();
        }

        /// <summary>
        /// Derives three nested rectangles and the zoom from the paper, printable area and margins.
        /// HeaderFooterRect lies inside the margins. RowColLabelRect is that rectangle less two
        /// text lines at the top and two at the bottom. FlowChartRect is RowColLabelRect less the
        /// 20-unit heading strips. The zoom is chosen so that 5 by 7 cells fit, and FlowChartRect
        /// is then trimmed to a whole number of cells. The page counts are the ceilings of grid
        /// size over cells per page. The assertion checks that each margin, scaled by 100, is at
        /// least as large as the gap between the paper and the printable area on that side.
        /// </summary>
        private void CalculatePageLayout()
        {
            //  Verify the assumptions we'll make in our layout calulations.

            App.DebugAssert(
                ((float)(_printInfo.LeftMargin * 100)) >= (_printInfo.PrintableRect.Left - _printInfo.PaperRect.Left) &&
                ((float)(_printInfo.TopMargin * 100)) >= (_printInfo.PrintableRect.Top - _printInfo.PaperRect.Top) &&
                ((float)(_printInfo.RightMargin * 100)) >= (_printInfo.PaperRect.Right - _printInfo.PrintableRect.Right) &&
                ((float)(_printInfo.BottomMargin * 100)) >= (_printInfo.PaperRect.Bottom - _printInfo.PrintableRect.Bottom), string.Empty);

            // Subtracting PrintableRect's origin expresses the rectangle relative to the printable
            // area's origin. For that reason FlowChart_Print adds the offset back with a
            // translation when previewing.
            _printInfo.HeaderFooterRect = new RectangleF(
                _printInfo.PaperRect.Left + _printInfo.LeftMargin * 100 - _printInfo.PrintableRect.Left,
                _printInfo.PaperRect.Top + _printInfo.TopMargin * 100 - _printInfo.PrintableRect.Top,
                _printInfo.PaperRect.Width - (_printInfo.LeftMargin + _printInfo.RightMargin) * 100,
                _printInfo.PaperRect.Height - (_printInfo.TopMargin + _printInfo.BottomMargin) * 100);

            // Defines just the actual flowchart chart area without the margins and header/footer.

            _printInfo.RowColLabelRect = new RectangleF(
                _printInfo.HeaderFooterRect.Left,
                _printInfo.HeaderFooterRect.Top + (_printInfo.LineHeight * 2),
                _printInfo.HeaderFooterRect.Width,
                _printInfo.HeaderFooterRect.Height - (_printInfo.LineHeight * 4));

            // Row/Col headings take away 20 pixels from each side at 100%.

            _printInfo.FlowChartRect = new RectangleF(
                _printInfo.RowColLabelRect.Left + 20,
                _printInfo.RowColLabelRect.Top + 20,
                _printInfo.RowColLabelRect.Width - 20,
                _printInfo.RowColLabelRect.Height - 20);

            // The size is copied before FlowChartRect is trimmed below, so the cells-per-page
            // counts use the full available area.
            SizeF overallFlowChartSize = _printInfo.FlowChartRect.Size;

            //  Fit the static test area (5 columns by 7 rows)
            //  within the measured drawing area for the page.
            //  The test area is based on the size of standard
            //  sized shapes of the flowchart.

            _printInfo.Zoom = Math.Min(
                ((_printInfo.FlowChartRect.Width / 5) / DrawingMetrics.CellSize.Width),
                ((_printInfo.FlowChartRect.Height / 7) / DrawingMetrics.CellSize.Height));

            // These stay at zero when the drawing area has no width or height. That makes LastPage
            // zero.
            int rowsPerPage = 0;
            int colsPerPage = 0;
            int colPages = 0;
            int rowPages = 0;

            // Worked example with a 100x100 cell: a 700x900 area gives Zoom = min(700/5/100,
            // 900/7/100) = min(1.4, 1.2857) = 1.2857, so a scaled cell is 128.57 units. Then
            // colsPerPage = (int)(700/128.57) = 5 and rowsPerPage = 7. The epsilon keeps
            // 900/128.57 from truncating to 6. FlowChartRect.Width then becomes 5*128.57 = 642.86.
            if (_printInfo.FlowChartRect.Width > 0 &&
                _printInfo.FlowChartRect.Height > 0)
            {
                //  An epsilon is applied to the size data in order
                //  to get round off calculations working correctly.

                colsPerPage = (int)((overallFlowChartSize.Width + 0.0001f) /
                    (DrawingMetrics.CellSize.Width * _printInfo.Zoom));

                rowsPerPage = (int)((overallFlowChartSize.Height + 0.0001f) /
                    (DrawingMetrics.CellSize.Height * _printInfo.Zoom));

                //  Calculate the actual area that each page
                //  will print without the partial blocks.

                _printInfo.FlowChartRect.Width = colsPerPage *
                    (DrawingMetrics.CellSize.Width * _printInfo.Zoom);

                _printInfo.FlowChartRect.Height = rowsPerPage *
                    (DrawingMetrics.CellSize.Height * _printInfo.Zoom);
            }

            //  Handle the possibility that there isn't 
            //  enough space to fit even a single block :)

            if (colsPerPage == 0)
            {
                // If not even one cell fits across the page, no column pages exist and LastPage
                // becomes zero.
                colPages = 0;
            }
            else
            {
                // This is a ceiling division. Example: 12 columns at 5 per page gives 2 with
                // remainder 2, so 3 column pages.
                colPages = FlowChartContainer.NumberOfCols / colsPerPage;
                
                if (FlowChartContainer.NumberOfCols % colsPerPage != 0)
                {
                    colPages++;
                }
            }

            if (rowsPerPage == 0)
            {
                rowPages = 0;
            }
            else
            {
                // This is the same ceiling for rows. Example: 30 rows at 7 per page gives 4 with
                // remainder 2, so 5 row pages; with 3 column pages that makes LastPage 15.
                rowPages = FlowChartContainer.NumberOfRows / rowsPerPage;
                if (FlowChartContainer.NumberOfRows % rowsPerPage != 0)
                {
                    rowPages++;
                }
            }

            _printInfo.LastPage = rowPages * colPages;
            _printInfo.ColumnsPerPage = colsPerPage;
            _printInfo.RowsPerPage = rowsPerPage;

            //  Make sure the page range is set.

            if (_printInfo.StartPage == 0)
            {
                _printInfo.StartPage = 1;
            }

            if (_printInfo.EndPage == 0)
            {
                _printInfo.EndPage = _printInfo.LastPage;
            }
        }

        /// <summary>
        /// Builds a new PrintDocument from _printInfo and prints it. FirstTime is set first so that
        /// the first PrintPage call rebuilds the page map and the header and footer text for this
        /// job. FromPage and ToPage are only applied when the range is SomePages. The PrintPage
        /// handler is attached only for the Print call. The finally block disposes the document
        /// even when printing throws, and the exception still reaches the caller.
        /// </summary>
        private void DoPrint()
        {
            // Ensure that we print starting at the top left.

            _printInfo.FirstTime = true;

            // Prepare the actual document for printing.

            _flowChartDocument = new PrintDocument();

            try
            {
                _flowChartDocument.DefaultPageSettings.Landscape = _printInfo.Landscape;
                _flowChartDocument.PrinterSettings.PrinterName = _printInfo.PrinterName;
                // PrinterSettings.Copies is a short, so the copy count is narrowed here.
                _flowChartDocument.PrinterSettings.Copies = (short)_printInfo.Copies;
                _flowChartDocument.PrinterSettings.PrintRange = _printInfo.PrintRange;

                // Set Page Range if we have it.

                if (_flowChartDocument.PrinterSettings.PrintRange == PrintRange.SomePages)
                {
                    _flowChartDocument.PrinterSettings.FromPage = _printInfo.StartPage;
                    _flowChartDocument.PrinterSettings.ToPage = _printInfo.EndPage;
                }

                // Need to hook up the print page event here it is done in the preview 
                // section if we are previewing.

                _flowChartDocument.PrintPage += FlowChart_Print;
                // Print raises PrintPage repeatedly until FlowChart_Print leaves HasMorePages
                // false. The handler is removed afterwards so the field does not keep a
                // subscription.
                _flowChartDocument.Print();
                _flowChartDocument.PrintPage -= FlowChart_Print;
            }
            finally
            {
                _flowChartDocument?.Dispose();
            }
        }

        /// <summary>
        /// Shows the print setup dialog and then acts on the PrintAction the dialog chose.
        /// _printInfo is replaced by the dialog's PrintInformation whatever the action, including
        /// None. Unlike Print, this path does not call CalculatePageLayout, so FlowChart_Print uses
        /// the zoom, page counts and rectangles that the returned PrintInformation already holds.
        /// </summary>
        private void FilePrint(
            object sender,
            EventArgs e)
        {
            using (DlgPrintSetup dialog = new DlgPrintSetup())
            {
                _host.Status = FlowChart_Resources.Status_LoadingPrintDialog;

                dialog.Setup(_host, this);

                // Set up defaults in the dialog box to use our defaults.
                // The dialog box will modify them as necessary.

                dialog.ShowDialog(this);

                // This is assigned before the switch, so even a cancelled dialog leaves its
                // settings in _printInfo for later print calls.
                _printInfo = dialog.PrintInformation;

                switch (dialog.PrintAction)
                {
                    case PrintActions.None:
                        {

                            // Keep your pants on Mabel. Nothing done here.

                            return;
                        }

                    // A spooler or printer exception from DoPrint is reported in a message box
                    // instead of propagating out of the menu handler.
                    case PrintActions.Print:
                        {
                            // Print from the preview / print dialog
                            // when the OK button is pressed.

                            _printInfo.Preview = false; // Send output to actual printer !!

                            try
                            {
                                DoPrint();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(String.Format(FlowChart_Resources.Error_SpoolerError, ex.Message),
                                    FlowChart_Resources.MsgBox_ActionIncomplete,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }

                            break;
                        }

                    case PrintActions.PrintPreview:
                        {

                            // Note: _printInfo is already populated to be used directly by 
                            // the PrintPreviewDialog.

                            _printInfo.Preview = true; // Save off for actual printing.
                            _printInfo.FirstTime = true;

                            // Only the orientation is copied onto this document. Printer name,
                            // copies and range are applied by DoPrint when printing goes ahead
                            // from the preview.
                            _flowChartDocument = new PrintDocument();
                            _flowChartDocument.DefaultPageSettings.Landscape = _printInfo.Landscape;
                            _flowChartDocument.PrintPage += FlowChart_Print;

                            using (DlgFlowChartPrint printPreviewDlg = new DlgFlowChartPrint())
                            {
                                printPreviewDlg.Text = _flowchart.Name;
                                // The preview window is sized to 90% of the host's client area.
                                // Example: a 1000x800 client gives a 900x720 preview.
                                printPreviewDlg.ClientSize = new Size(Convert.ToInt32(_host.ClientRectangle.Width * 0.9),
                                    Convert.ToInt32(_host.ClientRectangle.Height * 0.9));

                                printPreviewDlg.StartPosition = FormStartPosition.CenterParent;

                                printPreviewDlg.Setup(_flowChartDocument, this);

                                // Give focus to dialog

                                _host.FocusDialog = printPreviewDlg;

                                // The host's FocusDialog is set only while this modal preview is
                                // open and is cleared right after it closes.
                                _ = printPreviewDlg.ShowDialog();

                                _host.FocusDialog = null;
                            }

                            // Once the preview has closed, the handler is removed and the preview
                            // document is disposed. These steps are not in a finally block.
                            _flowChartDocument.PrintPage -= FlowChart_Print;
                            _flowChartDocument.Dispose();

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Prints from the preview dialog. It runs DoPrint with Preview off, so output is not
        /// shifted by the printable-area offset, and reports failures in a message box. Preview is
        /// switched back on afterwards even when printing failed, so the preview keeps rendering
        /// correctly.
        /// </summary>
        public void FilePrintPreviewPrint()
        {
            // Print from the preview / print dialog when the OK button is pressed.

            _printInfo.Preview = false; // Send output to actual printer !!

            try
            {
                DoPrint();
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(FlowChart_Resources.Error_SpoolerError, ex.Message),
                    FlowChart_Resources.MsgBox_ActionIncomplete,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            // Set it back so that we can do subsequent print preview calls later.

            _printInfo.Preview = true;
        }

        private void FilePrintPreview(
            object sender,
            EventArgs e)
        {
            // Not used since everything is done in the print action section.
        }

        /// <summary>
        /// This is an inclusive count of the requested range. Example: StartPage 2 and EndPage 5
        /// give 4. It is computed from the range alone and does not check the page map.
        /// </summary>
        public int FlowChartPagesPrinted => _printInfo.EndPage - _printInfo.StartPage + 1;





        //  Printing Methods

        private void FlowChart_Print(
            object sender,
            PrintPageEventArgs e)
        {
            // Prepare for the actual printing of the flowchart.

            Graphics printGraph = e.Graphics;

            // Ignore non-printable areas if previewing,
            //
            // PreviewControl does not support PageSettings.HardMarigbins unfortunately.
            //
            // Translate only, no scaling because we want to fit on as many
            // pages as given by the user. The PageToPrinterConversion factor
            // is what gives us the scaling factor.

            if (_printInfo.Preview)
            {
                // When previewing, the origin is moved by the gap between the paper and the
                // printable area, which offsets the subtraction made when HeaderFooterRect was
                // built. Only a translation is applied; the scaling comes from Zoom.
                printGraph.TranslateTransform(
                    _printInfo.PrintableRect.Left - _printInfo.PaperRect.Left,
                    _printInfo.PrintableRect.Top - _printInfo.PaperRect.Top);
            }

            // Page-Orientation dependent.

            if (_printInfo.FirstTime)
            {
                // Set up information about the page.

                _printInfo.Pages = new SortedList<int, Page>();

                // The first page of each job builds the page map. Pages are numbered across the
                // columns first and then down the rows. Only pages inside StartPage..EndPage are
                // stored, and each keeps its original number as its key. Example: 12 columns at 5
                // per page gives 3 page columns; 30 rows at 7 per page gives starting rows 0, 7,
                // 14, 21 and 28; so page 4 starts at column 0, row 7. The do-while loop runs at
                // least once, even with no rows.
                int curColNum = 0;
                int pageRow = 0;
                int pageNum = 1;
                // ColumnsPerPage must be nonzero here, because this division and the page loops
                // below depend on it.
                int pageCols = (FlowChartContainer.NumberOfCols / _printInfo.ColumnsPerPage);

                if ((FlowChartContainer.NumberOfCols % _printInfo.ColumnsPerPage) > 0)
                    pageCols++;

                // Take care of overall psuedo-page layout.

                if (_printInfo.PrintRange == PrintRange.AllPages)
                {
                    _printInfo.StartPage = 1;
                    _printInfo.EndPage = _printInfo.LastPage;
                }
                
                do
                {
                    for (int col = 0; col < pageCols; col++)
                    {
                        if (pageNum >= _printInfo.StartPage && 
                            pageNum <= _printInfo.EndPage)
                        {
                            _printInfo.Pages.Add(pageNum, new Page(curColNum, pageRow));
                        }

                        curColNum += _printInfo.ColumnsPerPage;
                        pageNum++;
                    }

                    pageRow += _printInfo.RowsPerPage;
                    curColNum = 0;

                } while (pageRow < (int)FlowChartContainer.NumberOfRows);

                // Printing begins at the first requested page. Its number is a key in Pages, and
                // that key is looked up for each page.
                _printInfo.PageNumber = _printInfo.StartPage;

                // Prepare the page header and footer data.

                _printInfo.PageText = new List<BlockText>
                {

                    // Chart name header.

                    new BlockText(_flowchart.Name,
                        new PointF(
                            _printInfo.HeaderFooterRect.Left,
                            _printInfo.HeaderFooterRect.Top))
                };

                // Page number and print date footer.

                SizeF pageNumberSize = e.Graphics.
                    MeasureString("Page 99", Font);

                // The footer date uses the "f" format, which gives the full date and a short time.
                // The string "Page 99" is measured so the page number can be placed flush against
                // the bottom-right corner, with the date on the same baseline at the left.
                _printInfo.PageText.Add(
                    new BlockText(DateTime.Now.ToString("f"),
                        new PointF(_printInfo.HeaderFooterRect.Left,
                            (_printInfo.HeaderFooterRect.Bottom - pageNumberSize.Height))));

                _printInfo.PageNumberPt = new PointF(
                    _printInfo.HeaderFooterRect.Right - pageNumberSize.Width,
                    _printInfo.HeaderFooterRect.Bottom - pageNumberSize.Height);

                // When ColorPrinting is not set, the cached pens and brushes are switched to black on
                // white for the rest of the job.
                if (!_printInfo.ColorPrinting)
                {
                    // These cached objects are shared with on-screen drawing. The job leaves them
                    // black and white until the colours are reloaded after the last page at the
                    // end of this method.
                    _drawingCache.GridPen.Color = Color.Black;
                    _drawingCache.DesignerBrush.Color = Color.White;
                    _drawingCache.BlockFillBrush.Color = Color.White;
                    _drawingCache.BlockTextBrush.Color = Color.Black;
                    _drawingCache.BlockSelectedText = Color.Black;
                    _drawingCache.BlockEdgePen.Color = Color.Black;
                    _drawingCache.LinePen.Color = Color.Black;
                    _drawingCache.LinePenSelected.Color = Color.Black;
                    _drawingCache.LineBrush.Color = Color.Black;
                }

                // Mark that we've set up common printing information.

                _printInfo.FirstTime = false;
            }

            // Print Header and footer info

            foreach (BlockText page in _printInfo.PageText)
            {
                // The header and footer texts are drawn before any transform apart from the
                // preview offset, so they sit in page coordinates.
                printGraph.DrawString(page.Text, Font, Brushes.Black, page.Address);
            }

            // The number is padded to two digits; page 3 prints as "Page 03". Its position was
            // measured from "Page 99", so numbers of three or more digits extend past the right
            // edge.
            printGraph.DrawString(
                string.Format("Page {0:00}",
                _printInfo.PageNumber),
                Font,
                Brushes.Black,
                _printInfo.PageNumberPt);

            // Determine the starting X/Y points on the flowchart to start printing from.

            Page page2P = _printInfo.Pages[_printInfo.PageNumber];

            // Print the row and column headings.

            StringFormat rowColTextStrFormat = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };

            // Column headings are 20 units tall and one scaled cell wide. Each one is translated
            // into place and the translation is undone right after, so later drawing starts from
            // the same origin. The Math.Min bound trims the last page column. Example: StartCol
            // 10, 5 per page and 12 columns print headings only for columns 10 and 11.
            int printedColHeadings = 0;

            // Calculate the width of the cells.

            float width = DrawingMetrics.CellSize.Width * _printInfo.Zoom;

            for (int colCtr = page2P.StartCol; colCtr < Math.Min(page2P.StartCol + _printInfo.ColumnsPerPage, FlowChartContainer.NumberOfCols); colCtr++)
            {
                float tempXTranslation = (_printInfo.FlowChartRect.Left + (printedColHeadings * width));
                printGraph.TranslateTransform(tempXTranslation, _printInfo.RowColLabelRect.Top);

                // Rectangle.Ceiling rounds the float cell size up to whole units for the grid pen
                // and the text box.
                Rectangle cellRect = Rectangle.Ceiling(new RectangleF(0, 0, width, 20));

                printGraph.DrawRectangle(_drawingCache.GridPen, cellRect);
                printGraph.DrawString(App.ColumnNames[colCtr],
                    _drawingCache.RulerFont,
                    Brushes.Black,
                    cellRect,
                    rowColTextStrFormat);

                printGraph.TranslateTransform(-tempXTranslation, -_printInfo.RowColLabelRect.Top);
                printedColHeadings++;
            }

            // Row headings follow the same pattern down the left strip. Each one is labelled with
            // its zero-based row index plus App.FirstRow.
            int printedRowHeadings = 0;
            float height = DrawingMetrics.CellSize.Height * _printInfo.Zoom;

            for (int rowCtr = page2P.StartRow; rowCtr < Math.Min(page2P.StartRow + _printInfo.RowsPerPage, FlowChartContainer.NumberOfRows); rowCtr++)
            {
                float tempYTranslation = (_printInfo.FlowChartRect.Top + (printedRowHeadings * height));
                printGraph.TranslateTransform(_printInfo.RowColLabelRect.Left, tempYTranslation);

                // The row heading box is 20 units wide and one scaled cell high, mirroring the
                // column heading boxes.
                Rectangle cellRect = Rectangle.Ceiling(new RectangleF(0, 0, 20, height));
                printGraph.DrawRectangle(
                    _drawingCache.GridPen,
                    cellRect);

                printGraph.DrawString(
                    Convert.ToString(rowCtr + App.FirstRow),
                    _drawingCache.RulerFont,
                    Brushes.Black,
                    cellRect,
                    rowColTextStrFormat);

                printGraph.TranslateTransform(-_printInfo.RowColLabelRect.Left, -tempYTranslation);
                printedRowHeadings++;
            }

            // Adjust the clipping region by half a pixel on the Top/Height dimensions.

            _printInfo.FlowChartRect.Y += 0.5f;
            _printInfo.FlowChartRect.Height -= 0.5f;
            printGraph.IntersectClip(_printInfo.FlowChartRect);
            // The half-unit shift applies only to the clip. The rectangle is restored straight
            // away because _printInfo.FlowChartRect is reused by every later page of the job.
            _printInfo.FlowChartRect.Y -= 0.5f;
            _printInfo.FlowChartRect.Height += 0.5f;

            // After these transforms, everything drawn below uses unscaled chart units with the
            // origin at the page's first cell. That is why the offsets use DrawingMetrics.CellSize
            // without Zoom. The clip was set before scaling, in page units.
            printGraph.TranslateTransform(_printInfo.FlowChartRect.Left, _printInfo.FlowChartRect.Top);
            App.DebugAssert(_printInfo.Zoom != 0, string.Empty);

            printGraph.ScaleTransform(_printInfo.Zoom, _printInfo.Zoom);

            // Draw the Cells, Blocks, and Lines.

            int yOffset = 0, xOffset = 0;

            // xOffset and yOffset count cells relative to the page's starting cell, while rowCtr
            // and colCtr index the whole grid.
            for (int rowCtr = page2P.StartRow; rowCtr < Math.Min(page2P.StartRow + _printInfo.RowsPerPage, FlowChartContainer.NumberOfRows); rowCtr++)
            {
                xOffset = 0;

                for (int colCtr = page2P.StartCol; colCtr < Math.Min(page2P.StartCol + _printInfo.ColumnsPerPage, FlowChartContainer.NumberOfCols); colCtr++)
                {
                    PointF offsetPt = new PointF(
                        xOffset * DrawingMetrics.CellSize.Width,
                        yOffset * DrawingMetrics.CellSize.Height);

                    printGraph.TranslateTransform(offsetPt.X, offsetPt.Y);

                    // When a line is being drawn, its starting point is passed to the block
                    // drawers: the first segment's start if any segments exist, otherwise the
                    // pending start point. Otherwise an empty SegmentPoint is used.
                    SegmentPoint pCell = new SegmentPoint();

                    if (_inProcessSegmentStart.Anchor != Utilities.Anchor.None)
                    {
                        if (_inProcessLine.Count > 0)
                            pCell = _inProcessLine[0].Start;
                        else
                            pCell = _inProcessSegmentStart;
                    }

                    // The block is drawn only when the cell is not empty and holds a block. Line
                    // segments are handled separately below.
                    if (!_cells.IsEmpty(rowCtr, colCtr) && _cells.ContainsBlock(rowCtr, colCtr))
                    {
                        Cell drawCell;
                        float translate = 0F;

                        // For a cell inside a multi-row block, the root cell's block is drawn,
                        // shifted up by the row distance so it lands at the root's position.
                        // Example: root at row 4 and current row 6 gives translate = 2 *
                        // CellSize.Height.
                        if (_cells[rowCtr, colCtr].IsRootCell)
                        {
                            drawCell = _cells[rowCtr, colCtr];
                        }
                        else
                        {
                            drawCell = _cells[rowCtr, colCtr].RootCell;

                            translate = (rowCtr - _cells[rowCtr, colCtr].RootCell.Address.Row) * DrawingMetrics.CellSize.Height;
                            
                            printGraph.TranslateTransform(0, -translate);
                        }

                        // In monochrome jobs the fill is forced to white for each block. In colour
                        // jobs Product_BlockFillColor sets the fill for this block.
                        if (_printInfo.ColorPrinting)
                            Product_BlockFillColor(drawCell);
                        else
                            _drawingCache.BlockFillBrush.Color = Color.White;

                        // The shape depends on the number of connections: none gives a square, one
                        // is chosen by the block's runtime type name, and two give a diamond. Any
                        // other count draws no shape, though the text and labels below are still
                        // drawn.
                        switch (drawCell.Block.Connections.Count)
                        {
                            case 0:
                                _draw.SquareBlock(printGraph, _cells, drawCell, _selection, new SegmentPoint(), _printInfo.ColorPrinting);
                                break;

                            case 1:
                                switch (drawCell.Block.GetType().Name)
                                {
                                    case "EnableBlock":
                                        _draw.EnableBlock(printGraph, _cells, drawCell, _selection, _printInfo.ColorPrinting);
                                        break;

                                    case "DoLoopBlock":
                                        _draw.DiamondBlock_OneDestination(printGraph, _cells, drawCell, _selection, new SegmentPoint(), _printInfo.ColorPrinting);
                                        break;

                                    // The CallBlock's two extra vertical lines are lengthened by
                                    // (Height - 1) cell heights. Example: a block 3 cells tall
                                    // adds 2 * CellSize.Height to each end point.
                                    case "CallBlock":
                                        _draw.SquareBlock(printGraph, _cells, drawCell, _selection, new SegmentPoint(), _printInfo.ColorPrinting);
                                        printGraph.DrawLine(_drawingCache.BlockEdgePen,
                                            DrawingMetrics.CallBlockLeftStart.X,
                                            DrawingMetrics.CallBlockLeftStart.Y,
                                            DrawingMetrics.CallBlockLeftEnd.X,
                                            DrawingMetrics.CallBlockLeftEnd.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));
                                        printGraph.DrawLine(_drawingCache.BlockEdgePen,
                                            DrawingMetrics.CallBlockRightStart.X,
                                            DrawingMetrics.CallBlockRightStart.Y,
                                            DrawingMetrics.CallBlockRightEnd.X,
                                            DrawingMetrics.CallBlockRightEnd.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));
                                        break;

                                    default:
                                        _draw.SquareBlock(printGraph, _cells, drawCell, _selection, pCell, _printInfo.ColorPrinting);
                                        break;
                                }
                                break;

                            case 2:
                                _draw.DiamondBlock(printGraph, _cells, drawCell, _selection, pCell, _printInfo.ColorPrinting);
                                break;
                        }

                        // Draw inside text

                        if (_descriptionMode)
                            _draw.BlockText(printGraph, drawCell.InsideText, _drawingCache.BlockTitleDescFont);
                        else
                            _draw.BlockText(printGraph, drawCell.InsideText, _drawingCache.BlockInsideTextFont);

                        // Draw outside text

                        _draw.BlockText(printGraph, drawCell.OutsideText, _drawingCache.BlockOutsideTextFont);

                        // The text brush is set back to the cached BlockText colour before the
                        // block number and connection labels are drawn.
                        _drawingCache.BlockTextBrush.Color = _drawingCache.BlockText;

                        // Enable, Begin and Freeze blocks get no number. For other blocks, the
                        // number's right edge is placed at BlockNumberOffsetX. The vertical offset
                        // depends on whether the block's direct base type is named
                        // TwoDestinationBlock.
                        switch (drawCell.Block.GetType().Name)
                        {
                            // Start drawing the block number in the lower right of the block.

                            case "EnableBlock":
                            case "BeginBlock":
                            case "FreezeBlock":
                                {
                                    break;
                                }

                            default:
                                {
                                    string blockNumber = drawCell.Block.FormattedBlockNumber;
                                    SizeF blockNumberSize = printGraph.MeasureString(blockNumber, _drawingCache.BlockNumberFont);

                                    PointF blockNumberPt = new PointF
                                    {
                                        X = DrawingMetrics.BlockNumberOffsetX - blockNumberSize.Width
                                    };

                                    if (drawCell.Block.GetType().BaseType.UnderlyingSystemType.Name == "TwoDestinationBlock")
                                    {
                                        blockNumberPt.Y = DrawingMetrics.BlockNumberOffsetY2D - blockNumberSize.Height;
                                    }
                                    else
                                    {
                                        blockNumberPt.Y = DrawingMetrics.BlockNumberOffsetY - blockNumberSize.Height;
                                    }

                                    printGraph.DrawString(blockNumber, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, blockNumberPt);

                                    break;
                                }
                        }

                        // Two-destination blocks can label both the right and the bottom
                        // connection. Each label combines this block's number with the target's
                        // column name and its row plus App.FirstRow. A label is drawn only when
                        // its connection has a destination block.
                        if (drawCell.Block.GetType().BaseType.UnderlyingSystemType.Name == "TwoDestinationBlock")
                        {
                            Connection rightConn = drawCell.Block.Connections.Find(Connections.IsRightSideAnchorSource);
                            Connection bottomConn = drawCell.Block.Connections.Find(Connections.IsBottomAnchorSource);

                            string strFormattedBlkNumRight = string.Empty;
                            string strFormattedBlkNumBottom = string.Empty;

                            if (rightConn.DestBlock != null)
                            {
                                strFormattedBlkNumRight = String.Format(FlowChart_Resources.BlockNumberFormat_LantaLor, drawCell.Block.Number, App.ColumnNames[rightConn.DestBlock.Address.Col], rightConn.DestBlock.Address.Row + App.FirstRow);
                            }

                            if (bottomConn.DestBlock != null)
                            {
                                strFormattedBlkNumBottom = String.Format(FlowChart_Resources.BlockNumberFormat_LantaLor, drawCell.Block.Number, App.ColumnNames[bottomConn.DestBlock.Address.Col], bottomConn.DestBlock.Address.Row + App.FirstRow);
                            }


                            if (strFormattedBlkNumRight != string.Empty)
                            {
                                PointF waitPt;

                                // The right-side wait-one-scan marker moves to a different spot
                                // when the connection leaves from the block's bottom-right anchor.
                                // Its Y is pushed down by the block's extra height.
                                if (rightConn.SourceAnchor == Utilities.Anchor.BlockRightBottom)
                                {
                                    waitPt = DrawingMetrics.BottomRightConnectorWaitOneScan;
                                }
                                else
                                {
                                    waitPt = DrawingMetrics.RightConnectorWaitOneScan;
                                }

                                printGraph.DrawString(strFormattedBlkNumRight, _drawingCache.BlockNumberFont, _drawingCache.BlockTextBrush, DrawingMetrics.RightConnectorBlockNumber);

                                if (rightConn.OneScanWait)
                                {
                                    printGraph.DrawString(FlowChart_Resources.BlockConnector_WaitOneScan_Indicator,
                                        _drawingCache.BlockNumberFont,
                                        _drawingCache.BlockTextBrush,
                                        waitPt.X,
                                        waitPt.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));
                                }
                            }

                            if (strFormattedBlkNumBottom != string.Empty)
                            {

                                printGraph.DrawString(strFormattedBlkNumBottom,
                                    _drawingCache.BlockNumberFont,
                                    _drawingCache.BlockTextBrush,
                                    DrawingMetrics.OutConnectorBlockNumber.X,
                                    DrawingMetrics.OutConnectorBlockNumber.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));

                            }

                            // The bottom wait-one-scan marker is checked separately from the
                            // bottom label, so it is drawn whenever the flag is set.
                            if (bottomConn.OneScanWait)
                            {
                                printGraph.DrawString(
                                        FlowChart_Resources.BlockConnector_WaitOneScan_Indicator,
                                        _drawingCache.BlockNumberFont,
                                        _drawingCache.BlockTextBrush,
                                    DrawingMetrics.OutConnectorWaitOneScan.X,
                                    DrawingMetrics.OutConnectorWaitOneScan.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));
                            }
                        }
                        else
                        {
                            // Single-destination blocks label only their out connection. Nothing
                            // is drawn when there is none or when it has no destination block.
                            Connection outConn = drawCell.Block.Connections.Find(Connections.IsOutConnection);

                            if (outConn != null && outConn.DestBlock != null)
                            {
                                printGraph.DrawString(
                                    string.Format(FlowChart_Resources.BlockNumberFormat_LantaLor, drawCell.Block.Number, App.ColumnNames[outConn.DestBlock.Address.Col], outConn.DestBlock.Address.Row + App.FirstRow),
                                    _drawingCache.BlockNumberFont,
                                    _drawingCache.BlockTextBrush,
                                    DrawingMetrics.OutConnectorBlockNumber.X,
                                    DrawingMetrics.OutConnectorBlockNumber.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));

                                if (outConn.OneScanWait)
                                {
                                    printGraph.DrawString(
                                            FlowChart_Resources.BlockConnector_WaitOneScan_Indicator,
                                            _drawingCache.BlockNumberFont,
                                            _drawingCache.BlockTextBrush,
                                        DrawingMetrics.OutConnectorWaitOneScan.X,
                                        DrawingMetrics.OutConnectorWaitOneScan.Y + ((drawCell.Block.Height - 1) * DrawingMetrics.CellSize.Height));
                                }
                            }
                        }

                        // This undoes the upward shift applied for non-root cells, so the cell
                        // translation below restores the origin exactly.
                        if (translate != 0)
                        {
                            printGraph.TranslateTransform(0, translate);
                        }
                    }


                    // Draw lines.

                    if (!_cells.IsEmpty(rowCtr, colCtr) && _cells[rowCtr, colCtr].Segments.Count > 0)
                    {
                        // Each segment is drawn with the direction of the segment that follows it,
                        // or 0 for the last one, so the drawer knows how the line continues.
                        List<Segment> segments = _cells[rowCtr, colCtr].Segments;

                        for (int ctr = 0; ctr < segments.Count; ctr++)
                        {
                            int temp = ctr != (segments.Count - 1) ? (int)segments[ctr + 1].Direction : 0;

                            _draw.Segment(
                                printGraph,
                                LineStyles.Permanent,
                                _cells[rowCtr, colCtr].Segments[ctr],
                                (Directions)temp,
                                new BlockAddress(rowCtr, colCtr),
                                segments[ctr].Start.Origin,
                                segments[ctr].End.End,
                                false,
                                _printInfo.ColorPrinting,
                                _crossOverOption,
                                EasyTracStates.Off);
                        }

                    }

                    // Restore X translate

                    printGraph.TranslateTransform(-offsetPt.X, -offsetPt.Y);
                    // The per-cell translation has just been undone, so the next column starts
                    // again from the page origin plus its own offset.
                    xOffset++;
                }

                // Restore Y translate

                yOffset++;
            }

            // Draw the notes.  We have to place notes in this rectanglular 
            // area on each and every page since the row and col dimensions are based upon page size.

            RectangleF colRowChartRect = new RectangleF
            {
                X = page2P.StartCol * DrawingMetrics.CellSize.Width,
                Y = page2P.StartRow * DrawingMetrics.CellSize.Height,
                Width = _printInfo.ColumnsPerPage * DrawingMetrics.CellSize.Width,
                Height = _printInfo.RowsPerPage * DrawingMetrics.CellSize.Height
            };

            // StringFormat.GenericDefault is cloned so the flag and alignment changes made per
            // note do not alter the shared instance. LineLimit and the ellipsis keep the text
            // within the note's rectangle.
            StringFormat withLayout = (StringFormat)StringFormat.GenericDefault.Clone();
            withLayout.FormatFlags |= StringFormatFlags.LineLimit;
            withLayout.Trimming = StringTrimming.EllipsisCharacter;

            foreach (CNote cnote in _flowchart.Notes)
            {
                if (!cnote.Deleted)
                {
                    // The note's absolute position is its cell's origin plus its LayoutRect
                    // offset.
                    RectangleF noteRect = new RectangleF
                    {
                        X = (cnote.Address.Col * DrawingMetrics.CellSize.Width) + cnote.LayoutRect.Left,
                        Y = (cnote.Address.Row * DrawingMetrics.CellSize.Height) + cnote.LayoutRect.Top,
                        Width = cnote.LayoutRect.Width,
                        Height = cnote.LayoutRect.Height
                    };

                    // Note rectangle must intersect the print rect to be printed
                    // on that page.

                    if (colRowChartRect.IntersectsWith(noteRect))
                    {
                        // The origin is moved to the note's cell relative to the page's first
                        // cell, so LayoutRect can be drawn as stored.
                        PointF noteOffsetPt = new PointF(
                            ((cnote.Address.Col - page2P.StartCol) * DrawingMetrics.CellSize.Width),
                            ((cnote.Address.Row - page2P.StartRow) * DrawingMetrics.CellSize.Height));

                        printGraph.TranslateTransform(noteOffsetPt.X, noteOffsetPt.Y);

                        if (cnote.Border)
                        {
                            printGraph.DrawRectangle(
                                _drawingCache.BlockEdgePen,
                                cnote.LayoutRect.Left,
                                cnote.LayoutRect.Top,
                                cnote.LayoutRect.Width,
                                cnote.LayoutRect.Height);
                        }

                        // Centred notes are centred both ways; every other alignment value uses
                        // Near, the top-left, on both axes.
                        withLayout.LineAlignment = cnote.Alignment == NoteAlign.Center
                            ? StringAlignment.Center
                            : StringAlignment.Near;

                        withLayout.Alignment = cnote.Alignment == NoteAlign.Center
                            ? StringAlignment.Center
                            : StringAlignment.Near;

                        printGraph.DrawString(
                            string.Format("{0}",
                            cnote.Text),
                            cnote.Font,
                            _drawingCache.BlockTextBrush,
                            cnote.LayoutRect,
                            withLayout);

                        printGraph.TranslateTransform(-noteOffsetPt.X, -noteOffsetPt.Y);
                    }
                }
            }

            // Reset to no transformation state.

            printGraph.ResetTransform();

            // Go back to normal colors in case of black-and-white printing

            if (!_printInfo.ColorPrinting &&
                !_printInfo.Pages.ContainsKey(_printInfo.PageNumber + 1))
            {
                // The preference colors are reloaded only when the job is not printed in color,
                // and only after the last page of the job.
                App.Preferences[PrefType.Project].Prefix = "LantaLor.FlowChart";
                // The Prefix is set just before these Color lookups. The fill brush is not
                // reloaded here because it is reassigned for each block at draw time.
                _drawingCache.GridPen.Color = App.Preferences[PrefType.Project].Color("GridLinesColor");
                _drawingCache.DesignerBrush.Color = App.Preferences[PrefType.Project].Color("BackColor");
                _drawingCache.BlockTextBrush.Color = App.Preferences[PrefType.Project].Color("BlockTextColor");
                _drawingCache.BlockSelectedText = App.Preferences[PrefType.Project].Color("BlockSelectedTextColor");
                _drawingCache.BlockEdgePen.Color = App.Preferences[PrefType.Project].Color("BlockBorder");
                _drawingCache.LinePen.Color = App.Preferences[PrefType.Project].Color("ConnectingLinesColor");
                _drawingCache.LinePenSelected.Color = App.Preferences[PrefType.Project].Color("ConnectingLinesSelectedColor"); 
                _drawingCache.LineBrush.Color = App.Preferences[PrefType.Project].Color("ConnectingLinesColor");
            }

            // Advance the page number and determine if we have more pages to print.

            _printInfo.PageNumber += 1;

            // The page keys run consecutively through the requested range, so printing stops once
            // the page after EndPage is missing from the map.
            if (_printInfo.Pages.ContainsKey(_printInfo.PageNumber))
            {

                // Keep printing.

                e.HasMorePages = true;
            }
        }

        private void FCE_CreateThumbnail()
        {

        }

        private bool DummyCallBack()
        {
            return false;
        }

    }

}
