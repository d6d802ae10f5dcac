/*
 * A dialog for editing a motion block. It works on a copy of the block's motion expression and
 * writes that copy back as a string only when OK passes validation. The constructor loads the
 * active controller's commands and the stored expression into the combos while _fillingDialog is
 * set, so the change handlers leave the copy alone. After loading, each user choice flows down a
 * chain of handlers. Picking a command runs CommandCombo_IndexChanged. That either fills the
 * sub-command combo, which runs SubCommandCombo_IndexChanged, or calls InitializeParamPanels.
 * InitializeParamPanels calls FillParamTypeCombo, which raises ParamTypeCombo_IndexChanged, which
 * sets up the slot's DataItemEntry. Param entries write back through the panel Tag index, and for
 * Copley sub-commands Params[1] carries a packed ID, get/set and bank value.
 */
using System;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using k = LANTALOR.Net.Utilities.k;

namespace LANTALOR.Net.FlowView.BlockDialogs {
    /// <summary>
    /// Edits a motion block's expression. The block's expression string is written only in
    /// BtnOK_Click; Cancel leaves it as it was.
    /// </summary>
    public class DlgMotionBlock : DlgBlockEditBase {
        /// <summary>
        /// Changed only in BtnOK_Click, where its expression string is replaced and re-parsed.
        /// </summary>
        readonly CMotionBlock _block;       // the block
        /// <summary>
        /// Built in the constructor from the block's expression. All edits and validation go to
        /// this object, not to the block's own Expression.
        /// </summary>
        readonly CMotionExpression _expression;     // the expression we're editing
        /// <summary>
        /// Taken from the block's flowchart OID and passed to every DataItemEntry.Setup call in
        /// this dialog.
        /// </summary>
        readonly int _chartID;                  // so we use the correct Workbook for Unify references
        /// <summary>
        /// Supplies the active controller, and turns a stored command code back into a command
        /// object when an existing expression is loaded.
        /// </summary>
        readonly CMotionManager _motionManager;  // list of all available commands
        /// <summary>
        /// Null only when no controller was active at construction. BtnCancel_Click uses this to
        /// tell whether SaveProperties ran.
        /// </summary>
        CMotionController _selectedController;  // the active motion controller

        /// <summary>
        /// Setting SelectedItem or SelectedIndex in code raises the IndexChanged handlers. Without
        /// this guard, filling the combos would overwrite the expression being loaded.
        /// </summary>
        bool _fillingDialog;            // don't want to respond to changes while filling the combos
        /// <summary>
        /// The type last applied to each param slot. ParamTypeCombo_IndexChanged skips the entry
        /// Setup when the chosen type matches this.
        /// </summary>
        readonly DataItemType[] _paramDIType = new DataItemType[5];        // the selected data item type for the ComboBox text
        /// <summary>
        /// Params[1] of a Copley sub-command holds a packed int. Bits 0-15 are the param ID, bit 16
        /// is set (1) or get (0), and bit 17 is memory bank 'f' (1) or 'r' (0).
        /// </summary>
        readonly int _getSetIndex = 1;   // Expression param[] index for Copley get/set param
        /// <summary>
        /// Maps onto bit 16 of the packed Params[1] value: Get when the bit is clear, Set when it
        /// is set.
        /// </summary>
        enum CopleyGetSet { Get, Set }

        /// <summary>
        /// Parallel lists filled in InitializeUI. Index i in each list is the same param slot, and
        /// the slot's panel Tag holds i.
        /// </summary>
        System.Collections.Generic.List<Panel> _paramPanelList;
        System.Collections.Generic.List<Label> _paramLabelList;
        System.Collections.Generic.List<ComboBox> _paramTypeComboList;
        System.Collections.Generic.List<DataItemEntry> _paramItemEntryList;
        /// <summary>
        /// Limits the data items offered for a command's return param to arrays of the declared
        /// return type.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<DataItemType, DataItemFilter> _arrayFilterMap = new System.Collections.Generic.Dictionary<DataItemType, DataItemFilter>() { {DataItemType.String, DataItemFilter.String }, {DataItemType.Float, DataItemFilter.Float }, {DataItemType.Number, DataItemFilter.All } };

