/*
 * Edits a COM block through a private copy of its expression, shown as a form with an operation
 * choice (Read, Write or Control), a data item type, a byte count and an options panel for the
 * chosen operation. The constructor creates the controls, hooks the entry callbacks and loads the
 * copy into the controls: InitializeUI sets a Read/String default layout and InitializeExpression
 * then applies the stored expression. Both run with _initializing set, so most handlers ignore the
 * Checked changes they cause. After that, handlers copy each user change into _expression. OK
 * validates the copy and hands it to the block, and Cancel restores the properties saved at
 * construction.
 */
using System;
using System.Windows.Forms;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Dialog that edits a COM block through a private copy of its expression. The copy reaches the
    /// block only from OK, and only when its expression string differs. Cancel restores the
    /// properties saved at construction.
    /// </summary>
    public class DlgComBlock : DlgBlockEditBase
    {
        // Size of the constant count field.
        private const int SizeOfConstCountField = 100;

        #region Members

        /// <summary>
        /// The block being edited. It must be a CComBlock, because the `as` cast yields null for
        /// any other block type and the first member access on it then throws.
        /// </summary>
        private readonly CComBlock _block;
        /// <summary>
        /// Working copy that every handler writes to. The block sees it only when BtnOK_Click
        /// assigns it, and after that the dialog and the block share this one object.
        /// </summary>
        private readonly CComExpression _expression;

        /// <summary>
        /// Chart ID of the block's flowchart, passed to every DataItemEntry.Setup call so that
        /// browsing is scoped to that chart.
        /// </summary>
        private readonly int _chartID;
        /// <summary>
        /// True only inside InitializeUI and InitializeExpression. Handlers that test it return at
        /// once, so programmatic Checked assignments do not write back into _expression. The
        /// write-terminator handlers and the entry callbacks do not test it.
        /// </summary>
        private bool _initializing;

        private TabControl tabControl;
        private TabPage tabExpression;
        private TabPage tabProperties;
        private PropertiesControl PropertiesControl;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        /// <summary>
        /// Read options panel. groupTerminators and groupControl are moved onto its location in
        /// InitializeUI, so only visibility tells the three panels apart.
        /// </summary>
        private GroupBox groupTermination;
        private CheckBox chkReadTermCopy;
        private CheckBox chkReadTermSpecial;
        private CheckBox chkReadTermCRLF;
        private CheckBox chkReadTermCount;
        private GroupBox groupByteCount;
        private RadioButton rbDataItemCount;
        private RadioButton rbFixedCount;
        private GroupBox groupDataItem;
        private RadioButton rbStringArrayDI;
        private RadioButton rbByteArrayDI;
        private RadioButton rbStringDI;
        private Label label1;
        private GroupBox groupOperation;
        private RadioButton rbControl;
        private RadioButton rbWrite;
        private RadioButton rbRead;
        private GroupBox groupTerminators;
        private Button btnASCIIWrite;
        /// <summary>
        /// Chooses the COM port item. Each change reaches _expression.DIPortRef through
        /// ComChangedCallBack.
        /// </summary>
        private DataItemEntry PortDataEntry;
        private RadioButton rbWriteTermChar;
        private RadioButton rbWriteTermCRLF;
        private RadioButton rbWriteTermNone;
        /// <summary>
        /// Chooses the data item to read or write. Its type and filter are reset by each data item
        /// type radio button.
        /// </summary>
        private DataItemEntry DI_DataEntry;
        /// <summary>
        /// Byte count entry. It is 100 wide for a constant count and 295 wide for a data item, so
        /// the range label can sit beside the constant field.
        /// </summary>
        private DataItemEntry CountDataEntry;
        /// <summary>
        /// Read termination character editor. ReadTermChar_Changed copies its value into the
        /// expression, and UpdateTerminationChars copies it again on OK.
        /// </summary>
        private ConstantEntry constReadTermChar;
        private GroupBox groupControl;
        private CheckBox chkEmptyInput;
        private CheckBox chkSetDTROn;
        private CheckBox chkSetRTSOn;
        private CheckBox chkCancelWrite;
        private CheckBox chkEmptyOutput;
        private CheckBox chkSetDTROff;
        private CheckBox chkSetRTSOff;
        private CheckBox chkCancelRead;
        /// <summary>
        /// Range hint for a constant byte count. Its designer text is "(1-255)", and it is shown
        /// only for constant counts.
        /// </summary>
        private Label lblCountRange;
        /// <summary>
        /// Write termination character editor, fed back by WriteTermChar_Changed and by
        /// UpdateTerminationChars.
        /// </summary>
        private ConstantEntry constWriteTermChar;
        /// <summary>
        /// Designer container, disposed in Dispose together with anything registered in it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construction

        /// <summary>
        /// The order of steps matters here. The DataWorks reference is set on the DataItemEntry
        /// type before any entry is built. Controls must exist before they are set up. The
        /// expression is loaded before SaveProperties, so the saved state is the one the dialog
        /// opened with. The tab index is the numeric value of the EditDialogTab passed in.
        /// </summary>
        public DlgComBlock(CBlockBase block, EditDialogTab tab)
        {
            // Set the DataWorks reference on the DataItemEntry.
            DataItemEntry.SetDataWorksRef(block.DataWorks);

            // Must call InitializeComponent() first
            InitializeComponent();

            // Cache the Chart ID
            _chartID = ((CFlowchartBase)block.Flowchart).OID.ChartID;

            // Create local copies of the block and its data
            _block = block as CComBlock;
            // Edits go to this copy, so the block's own expression stays untouched until OK.
            _expression = new CComExpression(block.Expression as CComExpression);

            // Hook the callbacks to the controls
            PortDataEntry.ItemChanged_Event += ComChangedCallBack;
            // Port entry is set for a Comm item. For a non-empty Read or Write expression,
            // InitializeExpression sets it up again from the stored port ref.
            PortDataEntry.Setup(DataItemType.Comm, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
            // DI_DataEntry gets no Setup here. InitializeExpression sets it up for an empty
            // expression and for Read or Write; for a stored Control expression it stays unset
            // until a data item type button is clicked.
            DI_DataEntry.ItemChanged_Event += DIDataChangedCallBack;
            CountDataEntry.ItemChanged_Event += ChangedCallBack;
            // Default count entry accepts an integer constant or a number data item. LayoutForRead
            // replaces it when a stored count ref exists.
            CountDataEntry.Setup(DataItemType.Number, DataEntryType.IntegerConst | DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
            // Keep this equal to the offset used for lblCountRange in InitializeUI, so the range
            // label sits right after the constant field.
            CountDataEntry.WidthOfConstant = SizeOfConstCountField;

            // ASCII chat for received terminators.
            constReadTermChar.Setup(DataItemType.Byte);
            // Shows the stored character at first. LayoutForRead later overwrites it with 0 when
            // the special character option is off.
            constReadTermChar.ItemRef.SetByteConstantValue(_expression.ReadTerminationChar);
            constReadTermChar.UpdateValue();
            // The handler is hooked only after the initial value is set, and it has no
            // _initializing test, so later edits of the field reach the expression at any time.
            constReadTermChar.ConstChanged_Event += ReadTermChar_Changed;

            // ASCII chat for transmitted terminators.
            constWriteTermChar.Setup(DataItemType.Byte);
            constWriteTermChar.ItemRef.SetByteConstantValue(_expression.WriteTerminationChar);
            constWriteTermChar.UpdateValue();
            // Same pattern as the read character: the value is loaded first and the change handler
            // is hooked afterwards.
            constWriteTermChar.ConstChanged_Event += WriteTermChar_Changed;

            // Initialize the UI
            InitializeUI();

            // Initialize the expression
            InitializeExpression();

            // Save the Block properties for possible restore upon cancellation
            SaveProperties(_block);

            // Pass the block being edited to the properties control
            PropertiesControl.Initialize(_block);

            // Set the tab
            tabControl.SelectedIndex = (int)tab;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Establishes the neutral Read/String layout before the stored expression is applied.
        /// InitializeExpression depends on running after it.
        /// </summary>
        private void InitializeUI()
        {
            // Setting Checked here raises the CheckedChanged handlers, and this flag makes most of
            // them return before they write to _expression.
            _initializing = true;

            // Set the control panel located at the same position as the options group
            groupTerminators.Location = groupTermination.Location;
            // All three option panels share one spot, so exactly one may be visible at a time;
            // SetGroupVisibility keeps that.
            groupControl.Location = groupTermination.Location;

            // Setup numeric constant data field labels
            lblCountRange.Location = new System.Drawing.Point(CountDataEntry.Location.X + SizeOfConstCountField, CountDataEntry.Location.Y);
            // The label sits at X = 19 + 100 = 119, Y = 61 for the designer position of
            // CountDataEntry. It is hidden until a constant count is shown.
            lblCountRange.Visible = false;

            // Hide all panels until the Operation group radio button is enabled
            rbRead.Checked = true;
            // With _initializing set, String_CheckedChanged returns early, so DI_DataEntry is not
            // set up by this assignment.
            rbStringDI.Checked = true;
            groupByteCount.Visible = true;
            groupControl.Visible = false;
            groupTerminators.Visible = false;
            groupTermination.Visible = true;

            _initializing = false;
        }

        /// <summary>
        /// Loads the stored expression into the controls, or writes Read defaults into the copy
        /// when it is empty. The layout switch at the end then applies the operation's options
        /// panel.
        /// </summary>
        private void InitializeExpression()
        {
            _initializing = true;

            // If there is no valid expression yet - configure the defaults
            if (_expression.IsEmpty())
            {
                // Setup defaults
                rbRead.Checked = true;
                rbStringDI.Checked = true;
                // The defaults are written straight into _expression because the matching
                // CheckedChanged handlers return early while _initializing is set. An empty
                // expression therefore opens as a Read into a String item, terminated by CR/LF
                // only.
                DI_DataEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
                _expression.ComOperation = ComOperation.Read;
                _expression.ReadTermCRLFOption = true;
                chkReadTermCRLF.Checked = true;
                _expression.ReadTermCharOption = false;
                _expression.ReadTermCountOption = false;
                _expression.ReadTermCopyOption = false;
            }
            else
            {
                // Set the RadioButton for the com operation
                switch (_expression.ComOperation)
                {
                    // No default case: an operation outside these three leaves the Read button
                    // that InitializeUI checked.
                    case ComOperation.Read:
                        rbRead.Checked = true;
                        break;
                    case ComOperation.Write:
                        rbWrite.Checked = true;
                        break;
                    case ComOperation.Control:
                        rbControl.Checked = true;
                        break;
                }

                // Load the Ref's
                if (_expression.ComOperation != ComOperation.Control)
                {
                    // Select the appropriate data item type
                    if (_expression.DIDataRef.IsArrayEx)
                    {
                        // An array ref whose root type is Array selects Byte Array; any other
                        // array ref selects String Array.
                        if (_expression.DIDataRef.RootType == DataItemType.Array)
                            rbByteArrayDI.Checked = true;
                        else
                            rbStringArrayDI.Checked = true;
                    }
                    else
                    {
                        // Any non-array ref is shown as a String item.
                        rbStringDI.Checked = true;
                    }
                    // The port and data refs are loaded only for Read and Write. A stored Control
                    // expression keeps the Comm port setup from the constructor, without its
                    // stored ref.
                    PortDataEntry.Setup(_expression.DIPortRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
                    DI_DataEntry.Setup(_expression.DIDataRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
                }
            }

            // Setup the UI according to the COM operation
            switch (_expression.ComOperation)
            {
                // Each layout method ends in SetGroupVisibility, so exactly one options panel is
                // left visible.
                case ComOperation.Read:
                    LayoutForRead();
                    break;
                case ComOperation.Write:
                    LayoutForWrite();
                    break;
                case ComOperation.Control:
                    LayoutForControl();
                    break;
            }

            // From here on, user clicks reach the handlers and change _expression.
            _initializing = false;
        }

        /// <summary>
        /// Runs while _initializing is true, so setting the check boxes copies stored flags into
        /// controls without firing writes back.
        /// </summary>
        private void LayoutForRead()
        {
            // Set the expression check boxes
            chkReadTermCount.Checked = _expression.ReadTermCountOption;
            chkReadTermCRLF.Checked = _expression.ReadTermCRLFOption;
            chkReadTermSpecial.Checked = _expression.ReadTermCharOption;
            chkReadTermCopy.Checked = _expression.ReadTermCopyOption;

            // Determine the type of byte count DataItem
            if (_expression.ReadTermCountOption)
            {
                groupByteCount.Enabled = true;

                // Select the appropriate data item type
                if (_expression.CountRef is CConstItemRef)
                {
                    lblCountRange.Visible = true;
                    // A constant count shows the range label. Both branches differ only in that
                    // label. A count ref that is neither a constant nor a data item ref keeps the
                    // constructor's count setup.
                    CountDataEntry.Setup(
                        _expression.CountRef,
                        k.DIType2EntryMap[_expression.CountRef.BaseType],
                        _chartID,
                        DataItemFilter.All,
                        (FieldFilter)0);
                }
                // Select the appropriate data item type
                else if (_expression.CountRef is CDataItemRef)
                {
                    lblCountRange.Visible = false;
                    CountDataEntry.Setup(
                        _expression.CountRef,
                        k.DIType2EntryMap[_expression.CountRef.BaseType],
                        _chartID,
                        DataItemFilter.All,
                        (FieldFilter)0);
                }
            }

            // Set the fixed count button
            rbFixedCount.Checked = _expression.IsByteCountFixed;

            // Configure the read termination char
            constReadTermChar.Enabled = _expression.ReadTermCharOption;
            // While the special character option is off, the field shows 0 instead of the stored
            // character.
            constReadTermChar.ItemRef.SetByteConstantValue(_expression.ReadTermCharOption ? _expression.ReadTerminationChar : (byte)0);
            // Refreshes the field after the ref was changed, as the constructor does after its
            // initial load.
            constReadTermChar.UpdateValue();

            // Runs last, so its Enabled values for the data item and byte count groups replace the
            // ones set above.
            SetGroupVisibility();
        }

        /// <summary>
        /// When several write flags are set, CRLF wins over the special character, and the
        /// character wins over None. Because the write terminator handlers are unguarded, each
        /// assignment here also rewrites the matching flag in _expression.
        /// </summary>
        private void LayoutForWrite()
        {
            // Set the appropriate radio buttons
            if (_expression.WriteTermCRLFOption)
                rbWriteTermCRLF.Checked = true;
            else if (_expression.WriteTermCharOption)
                rbWriteTermChar.Checked = true;
            else
                rbWriteTermNone.Checked = true;

            // Two lowercase hex digits, so a terminator of 10 shows as "0x0a".
            constWriteTermChar.Text = $"0x{_expression.WriteTerminationChar:x2}";

            // Enable the group
            groupByteCount.Enabled = true;

            // Only the fixed count button is set here. When IsByteCountFixed is false, that just
            // unchecks it.
            rbFixedCount.Checked = _expression.IsByteCountFixed;

            // Configure the write termination char
            constWriteTermChar.Enabled = _expression.WriteTermCharOption;
            // While the character option is off, the ref holds 0. UpdateTerminationChars reads the
            // ref back only when the option is on, so the stored character is kept.
            constWriteTermChar.ItemRef.SetByteConstantValue(_expression.WriteTermCharOption ? _expression.WriteTerminationChar : (byte)0);

            SetGroupVisibility();
        }

        /// <summary>
        /// Each check box mirrors one ControlFlags bit. HasFlag is true only when that bit is set
        /// in ControlOptions.
        /// </summary>
        private void LayoutForControl()
        {
            // Set the expression check boxes
            CComExpression.ControlFlags options = _expression.ControlOptions;
            chkCancelRead.Checked = options.HasFlag(CComExpression.ControlFlags.CancelRead);
            chkCancelWrite.Checked = options.HasFlag(CComExpression.ControlFlags.CancelWrite);
            chkEmptyInput.Checked = options.HasFlag(CComExpression.ControlFlags.EmptyInput);
            chkEmptyOutput.Checked = options.HasFlag(CComExpression.ControlFlags.EmptyOutput);
            chkSetDTROn.Checked = options.HasFlag(CComExpression.ControlFlags.DTROn);
            chkSetDTROff.Checked = options.HasFlag(CComExpression.ControlFlags.DTROff);
            chkSetRTSOn.Checked = options.HasFlag(CComExpression.ControlFlags.RTSOn);
            chkSetRTSOff.Checked = options.HasFlag(CComExpression.ControlFlags.RTSOff);

            // Disable groups
            groupByteCount.Enabled = false;

            // For Control this hides the read and write panels and disables the data item and byte
            // count groups.
            SetGroupVisibility();
        }

        /// <summary>
        /// Hides every panel first, then shows the one for the current operation. Callers run this
        /// last, so its Enabled values for the data item and byte count groups override any set
        /// earlier.
        /// </summary>
        private void SetGroupVisibility()
        {
            // Set the appropriate panel visible
            groupTermination.Visible = false;
            // All three panels are hidden first. An operation outside the switch therefore leaves
            // none visible.
            groupTerminators.Visible = false;
            groupControl.Visible = false;

            // Read and Write both enable the data item and byte count groups, whatever
            // SetupCountGroup or ReadTermCount_CheckedChanged chose before.
            switch (_expression.ComOperation)
            {
                case ComOperation.Read:
                    groupTermination.Visible = true;
                    groupDataItem.Enabled = true;
                    groupByteCount.Enabled = true;
                    break;
                case ComOperation.Write:
                    groupTerminators.Visible = true;
                    groupDataItem.Enabled = true;
                    groupByteCount.Enabled = true;
                    break;
                case ComOperation.Control:
                    groupControl.Visible = true;
                    groupDataItem.Enabled = false;
                    groupByteCount.Enabled = false;
                    break;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Order matters: the terminator characters are copied in first so validation sees them;
        /// then validation runs; then the string comparison decides whether the block is touched.
        /// The dialog closes only after validation passes.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // First update the terminaton chars if necessary
            UpdateTerminationChars();

            // Now validate the expression.
            if (!_expression.Validate(ValidateMode.Verify))
            {
                // A failed Validate is expected to have queued a message on the block; only the
                // first queued one is shown, and the dialog stays open.
                ShowValidationMessage showError = new ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
                // Modal, so the dialog waits here until the message is dismissed and then stays
                // open for corrections.
                showError.ShowDialog();
                return;
            }

            // We need to see if any properties have changed and if so then
            // set the dirty flag
            string expr = _expression.GetExpressionString();
            // An unchanged expression string leaves the block alone, so opening and closing with
            // OK changes nothing.
            if (_block.ExpressionString != expr)
            {
                // Reset the expression for the block to get it recalculated and re-saved
                _block.ExpressionString = expr;
                // Hands the dialog's copy to the block; from here both refer to the same
                // expression object.
                _block.Expression = _expression;
            }

            // If we got to here, then we had no problems and we can return.
            DialogResult = DialogResult.OK;
            // DialogResult is set before Close, so the caller of ShowDialog receives OK.
            Close();
        }

        /// <summary>
        /// This method updates the termination chars from the dynamically
        /// changing data entry controls due to the termination char expression flag
        /// settings.
        /// </summary>
        private void UpdateTerminationChars()
        {
            // Only one character is copied back. When both options are set, only the read
            // character is copied.
            if (_expression.ReadTermCharOption)
                _expression.ReadTerminationChar = constReadTermChar.ItemRef.GetByteConstantValue();
            else if (_expression.WriteTermCharOption)
                _expression.WriteTerminationChar = constWriteTermChar.ItemRef.GetByteConstantValue();
        }

        /// <summary>
        /// The working copy is simply dropped. Block.Expression is never changed on this path, and
        /// RestoreProperties undoes edits made through PropertiesControl.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Restore the block properties
            RestoreProperties(_block);
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The Help button is disabled in the designer, so this empty handler is not reached
        /// through a click.
        /// </summary>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the chosen port item in the working copy as soon as the entry reports a change.
        /// </summary>
        private void ComChangedCallBack(object sender, CItemRef diRef)
        {
            // The assert is checked only in debug builds. In release, a ref of another kind makes
            // the cast throw InvalidCastException.
            App.DebugAssert(diRef.IsDIRef);
            _expression.DIPortRef = (CDataItemRef)diRef;
        }

        /// <summary>
        /// Same cast rule as the port callback: the ref must be a data item ref or the cast throws
        /// in release builds.
        /// </summary>
        private void DIDataChangedCallBack(object sender, CItemRef diRef)
        {
            App.DebugAssert(diRef.IsDIRef);
            _expression.DIDataRef = (CDataItemRef)diRef;
        }

        /// <summary>
        /// Setting null here is possible; FixedCount_CheckedChanged and
        /// DataItemCount_CheckedChanged clear the ref the same way.
        /// </summary>
        private void ChangedCallBack(object sender, CItemRef diRef)
        {
            // The count accepts a constant or a data item ref, so no cast is made here.
            _expression.CountRef = diRef;
        }

        /// <summary>
        /// Switches the working copy to Read and shows the read options panel. Existing option
        /// flags and refs are kept.
        /// </summary>
        private void Read_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            // CheckedChanged fires on the button losing the check as well as the one gaining it;
            // only the new selection may set the operation.
            if (!rbRead.Checked) return;

            _expression.ComOperation = ComOperation.Read;
            // Only visibility and Enabled change here; the check boxes still show the values
            // loaded at open or set since.
            SetGroupVisibility();
        }

        private void Write_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (!rbWrite.Checked) return;

            // Write flags already in the copy stay as they are; only the panel changes.
            _expression.ComOperation = ComOperation.Write;
            SetGroupVisibility();
        }

        private void Control_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (!rbControl.Checked) return;

            // Control flags stay as last set; the data item and byte count groups are disabled by
            // SetGroupVisibility.
            _expression.ComOperation = ComOperation.Control;
            SetGroupVisibility();
        }

        /// <summary>
        /// All three data item type buttons drop the current data ref and reconfigure DI_DataEntry,
        /// so switching type and back still requires choosing the item again.
        /// </summary>
        private void String_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            // The sender is always one of the three radio buttons wired in InitializeComponent, so
            // the cast holds.
            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked) return;

            // The old ref is dropped because it may be of the wrong type for the new choice, so a
            // data item must be chosen again.
            _expression.DIDataRef = null;
            DI_DataEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, (FieldFilter)0);
            // SetupCountGroup runs before SetGroupVisibility, and the latter has the final word on
            // Enabled for the byte count group.
            SetupCountGroup();
            SetGroupVisibility();
        }

        /// <summary>
        /// Decides Enabled for the byte count group and matches the entry width and range label to
        /// the count kind. For example, with Byte Array selected the group is enabled even for
        /// Write.
        /// </summary>
        private void SetupCountGroup()
        {
            // Enable/disable the Byte Count for READ
            groupByteCount.Enabled = false;
            // Byte arrays always get a byte count. Other types get one only for a read with the
            // fixed count option checked.
            if (rbByteArrayDI.Checked)
                groupByteCount.Enabled = true;
            else if (_expression.ComOperation == ComOperation.Read && chkReadTermCount.Checked)
                groupByteCount.Enabled = true;

            // Set up the byte count controls
            if (rbFixedCount.Checked)
            {
                // 100 equals the offset used for the range label, so the label begins where the
                // field ends.
                CountDataEntry.Width = SizeOfConstCountField;
                lblCountRange.Visible = true;
            }
            else
            {
                // The wider field leaves room for the data item name; the range hint does not
                // apply to a data item.
                CountDataEntry.Width = 295;
                lblCountRange.Visible = false;
            }
        }

        private void ByteArray_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked) return;
            // Cleared before Setup so the copy never keeps a ref whose type no longer matches the
            // chosen kind.
            _expression.DIDataRef = null;
            // Both array choices set up Array; only the filter differs, WRITE_OK here and
            // BIT_SETTABLE for String Array.
            DI_DataEntry.Setup(DataItemType.Array, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.Byte, (FieldFilter)0);
            // Byte Array always enables the count group in SetupCountGroup.
            SetupCountGroup();
            SetGroupVisibility();
        }

        private void StringArray_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked) return;

            _expression.DIDataRef = null;
            // Same Array type as Byte Array, but with DataItemFilter.String, so only string arrays
            // are offered.
            DI_DataEntry.Setup(
                DataItemType.Array, DataEntryType.TagOrDI | DataEntryType.Browse,
                _chartID,
                DataItemFilter.String,
                (FieldFilter)0);
            SetupCountGroup();
            SetGroupVisibility();
        }

        /// <summary>
        /// Switching to a constant count discards the previous count ref and sets up a plain
        /// integer constant entry.
        /// </summary>
        private void FixedCount_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked) return;

            lblCountRange.Visible = true;
            // Switching between constant and data item count discards the previous count ref.
            _expression.CountRef = null;
            CountDataEntry.Width = SizeOfConstCountField;
            // IntegerConst alone, without TagOrDI or Browse, restricts the entry to a typed
            // constant.
            CountDataEntry.Setup(
                DataItemType.IntegerConst,
                DataEntryType.IntegerConst,
                _chartID,
                DataItemFilter.All,
                (FieldFilter)0);
        }


        /// <summary>
        /// Switching to a data item count clears the ref and offers only number data items, with no
        /// constant.
        /// </summary>
        private void DataItemCount_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked) return;

            lblCountRange.Visible = false;
            _expression.CountRef = null;
            CountDataEntry.Width = 295;
            // No IntegerConst flag here, so a literal count cannot be typed.
            CountDataEntry.Setup(
                DataItemType.Number, DataEntryType.TagOrDI | DataEntryType.Browse,
                _chartID,
                DataItemFilter.All,
                (FieldFilter)0);

        }

        /// <summary>
        /// Ties the fixed number of bytes option to the byte count group. When the option is
        /// cleared the group is hidden and disabled, but CountRef is kept.
        /// </summary>
        private void ReadTermCount_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            // The option follows the check box state directly, so unchecking clears it in the
            // copy.
            _expression.ReadTermCountOption = chkReadTermCount.Checked;
            // Unlike elsewhere, this also hides the byte count group when the option is cleared.
            groupByteCount.Visible = _expression.ReadTermCountOption;
            groupByteCount.Enabled = _expression.ReadTermCountOption;
            // If the button was not yet checked, this raises FixedCount_CheckedChanged, which
            // clears CountRef and sets up a constant entry. If it was already checked, no event
            // fires and the current count stays.
            rbFixedCount.Checked = true;
        }

        private void rbReadTermCRLF_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            // CR/LF and the other read options are independent check boxes; any combination can be
            // stored.
            _expression.ReadTermCRLFOption = chkReadTermCRLF.Checked;
        }

        private void rbReadTermChar_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            // Turning the option off only disables the field; ReadTerminationChar keeps its last
            // value.
            _expression.ReadTermCharOption = chkReadTermSpecial.Checked;
            constReadTermChar.Enabled = _expression.ReadTermCharOption;
        }

        private void rbReadCopyTerm_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            // Independent of the other read flags, so it can be stored even with no terminator
            // option set.
            _expression.ReadTermCopyOption = chkReadTermCopy.Checked;
        }

        /// <summary>
        /// Only a CConstItemRef carries a byte; any other object is ignored and the stored
        /// character stays unchanged.
        /// </summary>
        private void ReadTermChar_Changed(object sender, object itemRef)
        {
            if (itemRef is CConstItemRef constRef)
                _expression.ReadTerminationChar = constRef.GetByteConstantValue();
        }

        private void rbWriteTermNone_CheckedChanged(object sender, EventArgs e)
        {
            // These three handlers do not test _initializing, so the Checked values set in
            // LayoutForWrite also write the matching flags. Each fires on uncheck too, which
            // clears the flag of the button losing the check.
            _expression.WriteTermNoneOption = rbWriteTermNone.Checked;
            // None never uses a character, so the field is disabled regardless of checked state.
            constWriteTermChar.Enabled = false;

        }

        private void rbWriteTermCRLF_CheckedChanged(object sender, EventArgs e)
        {
            _expression.WriteTermCRLFOption = rbWriteTermCRLF.Checked;
            // Fires for both check and uncheck, each time disabling the character field.
            constWriteTermChar.Enabled = false;
        }

        private void rbWriteTermChar_CheckedChanged(object sender, EventArgs e)
        {
            _expression.WriteTermCharOption = rbWriteTermChar.Checked;
            // Also runs when this button loses the check, which enables the field even though
            // another button is now selected.
            constWriteTermChar.Enabled = true;
        }

        private void WriteTermChar_Changed(object sender, object itemRef)
        {
            // Same type test as the read handler; non-constant refs leave WriteTerminationChar
            // unchanged.
            if (itemRef is CConstItemRef constRef)
                _expression.WriteTerminationChar = constRef.GetByteConstantValue();
        }

        /// <summary>
        /// The only button wired here is hidden in the designer, and the handler does nothing.
        /// </summary>
        private void ASCIIButton_Click(object sender, EventArgs e)
        {
        }

        private void CancelRead_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            // Each box owns one bit. For example, |= CancelRead sets that bit alone and &=
            // ~CancelRead clears it, leaving the other flags as they were.
            if (chkCancelRead.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.CancelRead;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.CancelRead;
        }

        /// <summary>
        /// Sets or clears the EmptyInput bit only.
        /// </summary>
        private void EmptyInput_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkEmptyInput.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.EmptyInput;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.EmptyInput;
        }

        /// <summary>
        /// DTR On and DTR Off are separate bits; no handler clears one when the other is set, so
        /// both can be stored.
        /// </summary>
        private void SetDTROn_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkSetDTROn.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.DTROn;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.DTROn;
        }

        /// <summary>
        /// Sets or clears the RTSOn bit; RTSOff has its own handler.
        /// </summary>
        private void SetRTSOn_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkSetRTSOn.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.RTSOn;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.RTSOn;
        }

        /// <summary>
        /// Sets or clears the CancelWrite bit only.
        /// </summary>
        private void CancelWrite_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkCancelWrite.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.CancelWrite;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.CancelWrite;
        }

        /// <summary>
        /// Sets or clears the EmptyOutput bit only.
        /// </summary>
        private void EmptyOutput_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkEmptyOutput.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.EmptyOutput;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.EmptyOutput;
        }

        /// <summary>
        /// Sets or clears the DTROff bit independently of DTROn.
        /// </summary>
        private void SetDTROff_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkSetDTROff.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.DTROff;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.DTROff;
        }

        /// <summary>
        /// Sets or clears the RTSOff bit independently of RTSOn.
        /// </summary>
        private void SetRTSOff_CheckedChanged(object sender, EventArgs e)
        {
            if (_initializing) return;
            if (chkSetRTSOff.Checked)
                _expression.ControlOptions |= CComExpression.ControlFlags.RTSOff;
            else
                _expression.ControlOptions &= ~CComExpression.ControlFlags.RTSOff;
        }

        #endregion

        #region Windows Form Designer generated methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose and only when the designer
            // created it; base.Dispose then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabExpression = new System.Windows.Forms.TabPage();
            this.groupTerminators = new System.Windows.Forms.GroupBox();
            this.constWriteTermChar = new ConstantEntry();
            this.btnASCIIWrite = new System.Windows.Forms.Button();
            this.rbWriteTermChar = new System.Windows.Forms.RadioButton();
            this.rbWriteTermCRLF = new System.Windows.Forms.RadioButton();
            this.rbWriteTermNone = new System.Windows.Forms.RadioButton();
            this.groupTermination = new System.Windows.Forms.GroupBox();
            this.groupControl = new System.Windows.Forms.GroupBox();
            this.chkEmptyInput = new System.Windows.Forms.CheckBox();
            this.chkSetDTROn = new System.Windows.Forms.CheckBox();
            this.chkSetRTSOn = new System.Windows.Forms.CheckBox();
            this.chkCancelWrite = new System.Windows.Forms.CheckBox();
            this.chkEmptyOutput = new System.Windows.Forms.CheckBox();
            this.chkSetDTROff = new System.Windows.Forms.CheckBox();
            this.chkSetRTSOff = new System.Windows.Forms.CheckBox();
            this.chkCancelRead = new System.Windows.Forms.CheckBox();
            this.constReadTermChar = new ConstantEntry();
            this.chkReadTermCopy = new System.Windows.Forms.CheckBox();
            this.chkReadTermSpecial = new System.Windows.Forms.CheckBox();
            this.chkReadTermCRLF = new System.Windows.Forms.CheckBox();
            this.chkReadTermCount = new System.Windows.Forms.CheckBox();
            this.groupOperation = new System.Windows.Forms.GroupBox();
            this.PortDataEntry = new DataItemEntry();
            this.rbControl = new System.Windows.Forms.RadioButton();
            this.rbWrite = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbRead = new System.Windows.Forms.RadioButton();
            this.groupDataItem = new System.Windows.Forms.GroupBox();
            this.DI_DataEntry = new DataItemEntry();
            this.rbStringArrayDI = new System.Windows.Forms.RadioButton();
            this.rbByteArrayDI = new System.Windows.Forms.RadioButton();
            this.rbStringDI = new System.Windows.Forms.RadioButton();
            this.groupByteCount = new System.Windows.Forms.GroupBox();
            this.lblCountRange = new System.Windows.Forms.Label();
            this.CountDataEntry = new DataItemEntry();
            this.rbDataItemCount = new System.Windows.Forms.RadioButton();
            this.rbFixedCount = new System.Windows.Forms.RadioButton();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.PropertiesControl = new LANTALOR.Net.FlowView.BlockDialogs.PropertiesControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabExpression.SuspendLayout();
            this.groupTerminators.SuspendLayout();
            this.groupTermination.SuspendLayout();
            this.groupControl.SuspendLayout();
            this.groupOperation.SuspendLayout();
            this.groupDataItem.SuspendLayout();
            this.groupByteCount.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl.Controls.Add(this.tabExpression);
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(648, 645);
            this.tabControl.TabIndex = 0;
            // 
            // tabExpression
            // 
            this.tabExpression.BackColor = System.Drawing.SystemColors.Control;
            this.tabExpression.Controls.Add(this.groupTerminators);
            this.tabExpression.Controls.Add(this.groupTermination);
            this.tabExpression.Controls.Add(this.groupOperation);
            this.tabExpression.Controls.Add(this.groupDataItem);
            this.tabExpression.Controls.Add(this.groupByteCount);
            this.tabExpression.Location = new System.Drawing.Point(4, 27);
            this.tabExpression.Margin = new System.Windows.Forms.Padding(4);
            this.tabExpression.Name = "tabExpression";
            this.tabExpression.Padding = new System.Windows.Forms.Padding(4);
            this.tabExpression.Size = new System.Drawing.Size(640, 614);
            this.tabExpression.TabIndex = 0;
            this.tabExpression.Text = "Expression";
            // 
            // groupTerminators
            // 
            this.groupTerminators.Controls.Add(this.constWriteTermChar);
            this.groupTerminators.Controls.Add(this.btnASCIIWrite);
            this.groupTerminators.Controls.Add(this.rbWriteTermChar);
            this.groupTerminators.Controls.Add(this.rbWriteTermCRLF);
            this.groupTerminators.Controls.Add(this.rbWriteTermNone);
            this.groupTerminators.Location = new System.Drawing.Point(54, 25);
            this.groupTerminators.Margin = new System.Windows.Forms.Padding(4);
            this.groupTerminators.Name = "groupTerminators";
            this.groupTerminators.Padding = new System.Windows.Forms.Padding(4);
            this.groupTerminators.Size = new System.Drawing.Size(496, 138);
            this.groupTerminators.TabIndex = 6;
            this.groupTerminators.TabStop = false;
            this.groupTerminators.Text = "Append Terminator";
            // 
            // constWriteTermChar
            // 
            this.constWriteTermChar.AllowControlCharacters = true;
            this.constWriteTermChar.AllowHex = false;
            this.constWriteTermChar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.constWriteTermChar.Location = new System.Drawing.Point(202, 91);
            this.constWriteTermChar.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.constWriteTermChar.Name = "constWriteTermChar";
            this.constWriteTermChar.ShowAsciiButton = false;
            this.constWriteTermChar.Size = new System.Drawing.Size(78, 28);
            this.constWriteTermChar.TabIndex = 8;
            // 
            // btnASCIIWrite
            // 
            this.btnASCIIWrite.Location = new System.Drawing.Point(305, 91);
            this.btnASCIIWrite.Margin = new System.Windows.Forms.Padding(4);
            this.btnASCIIWrite.Name = "btnASCIIWrite";
            this.btnASCIIWrite.Size = new System.Drawing.Size(112, 32);
            this.btnASCIIWrite.TabIndex = 7;
            this.btnASCIIWrite.Text = "ASCII Chart...";
            this.btnASCIIWrite.UseVisualStyleBackColor = true;
            this.btnASCIIWrite.Visible = false;
            this.btnASCIIWrite.Click += new System.EventHandler(this.ASCIIButton_Click);
            // 
            // rbWriteTermChar
            // 
            this.rbWriteTermChar.AutoSize = true;
            this.rbWriteTermChar.Location = new System.Drawing.Point(15, 92);
            this.rbWriteTermChar.Margin = new System.Windows.Forms.Padding(4);
            this.rbWriteTermChar.Name = "rbWriteTermChar";
            this.rbWriteTermChar.Size = new System.Drawing.Size(175, 22);
            this.rbWriteTermChar.TabIndex = 2;
            this.rbWriteTermChar.TabStop = true;
            this.rbWriteTermChar.Text = "Special Character (0x)";
            this.rbWriteTermChar.UseVisualStyleBackColor = true;
            this.rbWriteTermChar.CheckedChanged += new System.EventHandler(this.rbWriteTermChar_CheckedChanged);
            // 
            // rbWriteTermCRLF
            // 
            this.rbWriteTermCRLF.AutoSize = true;
            this.rbWriteTermCRLF.Location = new System.Drawing.Point(15, 61);
            this.rbWriteTermCRLF.Margin = new System.Windows.Forms.Padding(4);
            this.rbWriteTermCRLF.Name = "rbWriteTermCRLF";
            this.rbWriteTermCRLF.Size = new System.Drawing.Size(185, 22);
            this.rbWriteTermCRLF.TabIndex = 1;
            this.rbWriteTermCRLF.TabStop = true;
            this.rbWriteTermCRLF.Text = "CarriagReturn/LineFeed";
            this.rbWriteTermCRLF.UseVisualStyleBackColor = true;
            this.rbWriteTermCRLF.CheckedChanged += new System.EventHandler(this.rbWriteTermCRLF_CheckedChanged);
            // 
            // rbWriteTermNone
            // 
            this.rbWriteTermNone.AutoSize = true;
            this.rbWriteTermNone.Location = new System.Drawing.Point(15, 29);
            this.rbWriteTermNone.Margin = new System.Windows.Forms.Padding(4);
            this.rbWriteTermNone.Name = "rbWriteTermNone";
            this.rbWriteTermNone.Size = new System.Drawing.Size(65, 22);
            this.rbWriteTermNone.TabIndex = 0;
            this.rbWriteTermNone.TabStop = true;
            this.rbWriteTermNone.Text = "None";
            this.rbWriteTermNone.UseVisualStyleBackColor = true;
            this.rbWriteTermNone.CheckedChanged += new System.EventHandler(this.rbWriteTermNone_CheckedChanged);
            // 
            // groupTermination
            // 
            this.tabExpression.Controls.Add(this.groupControl);
            this.groupTermination.Controls.Add(this.constReadTermChar);
            this.groupTermination.Controls.Add(this.chkReadTermCopy);
            this.groupTermination.Controls.Add(this.chkReadTermSpecial);
            this.groupTermination.Controls.Add(this.chkReadTermCRLF);
            this.groupTermination.Controls.Add(this.chkReadTermCount);
            this.groupTermination.Location = new System.Drawing.Point(28, 416);
            this.groupTermination.Margin = new System.Windows.Forms.Padding(4);
            this.groupTermination.Name = "groupTermination";
            this.groupTermination.Padding = new System.Windows.Forms.Padding(4);
            this.groupTermination.Size = new System.Drawing.Size(474, 163);
            this.groupTermination.TabIndex = 5;
            this.groupTermination.TabStop = false;
            this.groupTermination.Text = "Read Termination";
            // 
            // groupControl
            // 
            this.groupControl.Controls.Add(this.chkEmptyInput);
            this.groupControl.Controls.Add(this.chkSetDTROn);
            this.groupControl.Controls.Add(this.chkSetRTSOn);
            this.groupControl.Controls.Add(this.chkCancelWrite);
            this.groupControl.Controls.Add(this.chkEmptyOutput);
            this.groupControl.Controls.Add(this.chkSetDTROff);
            this.groupControl.Controls.Add(this.chkSetRTSOff);
            this.groupControl.Controls.Add(this.chkCancelRead);
            this.groupControl.Location = new System.Drawing.Point(174, 1);
            this.groupControl.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl.MinimumSize = new System.Drawing.Size(487, 236);
            this.groupControl.Name = "groupControl";
            this.groupControl.Padding = new System.Windows.Forms.Padding(4);
            this.groupControl.Size = new System.Drawing.Size(487, 236);
            this.groupControl.TabIndex = 8;
            this.groupControl.TabStop = false;
            this.groupControl.Text = "Control Flags";
            // 
            // chkEmptyInput
            // 
            this.chkEmptyInput.AutoSize = true;
            this.chkEmptyInput.Location = new System.Drawing.Point(26, 60);
            this.chkEmptyInput.Margin = new System.Windows.Forms.Padding(4);
            this.chkEmptyInput.Name = "chkEmptyInput";
            this.chkEmptyInput.Size = new System.Drawing.Size(150, 22);
            this.chkEmptyInput.TabIndex = 7;
            this.chkEmptyInput.Text = "Empty Input Buffer";
            this.chkEmptyInput.UseVisualStyleBackColor = true;
            this.chkEmptyInput.CheckedChanged += new System.EventHandler(this.EmptyInput_CheckedChanged);
            // 
            // chkSetDTROn
            // 
            this.chkSetDTROn.AutoSize = true;
            this.chkSetDTROn.Location = new System.Drawing.Point(26, 91);
            this.chkSetDTROn.Margin = new System.Windows.Forms.Padding(4);
            this.chkSetDTROn.Name = "chkSetDTROn";
            this.chkSetDTROn.Size = new System.Drawing.Size(111, 22);
            this.chkSetDTROn.TabIndex = 6;
            this.chkSetDTROn.Text = "Set DTR On";
            this.chkSetDTROn.UseVisualStyleBackColor = true;
            this.chkSetDTROn.CheckedChanged += new System.EventHandler(this.SetDTROn_CheckedChanged);
            // 
            // chkSetRTSOn
            // 
            this.chkSetRTSOn.AutoSize = true;
            this.chkSetRTSOn.Location = new System.Drawing.Point(26, 124);
            this.chkSetRTSOn.Margin = new System.Windows.Forms.Padding(4);
            this.chkSetRTSOn.Name = "chkSetRTSOn";
            this.chkSetRTSOn.Size = new System.Drawing.Size(110, 22);
            this.chkSetRTSOn.TabIndex = 5;
            this.chkSetRTSOn.Text = "Set RTS On";
            this.chkSetRTSOn.UseVisualStyleBackColor = true;
            this.chkSetRTSOn.CheckedChanged += new System.EventHandler(this.SetRTSOn_CheckedChanged);
            // 
            // chkCancelWrite
            // 
            this.chkCancelWrite.AutoSize = true;
            this.chkCancelWrite.Location = new System.Drawing.Point(225, 28);
            this.chkCancelWrite.Margin = new System.Windows.Forms.Padding(4);
            this.chkCancelWrite.Name = "chkCancelWrite";
            this.chkCancelWrite.Size = new System.Drawing.Size(115, 22);
            this.chkCancelWrite.TabIndex = 4;
            this.chkCancelWrite.Text = "Cancel Write";
            this.chkCancelWrite.UseVisualStyleBackColor = true;
            this.chkCancelWrite.CheckedChanged += new System.EventHandler(this.CancelWrite_CheckedChanged);
            // 
            // chkEmptyOutput
            // 
            this.chkEmptyOutput.AutoSize = true;
            this.chkEmptyOutput.Location = new System.Drawing.Point(225, 60);
            this.chkEmptyOutput.Margin = new System.Windows.Forms.Padding(4);
            this.chkEmptyOutput.Name = "chkEmptyOutput";
            this.chkEmptyOutput.Size = new System.Drawing.Size(163, 22);
            this.chkEmptyOutput.TabIndex = 3;
            this.chkEmptyOutput.Text = "Empty Output Buffer";
            this.chkEmptyOutput.UseVisualStyleBackColor = true;
            this.chkEmptyOutput.CheckedChanged += new System.EventHandler(this.EmptyOutput_CheckedChanged);
            // 
            // chkSetDTROff
            // 
            this.chkSetDTROff.AutoSize = true;
            this.chkSetDTROff.Location = new System.Drawing.Point(225, 91);
            this.chkSetDTROff.Margin = new System.Windows.Forms.Padding(4);
            this.chkSetDTROff.Name = "chkSetDTROff";
            this.chkSetDTROff.Size = new System.Drawing.Size(111, 22);
            this.chkSetDTROff.TabIndex = 2;
            this.chkSetDTROff.Text = "Set DTR Off";
            this.chkSetDTROff.UseVisualStyleBackColor = true;
            this.chkSetDTROff.CheckedChanged += new System.EventHandler(this.SetDTROff_CheckedChanged);
            // 
            // chkSetRTSOff
            // 
            this.chkSetRTSOff.AutoSize = true;
            this.chkSetRTSOff.Location = new System.Drawing.Point(225, 124);
            this.chkSetRTSOff.Margin = new System.Windows.Forms.Padding(4);
            this.chkSetRTSOff.Name = "chkSetRTSOff";
            this.chkSetRTSOff.Size = new System.Drawing.Size(110, 22);
            this.chkSetRTSOff.TabIndex = 1;
            this.chkSetRTSOff.Text = "Set RTS Off";
            this.chkSetRTSOff.UseVisualStyleBackColor = true;
            this.chkSetRTSOff.CheckedChanged += new System.EventHandler(this.SetRTSOff_CheckedChanged);
            // 
            // chkCancelRead
            // 
            this.chkCancelRead.AutoSize = true;
            this.chkCancelRead.Location = new System.Drawing.Point(26, 28);
            this.chkCancelRead.Margin = new System.Windows.Forms.Padding(4);
            this.chkCancelRead.Name = "chkCancelRead";
            this.chkCancelRead.Size = new System.Drawing.Size(115, 22);
            this.chkCancelRead.TabIndex = 0;
            this.chkCancelRead.Text = "Cancel Read";
            this.chkCancelRead.UseVisualStyleBackColor = true;
            this.chkCancelRead.CheckedChanged += new System.EventHandler(this.CancelRead_CheckedChanged);
            // 
            // constReadTermChar
            // 
            this.constReadTermChar.AllowControlCharacters = true;
            this.constReadTermChar.AllowHex = false;
            this.constReadTermChar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.constReadTermChar.Location = new System.Drawing.Point(202, 88);
            this.constReadTermChar.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.constReadTermChar.Name = "constReadTermChar";
            this.constReadTermChar.ShowAsciiButton = false;
            this.constReadTermChar.Size = new System.Drawing.Size(78, 28);
            this.constReadTermChar.TabIndex = 4;
            // 
            // chkReadTermCopy
            // 
            this.chkReadTermCopy.AutoSize = true;
            this.chkReadTermCopy.Location = new System.Drawing.Point(14, 124);
            this.chkReadTermCopy.Margin = new System.Windows.Forms.Padding(4);
            this.chkReadTermCopy.Name = "chkReadTermCopy";
            this.chkReadTermCopy.Size = new System.Drawing.Size(307, 22);
            this.chkReadTermCopy.TabIndex = 3;
            this.chkReadTermCopy.Text = "Copy termination character(s) to data item";
            this.chkReadTermCopy.UseVisualStyleBackColor = true;
            this.chkReadTermCopy.CheckedChanged += new System.EventHandler(this.rbReadCopyTerm_CheckedChanged);
            // 
            // chkReadTermSpecial
            // 
            this.chkReadTermSpecial.AutoSize = true;
            this.chkReadTermSpecial.Location = new System.Drawing.Point(14, 91);
            this.chkReadTermSpecial.Margin = new System.Windows.Forms.Padding(4);
            this.chkReadTermSpecial.Name = "chkReadTermSpecial";
            this.chkReadTermSpecial.Size = new System.Drawing.Size(173, 22);
            this.chkReadTermSpecial.TabIndex = 2;
            this.chkReadTermSpecial.Text = "Special character (0x)";
            this.chkReadTermSpecial.UseVisualStyleBackColor = true;
            this.chkReadTermSpecial.CheckedChanged += new System.EventHandler(this.rbReadTermChar_CheckedChanged);
            // 
            // chkReadTermCRLF
            // 
            this.chkReadTermCRLF.AutoSize = true;
            this.chkReadTermCRLF.Location = new System.Drawing.Point(14, 60);
            this.chkReadTermCRLF.Margin = new System.Windows.Forms.Padding(4);
            this.chkReadTermCRLF.Name = "chkReadTermCRLF";
            this.chkReadTermCRLF.Size = new System.Drawing.Size(194, 22);
            this.chkReadTermCRLF.TabIndex = 1;
            this.chkReadTermCRLF.Text = "CarriageReturn/LineFeed";
            this.chkReadTermCRLF.UseVisualStyleBackColor = true;
            this.chkReadTermCRLF.CheckedChanged += new System.EventHandler(this.rbReadTermCRLF_CheckedChanged);
            // 
            // chkReadTermCount
            // 
            this.chkReadTermCount.AutoSize = true;
            this.chkReadTermCount.Location = new System.Drawing.Point(15, 28);
            this.chkReadTermCount.Margin = new System.Windows.Forms.Padding(4);
            this.chkReadTermCount.Name = "chkReadTermCount";
            this.chkReadTermCount.Size = new System.Drawing.Size(175, 22);
            this.chkReadTermCount.TabIndex = 0;
            this.chkReadTermCount.Text = "Fixed number of bytes";
            this.chkReadTermCount.UseVisualStyleBackColor = true;
            this.chkReadTermCount.CheckedChanged += new System.EventHandler(this.ReadTermCount_CheckedChanged);
            // 
            // groupOperation
            // 
            this.groupOperation.Controls.Add(this.PortDataEntry);
            this.groupOperation.Controls.Add(this.rbControl);
            this.groupOperation.Controls.Add(this.rbWrite);
            this.groupOperation.Controls.Add(this.label1);
            this.groupOperation.Controls.Add(this.rbRead);
            this.groupOperation.Location = new System.Drawing.Point(28, 30);
            this.groupOperation.Margin = new System.Windows.Forms.Padding(4);
            this.groupOperation.Name = "groupOperation";
            this.groupOperation.Padding = new System.Windows.Forms.Padding(4);
            this.groupOperation.Size = new System.Drawing.Size(474, 144);
            this.groupOperation.TabIndex = 0;
            this.groupOperation.TabStop = false;
            this.groupOperation.Text = "Operation";
            // 
            // PortDataEntry
            // 
            this.PortDataEntry.HideIcon = false;
            this.PortDataEntry.Location = new System.Drawing.Point(14, 98);
            this.PortDataEntry.Margin = new System.Windows.Forms.Padding(0);
            this.PortDataEntry.MaximumSize = new System.Drawing.Size(450, 48);
            this.PortDataEntry.MinimumSize = new System.Drawing.Size(150, 35);
            this.PortDataEntry.Name = "PortDataEntry";
            this.PortDataEntry.ShowArrayIndex = false;
            this.PortDataEntry.ShowField = false;
            this.PortDataEntry.ShowIcon = false;
            this.PortDataEntry.ShowReadOnly = true;
            this.PortDataEntry.ShowStringIndex = false;
            this.PortDataEntry.Size = new System.Drawing.Size(442, 35);
            this.PortDataEntry.TabIndex = 9;
            this.PortDataEntry.WidthOfConstant = 0;
            // 
            // rbControl
            // 
            this.rbControl.AutoSize = true;
            this.rbControl.Location = new System.Drawing.Point(279, 26);
            this.rbControl.Margin = new System.Windows.Forms.Padding(4);
            this.rbControl.Name = "rbControl";
            this.rbControl.Size = new System.Drawing.Size(78, 22);
            this.rbControl.TabIndex = 2;
            this.rbControl.TabStop = true;
            this.rbControl.Text = "Control";
            this.rbControl.UseVisualStyleBackColor = true;
            this.rbControl.CheckedChanged += new System.EventHandler(this.Control_CheckedChanged);
            // 
            // rbWrite
            // 
            this.rbWrite.AutoSize = true;
            this.rbWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.rbWrite.Location = new System.Drawing.Point(153, 26);
            this.rbWrite.Margin = new System.Windows.Forms.Padding(4);
            this.rbWrite.Name = "rbWrite";
            this.rbWrite.Size = new System.Drawing.Size(64, 22);
            this.rbWrite.TabIndex = 1;
            this.rbWrite.TabStop = true;
            this.rbWrite.Text = "Write";
            this.rbWrite.UseVisualStyleBackColor = true;
            this.rbWrite.CheckedChanged += new System.EventHandler(this.Write_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 73);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "COM Data Item";
            // 
            // rbRead
            // 
            this.rbRead.AutoSize = true;
            this.rbRead.Location = new System.Drawing.Point(24, 28);
            this.rbRead.Margin = new System.Windows.Forms.Padding(4);
            this.rbRead.Name = "rbRead";
            this.rbRead.Size = new System.Drawing.Size(64, 22);
            this.rbRead.TabIndex = 0;
            this.rbRead.TabStop = true;
            this.rbRead.Text = "Read";
            this.rbRead.UseVisualStyleBackColor = true;
            this.rbRead.CheckedChanged += new System.EventHandler(this.Read_CheckedChanged);
            // 
            // groupDataItem
            // 
            this.groupDataItem.Controls.Add(this.DI_DataEntry);
            this.groupDataItem.Controls.Add(this.rbStringArrayDI);
            this.groupDataItem.Controls.Add(this.rbByteArrayDI);
            this.groupDataItem.Controls.Add(this.rbStringDI);
            this.groupDataItem.Location = new System.Drawing.Point(28, 182);
            this.groupDataItem.Margin = new System.Windows.Forms.Padding(4);
            this.groupDataItem.Name = "groupDataItem";
            this.groupDataItem.Padding = new System.Windows.Forms.Padding(4);
            this.groupDataItem.Size = new System.Drawing.Size(474, 100);
            this.groupDataItem.TabIndex = 3;
            this.groupDataItem.TabStop = false;
            this.groupDataItem.Text = "Data Item";
            // 
            // DI_DataEntry
            // 
            this.DI_DataEntry.HideIcon = false;
            this.DI_DataEntry.Location = new System.Drawing.Point(17, 64);
            this.DI_DataEntry.Margin = new System.Windows.Forms.Padding(0);
            this.DI_DataEntry.MaximumSize = new System.Drawing.Size(450, 48);
            this.DI_DataEntry.MinimumSize = new System.Drawing.Size(150, 35);
            this.DI_DataEntry.Name = "DI_DataEntry";
            this.DI_DataEntry.ShowArrayIndex = false;
            this.DI_DataEntry.ShowField = false;
            this.DI_DataEntry.ShowIcon = false;
            this.DI_DataEntry.ShowReadOnly = true;
            this.DI_DataEntry.ShowStringIndex = false;
            this.DI_DataEntry.Size = new System.Drawing.Size(442, 35);
            this.DI_DataEntry.TabIndex = 3;
            this.DI_DataEntry.WidthOfConstant = 0;
            // 
            // rbStringArrayDI
            // 
            this.rbStringArrayDI.AutoSize = true;
            this.rbStringArrayDI.Location = new System.Drawing.Point(300, 28);
            this.rbStringArrayDI.Margin = new System.Windows.Forms.Padding(4);
            this.rbStringArrayDI.Name = "rbStringArrayDI";
            this.rbStringArrayDI.Size = new System.Drawing.Size(105, 22);
            this.rbStringArrayDI.TabIndex = 2;
            this.rbStringArrayDI.TabStop = true;
            this.rbStringArrayDI.Text = "String Array";
            this.rbStringArrayDI.UseVisualStyleBackColor = true;
            this.rbStringArrayDI.CheckedChanged += new System.EventHandler(this.StringArray_CheckedChanged);
            // 
            // rbByteArrayDI
            // 
            this.rbByteArrayDI.AutoSize = true;
            this.rbByteArrayDI.Location = new System.Drawing.Point(162, 28);
            this.rbByteArrayDI.Margin = new System.Windows.Forms.Padding(4);
            this.rbByteArrayDI.Name = "rbByteArrayDI";
            this.rbByteArrayDI.Size = new System.Drawing.Size(96, 22);
            this.rbByteArrayDI.TabIndex = 1;
            this.rbByteArrayDI.TabStop = true;
            this.rbByteArrayDI.Text = "Byte Array";
            this.rbByteArrayDI.UseVisualStyleBackColor = true;
            this.rbByteArrayDI.CheckedChanged += new System.EventHandler(this.ByteArray_CheckedChanged);
            // 
            // rbStringDI
            // 
            this.rbStringDI.AutoSize = true;
            this.rbStringDI.Location = new System.Drawing.Point(26, 28);
            this.rbStringDI.Margin = new System.Windows.Forms.Padding(4);
            this.rbStringDI.Name = "rbStringDI";
            this.rbStringDI.Size = new System.Drawing.Size(67, 22);
            this.rbStringDI.TabIndex = 0;
            this.rbStringDI.TabStop = true;
            this.rbStringDI.Text = "String";
            this.rbStringDI.UseVisualStyleBackColor = true;
            this.rbStringDI.CheckedChanged += new System.EventHandler(this.String_CheckedChanged);
            // 
            // groupByteCount
            // 
            this.groupByteCount.Controls.Add(this.lblCountRange);
            this.groupByteCount.Controls.Add(this.CountDataEntry);
            this.groupByteCount.Controls.Add(this.rbDataItemCount);
            this.groupByteCount.Controls.Add(this.rbFixedCount);
            this.groupByteCount.Location = new System.Drawing.Point(28, 290);
            this.groupByteCount.Margin = new System.Windows.Forms.Padding(4);
            this.groupByteCount.Name = "groupByteCount";
            this.groupByteCount.Padding = new System.Windows.Forms.Padding(4);
            this.groupByteCount.Size = new System.Drawing.Size(474, 118);
            this.groupByteCount.TabIndex = 4;
            this.groupByteCount.TabStop = false;
            this.groupByteCount.Text = "Number of bytes";
            // 
            // lblCountRange
            // 
            this.lblCountRange.AutoSize = true;
            this.lblCountRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountRange.Location = new System.Drawing.Point(279, 28);
            this.lblCountRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCountRange.Name = "lblCountRange";
            this.lblCountRange.Size = new System.Drawing.Size(55, 18);
            this.lblCountRange.TabIndex = 9;
            this.lblCountRange.Text = "(1-255)";
            // 
            // CountDataEntry
            // 
            this.CountDataEntry.HideIcon = false;
            this.CountDataEntry.Location = new System.Drawing.Point(19, 61);
            this.CountDataEntry.Margin = new System.Windows.Forms.Padding(0);
            this.CountDataEntry.MaximumSize = new System.Drawing.Size(450, 48);
            this.CountDataEntry.MinimumSize = new System.Drawing.Size(150, 35);
            this.CountDataEntry.Name = "CountDataEntry";
            this.CountDataEntry.ShowArrayIndex = false;
            this.CountDataEntry.ShowField = false;
            this.CountDataEntry.ShowIcon = false;
            this.CountDataEntry.ShowReadOnly = true;
            this.CountDataEntry.ShowStringIndex = false;
            this.CountDataEntry.Size = new System.Drawing.Size(442, 35);
            this.CountDataEntry.TabIndex = 2;
            this.CountDataEntry.WidthOfConstant = 0;
            // 
            // rbDataItemCount
            // 
            this.rbDataItemCount.AutoSize = true;
            this.rbDataItemCount.Location = new System.Drawing.Point(163, 26);
            this.rbDataItemCount.Margin = new System.Windows.Forms.Padding(4);
            this.rbDataItemCount.Name = "rbDataItemCount";
            this.rbDataItemCount.Size = new System.Drawing.Size(92, 22);
            this.rbDataItemCount.TabIndex = 1;
            this.rbDataItemCount.TabStop = true;
            this.rbDataItemCount.Text = "Data Item";
            this.rbDataItemCount.UseVisualStyleBackColor = true;
            this.rbDataItemCount.CheckedChanged += new System.EventHandler(this.DataItemCount_CheckedChanged);
            // 
            // rbFixedCount
            // 
            this.rbFixedCount.AutoSize = true;
            this.rbFixedCount.Location = new System.Drawing.Point(19, 28);
            this.rbFixedCount.Margin = new System.Windows.Forms.Padding(4);
            this.rbFixedCount.Name = "rbFixedCount";
            this.rbFixedCount.Size = new System.Drawing.Size(112, 22);
            this.rbFixedCount.TabIndex = 0;
            this.rbFixedCount.TabStop = true;
            this.rbFixedCount.Text = "Fixed Integer";
            this.rbFixedCount.UseVisualStyleBackColor = true;
            this.rbFixedCount.CheckedChanged += new System.EventHandler(this.FixedCount_CheckedChanged);
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.PropertiesControl);
            this.tabProperties.Location = new System.Drawing.Point(4, 25);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(4);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new System.Windows.Forms.Padding(4);
            this.tabProperties.Size = new System.Drawing.Size(640, 616);
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // PropertiesControl
            // 
            this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
            this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4);
            this.PropertiesControl.Name = "PropertiesControl";
            this.PropertiesControl.Size = new System.Drawing.Size(632, 608);
            this.PropertiesControl.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(281, 652);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 32);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(403, 652);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnHelp.Enabled = false;
            this.btnHelp.Location = new System.Drawing.Point(529, 652);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(112, 32);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // DlgComBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 701);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximumSize = new System.Drawing.Size(673, 748);
            this.Name = "DlgComBlock";
            this.Text = "COM Block";
            this.tabControl.ResumeLayout(false);
            this.tabExpression.ResumeLayout(false);
            this.groupTerminators.ResumeLayout(false);
            this.groupTerminators.PerformLayout();
            this.groupTermination.ResumeLayout(false);
            this.groupTermination.PerformLayout();
            this.groupControl.ResumeLayout(false);
            this.groupControl.PerformLayout();
            this.groupOperation.ResumeLayout(false);
            this.groupOperation.PerformLayout();
            this.groupDataItem.ResumeLayout(false);
            this.groupDataItem.PerformLayout();
            this.groupByteCount.ResumeLayout(false);
            this.groupByteCount.PerformLayout();
            this.tabProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
