/*
 * Manages what the flowchart editor has selected and deletes that selection, with some
 * product-specific hooks for menu text, block fill colour and creating blocks and notes. All
 * selection state lives in the shared _selection object: block addresses (including empty cells),
 * connector IDs, note IDs, rows, columns, and AffectedCells, the cells that need repainting.
 * Selection_AddCell, Selection_AddConnector, Selection_AddNote, Selection_AddRow and
 * Selection_AddColumn create AffectedCells when it is missing. Selection_AddCell passes cells
 * holding blocks to Selection_AddBlock and then Selection_AddRootBlock, which add to AffectedCells
 * without creating it, so they rely on that earlier step. Selection_Delete first drops permanent
 * blocks, rejects partial do-loop connectors and records undo steps. It then detaches connections,
 * deletes connectors, blocks and notes, and replaces _selection with a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    sealed partial class FrmFlowChartEditor : FrmLogicEditorBase
    {
        /// <summary>
        /// Clears the selection without painting, resets the drag mode and disables Cut, Copy,
        /// Expression and Properties, then invalidates the viewport once so every old highlight is
        /// redrawn in one pass.
        /// </summary>
        internal override void Selection_Clear()
        {
            Selection_ClearNoRepaint();
            _mouse.DragMode = ObjectDragModes.None;
            EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);
            this.mnuEditExpression.Enabled = false;
            this.mnuEditProperties.Enabled = false;
            Invalidate(RedrawModes.ViewPort);
        }

        /// <summary>
        /// Expands a cell to its root block, because a block can span several rows and any of its
        /// cells may be clicked. Loop partners come along: a do-loop pulls in its LoopEndBlock, and
        /// a two-destination block tied to a do-loop pulls in that do-loop. Both get the same
        /// bToggle, so a pair is selected or unselected together.
        /// </summary>
        private void Selection_AddBlock(BlockAddress cellAddress, Boolean bToggle)
        {
            App.DebugAssert((this._cells[cellAddress] != null), "_Cells[cellAddress] != null", 60);
            App.DebugAssert((this._cells[cellAddress].Block != null), "_Cells[cellAddress].Block != null", 61);
            CBlockBase RootBlock = _cells[cellAddress].RootBlock;
            Selection_AddRootBlock(RootBlock, bToggle);

            // On add a DoLoopBlock, we add the LoopEnd Block along with it...
            // Add LoopEnd Block if there is one too...
            CDoLoopBlock DoLoopBlock = RootBlock as CDoLoopBlock;
            if (DoLoopBlock != null)
                Selection_AddRootBlock(DoLoopBlock.LoopEndBlock, bToggle);
            else
            {
                CTwoDestinationBlock TwoDestinationBlock = RootBlock as CTwoDestinationBlock;
                if (TwoDestinationBlock != null)
                {
                    if (TwoDestinationBlock.DoLoopBlock != null)
                        Selection_AddRootBlock(TwoDestinationBlock.DoLoopBlock, bToggle);
                }
            }
        }

        /// <summary>
        /// Adds or toggles one root block, then adds or toggles every connector that starts or ends
        /// in any row the block covers. It also sets the Expression and Properties menu state from
        /// the resulting selection and restores the default cursor.
        /// </summary>
        private void Selection_AddRootBlock(CBlockBase rootBlock, Boolean bToggle)
        {
            // Verify this is a root block...
            App.DebugAssert(rootBlock != null, "rootBlock != null", 87);

            // The root address is the block's top cell; the rows below it are reached through
            // Height in the connector scan.
            BlockAddress cellAddress = rootBlock.Address;

            // REMOVED FROM SELECTION OPERATION...
            if (!IsSelectable(rootBlock.Type))
                return;

            // ADD TO CELLS NEEDING REPAINT...
            _selection.AffectedCells.Add(cellAddress);

            // ADD TO SELECTION OPERATION...
            if (bToggle && _selection.HasBlock(cellAddress))
            {
                _selection.BlockAddresses.Remove(cellAddress);
            }
            else if (!_selection.HasBlock(cellAddress))
            {
                _selection.BlockAddresses.Add(cellAddress);
            }

            // ADD CONNECTIONS TO SELECTION OPERATION
            for (int row = 0; row < rootBlock.Height; row++)
            {
                Cell Cell = _cells[cellAddress.Row + row, cellAddress.Col];

                foreach (Segment segment in Cell.Segments)
                {
                    // Only segments whose start or end point is an origin or end marker at this
                    // very cell count. Segments that merely pass through the cell belong to other
                    // blocks' connectors and are skipped.
                    if (
                        ((segment.Start.Origin || segment.Start.End) && segment.Start.Address == Cell.Address) ||
                        ((segment.End.Origin || segment.End.End) && segment.End.Address == Cell.Address)
                        )
                    {
                        Int32 connectorID = segment.ConnectorID;

                        // ADD TO CELLS NEEDING REPAINT...
                        _selection.AffectedCells.Add(_fceConnectors[connectorID]);

                        // ADD TO SELECTION OPERATION...
                        if (bToggle && _selection.ConnectorIDs.Contains(connectorID))
                        {
                            // Only remove the selected connector if neither the start nor end
                            // cells of the connector are selected...
                            if (!_selection.HasBlock(_fceConnectors[connectorID][0].Start.Address) && !_selection.HasBlock(_fceConnectors[connectorID][_fceConnectors[connectorID].Count - 1].End.Address))
                            {
                                _selection.ConnectorIDs.Remove(connectorID);
                            }
                            
                        }
                        else if (!_selection.ConnectorIDs.Contains(connectorID))
                        {
                            _selection.ConnectorIDs.Add(connectorID);
                        }
                    }
                }
            }

            EditMenuItemEnable(true, EditMenuItems.Cut | EditMenuItems.Copy);

            // Expression and Properties editing needs exactly one selected address that holds a
            // block. _editBlockAddress receives a new BlockAddress built from that address for
            // those commands.
            if (_selection.BlockAddresses.Count == 1 && _cells.ContainsBlock(_selection.BlockAddresses[0]))
            {
                _editBlockAddress = new BlockAddress(_selection.BlockAddresses[0]);
                this.mnuEditExpression.Enabled = true;
                this.mnuEditProperties.Enabled = true;
            }
            else
            {
                this.mnuEditExpression.Enabled = false;
                this.mnuEditProperties.Enabled = false;
            }
            // Restores the cursor that Selection_AddCell switched to a wait cursor before calling
            // into the block path.
            this.Cursor = Cursors.Default;
            _cursorType = CursorTypes.Default;
        }

        /// <summary>
        /// Enable and Begin blocks can never be selected; every other type can. Freeze and Return
        /// are selectable here but are filtered out later by Selection_RemovePermanentBlocks.
        /// </summary>
        private static bool IsSelectable(BlockType blockType)
        {
            switch (blockType)
            {
                case BlockType.Enable:
                case BlockType.Begin:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Entry point for selecting one cell; bToggle decides whether an already-selected item is
        /// removed. A cell with no block and no note still has its address selected, so empty cells
        /// can be part of a range. Otherwise blocks go through Selection_AddBlock and each note in
        /// the cell is added or toggled by its ID.
        /// </summary>
        private void Selection_AddCell(BlockAddress cellAddress, Boolean bToggle)
        {
            this.Cursor = Cursors.WaitCursor;
            if (_selection.AffectedCells == null)
            {
                _selection.AffectedCells = new RedrawCellList(this);
            }

            // All three tests must hold for the cell to be treated as empty; a cell holding only a
            // note takes the else branch.
            if (_cells.IsEmpty(cellAddress) && !_cells.ContainsBlock(cellAddress) && !_cells.ContainsNote(cellAddress))
            {
                // ADD TO CELLS NEEDING REPAINT...
                _selection.AffectedCells.Add(cellAddress);

                // ADD TO SELECTION OPERATION...
                if (bToggle && _selection.HasBlock(cellAddress))
                {
                    _selection.BlockAddresses.Remove(cellAddress);
                }
                else if (!_selection.HasBlock(cellAddress))
                {
                    _selection.BlockAddresses.Add(cellAddress);
                }

                EditMenuItemEnable(true, EditMenuItems.Cut | EditMenuItems.Copy);

                this.Cursor = Cursors.Default;
                _cursorType = CursorTypes.Default;
            }
            else
            {
                if (_cells.ContainsBlock(cellAddress))
                    Selection_AddBlock(cellAddress, bToggle);

                // Notes is keyed by note ID, so every note in the cell is toggled or added on its
                // own; a cell with no notes adds nothing here.
                foreach (Int64 noteID in _cells[cellAddress].Notes.Keys)
                {
                    if (bToggle && _selection.NoteIDs.Contains(noteID))
                    {
                        _selection.NoteIDs.Remove(noteID);
                    }
                    else if (!_selection.NoteIDs.Contains(noteID))
                    {
                        _selection.NoteIDs.Add(noteID);
                    }
                }

                EditMenuItemEnable(true, EditMenuItems.Cut | EditMenuItems.Copy);
            }
        }

    /// <summary>
    /// Reads the Control key from the _keyDown table. Row, column and range selection pass it as
    /// the toggle flag, so Ctrl-clicking toggles instead of adding.
    /// </summary>
    private bool IsControlKeyDown
        {
            get { return _keyDown[_key.Control]; }
        }

        /// <summary>
        /// Adds one connector, reading the Control key state directly instead of taking a toggle
        /// parameter. Unlike Selection_AddRootBlock, a Ctrl removal here does not check whether the
        /// connector's end blocks are selected.
        /// </summary>
        private void Selection_AddConnector(Int32 connectorID)
        {
            if (_selection.AffectedCells == null)
                _selection.AffectedCells = new RedrawCellList(this);

            // ADD TO CELLS NEEDING REPAINT...
            _selection.AffectedCells.Add(_fceConnectors[connectorID]);

            // ADD TO SELECTION OPERATION...
            if (_keyDown[_key.Control] && _selection.ConnectorIDs.Contains(connectorID))
                _selection.ConnectorIDs.Remove(connectorID);
            else if (!_selection.ConnectorIDs.Contains(connectorID))
                _selection.ConnectorIDs.Add(connectorID);

            EditMenuItemEnable(true, EditMenuItems.Cut | EditMenuItems.Copy);
        }

        /// <summary>
        /// Adds or toggles a note by ID. An ID that FindNote does not resolve returns before the
        /// selection or menus change, though AffectedCells may already have been created.
        /// </summary>
        private void Selection_AddNote(long noteID)
        {
            if (_selection.AffectedCells == null)
                _selection.AffectedCells = new RedrawCellList(this);

            CNote Note = _flowchart.FindNote(noteID);
            if (Note == null)
                return;

            // ADD TO CELLS NEEDING REPAINT...
            _selection.AffectedCells.Add(Note.Address);

            // ADD TO SELECTION OPERATION...
            if (_keyDown[_key.Control] && _selection.NoteIDs.Contains(noteID))
                _selection.NoteIDs.Remove(noteID);
            else if (!_selection.NoteIDs.Contains(noteID))
                _selection.NoteIDs.Add(noteID);

            EditMenuItemEnable(true, EditMenuItems.Cut | EditMenuItems.Copy);
        }

        /// <summary>
        /// Records the column once in Columns, then sends each of the NumberOfRows cells in that
        /// column through Selection_AddCell, toggling when Ctrl is held.
        /// </summary>
        private void Selection_AddColumn(Int32 Column)
        {
            if (_selection.AffectedCells == null)
                _selection.AffectedCells = new RedrawCellList(this);

            if (!_selection.Columns.Contains(Column))
                _selection.Columns.Add(Column);

            for (int Row = 0; Row < FlowChartContainer.NumberOfRows; Row++)
                Selection_AddCell(new BlockAddress(Row, Column), IsControlKeyDown);
        }

        /// <summary>
        /// Records the row once in Rows, then sends each of the NumberOfCols cells in that row
        /// through Selection_AddCell, toggling when Ctrl is held.
        /// </summary>
        private void Selection_AddRow(Int32 row)
        {
            if (_selection.AffectedCells == null)
                _selection.AffectedCells = new RedrawCellList(this);

            if (!_selection.Rows.Contains(row))
                _selection.Rows.Add(row);

            for (int Col = 0; Col < FlowChartContainer.NumberOfCols; Col++)
                Selection_AddCell(new BlockAddress(row, Col), IsControlKeyDown);
        }

        /// <summary>
        /// Looks for a selected Enable, Freeze, Begin or Return block and handles only the first
        /// one found. The user sees the message formatted with that block's name and chooses OK or
        /// Cancel. Cancel clears the paste buffer and returns false so the caller aborts. OK
        /// removes that block from the selection, drops connectors leading into it from unselected
        /// blocks, serializes the reduced selection and redraws the cell. The result is true when
        /// the user pressed OK or when no such block is selected.
        /// </summary>
        private Boolean Selection_RemovePermanentBlocks(string message)
        {
            Boolean bSelectedStart = true;
            for ( int blockAddressIndex = 0; blockAddressIndex < _selection.BlockAddresses.Count; blockAddressIndex++ )
            {
                BlockAddress blockAddress = _selection.BlockAddresses[blockAddressIndex];
                // Empty-cell addresses and cells without a block cannot be permanent blocks, so
                // they are passed over.
                if (_cells[blockAddress] == null || _cells[blockAddress].Block == null)
                    continue;

                // Any block type other than these four is not permanent, so the scan moves on to
                // the next address.
                if ((_cells[blockAddress].Block.Type != BlockType.Enable &&
                    _cells[blockAddress].Block.Type != BlockType.Freeze &&
                    _cells[blockAddress].Block.Type != BlockType.Begin) && _cells[blockAddress].Block.Type != BlockType.Return)
                    continue;

                DialogResult result = MessageBox.Show(
                    App.RichTextFormat(String.Format(message, App.BlockNames[_cells[blockAddress].Block.Type])),
                    FlowChart_Resources.MsgBox_ActionIncomplete,
                    MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                {
                    _project.PasteBuffer.Clear();
                    bSelectedStart = false;
                    break;
                }

                // Removing at the loop index is harmless because the loop breaks right after this
                // block is handled.
                _selection.BlockAddresses.RemoveAt(blockAddressIndex);

                for (int connectorIndex = 0; connectorIndex < _selection.ConnectorIDs.Count; connectorIndex++)
                {
                    Int32 connectorId = _selection.ConnectorIDs[connectorIndex];
                    if (!_fceConnectors.ContainsKey(connectorId))
                    {
                        continue;
                    }

                    // A connector is dropped only if its last segment ends in the removed block
                    // and its first segment starts outside the selection. A connector whose start
                    // block is also selected is kept.
                    if (_fceConnectors[connectorId].LastSegmentPoint.Address == blockAddress &&
                        !_selection.BlockAddresses.Contains(_fceConnectors[connectorId].FirstSegmentPoint.Address))
                    {
                        // Entries are marked with -1 instead of removed so the indices stay valid
                        // during the loop; the RemoveAll below drops the marked entries.
                        _selection.ConnectorIDs[connectorIndex] = -1;
                    }
                }

                //Remove selected connectors that lead into the permanent block ...
                _selection.ConnectorIDs.RemoveAll(id => id == -1);

                // Called after the selection has been reduced, so it works from the set without
                // the permanent block.
                CCP_SerializeSelection();
                
                RedrawCell(blockAddress);
                break;
            }
            return bSelectedStart;
        }
        /// <summary>
        /// Deletes the whole selection. opType Move skips the permanent-block check, recordDeletion
        /// allows an undo operation to be started, and validateAfterDelete runs flowchart
        /// validation at the end. Order matters: undo steps are recorded from connection state
        /// before it changes, connections are detached before connectors are deleted, and blocks
        /// are removed before dangling links are cleared.
        /// </summary>
        private void Selection_Delete(EditOpTypes opType, Boolean recordDeletion, Boolean validateAfterDelete)
        {
            App.TraceEditEvent(TraceEventType.Verbose, EditEventID.DeleteEvent, "Selection_Delete in flowchart '"+ _flowchart.Name +"'!");
            App.IndentEditEventsTrace();

            // Only non-move operations ask about permanent blocks. A cancel there returns before
            // the undo operation starts, so nothing is recorded.
            if (opType != EditOpTypes.Move)
            {
                // Now make sure ok to delete the blocks in the selection?
                if (!Selection_RemovePermanentBlocks(FlowChart_Resources.Error_Delete_SelectionHasPermanentBlock))
                {
                    // If not ok to delete blocks, then cancel the whole process, by return out now.
                    return;
                }
            }

            // A do-loop connector may only be deleted together with both of its blocks.
            foreach (Int32 connectorID in _selection.ConnectorIDs)
            {
                if (!_fceConnectors.ContainsKey(connectorID))
                    continue;

                // Example: a do-loop connector is selected together with its start block but not
                // its end block. The warning is shown and the method returns before anything is
                // recorded or deleted.
                FCEConnector loopConnector = _fceConnectors[connectorID];
                if (loopConnector[0].Type == LineType.DoLoop &&
                    (!_selection.BlockAddresses.Contains(loopConnector.StartCellAddress) || !_selection.BlockAddresses.Contains(loopConnector.EndCellAddress)))
                {
                    MessageBox.Show(FlowChart_Resources.Error_DoLoopConnectorCannotBeDeleted,
                        FlowChart_Resources.MsgBox_ActionIncomplete,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
            }

            // Determine the full set of blocks and connectors that make up the Canvas being deleted...
            RedrawCellList cellsToUpdate = new RedrawCellList(this);

            // Built now, while connectors and notes can still be found by ID. Later only the
            // selected block addresses in it are used to clear cell blocks.
            foreach (BlockAddress cellAddress in _selection.BlockAddresses)
            {
                cellsToUpdate.Add(cellAddress);
            }

            foreach (Int32 connectorID in _selection.ConnectorIDs)
            {
                if (_fceConnectors.ContainsKey(connectorID))
                    cellsToUpdate.Add(_fceConnectors[connectorID]);
            }

            foreach (Int64 noteID in _selection.NoteIDs)
            {
                cellsToUpdate.Add(_flowchart.FindNote(noteID));
            }

            // BEGIN UNDO OPERATION
            Boolean bStarted = false;
            // An undo operation is started only when recording is requested and the recorder is
            // idle. The Record calls below run whether or not bStarted is true.
            if (recordDeletion && _recorder.State == RecorderStates.Stopped)
            {
                // The undo label follows the counts. Example: one block only gives
                // UnDo_Item_Block, three connectors and nothing else give UnDo_Item_Connectors,
                // and a mix of kinds keeps the generic UnDo_Item_Selection.
                String operationPostFix = FlowChart_Resources.UnDo_Item_Selection;
                     if (_selection.BlockAddresses.Count == 1  && _selection.ConnectorIDs.Count == 0 && _selection.NoteIDs.Count == 0) operationPostFix = FlowChart_Resources.UnDo_Item_Block;
                else if (_selection.BlockAddresses.Count >  1  && _selection.ConnectorIDs.Count == 0 && _selection.NoteIDs.Count == 0) operationPostFix = FlowChart_Resources.UnDo_Item_Blocks;
                else if (_selection.BlockAddresses.Count == 0  && _selection.ConnectorIDs.Count == 1 && _selection.NoteIDs.Count == 0) operationPostFix = FlowChart_Resources.UnDo_Item_Connector;
                else if (_selection.BlockAddresses.Count == 0  && _selection.ConnectorIDs.Count >  1 && _selection.NoteIDs.Count == 0) operationPostFix = FlowChart_Resources.UnDo_Item_Connectors;
                else if (_selection.BlockAddresses.Count == 0  && _selection.ConnectorIDs.Count == 0 && _selection.NoteIDs.Count == 1) operationPostFix = FlowChart_Resources.UnDo_Item_Note;
                else if (_selection.BlockAddresses.Count == 0  && _selection.ConnectorIDs.Count == 0 && _selection.NoteIDs.Count >  1) operationPostFix = FlowChart_Resources.UnDo_Item_Notes;

                _recorder.Start(RecorderOperationTypes.Delete, operationPostFix);
                bStarted = true;
            }


            FCEConnector connector;
            BlockAddress sourceAddress;
            CBlockBase sourceRootBlock;
            Connection sourceConnection;
            // For each connector, records its deletion and then the source block's connection at
            // the connector's first anchor before that connection is changed below. The start cell
            // is mapped to its root cell because it may be a lower row of a tall block.
            foreach (Int32 connectorId   in _selection.ConnectorIDs)
            {
                _recorder.RecordConnectorStep(RecorderStepActions.Delete, connectorId, false);

                connector = _fceConnectors[connectorId];
                sourceAddress = _cells[connector.StartCellAddress].RootCellAddress;
                sourceRootBlock = _flowchart.BlockReferenceForAddress(sourceAddress);
                sourceConnection = sourceRootBlock.Connections.FindConnection(connector.FirstSegmentPoint.Anchor);

                _recorder.RecordConnectionStep(RecorderStepActions.Change, sourceRootBlock, sourceConnection);
            }

            for (int row = 0; row < FlowChartContainer.NumberOfRows; row++)
            {
                for (int col = 0; col < FlowChartContainer.NumberOfCols; col++)
                {
                    if (!_cells.ContainsRootBlock(row, col))
                    {
                        // This saves the state of connectors of blocks connected to a connector that we are about to delete.
                        // If one of the blocks, connected to one of the deleted connectors is NOT part of the current
                        // selection, then that block's connections needs to be reset after being deleted...
                        // This deleted connector will free up another anchor to connect to on the other block.
                        continue;
                    }

                    // For a selected block, each connection whose destination anchor is already
                    // None is recorded as deleted. For an unselected block, only such connections
                    // that point into a selected block are recorded.
                    CBlockBase block = _cells[row, col].Block;
                    if (_selection.HasBlock(block.Address))
                    {
                        foreach (Connection connection in block.Connections)
                        {
                            if (connection.DestAnchor == Utilities.Anchor.None)
                                _recorder.RecordConnectionStep(RecorderStepActions.Delete, block, connection);
                        }
                    }
                    else
                    {
                        foreach (Connection connection in block.Connections)
                            if (connection.DestBlock != null && _selection.HasBlock(connection.DestBlock.Address))
                            {
                                if (connection.DestAnchor == Utilities.Anchor.None)
                                    _recorder.RecordConnectionStep(RecorderStepActions.Delete, block, connection);
                            }
                    }
                }
            }

            // Detaches each connector's source. When the end block is selected and will be
            // deleted, the source connection loses its destination. When the end block survives,
            // the destination block is kept and only the destination anchor is reset to None.
            foreach (Int32 connectorId in _selection.ConnectorIDs)
            {
                Boolean bEndSelected = _selection.HasBlock(_fceConnectors[connectorId].EndCellAddress);

                if (bEndSelected)
                {
                    CBlockBase sourceBlock = _cells[_fceConnectors[connectorId].StartCellAddress].Block;
                    if (sourceBlock is COneDestinationBlock)
                    {
                        // A one-destination block has a single Out connection at BottomCenter,
                        // which is cleared outright.
                        sourceBlock.UpdateConnection(ConnectionType.Out, null, Utilities.Anchor.BottomCenter, Utilities.Anchor.None);
                    }
                    else if (sourceBlock is CTwoDestinationBlock)
                    {
                        // A two-destination block has two outgoing connections, so the one whose
                        // source anchor matches the connector's first point is the one cleared.
                        Anchor startAnchorType = _fceConnectors[connectorId][0].Start.Anchor;
                        Connection connection = sourceBlock.Connections.Find(
                            o => o.SourceAnchor == startAnchorType);

                        sourceBlock.UpdateConnection(connection.Type, null, connection.SourceAnchor, Utilities.Anchor.None);
                    }
                }
                else
                {
                    CBlockBase sourceBlock = _cells[_fceConnectors[connectorId][0].Start.Address].Block;
                    if (sourceBlock is COneDestinationBlock)
                    {
                        Connection connection = sourceBlock.Connections.Find(Connections.IsOutConnection);
                        sourceBlock.UpdateConnection(ConnectionType.Out, connection.DestBlock, Utilities.Anchor.BottomCenter, Utilities.Anchor.None);
                    }
                    else if (sourceBlock is CTwoDestinationBlock)
                    {
                        Connection connection = null;

                        // BottomCenter maps to the bottom-anchored connection. BlockRight and
                        // BlockRightBottom both map to the right-side one.
                        switch (_fceConnectors[connectorId][0].Start.Anchor)
                        {
                            case Utilities.Anchor.BottomCenter:
                                connection = sourceBlock.Connections.Find(Connections.IsBottomAnchorSource);
                                break;
                            case Utilities.Anchor.BlockRight:
                            case Utilities.Anchor.BlockRightBottom:
                                connection = sourceBlock.Connections.Find(Connections.IsRightSideAnchorSource);
                                break;
                        }

                        // The connection found by anchor decides which branch is rewritten. A Yes
                        // connection is updated from the IsYes connection's own destination and
                        // source anchor, and a No connection from the IsNo one, each with
                        // destination anchor None.
                        switch (connection.Type)
                        {
                            case ConnectionType.Yes:
                                Connection ElseConnection = sourceBlock.Connections.Find(Connections.IsYes);
                                sourceBlock.UpdateConnection(ConnectionType.Yes, ElseConnection.DestBlock, ElseConnection.SourceAnchor, Utilities.Anchor.None);
                                break;
                            case ConnectionType.No:
                                Connection ThenConnection = sourceBlock.Connections.Find(Connections.IsNo);
                                sourceBlock.UpdateConnection(ConnectionType.No, ThenConnection.DestBlock, ThenConnection.SourceAnchor, Utilities.Anchor.None);
                                break;
                        }
                    }
                }
            }

            // DELETE ALL COMPLETED CONNECTORS...
            foreach (Int32 connectorId in _selection.ConnectorIDs)
                _fceConnectors.DeleteConnector(_cells, connectorId);

            // Delete all selected blocks.
            foreach (BlockAddress blockAddress in _selection.BlockAddresses)
            {
                // Empty-cell addresses are skipped. The block is recorded before DeleteBlock so
                // undo holds it, and the cell's inside and outside text is cleared with it.
                if (_cells.ContainsBlock(blockAddress))
                {
                    _recorder.RecordBlockStep(RecorderStepActions.Delete, _cells[blockAddress].Block);

                    CBlockBase block = _flowchart.BlockReferenceForAddress(blockAddress);
                    _flowchart.DeleteBlock(block);

                    _cells[blockAddress].InsideText.Clear();
                    _cells[blockAddress].OutsideText.Clear();

                    App.FV_PaintTrace.TraceEvent(TraceEventType.Verbose, 20, String.Format(
                        "Block in Cell [{0},{1}] Deleted", blockAddress.Row, blockAddress.Col));
                }
            }

            // Sweeps every block that is not flagged Deleted and clears any connection still
            // pointing at a Deleted block. This catches links that had no selected connector, for
            // example a connection into a deleted block whose connector was not selected.
            for (Int32 row = 0; row < FlowChartContainer.NumberOfRows; row++)
            {
                for (Int32 col = 0; col < FlowChartContainer.NumberOfCols; col++)
                {
                    if (_cells.ContainsBlock(row, col) && !_cells[row, col].Block.Deleted)
                    {
                        CBlockBase block = _cells[row, col].Block;
                        if (block is COneDestinationBlock)
                        {
                            Connection connection = block.Connections.Find(Connections.IsOutConnection);
                            if (connection.DestBlock != null && connection.DestBlock.Deleted)
                            {
                                block.UpdateConnection(ConnectionType.Out, null, Utilities.Anchor.BottomCenter, Utilities.Anchor.None);
                            }
                        }
                        else if (block is CTwoDestinationBlock)
                        {
                            Connection ThenConnection = block.Connections.Find(Connections.IsNo);
                            Connection ElseConnection = block.Connections.Find(Connections.IsYes);
                            if (ThenConnection.DestBlock != null && ThenConnection.DestBlock.Deleted)
                            {
                                block.UpdateConnection(ConnectionType.No, null);
                            }

                            if (ElseConnection.DestBlock != null && ElseConnection.DestBlock.Deleted)
                            {
                                block.UpdateConnection(ConnectionType.Yes, null);
                            }
                        }
                    }
                }
            }

            // Delete all selected notes...
            foreach (Int64 noteId in _selection.NoteIDs)
            {
                // The note is fetched before DeleteNote so its data can be recorded and its
                // address used to remove it from that cell's Notes map.
                CNote note = _flowchart.FindNote(noteId);
                _recorder.RecordNoteStep(RecorderStepActions.Delete, noteId, note);
                
                _flowchart.DeleteNote(noteId);

                _cells[note.Address].Notes.Remove(noteId);
            }

            // END UNDO OPERATION
            if (bStarted)
            {
                _recorder.Stop();
            }

            // Clear the blocks of the selected cells.
            foreach (BlockAddress cellAddress in cellsToUpdate)
            {
                // cellsToUpdate also holds connector and note cells; HasBlock limits the clearing
                // to selected addresses, and the Block check skips empty cells.
                if (_selection.HasBlock(cellAddress) &&
                    !_cells.IsEmpty(cellAddress) && _cells[cellAddress].Block != null)
                {
                    DeleteCellBlock(cellAddress);
                }
            }

            // Runs after connectors are deleted, so corners and hop-overs are rebuilt from the
            // connectors that remain.
            ResetCornersAndHopOvers();

            // CLEAR THE SELECTION LIST...
            _selection = new Selections();
            EditMenuItemEnable(false, EditMenuItems.Cut | EditMenuItems.Copy);
            this.mnuEditExpression.Enabled = false;
            this.mnuEditProperties.Enabled = false;

            // REPAINT ALL INVALIDATED CELLS...
            Invalidate(RedrawModes.ViewPort);

            if (validateAfterDelete)
                ValidateFlowchartEditorState(_errors);

            App.UnIndentEditEventsTrace();

            // Checked against the freshly created selection, after the deleted blocks are gone.
            if (_mouse.InsideBlock)
                if (!_selection.HasBlock(new BlockAddress(_mouse.Row, _mouse.Col)))
                    _mouse.InsideBlock = false;
        }

        /// <summary>
        /// True when any address, connector or note is selected; a selected empty cell also counts.
        /// </summary>
        private Boolean Selection_ItemsSelected
        {
            get
            {
                return (_selection.BlockAddresses.Count > 0 ||
                    _selection.ConnectorIDs.Count > 0 ||
                    _selection.NoteIDs.Count > 0);
            }
        }

        /// <summary>
        /// Stricter than Selection_ItemsSelected: true only when at least one selected address
        /// still holds an actual block.
        /// </summary>
        private Boolean Selection_BlocksSelected
        {
            get
            {
                if (_selection.BlockAddresses.Count == 0)
                    return false;

                foreach (BlockAddress blockAddress in _selection.BlockAddresses)
                {
                    if (!_cells.IsEmpty(blockAddress) && _cells[blockAddress].Block != null)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Passes every segment in the cell to Selection_AddConnector, including segments of
        /// connectors that only pass through. A connector with several segments in the cell is
        /// passed once per segment.
        /// </summary>
        private void Selection_AddCellConnectors(BlockAddress address)
        {
            if (_cells[address] != null  && _cells[address].Segments != null)
                for (int j = 0; j < _cells[address].Segments.Count; j++)
                {
                    Selection_AddConnector(_cells[address].Segments[j].ConnectorID);
                }
        }

        /// <summary>
        /// Selects every cell from minColumn to the last column in every row, together with the
        /// connectors in those cells. Example: minColumn 3 covers columns 3 through NumberOfCols -
        /// 1.
        /// </summary>
        private void Selection_RightmostCells(Int32 minColumn)
        {
            // All columns and rows from the an arbitrary column to the end...
            for (int row = 0; row < FlowChartContainer.NumberOfRows; row++)
                for (int col = minColumn; col < FlowChartContainer.NumberOfCols; col++)
                    if (_cells[row, col] != null)
                    {
                        Selection_AddCell(_cells[row, col].Address, IsControlKeyDown);
                        Selection_AddCellConnectors(_cells[row, col].Address);
                    }
        }

        /// <summary>
        /// Clears only the cell's reference to its block. Removing the block from the flowchart
        /// itself is done by DeleteBlock in Selection_Delete.
        /// </summary>
        internal override void DeleteCellBlock(BlockAddress cellAddress)
        {
            App.DebugAssert((this._cells[cellAddress].Block != null), "", 884);
            _cells[cellAddress].Block = null;
        }

        /// <summary>
        /// Draws a thick reversible frame for each drag object at its current position and outline
        /// size. A reversible frame inverts the screen pixels, so drawing the same frames again
        /// erases them.
        /// </summary>
        private void Drag_DragOutLine()
        {
            foreach (DragObject dragObject in _drag)
            {
                ControlPaint.DrawReversibleFrame(new Rectangle(dragObject.Current, dragObject.OutLineSz), _drawingCache.DesignerBrush.Color, FrameStyle.Thick);
            }
        }
        /// <summary>
        /// Sets the preferences key prefix and gives the File and View menus their
        /// flowchart-specific captions from resources.
        /// </summary>
        private void Product_Load()
        {
            _preferencesPrefix = "LantaLor.FlowChart";
            mnuFileSave.Text = DrameBex_Resources.Menu_SaveFlowChart;
            mnuFileClose.Text = DrameBex_Resources.Menu_CloseFlowChart;
            mnuFilePrint.Text = DrameBex_Resources.Menu_PrintFlowChart;
            mnuViewNotes.Text = DrameBex_Resources.Menu_FlowChartNotes;
            mnuViewComments.Text = DrameBex_Resources.Menu_ViewComments;
        }

        /// <summary>
        /// Sets the shared fill brush's colour from the block's type; Begin blocks reuse the Enable
        /// fill. A type not listed leaves the colour from the previous call, and targetCell.Block
        /// must not be null.
        /// </summary>
        private void Product_BlockFillColor(Cell targetCell)
        {
            switch (targetCell.Block.Type)
            {
                case BlockType.Begin:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.EnableBlockFill;
                    break;
                case BlockType.Calc:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.CalculateBlockFill;
                    break;
                case BlockType.Call:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.CallBlockFill;
                    break;
                case BlockType.Control:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.ControlBlockFill;
                    break;
                case BlockType.COM:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.CommBlockFill;
                    break;
                case BlockType.Compare:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.CompareBlockFill;
                    break;
                case BlockType.Decision:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.DecisionBlockFill;
                    break;
                case BlockType.DoLoop:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.DoLoopBlockFill;
                    break;
                case BlockType.Enable:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.EnableBlockFill;
                    break;
                case BlockType.Freeze:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.FreezeBlockFill;
                    break;
                case BlockType.Motion:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.MotionBlockFill;
                    break;
                case BlockType.Move:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.MoveBlockFill;
                    break;
                case BlockType.PID:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.PIDBlockFill;
                    break;
                case BlockType.Return:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.ReturnBlockFill;
                    break;
                case BlockType.RunPgm:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.RunPgmBlockFill;
                    break;
                case BlockType.SQL:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.SQLBlockFill;
                    break;
                case BlockType.Wait:
                    _drawingCache.BlockFillBrush.Color = _drawingCache.WaitBlockFill;
                    break;
            }
        }

        /// <summary>
        /// Creation goes through the flowchart, so the new block comes from the flowchart that this
        /// editor shows.
        /// </summary>
        private CBlockBase Product_CreateBlock(BlockType blockType)
        {
            return _flowchart.CreateNewBlock(blockType);
        }

        /// <summary>
        /// Creation goes through the flowchart, so the new note comes from the flowchart that this
        /// editor shows.
        /// </summary>
        private CNote Product_CreateNote()
        {
            return _flowchart.CreateNewNote();
        }
    }
}