        /// <summary>
        /// DataItemEntry receives its data-works reference before InitializeComponent creates the
        /// entry controls. After that the order is UI wiring, expression load, property snapshot,
        /// then the properties tab.
        /// </summary>
        public DlgMotionBlock(CBlockBase block, EditDialogTab tab) {
            DataItemEntry.SetDataWorksRef(block.DataWorks);
            InitializeComponent();

            _chartID = block.Flowchart.OID.ChartID;
            _block = block as CMotionBlock;
            App.DebugAssert(block != null);
            CMotionExpression e = block.Expression as CMotionExpression;
            _expression = new CMotionExpression(e);

            _motionManager = _block.MotionManager;

            // Fill the UI
            _selectedController = _motionManager.GetActiveController();
            // With no active controller nothing is filled or saved. DisableControls leaves Cancel
            // as the only way out.
            if (_selectedController == null)
            {
                // The warning is shown from inside the constructor, before the dialog itself
                // appears.
                LantaLorMessageBox msg = new LantaLorMessageBox("No motion controller selected\nGo to Project | Motion controllers and select a controller", "Motion control", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                msg.ShowDialog();
                DialogResult = DialogResult.Cancel;
                // Disable the rest of the dialog
                DisableControls();
            }
            else
            {
                // Must run before InitializeExpression, because it builds the param lists and
                // panel Tags that loading and every handler read.
                InitializeUI();
                InitializeExpression();
                // Saved only in this branch, which is why BtnCancel_Click restores only when a
                // controller exists.
                SaveProperties(_block);
                PropertiesControl.Initialize(_block);
                // The EditDialogTab value is used directly as the tab index, so its order must
                // follow the tab pages: Expression is 0 and Properties is 1.
                tabControl.SelectedIndex = (int)tab;
                System.Drawing.Font f = new System.Drawing.Font("Microsoft Sans Serif", 9f);
                Font = f;
            }
        }

        /// <summary>
        /// OK is disabled so an unedited expression can't be saved.
        /// </summary>
        void DisableControls ( ){
            _descriptionText.Text = "No motion controller selected.";
            btnOK.Enabled = false;
            _commandCombo.Enabled = false;
            _paramPanel1.Visible = false;
            _paramPanel2.Visible = false;
            _paramPanel3.Visible = false;
            _paramPanel4.Visible = false;
            _paramPanel5.Visible = false;
        }

        void InitializeUI() {
            _axisItemEntry.Setup(DataItemType.Axis, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
            // Every later axis choice goes straight into _expression.AxisItemRef through this
            // callback.
            _axisItemEntry.ItemChanged_Event += AxisChanged_Callback;

            _commandCombo.Enabled = true;
            _axisItemEntry.Enabled = true;
            _axisItemEntry.Setup(DataItemType.Axis, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

            // tag panels with index
            _paramPanel1.Tag = 0;
            // The Tag is the param index. The callbacks read it through Parent.Tag to pick the
            // Params slot, so it must match the list order below.
            _paramPanel2.Tag = 1;
            _paramPanel3.Tag = 2;
            _paramPanel4.Tag = 3;
            _paramPanel5.Tag = 4;

            // Each list's order must match the Tag values above, so list index, Tag and Params
            // index are the same number.
            _paramPanelList = new System.Collections.Generic.List<Panel>() { _paramPanel1, _paramPanel2, _paramPanel3, _paramPanel4, _paramPanel5 };
            _paramLabelList = new System.Collections.Generic.List<Label>() { _paramName1, _paramName2, _paramName3, _paramName4, _paramName5 };
            _paramTypeComboList = new System.Collections.Generic.List<ComboBox>() { _paramTypeCombo1, _paramTypeCombo2, _paramTypeCombo3, _paramTypeCombo4, _paramTypeCombo5 };
            _paramItemEntryList = new System.Collections.Generic.List<DataItemEntry>() { _paramItemEntry1, _paramItemEntry2, _paramItemEntry3, _paramItemEntry4, _paramItemEntry5 };

            // The same two handlers serve all five slots. They find their slot through the
            // sender's Parent.Tag, not through the sender itself.
            for(int i = 0; i < _paramPanelList.Count; i++) {
                _paramPanelList[i].Visible = false;
                _paramTypeComboList[i].SelectedIndexChanged += ParamTypeCombo_IndexChanged;
                _paramItemEntryList[i].ItemChanged_Event += ParameterItemChanged_Callback;
            }
        }

        /// <summary>
        /// Loads the copy into the controls with _fillingDialog true, so each combo assignment
        /// below leaves _expression as it was loaded.
        /// </summary>
        void InitializeExpression() {
            _fillingDialog = true;
            App.DebugAssert(_selectedController != null);
            _controllerTextBox.Text = _selectedController.Name;
            FillCommandCombo();

            // A new block has no command yet. The command combo is filled, but every param panel
            // stays hidden.
            if(_expression.IsEmpty()) {
                _fillingDialog = false;
                return;
            }

            // All five slots are read regardless of the command's ParamCount.
            for(int i = 0; i < _paramDIType.Length; i++) {
                // A null param becomes Unknown. That makes the first type selection differ from
                // it, so the entry gets set up.
                if(_expression.Params[i] == null) _paramDIType[i] = DataItemType.Null; else _paramDIType[i] = _expression.Params[i].BaseType;
            }

            // Replaces the type-only axis setup from InitializeUI with the stored axis reference,
            // so the entry shows the saved axis.
            _axisItemEntry.Setup(_expression.AxisItemRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

            // Looked up by the stored code. For a sub-command this is the sub-command itself, and
            // its parent is found below.
            CMotionCommand commandToSelect = _motionManager.GetCommandByCode((int)_expression.CommandCode);
            _descriptionText.Text = _expression.MotionCommand.Description;
            // For a sub-command, the parent goes into the command combo and the sub-command into
            // the sub combo. _fillingDialog is still true here, so the handlers don't reset
            // Params[1].
            if(_expression.MotionCommand.IsSub) {
                CMotionCommand parent = _selectedController.GetParentCommand(commandToSelect);
                _commandCombo.SelectedItem = parent;
                FillSubCommandCombo(parent);
                subCommandCombo.SelectedItem = commandToSelect;
                subCommandCombo.Visible = true;
                subCommandCombo.Enabled = true;
                rbGet.Visible = true;
                rbSet.Visible = true;
                // Treats the loaded sub-command as a CCopleyCommand, the same type
                // SubCommandCombo_IndexChanged casts to.
                rbSet.Enabled = !((CCopleyCommand)commandToSelect).ReadOnly;
                // Reads bit 16 of Params[1]. rbGet_CheckedChanged has no _fillingDialog guard, so
                // it runs here and writes the same bit back.
                rbSet.Checked = GetCopleyGetSet() == CopleyGetSet.Set;
            }
            else {
                // Uses the command found by code, so the combo selection and the expression refer
                // to the same command object.
                _expression.MotionCommand = commandToSelect;
                _commandCombo.SelectedItem = _expression.MotionCommand;
            }


            // Builds labels and type combos for the command. The loop below then selects each
            // slot's loaded type instead of the declared one, and no type handler runs because
            // _fillingDialog is still set.
            InitializeParamPanels();
            for(int i = 0; i < _paramPanelList.Count; i++) {
                // This checks only the command's ParamCount, so it also sets up the entry for a
                // sub-command's packed slot, which InitializeParamPanels keeps hidden.
                if(i >= _expression.MotionCommand.ParamCount) break;
                _paramTypeComboList[i].SelectedItem = _paramDIType[i];
                // String params are entered as literal data. Every other type is picked by name.
                DataEntryType et = _paramDIType[i] == DataItemType.String ? DataEntryType.StringConst : DataEntryType.TagOrDI | DataEntryType.Browse;
                // The stored reference is passed in, so the entry shows the saved value and not
                // just its type.
                _paramItemEntryList[i].Setup(_expression.Params[i], et, _chartID, DataItemFilter.All, FieldFilter.None);
            }
            _fillingDialog = false;
        }

        /// <summary>
        /// Returns the whole packed value. Each getter and setter below masks out only its own
        /// bits.
        /// </summary>
        int GetCopleyCmdInfoValue() {
            // Requires Params[_getSetIndex] to already be a CConstItemRef.
            // SubCommandCombo_IndexChanged puts one there before any setter is called.
            System.Diagnostics.Debug.Assert(_expression.Params[_getSetIndex] as CConstItemRef != null);
            CConstItemRef c = (CConstItemRef)_expression.Params[_getSetIndex];
            return c.GetLongConstantValue();
        }

        /// <summary>
        /// Writes into the existing CConstItemRef in Params[1] instead of putting a new object in
        /// the slot.
        /// </summary>
        void SetCopleyCmdInfoValue(int value) {
            System.Diagnostics.Debug.Assert(_expression.Params[_getSetIndex] as CConstItemRef != null);
            CConstItemRef c = (CConstItemRef)_expression.Params[_getSetIndex];
            c.SetLongConstantValue(value);
        }
        CopleyGetSet GetCopleyGetSet() {
            // Bit 16 set means Set. For example, 0x00030024 reads as Set.
            int i = GetCopleyCmdInfoValue() & (int)0x00010000;
            return i == 0 ? CopleyGetSet.Get : CopleyGetSet.Set;
        }

        /// <summary>
        /// Clears bit 16, then sets it again only for Set, keeping the ID and bank bits. For
        /// example, 0x00030024 with Get gives 0x00020024.
        /// </summary>
        void SetCopleyGetSet(CopleyGetSet getSet) {
            int i = GetCopleyCmdInfoValue() & ~((int)0x00010000);
            if(getSet == CopleyGetSet.Set) i |= (int)0x00010000;
            SetCopleyCmdInfoValue(i);
        }

        char GetCopleyMemoryBank(char bank) {
            // Bit 17 set gives 'f', clear gives 'r'. For example, 0x00020024 gives 'f'.
            int i = GetCopleyCmdInfoValue() & (int)0x00020000;
            return i == 0 ? 'r' : 'f';
        }

        /// <summary>
        /// Clears bit 17, then sets it only for 'f'. Any other char, including 'r', leaves it
        /// clear. For example, 0x00030024 with 'r' gives 0x00010024.
        /// </summary>
        void SetCopleyMemoryBank(char bank) {
            int i = GetCopleyCmdInfoValue() & ~((int)0x00020000);
            if(bank == 'f') i |= (int)0x00020000;
            SetCopleyCmdInfoValue(i);
        }

        /// <summary>
        /// Keeps only the low 16 bits. For example, 0x00030101 gives 0x0101.
        /// </summary>
        int GetCopleyParamID() {
            return GetCopleyCmdInfoValue() & 0x0000FFFF;
        }

        void SetCopleyParamID(ushort paramID) {
            // Replaces only the low 16 bits. For example, with 0x00030024 and paramID 0x0101 the
            // result is 0x00030101.
            int i = (GetCopleyCmdInfoValue() & ~0x0000FFFF) | (int)paramID;
            SetCopleyCmdInfoValue(i);
        }

        /// <summary>
        /// Validation runs on the dialog's copy, but the error text is taken from the block's
        /// ErrorQueue.
        /// </summary>
        void BtnOK_Click(object sender, EventArgs e) {
            // On failure the dialog stays open and shows the first queued error from the block.
            if(!_expression.Validate(ValidateMode.Verify))     // don't close it on error
            {
                ShowValidationMessage m = new ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
                m.ShowDialog();
                return;
            }
            // Save the expression string to the block - that's the only thing that changes in the dlg
            string exp = _expression.GetExpressionString();
            // The block is re-parsed only when the string differs, which keeps its parsed state
            // matching ExpressionString.
            if(_block.ExpressionString != exp) {                // only if it has changed
                _block.ExpressionString = exp;
                _block.ParseExpressionString();
            }
            // Done
            DialogResult = DialogResult.OK;
            // RestoreProperties is not called on this path, so whatever the Properties tab changed
            // on the block is kept.
            Close();
        }

        void BtnCancel_Click(object sender, EventArgs e) {
            if(_selectedController != null)
                RestoreProperties(_block);
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// btnHelp is disabled in the designer, so this handler is not reached from the button.
        /// </summary>
        void BtnHelp_Click(object sender, EventArgs e) {
            // Display help - not supported yet
        }

        //=========================== Item selection callbacks ================================= 

        void AxisChanged_Callback(object sender, CItemRef diRef) {
            // Reads the entry's ItemRef rather than the diRef argument. The cast requires the axis
            // entry to hold a CDataItemRef.
            _expression.AxisItemRef = (CDataItemRef)_axisItemEntry.ItemRef;
        }


        void ParameterItemChanged_Callback(object sender, CItemRef diRef) {
            DataItemEntry d = (DataItemEntry)sender;
            // The entry's parent is the param panel, whose Tag is the index set in InitializeUI.
            int i = (int)d.Parent.Tag;   // the Panel above
            // Stores the entry's ItemRef rather than the diRef argument, in the slot that matches
            // the panel.
            _expression.Params[i] = d.ItemRef;
        }

        //===================== Command selection =============================

        void FillCommandCombo() {
            // The items are the controller's command objects themselves, and
            // CommandCombo_IndexChanged casts SelectedItem back to CMotionCommand.
            _commandCombo.Items.Clear();
            foreach(CMotionCommand c in _selectedController.CommandList) {
                _commandCombo.Items.Add(c);
            }
        }

        /// <summary>
        /// Runs only for selections made after loading. It switches the copy to the new command and
        /// rebuilds the param area for it.
        /// </summary>
        void CommandCombo_IndexChanged(object sender, EventArgs e) {
            if(_fillingDialog) return;
            ComboBox cb = sender as ComboBox;
            App.DebugAssert(cb != null);
            CMotionCommand c = cb.SelectedItem as CMotionCommand;
            // Re-selecting the current command returns here, so its params are not cleared.
            if(c == null || c == _expression.MotionCommand) return;

            // Set before the branch, so FillSubCommandCombo and InitializeParamPanels both read
            // the new command.
            _expression.MotionCommand = c;

            subCommandCombo.Visible = c.HasSubs;
            // CommandCode is not set here for commands with subs. It comes from the sub-command
            // selection.
            if(c.HasSubs) {
                // These come from the parent. When the controller is named "Copley",
                // SubCommandCombo_IndexChanged then replaces them with the sub-command's values.
                _expression.ParamCount = c.ParamCount;
                _expression.HasReturnValue = c.HasReturn;
                rbGet.Visible = true;
                rbSet.Visible = true;
                // FillSubCommandCombo selects index 0. When the list isn't empty, that raises
                // SubCommandCombo_IndexChanged, which sets code, params and panels for the first
                // sub-command.
                FillSubCommandCombo(c);
                subCommandCombo.SelectedItem = 0;
            }
            else {
                subCommandCombo.Visible = false;
                rbGet.Visible = false;
                rbSet.Visible = false;
                // The ushort cast keeps only the low 16 bits of Code. For example, a Code of
                // 0x10005 becomes 5.
                _expression.CommandCode = (ushort)c.Code;
                _expression.ParamCount = c.ParamCount;
                _expression.HasReturnValue = c.HasReturn;
                _descriptionText.Text = _expression.MotionCommand.Description;
                // Clear any leftover params!
                for(int i = _expression.ParamCount; i < _expression.Params.Length; i++) {
                    _expression.Params[i] = null;
                }

                // Shows only the panels the new command needs. The type combos it fills set up
                // each slot's entry through ParamTypeCombo_IndexChanged.
                InitializeParamPanels();
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 needs at least one sub-command. On an empty list the ComboBox
        /// setter throws ArgumentOutOfRangeException.
        /// </summary>
        void FillSubCommandCombo(CMotionCommand command) {
            subCommandCombo.Items.Clear();
            foreach(CMotionCommand c in command.GetSubCommandList()) {
                subCommandCombo.Items.Add(c);
            }
            subCommandCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the whole expression for the chosen sub-command: code, return flag, param count,
        /// command object and the packed Params[1].
        /// </summary>
        void SubCommandCombo_IndexChanged(object sender, EventArgs e) {
            if(_fillingDialog) return;
            // Get the selected ushort code for the Copley GET command
            ComboBox cb = sender as ComboBox;
            // Only a controller named "Copley" responds to sub-command selection.
            if(_selectedController.Name == "Copley") {
                CCopleyCommand c = (CCopleyCommand)cb.SelectedItem;
                _expression.CommandCode = (ushort)c.Code;                       // it's either SDO get or set command code
                _expression.HasReturnValue = true;                              // Copley command always has a return
                _expression.ParamCount = c.ParamCount;
                _expression.MotionCommand = c;                                  // the command info
                _descriptionText.Text = c.Description;
                // Reset to 0 before the bank and ID are packed, so no bits from the previous
                // sub-command remain. It must come before the setters, which cast this slot to
                // CConstItemRef.
                _expression.Params[_getSetIndex] = new CConstItemRef(0);        // Clear it 

                // Bank, then ID, then get/set. Each setter reads and rewrites the packed value and
                // keeps the other bits.
                SetCopleyMemoryBank(c.MemBank);
                // For example, ID 0x0024 with bank 'f' on the reset value gives 0x00020024.
                SetCopleyParamID((ushort)c.AsciiCode);
                // Takes the current radio state, so switching sub-commands keeps the user's Get or
                // Set choice.
                SetCopleyGetSet(rbGet.Checked ? CopleyGetSet.Get : CopleyGetSet.Set);
                // The units line is appended after the description set above, separated by a blank
                // line.
                if(c.Units != "")
                    _descriptionText.Text += "\n\nUnits: " + c.Units;

                // Set ReadOnly flag
                rbSet.Enabled = !c.ReadOnly;

                // Runs last, so the panels use the sub-command's ParamCount, names and types.
                InitializeParamPanels();
            }
        }

        void rbGet_CheckedChanged(object sender, EventArgs e) {
            // Only rbGet has this handler. Choosing Set unchecks rbGet, so this runs with Checked
            // false and stores Set.
            RadioButton rb = (RadioButton)sender;
            // Rewrites the packed Params[1] value with only bit 16 changed.
            SetCopleyGetSet(rb.Checked ? CopleyGetSet.Get : CopleyGetSet.Set);
            // Only Get returns a value. Param 0's type choices depend on that, so its combo is
            // refilled.
            _expression.HasReturnValue = rb.Checked;
            // Update params drop down list to allow string's since the SDO Get's have a string for a return value (return value isn't data type of value)
            FillParamTypeCombo(0);
        }

        //======================= Parameters ===========================

        void InitializeParamPanels() {
            // The command's Units text is added to every visible label. For example, ParamNames[0]
            // "Speed" with Units "rpm" gives "Speed (rpm):", and with empty Units gives "Speed :".
            CMotionCommand cmd = _expression.MotionCommand;     // the actual command to be executed
            for(int i = 0; i < _paramPanelList.Count; i++) {
                Panel p = _paramPanelList[i];
                p.Visible = false;
                // Each panel is hidden first, so panels from a previous command with more params
                // don't stay visible.
                if(i >= _expression.MotionCommand.ParamCount) continue;

                // For a sub command, the last param (cmd info) isn't shown to the user
                if(_expression.MotionCommand.IsSub && i >= _expression.ParamCount - 1) continue;

                p.Visible = true;
                // These controls are in the panel
                string units = cmd.Units == "" ? "" : "(" + cmd.Units + ")";
                _paramLabelList[i].Text = cmd.ParamNames[i] + " " + units + ":";
                FillParamTypeCombo(i);
            }
        }

        // Fills the parameter combo with the appropriate types, and then selects the correct item
        void FillParamTypeCombo(int i) {
            // The command's declared type is always item 0, and SelectedIndex 0 below selects it.
            // Any earlier type choice for this slot is replaced.
            _paramTypeComboList[i].Items.Clear();
            // Add type(s) for this param, then the selected one
            _paramTypeComboList[i].Items.Add(_expression.MotionCommand.ParamTypes[i]);
            // Always add a number, for now
            _paramTypeComboList[i].Items.Add(DataItemType.Number);

            // With a return value, param 0 offers only its declared type and Number.
            if(_expression.HasReturnValue && i == 0) {
                // Only 2 choices when there is a return value - the return type (param[0]) or a number
            }
            else {
                // Items can also be an array, or anything, so map it
                switch(_expression.MotionCommand.ParamTypes[i]) {
                    // A declared String param also offers IntegerConst, Float offers String, and
                    // Number offers StringConst. Any other declared type offers only itself and
                    // Number.
                    case DataItemType.String:
                        _paramTypeComboList[i].Items.Add(DataItemType.IntegerConst);
                        break;
                    case DataItemType.Float:
                        _paramTypeComboList[i].Items.Add(DataItemType.String);
                        break;
                    case DataItemType.Number:
                        _paramTypeComboList[i].Items.Add(DataItemType.StringConst);
                        break;
                }
            }

            // Outside filling, this raises ParamTypeCombo_IndexChanged, which sets up the item
            // entry for the selected type.
            _paramTypeComboList[i].SelectedIndex = 0;
        }

        /// <summary>
        /// Sets up the slot's entry for the chosen type. Param 0 of a command with a return value
        /// is limited to the array filter for its declared type.
        /// </summary>
        void ParamTypeCombo_IndexChanged(object sender, EventArgs e) {
            if(_fillingDialog) return;
            ComboBox cb = sender as ComboBox;
            // Items.Clear leaves the index at -1 and raises this handler with no selection.
            if(cb.SelectedIndex == -1) return;
            DataItemType t = (DataItemType)cb.SelectedItem;
            int i = (int)cb.Parent.Tag;     // the panel
            if(t == _paramDIType[i]) return;              // the type hasn't changed
            // Recorded before Setup, so a repeated event for the same type returns early.
            _paramDIType[i] = t;

            DataItemFilter filter = DataItemFilter.All;
            // The return param's declared type must be String, Float or Number.
            // Any other key throws KeyNotFoundException.
            if(_expression.MotionCommand.HasReturn && i == 0) filter = _arrayFilterMap[_expression.MotionCommand.ParamTypes[0]];
            DataEntryType entry = DataEntryType.TagOrDI | DataEntryType.Browse;
            // The entry mode follows the chosen type. Types not listed are picked by name.
            switch(t) {
                // A bit constant is typed in as an integer constant.
                case DataItemType.BitConst:
                    entry = DataEntryType.IntegerConst;
                    break;
                case DataItemType.String:
                    entry = DataEntryType.StringConst;
                    break;
                case DataItemType.IntegerConst:
                    entry = DataEntryType.IntegerConst;
                    break;
                case DataItemType.StringConst:
                    entry = DataEntryType.StringConst;
                    break;
            }
            // Setup receives only the type and not Params[i]. The slot in _expression changes only
            // when the entry raises ItemChanged_Event.
            _paramItemEntryList[i].Setup(t, entry, _chartID, filter, FieldFilter.None);
        }

        //===========================================

        protected override void Dispose(bool disposing) {
            // Disposes the designer's component container only when called through Dispose, not
            // from a finalizer.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabExpression = new System.Windows.Forms.TabPage();
            this.rbSet = new System.Windows.Forms.RadioButton();
            this.rbGet = new System.Windows.Forms.RadioButton();
            this.lblSubCommand = new System.Windows.Forms.Label();
            this.subCommandCombo = new System.Windows.Forms.ComboBox();
            this._controllerTextBox = new System.Windows.Forms.TextBox();
            this._paramPanel1 = new System.Windows.Forms.Panel();
            this._paramTypeCombo1 = new System.Windows.Forms.ComboBox();
            this._paramItemEntry1 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramName1 = new System.Windows.Forms.Label();
            this._paramPanel2 = new System.Windows.Forms.Panel();
            this._paramTypeCombo2 = new System.Windows.Forms.ComboBox();
            this.dataItemEntry1 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramItemEntry2 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramName2 = new System.Windows.Forms.Label();
            this._paramPanel3 = new System.Windows.Forms.Panel();
            this._paramTypeCombo3 = new System.Windows.Forms.ComboBox();
            this._paramItemEntry3 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramName3 = new System.Windows.Forms.Label();
            this._paramPanel4 = new System.Windows.Forms.Panel();
            this._paramTypeCombo4 = new System.Windows.Forms.ComboBox();
            this._paramItemEntry4 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramName4 = new System.Windows.Forms.Label();
            this.lblController = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this._paramPanel5 = new System.Windows.Forms.Panel();
            this._paramTypeCombo5 = new System.Windows.Forms.ComboBox();
            this._paramItemEntry5 = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._paramName5 = new System.Windows.Forms.Label();
            this._descriptionText = new System.Windows.Forms.RichTextBox();
            this._axisItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblAxis = new System.Windows.Forms.Label();
            this._commandCombo = new System.Windows.Forms.ComboBox();
            this.lblSelectCommand = new System.Windows.Forms.Label();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.PropertiesControl = new PropertiesControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabExpression.SuspendLayout();
            this._paramPanel1.SuspendLayout();
            this._paramPanel2.SuspendLayout();
            this._paramPanel3.SuspendLayout();
            this._paramPanel4.SuspendLayout();
            this._paramPanel5.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl.Controls.Add(this.tabExpression);
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(788, 662);
            this.tabControl.TabIndex = 0;
            // 
            // tabExpression
            // 
            this.tabExpression.BackColor = System.Drawing.SystemColors.Control;
            this.tabExpression.Controls.Add(this.rbSet);
            this.tabExpression.Controls.Add(this.rbGet);
            this.tabExpression.Controls.Add(this.lblSubCommand);
            this.tabExpression.Controls.Add(this.subCommandCombo);
            this.tabExpression.Controls.Add(this._controllerTextBox);
            this.tabExpression.Controls.Add(this._paramPanel1);
            this.tabExpression.Controls.Add(this._paramPanel2);
            this.tabExpression.Controls.Add(this._paramPanel3);
            this.tabExpression.Controls.Add(this._paramPanel4);
            this.tabExpression.Controls.Add(this.lblController);
            this.tabExpression.Controls.Add(this.labelDescription);
            this.tabExpression.Controls.Add(this._paramPanel5);
            this.tabExpression.Controls.Add(this._descriptionText);
            this.tabExpression.Controls.Add(this._axisItemEntry);
            this.tabExpression.Controls.Add(this.lblAxis);
            this.tabExpression.Controls.Add(this._commandCombo);
            this.tabExpression.Controls.Add(this.lblSelectCommand);
            this.tabExpression.Location = new System.Drawing.Point(4, 27);
            this.tabExpression.Margin = new System.Windows.Forms.Padding(4);
            this.tabExpression.Name = "tabExpression";
            this.tabExpression.Padding = new System.Windows.Forms.Padding(4);
            this.tabExpression.Size = new System.Drawing.Size(780, 631);
            this.tabExpression.TabIndex = 0;
            this.tabExpression.Text = "Expression";
            // 
            // rbSet
            // 
            this.rbSet.AutoSize = true;
            this.rbSet.Location = new System.Drawing.Point(552, 117);
            this.rbSet.Name = "rbSet";
            this.rbSet.Size = new System.Drawing.Size(51, 22);
            this.rbSet.TabIndex = 16;
            this.rbSet.Text = "Set";
            this.rbSet.UseVisualStyleBackColor = true;
            this.rbSet.Visible = false;
            // 
            // rbGet
            // 
            this.rbGet.AutoSize = true;
            this.rbGet.Checked = true;
            this.rbGet.Location = new System.Drawing.Point(552, 93);
            this.rbGet.Name = "rbGet";
            this.rbGet.Size = new System.Drawing.Size(53, 22);
            this.rbGet.TabIndex = 15;
            this.rbGet.TabStop = true;
            this.rbGet.Text = "Get";
            this.rbGet.UseVisualStyleBackColor = true;
            this.rbGet.Visible = false;
            this.rbGet.CheckedChanged += new System.EventHandler(this.rbGet_CheckedChanged);
            // 
            // lblSubCommand
            // 
            this.lblSubCommand.AutoSize = true;
            this.lblSubCommand.Location = new System.Drawing.Point(285, 83);
            this.lblSubCommand.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSubCommand.Name = "lblSubCommand";
            this.lblSubCommand.Size = new System.Drawing.Size(108, 18);
            this.lblSubCommand.TabIndex = 14;
            this.lblSubCommand.Text = "Sub Command";
            this.lblSubCommand.Visible = false;
            // 
            // subCommandCombo
            // 
            this.subCommandCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subCommandCombo.FormattingEnabled = true;
            this.subCommandCombo.Location = new System.Drawing.Point(288, 103);
            this.subCommandCombo.Margin = new System.Windows.Forms.Padding(4);
            this.subCommandCombo.Name = "subCommandCombo";
            this.subCommandCombo.Size = new System.Drawing.Size(242, 26);
            this.subCommandCombo.TabIndex = 13;
            this.subCommandCombo.Visible = false;
            this.subCommandCombo.SelectedIndexChanged += new System.EventHandler(this.SubCommandCombo_IndexChanged);
            // 
            // _controllerTextBox
            // 
            this._controllerTextBox.Location = new System.Drawing.Point(17, 43);
            this._controllerTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._controllerTextBox.Name = "_controllerTextBox";
            this._controllerTextBox.ReadOnly = true;
            this._controllerTextBox.Size = new System.Drawing.Size(130, 24);
            this._controllerTextBox.TabIndex = 12;
            // 
            // _paramPanel1
            // 
            this._paramPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._paramPanel1.Controls.Add(this._paramTypeCombo1);
            this._paramPanel1.Controls.Add(this._paramItemEntry1);
            this._paramPanel1.Controls.Add(this._paramName1);
            this._paramPanel1.Location = new System.Drawing.Point(14, 242);
            this._paramPanel1.Margin = new System.Windows.Forms.Padding(4);
            this._paramPanel1.Name = "_paramPanel1";
            this._paramPanel1.Size = new System.Drawing.Size(712, 51);
            this._paramPanel1.TabIndex = 10;
            // 
            // _paramTypeCombo1
            // 
            this._paramTypeCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paramTypeCombo1.FormattingEnabled = true;
            this._paramTypeCombo1.Items.AddRange(new object[] {
            "Number",
            "String"});
            this._paramTypeCombo1.Location = new System.Drawing.Point(180, 10);
            this._paramTypeCombo1.Margin = new System.Windows.Forms.Padding(4);
            this._paramTypeCombo1.Name = "_paramTypeCombo1";
            this._paramTypeCombo1.Size = new System.Drawing.Size(125, 26);
            this._paramTypeCombo1.TabIndex = 6;
            // 
            // _paramItemEntry1
            // 
            this._paramItemEntry1.HideIcon = false;
            this._paramItemEntry1.Location = new System.Drawing.Point(304, 10);
            this._paramItemEntry1.Margin = new System.Windows.Forms.Padding(0);
            this._paramItemEntry1.MaximumSize = new System.Drawing.Size(450, 49);
            this._paramItemEntry1.MinimumSize = new System.Drawing.Size(149, 35);
            this._paramItemEntry1.Name = "_paramItemEntry1";
            this._paramItemEntry1.ShowArrayIndex = true;
            this._paramItemEntry1.ShowField = true;
            this._paramItemEntry1.ShowIcon = false;
            this._paramItemEntry1.ShowReadOnly = true;
            this._paramItemEntry1.ShowStringIndex = false;
            this._paramItemEntry1.Size = new System.Drawing.Size(384, 35);
            this._paramItemEntry1.TabIndex = 8;
            this._paramItemEntry1.WidthOfConstant = 0;
            // 
            // _paramName1
            // 
            this._paramName1.AutoSize = true;
            this._paramName1.Location = new System.Drawing.Point(8, 13);
            this._paramName1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._paramName1.Name = "_paramName1";
            this._paramName1.Size = new System.Drawing.Size(60, 18);
            this._paramName1.TabIndex = 5;
            this._paramName1.Text = "Param1";
            // 
            // _paramPanel2
            // 
            this._paramPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._paramPanel2.Controls.Add(this._paramTypeCombo2);
            this._paramPanel2.Controls.Add(this.dataItemEntry1);
            this._paramPanel2.Controls.Add(this._paramItemEntry2);
            this._paramPanel2.Controls.Add(this._paramName2);
            this._paramPanel2.Location = new System.Drawing.Point(14, 301);
            this._paramPanel2.Margin = new System.Windows.Forms.Padding(4);
            this._paramPanel2.Name = "_paramPanel2";
            this._paramPanel2.Size = new System.Drawing.Size(712, 51);
            this._paramPanel2.TabIndex = 11;
            // 
            // _paramTypeCombo2
            // 
            this._paramTypeCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paramTypeCombo2.FormattingEnabled = true;
            this._paramTypeCombo2.Items.AddRange(new object[] {
            "Number",
            "String"});
            this._paramTypeCombo2.Location = new System.Drawing.Point(180, 10);
            this._paramTypeCombo2.Margin = new System.Windows.Forms.Padding(4);
            this._paramTypeCombo2.Name = "_paramTypeCombo2";
            this._paramTypeCombo2.Size = new System.Drawing.Size(125, 26);
            this._paramTypeCombo2.TabIndex = 6;
            // 
            // dataItemEntry1
            // 
            this.dataItemEntry1.HideIcon = false;
            this.dataItemEntry1.Location = new System.Drawing.Point(278, -49);
            this.dataItemEntry1.Margin = new System.Windows.Forms.Padding(0);
            this.dataItemEntry1.MaximumSize = new System.Drawing.Size(506, 55);
            this.dataItemEntry1.MinimumSize = new System.Drawing.Size(168, 39);
            this.dataItemEntry1.Name = "dataItemEntry1";
            this.dataItemEntry1.ShowArrayIndex = true;
            this.dataItemEntry1.ShowField = true;
            this.dataItemEntry1.ShowIcon = false;
            this.dataItemEntry1.ShowReadOnly = true;
            this.dataItemEntry1.ShowStringIndex = false;
            this.dataItemEntry1.Size = new System.Drawing.Size(486, 39);
            this.dataItemEntry1.TabIndex = 8;
            this.dataItemEntry1.WidthOfConstant = 0;
            // 
            // _paramItemEntry2
            // 
            this._paramItemEntry2.HideIcon = false;
            this._paramItemEntry2.Location = new System.Drawing.Point(304, 10);
            this._paramItemEntry2.Margin = new System.Windows.Forms.Padding(0);
            this._paramItemEntry2.MaximumSize = new System.Drawing.Size(450, 49);
            this._paramItemEntry2.MinimumSize = new System.Drawing.Size(149, 35);
            this._paramItemEntry2.Name = "_paramItemEntry2";
            this._paramItemEntry2.ShowArrayIndex = true;
            this._paramItemEntry2.ShowField = true;
            this._paramItemEntry2.ShowIcon = false;
            this._paramItemEntry2.ShowReadOnly = true;
            this._paramItemEntry2.ShowStringIndex = false;
            this._paramItemEntry2.Size = new System.Drawing.Size(389, 35);
            this._paramItemEntry2.TabIndex = 8;
            this._paramItemEntry2.WidthOfConstant = 0;
            // 
            // _paramName2
            // 
            this._paramName2.AutoSize = true;
            this._paramName2.Location = new System.Drawing.Point(8, 13);
            this._paramName2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._paramName2.Name = "_paramName2";
            this._paramName2.Size = new System.Drawing.Size(60, 18);
            this._paramName2.TabIndex = 5;
            this._paramName2.Text = "Param2";
            // 
            // _paramPanel3
            // 
            this._paramPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._paramPanel3.Controls.Add(this._paramTypeCombo3);
            this._paramPanel3.Controls.Add(this._paramItemEntry3);
            this._paramPanel3.Controls.Add(this._paramName3);
            this._paramPanel3.Location = new System.Drawing.Point(14, 361);
            this._paramPanel3.Margin = new System.Windows.Forms.Padding(4);
            this._paramPanel3.Name = "_paramPanel3";
            this._paramPanel3.Size = new System.Drawing.Size(712, 51);
            this._paramPanel3.TabIndex = 11;
            // 
            // _paramTypeCombo3
            // 
            this._paramTypeCombo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paramTypeCombo3.FormattingEnabled = true;
            this._paramTypeCombo3.Items.AddRange(new object[] {
            "Number",
            "String"});
            this._paramTypeCombo3.Location = new System.Drawing.Point(180, 10);
            this._paramTypeCombo3.Margin = new System.Windows.Forms.Padding(4);
            this._paramTypeCombo3.Name = "_paramTypeCombo3";
            this._paramTypeCombo3.Size = new System.Drawing.Size(125, 26);
            this._paramTypeCombo3.TabIndex = 6;
            // 
            // _paramItemEntry3
            // 
            this._paramItemEntry3.HideIcon = false;
            this._paramItemEntry3.Location = new System.Drawing.Point(304, 10);
            this._paramItemEntry3.Margin = new System.Windows.Forms.Padding(0);
            this._paramItemEntry3.MaximumSize = new System.Drawing.Size(450, 49);
            this._paramItemEntry3.MinimumSize = new System.Drawing.Size(149, 35);
            this._paramItemEntry3.Name = "_paramItemEntry3";
            this._paramItemEntry3.ShowArrayIndex = true;
            this._paramItemEntry3.ShowField = true;
            this._paramItemEntry3.ShowIcon = false;
            this._paramItemEntry3.ShowReadOnly = true;
            this._paramItemEntry3.ShowStringIndex = false;
            this._paramItemEntry3.Size = new System.Drawing.Size(384, 35);
            this._paramItemEntry3.TabIndex = 8;
            this._paramItemEntry3.WidthOfConstant = 0;
            // 
            // _paramName3
            // 
            this._paramName3.AutoSize = true;
            this._paramName3.Location = new System.Drawing.Point(8, 13);
            this._paramName3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._paramName3.Name = "_paramName3";
            this._paramName3.Size = new System.Drawing.Size(60, 18);
            this._paramName3.TabIndex = 5;
            this._paramName3.Text = "Param3";
            // 
            // _paramPanel4
            // 
            this._paramPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._paramPanel4.Controls.Add(this._paramTypeCombo4);
            this._paramPanel4.Controls.Add(this._paramItemEntry4);
            this._paramPanel4.Controls.Add(this._paramName4);
            this._paramPanel4.Location = new System.Drawing.Point(14, 421);
            this._paramPanel4.Margin = new System.Windows.Forms.Padding(4);
            this._paramPanel4.Name = "_paramPanel4";
            this._paramPanel4.Size = new System.Drawing.Size(712, 51);
            this._paramPanel4.TabIndex = 11;
            // 
            // _paramTypeCombo4
            // 
            this._paramTypeCombo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paramTypeCombo4.FormattingEnabled = true;
            this._paramTypeCombo4.Items.AddRange(new object[] {
            "Number",
            "String"});
            this._paramTypeCombo4.Location = new System.Drawing.Point(180, 10);
            this._paramTypeCombo4.Margin = new System.Windows.Forms.Padding(4);
            this._paramTypeCombo4.Name = "_paramTypeCombo4";
            this._paramTypeCombo4.Size = new System.Drawing.Size(125, 26);
            this._paramTypeCombo4.TabIndex = 6;
            // 
            // _paramItemEntry4
            // 
            this._paramItemEntry4.HideIcon = false;
            this._paramItemEntry4.Location = new System.Drawing.Point(304, 10);
            this._paramItemEntry4.Margin = new System.Windows.Forms.Padding(0);
            this._paramItemEntry4.MaximumSize = new System.Drawing.Size(450, 49);
            this._paramItemEntry4.MinimumSize = new System.Drawing.Size(149, 35);
            this._paramItemEntry4.Name = "_paramItemEntry4";
            this._paramItemEntry4.ShowArrayIndex = true;
            this._paramItemEntry4.ShowField = true;
            this._paramItemEntry4.ShowIcon = false;
            this._paramItemEntry4.ShowReadOnly = true;
            this._paramItemEntry4.ShowStringIndex = false;
            this._paramItemEntry4.Size = new System.Drawing.Size(384, 35);
            this._paramItemEntry4.TabIndex = 8;
            this._paramItemEntry4.WidthOfConstant = 0;
            // 
            // _paramName4
            // 
            this._paramName4.AutoSize = true;
            this._paramName4.Location = new System.Drawing.Point(8, 13);
            this._paramName4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._paramName4.Name = "_paramName4";
            this._paramName4.Size = new System.Drawing.Size(60, 18);
            this._paramName4.TabIndex = 5;
            this._paramName4.Text = "Param4";
            // 
            // lblController
            // 
            this.lblController.AutoSize = true;
            this.lblController.Location = new System.Drawing.Point(14, 20);
            this.lblController.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblController.Name = "lblController";
            this.lblController.Size = new System.Drawing.Size(123, 18);
            this.lblController.TabIndex = 8;
            this.lblController.Text = "Motion Controller";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(14, 137);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(157, 18);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Command Description";
            // 
            // _paramPanel5
            // 
            this._paramPanel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._paramPanel5.Controls.Add(this._paramTypeCombo5);
            this._paramPanel5.Controls.Add(this._paramItemEntry5);
            this._paramPanel5.Controls.Add(this._paramName5);
            this._paramPanel5.Location = new System.Drawing.Point(14, 481);
            this._paramPanel5.Margin = new System.Windows.Forms.Padding(4);
            this._paramPanel5.Name = "_paramPanel5";
            this._paramPanel5.Size = new System.Drawing.Size(712, 51);
            this._paramPanel5.TabIndex = 11;
            // 
            // _paramTypeCombo5
            // 
            this._paramTypeCombo5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._paramTypeCombo5.FormattingEnabled = true;
            this._paramTypeCombo5.Items.AddRange(new object[] {
            "Number",
            "String"});
            this._paramTypeCombo5.Location = new System.Drawing.Point(180, 10);
            this._paramTypeCombo5.Margin = new System.Windows.Forms.Padding(4);
            this._paramTypeCombo5.Name = "_paramTypeCombo5";
            this._paramTypeCombo5.Size = new System.Drawing.Size(125, 26);
            this._paramTypeCombo5.TabIndex = 6;
            // 
            // _paramItemEntry5
            // 
            this._paramItemEntry5.HideIcon = false;
            this._paramItemEntry5.Location = new System.Drawing.Point(304, 10);
            this._paramItemEntry5.Margin = new System.Windows.Forms.Padding(0);
            this._paramItemEntry5.MaximumSize = new System.Drawing.Size(450, 49);
            this._paramItemEntry5.MinimumSize = new System.Drawing.Size(149, 35);
            this._paramItemEntry5.Name = "_paramItemEntry5";
            this._paramItemEntry5.ShowArrayIndex = true;
            this._paramItemEntry5.ShowField = true;
            this._paramItemEntry5.ShowIcon = false;
            this._paramItemEntry5.ShowReadOnly = true;
            this._paramItemEntry5.ShowStringIndex = false;
            this._paramItemEntry5.Size = new System.Drawing.Size(384, 35);
            this._paramItemEntry5.TabIndex = 8;
            this._paramItemEntry5.WidthOfConstant = 0;
            // 
            // _paramName5
            // 
            this._paramName5.AutoSize = true;
            this._paramName5.Location = new System.Drawing.Point(8, 13);
            this._paramName5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._paramName5.Name = "_paramName5";
            this._paramName5.Size = new System.Drawing.Size(60, 18);
            this._paramName5.TabIndex = 5;
            this._paramName5.Text = "Param5";
            // 
            // _descriptionText
            // 
            this._descriptionText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._descriptionText.Location = new System.Drawing.Point(17, 159);
            this._descriptionText.Margin = new System.Windows.Forms.Padding(4);
            this._descriptionText.Name = "_descriptionText";
            this._descriptionText.ReadOnly = true;
            this._descriptionText.Size = new System.Drawing.Size(630, 74);
            this._descriptionText.TabIndex = 0;
            this._descriptionText.Text = "";
            // 
            // _axisItemEntry
            // 
            this._axisItemEntry.HideIcon = false;
            this._axisItemEntry.Location = new System.Drawing.Point(171, 43);
            this._axisItemEntry.Margin = new System.Windows.Forms.Padding(0);
            this._axisItemEntry.MaximumSize = new System.Drawing.Size(450, 49);
            this._axisItemEntry.MinimumSize = new System.Drawing.Size(149, 35);
            this._axisItemEntry.Name = "_axisItemEntry";
            this._axisItemEntry.ShowArrayIndex = false;
            this._axisItemEntry.ShowField = false;
            this._axisItemEntry.ShowIcon = false;
            this._axisItemEntry.ShowReadOnly = true;
            this._axisItemEntry.ShowStringIndex = false;
            this._axisItemEntry.Size = new System.Drawing.Size(450, 35);
            this._axisItemEntry.TabIndex = 3;
            this._axisItemEntry.WidthOfConstant = 0;
            // 
            // lblAxis
            // 
            this.lblAxis.AutoSize = true;
            this.lblAxis.Location = new System.Drawing.Point(166, 20);
            this.lblAxis.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAxis.Name = "lblAxis";
            this.lblAxis.Size = new System.Drawing.Size(35, 18);
            this.lblAxis.TabIndex = 2;
            this.lblAxis.Text = "Axis";
            // 
            // _commandCombo
            // 
            this._commandCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._commandCombo.FormattingEnabled = true;
            this._commandCombo.Location = new System.Drawing.Point(14, 103);
            this._commandCombo.Margin = new System.Windows.Forms.Padding(4);
            this._commandCombo.Name = "_commandCombo";
            this._commandCombo.Size = new System.Drawing.Size(242, 26);
            this._commandCombo.TabIndex = 1;
            this._commandCombo.SelectedIndexChanged += new System.EventHandler(this.CommandCombo_IndexChanged);
            // 
            // lblSelectCommand
            // 
            this.lblSelectCommand.AutoSize = true;
            this.lblSelectCommand.Location = new System.Drawing.Point(21, 81);
            this.lblSelectCommand.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelectCommand.Name = "lblSelectCommand";
            this.lblSelectCommand.Size = new System.Drawing.Size(128, 18);
            this.lblSelectCommand.TabIndex = 0;
            this.lblSelectCommand.Text = "Motion Command";
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.PropertiesControl);
            this.tabProperties.Location = new System.Drawing.Point(4, 27);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new System.Windows.Forms.Padding(4);
            this.tabProperties.Size = new System.Drawing.Size(780, 631);
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // PropertiesControl
            // 
            this.PropertiesControl.BackColor = System.Drawing.SystemColors.Control;
            this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
            this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4);
            this.PropertiesControl.Name = "PropertiesControl";
            this.PropertiesControl.Size = new System.Drawing.Size(772, 623);
            this.PropertiesControl.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(437, 686);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 31);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(559, 686);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 31);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Enabled = false;
            this.btnHelp.Location = new System.Drawing.Point(680, 686);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(112, 31);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // DlgMotionBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 734);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DlgMotionBlock";
            this.Text = "Motion Block";
            this.tabControl.ResumeLayout(false);
            this.tabExpression.ResumeLayout(false);
            this.tabExpression.PerformLayout();
            this._paramPanel1.ResumeLayout(false);
            this._paramPanel1.PerformLayout();
            this._paramPanel2.ResumeLayout(false);
            this._paramPanel2.PerformLayout();
            this._paramPanel3.ResumeLayout(false);
            this._paramPanel3.PerformLayout();
            this._paramPanel4.ResumeLayout(false);
            this._paramPanel4.PerformLayout();
            this._paramPanel5.ResumeLayout(false);
            this._paramPanel5.PerformLayout();
            this.tabProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.TabControl tabControl;
        System.Windows.Forms.TabPage tabExpression;
        System.Windows.Forms.TabPage tabProperties;
        /// <summary>
        /// Filled from the block in the constructor, between SaveProperties and the Cancel path's
        /// RestoreProperties.
        /// </summary>
        PropertiesControl PropertiesControl;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.Button btnCancel;
        System.Windows.Forms.Button btnHelp;
        System.Windows.Forms.Label labelDescription;
        /// <summary>
        /// Read-only. Shows the command description, plus a units line for Copley sub-commands.
        /// </summary>
        System.Windows.Forms.RichTextBox _descriptionText;
        DataItemEntry _axisItemEntry;
        System.Windows.Forms.Label lblAxis;
        System.Windows.Forms.ComboBox _commandCombo;
        System.Windows.Forms.Label lblSelectCommand;
        System.Windows.Forms.Label lblController;
        DataItemEntry _paramItemEntry1;
        /// <summary>
        /// The designer preloads the string items "Number" and "String" into each type combo.
        /// FillParamTypeCombo clears them and adds DataItemType values, which
        /// ParamTypeCombo_IndexChanged casts back.
        /// </summary>
        System.Windows.Forms.ComboBox _paramTypeCombo1;
        System.Windows.Forms.Label _paramName1;
        System.Windows.Forms.Panel _paramPanel1;
        System.Windows.Forms.Panel _paramPanel3;
        System.Windows.Forms.ComboBox _paramTypeCombo3;
        DataItemEntry _paramItemEntry3;
        System.Windows.Forms.Label _paramName3;
        System.Windows.Forms.Panel _paramPanel4;
        System.Windows.Forms.ComboBox _paramTypeCombo4;
        DataItemEntry _paramItemEntry4;
        System.Windows.Forms.Label _paramName4;
        System.Windows.Forms.Panel _paramPanel5;
        System.Windows.Forms.ComboBox _paramTypeCombo5;
        DataItemEntry _paramItemEntry5;
        System.Windows.Forms.Label _paramName5;
        System.Windows.Forms.Panel _paramPanel2;
        System.Windows.Forms.ComboBox _paramTypeCombo2;
        DataItemEntry _paramItemEntry2;
        System.Windows.Forms.Label _paramName2;
        /// <summary>
        /// Read-only. Shows the active controller's name.
        /// </summary>
        System.Windows.Forms.TextBox _controllerTextBox;
        System.Windows.Forms.Label lblSubCommand;
        /// <summary>
        /// Hidden by the designer. It is shown by InitializeExpression for a loaded sub-command and
        /// by CommandCombo_IndexChanged for commands with subs.
        /// </summary>
        System.Windows.Forms.ComboBox subCommandCombo;
        System.Windows.Forms.RadioButton rbSet;
        /// <summary>
        /// Checked in the designer, so a newly chosen sub-command starts as Get unless the user
        /// picks Set.
        /// </summary>
        System.Windows.Forms.RadioButton rbGet;
        /// <summary>
        /// Sits in _paramPanel2 at a negative Y, above the panel's visible area. It is not in
        /// _paramItemEntryList, so no handler is attached to it.
        /// </summary>
        DataItemEntry dataItemEntry1;
    }
}
