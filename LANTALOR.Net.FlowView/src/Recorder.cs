using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView {
    /// <summary>
    ///		This object is an augmentation layer for the FlowChartEditor. It holds the undo and redo stacks of
    ///		recorded operations and the helpers that delete, restore, create and change blocks, connections,
    ///		connectors, rows and notes on the FlowChartEditor.
    ///	</summary>
    sealed internal class Recorder {
        #region fields
        RecorderStates _recorderState;											// The state of the Recorder object.
        RecorderOperation _recorderBuffer;										// A step is put on the buffer until it is finished.

        Stack<RecorderOperation> _unDoStack;									// The undo stack.
        Stack<RecorderOperation> _reDoStack;									// The redo stack.

        FrmFlowView _host;														// The FlowChartEditorForm reference.
        FrmFlowChartEditor _fce;													// The FlowChartEditor reference.
        int _nesting;															// Starts made while an operation was already open.
        #endregion


        #region Constructors
        public Recorder(FrmFlowView host, FrmFlowChartEditor editor) {
            _host = host;
            _fce = editor;
            _recorderState = RecorderStates.Stopped;
            _recorderBuffer = null;
            _unDoStack = new Stack<RecorderOperation>();
            _reDoStack = new Stack<RecorderOperation>();
        }
        #endregion


        #region Public Properties
        public RecorderStates State { get { return _recorderState; } set { _recorderState = value; } }
        public Stack<RecorderOperation> UnDoStack { get { return _unDoStack; } }
        public Stack<RecorderOperation> ReDoStack { get { return _reDoStack; } }
        #endregion


        #region Public Methods
        #region Record Step Functions

        /// <summary>
        /// True while steps go onto the buffer: only between Start and Stop, and not while the
        /// recorder is paused or replaying a stack.
        /// </summary>
        private bool IsRecording { get { return _recorderState == RecorderStates.Recording && _recorderBuffer != null; } }

        private void AddStep(RecorderStep step) {
            _recorderBuffer.AddOperation(step);
        }

        public void RecordNoOpStep(RecorderStepActions action, string comment) {
            if (!IsRecording) return;
            AddStep(new NoOpStep(comment));
        }

        /// <summary>
        /// Records a block: Create after the block is placed, Delete and Change before the block is
        /// removed or edited (the step keeps a deep copy of it as it is now).
        /// </summary>
        public void RecordBlockStep(RecorderStepActions action, CBlockBase block) {
            if (!IsRecording || block == null) return;
            AddStep(new BlockStep(action, block));
        }

        /// <summary>
        /// Records one connection of a block as it is now (addresses, anchors and flags).
        /// </summary>
        public void RecordConnectionStep(RecorderStepActions action, CBlockBase sourceBlock, Connection connection) {
            if (!IsRecording || sourceBlock == null || connection == null) return;
            AddStep(new ConnectionStep(action, sourceBlock, connection));
        }

        /// <summary>
        /// Records a connector of the editor by its ID: Create and Restore after the connector is in
        /// place, Delete and Remove before it goes. With saveBlockState the connection that the
        /// connector draws is recorded (as a Change) before it.
        /// </summary>
        public void RecordConnectorStep(RecorderStepActions action, int connectorID, bool saveBlockState) {
            if (!IsRecording) return;
            FCEConnector connector;
            if (!_fce.FCEConnectors.TryGetValue(connectorID, out connector) || connector == null) {
                App.DebugWriteLine(string.Format("Recorder: connector #{0} not found, step {1} not recorded", connectorID, action));
                return;
            }
            if (saveBlockState && connector.Count > 0) {
                Cell startCell = _fce.Cells[connector.StartCellAddress];
                CBlockBase sourceBlock = startCell == null ? null : startCell.Block;
                if (sourceBlock != null) {
                    Connection connection = sourceBlock.Connections.FindConnection(connector.FirstSegmentPoint.Anchor);
                    if (connection != null) AddStep(new ConnectionStep(RecorderStepActions.Change, sourceBlock, connection));
                }
            }
            AddStep(new ConnectorStep(action, connectorID, connector));
        }

        /// <summary>
        /// Records a connector taken from a copy of the connector list (the block editor keeps one
        /// from before its dialog opened).
        /// </summary>
        public void RecordConnectorStep(RecorderStepActions action, FCEConnectorList fceConnectors, int connectorID) {
            if (!IsRecording || fceConnectors == null) return;
            FCEConnector connector;
            if (!fceConnectors.TryGetValue(connectorID, out connector) || connector == null) {
                App.DebugWriteLine(string.Format("Recorder: connector #{0} not in the list, step {1} not recorded", connectorID, action));
                return;
            }
            AddStep(new ConnectorStep(action, connectorID, connector));
        }

        public void RecordRowStep(RecorderStepActions action, int rowIndex) {
            if (!IsRecording) return;
            AddStep(new RowStep(action, rowIndex));
        }

        /// <summary>
        /// Records a note: Create after it is placed, Delete and Change before (the step keeps a
        /// copy of the note as it is now).
        /// </summary>
        public void RecordNoteStep(RecorderStepActions action, long noteID, CNote note) {
            if (!IsRecording || note == null) return;
            AddStep(new NoteStep(action, noteID, note));
        }
        #endregion

        /// <summary>
        /// Takes back the newest operation: its steps are undone in reverse order and the operation
        /// moves to the redo stack.
        /// </summary>
        public void UnDo() {
            if (_unDoStack.Count == 0 || _recorderState == RecorderStates.Unrecording) return;
            // An unfinished recording is closed first so the stacks stay in order.
            if (_recorderState != RecorderStates.Stopped) Stop();

            RecorderOperation operation = _unDoStack.Pop();
            _recorderState = RecorderStates.Unrecording;
            var restoredConnectors = new List<ConnectorStep>();
            try {
                for (int i = operation.Steps.Count - 1; i >= 0; i--) {
                    RecorderStep step = operation.Steps[i];
                    UnDoStep(step);
                    var connectorStep = step as ConnectorStep;
                    if (connectorStep != null && (connectorStep.Action == RecorderStepActions.Delete || connectorStep.Action == RecorderStepActions.Remove))
                        restoredConnectors.Add(connectorStep);
                }
                RestoreDeletedDoLoopConnections(restoredConnectors);
            }
            finally {
                _reDoStack.Push(operation);
                _recorderState = RecorderStates.Stopped;
            }
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.UnDo();
            RecorderMenuEnable();
        }

        /// <summary>
        /// Does the newest undone operation again: its steps are applied in recorded order and the
        /// operation goes back onto the undo stack.
        /// </summary>
        public void ReDo() {
            if (_reDoStack.Count == 0 || _recorderState == RecorderStates.Unrecording) return;
            if (_recorderState != RecorderStates.Stopped) Stop();

            RecorderOperation operation = _reDoStack.Pop();
            _recorderState = RecorderStates.Unrecording;
            try {
                foreach (RecorderStep step in operation.Steps) ReDoStep(step);
            }
            finally {
                _unDoStack.Push(operation);
                _recorderState = RecorderStates.Stopped;
            }
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.ReDo();
            RecorderMenuEnable();
        }

        /// <summary>
        /// Opens a new operation; the steps recorded until Stop make one undo entry. A Start while
        /// an operation is already open joins it (the matching Stop or Rewind then only closes the
        /// inner level).
        /// </summary>
        public void Start(RecorderOperationTypes opType, string itemStr) {
            if (_recorderState == RecorderStates.Unrecording) return;
            if (_recorderState == RecorderStates.Recording || _recorderState == RecorderStates.Paused) {
                _nesting++;
                return;
            }
            string name = LocalizedOperationName(opType);
            if (!string.IsNullOrEmpty(itemStr)) name = name + " " + itemStr;
            _recorderBuffer = new RecorderOperation(opType, name);
            _nesting = 0;
            _recorderState = RecorderStates.Recording;
        }

        /// <summary>Steps recorded while paused (a block dialog is open) are ignored.</summary>
        public void Pause() {
            if (_recorderState == RecorderStates.Recording) _recorderState = RecorderStates.Paused;
        }

        public void ReStart() {
            if (_recorderState == RecorderStates.Paused) _recorderState = RecorderStates.Recording;
        }

        /// <summary>
        /// Closes the open operation: when it holds a step that changes the chart it goes onto the
        /// undo stack and the redo stack is emptied (a new edit ends the redo chain).
        /// </summary>
        public void Stop() {
            if (_recorderState == RecorderStates.Unrecording) return;
            if (_nesting > 0 && _recorderState != RecorderStates.Stopped) {
                _nesting--;
                return;
            }
            RecorderOperation operation = _recorderBuffer;
            _recorderBuffer = null;
            _recorderState = RecorderStates.Stopped;
            if (operation == null || !operation.Steps.Exists(step => step.Action != RecorderStepActions.NoOp)) return;

            _unDoStack.Push(operation);
            _reDoStack.Clear();
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.Stop();
            RecorderMenuEnable();
        }

        /// <summary>
        /// Drops the open operation and what it recorded, leaving the chart and the stacks as they
        /// are (an edit that was cancelled or that changed nothing).
        /// </summary>
        public void Rewind() {
            if (_recorderState == RecorderStates.Unrecording) return;
            if (_nesting > 0 && _recorderState != RecorderStates.Stopped) {
                _nesting--;
                return;
            }
            _recorderBuffer = null;
            _recorderState = RecorderStates.Stopped;
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.Rewind();
        }

        /// <summary>Empties both stacks and the open operation.</summary>
        public void EraseAll() {
            _unDoStack.Clear();
            _reDoStack.Clear();
            _recorderBuffer = null;
            _nesting = 0;
            if (_recorderState != RecorderStates.Unrecording) _recorderState = RecorderStates.Stopped;
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.EraseAll();
            RecorderMenuEnable();
        }

        /// <summary>Forgets the newest undo entry without undoing it.</summary>
        public void EraseLastItem() {
            if (_unDoStack.Count == 0) return;
            _unDoStack.Pop();
            if (_fce.FrmRecorder != null) _fce.FrmRecorder.EraseLastItem();
            RecorderMenuEnable();
        }
        #endregion

        #region Step playback

        /// <summary>Applies the inverse of one step.</summary>
        private void UnDoStep(RecorderStep step) {
            switch (step.ObjectType) {
                case FlowChartObjectTypes.Block:
                    var blockStep = (BlockStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: DeleteBlock(blockStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: RestoreBlock(blockStep); break;
                        case RecorderStepActions.Change: ChangeBlock(blockStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Connection:
                    var connectionStep = (ConnectionStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: DeleteConnection(connectionStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: CreateConnection(connectionStep); break;
                        case RecorderStepActions.Change: ChangeConnection(connectionStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Connector:
                    var connectorStep = (ConnectorStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: RemoveConnector(connectorStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: RestoreConnector(connectorStep); break;
                        case RecorderStepActions.Change: ChangeConnector(connectorStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Row:
                    var rowStep = (RowStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: DeleteRow(rowStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: InsertRow(rowStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Note:
                    var noteStep = (NoteStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: DeleteNote(noteStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: CreateNote(noteStep); break;
                        case RecorderStepActions.Change: ChangeNote(noteStep); break;
                    }
                    break;
            }
        }

        /// <summary>Applies one step again as it was first done.</summary>
        private void ReDoStep(RecorderStep step) {
            switch (step.ObjectType) {
                case FlowChartObjectTypes.Block:
                    var blockStep = (BlockStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore:
                            // The block the step was taken from waits in the chart's delete list;
                            // a block that is not there any more is created from the recorded copy.
                            if (blockStep.OriginalBlock != null && blockStep.OriginalBlock.Deleted) RestoreBlock(blockStep);
                            else CreateBlock(blockStep);
                            break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: DeleteBlock(blockStep); break;
                        case RecorderStepActions.Change: ChangeBlock(blockStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Connection:
                    var connectionStep = (ConnectionStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: CreateConnection(connectionStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: DeleteConnection(connectionStep); break;
                        case RecorderStepActions.Change: ChangeConnection(connectionStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Connector:
                    var connectorStep = (ConnectorStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: RestoreConnector(connectorStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: RemoveConnector(connectorStep); break;
                        case RecorderStepActions.Change: ChangeConnector(connectorStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Row:
                    var rowStep = (RowStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: InsertRow(rowStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: DeleteRow(rowStep); break;
                    }
                    break;
                case FlowChartObjectTypes.Note:
                    var noteStep = (NoteStep)step;
                    switch (step.Action) {
                        case RecorderStepActions.Create:
                        case RecorderStepActions.Insert:
                        case RecorderStepActions.Restore: CreateNote(noteStep); break;
                        case RecorderStepActions.Delete:
                        case RecorderStepActions.Remove: DeleteNote(noteStep); break;
                        case RecorderStepActions.Change: ChangeNote(noteStep); break;
                    }
                    break;
            }
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Returns a localized string version of what to call a particular elementary operation.
        /// </summary>
        /// <param name="action">RecorderStepAction to localize.</param>
        /// <returns>(localized) step name</returns>
        private string LocalizedStepName(RecorderStepActions action) {
            switch (action) {
                case RecorderStepActions.Create:
                    return FlowChart_Resources.UnDo_StepAction_Create;

                case RecorderStepActions.Delete:
                    return FlowChart_Resources.UnDo_StepAction_Delete;

                case RecorderStepActions.Change:
                    return FlowChart_Resources.UnDo_StepAction_Change;

                default:
                    // Any step action outside Create, Delete and Change throws.
                    throw new Exception("FlowChartEditor.OperationTypeName: Undefined Op Type Passed");
            }
        }

        /// <summary>
        /// Returns a localized string version of what to call a particular type of macro operation.
        /// </summary>
        /// <param name="operation">RecorderOperationType to localize.</param>
        /// <returns>(localized) operation name</returns>
        private string LocalizedOperationName(RecorderOperationTypes operation) {
            switch (operation) {
                case RecorderOperationTypes.Create:
                    return FlowChart_Resources.UnDo_Operation_Create;
                case RecorderOperationTypes.Cut:
                    return FlowChart_Resources.UnDo_Operation_Cut;
                case RecorderOperationTypes.Delete:
                    return FlowChart_Resources.UnDo_Operation_Delete;
                case RecorderOperationTypes.Edit:
                    return FlowChart_Resources.UnDo_Operation_Edit;
                case RecorderOperationTypes.Insert:
                    return FlowChart_Resources.UnDo_Operation_Insert;
                case RecorderOperationTypes.Move:
                    return FlowChart_Resources.UnDo_Operation_Move;
                case RecorderOperationTypes.Paste:
                    return FlowChart_Resources.UnDo_Operation_Paste;
                case RecorderOperationTypes.Resize:
                    return FlowChart_Resources.UnDo_Operation_Resize;
                default:
                    throw new Exception("FlowChartEditor.OperationTypeName: Undefined Op Type Passed");
            }
        }

        /// <summary>
        /// Enables/Disables the Undo/Redo MenuItem based on the contents of the stacks at the time this function is called.
        /// </summary>
        private void RecorderMenuEnable() {
            // Each menu item is enabled only while its stack has at least one operation, so this
            // must be called after every push or pop.
            _fce.EditMenuItemEnable(_unDoStack.Count > 0, EditMenuItems.UnDo);
            _fce.EditMenuItemEnable(_reDoStack.Count > 0, EditMenuItems.ReDo);
        }

        /// <summary>
        /// Delete the specified block, assume that a block referece is stored in the step
        /// </summary>
        /// <param name="blockStep">The BlockStep to use for the delete.</param>
        private void DeleteBlock(BlockStep blockStep) {
            Cell rootCell = _fce.Cells[blockStep.RecordedBlock.Address];
            CBlockBase deletedBlock = rootCell == null ? null : rootCell.Block;
            App.DebugAssert(deletedBlock != null);
            if (deletedBlock == null) return;

            // The block is removed from the flowchart model, from the grid cells and from the
            // host, so all three stay in step.
            _fce.Flowchart.DeleteBlock(deletedBlock);
            _fce.DeleteCellBlock(deletedBlock.Address);
            // A block taller than one cell also holds the cells below its root, and its text is
            // cleared with it.
            for (int height = 0; height < Math.Max(1, deletedBlock.Height); height++) {
                Cell cell = _fce.Cells.ContainsBlock(deletedBlock.Row + height, deletedBlock.Col) || height == 0
                    ? _fce.Cells[deletedBlock.Row + height, deletedBlock.Col] : null;
                if (cell == null || (cell.Block != null && cell.Block != deletedBlock)) continue;
                cell.Block = null;
                cell.RootCell = null;
                cell.IsRootCell = true;
                cell.InsideText.Clear();
                cell.OutsideText.Clear();
            }
            _host.DeleteBlock(deletedBlock);
        }

        /// <summary>
        /// Restore the specified block, assume that a block refenence is stored in the step.
        /// </summary>
        /// <param name="blockStep">The BlockStep to use for the restore.</param>
        private void RestoreBlock(BlockStep blockStep) {
            CBlockBase restoredBlock = blockStep.OriginalBlock;

            _fce.Flowchart.RestoreBlock(restoredBlock);
            // The live block may have been moved since the step was taken (a move deletes the
            // block at its old address and restores the same object at the new one), so it goes
            // back to the address the step recorded.
            restoredBlock.Deleted = false;
            restoredBlock.Address = new BlockAddress(blockStep.RecordedBlock.Address.Row, blockStep.RecordedBlock.Address.Col);
            restoredBlock.UpdateBlockText();

            Cell cell = null;

            // A block of Height n occupies n cells stacked downward from its address. Only the top
            // cell is the root, and the others point back to it; for example, Height 3 at row 5
            // fills rows 5, 6 and 7.
            for (int height = 0; height < restoredBlock.Height; height++) {
                cell = _fce.Cells.GetCell(restoredBlock.Row + height, restoredBlock.Col);
                App.DebugAssert(cell != null);
                // The target cells are expected to be free; restoring over an existing block would
                // orphan it.
                App.DebugAssert(cell.Block == null);

                cell.Block = restoredBlock;
                if (height == 0) {
                    cell.RootCell = null;
                    cell.IsRootCell = true;
                }
                else {
                    cell.RootCell = _fce.Cells.GetCell(restoredBlock.Address);
                    cell.IsRootCell = false;
                }
            }
            _fce.Layout_CellText(_fce.Cells.GetCell(restoredBlock.Address), restoredBlock.Height);
        }

        /// <summary>
        /// Create the specified block, assume that a block reference is stored in the step.
        /// </summary>
        /// <param name="blockStep">The BlockStep to use for the create.</param>
        private void CreateBlock(BlockStep blockStep) {
            // A deep copy is added, so the recorded block stays unchanged when the same step is
            // replayed later.
            CBlockBase createdBlock = blockStep.RecordedBlock.DeepCopy();

            // Pre versino 4 files were written without the InsideText and OutsideText properties. The
            // updating of the text there should be handled when reading the blocks in. Here we don't write
            // a version 4 file so we can just force an update via the Update() call
            createdBlock.UpdateBlockText();

            // The copy may carry Deleted from when it was recorded; it must be cleared or the
            // flowchart would treat the re-added block as deleted.
            createdBlock.Deleted = false;

            _fce.Flowchart.AddBlock(createdBlock, false);

            Cell cell = null;

            for (int height = 0; height < createdBlock.Height; height++) {
                cell = _fce.Cells.GetCell(createdBlock.Row + height, createdBlock.Col);
                App.DebugAssert(cell != null);
                App.DebugAssert(cell.Block == null);

                cell.Block = createdBlock;
                if (height == 0) {
                    cell.RootCell = null;
                    cell.IsRootCell = true;
                }
                else {
                    cell.RootCell = _fce.Cells.GetCell(createdBlock.Address);
                    cell.IsRootCell = false;
                }
            }
            _fce.Layout_CellText(_fce.Cells.GetCell(createdBlock.Address), createdBlock.Height);
        }
        #endregion

        /// <summary>
        /// Change the specified block, assume that a block reference is stored in the step.
        /// </summary>
        /// <param name="blockStep">The BlockStep to use for the swap.</param>
        /// <remarks>
        /// To Change a block we have to first instantiate a Recorder Step from the block that is currently there. 
        /// Then we swap the current block with the recorded state. Than we change recorderStep.Action to the swapped
        /// action. In calling function we are swapping undo and redo modes. This means that recorderStep has the wrong 
        /// action. The action has to match the mode.
        /// </remarks>
        private void ChangeBlock(BlockStep blockStep) {
            // The block that will be changed is pointed to by the recordedBlock
            CBlockBase recordedBlock = blockStep.RecordedBlock;

            // This is the block that we will change
            CBlockBase targetBlock = _fce.Flowchart.BlockReferenceForAddress(recordedBlock.Address);
            App.DebugAssert(targetBlock != null, "targetBlock != null");

            // This is what we should store on the undo/redo stack
            BlockStep swappedBlockStep = new BlockStep(RecorderStepActions.Change, targetBlock);

            // Swap Certain thigs, thigns that are not changed by the Block Change Dialog Box
            if (targetBlock.ExpressionString != recordedBlock.ExpressionString || targetBlock.Description != recordedBlock.Description || targetBlock.AuxInfo != recordedBlock.AuxInfo) {
                // I am only going to copy what can be changed by the block change dialog box...
                targetBlock.ExpressionString = recordedBlock.ExpressionString;
                targetBlock.Description = recordedBlock.Description;
                targetBlock.AuxInfo = recordedBlock.AuxInfo;

                //Can't change connections with the block edit dialog box.
                // We need to update the XRef because the expression may contain variables with
                // reference counting.  Block updates don't use the fcl so we have to use something
                // a bit more complicated to perform the change.

                string strInside = "";
                string strOutside = "";

                // The inside and outside text comes back through the ref arguments, so both
                // strings must be initialised before the call, and they are assigned to the block
                // only after it returns.
                _fce._host.UpdateBlockContents(
                    ((CFlowchartBase)_fce.Flowchart).OID,
                    targetBlock.OID,
                    targetBlock.Description,
                    targetBlock.ExpressionString,
                    ref strInside,
                    ref strOutside
                );
                targetBlock.InsideText = strInside;
                targetBlock.OutsideText = strOutside;
            }
            // The cast of targetBlock assumes the block at that address has the same type as the
            // recorded one. BlockSwapYesNo toggles the state, so it is called only when the two
            // flags differ; calling it unconditionally would flip a block that already matches.
            if (recordedBlock is CTwoDestinationBlock && ((CTwoDestinationBlock)recordedBlock).ConnectionsSwapped != ((CTwoDestinationBlock)targetBlock).ConnectionsSwapped) {
                // JUST toggle the swapping of the two connections of the block
                _fce._host.BlockSwapYesNo((CTwoDestinationBlock)targetBlock, false);
            }

            // The text is rebuilt and laid out again even when only the Yes/No swap changed.
            targetBlock.UpdateBlockText();
            _fce.Layout_CellText(_fce.Cells[targetBlock.Address], recordedBlock.Height);
            // The cross references are refreshed after the text update, because the expression may
            // have changed the variables it refers to.
            targetBlock.UpdateXRef();

            // The step now holds the state just replaced, with the same Change action. Running
            // this step again returns the block to its earlier state, which is how one step serves
            // both undo and redo.
            blockStep.SwapOperation(swappedBlockStep);
        }

        private void DeleteConnection(ConnectionStep connectionStep) {
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress] != null);
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress].Block != null);

            CBlockBase sourceBlock = _fce.Cells[connectionStep.SourceAddress].Block;
            Connection connection = sourceBlock.Connections.FindConnection(connectionStep.ConnectionType);
            App.DebugAssert(connection != null);

            connection.SourceAnchor = connectionStep.SourceAnchor;
            // A cleared connection goes back to having no destination block, with DestAnchor set
            // to None and OneScanWait off.
            connection.DestAnchor = Anchor.None;
            connection.DestBlock = null;
            connection.OneScanWait = false;
        }

        private void CreateConnection(ConnectionStep connectionStep) {
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress] != null);
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress].Block != null);

            CBlockBase sourceBlock = _fce.Cells[connectionStep.SourceAddress].Block;

            CBlockBase destBlock = null;
            // BlockAddress.None means the connection had no destination, so DestBlock stays null.
            if (connectionStep.DestAddress != BlockAddress.None) {
                App.DebugAssert(_fce.Cells[connectionStep.DestAddress] != null);
                App.DebugAssert(_fce.Cells[connectionStep.DestAddress].Block != null);

                destBlock = _fce.Cells[connectionStep.DestAddress].Block;
            }

            Connection connection = sourceBlock.Connections.FindConnection(connectionStep.ConnectionType);
            App.DebugAssert(connection != null);

            connection.SourceAnchor = connectionStep.SourceAnchor;
            connection.DestAnchor = connectionStep.DestAnchor;
            connection.DestBlock = destBlock;
            connection.OneScanWait = connectionStep.OneScanWait;
        }

        /// <summary>
        /// Change the specified connection, assume that a connection reference is stored in the step.
        /// </summary>
        /// <param name="connectionStep">The ConnectionStep to use for the swap.</param>
        private void ChangeConnection(ConnectionStep connectionStep) {
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress] != null);
            App.DebugAssert(_fce.Cells[connectionStep.SourceAddress].Block != null);

            // Get the current connection
            CBlockBase sourceBlock = _fce.Cells[connectionStep.SourceAddress].Block;
            App.DebugAssert(sourceBlock != null);

            Connection targetConnection = sourceBlock.Connections.FindConnection(connectionStep.ConnectionType);
            App.DebugAssert(targetConnection != null);

            // Record the current edit for a redo/undo operation.
            ConnectionStep swappedConnectionStep = new ConnectionStep(RecorderStepActions.Change, sourceBlock, targetConnection);

            // Do the change
            targetConnection.DestAnchor = connectionStep.DestAnchor;
            targetConnection.OneScanWait = connectionStep.OneScanWait;

            if (connectionStep.DestAddress == BlockAddress.None) {
                targetConnection.DestBlock = null;
            }
            else {
                App.DebugAssert(_fce.Cells[connectionStep.DestAddress] != null);
                App.DebugAssert(_fce.Cells[connectionStep.DestAddress].Block != null);

                targetConnection.DestBlock = _fce.Cells[connectionStep.DestAddress].Block;
            }
            // After the swap the step holds the connection as it was before this change, so
            // applying it again reverts it.
            connectionStep.SwapOperation(swappedConnectionStep);
        }

        /// <summary>
        /// Delete the specified connector, assume that a connector reference is stored in the step
        /// </summary>
        /// <param name="connectorStep">The ConnectorStep to use for the delete.</param>
        private void DeleteConnector(ConnectorStep connectorStep) {

            int connectorID = _fce.FCEConnectors.GetConnectorID(connectorStep.Connector.FirstSegmentPoint);
            // GetConnectorID returns -1 when no connector starts at that point; in that case
            // nothing is deleted.
            if (connectorID != -1) {
                _fce.FCEConnectors.DeleteConnector(_fce.Cells, connectorID);
            }
        }

        /// <summary>
        /// Create the specified connector, assume that a connector reference is stored in the step.
        /// </summary>
        /// <param name="connectorStep">The Connector Step to use for the create.</param>
        private void CreateConnector(ConnectorStep connectorStep) {
            // Restore/create the segments and connector from scratch. Neither exists at this point.
            // Restore the connector
            FCEConnector connector = connectorStep.Connector;

            // Restore/create the Segments
            foreach (Segment segment in connector) {
                // A segment is registered in every cell it touches: once at its start cell, and
                // again at its end cell when that is a different cell.
                _fce.Cells[segment.Start.Address].Segments.Add(segment);
                if (segment.Start.Address != segment.End.Address) {
                    // The end cell may not exist yet in the sparse grid, so it is created on
                    // demand.
                    if (_fce.Cells[segment.End.Address] == null)
                        _fce.Cells[segment.End.Address] = new Cell(segment.End.Address.Row, segment.End.Address.Col);
                    _fce.Cells[segment.End.Address].Segments.Add(segment);
                }
            }

            CBlockBase rootBlock = _fce.Cells[connector.StartCellAddress].Block;
            Anchor sourceAnchor = connector.FirstSegmentPoint.Anchor;
            // The root block's connection is looked up by the anchor where the connector's first
            // segment leaves it.
            Connection sourceConnection = rootBlock.Connections.FindConnection(sourceAnchor);
            App.DebugAssert(sourceConnection != null);

            sourceConnection.DestAnchor = connector.LastSegmentPoint.Anchor;

            // Restore Connector
            _fce.FCEConnectors.RestoreConnector(connector, connectorStep.ConnectorID);
        }


        private void ChangeConnector(ConnectorStep connectorStep) {
            // Change is not implemented for ConnectorSteps
            App.DebugAssert(false, "ChangeConnector Not Implemented");
        }

        /// <summary>
        /// Restore the specified connector, assume that a connector reference is stored in the step.
        /// </summary>
        /// <param name="connectorStep">The Connector Step to use for the restore.</param>
        private void RestoreConnector(ConnectorStep connectorStep) {
            if (_fce.FCEConnectors.ContainsKey(connectorStep.ConnectorID)) {
                App.DebugWriteLine("Recorder: connector #" + connectorStep.ConnectorID + " is already there");
                return;
            }
            // A deep copy is restored, so the step's own connector is never modified and the step
            // stays replayable.
            _fce.FCEConnectors.RestoreConnector(connectorStep.Connector.DeepCopy(), connectorStep.ConnectorID);
            // We need to relink the cells with the segments that they originally contain.
            _fce.FCEConnectors.LinkSegmentsToCells(_fce.Cells, connectorStep.ConnectorID);
            // The root block's connection ends where the connector does, as CreateConnector sets it.
            FCEConnector connector = connectorStep.Connector;
            _fce.Cells[connector.StartCellAddress].Block.Connections.FindConnection(connector.FirstSegmentPoint.Anchor).DestAnchor = connector.LastSegmentPoint.Anchor;
        }

        /// <summary>
        /// Remove the specified connector, assume that a connector reference is stored in the step.
        /// </summary>
        /// <param name="connectorStep">The Connector Step to use for the remove.</param>
        private void RemoveConnector(ConnectorStep connectorStep) {
            if (!_fce.FCEConnectors.ContainsKey(connectorStep.ConnectorID)) return;
            // Segments are unlinked from the cells while the connector can still be found by ID,
            // and only then is it removed.
            _fce.FCEConnectors.UnlinkSegmentsFromCells(_fce.Cells, connectorStep.ConnectorID);
            _fce.FCEConnectors.RemoveConnector(connectorStep.ConnectorID);
        }

        /// <summary>
        /// Delete the specified row, assume that a row index is stored in the step.
        /// </summary>
        /// <param name="rowStep">The RowStep to use for the delete.</param>
        private void DeleteRow(RowStep rowStep) {
            Cells cells = _fce.Cells;

            // Rows are walked top-down so each cell pulls from the row below before that row is
            // overwritten. The last row is cleared because nothing lies below it to shift in.
            // Example: with 10 rows and RowIndex 3, rows 3..8 take rows 4..9, and row 9 becomes
            // null.
            for (int row = rowStep.RowIndex; row < _fce.FlowChartContainer.NumberOfRows; row++) {
                for (int column = 0; column < _fce.FlowChartContainer.NumberOfCols; column++) {

                    if (row == _fce.FlowChartContainer.NumberOfRows - 1) {
                        cells[row, column] = null;
                    }
                    else {
                        cells[row, column] = cells[row + 1, column];

                        if (cells[row, column] != null) {
                            cells[row, column].Row = row;

                            if (!cells.IsEmpty(row, column)) {

                                // Only the root cell carries the block's own Row; the cells below
                                // it that the block also covers point to it through RootCell.
                                if (cells.ContainsBlock(row, column) && cells[row, column].IsRootCell) cells[row, column].Block.Row = row;

                                foreach (Segment segment in cells[row, column].Segments) {

                                    // A segment that spans two cells is reached from both of them.
                                    // The check against row + 1 means only endpoints still at the
                                    // old row are shifted, so the second visit does not shift them
                                    // again.
                                    if (segment.Start.Address.Row == row + 1) segment.Start.Address.Row--;
                                    if (segment.End.Address.Row == row + 1) segment.End.Address.Row--;

                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Insert a specified row, assume that a row index is stored in the step.
        /// </summary>
        /// <param name="rowStep">The RowStep to use for the insert.</param>
        private void InsertRow(RowStep rowStep) {
            Cells cells = _fce.Cells;

            // Rows are walked bottom-up so each cell moves down into a slot already vacated; a
            // top-down walk would copy the same row over and over. The last row's contents
            // (NumberOfRows - 1) are overwritten and lost, and the loop stops at RowIndex, which
            // is left empty.
            for (int row = _fce.FlowChartContainer.NumberOfRows - 1; row >= rowStep.RowIndex; row--) {
                for (int column = 0; column < _fce.FlowChartContainer.NumberOfCols; column++) {

                    if (row == rowStep.RowIndex) {
                        // Remake the vacated row blank
                        cells[row, column] = null;
                    }
                    else {
                        cells[row, column] = cells[row - 1, column];

                        if (cells[row, column] != null) {
                            cells[row, column].Row = row;

                            if (!cells.IsEmpty(row, column)) {
                                // Only the root cell updates Block.Row, so a block spanning
                                // several rows is moved once.
                                if (cells.ContainsBlock(row, column) && cells[row, column].IsRootCell) cells[row, column].Block.Row = row;

                                foreach (Segment segment in cells[row, column].Segments) {

                                    // Mirrors DeleteRow: only endpoints still at the old row (row
                                    // - 1) are moved, so a segment shared by two cells is shifted
                                    // once, not twice.
                                    if (segment.Start.Address.Row == row - 1) segment.Start.Address.Row++;
                                    if (segment.End.Address.Row == row - 1) segment.End.Address.Row++;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Delete the specified note, assume that a note index is stored in the step
        /// </summary>
        /// <param name="noteStep">The NoteStep to use for the delete.</param>
        private void DeleteNote(NoteStep noteStep) {
            CNote deletedNote = _fce.Flowchart.FindNote(noteStep.NoteID);
            App.DebugAssert(deletedNote != null);

            // The note is removed from the model first; the cell is then found from the note's own
            // address, not from the step.
            _fce.Flowchart.DeleteNote(deletedNote);

            Cell noteCell = _fce.Cells[deletedNote.Address];
            App.DebugAssert(noteCell != null);

            noteCell.Notes.Remove(noteStep.NoteID);
        }

        /// <summary>
        /// Add a note that was recorded in the NoteStep.RecordedNote
        /// </summary>
        /// <param name="noteStep">The step to use to add the note</param>
        private void CreateNote(NoteStep noteStep) {
            // A deleted note stays in the chart's Notes list with its Deleted flag set, so it is
            // found by ID, given back the recorded state and shown in its cell again.
            CNote note = _fce.Flowchart.FindNote(noteStep.NoteID);
            App.DebugAssert(note != null);
            if (note == null) return;

            note.Deleted = false;
            CopyNoteState(note, noteStep.RecordedNote);

            Cell noteCell = _fce.Cells.GetCell(note.Address.Row, note.Address.Col);
            App.DebugAssert(noteCell != null);
            if (noteCell == null) return;
            noteCell.Notes.Remove(note.ID);
            noteCell.Notes.Add(note.ID, _fce.Layout_Note(note));
        }

        /// <summary>Gives a note the recorded address, size, font, alignment, border and text.</summary>
        private static void CopyNoteState(CNote target, CNote recorded) {
            if (recorded == null || ReferenceEquals(target, recorded)) return;
            target.Address = new BlockAddress(recorded.Address.Row, recorded.Address.Col);
            target.LayoutRect = new System.Drawing.RectangleF(recorded.LayoutRect.X, recorded.LayoutRect.Y,
                                                              recorded.LayoutRect.Width, recorded.LayoutRect.Height);
            target.XPos = recorded.XPos;
            target.YPos = recorded.YPos;
            target.Width = recorded.Width;
            target.Height = recorded.Height;
            if (recorded.Font != null && target.Font != recorded.Font) target.Font = recorded.Font;
            target.Alignment = recorded.Alignment;
            target.AutoSize = recorded.AutoSize;
            target.Border = recorded.Border;
            target.Text = recorded.Text;
        }

        /// <summary>
        /// Change the specified note
        /// </summary>
        /// <param name="noteStep">The NoteStep to use for the swap.</param>
        private void ChangeNote(NoteStep noteStep) {
            CNote targetNote = _fce.Flowchart.FindNote(noteStep.NoteID);
            App.DebugAssert(targetNote != null);
            if (targetNote == null) return;

            // The note's current state must be captured before any of its properties are copied
            // over.
            NoteStep swappedNoteStep = new NoteStep(RecorderStepActions.Change, noteStep.NoteID, targetNote);

            // The layout entry is taken out of the cell the note is in now, before the recorded
            // address may move it, and the note is laid out again in its (possibly new) cell.
            Cell oldCell = _fce.Cells[targetNote.Address];
            if (oldCell != null) oldCell.Notes.Remove(noteStep.NoteID);

            CopyNoteState(targetNote, noteStep.RecordedNote);

            Cell newCell = _fce.Cells.GetCell(targetNote.Address.Row, targetNote.Address.Col);
            if (newCell != null && !targetNote.Deleted) {
                newCell.Notes.Remove(noteStep.NoteID);
                newCell.Notes.Add(noteStep.NoteID, _fce.Layout_Note(targetNote));
            }

            // Swapping in the prior state lets the same step be replayed in the opposite
            // direction.
            noteStep.SwapOperation(swappedNoteStep);
        }

        /// <summary>
        /// After an undo put deleted connectors back, the loop-back connector of a DO loop also
        /// needs its links: the terminating block's connection that the connector draws points at
        /// the DO block again, and the two blocks know each other as loop start and loop end.
        /// </summary>
        private void RestoreDeletedDoLoopConnections(List<ConnectorStep> doLoopConnectorSteps) {
            foreach (ConnectorStep step in doLoopConnectorSteps) {
                FCEConnector connector;
                if (!_fce.FCEConnectors.TryGetValue(step.ConnectorID, out connector) || connector == null || connector.Count == 0)
                    continue;

                Cell startCell = _fce.Cells[connector.StartCellAddress];
                Cell endCell = _fce.Cells[connector.EndCellAddress];
                CTwoDestinationBlock terminator = startCell == null ? null : startCell.Block as CTwoDestinationBlock;
                CDoLoopBlock doLoop = endCell == null ? null : endCell.Block as CDoLoopBlock;
                if (terminator == null || doLoop == null || terminator.Deleted || doLoop.Deleted) continue;
                // Only the loop's own pair: a branch that merely enters the DO block is left alone.
                if (terminator.DoLoopBlock != doLoop && doLoop.LoopEndBlock != terminator) continue;

                Connection connection = terminator.Connections.FindConnection(connector.FirstSegmentPoint.Anchor);
                if (connection == null) continue;
                connection.DestBlock = doLoop;
                connection.DestAnchor = connector.LastSegmentPoint.Anchor;
                terminator.DoLoopBlock = doLoop;
                doLoop.LoopEndBlock = terminator;
            }
        }

        /// <summary>
        /// Dump the stacks
        /// </summary>
        private void Dump() {
            Debug.WriteLine("Undo/Redo Recorder State:" + _recorderState.ToString());

            if (_recorderBuffer != null) {
                Debug.WriteLine("Current Record Buffer");
                Debug.Indent();
                foreach (RecorderStep step in _recorderBuffer.Steps) step.Dump();
                Debug.Unindent();
            }
            Debug.WriteLine(string.Format("{0} Operation(s) on Undo stack", _unDoStack.Count));
            Debug.Indent();
            // ToArray lists the items in pop order, so Op# 0 is the operation that would be undone
            // next.
            RecorderOperation[] unDoOperations = _unDoStack.ToArray();

            for (int j = 0; j < unDoOperations.Length; j++) {
                Debug.WriteLine(string.Format("Op# {0}: {1} ", j, unDoOperations[j].Description));
                Debug.Indent();
                foreach (RecorderStep step in unDoOperations[j].Steps) step.Dump();
                Debug.Unindent();
            }
            Debug.Unindent();
            Debug.WriteLine(string.Format("{0} Operation(s) on Redo stack", _reDoStack.Count));
            Debug.Indent();
            // As with the undo stack, Op# 0 is the next operation to redo.
            RecorderOperation[] reDoOperations = _reDoStack.ToArray();

            for (int j = 0; j < reDoOperations.Length; j++) {
                Debug.WriteLine(string.Format("Op# {0}: {1} ", j, reDoOperations[j].Description));
                Debug.Indent();
                foreach (RecorderStep step in reDoOperations[j].Steps) step.Dump();
                Debug.Unindent();
            }
            Debug.Unindent();
            Debug.WriteLine(string.Empty);
        }
    }
}
