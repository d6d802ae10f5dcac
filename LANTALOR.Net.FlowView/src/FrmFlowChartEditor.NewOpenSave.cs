/*
 * Sets up, loads, routes and saves a flowchart in the editor's cell grid, and handles the mouse
 * wheel, note layout, debug flags and single-cell redraws. New and Open both size the container
 * panel first, allocate _cells to match it, place blocks into cells and lay out their text, then
 * create a fresh stopped recorder and report preference errors. Open rebuilds on-screen connectors
 * from stored point lists through ExtractConnectors, which replays each point through the same
 * IPL_ routines used for interactive drawing, and Save reverses this by collapsing segments back
 * into points. AutoRouteGenerate builds connectors from block connections instead, in three
 * passes. _cells, _fceConnectors and _errors are shared by these methods, so the grid must exist
 * before any connector or note work runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {

        /// <summary>
        /// Builds an empty chart: a 10-row grid whose width comes from the project preferences,
        /// plus a start block and an end block chosen by whether the chart is a subchart. It then
        /// shows the chart and resets the recorder.
        /// </summary>
        override internal void New()
        {

            _mode = Modes.New;

            // Fallback width: if setting the prefix, reading the preference or parsing it throws,
            // the empty catch leaves columns at 5.
            int columns = 5;

            try
            {

                App.Preferences[PrefType.Project].Prefix = "LantaLor.FlowChart";
                columns = int.Parse(App.Preferences[PrefType.Project].Item("DefaultNumberOfColumns"));

            }
            catch
            {
            }

            // The panel must be sized before _cells is created, because the grid takes its row and
            // column counts from the container.
            FlowChartContainer.SetPanelSize(10, columns);
            _cells = new Cells(FlowChartContainer.NumberOfRows, FlowChartContainer.NumberOfCols, FlowChartContainer);

            if (_flowchart.IsSubchart() == false)
            {

                // A main chart starts with Enable at (0,0) and Freeze at (0,4) on the same
                // row. Subcharts instead place Return at (3,0) below Begin. Start and end
                // blocks always get the numbers 65535 and 65534.
                _flowchart.AddBlock(_flowchart.CreateNewBlock(BlockType.Enable), true);
                _flowchart.BlockList[0].Row = 0;
                _flowchart.BlockList[0].Col = 0;
                _flowchart.BlockList[0].Number = 65535;
                // Each block gets its own Cell at its address, so later lookups through _cells,
                // such as the Layout_CellText calls below, find the block.
                _cells[0, 0] = new Cell(0, 0);
                _cells[0, 0].Block = _flowchart.BlockList[0];

                _flowchart.AddBlock(_flowchart.CreateNewBlock(BlockType.Freeze), true);
                _flowchart.BlockList[1].Number = 65534;
                Flowchart.BlockList[1].Row = 0;
                Flowchart.BlockList[1].Col = 4;
                _cells[0, 4] = new Cell(0, 4);
                _cells[0, 4].Block = _flowchart.BlockList[1];

            }
            else
            {

                _flowchart.AddBlock(_flowchart.CreateNewBlock(BlockType.Begin), true);
                _flowchart.BlockList[0].Row = 0;
                _flowchart.BlockList[0].Col = 0;
                _flowchart.BlockList[0].Number = 65535;
                _cells[0, 0] = new Cell(0, 0);
                _cells[0, 0].Block = _flowchart.BlockList[0];

                _flowchart.AddBlock(_flowchart.CreateNewBlock(BlockType.Return), true);
                _flowchart.BlockList[1].Number = 65534;
                Flowchart.BlockList[1].Row = 3;
                Flowchart.BlockList[1].Col = 0;
                _cells[3, 0] = new Cell(3, 0);
                _cells[3, 0].Block = _flowchart.BlockList[1];

            }

            // Preferences and zoom factors are set before the two Layout_CellText calls below.
            // Those calls lay out the start block's cell and whichever end cell was filled above.
            SetPreferences();
            CalculateZoomFactors();
            Layout_CellText(_cells[0, 0]);
            if (_flowchart.IsSubchart() == false)
                Layout_CellText(_cells[0, 4]);
            else
                Layout_CellText(_cells[3, 0]);
            _rowColSelectorVisible = true;

            FlowChartContainer.SetTopCell(new BlockAddress(0, 0));

            this.Text = _flowchart.Name;

            // While the editor is still spinning up, no viewport redraw is requested here.
            if (!_spinningUp)
            {
                Invalidate(RedrawModes.ViewPort);
            }

            // Instantiate new recorder
            _recorder = new Recorder(_host, this);
            // The new recorder replaces any earlier one and starts in the Stopped state.
            _recorder.State = RecorderStates.Stopped;

            // Preferences file error
            if (App.Preferences[PrefType.Project].Errors.Count > 0)
            {

                // Errors are joined one per line and inserted into the resource message text
                // through string.Format.
                StringBuilder prefErrors = new StringBuilder();

                foreach (string prefErr in App.Preferences[PrefType.Project].Errors)
                {
                    prefErrors.Append(prefErr);
                    prefErrors.Append(Environment.NewLine);
                }

                MessageBox.Show(string.Format(LANTALOR.Net.FlowView.FlowChart_Resources.Preferences_XML_Error_New, prefErrors.ToString()), LANTALOR.Net.FlowView.FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        /// <summary>
        /// Loads the stored chart into the grid. It sizes the panel from the chart's saved extent,
        /// fills cells for every non-deleted block, rebuilds connectors, validates connections,
        /// reports recoverable problems, attaches notes and repaints. When importing, problems go
        /// to the caller's errors list; otherwise they are written to a log file and shown in a
        /// message box.
        /// </summary>
        override internal void Open(ErrorList errors, bool importing)
        {

            App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCE_Open, "Opening Flowchart " + _flowchart.Name + ". ");
            App.IndentEditEventsTrace();

            ErrorList recoverableOpenErrorLog = new ErrorList();
            App.DebugAssert(_flowchart.OriginalRowCount <= App.Product.MaxNumberRows, "_Flowchart.MaxRow <= App.Product.MaxNumberRows", 1848, "Open", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
            App.DebugAssert(_flowchart.OriginalColCount <= App.Product.MaxNumberCols, "_Flowchart.MaxCol <= App.Product.MaxNumberCols", 1849, "Open", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");

            // _noPaint stays true while cells, connectors and notes are rebuilt, and is cleared
            // just before the final full invalidate.
            _noPaint = true;
            CalculateZoomFactors();
            SetPreferences();

            int numberOfRows, numberOfCols;

            // Rows get two spare rows past the stored count, with a minimum of 10 and a cap at the
            // product limit. For example, OriginalRowCount 20 gives 21, which is below the limit,
            // so 22 rows; a count of 5 gives 6 < 10, so 10 rows.
            if (_flowchart.OriginalRowCount + 1 < 10)
                numberOfRows = 10;
            else if (_flowchart.OriginalRowCount + 1 < App.Product.MaxNumberRows)
                numberOfRows = _flowchart.OriginalRowCount + 2;
            else
                numberOfRows = App.Product.MaxNumberRows;

            // Columns get only one spare past the stored count, with a minimum of 5.
            // OriginalColCount 6 gives 7, which is not below 5, so 7 columns when under the limit.
            if (_flowchart.OriginalColCount + 1 < 5)
                numberOfCols = 5;
            else if (_flowchart.OriginalColCount + 1 < App.Product.MaxNumberCols)
                numberOfCols = _flowchart.OriginalColCount + 1;
            else
                numberOfCols = App.Product.MaxNumberCols;

            FlowChartContainer.SetPanelSize(numberOfRows, numberOfCols);
            _cells = new Cells(FlowChartContainer.NumberOfRows, FlowChartContainer.NumberOfCols, FlowChartContainer);

            // Initialize data structure
            foreach (CBlockBase block in _flowchart.BlockList)
            {

                if (block.Deleted)
                    continue;

                // The block's address becomes its root cell; a block taller than one row also owns
                // the cells directly below it.
                BlockAddress rootAddress = block.Address;
                _cells[rootAddress] = new Cell(rootAddress.Row, rootAddress.Col);
                _cells[rootAddress].Block = block;
                _cells[rootAddress].IsRootCell = true;

                if (block.Height > 1)
                {
                    // Each spanned cell points back to the root cell and is flagged non-root; a
                    // block of Height 3 at (4,2) fills (5,2) and (6,2) this way.
                    for (int vSpanCount = 1; vSpanCount < block.Height; vSpanCount++)
                    {
                        _cells[(rootAddress.Row + vSpanCount), rootAddress.Col] = new Cell(rootAddress.Row + vSpanCount, rootAddress.Col);
                        _cells[(rootAddress.Row + vSpanCount), rootAddress.Col].Block = block;
                        _cells[(rootAddress.Row + vSpanCount), rootAddress.Col].RootCell = _cells[rootAddress];
                        _cells[(rootAddress.Row + vSpanCount), rootAddress.Col].IsRootCell = false;
                    }
                }

            }

            // Layout block texts
            foreach (CBlockBase block in _flowchart.BlockList)
            {
                // Runs after all cells are placed, over every block in the list, and looks each
                // one up by its root address.
                Layout_CellText(_cells[block.Address]);
            }

            // Parse connectors
            List<int> keysToDelete = new List<int>();

            // Invalid connectors are logged and their keys collected. They are removed from both
            // the flowchart and _fceConnectors only after ExtractConnectors has finished iterating
            // the connector keys.
            ExtractConnectors(recoverableOpenErrorLog, keysToDelete);

            foreach (int key in keysToDelete)
            {
                _flowchart.RemoveConnector(key);
                _fceConnectors.Remove(key);
            }

            // Handle recoverable errors - cell contents and connectors
            int ErrorType = 0;
            // ExtractConnectors reused _errors for each connector, so it is reset before
            // connection validation errors are collected.
            _errors.ResetErrors();

            foreach (CBlockBase block in _flowchart.BlockList)
            {

                if (block.Deleted)
                    continue;

                foreach (Connection dest in block.Connections)
                {
                    int validateResult = dest.Validate(block, _errors, importing);

                    if (validateResult == 9)
                    {
                        ErrorType = ErrorType | 0x01;
                    }
                    else if (validateResult != 0)
                    {
                        ErrorType = ErrorType | 0x02;
                    }
                }

            }

            if (_errors.HasErrors)
            {

                if (ErrorType == 1)
                    recoverableOpenErrorLog.Add(LANTALOR.Net.FlowView.FlowChart_Resources.Error_BlockConnectionWarningSection);
                else
                    recoverableOpenErrorLog.Add(LANTALOR.Net.FlowView.FlowChart_Resources.Error_BlockConnectionErrorSection);

                recoverableOpenErrorLog.AddFromErrorList(_errors, 2);

            }

            if (recoverableOpenErrorLog.HasErrors)
            {

                // When importing, each recoverable message is copied into the caller's list with a
                // WARNING prefix, and nothing is logged or shown here.
                if (importing)
                {

                    foreach (string Err in recoverableOpenErrorLog)
                    {
                        errors.Add("WARNING: " + Err);
                    }

                }
                else
                {

                    // Flags the chart as changed during the open whenever recoverable problems
                    // were found.
                    _flowchart.ChangedDuringOpen = true;

                    // The log file in the user preferences folder is deleted and rewritten each
                    // time, so it holds only the latest open's messages; the message box then
                    // points to that folder.
                    FileInfo logFile = new FileInfo(App.UserPreferencesPath + @"\FlowChartOpenErrors.Log");
                    logFile.Delete();

                    using (StreamWriter writer = new StreamWriter(logFile.OpenWrite()))
                    {

                        writer.WriteLine("The following errors were encountered while opening the '" + _flowchart.Name + "' flowchart!.");
                        writer.WriteLine();
                        for (int i = 0; i < recoverableOpenErrorLog.Count; i++)
                        {
                            writer.WriteLine(recoverableOpenErrorLog[i]);
                            // Each logged line is also sent to the edit-event trace.
                            App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, LANTALOR.Net.Utilities.EditEventID.FCE_OpenError, recoverableOpenErrorLog[i]);
                        }

                    }

                    MessageBox.Show(App.RichTextFormat(string.Format(LANTALOR.Net.FlowView.FlowChart_Resources.Error_FCEOpenRecoverableErrors, App.UserPreferencesPath)));

                }

            }

            // Add notes
            foreach (CNote note in _flowchart.Notes)
            {

                if (note.Deleted)
                    continue;

                // A note whose address has no cell in the grid aborts the open with an exception.
                Cell targetCell = _cells.GetCell(note.Address.Row, note.Address.Col);

                if (targetCell == null)
                {
                    throw new Exception("FrmFlowChartEditor.Open:  Internal Error - Tried to expand flowchart beyond product limits.");
                }

                // Each note's laid-out text is stored in its cell, keyed by note ID. Layout_Note
                // may also grow the grid when the note reaches near the bottom.
                targetCell.Notes.Add(note.ID, Layout_Note(note));

            }

            this.Text = _flowchart.Name;

            // Instantiate new recorder
            _recorder = new Recorder(_host, this);
            _recorder.State = RecorderStates.Stopped;

            // Preferences file error
            if (App.Preferences[PrefType.Project].Errors.Count > 0)
            {

                StringBuilder prefErrors = new StringBuilder();

                foreach (string prefErr in App.Preferences[PrefType.Project].Errors)
                {
                    prefErrors.Append(prefErr);
                    prefErrors.Append(Environment.NewLine);
                }

                MessageBox.Show(LANTALOR.Net.FlowView.FlowChart_Resources.Preferences_XML_Error_Open + Environment.NewLine + Environment.NewLine + prefErrors.ToString(), LANTALOR.Net.FlowView.FlowChart_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            FlowChartContainer.SetTopCell(new BlockAddress(0, 0));

            // Painting resumes; the full redraw is skipped while the window is minimized.
            _noPaint = false;
            if (!(WindowState == FormWindowState.Minimized))
                Invalidate(RedrawModes.All);

            bool flowchartEditorStateValidated = true;

            // The editor-state consistency check runs only when edit-event tracing is switched on.
            if (App.FV_EditEventsTraceSwitch)
                flowchartEditorStateValidated = ValidateFlowchartEditorState(_errors);

            App.UnIndentEditEventsTrace();
            App.TraceEditEvent(System.Diagnostics.TraceEventType.Verbose, EditEventID.FCE_Opened, "Flowchart Opened");

        }

        /// <summary>
        /// Turns each stored connector, a list of corner points keyed by ID, into segment lists in
        /// _fceConnectors. Invalid point lists get a null placeholder entry and their keys go into
        /// keysToDelete. Valid ones are rebuilt either as a single loop-back segment or by
        /// replaying the points through the interactive line-drawing code.
        /// </summary>
        private void ExtractConnectors(ErrorList recoverableOpenErrorLog, List<int> keysToDelete)
        {

            IList<int> connectorKeys = _flowchart.Connectors.Keys;
            keysToDelete.Clear();

            foreach (int key in connectorKeys)
            {

                List<ConnectorPoint> cpPoints = _flowchart.Connectors[key];
                List<Segment> rebuildConnector = new List<Segment>();

                // _errors is reset for each connector, so each invalid connector's log entry
                // carries only its own validation errors.
                _errors.ResetErrors();

                if (!ValidateFlowchartConnector(cpPoints))
                {

                    // The detail names both end points, the first and the last, by column name,
                    // display row (row minus App.FirstRow) and anchor.
                    string errDetail = string.Format(FlowChart_Resources.Error_FCEConnectorErrorDetails, new object[] { App.ColumnNames[cpPoints[0].Address.Col], (cpPoints[0].Address.Row - App.FirstRow), cpPoints[0].Anchor, App.ColumnNames[cpPoints[cpPoints.Count - 1].Address.Col], (cpPoints[cpPoints.Count - 1].Address.Row - App.FirstRow), cpPoints[cpPoints.Count - 1].Anchor });

                    // The section header is added only while the log is still empty, which is
                    // before the first logged connector.
                    if (recoverableOpenErrorLog.Count == 0)
                    {
                        recoverableOpenErrorLog.Add(LANTALOR.Net.FlowView.FlowChart_Resources.Error_FCEConnectorErrorSection);
                    }

                    recoverableOpenErrorLog.Add("  " + errDetail);
                    recoverableOpenErrorLog.AddFromErrorList(_errors, 4);

                    keysToDelete.Add(key);
                    // A null entry keeps a slot in _fceConnectors for the rejected connector; Save
                    // skips null entries.
                    _fceConnectors.AddConnector(_cells, null);

                    continue;

                }

                // Connectors that leave a DoLoop block from its bottom-center anchor are skipped
                // and not rebuilt here.
                if (_cells[cpPoints[0].Address].Block.Type == BlockType.DoLoop && cpPoints[0].Anchor == Utilities.Anchor.BottomCenter)
                {
                    continue;
                }

                // Special casing on 1 segment connectors (connection between two top (entry) anchor points)
                if (cpPoints.Count == 2 && cpPoints[0].Address == cpPoints[1].Address)
                {

                    // Two points at the same address become one LoopBack segment from the first
                    // anchor to the second, with no intermediate routing.
                    SegmentPoint Start = new SegmentPoint(true, false, cpPoints[0].Anchor, new BlockAddress(cpPoints[0].Address));
                    SegmentPoint End = new SegmentPoint(false, true, cpPoints[1].Anchor, new BlockAddress(cpPoints[1].Address));
                    rebuildConnector.Add(new Segment(Start, End, LineType.LoopBack, Directions.Loop, key));
                    _fceConnectors.AddConnector(_cells, new FCEConnector(rebuildConnector));

                    // Multi-segment connectors
                }
                else
                {

                    int connectorIndex = _fceConnectors.Count;

                    // The in-process drawing state is set up as though the user had started
                    // drawing at the first point: connect mode, a cleared line, and the start
                    // address and anchor.
                    _connectMode = ConnectModes.InProcess;
                    _inProcessLine.Clear();
                    _inProcessSegmentStart.Address = new BlockAddress(cpPoints[0].Address.Row, cpPoints[0].Address.Col);
                    _inProcessSegmentStart.Origin = true;
                    _inProcessSegmentStart.End = false;
                    _inProcessSegmentStart.Anchor = cpPoints[0].Anchor;

                    // If the start cell lies inside a do-loop, that loop's info is handed to the
                    // replay through _inProcessDoLoop; otherwise an empty DoLoopInfo with no
                    // addresses is used.
                    BlockAddress doLoopAddress = FCEUtil.CellInsideDoLoop(_flowchart, _cells, _inProcessSegmentStart.Address, FlowChartContainer.NumberOfCols);

                    if (doLoopAddress == BlockAddress.None)
                        _inProcessDoLoop = new DoLoopInfo(BlockAddress.None, BlockAddress.None);
                    else
                        _inProcessDoLoop = FCEUtil.GetDoLoopInfo(_cells, doLoopAddress);

                    BlockAddress connectionStart;
                    BlockAddress connectionEnd;
                    bool loopBackAndForth;

                    for (int cpIndex = 1; cpIndex < cpPoints.Count; cpIndex++)
                    {

                        // Each later point is fed in as a simulated mouse position, and
                        // IPL_ExtendbyMany extends the in-process line to it. The finished
                        // connector is then read back as the last entry of _fceConnectors.
                        _mouse.Row = cpPoints[cpIndex].Address.Row;
                        _mouse.Col = cpPoints[cpIndex].Address.Col;
                        _mouse.Anchor = cpPoints[cpIndex].Anchor;
                        IPL_ExtendbyMany(false, false, false);

                    }

                    // Want to mark as dependency in this case....
                    connectionStart = _fceConnectors[_fceConnectors.Count - 1][0].Start.Address;
                    connectionEnd = _fceConnectors[_fceConnectors.Count - 1][_fceConnectors[_fceConnectors.Count - 1].Count - 1].End.Address;

                    // A connector that runs from a Compare or Decision block to the very DoLoop
                    // block referenced by that block's DoLoopBlock has all its segments retyped as
                    // DoLoop lines.
                    loopBackAndForth = ((_cells[connectionStart].Block != null && _cells[connectionStart].Block.Type == BlockType.Compare) && (_cells[connectionEnd].Block != null && _cells[connectionEnd].Block.Type == BlockType.DoLoop) && (((CCompareBlock)_cells[connectionStart].Block).DoLoopBlock != null && ((CCompareBlock)_cells[connectionStart].Block).DoLoopBlock == (CDoLoopBlock)_cells[connectionEnd].Block))
                        || ((_cells[connectionStart].Block != null && _cells[connectionStart].Block.Type == BlockType.Decision) && (_cells[connectionEnd].Block != null && _cells[connectionEnd].Block.Type == BlockType.DoLoop) && ((CDecisionBlock)_cells[connectionStart].Block).DoLoopBlock != null && ((CDecisionBlock)_cells[connectionStart].Block).DoLoopBlock == (CDoLoopBlock)_cells[connectionEnd].Block);

                    if (loopBackAndForth)
                    {

                        foreach (Segment seg in _fceConnectors[_fceConnectors.Count - 1])
                            seg.Type = LineType.DoLoop;

                    }

                }

            }

        }

        /// <summary>
        /// Creates connectors from each block's logical connections rather than from stored points,
        /// in three passes. Loop-end returns to their DoLoop blocks go first, then adjacent
        /// destinations, then everything left. Each routed connection is marked Routed so that
        /// later passes skip it.
        /// </summary>
        public void AutoRouteGenerate()
        {

            BlockAddress address;
            address = new BlockAddress();

            // Do loop ends need special care.  Handle those first to guarantee
            // that loops end will not cause any "null space" routing of other connections.
            foreach (CBlockBase block in _flowchart.BlockList)
            {

                if (block.Deleted || block.Type != BlockType.DoLoop)
                    continue;

                CTwoDestinationBlock loopEndBlock = ((CDoLoopBlock)block).LoopEndBlock;
                App.DebugAssert(loopEndBlock != null, "loopEndBlock != null", 2211, "AutoRouteGenerate", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
                App.DebugAssert(loopEndBlock.Col == block.Col, "loopEndBlock.Col == block.Col", 2212, "AutoRouteGenerate", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
                Connection bottomConnection = loopEndBlock.Connections.FindConnection(Utilities.Anchor.BottomCenter);
                App.DebugAssert(bottomConnection != null, "bottomConnection != null", 2215, "AutoRouteGenerate", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
                App.DebugAssert(bottomConnection.DestBlock == block, "bottomConnection.DestAnchor == block", 2216, "AutoRouteGenerate", @"D:\.DALSALIA\LANTALOR.Net\FlowView\MDI_Children\FlowchartDesigner\FrmFlowChartEditor.cs");
                // Routing starts from the last row the loop-end block occupies, where its
                // bottom-center connection leaves; a loop end of Height 2 at row 6 routes from row
                // 7.
                address = loopEndBlock.Address;
                address.Row += loopEndBlock.Height - 1;

                IPL_AutoRoute(new FlowChartPoint(address, bottomConnection.SourceAnchor), new FlowChartPoint(bottomConnection.DestBlock.Address, Utilities.Anchor.BlockTop), false, false, true, false);

                // The connector just routed is taken as the last entry of _fceConnectors, and its
                // segments are retyped as DoLoop lines.
                foreach (Segment seg in _fceConnectors[_fceConnectors.Count - 1])
                    seg.Type = LineType.DoLoop;

                bottomConnection.Routed = true;

            }

            // Do a first pass through block destinations and route the connections that are adjacent and left to right.
            // This will allow us to respect the overall goals while routing.
            foreach (CBlockBase block in _flowchart.BlockList)
            {

                // Freeze and Return blocks are skipped as sources in both later passes.
                if (block.Deleted || block.Type == BlockType.Freeze || block.Type == BlockType.Return)
                    continue;

                foreach (Connection dest in block.Connections)
                {

                    if (dest.DestBlock == null)
                        continue;

                    // Connections with a null destination anchor are left for the second pass,
                    // which changes their anchor.
                    if (dest.DestAnchor == Utilities.Anchor.NullAnchor)
                    {
                        continue;
                    }

                    if (dest.Routed)
                        continue;

                    address.Col = block.Address.Col;
                    address.Row = block.Address.Row;

                    // For tall blocks the source row moves down: to the middle row for the right
                    // anchor of Decision or Compare blocks, and to the bottom row otherwise. With
                    // Height 5 at row 2, the right anchor leaves from row 4 ((5-1)/2 = 2) and
                    // other anchors leave from row 6.
                    if (block.Height > 1)
                    {

                        int vAddend = block.Height - 1;

                        if ((block.Type == BlockType.Decision || block.Type == BlockType.Compare) && dest.SourceAnchor == Utilities.Anchor.BlockRight)
                        {
                            vAddend /= 2;
                        }

                        address.Row += vAddend;
                    }

                    // Only destinations within one row and one column of the source row are routed
                    // in this pass; source row 4 to a block at row 5, one column to the right,
                    // qualifies.
                    if (Math.Abs(address.Row - dest.DestBlock.Row) <= 1 && (Math.Abs(address.Col - dest.DestBlock.Col) <= 1))
                    {

                        IPL_AutoRoute(new FlowChartPoint(address, dest.SourceAnchor), new FlowChartPoint(dest.DestBlock.Address, Utilities.Anchor.BlockTop), false, false, true, false);
                        dest.Routed = true;

                    }

                }

            }

            // Second pass: route connections in left to right order.
            foreach (CBlockBase block in _flowchart.BlockList)
            {

                if (block.Deleted || block.Type == BlockType.Freeze || block.Type == BlockType.Return)
                    continue;

                foreach (Connection dest in block.Connections)
                {

                    // A null destination anchor is replaced with BlockLeft, and that connection is
                    // not routed.
                    if (dest.DestAnchor == Utilities.Anchor.NullAnchor)
                    {
                        dest.DestAnchor = Utilities.Anchor.BlockLeft;
                        continue;
                    }

                    // When the ConfigAutoRouteAllConnections setting is on, this pass routes
                    // nothing further, and only the anchor replacement above applies.
                    if (App.ConfigAutoRouteAllConnections)
                        continue;

                    if (dest.DestBlock == null)
                        continue;

                    if (dest.Routed)
                        continue;

                    address.Col = block.Address.Col;
                    address.Row = block.Address.Row;

                    if (block.Height > 1)
                    {

                        int vAddend = block.Height - 1;

                        if ((block.Type == BlockType.Decision || block.Type == BlockType.Compare) && dest.SourceAnchor == Utilities.Anchor.BlockRight)
                        {
                            vAddend /= 2;
                        }

                        address.Row += vAddend;
                    }

                    // Everything still unrouted after the adjacency pass is routed here, in
                    // block-list order and then connection order.
                    IPL_AutoRoute(new FlowChartPoint(address, dest.SourceAnchor), new FlowChartPoint(dest.DestBlock.Address, Utilities.Anchor.BlockTop), false, false, true, false);
                    dest.Routed = true;

                }

            }

        }

        /// <summary>
        /// Writes the on-screen connectors back into the flowchart as point lists and stamps the
        /// modify date. It then saves the chart, switches the editor to Existing mode and makes a
        /// thumbnail.
        /// </summary>
        override internal void Save()
        {

            // Recorder contents are erased before saving, when a recorder exists.
            _recorder?.EraseAll();

            // Connectors are renumbered from 0 in _fceConnectors enumeration order, so saved keys
            // need not match the keys used while editing.
            int CPKey = 0;
            _flowchart.Connectors.Clear();

            foreach (KeyValuePair<int, FCEConnector> kvp in _fceConnectors)
            {

                List<Segment> FS_Connector = kvp.Value;

                if (FS_Connector == null)
                    continue;

                List<ConnectorPoint> CP_Connector = new List<ConnectorPoint>();
                Directions Direction = Directions.None;

                // A point is kept for the first segment's start and for the start of each segment
                // whose direction differs from the one before. For directions Down, Down, Right,
                // Right this keeps the starts of segment 0 and segment 2, each stored with the
                // line type of the segment that starts there.
                for (int segmentIndex = 0; segmentIndex < FS_Connector.Count; segmentIndex++)
                {

                    if (segmentIndex == 0)
                    {
                        CP_Connector.Add(new ConnectorPoint(FS_Connector[0].Start.Address, FS_Connector[0].Start.Anchor, FS_Connector[0].Type));
                        Direction = FS_Connector[0].Direction;
                    }

                    if (FS_Connector[segmentIndex].Direction != Direction)
                    {
                        CP_Connector.Add(new ConnectorPoint(FS_Connector[segmentIndex].Start.Address, FS_Connector[segmentIndex].Start.Anchor, FS_Connector[segmentIndex].Type));
                        Direction = FS_Connector[segmentIndex].Direction;
                    }

                }

                int lastSegmentIndex = FS_Connector.Count - 1;
                // The end of the last segment closes the list, so the example above saves three
                // points.
                CP_Connector.Add(new ConnectorPoint(FS_Connector[lastSegmentIndex].End.Address, FS_Connector[lastSegmentIndex].End.Anchor, FS_Connector[lastSegmentIndex].Type));
                _flowchart.Connectors.Add(CPKey, CP_Connector);
                CPKey += 1;

            }

            ((CFlowchartBase)_flowchart).ModifyDate = DateTime.Now;
            _flowchart.Save();

            // After a save the editor treats the chart as existing rather than new.
            _mode = Modes.Existing;

            FCE_CreateThumbnail();

        }

        // Zoom -> CTRL+MOUSE WHEEL / TOUCHPAD SWIPE
        // Scroll -> NO MODIFIER KEY + MOUSE WHEEL / TOUCHPAD SWIPE
        protected override void WndProc(ref Message m)
        {

            // For mouse-wheel messages, holding Control makes the wheel move the zoom selector;
            // without it the wheel scrolls by the tick count of the current zoom level.
            if (m.Msg == 0x020A)
            {

                // The high word of WParam holds the signed wheel delta; a positive value means the
                // wheel rolled away from the user.
                int delta = Win32API.HiWord((int)m.WParam);

                // ZOOM 
                if (_keyDown[_key.Control] && delta > 0)
                {
                    // Rolling up moves to a lower combo index; at index 0 the method returns
                    // without passing the message on.
                    if (_host.tscboZoom.SelectedIndex == 0) return;
                    _host.tscboZoom.SelectedIndex--;
                }

                if (_keyDown[_key.Control] && delta < 0)
                {
                    // Rolling down moves to a higher index; at the last item it also returns
                    // early.
                    if (_host.tscboZoom.SelectedIndex == (_host.tscboZoom.Items.Count - 1)) return;
                    _host.tscboZoom.SelectedIndex++;
                }

                // SCROLL
                int ticketCount = _zoomFactors[(string)_host.tscboZoom.SelectedItem].ScrollTickCount;

                if (!_keyDown[_key.Control] && delta > 0)
                {
                    FlowChartContainer.ScrollUp(ticketCount);
                }
                else if (!_keyDown[_key.Control] && delta < 0)
                {
                    FlowChartContainer.ScrollDown(ticketCount);
                }

            }

            // This message is answered with a zero result and not passed to the base handler.
            // Every other message, including handled wheel messages, still reaches base.WndProc.
            if (m.Msg == 0x0014)
            {
                m.Result = new IntPtr(0);
            }
            else
                base.WndProc(ref m);

        }

        /// <summary>
        /// Lays out a note's text, fixes its layout rectangle, and grows the grid when the note
        /// ends near the last rows. The rectangle is in pixels relative to the note's cell at
        /// ChartRow and ChartCol.
        /// </summary>
        internal override List<BlockText> Layout_Note(CNote note)
        {

            Graphics g = Graphics.FromHwnd(FlowChartContainer.FlowChart.Handle);
            PointF origin = new PointF(note.LayoutRect.X, note.LayoutRect.Y);
            // MaxRight is the right edge of the last column less the gap between the MidRight
            // anchor and the cell's right side. Width is two cells or the room left up to
            // MaxRight, whichever is smaller.
            float MaxRight = FlowChartContainer.NumberOfCols * DrawingMetrics.CellSize.Width - (DrawingMetrics.CellSize.Width - DrawingMetrics.AnchorPoints[(int)Utilities.Anchor.MidRight].X);
            float TextBoxLeft = note.ChartCol * DrawingMetrics.CellSize.Width + origin.X;
            double Width = Math.Min(Math.Ceiling(DrawingMetrics.CellSize.Width * 2), MaxRight - TextBoxLeft);
            RectangleF NoteRect;

            List<BlockText> NoteTexts = null;

            // A zero width marks a note with no layout yet. It takes its measured width plus 10
            // when that is under two cells, or exactly two cells otherwise.
            if (note.LayoutRect.Width == 0)
            {

                SizeF largestLine = g.MeasureString(note.Text, note.Font);

                if (largestLine.Width < DrawingMetrics.CellSize.Width * 2)
                {
                    NoteRect = new RectangleF(origin, new SizeF(largestLine.Width + 10, 0));
                }
                else
                {
                    NoteRect = new RectangleF(origin, new SizeF(DrawingMetrics.CellSize.Width * 2, 0));
                }

                NoteTexts = Layout_InsideBlockTextEx(g, note.Text, note.Font, ref NoteRect, TextAlignments.Left);
                NoteRect = new RectangleF(origin, new SizeF(NoteRect.Width, NoteRect.Height));

                // The stored rectangle comes from measuring the text wrapped at Width, not from
                // NoteRect.
                note.LayoutRect = Rectangle.Ceiling(new RectangleF(origin, g.MeasureString(note.Text, note.Font, (int)Width)));

            }
            else
            {

                // A note that is already laid out keeps its width, but never narrower than two W
                // characters, or Width if that is smaller. Its height only grows, taking the
                // larger of the new measure and the old height.
                float minWidth = (float)Math.Min(2 * g.MeasureString("W", note.Font).Width, Width);
                NoteRect = new RectangleF(origin, new SizeF(Math.Max(minWidth, note.LayoutRect.Width), 0));
                NoteTexts = Layout_InsideBlockTextEx(g, note.Text, note.Font, ref NoteRect, TextAlignments.Left);

                SizeF newSize = g.MeasureString(note.Text, note.Font, (int)(NoteRect.Width));
                note.LayoutRect = new RectangleF(origin.X, origin.Y, NoteRect.Width, Math.Max(newSize.Height, note.LayoutRect.Height));

            }

            TextAlignments alignment = (note.Alignment == NoteAlign.Center) ? TextAlignments.Center : TextAlignments.Left;
            // The final layout uses the note's own alignment and replaces the texts computed
            // above.
            NoteTexts = Layout_InsideBlockTextEx(g, note.Text, note.Font, ref NoteRect, alignment);

            g.Dispose();

            // This is the row index of the note's bottom edge; with cells 60 high, ChartRow 7, Top
            // 10 and Height 100, it is (420 + 10 + 100) / 60 = 8.
            int totalRowsBefore = (int)((note.ChartRow * DrawingMetrics.CellSize.Height + note.LayoutRect.Top + note.LayoutRect.Height) / DrawingMetrics.CellSize.Height);

            // Within two rows of the bottom, the grid grows to three rows past the note, capped at
            // the product limit; with 10 rows, row 8 triggers growth to 11. If ExpandArray fails,
            // an exception is thrown; otherwise OriginalRowCount is set from the container's row
            // count.
            if (totalRowsBefore >= (FlowChartContainer.NumberOfRows - 2))
            {

                if (!_cells.ExpandArray(Math.Min(totalRowsBefore + 3, App.Product.MaxNumberRows), FlowChartContainer.NumberOfCols))
                {
                    throw new Exception("FrmFlowChartEditor.Block_Create: Internal Error - Tried to expand flowchart beyond product rows limit.");
                }

                _flowchart.OriginalRowCount = FlowChartContainer.NumberOfRows;

            }

            return NoteTexts;

        }

        /// <summary>
        /// ORs the given flags into the cell's debug state; an address with no cell is left alone.
        /// </summary>
        internal void SetCellDebugStateFlags(BlockAddress address, Cell.DebugStateFlags flags)
        {

            Cell target = _cells[address];

            if (target != null)
            {

                target.DebugState |= flags;

            }

        }
        /// <summary>
        /// Clears only the given flags by masking with their complement: state 0b0101 with flags
        /// 0b0001 becomes 0b0100. An address with no cell is ignored.
        /// </summary>
        internal void ClearCellDebugStateFlags(BlockAddress address, Cell.DebugStateFlags flags)
        {

            Cell target = _cells[address];

            if (target != null)
            {

                target.DebugState = (Cell.DebugStateFlags)((byte)target.DebugState & ~(byte)flags);

            }

        }

        /// <summary>
        /// Rebuilds the call chain list for this flowchart. DebugContext is set only when there is
        /// exactly one chain, and is otherwise left as it was.
        /// </summary>
        public void GetCallChain()
        {

            CallChainList = new CallChainList(_flowchart);

            if (CallChainList.Count == 1)
            {

                DebugContext = CallChainList[0].GetDebugContext();

            }

        }
        /// <summary>
        /// Repaints one cell directly when it lies within the visible rows and columns, still
        /// drawing one row past BottomRow; cells outside that range are not drawn.
        /// </summary>
        internal override void RedrawCell(BlockAddress Address)
        {

            if ((Address.Row >= FlowChartContainer.TopRow) && (Address.Row <= (FlowChartContainer.BottomRow + 1)) && (Address.Col >= FlowChartContainer.LeftCol) && (Address.Col <= FlowChartContainer.RightCol))
            {
                using (Graphics g = Graphics.FromHwnd(FlowChartContainer.FlowChart.Handle))
                {
                    // FCE_Paint is called directly with the cell's zoomed rectangle as the clip,
                    // after _redrawMode is set to Cell.
                    _redrawMode = RedrawModes.Cell;
                    FCE_Paint(this, new PaintEventArgs(g, FlowChartContainer.CellRectangleZoom(Address.Row, Address.Col)));
                }

            }

        }

        /// <summary>
        /// Applies the crossover toggle for TargetSegment against the segments held in its end cell
        /// and then in its start cell, through the overload that takes a segment list.
        /// </summary>
        private void IPL_ToggleCrossOver(Segment TargetSegment, bool SetFlag)
        {
            IPL_ToggleCrossOver(TargetSegment, _cells[TargetSegment.End.Address].Segments, SetFlag);
            IPL_ToggleCrossOver(TargetSegment, _cells[TargetSegment.Start.Address].Segments, SetFlag);

        }

    }

}
