/*
 * Cross-checks three views of one flowchart that the editor keeps side by side: the grid of cells
 * (_cells), the flowchart's block list, and the editor's connectors (_fceConnectors), whose values
 * are used as lists of Segment. Most checks compare one view against another in both directions
 * and report each problem only as a verbose edit-trace event. They turn that logging into a pass
 * or fail by comparing App.EditEventsTraceCount before and after, so that counter is the shared
 * state behind their results. ValidateFlowchartEditorState runs the checks in a fixed order and
 * alerts the user once; ValidateFlowchartConnector separately checks a point list into _errors. A
 * repair pass for connections that lack a destination anchor, and the ChangesMade and CloseOption
 * properties, complete the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Text;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView
{
    internal sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {

        #region IFCE Implemented Methods

        // Validates the FlowChart Editor's (FCE) state
        private bool ValidateFlowchartEditorState(ErrorList errorList)
        {
            // The result starts true and each check is folded in with &= rather than &&, so every
            // check still runs after an earlier one fails and one pass traces every problem.
            bool returnValue = true;
            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCE_Validate, string.Format("Validating FCE State for flowchart '{0}'", _flowchart.Name));
            // Nests the traces of the checks below under this heading; the UnIndentEditEventsTrace
            // call after the last check must stay paired with this one.
            App.IndentEditEventsTrace();

            // A size mismatch is only traced and marks the state invalid; the remaining checks
            // still run.
            if (!_cells.ValidateSize(FlowChartContainer.NumberOfRows, FlowChartContainer.NumberOfCols))
            {
                App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellsBoundsError, string.Format("FCE _Cells array does not match the expected size"));
                returnValue = false;
            }
            // Order: blocks against cells both ways, then connectors against block connections
            // both ways, then connectors against cell segments both ways, then shared-instance and
            // duplicate checks.
            returnValue &= ValidateFlowchartBlocksAgainstCells();
            returnValue &= ValidateCellBlocksAgainstFlowchartBlocks();
            returnValue &= ValidateFCEConnectorsAgainstBlockConnections();
            returnValue &= ValidateBlockConnectionsAgainstFCEConnectors();
            returnValue &= ValidateFCEConnectorsAgainstCellsSegments();
            returnValue &= ValidateCellSegmentsAgainstFCEConnectors();
            returnValue &= ValidateUniqueFCEObjects();
            returnValue &= ValidateDuplicateConnectors();
            App.UnIndentEditEventsTrace();
            if (returnValue)
                App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCE_Validated, "FCE State Validated for flowchart '" + _flowchart.Name + "'");
            else
                App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCE_Validated, "Invalid FCE State for flowchart '" + _flowchart.Name + "'");

            // The dialog appears at most once per validation, however many checks failed; the
            // specific problems are only in the edit trace.
            if (!returnValue)
            {
                // Setup the MessageBox parameters and show the user the dialog
                MessageBox.Show(
                    App.RichTextFormat(FlowChart_Resources.ValidationError),
                    FlowChart_Resources.Msgbox_ValidationError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand
                    );
            }
            if (!returnValue)
            {
                // On failure every bit of _keyDown is cleared by replacing it with a BitVector32
                // built from 0.
                _keyDown = new System.Collections.Specialized.BitVector32(0);
            }
            return returnValue;
        }

        /// <summary>
        /// For each non-deleted block in the flowchart, the cell at the block's own Row and Col
        /// must exist and hold this same block (compared with !=). Only that one cell is examined
        /// per block. Returns true only when no event was traced during the loop.
        /// </summary>
        private bool ValidateFlowchartBlocksAgainstCells()
        {
            // Snapshot of the trace counter; the method returns true only if the counter is
            // unchanged at the end, so every problem here must be reported through a call that
            // advances it.
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;

            foreach (CBlockBase block in _flowchart.BlockList)
            {
                if (block.Deleted)
                    continue;
                // A missing cell, or a cell with no block, is traced and the block is skipped,
                // because the later comparisons read the cell's Block.
                if (_cells[block.Row, block.Col] == null)
                {
                    App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellIsNull, "The corresponding cell for the Flowchart block at " + block.Address.ToString() + " is null.");
                    continue;
                }
                if (_cells[block.Row, block.Col].Block == null)
                {
                    App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellHasNullBlock, string.Format("The corresponding cell for the Flowchart block at {0} contains a null block reference.", block.Address.ToString()));
                    continue;
                }
                // The trace names the wrong block by its OID.RawValue and its own address so both
                // ends of the mismatch can be located.
                if (_cells[block.Row, block.Col].Block != block)
                {
                    App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellHasWrongBlock, string.Format("The corresponding cell for the Flowchart block at {0} contains a reference to block ID-{1} at {2}.", block.Address.ToString(), _cells[block.Row, block.Col].Block.OID.RawValue, _cells[block.Row, block.Col].Block.Address.ToString()));
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// Reverse direction: walks the whole grid, and for each cell holding a block, looks that
        /// block up in the flowchart by the block's Address and traces a missing or deleted result.
        /// It also traces a cell that holds a block and a segment that starts or ends at MidCenter.
        /// Empty cells are skipped.
        /// </summary>
        private bool ValidateCellBlocksAgainstFlowchartBlocks()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            for (int r = 0; r < FlowChartContainer.NumberOfRows; r++)
            {
                for (int c = 0; c < FlowChartContainer.NumberOfCols; c++)
                {
                    if (_cells[r, c] == null)
                        continue;
                    if (_cells[r, c].Block != null)
                    {
                        CBlockBase cellBlock = _cells[r, c].Block;
                        // The lookup uses the cell block's own Address, not the cell's position,
                        // so a block cell whose block is registered elsewhere still finds it.
                        CBlockBase correspondingBlock = _flowchart.BlockReferenceForAddress(cellBlock.Address);
                        if (correspondingBlock == null)
                            LANTALOR.Net.Utilities.App.FV_EditEventsTrace.TraceEvent(TraceEventType.Verbose, 300, string.Format("Block referenced in Cell {0} was not found in Flowchart.Blocks!", cellBlock.Address));
                        else if (correspondingBlock.Deleted)
                            LANTALOR.Net.Utilities.App.FV_EditEventsTrace.TraceEvent(TraceEventType.Verbose, 301, string.Format("Block referenced in Cell {0} is marked as deleted in Flowchart.Blocks!", cellBlock.Address));

                        // check for a valid segment in this cell.
                        foreach (Segment seg in _cells[r, c].Segments)
                        {
                            // A segment with either end at MidCenter counts as a center connector;
                            // the loop breaks after the first one so a cell traces this at most
                            // once.
                            if (seg.Start.Anchor == Utilities.Anchor.MidCenter || seg.End.Anchor == Utilities.Anchor.MidCenter)
                            {
                                LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellBlockAndCenterSegment, string.Format("The cell at {0}contains both a block and a center connector segment.", cellBlock.Address));
                                break;
                            }
                        }
                    }
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// For each connector, finds the block under its first segment's start and the block under
        /// its last segment's end, then checks the source block's connections against the start and
        /// end anchors. Non-root cells are resolved through RootCell, so a point on any cell of a
        /// block maps to the block at its root address. connector.Validate() is called for every
        /// connector, including those skipped for a missing block.
        /// </summary>
        private bool ValidateFCEConnectorsAgainstBlockConnections()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            foreach (KeyValuePair<int, FCEConnector> item in _fceConnectors)
            {
                FCEConnector connector = item.Value;
                // The connector is assumed to hold at least one segment; with a single segment,
                // start and end come from the same segment.
                SegmentPoint startPoint = connector[0].Start;
                SegmentPoint endPoint = connector[connector.Count - 1].End;
                CBlockBase sourceBlock = null;
                Cell startCell = _cells[startPoint.Address];
                if (startCell != null && startCell.Block != null)
                {
                    // Blocks are looked up in the flowchart by their root cell's address; a
                    // non-root cell reaches the block through its RootCell.
                    if (startCell.IsRootCell)
                        sourceBlock = _flowchart.BlockReferenceForAddress(startCell.Address);
                    else
                        sourceBlock = _flowchart.BlockReferenceForAddress(startCell.RootCell.Address);
                }
                CBlockBase destinationBlock = null;
                Cell endCell = _cells[endPoint.Address];
                if (endCell != null && endCell.Block != null)
                {
                    if (endCell.IsRootCell)
                        destinationBlock = _flowchart.BlockReferenceForAddress(endCell.Address);
                    else
                        destinationBlock = _flowchart.BlockReferenceForAddress(endCell.RootCell.Address);
                }
                // Without both blocks the anchor checks cannot run, since they read
                // sourceBlock.Connections; both missing ends may be traced before moving on.
                if (sourceBlock == null || destinationBlock == null)
                {
                    if (sourceBlock == null)
                        App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NullSourceBlock, string.Format("FCEConnector[{0}]: There is no source block in the first anchor's cell.", item.Key));
                    if (destinationBlock == null)
                        App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NullDestBlock, string.Format("FCEConnector[{0}]: There is no destination block in the last anchor's cell.", item.Key));
                    connector.Validate();
                    continue;
                }
                Connection connection = null;
                // Maps the start anchor to a kind of source connection: BlockRight and
                // BlockRightBottom both select the right-side connection, BottomCenter and
                // BlockBottom both select the bottom one, and BlockLeft the left one. Any other
                // start anchor is traced as invalid and leaves connection null, which skips the
                // destination checks below.
                switch (startPoint.Anchor)
                {
                    case Utilities.Anchor.BlockRight:
                    case Utilities.Anchor.BlockRightBottom:
                        connection = sourceBlock.Connections.Find(Connections.IsRightSideAnchorSource);
                        if (connection == null)
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NoBlkRightSource, string.Format("FCEConnector[{0}]: Source block does not have a RightSide connection.", item.Key));
                        break;
                    case Utilities.Anchor.BottomCenter:
                    case Utilities.Anchor.BlockBottom:
                        connection = sourceBlock.Connections.Find(Connections.IsBottomAnchorSource);
                        if (connection == null)
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NoBlkBottomSource, string.Format("FCEConnector[{0}]: Source block does not have a Bottom connection.", item.Key));
                        break;
                    case Utilities.Anchor.BlockLeft:
                        connection = sourceBlock.Connections.Find(Connections.IsLeftSideAnchorSource);
                        if (connection == null)
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NoBlkLeftSource, string.Format("FCEConnector[{0}]: Source block does not have a LeftSide connection.", item.Key));
                        break;
                    default:
                        App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_InvalidSourceAnchor, string.Format("FCEConnector[{0}]: {1} is not a valid start anchor.", item.Key, startPoint.Anchor));
                        break;
                }
                // The destination checks form an else-if chain, so only the first mismatch is
                // traced: null destination, then deleted destination, then address, then anchor.
                // The address is compared with the connector's end point address.
                if (connection != null)
                {
                    if (connection.DestBlock == null)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_DestBlockNull, string.Format("FCEConnector[{0}]: Connection's destination block is null.", item.Key));
                    else if (connection.DestBlock.Deleted)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_DestBlockDeleted, string.Format("FCEConnector[{0}]: Connection's destination block is marked as deleted.", item.Key));
                    else if (connection.DestBlock.Address != endPoint.Address)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_DestAddressMismatch, string.Format("FCEConnector[{0}]: Connection's destination address does not match connector's.", item.Key));
                    else if (connection.DestAnchor != endPoint.Anchor)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_DestAnchorMismatch, string.Format("FCEConnector[{0}]: Connection's destination anchor does not match connector's.", item.Key));
                }
                // Only BlockTop and BlockLeft are accepted as end anchors. The matching connection
                // is searched for in the source block's connections, and this lookup overwrites
                // the connection variable used above.
                switch (endPoint.Anchor)
                {
                    case Utilities.Anchor.BlockTop:
                        connection = sourceBlock.Connections.Find(Connections.IsTopAnchorDestination);
                        if (connection == null)
                            LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NoBlkTopDest, string.Format("FCEConnector[{0}]: Source block does not connect to the destination block's Top anchor.", item.Key));
                        break;
                    case Utilities.Anchor.BlockLeft:
                        connection = sourceBlock.Connections.Find(Connections.IsLeftSideAnchorDestination);
                        if (connection == null)
                            LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_NoBlkLeftDest, string.Format("FCEConnector[{0}]: Source block does not connect to the destination block's LeftSide anchor.", item.Key));
                        break;
                    default:
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon_InvalidDestAnchor, string.Format("FCEConnector[{0}]: {1} is not a valid end anchor.", item.Key, endPoint.Anchor));
                        break;
                }
                // Called on the normal path too, so Validate runs once for every entry in
                // _fceConnectors.
                connector.Validate();
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// For every connection of every non-deleted block, looks for a connector whose first
        /// segment starts at the cell where that connection should leave the block, with the same
        /// source anchor. A connection with a destination anchor must have such a connector; one
        /// whose DestAnchor is None must not.
        /// </summary>
        private bool ValidateBlockConnectionsAgainstFCEConnectors()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            int connectorAnchorOffset = 0;
            foreach (CBlockBase block in _flowchart.BlockList)
            {
                if (block.Deleted)
                    continue;
                foreach (Connection connection in block.Connections)
                {
                    connectorAnchorOffset = 0;
                    // BottomCenter connectors start on the block's last row; every other source
                    // anchor starts on its middle row by integer division. For a block at row 5:
                    // Height 3 gives offset 2 (row 7) for BottomCenter and (3-1)/2 = 1 (row 6)
                    // otherwise; Height 4 gives (4-1)/2 = 1, also row 6. The column is always
                    // block.Col.
                    if (connection.SourceAnchor == Utilities.Anchor.BottomCenter)
                    {
                        connectorAnchorOffset = block.Height - 1;
                    }
                    else
                    {
                        connectorAnchorOffset = (block.Height - 1) / 2;
                    }

                    bool srcBlockReferenced = false;
                    foreach (List<Segment> connector in _fceConnectors.Values)
                    {
                        // The flag is reassigned for each connector and the loop breaks on the
                        // first match, so it ends true only if some connector matches; with no
                        // connectors it stays false.
                        srcBlockReferenced = (connector[0].Start.Row == block.Row + connectorAnchorOffset && connector[0].Start.Col == block.Col && connector[0].Start.Anchor == connection.SourceAnchor);
                        if (srcBlockReferenced)
                            break;
                    }

                    // Only two cases are traced: a real destination with no connector, and a None
                    // destination that still has one. The other two combinations pass.
                    if (connection.DestAnchor != Utilities.Anchor.None && !srcBlockReferenced)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.MissingFCEConnector, string.Format("No FCE connector was found that matches the {0} connection of the block at {1}!", connection.Type.ToString(), block.Address.ToString()));
                    else if (connection.DestAnchor == Utilities.Anchor.None && srcBlockReferenced)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.ExtraFCEConnector, string.Format("No FCE connector was found that matches the {0} connection of the block at {1}!", connection.Type.ToString(), block.Address.ToString()));
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// For each segment of each connector, the cell at the segment's start address and the cell
        /// at its end address must both exist and list this segment in their Segments. A segment
        /// that spans cells must therefore be registered in both end cells. A missing cell is
        /// traced and its membership search skipped.
        /// </summary>
        private bool ValidateFCEConnectorsAgainstCellsSegments()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            foreach (KeyValuePair<int, FCEConnector> pair in _fceConnectors)
            {
                foreach (Segment seg in pair.Value)
                {
                    Cell cell = _cells[seg.Start.Address];
                    if (cell == null)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon2Cell_EmptyStartCell, "The cell where this segment should start is empty.");
                    else
                    {
                        bool looksOK = false;
                        // Linear search using ==, stopping at the first hit; the same search is
                        // repeated for the end cell below.
                        for (int r = 0; r < cell.Segments.Count; r++)
                        {
                            if (cell.Segments[r] == seg)
                            {
                                looksOK = true;
                                break;
                            }
                        }
                        if (!looksOK)
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon2Cell_NoSegInStartCell, "The cell where this segment should start does not contain a reference to this segment.");
                    }
                    cell = _cells[seg.End.Address];
                    if (cell == null)
                        App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon2Cell_EmptyEndCell, "The cell where this segment should end is empty.");
                    else
                    {
                        bool looksOK = false;
                        for (int r = 0; r < cell.Segments.Count; r++)
                        {
                            if (cell.Segments[r] == seg)
                            {
                                looksOK = true;
                                break;
                            }
                        }
                        if (!looksOK)
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.FCECon2Cell_NoSegInEndCell, "The cell where this segment should end does not contain a reference to this segment.");
                    }
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// Reverse of the previous check: every segment stored in any cell must appear, by ==, in
        /// the connector that _fceConnectors holds under the segment's ConnectorID.
        /// </summary>
        private bool ValidateCellSegmentsAgainstFCEConnectors()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            for (int r = 0; r < FlowChartContainer.NumberOfRows; r++)
            {
                for (int c = 0; c < FlowChartContainer.NumberOfCols; c++)
                {
                    if (_cells[r, c] != null)
                    {
                        foreach (Segment seg in _cells[r, c].Segments)
                        {
                            // The connector is fetched directly by the segment's ConnectorID as
                            // the dictionary key.
                            List<Segment> connector = _fceConnectors[seg.ConnectorID];
                            if (connector == null)
                            {
                                App.TraceEditEvent(TraceEventType.Verbose, EditEventID.Seg2FCECon_NoSegInStartCell, "The cell where this segment should end does not contain a reference to this segment.");
                                continue;
                            }
                            bool exactInstanceFound = false;
                            for (int s = 0; s < connector.Count; s++)
                            {
                                if (connector[s] == seg)
                                {
                                    exactInstanceFound = true;
                                    break;
                                }
                            }
                            if (!exactInstanceFound)
                                App.TraceEditEvent(TraceEventType.Verbose, EditEventID.Seg2FCECon_NoSegInEndCell, "The cell where this segment should end does not contain a reference to this segment.");
                        }
                    }
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// Keys each connector by its first segment point's address and anchor text; two connectors
        /// with the same key leave the same anchor of the same cell. The SortedList serves only as
        /// a set, with the key stored as its own value. Unlike the other checks, the result comes
        /// from a local flag rather than the trace counter, and an empty connector dictionary
        /// returns true.
        /// </summary>
        private bool ValidateDuplicateConnectors()
        {
            bool returnValue = true;
            SortedList<string, string> validationList = new SortedList<string, string>();
            foreach (FCEConnector connector in _fceConnectors.Values)
            {
                string connectorKey = connector.FirstSegmentPoint.Address.ToString() + "," + connector.FirstSegmentPoint.Anchor.ToString();
                string tmpValue = null;
                if (!validationList.TryGetValue(connectorKey, out tmpValue))
                    validationList.Add(connectorKey, connectorKey);
                else
                {
                    App.TraceEditEvent(TraceEventType.Verbose, EditEventID.DuplicateConnector, "Duplicate connector found:  " + connectorKey);
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Two identity checks. First, no SegmentPoint object, and no Address object, may appear
        /// twice among all segment starts and ends of all connectors. Because each segment's start
        /// and end are collected separately, two segments that meet must each hold their own point
        /// object. Second, every segment in every cell must be the very same instance as some
        /// connector segment. The pairwise scan compares every collected point with every later
        /// one, so it grows with the square of twice the segment count.
        /// </summary>
        private bool ValidateUniqueFCEObjects()
        {
            int origEditTraceCount = LANTALOR.Net.Utilities.App.EditEventsTraceCount;
            List<SegmentPoint> segmentPointList = new List<SegmentPoint>();
            foreach (FCEConnector connector in _fceConnectors.Values)
            {
                foreach (Segment segment in connector)
                {
                    segmentPointList.Add(segment.Start);
                    segmentPointList.Add(segment.End);
                }
            }

            // j starts at i + 1, so each unordered pair is compared once and no point is compared
            // with itself.
            int i = 0, j = 0;
            for (; i < segmentPointList.Count; i++)
            {
                for (j = i + 1; j < segmentPointList.Count; j++)
                {
                    // Casting to object forces a reference comparison that ignores any overloaded
                    // ==, so equal-valued but distinct points pass; only one object appearing
                    // twice is traced. Each offending pair is traced, so an object used three
                    // times yields three events.
                    if ((object)segmentPointList[i] == (object)segmentPointList[j])
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.SharedSegPointsInFCEConnectors, "Shared SegmentPoint objects found in FCEConnectors collection.");
                    // The same reference test on the points' Address objects.
                    if ((object)segmentPointList[i].Address == (object)segmentPointList[j].Address)
                        LANTALOR.Net.Utilities.App.TraceEditEvent(TraceEventType.Verbose, EditEventID.SharedBlkAddrsInFCEConnectors, "Shared BlockAddress objects found in FCEConnectors collection.");
                }
            }
            for (int r = 0; r < FlowChartContainer.NumberOfRows; r++)
            {
                for (int c = 0; c < FlowChartContainer.NumberOfCols; c++)
                {
                    if (_cells[r, c] == null)
                        continue;
                    // The inner loops reassign the flag on each comparison and break out of both
                    // loops at the first identical instance, so it ends true only when a match was
                    // found for this segment.
                    bool exactInstanceFound = false;
                    foreach (Segment segment in _cells[r, c].Segments)
                    {
                        foreach (FCEConnector connector in _fceConnectors.Values)
                        {
                            foreach (Segment item in connector)
                            {
                                exactInstanceFound = ((object)segment == (object)item);
                                if (exactInstanceFound)
                                    break;
                            }
                            if (exactInstanceFound)
                                break;
                        }
                        if (!exactInstanceFound)
                        {
                            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.CellSegmentNotInFCEConnectors, "No matching FCEConnectors segment found for segment in Cell.");
                        }
                    }
                }
            }
            return origEditTraceCount == LANTALOR.Net.Utilities.App.EditEventsTraceCount;
        }

        /// <summary>
        /// Checks a connector given as a point list and appends a message to _errors for each
        /// problem found. It finds the source block at the first point and the destination block at
        /// the last point, then checks the source block's connections against both anchors. It then
        /// checks either the loopback form or that consecutive points lie in a line. The result is
        /// whether _errors is empty afterwards, so entries already in _errors before the call also
        /// make it return false.
        /// </summary>
        private bool ValidateFlowchartConnector(List<LANTALOR.Net.FlowWorks.ConnectorPoint> pointList)
        {
            if (pointList.Count < 2)
                _errors.Add("Connector must have at least two points");

            //get our source and destination blocks
            BlockAddress blockAddress = pointList[0].Address;
            // A point need not sit on a block's root row. When no block is registered at its
            // address, the search walks upward in the same column and takes the nearest block
            // above, keeping it only if the point lies within that block's height. The walk stops
            // at the first block found, so blocks further up are never considered.
            CBlockBase sourceBlock = _flowchart.BlockReferenceForAddress(blockAddress);
            if (sourceBlock == null)
            {
                BlockAddress tmpBlockAddress = new BlockAddress(blockAddress.Row - 1, blockAddress.Col);
                for (; tmpBlockAddress.Row >= 0; tmpBlockAddress.Row--)
                {
                    sourceBlock = _flowchart.BlockReferenceForAddress(tmpBlockAddress);
                    if (sourceBlock != null)	//validate the block's size to see if our point is indeed within its bounds
                    {
                        // Worked example for the source: the point is at row 7 and the block found
                        // is at row 5. With Height 3 the difference is 2, and 2 > 2 is false, so
                        // the block is kept because the point is on its last row. With Height 2, 2
                        // > 1 drops it.
                        if ((blockAddress.Row - tmpBlockAddress.Row) > (sourceBlock.Height - 1))
                            sourceBlock = null;
                        break;
                    }
                }
            }
            blockAddress = pointList[pointList.Count - 1].Address;
            CBlockBase destBlock = _flowchart.BlockReferenceForAddress(blockAddress);
            if (destBlock == null)
            {
                BlockAddress tmpBlockAddress = new BlockAddress(blockAddress.Row - 1, blockAddress.Col);
                for (; tmpBlockAddress.Row >= 0; tmpBlockAddress.Row--)
                {
                    destBlock = _flowchart.BlockReferenceForAddress(tmpBlockAddress);
                    if (destBlock != null)	//validate the block's size to see if our point is indeed within its bounds
                    {
                        // The destination uses >= instead of >. With the point at row 7 and a
                        // Height 3 block at row 5, 2 >= 2 drops the block, while a point at row 6
                        // (1 >= 2 false) keeps it. A point on the root row itself is found by the
                        // direct lookup without any height test.
                        if ((blockAddress.Row - tmpBlockAddress.Row) >= (destBlock.Height - 1))
                            destBlock = null;
                        break;
                    }
                }
            }
            // Anchor checks need both blocks, so they are skipped when either is missing; both
            // messages can be added in one call.
            if (sourceBlock == null || destBlock == null)
            {
                if (sourceBlock == null)
                {
                    _errors.Add("There is no source block in the first anchor's cell.");
                }
                if (destBlock == null)
                {
                    _errors.Add("There is no destination block in the last anchor's cell.");
                }
            }
            else
            {
                //we have our source and destination blocks, now check connections and anchors
                Connection conn;
                // Same mapping of start anchor to source connection as in
                // ValidateFCEConnectorsAgainstBlockConnections, but here the destination checks
                // are nested inside each case and go to _errors. Within a case, only the first
                // mismatch of the else-if chain is recorded.
                switch (pointList[0].Anchor)
                {
                    case Utilities.Anchor.BlockRight:
                    case Utilities.Anchor.BlockRightBottom:	//both of these mean the same thing here
                        conn = sourceBlock.Connections.Find(Connections.IsRightSideAnchorSource);
                        if (conn == null)
                            _errors.Add("Source block does not have a RightSide connection.");
                        else
                        {
                            if (conn.DestBlock == null)
                                _errors.Add("Connection's destination is null.");
                            else if (conn.DestBlock.Address != pointList[pointList.Count - 1].Address)
                                _errors.Add("Connection's destination address does not match connector's.");
                            else if (conn.DestAnchor != pointList[pointList.Count - 1].Anchor)
                                _errors.Add("Connection's destination anchor does not match connector's.");
                        }
                        break;
                    case Utilities.Anchor.BottomCenter:
                    case Utilities.Anchor.BlockBottom:	//both of these mean the same thing here
                        conn = sourceBlock.Connections.Find(Connections.IsBottomAnchorSource);
                        if (conn == null)
                            _errors.Add("Source block does not have a Bottom connection.");
                        else
                        {
                            if (conn.DestBlock == null)
                                _errors.Add("Connection's destination is null.");
                            else if (conn.DestBlock.Address != pointList[pointList.Count - 1].Address)
                                _errors.Add("Connection's destination address does not match connector's.");
                            else if (conn.DestAnchor != pointList[pointList.Count - 1].Anchor)
                                _errors.Add("Connection's destination anchor does not match connector's.");
                        }
                        break;
                    case Utilities.Anchor.BlockLeft:
                        conn = sourceBlock.Connections.Find(Connections.IsLeftSideAnchorSource);
                        if (conn == null)
                            _errors.Add("Source block does not have a LeftSide connection.");
                        else
                        {
                            if (conn.DestBlock == null)
                                _errors.Add("Connection's destination is null.");
                            else if (conn.DestBlock.Address != pointList[pointList.Count - 1].Address)
                                _errors.Add("Connection's destination address does not match connector's.");
                            else if (conn.DestAnchor != pointList[pointList.Count - 1].Anchor)
                                _errors.Add("Connection's destination anchor does not match connector's.");
                        }
                        break;
                    default:
                        _errors.Add("Invalid source block anchor.");
                        break;
                }

                // Only BlockTop and BlockLeft are accepted for the last point; the lookup again
                // searches the source block's connections.
                switch (pointList[pointList.Count - 1].Anchor)
                {
                    case Utilities.Anchor.BlockTop:
                        conn = sourceBlock.Connections.Find(Connections.IsTopAnchorDestination);
                        if (conn == null)
                            _errors.Add("Source block does not connect to the destination block's Top anchor.");
                        break;
                    case Utilities.Anchor.BlockLeft:
                        conn = sourceBlock.Connections.Find(Connections.IsLeftSideAnchorDestination);
                        if (conn == null)
                            _errors.Add("Source block does not connect to the destination block's LeftSide anchor.");
                        break;
                    default:
                        _errors.Add("Invalid destination block anchor.");
                        break;
                }
            }
            // A two-point list with either point typed LoopBack is checked as a loopback. It
            // requires the first point to be LoopBack at BlockRight, the second to be LoopBack at
            // BlockTop, and both to share one address. The else-if chain records only the first
            // failure, and loopbacks skip the straight-line test below.
            if (pointList.Count == 2 && (pointList[0].Type == LineType.LoopBack || pointList[1].Type == LineType.LoopBack))
            {
                if (pointList[0].Type != LineType.LoopBack)
                    _errors.Add("First point in loopback connector it not of LineType.LoopBack.");
                else if (pointList[0].Anchor != Utilities.Anchor.BlockRight)
                    _errors.Add("First point in loopback connector not anchored at BlockRightSide.");
                else if (pointList[1].Type != LineType.LoopBack)
                    _errors.Add("Second point in loopback connector it not of LineType.LoopBack.");
                else if (pointList[1].Anchor != Utilities.Anchor.BlockTop)
                    _errors.Add("Second point in loopback connector anchored at BlockTop.");
                else if (pointList[0].Address != pointList[1].Address)
                    _errors.Add("Loopback connector does not start and end in the same cell.");
            }
            else
            {
                // Each consecutive pair is measured, so three points give two checks.
                // Directions.None is reported as the points not being in a line, and a Segments
                // count of 0 as the points coinciding.
                for (int i = 0; i < pointList.Count - 1; i++)
                {
                    Measurement measure = FCEUtil.MeasureDistance(pointList[i].Address, pointList[i].Anchor, pointList[i + 1].Address, pointList[i + 1].Anchor);
                    if (measure.Direction == Directions.None)
                        _errors.Add("Consecutive anchors are not in a line.");
                    else if (measure.Segments == 0)
                        _errors.Add("Consecutive anchor are the same point.");
                }
            }

            // The result counts every entry in _errors, not just those added by this call, so a
            // caller wanting a per-connector answer must clear _errors first.
            return (_errors.Count == 0);
        }

        #endregion // Implemented Methods


        #region Patches

        /// <summary>
        /// Runs when a flowchart is opened. It looks for block connections that have a destination
        /// block but a DestAnchor of None, and for each one finds connectors starting at the
        /// block's address with the connection's source anchor and ending at the destination
        /// block's address. It rewrites the connection through UpdateConnection, taking the
        /// destination anchor from the connector's last segment end. Every repair adds a line to
        /// msg and shows a dialog.
        /// </summary>
        private void TemporaryPatchToCleanUpConnectionConnectorLinkagesOnOpen()
        {
            StringBuilder msg = new StringBuilder();
            foreach (CBlockBase block in _flowchart.BlockList)
            {
                if (block.Deleted)
                    continue;
                foreach (Connection blockConnection in block.Connections)
                {
                    if (blockConnection.DestBlock != null && blockConnection.DestAnchor == Utilities.Anchor.None)
                    {
                        foreach (KeyValuePair<int, FCEConnector> connectorPair in _fceConnectors)
                        {
                            List<Segment> connectorSegments = connectorPair.Value;

                            // Three conditions must match: start address, start anchor and end
                            // address. The end anchor is not compared because it is the missing
                            // value being recovered.
                            if (connectorSegments[0].Start.Address == block.Address && connectorSegments[0].Start.Anchor == blockConnection.SourceAnchor
                                && connectorSegments[connectorSegments.Count - 1].End.Address == blockConnection.DestBlock.Address)
                            {
                                block.UpdateConnection(blockConnection.Type, blockConnection.DestBlock, blockConnection.SourceAnchor, connectorSegments[connectorSegments.Count - 1].End.Anchor);

                                // Any source anchor other than BlockRight is reported as a bottom
                                // connection. The cell is shown as App.ColumnNames[col] followed
                                // by the row plus App.FirstRow, turning the zero-based row into
                                // the displayed row number.
                                if (blockConnection.SourceAnchor == Utilities.Anchor.BlockRight)
                                    msg.Append(string.Format("The block @ {0}{1} was found to have a broken right side connection/connector linkage and was repaired", App.ColumnNames[block.Address.Col], block.Address.Row + App.FirstRow));
                                else
                                    msg.Append(string.Format("The block @ {0}{1} was found to have a broken bottom connection/connector linkage and was repaired", App.ColumnNames[block.Address.Col], block.Address.Row + App.FirstRow));
                                msg.Append(Environment.NewLine);
                                // msg is never cleared, so each dialog lists this repair and every
                                // earlier one from the same pass.
                                MessageBox.Show(msg.ToString(), "Beta Advisory", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }
                }
            }
        }

        #endregion // Patches

        #region Implemented Interface Features

        // venue is a flowchart
        internal override bool ChangesMade
        {
            get
            {
                // With no flowchart loaded there is nothing to save, so false; otherwise the
                // flowchart's own ChangesMade flag is returned.
                if (_flowchart != null)
                    return _flowchart.ChangesMade;
                return false;
            }
        }

        /// <summary>
        /// Plain read and write access to the _closeOption field, with no validation.
        /// </summary>
        internal override CloseOptions CloseOption { get => _closeOption; set => _closeOption = value; }
        public bool DeferFlowChartRepaint { get; set; }
        #endregion

    }
}
