/*
 * Provides the Windows Forms edit dialog for a PID flowchart block, editing a private copy of the
 * block's CPIDExpression rather than the block itself. The constructor builds the controls, copies
 * the expression, and calls InitializeUI to bind every entry's Tag to a member of that copy. It
 * then calls InitializeExpression to load the current values into the controls and snapshots the
 * block's properties. While the dialog is open, two shared handlers copy picked item references
 * into the Tag objects, and one radio handler writes enum or bool choices by switching on the
 * parent GroupBox's Tag string. OK validates the copy and assigns it to the block only when its
 * expression string differs; Cancel leaves the block's expression alone and restores the saved
 * properties.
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
    /// Edit dialog for a CPIDBlock. Data item and constant entries are bound directly to a working
    /// CPIDExpression; radio groups are mapped through their GroupBox Tag strings; properties are
    /// saved on open and restored on Cancel.
    /// </summary>
    public class DlgPIDBlock : DlgBlockEditBase
    {
        # region		Definitions

        /// <summary>
        /// The block being edited. It receives the new expression only when OK succeeds and the
        /// expression string has changed.
        /// </summary>
        private readonly CPIDBlock _block;
        /// <summary>
        /// The working copy that all entries and radio groups write into.
        /// </summary>
        private readonly CPIDExpression _expression;
        /// <summary>
        /// Passed to every DataItemEntry Setup call.
        /// </summary>
        private int _chartID;
        /// <summary>
        /// Built in InitializeGeneralTab by wrapping LoopName in "|~" and "~|", so a LoopName of
        /// FIC1 gives the constant text "|~FIC1~|".
        /// </summary>
        private CConstItemRef _loopNameRef;
        /// <summary>
        /// True while the dialog is being loaded from _expression.
        /// </summary>
        private bool _fillingDialog;

        /// <summary>
        /// Pages are added in a fixed order (General, Tuning, Status, Advanced, Algorithm, Limits,
        /// Properties), and the constructor relies on that order to pick the start page by index.
        /// </summary>
        private TabControl tabControl;
        private TabPage tabGeneral;
        private TabPage tabProperties;
        /// <summary>
        /// Initialized with _block in the constructor after SaveProperties, so it edits the live
        /// block's properties rather than a copy.
        /// </summary>
        private PropertiesControl PropertiesControl;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private TabPage tabTuning;
        private TabPage tabStatus;
        private TabPage tabAdvanced;
        private TabPage tabLAlgorithm;
        private TabPage tabLimits;
        /// <summary>
        /// Holds the output variable entry and its four span and limit constants on the General
        /// tab.
        /// </summary>
        private GroupBox groupOV;
        private ConstantEntry _outputLimitUpper;
        private ConstantEntry _outputLimitLower;
        private ConstantEntry _outputSpanUpper;
        private DataItemEntry _outputItemEntry;
        private Label lblLowerSpanOV;
        private Label lblUpperSpanOV;
        private Label lblLowerLimigOV;
        private Label lblUpperLimitOV;
        private Label lblLowerSpanSP;
        private Label lblUpperSpanSP;
        private Label lblLoopName;
        /// <summary>
        /// Bound to AutoManCascade and set up with DataItemType.Number, unlike the Float entries in
        /// the surrounding groups.
        /// </summary>
        private DataItemEntry _autoManItemEntry;
        private DataItemEntry _setPointItemEntry;
        private DataItemEntry _processVarItemEntry;
        private ConstantEntry _outputSpanLower;
        private GroupBox groupSP;
        private ConstantEntry _setPointSpanLower;
        private DataItemEntry _dGainItemEntry;
        private DataItemEntry _iGainItemEntry;
        private DataItemEntry _pGainItemEntry;
        private Label lblIGain;
        private Label lblDGain;
        private Label lblInitialPGain;
        private Label lblInitialIGain;
        private Label lblInitialDGain;
        private Label lblPGain;
        private GroupBox groupAction;
        private RadioButton radioActionReverse;
        /// <summary>
        /// Its Tag is CPIDExpression.Actions.Direct, and radioActionReverse's Tag is
        /// Actions.Reverse; the "Action" case of RadioButton_Changed unboxes whichever is checked.
        /// </summary>
        private RadioButton _directionActionButton;
        private ConstantEntry _initialDGain;
        private ConstantEntry _initialIGain;
        private DataItemEntry _autoManFlagEntry;
        private DataItemEntry _remoteFlagEntry;
        private DataItemEntry _outputAtLowerLimitFlagEntry;
        private DataItemEntry _outputAtUpperLimitFlagItem;
        private DataItemEntry _errorFlagEntry;
        private Label lblOutputAtUpperLimit;
        private Label lblOutputAtLowerLimit;
        private Label lblRemoteFlag;
        private Label lblAutoManFlag;
        private Label lbErrorFlag;
        private GroupBox groupMajorLoop;
        private Label lblTrackingValue;
        private DataItemEntry _majorLoopTrackingValueEntry;
        private GroupBox groupMajorLoopControl;
        /// <summary>
        /// The Tags on this button and _trackOnFalseButton are boxed bools, read as TrackIfTrue by
        /// the "Control" case.
        /// </summary>
        private RadioButton _trackOnTrueButton;
        private RadioButton _trackOnFalseButton;
        private Label lblMajorLoopTrackFlag;
        private DataItemEntry _majorLoopTrackFlagEntry;
        private DataItemEntry _minorLoopSetPointEntry;
        private DataItemEntry _errorBiasEntry;
        private DataItemEntry _wildFlowEntry;
        private Label lblWildFlow;
        private Label lblErrorBiad;
        private Label lblMinorLoopSP;
        private ConstantEntry _setPointRampIntialVal;
        private Label lblInitialSPRamp;
        private Label lblSPRamping;
        private DataItemEntry _setPointRampingEntry;
        private GroupBox groupDerivativeTerm;
        private Label lblDTermSmoothing;
        private ConstantEntry _derivativeSmoothing;
        /// <summary>
        /// Paired with _dDTermBasedOnError inside groupDerivativeTerm, whose Tag "DerivativeMode"
        /// routes their changes to _expression.DerivativeMode.
        /// </summary>
        private RadioButton _dTermBasedOnPV;
        private RadioButton _dDTermBasedOnError;
        private GroupBox groupProportionalTerm;
        private Label lblErrorDeadbandGainRation;
        private ConstantEntry _errorDeadBandInitialValEntry;
        private ConstantEntry _errorDeadBandGainRatio;
        private Label lblErrorDeadbandInitValue;
        private RadioButton _pTermBasedOnErrorSq;
        private RadioButton _pTermBasedOnPVButton;
        private RadioButton _pTermBasedOnDeadBandButton;
        private RadioButton _pTermBasedOnErrorButton;
        private Label lblErrorDeadband;
        private DataItemEntry _errorDeadbandEntry;
        private GroupBox groupSPointInManual;
        private RadioButton _holdSPInManualButton;
        private RadioButton _trackSPInManualButton;
        private GroupBox groupAlgorithmType;
        /// <summary>
        /// The position and velocity buttons drive the Enabled state of groupPositionMode and
        /// groupVelocityMode on the Limits tab.
        /// </summary>
        private RadioButton _positionAlgorithmButton;
        private RadioButton _velocityAlgorithmButton;
        private DataItemEntry _outputInhibitDecreasesFlagEntry;
        private Label lblDehibitDecreaseFlag;
        private Label lblInhibitIncreaseFlag;
        private DataItemEntry _outputIhnibitIncreaseFlagEntry;
        private Label lblExternalReset;
        private DataItemEntry _externalResetEntry;
        private GroupBox groupOutputLimits;
        private Label lblUpperLimit;
        private DataItemEntry _outputLowerLimitEntry;
        private Label lblLowerLimit;
        private DataItemEntry _outputUpperLimitEntry;
        private Label lblImposetUpperLimit;
        private DataItemEntry _outputImposeUpperLimitFlagEntry;
        private Label lblImposetLowerLimit;
        private DataItemEntry _outputImposeLowerLimitFlagEntry;
        /// <summary>
        /// Starts disabled in the designer to match the default Position selection;
        /// InitializeAlgorithmTab and the "Algorithm" case keep it the opposite of
        /// groupPositionMode.
        /// </summary>
        private GroupBox groupVelocityMode;
        private GroupBox groupPositionMode;
        private GroupBox groupMode;
        private GroupBox groupBox1;
        /// <summary>
        /// Its text is replaced in InitializeGeneralTab with the formatted LoopID, so the designer
        /// text "Loop ID" is only seen before loading.
        /// </summary>
        private Label lblLoopID;
        /// <summary>
        /// Edits reach _expression.LoopName only through the Leave handler, not on each keystroke.
        /// </summary>
        private TextBox txtLoopName;
        private ConstantEntry _setPointSpanUpper;
	    private ConstantEntry _initialPGain;
	    /// <summary>
	    /// Designer container released in Dispose; it is the only thing this class disposes itself.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
#endregion

		/// <summary>
		/// The tab argument only chooses the starting page: EditDialogTab.properties opens the
		/// Properties page, and any other value opens General.
		/// </summary>
		public DlgPIDBlock(CBlockBase block, EditDialogTab tab)
		{
			// This is static, so it affects every DataItemEntry. It is set before
			// InitializeComponent creates this dialog's entries.
			DataItemEntry.SetDataWorksRef(block.DataWorks);

            // Creates every control and wires the CheckedChanged handlers; the entries must exist
            // before InitializeUI assigns their Tags.
            this.InitializeComponent();

            // Every data item entry's Setup receives this chart ID, so it must be read before
            // InitializeUI.
            _chartID = block.Flowchart.OID.ChartID;
            // This is null when block is not a CPIDBlock. SaveProperties, PropertiesControl and
            // the OK handler all use _block without a check.
            _block = block as CPIDBlock;
     
            // Evaluates to null when the block's Expression is some other type; the value is then
            // passed on unchecked to the copy constructor below.
            CPIDExpression expr = block.Expression as CPIDExpression;
        
            // Edits go into this separate CPIDExpression, and the block's Expression is replaced
            // only in BtnOK_Click. It must exist before InitializeUI, because every entry's Tag is
            // set to one of its member references.
            _expression = new CPIDExpression(expr);
            // InitializeUI assigns each entry's Tag and allowed data item type and subscribes the
            // change handlers. InitializeExpression then loads the current values with the second
            // Setup overload, so it must run second.
            InitializeUI();
            InitializeExpression();
            // Captures the block's properties before any edits so that BtnCancel_Click can put
            // them back with RestoreProperties.
            SaveProperties(_block);
            // This runs after SaveProperties, so the snapshot holds the values from before the
            // Properties page could change anything.
            PropertiesControl.Initialize(_block);

            // Indices follow the order pages are added to tabControl in InitializeComponent
            // (General 0 through Properties 6). Adding or reordering pages changes which page
            // opens here.
            tabControl.SelectedIndex = (tab == EditDialogTab.properties) ? 6 : 0;			
		}

		#region		UI & Expression Initialization

		/// <summary>
		/// The first of the two binding passes: it assigns Tags, accepted types and change
		/// handlers, but loads no values, so no entry shows data until InitializeExpression runs.
		/// </summary>
		private void InitializeUI()
		{
			// Only RadioButton_Changed reads this flag; ItemEntryChanged and ConstItemEntryChanged
			// are not guarded by it.
			_fillingDialog = true;
			// The six calls are independent of each other; only their position before
			// InitializeExpression matters.
			InitializeGeneralUI();
			InitializeTuningUI();
			InitializeStatusUI();
			InitializeAdvancedUI();
			InitializeAlgorithmUI();
			InitializeLimitsUI();
			_fillingDialog = false;
		}

		/// <summary>
		/// Binds the General tab entries to _expression.
		/// </summary>
		private void InitializeGeneralUI()
		{
			// The Tag holds the very CDataItemRef object owned by _expression, which
			// ItemEntryChanged later overwrites in place.
			_processVarItemEntry.Tag = _expression.ProcessVariable;
			// This type-only Setup fixes the entry as a Float picker that accepts a tag or data
			// item and offers browsing; the value is filled later by the Setup overload that takes
			// the reference.
			_processVarItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID,  DataItemFilter.All, FieldFilter.None);

			_outputItemEntry.Tag = _expression.OutputVariable;
			_outputItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_setPointItemEntry.Tag = _expression.LocalSetPoint;
			_setPointItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_autoManItemEntry.Tag = _expression.AutoManCascade;
			// The mode entry accepts Integer items, unlike the MultiState value entries around it.
			_autoManItemEntry.Setup(DataItemType.Number, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID,DataItemFilter.All, FieldFilter.None);

			// Constant entries take only a type here; their value comes from the single-argument
			// Setup in InitializeGeneralTab.
			_outputSpanLower.Tag = _expression.OutputSpanLower;
			_outputSpanLower.Setup(DataItemType.Float);

			_outputSpanUpper.Tag = _expression.OutputSpanUpper;
			_outputSpanUpper.Setup(DataItemType.Float);

			_outputLimitLower.Tag = _expression.OutputLimitLower;
			_outputLimitLower.Setup(DataItemType.Float);

			_outputLimitUpper.Tag = _expression.OutputLimitUpper;
			_outputLimitUpper.Setup(DataItemType.Float);

			_setPointSpanLower.Tag = _expression.SetPointSpanLower;
			_setPointSpanLower.Setup(DataItemType.Float);

			_setPointSpanUpper.Tag = _expression.SetPointSpanUpper;
			_setPointSpanUpper.Setup(DataItemType.Float);

            // ItemEntryChanged copies a picked reference into the object held in the sender's Tag.
            // That object is a member of _expression, so _expression changes in place and nothing
            // is reassigned.
            _processVarItemEntry.ItemChanged_Event += ItemEntryChanged;
			// The same handler serves every data item entry on all tabs, and it relies only on the
			// sender's Tag to know which field to update.
			_outputItemEntry.ItemChanged_Event += ItemEntryChanged;
			_setPointItemEntry.ItemChanged_Event += ItemEntryChanged;
			_autoManItemEntry.ItemChanged_Event += ItemEntryChanged;
			// Constant entries raise ConstChanged_Event instead, routed to the constant-specific
			// handler.
			_outputSpanLower.ConstChanged_Event += ConstItemEntryChanged;
			_outputSpanUpper.ConstChanged_Event += ConstItemEntryChanged;
			_outputLimitLower.ConstChanged_Event += ConstItemEntryChanged;
			_outputLimitUpper.ConstChanged_Event += ConstItemEntryChanged;
			_setPointSpanLower.ConstChanged_Event += ConstItemEntryChanged;
			_setPointSpanUpper.ConstChanged_Event += ConstItemEntryChanged;
		}

		/// <summary>
		/// Binds the three gain data items and their initial-value constants, and tags the Action
		/// radio buttons; those buttons' CheckedChanged handlers are wired in InitializeComponent
		/// rather than here.
		/// </summary>
		private void InitializeTuningUI()
		{
			_pGainItemEntry.Tag = _expression.ProportionalGain;
		    _pGainItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_iGainItemEntry.Tag = _expression.Integral;
			_iGainItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_dGainItemEntry.Tag = _expression.Derivative;
			_dGainItemEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_initialPGain.Tag = _expression.ProportionalGainInitValue;
			_initialPGain.Setup(DataItemType.Float);

			_initialIGain.Tag = _expression.IntegralTimeInitValue;
			_initialIGain.Setup(DataItemType.Float);

			_initialDGain.Tag = _expression.DerivativeTimeInitValue;
			_initialDGain.Setup(DataItemType.Float);

			// RadioButton_Changed casts these Tags back to CPIDExpression.Actions when the
			// "Action" group changes.
			_directionActionButton.Tag = CPIDExpression.Actions.Direct;
			// Without these Tags the unbox in RadioButton_Changed would fail as soon as the user
			// picks an action.
			radioActionReverse.Tag = CPIDExpression.Actions.Reverse;

			_pGainItemEntry.ItemChanged_Event += ItemEntryChanged;
			_iGainItemEntry.ItemChanged_Event += ItemEntryChanged;
			_dGainItemEntry.ItemChanged_Event += ItemEntryChanged;
			_initialPGain.ConstChanged_Event += ConstItemEntryChanged;
			_initialIGain.ConstChanged_Event += ConstItemEntryChanged;
			_initialDGain.ConstChanged_Event += ConstItemEntryChanged;
		}

		/// <summary>
		/// Every Status tab entry is a Flag-typed data item entry; the tab has no constants or
		/// radio buttons.
		/// </summary>
		private void InitializeStatusUI()
		{
			_errorFlagEntry.Tag = _expression.ErrorFlag;
			_errorFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_autoManFlagEntry.Tag = _expression.AutoManFlag;
			_autoManFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_remoteFlagEntry.Tag = _expression.RemoteFlag;
			_remoteFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputAtLowerLimitFlagEntry.Tag = _expression.LowerRangeFlag;
			_outputAtLowerLimitFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputAtUpperLimitFlagItem.Tag = _expression.UpperRangeFlag;
			_outputAtUpperLimitFlagItem.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_errorFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_autoManFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_remoteFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_outputAtLowerLimitFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_outputAtUpperLimitFlagItem.ItemChanged_Event += ItemEntryChanged;
		}

		/// <summary>
		/// Binds the cascade tracking flag and value, remote set point, error bias and wild flow
		/// entries, and tags the track-on buttons.
		/// </summary>
		private void InitializeAdvancedUI()
		{
			_majorLoopTrackFlagEntry.Tag = _expression.OutputTrackFlag;
			_majorLoopTrackFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_majorLoopTrackingValueEntry.Tag = _expression.OutputTrackValue;
			_majorLoopTrackingValueEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_minorLoopSetPointEntry.Tag = _expression.RemoteSetPoint;
			_minorLoopSetPointEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_errorBiasEntry.Tag = _expression.ErrorBias;
			_errorBiasEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_wildFlowEntry.Tag = _expression.WildFlow;
			_wildFlowEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_majorLoopTrackFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_majorLoopTrackingValueEntry.ItemChanged_Event += ItemEntryChanged;
			_minorLoopSetPointEntry.ItemChanged_Event += ItemEntryChanged;
			_errorBiasEntry.ItemChanged_Event += ItemEntryChanged;
			_wildFlowEntry.ItemChanged_Event += ItemEntryChanged;

			// Boxed bools are unboxed as TrackIfTrue by the "Control" case in RadioButton_Changed.
			_trackOnTrueButton.Tag = true;
			// A bool Tag is required because the "Control" case unboxes with (bool); a Tag of
			// another type would throw.
			_trackOnFalseButton.Tag = false;
		}

		/// <summary>
		/// Binds the deadband and ramp entries and tags all four Algorithm-tab radio groups, so it
		/// must run before InitializeAlgorithmTab checks those buttons.
		/// </summary>
		private void InitializeAlgorithmUI()
		{
			_errorDeadbandEntry.Tag = _expression.ErrorDeadband;
			_errorDeadbandEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None); 
 
			_errorDeadBandInitialValEntry.Tag = _expression.ErrorDeadbandInitValue;  
			_errorDeadBandInitialValEntry.Setup(DataItemType.Float);
			_errorDeadBandGainRatio.Tag = _expression.ErrorDeadbandGainRatio;
			_errorDeadBandGainRatio.Setup(DataItemType.Float); 

			_setPointRampingEntry.Tag = _expression.SetPointRamp;
			_setPointRampingEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None); 

			_setPointRampIntialVal.Tag = _expression.SetPointRampInitValue;
			_setPointRampIntialVal.Setup(DataItemType.Float);
			_derivativeSmoothing.Tag = _expression.SmoothingFactor;
			_derivativeSmoothing.Setup(DataItemType.Float);

			_errorDeadbandEntry.ItemChanged_Event += ItemEntryChanged;
			_setPointRampingEntry.ItemChanged_Event += ItemEntryChanged;
			_errorDeadBandInitialValEntry.ConstChanged_Event += ConstItemEntryChanged;
			_errorDeadBandGainRatio.ConstChanged_Event += ConstItemEntryChanged;
			_derivativeSmoothing.ConstChanged_Event += ConstItemEntryChanged;
			_setPointRampIntialVal.ConstChanged_Event += ConstItemEntryChanged;

			// The "Algorithm" case reads these Tags; the two groups on the Limits tab are enabled
			// from the same value.
			_positionAlgorithmButton.Tag = CPIDExpression.Algorithms.Position;
			// A Velocity pick sets groupPositionMode.Enabled to false and
			// groupVelocityMode.Enabled to true; a Position pick does the reverse.
			_velocityAlgorithmButton.Tag = CPIDExpression.Algorithms.Velocity;

			// Read by the "SetPointInManual" case, which matches groupSPointInManual's Tag.
			_trackSPInManualButton.Tag =  CPIDExpression.SPInManuals.TrackPV;
			_holdSPInManualButton.Tag =  CPIDExpression.SPInManuals.HoldCurrent;

			_pTermBasedOnErrorButton.Tag =   CPIDExpression.ProportionalModes.BasedOnError;
			// The four proportional-mode buttons share groupProportionalTerm, whose Tag
			// "ProportionalMode" routes them.
			_pTermBasedOnPVButton.Tag =   CPIDExpression.ProportionalModes.BasedOnPV ;
			// Each button stores the mode its label names, matching the switch in
			// InitializeAlgorithmTab.
			_pTermBasedOnDeadBandButton.Tag =   CPIDExpression.ProportionalModes.ErrorDeadBand ;
			_pTermBasedOnErrorSq.Tag =   CPIDExpression.ProportionalModes.ErrorSquared;

			// These Tags decide what gets stored. InitializeAlgorithmTab checks the buttons by the
			// same pairing, so change both places together.
			_dDTermBasedOnError.Tag = CPIDExpression.DerivativeModes.BasedOnError;
			// Both derivative-mode buttons sit directly inside groupDerivativeTerm, whose Tag
			// "DerivativeMode" routes their changes.
			_dTermBasedOnPV.Tag = CPIDExpression.DerivativeModes.BasedOnPV;
		}

		/// <summary>
		/// Binds the Limits tab entries; those in groupPositionMode and groupVelocityMode stay
		/// bound to _expression whether or not their group is enabled.
		/// </summary>
		private void InitializeLimitsUI()
		{
			_outputImposeLowerLimitFlagEntry.Tag = _expression.ImposeLowerLimitFlag;
			_outputImposeLowerLimitFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputImposeUpperLimitFlagEntry.Tag = _expression.ImposeUpperLimitFlag;
			_outputImposeUpperLimitFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputLowerLimitEntry.Tag = _expression.LowerLimit;
			_outputLowerLimitEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputUpperLimitEntry.Tag = _expression.UpperLimit;
			_outputUpperLimitEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_externalResetEntry.Tag = _expression.ExternalReset;
			_externalResetEntry.Setup(DataItemType.Float, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputIhnibitIncreaseFlagEntry.Tag = _expression.InhibitOutputIncreaseFlag;
			_outputIhnibitIncreaseFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputInhibitDecreasesFlagEntry.Tag = _expression.InhibitOutputDecreaseFlag;
			_outputInhibitDecreasesFlagEntry.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			_outputImposeLowerLimitFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_outputImposeUpperLimitFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_outputLowerLimitEntry.ItemChanged_Event += ItemEntryChanged;
			_outputUpperLimitEntry.ItemChanged_Event += ItemEntryChanged;
			_externalResetEntry.ItemChanged_Event += ItemEntryChanged;
			_outputIhnibitIncreaseFlagEntry.ItemChanged_Event += ItemEntryChanged;
			_outputInhibitDecreasesFlagEntry.ItemChanged_Event += ItemEntryChanged;
		}
		#endregion

		/// <summary>
		/// The second pass: it copies the values in _expression into the controls that InitializeUI
		/// has already bound.
		/// </summary>
		private void InitializeExpression()
		{
			// This suppresses RadioButton_Changed while the switches below set Checked to match
			// _expression. It must be cleared afterwards or user clicks would be ignored.
			_fillingDialog = true;
			// Each tab loader is self-contained, so their order here only matters for the shared
			// _fillingDialog flag around them.
			InitializeGeneralTab();
			InitializeTuningTab();
			InitializeStatusTab();
			InitializeAdvancedTab();
			InitializeAlgorithmTab();
			InitializeLimitsTab();
			_fillingDialog = false;
		}

		/// <summary>
		/// Uses the Setup overloads that take the current reference, so each entry displays the
		/// value already held by the object in its Tag.
		/// </summary>
		private void InitializeGeneralTab()
		{
			_processVarItemEntry.Setup(_expression.ProcessVariable, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputItemEntry.Setup(_expression.OutputVariable, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_setPointItemEntry.Setup(_expression.LocalSetPoint, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_autoManItemEntry.Setup(_expression.AutoManCascade, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			// Only the name is inserted; an empty LoopName still yields the four delimiter
			// characters.
			_loopNameRef = new CConstItemRef("|~"+ _expression.LoopName +"~|", COID.FieldEncode.None);
			
			// The text box shows the raw name, not the delimited form used for _loopNameRef.
			txtLoopName.Text = _expression.LoopName;
          
            // 65535 is displayed as -1. For example, LoopID 65535 shows "Loop ID: -1" and LoopID
            // 12 shows "Loop ID: 12".
            int id = (_expression.LoopID == 65535) ? -1 : _expression.LoopID;
            // The label therefore never shows 65535 itself.
            lblLoopID.Text = String.Format("Loop ID: {0}",id);

			_outputSpanLower.Setup(_expression.OutputSpanLower);
			_outputSpanUpper.Setup(_expression.OutputSpanUpper);
			_outputLimitLower.Setup(_expression.OutputLimitLower);
			_outputLimitUpper.Setup(_expression.OutputLimitUpper);
			_setPointSpanLower.Setup(_expression.SetPointSpanLower);
			_setPointSpanUpper.Setup(_expression.SetPointSpanUpper);
		}

		/// <summary>
		/// Loads the gains and initial values, then checks the Action button matching
		/// _expression.Action.
		/// </summary>
		private void InitializeTuningTab()
		{
			_pGainItemEntry.Setup(_expression.ProportionalGain, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_iGainItemEntry.Setup(_expression.Integral, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_dGainItemEntry.Setup(_expression.Derivative, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_initialPGain.Setup(_expression.ProportionalGainInitValue);
			_initialIGain.Setup(_expression.IntegralTimeInitValue);
			_initialDGain.Setup(_expression.DerivativeTimeInitValue);

			// With no matching case, the designer default (Reverse Acting) stays checked, and
			// _expression.Action is not touched.
			switch (_expression.Action)
			{
				// Checking Direct also clears Reverse, because both buttons share groupAction;
				// neither change writes back while _fillingDialog is true.
				case CPIDExpression.Actions.Direct:
					_directionActionButton.Checked = true;
					break;
				case CPIDExpression.Actions.Reverse:
					radioActionReverse.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Loads the five status flag references; the tab has nothing else to set.
		/// </summary>
		private void InitializeStatusTab()
		{
			_errorFlagEntry.Setup(_expression.ErrorFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_autoManFlagEntry.Setup(_expression.AutoManFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_remoteFlagEntry.Setup(_expression.RemoteFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputAtLowerLimitFlagEntry.Setup(_expression.LowerRangeFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputAtUpperLimitFlagItem.Setup(_expression.UpperRangeFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
		}

		/// <summary>
		/// Loads the tracking, remote set point, bias and wild flow references, then picks a
		/// track-on button.
		/// </summary>
		private void InitializeAdvancedTab()
		{
			_majorLoopTrackFlagEntry.Setup(_expression.OutputTrackFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_majorLoopTrackingValueEntry.Setup(_expression.OutputTrackValue, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_minorLoopSetPointEntry.Setup(_expression.RemoteSetPoint, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_errorBiasEntry.Setup(_expression.ErrorBias, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_wildFlowEntry.Setup(_expression.WildFlow, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

			// TrackIfTrue false selects Track on False, the same button the designer checks by
			// default.
			if (_expression.TrackIfTrue)
				_trackOnTrueButton.Checked = true;
			else
				_trackOnFalseButton.Checked = true;
		}

		/// <summary>
		/// Loads deadband, ramp and smoothing values, then sets all four Algorithm-tab radio groups
		/// and the Limits tab group enablement.
		/// </summary>
		private void InitializeAlgorithmTab()
		{
			_errorDeadbandEntry.Setup(_expression.ErrorDeadband, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_setPointRampingEntry.Setup(_expression.SetPointRamp, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_errorDeadBandInitialValEntry.Setup(_expression.ErrorDeadbandInitValue);
			_errorDeadBandGainRatio.Setup(_expression.ErrorDeadbandGainRatio);
			_derivativeSmoothing.Setup(_expression.SmoothingFactor);
			_setPointRampIntialVal.Setup(_expression.SetPointRampInitValue);

			// There is no default case. An Algorithm value outside these two leaves the designer's
			// checked button and Enabled states as they are.
			switch (_expression.Algorithm)
			{
				// For Velocity the Limits tab shows inhibit-increase and inhibit-decrease flags as
				// editable and the external reset entry as disabled.
				case CPIDExpression.Algorithms.Velocity:
					_velocityAlgorithmButton.Checked = true;
					groupPositionMode.Enabled = false;
					groupVelocityMode.Enabled = true;
					break;
				case CPIDExpression.Algorithms.Position:
					_positionAlgorithmButton.Checked = true;
					groupPositionMode.Enabled = true;
					groupVelocityMode.Enabled = false;
					break;
			}

			// With no matching case, Hold Current Value, the designer default, stays checked.
			switch (_expression.SetPointInManual)
			{
				// With _fillingDialog set, checking this button does not write back the value it
				// came from.
				case CPIDExpression.SPInManuals.TrackPV:
					_trackSPInManualButton.Checked = true;
					break;
				case CPIDExpression.SPInManuals.HoldCurrent:
					_holdSPInManualButton.Checked = true;
					break;
			}

			// With no matching case, Based on Error, the designer default, stays checked.
			switch (_expression.ProportionalMode)
			{
				// Only one of the four cases applies, and the shared group box unchecks the
				// designer's default Based on Error when another case matches.
				case CPIDExpression.ProportionalModes.BasedOnError:
					_pTermBasedOnErrorButton.Checked = true;
					break;
				case CPIDExpression.ProportionalModes.BasedOnPV:
					_pTermBasedOnPVButton.Checked = true;
					break;
				case CPIDExpression.ProportionalModes.ErrorDeadBand:
					_pTermBasedOnDeadBandButton.Checked = true;
					break;
				case CPIDExpression.ProportionalModes.ErrorSquared:
					_pTermBasedOnErrorSq.Checked = true;
					break;
			}

			// With no matching case, Based on Error, the designer default, stays checked.
			switch (_expression.DerivativeMode)
			{
				case CPIDExpression.DerivativeModes.BasedOnError:
					_dDTermBasedOnError.Checked = true;
					break;
				case CPIDExpression.DerivativeModes.BasedOnPV:
					_dTermBasedOnPV.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Loads the limit, external reset and inhibit references after InitializeAlgorithmTab has
		/// already set which of their groups is enabled.
		/// </summary>
		private void InitializeLimitsTab()
		{
			_outputImposeLowerLimitFlagEntry.Setup(_expression.ImposeLowerLimitFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputImposeUpperLimitFlagEntry.Setup(_expression.ImposeUpperLimitFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputLowerLimitEntry.Setup(_expression.LowerLimit, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputUpperLimitEntry.Setup(_expression.UpperLimit, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_externalResetEntry.Setup(_expression.ExternalReset, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputIhnibitIncreaseFlagEntry.Setup(_expression.InhibitOutputIncreaseFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
			_outputInhibitDecreasesFlagEntry.Setup(_expression.InhibitOutputDecreaseFlag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
		}

		#region event handler

		/// <summary>
		/// Handles every DataItemEntry on all tabs, so it must not depend on which entry raised it.
		/// </summary>
		private void ItemEntryChanged(object sender, CItemRef itemRef)
		{
			// A constant reference arriving here breaks the expectation; constant entries go to
			// ConstItemEntryChanged instead.
			App.DebugAssert(itemRef.IsDIRef);

			// The sender is expected to be the DataItemEntry that raised ItemChanged_Event.
			DataItemEntry di = sender as DataItemEntry;

			App.DebugAssert(di != null);

			// A Tag that is not a CDataItemRef leaves dataItemRef null, so CopyItemRef below
			// throws.
			CDataItemRef dataItemRef = di.Tag as CDataItemRef;

			App.DebugAssert(dataItemRef != null);

			// Copying into the existing object, rather than replacing the Tag, keeps the entry's
			// Tag and the member of _expression the same instance.
			dataItemRef.CopyItemRef(itemRef);
		}

		/// <summary>
		/// The constant-entry counterpart of ItemEntryChanged.
		/// </summary>
		private void ConstItemEntryChanged(object sender, CItemRef itemRef)
		{
			// The reverse of ItemEntryChanged's check: a data item reference is not expected here.
			App.DebugAssert(itemRef.IsConstRef);

			ConstantEntry ce = sender as ConstantEntry;

			App.DebugAssert(ce != null);

			// A Tag that is not a CConstItemRef leaves constItemRef null, so CopyItemRef below
			// throws.
			CConstItemRef constItemRef = ce.Tag as CConstItemRef;

			App.DebugAssert(constItemRef != null);

			// Updates the constant held by _expression in place; _block sees it only if OK assigns
			// _expression.
			constItemRef.CopyItemRef(itemRef);
		}

		/// <summary>
		/// Every radio button in the dialog is wired to this one handler in InitializeComponent;
		/// the parent GroupBox's Tag decides which field of _expression it sets.
		/// </summary>
		private void RadioButton_Changed(object sender, EventArgs e)
		{
			// Checked values set while loading the dialog raise CheckedChanged too. Returning here
			// keeps that loading from writing back into _expression.
			if (_fillingDialog)
				return;

			// The sender is expected to be one of the dialog's radio buttons.
			RadioButton radioButton = sender as RadioButton;

			App.DebugAssert(radioButton != null);

			// Changing the selection raises CheckedChanged twice, once for the button being
			// cleared and once for the one being set. Only the newly checked button is acted on.
			if (!radioButton.Checked)
				return;

			// The button's direct Parent must be the tagged GroupBox; the track-on buttons sit in
			// groupMajorLoopControl, not its outer groupMajorLoop, so that inner box carries the
			// "Control" Tag.
			GroupBox groupBox = radioButton.Parent as GroupBox;

			App.DebugAssert(groupBox != null);

			// The GroupBox Tag strings set in InitializeComponent must match these case labels
			// exactly. A group whose Tag matches no case, or is null, is ignored without error.
			switch ((string) groupBox.Tag)
			{
				// Each case reads the checked button's Tag, set in the InitializeXxxUI methods,
				// and stores it unchanged in _expression.
				case "Action":
					// Unboxing requires the button Tag to be exactly this enum type. A Tag of
					// another type throws InvalidCastException.
					CPIDExpression.Actions actionSelected = (CPIDExpression.Actions) radioButton.Tag;
					// Only _expression changes; the block itself still holds its old expression
					// until OK.
					_expression.Action = actionSelected;
					break;

				case "Control":
					// For example, clicking Track on True unboxes true and sets TrackIfTrue to
					// true.
					bool controlSelected = (bool) radioButton.Tag;
					_expression.TrackIfTrue = controlSelected;
					break;

				case "Algorithm":
					// Tags set in InitializeAlgorithmUI decide the value, so the button text plays
					// no part.
					CPIDExpression.Algorithms algorithmSelected = (CPIDExpression.Algorithms) radioButton.Tag;
					_expression.Algorithm = algorithmSelected;
					// This keeps the Limits tab consistent with the chosen algorithm: exactly one
					// of the position and velocity option groups is enabled. It mirrors the switch
					// in InitializeAlgorithmTab.
					groupPositionMode.Enabled = algorithmSelected == CPIDExpression.Algorithms.Position;
					// Derived from the line above rather than the enum, so the two groups can
					// never be enabled together.
					groupVelocityMode.Enabled = !groupPositionMode.Enabled;
					break;

				case "SetPointInManual":
					// Stores TrackPV or HoldCurrent from the button Tags assigned in
					// InitializeAlgorithmUI.
					CPIDExpression.SPInManuals setPointInManual = (CPIDExpression.SPInManuals) radioButton.Tag;
					_expression.SetPointInManual = setPointInManual;
					break;

				case "ProportionalMode":
					// Any of the four proportional-mode Tags is stored as is.
					CPIDExpression.ProportionalModes proportionalMode = (CPIDExpression.ProportionalModes) radioButton.Tag;
					_expression.ProportionalMode = proportionalMode;
					break;

				case "DerivativeMode":
					// Stores BasedOnError or BasedOnPV, the Tags set in InitializeAlgorithmUI.
					CPIDExpression.DerivativeModes derivativeMode = (CPIDExpression.DerivativeModes) radioButton.Tag;
					_expression.DerivativeMode = derivativeMode;
					break;
			}
		}

		/// <summary>
		/// Validates the working expression and, when it passes or its warning is answered Yes,
		/// hands it to the block and closes with OK.
		/// </summary>
		private void BtnOK_Click(object sender, EventArgs e)
		{
			// On an error the dialog stays open with all edits intact. The message shown is the
			// next one dequeued from the block's ErrorQueue.
			if (!_expression.Validate(ValidateMode.Verify))
			{
				// Shown modally, so the dialog waits for its answer before deciding what to do.
				ShowValidationMessage f;
				// Validate on _expression is followed by reading the block's ErrorQueue, so the
				// message comes from that queue rather than from the expression copy.
				f = new ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
				// A warning asks whether to save: Yes saves, Cancel closes without saving, No
				// stays in the dialog.
				DialogResult answer = f.ShowDialog();
				// BtnCancel_Click restores properties and closes the form; the return below then
				// skips the save path.
				if (answer == DialogResult.Cancel)
					BtnCancel_Click(sender, e);
				// Only Yes falls through to the save path; No and Cancel both return here.
				if (answer != DialogResult.Yes)
					return;
			}

			// Computed even when validation passed cleanly, because the comparison below needs it.
			String blockExpressionString = _expression.GetExpressionString();

			// When the expression string is unchanged, the block keeps its current Expression
			// object and the edited copy is dropped. When it has changed, both the string and the
			// object are replaced together.
			if (_block.ExpressionString != blockExpressionString)
			{
				// Assigning the string and the object in the same block keeps the two from
				// disagreeing after OK.
				_block.ExpressionString = blockExpressionString;
				// The block now holds the dialog's working copy itself, so later edits to
				// _expression would reach the block.
				_block.Expression = _expression;
			}

			// Set even when nothing changed, so callers see OK whenever the user confirmed.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Closes without applying _expression.
		/// </summary>
		private void BtnCancel_Click(object sender, EventArgs e)
		{
			// Undoes Properties tab changes by restoring the values saved in the constructor.
			// Edits in _expression need no undo because the block never received them.
			RestoreProperties(_block);
			// Also reached from BtnOK_Click when the validation message is answered Cancel.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Has no body; the designer creates btnHelp with Enabled set to false.
		/// </summary>
		private void BtnHelp_Click(object sender, EventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// LoopName is written back only when the text box loses focus. Clicking OK takes focus
		/// from the text box, so this runs before BtnOK_Click validates.
		/// </summary>
		private void txtLoopName_Leave(object sender, EventArgs e)
		{
			// The text is stored as typed, and Validate in BtnOK_Click is the first place it is
			// checked.
			_expression.LoopName = ((TextBox) sender).Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    // Disposes the designer container. Child controls are disposed by the base Form.
		    if( disposing && components != null )
		    {
		        // The container holds designer components, not the controls themselves.
		        components.Dispose();
		    }
		    // Lets the Form base class release its handle and child controls.
		    base.Dispose( disposing );
		}

        /// <summary>
        /// In each radio button's designer block the CheckedChanged handler is attached after the
        /// default Checked value is set, so designer defaults never reach RadioButton_Changed while
        /// _expression is still null. The GroupBox Tags "Action", "Control", "Algorithm",
        /// "SetPointInManual", "ProportionalMode" and "DerivativeMode" set here are the strings
        /// RadioButton_Changed switches on. The designer defaults are Reverse, Track on False,
        /// Position, Hold Current Value, Based on Error for the proportional term and Based on
        /// Error for the derivative term, with groupVelocityMode disabled to match Position.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.txtLoopName = new System.Windows.Forms.TextBox();
            this.lblLoopID = new System.Windows.Forms.Label();
            this.groupMode = new System.Windows.Forms.GroupBox();
            this._autoManItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.groupSP = new System.Windows.Forms.GroupBox();
            this._setPointSpanUpper = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._setPointSpanLower = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._setPointItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblLowerSpanSP = new System.Windows.Forms.Label();
            this.lblUpperSpanSP = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._processVarItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.groupOV = new System.Windows.Forms.GroupBox();
            this._outputSpanLower = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._outputLimitUpper = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._outputLimitLower = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._outputSpanUpper = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._outputItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblLowerSpanOV = new System.Windows.Forms.Label();
            this.lblUpperSpanOV = new System.Windows.Forms.Label();
            this.lblLowerLimigOV = new System.Windows.Forms.Label();
            this.lblUpperLimitOV = new System.Windows.Forms.Label();
            this.lblLoopName = new System.Windows.Forms.Label();
            this.tabTuning = new System.Windows.Forms.TabPage();
            this._initialDGain = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._initialIGain = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._dGainItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._iGainItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._pGainItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblIGain = new System.Windows.Forms.Label();
            this.lblDGain = new System.Windows.Forms.Label();
            this.lblInitialPGain = new System.Windows.Forms.Label();
            this.lblInitialIGain = new System.Windows.Forms.Label();
            this.lblInitialDGain = new System.Windows.Forms.Label();
            this.lblPGain = new System.Windows.Forms.Label();
            this.groupAction = new System.Windows.Forms.GroupBox();
            this.radioActionReverse = new System.Windows.Forms.RadioButton();
            this._directionActionButton = new System.Windows.Forms.RadioButton();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this._autoManFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._remoteFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._outputAtLowerLimitFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._outputAtUpperLimitFlagItem = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._errorFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblOutputAtUpperLimit = new System.Windows.Forms.Label();
            this.lblOutputAtLowerLimit = new System.Windows.Forms.Label();
            this.lblRemoteFlag = new System.Windows.Forms.Label();
            this.lblAutoManFlag = new System.Windows.Forms.Label();
            this.lbErrorFlag = new System.Windows.Forms.Label();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.groupMajorLoop = new System.Windows.Forms.GroupBox();
            this.lblTrackingValue = new System.Windows.Forms.Label();
            this._majorLoopTrackingValueEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.groupMajorLoopControl = new System.Windows.Forms.GroupBox();
            this._trackOnTrueButton = new System.Windows.Forms.RadioButton();
            this._trackOnFalseButton = new System.Windows.Forms.RadioButton();
            this.lblMajorLoopTrackFlag = new System.Windows.Forms.Label();
            this._majorLoopTrackFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblWildFlow = new System.Windows.Forms.Label();
            this.lblErrorBiad = new System.Windows.Forms.Label();
            this.lblMinorLoopSP = new System.Windows.Forms.Label();
            this._minorLoopSetPointEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._errorBiasEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._wildFlowEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.tabLAlgorithm = new System.Windows.Forms.TabPage();
            this._setPointRampIntialVal = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this.lblInitialSPRamp = new System.Windows.Forms.Label();
            this.lblSPRamping = new System.Windows.Forms.Label();
            this.groupDerivativeTerm = new System.Windows.Forms.GroupBox();
            this.lblDTermSmoothing = new System.Windows.Forms.Label();
            this._derivativeSmoothing = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._dTermBasedOnPV = new System.Windows.Forms.RadioButton();
            this._dDTermBasedOnError = new System.Windows.Forms.RadioButton();
            this.groupProportionalTerm = new System.Windows.Forms.GroupBox();
            this.lblErrorDeadbandGainRation = new System.Windows.Forms.Label();
            this._errorDeadBandInitialValEntry = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this._errorDeadBandGainRatio = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this.lblErrorDeadbandInitValue = new System.Windows.Forms.Label();
            this._pTermBasedOnErrorSq = new System.Windows.Forms.RadioButton();
            this._pTermBasedOnPVButton = new System.Windows.Forms.RadioButton();
            this._pTermBasedOnDeadBandButton = new System.Windows.Forms.RadioButton();
            this._pTermBasedOnErrorButton = new System.Windows.Forms.RadioButton();
            this.lblErrorDeadband = new System.Windows.Forms.Label();
            this._errorDeadbandEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.groupSPointInManual = new System.Windows.Forms.GroupBox();
            this._holdSPInManualButton = new System.Windows.Forms.RadioButton();
            this._trackSPInManualButton = new System.Windows.Forms.RadioButton();
            this.groupAlgorithmType = new System.Windows.Forms.GroupBox();
            this._positionAlgorithmButton = new System.Windows.Forms.RadioButton();
            this._velocityAlgorithmButton = new System.Windows.Forms.RadioButton();
            this._setPointRampingEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.tabLimits = new System.Windows.Forms.TabPage();
            this.groupVelocityMode = new System.Windows.Forms.GroupBox();
            this.lblInhibitIncreaseFlag = new System.Windows.Forms.Label();
            this._outputIhnibitIncreaseFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._outputInhibitDecreasesFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblDehibitDecreaseFlag = new System.Windows.Forms.Label();
            this.groupPositionMode = new System.Windows.Forms.GroupBox();
            this._externalResetEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblExternalReset = new System.Windows.Forms.Label();
            this.groupOutputLimits = new System.Windows.Forms.GroupBox();
            this.lblUpperLimit = new System.Windows.Forms.Label();
            this._outputLowerLimitEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblLowerLimit = new System.Windows.Forms.Label();
            this._outputUpperLimitEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblImposetUpperLimit = new System.Windows.Forms.Label();
            this._outputImposeUpperLimitFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.lblImposetLowerLimit = new System.Windows.Forms.Label();
            this._outputImposeLowerLimitFlagEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.PropertiesControl = new LANTALOR.Net.FlowView.BlockDialogs.PropertiesControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this._initialPGain = new LANTALOR.Net.FlowView.BlockDialogs.Common_Controls.ConstantEntry();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupMode.SuspendLayout();
            this.groupSP.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupOV.SuspendLayout();
            this.tabTuning.SuspendLayout();
            this.groupAction.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.tabAdvanced.SuspendLayout();
            this.groupMajorLoop.SuspendLayout();
            this.groupMajorLoopControl.SuspendLayout();
            this.tabLAlgorithm.SuspendLayout();
            this.groupDerivativeTerm.SuspendLayout();
            this.groupProportionalTerm.SuspendLayout();
            this.groupSPointInManual.SuspendLayout();
            this.groupAlgorithmType.SuspendLayout();
            this.tabLimits.SuspendLayout();
            this.groupVelocityMode.SuspendLayout();
            this.groupPositionMode.SuspendLayout();
            this.groupOutputLimits.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabTuning);
            this.tabControl.Controls.Add(this.tabStatus);
            this.tabControl.Controls.Add(this.tabAdvanced);
            this.tabControl.Controls.Add(this.tabLAlgorithm);
            this.tabControl.Controls.Add(this.tabLimits);
            this.tabControl.Controls.Add(this.tabProperties);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(660, 487);
            this.tabControl.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabGeneral.Controls.Add(this.txtLoopName);
            this.tabGeneral.Controls.Add(this.lblLoopID);
            this.tabGeneral.Controls.Add(this.groupMode);
            this.tabGeneral.Controls.Add(this.groupSP);
            this.tabGeneral.Controls.Add(this.groupBox1);
            this.tabGeneral.Controls.Add(this.groupOV);
            this.tabGeneral.Controls.Add(this.lblLoopName);
            this.tabGeneral.Location = new System.Drawing.Point(4, 27);
            this.tabGeneral.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabGeneral.Size = new System.Drawing.Size(652, 456);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // txtLoopName
            // 
            this.txtLoopName.Location = new System.Drawing.Point(139, 14);
            this.txtLoopName.Name = "txtLoopName";
            this.txtLoopName.Size = new System.Drawing.Size(358, 24);
            this.txtLoopName.TabIndex = 1;
            this.txtLoopName.Leave += new System.EventHandler(this.txtLoopName_Leave);
            // 
            // lblLoopID
            // 
            this.lblLoopID.AutoSize = true;
            this.lblLoopID.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoopID.Location = new System.Drawing.Point(525, 19);
            this.lblLoopID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoopID.Name = "lblLoopID";
            this.lblLoopID.Size = new System.Drawing.Size(57, 17);
            this.lblLoopID.TabIndex = 25;
            this.lblLoopID.Text = "Loop ID";
            // 
            // groupMode
            // 
            this.groupMode.Controls.Add(this._autoManItemEntry);
            this.groupMode.Location = new System.Drawing.Point(10, 359);
            this.groupMode.Name = "groupMode";
            this.groupMode.Size = new System.Drawing.Size(605, 74);
            this.groupMode.TabIndex = 24;
            this.groupMode.TabStop = false;
            this.groupMode.Text = "Mode: (Auto | Manual | Cascade)";
            // 
            // _autoManItemEntry
            // 
            this._autoManItemEntry.HideIcon = false;
            this._autoManItemEntry.Location = new System.Drawing.Point(13, 29);
            this._autoManItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._autoManItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._autoManItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._autoManItemEntry.Name = "_autoManItemEntry";
            this._autoManItemEntry.ShowArrayIndex = false;
            this._autoManItemEntry.ShowField = false;
            this._autoManItemEntry.ShowIcon = false;
            this._autoManItemEntry.ShowReadOnly = true;
            this._autoManItemEntry.ShowStringIndex = false;
            this._autoManItemEntry.Size = new System.Drawing.Size(400, 28);
            this._autoManItemEntry.TabIndex = 3;
            this._autoManItemEntry.WidthOfConstant = 0;
            // 
            // groupSP
            // 
            this.groupSP.Controls.Add(this._setPointSpanUpper);
            this.groupSP.Controls.Add(this._setPointSpanLower);
            this.groupSP.Controls.Add(this._setPointItemEntry);
            this.groupSP.Controls.Add(this.lblLowerSpanSP);
            this.groupSP.Controls.Add(this.lblUpperSpanSP);
            this.groupSP.Location = new System.Drawing.Point(10, 278);
            this.groupSP.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSP.Name = "groupSP";
            this.groupSP.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSP.Size = new System.Drawing.Size(605, 74);
            this.groupSP.TabIndex = 17;
            this.groupSP.TabStop = false;
            this.groupSP.Text = "Set Point";
            // 
            // _setPointSpanUpper
            // 
            this._setPointSpanUpper.AllowControlCharacters = false;
            this._setPointSpanUpper.AllowHex = false;
            this._setPointSpanUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._setPointSpanUpper.Location = new System.Drawing.Point(518, 31);
            this._setPointSpanUpper.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._setPointSpanUpper.Name = "_setPointSpanUpper";
            this._setPointSpanUpper.ShowAsciiButton = false;
            this._setPointSpanUpper.Size = new System.Drawing.Size(60, 22);
            this._setPointSpanUpper.TabIndex = 21;
            // 
            // _setPointSpanLower
            // 
            this._setPointSpanLower.AllowControlCharacters = false;
            this._setPointSpanLower.AllowHex = false;
            this._setPointSpanLower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._setPointSpanLower.Location = new System.Drawing.Point(430, 32);
            this._setPointSpanLower.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._setPointSpanLower.Name = "_setPointSpanLower";
            this._setPointSpanLower.ShowAsciiButton = false;
            this._setPointSpanLower.Size = new System.Drawing.Size(60, 22);
            this._setPointSpanLower.TabIndex = 20;
            // 
            // _setPointItemEntry
            // 
            this._setPointItemEntry.HideIcon = false;
            this._setPointItemEntry.Location = new System.Drawing.Point(13, 30);
            this._setPointItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._setPointItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._setPointItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._setPointItemEntry.Name = "_setPointItemEntry";
            this._setPointItemEntry.ShowArrayIndex = false;
            this._setPointItemEntry.ShowField = false;
            this._setPointItemEntry.ShowIcon = false;
            this._setPointItemEntry.ShowReadOnly = true;
            this._setPointItemEntry.ShowStringIndex = false;
            this._setPointItemEntry.Size = new System.Drawing.Size(400, 28);
            this._setPointItemEntry.TabIndex = 2;
            this._setPointItemEntry.WidthOfConstant = 0;
            // 
            // lblLowerSpanSP
            // 
            this.lblLowerSpanSP.AutoSize = true;
            this.lblLowerSpanSP.Location = new System.Drawing.Point(425, 14);
            this.lblLowerSpanSP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLowerSpanSP.Name = "lblLowerSpanSP";
            this.lblLowerSpanSP.Size = new System.Drawing.Size(87, 18);
            this.lblLowerSpanSP.TabIndex = 14;
            this.lblLowerSpanSP.Text = "Lower Span";
            // 
            // lblUpperSpanSP
            // 
            this.lblUpperSpanSP.AutoSize = true;
            this.lblUpperSpanSP.Location = new System.Drawing.Point(515, 14);
            this.lblUpperSpanSP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUpperSpanSP.Name = "lblUpperSpanSP";
            this.lblUpperSpanSP.Size = new System.Drawing.Size(86, 18);
            this.lblUpperSpanSP.TabIndex = 13;
            this.lblUpperSpanSP.Text = "Upper Span";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._processVarItemEntry);
            this.groupBox1.Location = new System.Drawing.Point(10, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(605, 75);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Process Variable:";
            // 
            // _processVarItemEntry
            // 
            this._processVarItemEntry.HideIcon = false;
            this._processVarItemEntry.Location = new System.Drawing.Point(13, 30);
            this._processVarItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._processVarItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._processVarItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._processVarItemEntry.Name = "_processVarItemEntry";
            this._processVarItemEntry.ShowArrayIndex = false;
            this._processVarItemEntry.ShowField = false;
            this._processVarItemEntry.ShowIcon = false;
            this._processVarItemEntry.ShowReadOnly = true;
            this._processVarItemEntry.ShowStringIndex = false;
            this._processVarItemEntry.Size = new System.Drawing.Size(400, 28);
            this._processVarItemEntry.TabIndex = 0;
            this._processVarItemEntry.WidthOfConstant = 0;
            // 
            // groupOV
            // 
            this.groupOV.Controls.Add(this._outputSpanLower);
            this.groupOV.Controls.Add(this._outputLimitUpper);
            this.groupOV.Controls.Add(this._outputLimitLower);
            this.groupOV.Controls.Add(this._outputSpanUpper);
            this.groupOV.Controls.Add(this._outputItemEntry);
            this.groupOV.Controls.Add(this.lblLowerSpanOV);
            this.groupOV.Controls.Add(this.lblUpperSpanOV);
            this.groupOV.Controls.Add(this.lblLowerLimigOV);
            this.groupOV.Controls.Add(this.lblUpperLimitOV);
            this.groupOV.Location = new System.Drawing.Point(10, 138);
            this.groupOV.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupOV.Name = "groupOV";
            this.groupOV.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupOV.Size = new System.Drawing.Size(605, 132);
            this.groupOV.TabIndex = 16;
            this.groupOV.TabStop = false;
            this.groupOV.Text = "Output Variable";
            // 
            // _outputSpanLower
            // 
            this._outputSpanLower.AllowControlCharacters = false;
            this._outputSpanLower.AllowHex = false;
            this._outputSpanLower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._outputSpanLower.Location = new System.Drawing.Point(430, 32);
            this._outputSpanLower.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._outputSpanLower.Name = "_outputSpanLower";
            this._outputSpanLower.ShowAsciiButton = false;
            this._outputSpanLower.Size = new System.Drawing.Size(60, 22);
            this._outputSpanLower.TabIndex = 16;
            // 
            // _outputLimitUpper
            // 
            this._outputLimitUpper.AllowControlCharacters = false;
            this._outputLimitUpper.AllowHex = false;
            this._outputLimitUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._outputLimitUpper.Location = new System.Drawing.Point(520, 86);
            this._outputLimitUpper.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._outputLimitUpper.Name = "_outputLimitUpper";
            this._outputLimitUpper.ShowAsciiButton = false;
            this._outputLimitUpper.Size = new System.Drawing.Size(60, 22);
            this._outputLimitUpper.TabIndex = 18;
            // 
            // _outputLimitLower
            // 
            this._outputLimitLower.AllowControlCharacters = false;
            this._outputLimitLower.AllowHex = false;
            this._outputLimitLower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._outputLimitLower.Location = new System.Drawing.Point(430, 86);
            this._outputLimitLower.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._outputLimitLower.Name = "_outputLimitLower";
            this._outputLimitLower.ShowAsciiButton = false;
            this._outputLimitLower.Size = new System.Drawing.Size(60, 22);
            this._outputLimitLower.TabIndex = 17;
            // 
            // _outputSpanUpper
            // 
            this._outputSpanUpper.AllowControlCharacters = false;
            this._outputSpanUpper.AllowHex = false;
            this._outputSpanUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._outputSpanUpper.Location = new System.Drawing.Point(520, 32);
            this._outputSpanUpper.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._outputSpanUpper.Name = "_outputSpanUpper";
            this._outputSpanUpper.ShowAsciiButton = false;
            this._outputSpanUpper.Size = new System.Drawing.Size(60, 22);
            this._outputSpanUpper.TabIndex = 17;
            // 
            // _outputItemEntry
            // 
            this._outputItemEntry.HideIcon = false;
            this._outputItemEntry.Location = new System.Drawing.Point(13, 30);
            this._outputItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputItemEntry.Name = "_outputItemEntry";
            this._outputItemEntry.ShowArrayIndex = false;
            this._outputItemEntry.ShowField = false;
            this._outputItemEntry.ShowIcon = false;
            this._outputItemEntry.ShowReadOnly = true;
            this._outputItemEntry.ShowStringIndex = false;
            this._outputItemEntry.Size = new System.Drawing.Size(400, 28);
            this._outputItemEntry.TabIndex = 1;
            this._outputItemEntry.WidthOfConstant = 0;
            // 
            // lblLowerSpanOV
            // 
            this.lblLowerSpanOV.AutoSize = true;
            this.lblLowerSpanOV.Location = new System.Drawing.Point(425, 14);
            this.lblLowerSpanOV.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLowerSpanOV.Name = "lblLowerSpanOV";
            this.lblLowerSpanOV.Size = new System.Drawing.Size(87, 18);
            this.lblLowerSpanOV.TabIndex = 9;
            this.lblLowerSpanOV.Text = "Lower Span";
            // 
            // lblUpperSpanOV
            // 
            this.lblUpperSpanOV.AutoSize = true;
            this.lblUpperSpanOV.Location = new System.Drawing.Point(515, 14);
            this.lblUpperSpanOV.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUpperSpanOV.Name = "lblUpperSpanOV";
            this.lblUpperSpanOV.Size = new System.Drawing.Size(86, 18);
            this.lblUpperSpanOV.TabIndex = 6;
            this.lblUpperSpanOV.Text = "Upper Span";
            // 
            // lblLowerLimigOV
            // 
            this.lblLowerLimigOV.AutoSize = true;
            this.lblLowerLimigOV.Location = new System.Drawing.Point(428, 68);
            this.lblLowerLimigOV.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLowerLimigOV.Name = "lblLowerLimigOV";
            this.lblLowerLimigOV.Size = new System.Drawing.Size(84, 18);
            this.lblLowerLimigOV.TabIndex = 10;
            this.lblLowerLimigOV.Text = "Lower Limit";
            // 
            // lblUpperLimitOV
            // 
            this.lblUpperLimitOV.AutoSize = true;
            this.lblUpperLimitOV.Location = new System.Drawing.Point(515, 68);
            this.lblUpperLimitOV.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUpperLimitOV.Name = "lblUpperLimitOV";
            this.lblUpperLimitOV.Size = new System.Drawing.Size(83, 18);
            this.lblUpperLimitOV.TabIndex = 11;
            this.lblUpperLimitOV.Text = "Upper Limit";
            // 
            // lblLoopName
            // 
            this.lblLoopName.AutoSize = true;
            this.lblLoopName.Location = new System.Drawing.Point(17, 16);
            this.lblLoopName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoopName.Name = "lblLoopName";
            this.lblLoopName.Size = new System.Drawing.Size(118, 18);
            this.lblLoopName.TabIndex = 4;
            this.lblLoopName.Text = "PID Loop Name:";
            // 
            // tabTuning
            // 
            this.tabTuning.BackColor = System.Drawing.SystemColors.Control;
            this.tabTuning.Controls.Add(this._initialPGain);
            this.tabTuning.Controls.Add(this._initialDGain);
            this.tabTuning.Controls.Add(this._initialIGain);
            this.tabTuning.Controls.Add(this._dGainItemEntry);
            this.tabTuning.Controls.Add(this._iGainItemEntry);
            this.tabTuning.Controls.Add(this._pGainItemEntry);
            this.tabTuning.Controls.Add(this.lblIGain);
            this.tabTuning.Controls.Add(this.lblDGain);
            this.tabTuning.Controls.Add(this.lblInitialPGain);
            this.tabTuning.Controls.Add(this.lblInitialIGain);
            this.tabTuning.Controls.Add(this.lblInitialDGain);
            this.tabTuning.Controls.Add(this.lblPGain);
            this.tabTuning.Controls.Add(this.groupAction);
            this.tabTuning.Location = new System.Drawing.Point(4, 27);
            this.tabTuning.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabTuning.Name = "tabTuning";
            this.tabTuning.Size = new System.Drawing.Size(652, 456);
            this.tabTuning.TabIndex = 2;
            this.tabTuning.Text = "Tuning";
            // 
            // _initialDGain
            // 
            this._initialDGain.AllowControlCharacters = false;
            this._initialDGain.AllowHex = false;
            this._initialDGain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._initialDGain.Location = new System.Drawing.Point(431, 264);
            this._initialDGain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._initialDGain.Name = "_initialDGain";
            this._initialDGain.ShowAsciiButton = false;
            this._initialDGain.Size = new System.Drawing.Size(87, 22);
            this._initialDGain.TabIndex = 12;
            // 
            // _initialIGain
            // 
            this._initialIGain.AllowControlCharacters = false;
            this._initialIGain.AllowHex = false;
            this._initialIGain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._initialIGain.Location = new System.Drawing.Point(431, 203);
            this._initialIGain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._initialIGain.Name = "_initialIGain";
            this._initialIGain.ShowAsciiButton = false;
            this._initialIGain.Size = new System.Drawing.Size(87, 22);
            this._initialIGain.TabIndex = 11;
            // 
            // _dGainItemEntry
            // 
            this._dGainItemEntry.HideIcon = false;
            this._dGainItemEntry.Location = new System.Drawing.Point(13, 263);
            this._dGainItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._dGainItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._dGainItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._dGainItemEntry.Name = "_dGainItemEntry";
            this._dGainItemEntry.ShowArrayIndex = false;
            this._dGainItemEntry.ShowField = false;
            this._dGainItemEntry.ShowIcon = false;
            this._dGainItemEntry.ShowReadOnly = true;
            this._dGainItemEntry.ShowStringIndex = false;
            this._dGainItemEntry.Size = new System.Drawing.Size(400, 28);
            this._dGainItemEntry.TabIndex = 9;
            this._dGainItemEntry.WidthOfConstant = 0;
            // 
            // _iGainItemEntry
            // 
            this._iGainItemEntry.HideIcon = false;
            this._iGainItemEntry.Location = new System.Drawing.Point(13, 202);
            this._iGainItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._iGainItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._iGainItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._iGainItemEntry.Name = "_iGainItemEntry";
            this._iGainItemEntry.ShowArrayIndex = false;
            this._iGainItemEntry.ShowField = false;
            this._iGainItemEntry.ShowIcon = false;
            this._iGainItemEntry.ShowReadOnly = true;
            this._iGainItemEntry.ShowStringIndex = false;
            this._iGainItemEntry.Size = new System.Drawing.Size(400, 28);
            this._iGainItemEntry.TabIndex = 8;
            this._iGainItemEntry.WidthOfConstant = 0;
            // 
            // _pGainItemEntry
            // 
            this._pGainItemEntry.HideIcon = false;
            this._pGainItemEntry.Location = new System.Drawing.Point(13, 139);
            this._pGainItemEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._pGainItemEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._pGainItemEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._pGainItemEntry.Name = "_pGainItemEntry";
            this._pGainItemEntry.ShowArrayIndex = false;
            this._pGainItemEntry.ShowField = false;
            this._pGainItemEntry.ShowIcon = false;
            this._pGainItemEntry.ShowReadOnly = true;
            this._pGainItemEntry.ShowStringIndex = false;
            this._pGainItemEntry.Size = new System.Drawing.Size(400, 28);
            this._pGainItemEntry.TabIndex = 7;
            this._pGainItemEntry.WidthOfConstant = 0;
            // 
            // lblIGain
            // 
            this.lblIGain.AutoSize = true;
            this.lblIGain.Location = new System.Drawing.Point(13, 177);
            this.lblIGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIGain.Name = "lblIGain";
            this.lblIGain.Size = new System.Drawing.Size(254, 18);
            this.lblIGain.TabIndex = 6;
            this.lblIGain.Text = "Integral/Reset Time (minutes/repeat:):";
            // 
            // lblDGain
            // 
            this.lblDGain.AutoSize = true;
            this.lblDGain.Location = new System.Drawing.Point(13, 238);
            this.lblDGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDGain.Name = "lblDGain";
            this.lblDGain.Size = new System.Drawing.Size(179, 18);
            this.lblDGain.TabIndex = 5;
            this.lblDGain.Text = "Derivative Time (minutes):";
            // 
            // lblInitialPGain
            // 
            this.lblInitialPGain.AutoSize = true;
            this.lblInitialPGain.Location = new System.Drawing.Point(427, 125);
            this.lblInitialPGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInitialPGain.Name = "lblInitialPGain";
            this.lblInitialPGain.Size = new System.Drawing.Size(84, 18);
            this.lblInitialPGain.TabIndex = 4;
            this.lblInitialPGain.Text = "Initial Value:";
            // 
            // lblInitialIGain
            // 
            this.lblInitialIGain.AutoSize = true;
            this.lblInitialIGain.Location = new System.Drawing.Point(427, 186);
            this.lblInitialIGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInitialIGain.Name = "lblInitialIGain";
            this.lblInitialIGain.Size = new System.Drawing.Size(84, 18);
            this.lblInitialIGain.TabIndex = 3;
            this.lblInitialIGain.Text = "Initial Value:";
            // 
            // lblInitialDGain
            // 
            this.lblInitialDGain.AutoSize = true;
            this.lblInitialDGain.Location = new System.Drawing.Point(427, 247);
            this.lblInitialDGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInitialDGain.Name = "lblInitialDGain";
            this.lblInitialDGain.Size = new System.Drawing.Size(84, 18);
            this.lblInitialDGain.TabIndex = 2;
            this.lblInitialDGain.Text = "Initial Value:";
            // 
            // lblPGain
            // 
            this.lblPGain.AutoSize = true;
            this.lblPGain.Location = new System.Drawing.Point(13, 116);
            this.lblPGain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPGain.Name = "lblPGain";
            this.lblPGain.Size = new System.Drawing.Size(172, 18);
            this.lblPGain.TabIndex = 1;
            this.lblPGain.Text = "Proportional Gain (%/%):";
            // 
            // groupAction
            // 
            this.groupAction.Controls.Add(this.radioActionReverse);
            this.groupAction.Controls.Add(this._directionActionButton);
            this.groupAction.Location = new System.Drawing.Point(13, 16);
            this.groupAction.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupAction.Name = "groupAction";
            this.groupAction.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupAction.Size = new System.Drawing.Size(168, 86);
            this.groupAction.TabIndex = 0;
            this.groupAction.TabStop = false;
            this.groupAction.Tag = "Action";
            this.groupAction.Text = "Action";
            // 
            // radioActionReverse
            // 
            this.radioActionReverse.AutoSize = true;
            this.radioActionReverse.Checked = true;
            this.radioActionReverse.Location = new System.Drawing.Point(21, 49);
            this.radioActionReverse.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.radioActionReverse.Name = "radioActionReverse";
            this.radioActionReverse.Size = new System.Drawing.Size(128, 22);
            this.radioActionReverse.TabIndex = 1;
            this.radioActionReverse.TabStop = true;
            this.radioActionReverse.Text = "Reverse Acting";
            this.radioActionReverse.UseVisualStyleBackColor = true;
            this.radioActionReverse.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _directionActionButton
            // 
            this._directionActionButton.AutoSize = true;
            this._directionActionButton.Location = new System.Drawing.Point(21, 23);
            this._directionActionButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._directionActionButton.Name = "_directionActionButton";
            this._directionActionButton.Size = new System.Drawing.Size(112, 22);
            this._directionActionButton.TabIndex = 0;
            this._directionActionButton.Text = "Direct Acting";
            this._directionActionButton.UseVisualStyleBackColor = true;
            this._directionActionButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // tabStatus
            // 
            this.tabStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tabStatus.Controls.Add(this._autoManFlagEntry);
            this.tabStatus.Controls.Add(this._remoteFlagEntry);
            this.tabStatus.Controls.Add(this._outputAtLowerLimitFlagEntry);
            this.tabStatus.Controls.Add(this._outputAtUpperLimitFlagItem);
            this.tabStatus.Controls.Add(this._errorFlagEntry);
            this.tabStatus.Controls.Add(this.lblOutputAtUpperLimit);
            this.tabStatus.Controls.Add(this.lblOutputAtLowerLimit);
            this.tabStatus.Controls.Add(this.lblRemoteFlag);
            this.tabStatus.Controls.Add(this.lblAutoManFlag);
            this.tabStatus.Controls.Add(this.lbErrorFlag);
            this.tabStatus.Location = new System.Drawing.Point(4, 27);
            this.tabStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(652, 455);
            this.tabStatus.TabIndex = 3;
            this.tabStatus.Text = "Status";
            // 
            // _autoManFlagEntry
            // 
            this._autoManFlagEntry.HideIcon = false;
            this._autoManFlagEntry.Location = new System.Drawing.Point(13, 100);
            this._autoManFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._autoManFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._autoManFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._autoManFlagEntry.Name = "_autoManFlagEntry";
            this._autoManFlagEntry.ShowArrayIndex = false;
            this._autoManFlagEntry.ShowField = false;
            this._autoManFlagEntry.ShowIcon = false;
            this._autoManFlagEntry.ShowReadOnly = true;
            this._autoManFlagEntry.ShowStringIndex = false;
            this._autoManFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._autoManFlagEntry.TabIndex = 9;
            this._autoManFlagEntry.WidthOfConstant = 0;
            // 
            // _remoteFlagEntry
            // 
            this._remoteFlagEntry.HideIcon = false;
            this._remoteFlagEntry.Location = new System.Drawing.Point(13, 161);
            this._remoteFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._remoteFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._remoteFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._remoteFlagEntry.Name = "_remoteFlagEntry";
            this._remoteFlagEntry.ShowArrayIndex = false;
            this._remoteFlagEntry.ShowField = false;
            this._remoteFlagEntry.ShowIcon = false;
            this._remoteFlagEntry.ShowReadOnly = true;
            this._remoteFlagEntry.ShowStringIndex = false;
            this._remoteFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._remoteFlagEntry.TabIndex = 8;
            this._remoteFlagEntry.WidthOfConstant = 0;
            // 
            // _outputAtLowerLimitFlagEntry
            // 
            this._outputAtLowerLimitFlagEntry.HideIcon = false;
            this._outputAtLowerLimitFlagEntry.Location = new System.Drawing.Point(13, 222);
            this._outputAtLowerLimitFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputAtLowerLimitFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputAtLowerLimitFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputAtLowerLimitFlagEntry.Name = "_outputAtLowerLimitFlagEntry";
            this._outputAtLowerLimitFlagEntry.ShowArrayIndex = false;
            this._outputAtLowerLimitFlagEntry.ShowField = false;
            this._outputAtLowerLimitFlagEntry.ShowIcon = false;
            this._outputAtLowerLimitFlagEntry.ShowReadOnly = true;
            this._outputAtLowerLimitFlagEntry.ShowStringIndex = false;
            this._outputAtLowerLimitFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._outputAtLowerLimitFlagEntry.TabIndex = 7;
            this._outputAtLowerLimitFlagEntry.WidthOfConstant = 0;
            // 
            // _outputAtUpperLimitFlagItem
            // 
            this._outputAtUpperLimitFlagItem.HideIcon = false;
            this._outputAtUpperLimitFlagItem.Location = new System.Drawing.Point(13, 283);
            this._outputAtUpperLimitFlagItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputAtUpperLimitFlagItem.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputAtUpperLimitFlagItem.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputAtUpperLimitFlagItem.Name = "_outputAtUpperLimitFlagItem";
            this._outputAtUpperLimitFlagItem.ShowArrayIndex = false;
            this._outputAtUpperLimitFlagItem.ShowField = false;
            this._outputAtUpperLimitFlagItem.ShowIcon = false;
            this._outputAtUpperLimitFlagItem.ShowReadOnly = true;
            this._outputAtUpperLimitFlagItem.ShowStringIndex = false;
            this._outputAtUpperLimitFlagItem.Size = new System.Drawing.Size(400, 28);
            this._outputAtUpperLimitFlagItem.TabIndex = 6;
            this._outputAtUpperLimitFlagItem.WidthOfConstant = 0;
            // 
            // _errorFlagEntry
            // 
            this._errorFlagEntry.HideIcon = false;
            this._errorFlagEntry.Location = new System.Drawing.Point(13, 39);
            this._errorFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._errorFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._errorFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._errorFlagEntry.Name = "_errorFlagEntry";
            this._errorFlagEntry.ShowArrayIndex = false;
            this._errorFlagEntry.ShowField = false;
            this._errorFlagEntry.ShowIcon = false;
            this._errorFlagEntry.ShowReadOnly = true;
            this._errorFlagEntry.ShowStringIndex = false;
            this._errorFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._errorFlagEntry.TabIndex = 5;
            this._errorFlagEntry.WidthOfConstant = 0;
            // 
            // lblOutputAtUpperLimit
            // 
            this.lblOutputAtUpperLimit.AutoSize = true;
            this.lblOutputAtUpperLimit.Location = new System.Drawing.Point(13, 260);
            this.lblOutputAtUpperLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOutputAtUpperLimit.Name = "lblOutputAtUpperLimit";
            this.lblOutputAtUpperLimit.Size = new System.Drawing.Size(196, 18);
            this.lblOutputAtUpperLimit.TabIndex = 4;
            this.lblOutputAtUpperLimit.Text = "Output At Upper Range Flag:";
            // 
            // lblOutputAtLowerLimit
            // 
            this.lblOutputAtLowerLimit.AutoSize = true;
            this.lblOutputAtLowerLimit.Location = new System.Drawing.Point(13, 200);
            this.lblOutputAtLowerLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOutputAtLowerLimit.Name = "lblOutputAtLowerLimit";
            this.lblOutputAtLowerLimit.Size = new System.Drawing.Size(189, 18);
            this.lblOutputAtLowerLimit.TabIndex = 3;
            this.lblOutputAtLowerLimit.Text = "Outut At Lower Range Flag:";
            // 
            // lblRemoteFlag
            // 
            this.lblRemoteFlag.AutoSize = true;
            this.lblRemoteFlag.Location = new System.Drawing.Point(13, 139);
            this.lblRemoteFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRemoteFlag.Name = "lblRemoteFlag";
            this.lblRemoteFlag.Size = new System.Drawing.Size(97, 18);
            this.lblRemoteFlag.TabIndex = 2;
            this.lblRemoteFlag.Text = "Remote Flag:";
            // 
            // lblAutoManFlag
            // 
            this.lblAutoManFlag.AutoSize = true;
            this.lblAutoManFlag.Location = new System.Drawing.Point(13, 77);
            this.lblAutoManFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAutoManFlag.Name = "lblAutoManFlag";
            this.lblAutoManFlag.Size = new System.Drawing.Size(181, 18);
            this.lblAutoManFlag.TabIndex = 1;
            this.lblAutoManFlag.Text = "Auto | Manual Status Flag:";
            // 
            // lbErrorFlag
            // 
            this.lbErrorFlag.AutoSize = true;
            this.lbErrorFlag.Location = new System.Drawing.Point(13, 16);
            this.lbErrorFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbErrorFlag.Name = "lbErrorFlag";
            this.lbErrorFlag.Size = new System.Drawing.Size(78, 18);
            this.lbErrorFlag.TabIndex = 0;
            this.lbErrorFlag.Text = "Error Flag:";
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.tabAdvanced.Controls.Add(this.groupMajorLoop);
            this.tabAdvanced.Controls.Add(this.lblWildFlow);
            this.tabAdvanced.Controls.Add(this.lblErrorBiad);
            this.tabAdvanced.Controls.Add(this.lblMinorLoopSP);
            this.tabAdvanced.Controls.Add(this._minorLoopSetPointEntry);
            this.tabAdvanced.Controls.Add(this._errorBiasEntry);
            this.tabAdvanced.Controls.Add(this._wildFlowEntry);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 27);
            this.tabAdvanced.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Size = new System.Drawing.Size(652, 455);
            this.tabAdvanced.TabIndex = 4;
            this.tabAdvanced.Text = "Advanced";
            // 
            // groupMajorLoop
            // 
            this.groupMajorLoop.Controls.Add(this.lblTrackingValue);
            this.groupMajorLoop.Controls.Add(this._majorLoopTrackingValueEntry);
            this.groupMajorLoop.Controls.Add(this.groupMajorLoopControl);
            this.groupMajorLoop.Location = new System.Drawing.Point(13, 16);
            this.groupMajorLoop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupMajorLoop.Name = "groupMajorLoop";
            this.groupMajorLoop.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupMajorLoop.Size = new System.Drawing.Size(468, 229);
            this.groupMajorLoop.TabIndex = 15;
            this.groupMajorLoop.TabStop = false;
            this.groupMajorLoop.Text = "Major Loop Output Tracking (cascade only)";
            // 
            // lblTrackingValue
            // 
            this.lblTrackingValue.AutoSize = true;
            this.lblTrackingValue.Location = new System.Drawing.Point(20, 172);
            this.lblTrackingValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTrackingValue.Name = "lblTrackingValue";
            this.lblTrackingValue.Size = new System.Drawing.Size(109, 18);
            this.lblTrackingValue.TabIndex = 17;
            this.lblTrackingValue.Text = "Tracking Value:";
            // 
            // _majorLoopTrackingValueEntry
            // 
            this._majorLoopTrackingValueEntry.HideIcon = false;
            this._majorLoopTrackingValueEntry.Location = new System.Drawing.Point(20, 192);
            this._majorLoopTrackingValueEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._majorLoopTrackingValueEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._majorLoopTrackingValueEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._majorLoopTrackingValueEntry.Name = "_majorLoopTrackingValueEntry";
            this._majorLoopTrackingValueEntry.ShowArrayIndex = false;
            this._majorLoopTrackingValueEntry.ShowField = false;
            this._majorLoopTrackingValueEntry.ShowIcon = false;
            this._majorLoopTrackingValueEntry.ShowReadOnly = true;
            this._majorLoopTrackingValueEntry.ShowStringIndex = false;
            this._majorLoopTrackingValueEntry.Size = new System.Drawing.Size(400, 28);
            this._majorLoopTrackingValueEntry.TabIndex = 18;
            this._majorLoopTrackingValueEntry.WidthOfConstant = 0;
            // 
            // groupMajorLoopControl
            // 
            this.groupMajorLoopControl.Controls.Add(this._trackOnTrueButton);
            this.groupMajorLoopControl.Controls.Add(this._trackOnFalseButton);
            this.groupMajorLoopControl.Controls.Add(this.lblMajorLoopTrackFlag);
            this.groupMajorLoopControl.Controls.Add(this._majorLoopTrackFlagEntry);
            this.groupMajorLoopControl.Location = new System.Drawing.Point(19, 31);
            this.groupMajorLoopControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupMajorLoopControl.Name = "groupMajorLoopControl";
            this.groupMajorLoopControl.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupMajorLoopControl.Size = new System.Drawing.Size(423, 128);
            this.groupMajorLoopControl.TabIndex = 0;
            this.groupMajorLoopControl.TabStop = false;
            this.groupMajorLoopControl.Tag = "Control";
            this.groupMajorLoopControl.Text = "Control";
            // 
            // _trackOnTrueButton
            // 
            this._trackOnTrueButton.AutoSize = true;
            this._trackOnTrueButton.Location = new System.Drawing.Point(24, 101);
            this._trackOnTrueButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._trackOnTrueButton.Name = "_trackOnTrueButton";
            this._trackOnTrueButton.Size = new System.Drawing.Size(122, 22);
            this._trackOnTrueButton.TabIndex = 18;
            this._trackOnTrueButton.Text = "Track on True";
            this._trackOnTrueButton.UseVisualStyleBackColor = true;
            this._trackOnTrueButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _trackOnFalseButton
            // 
            this._trackOnFalseButton.AutoSize = true;
            this._trackOnFalseButton.Checked = true;
            this._trackOnFalseButton.Location = new System.Drawing.Point(24, 76);
            this._trackOnFalseButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._trackOnFalseButton.Name = "_trackOnFalseButton";
            this._trackOnFalseButton.Size = new System.Drawing.Size(128, 22);
            this._trackOnFalseButton.TabIndex = 17;
            this._trackOnFalseButton.TabStop = true;
            this._trackOnFalseButton.Text = "Track on False";
            this._trackOnFalseButton.UseVisualStyleBackColor = true;
            this._trackOnFalseButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // lblMajorLoopTrackFlag
            // 
            this.lblMajorLoopTrackFlag.AutoSize = true;
            this.lblMajorLoopTrackFlag.Location = new System.Drawing.Point(13, 22);
            this.lblMajorLoopTrackFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMajorLoopTrackFlag.Name = "lblMajorLoopTrackFlag";
            this.lblMajorLoopTrackFlag.Size = new System.Drawing.Size(117, 18);
            this.lblMajorLoopTrackFlag.TabIndex = 16;
            this.lblMajorLoopTrackFlag.Text = "Data Item (Flag):";
            // 
            // _majorLoopTrackFlagEntry
            // 
            this._majorLoopTrackFlagEntry.HideIcon = false;
            this._majorLoopTrackFlagEntry.Location = new System.Drawing.Point(13, 44);
            this._majorLoopTrackFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._majorLoopTrackFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._majorLoopTrackFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._majorLoopTrackFlagEntry.Name = "_majorLoopTrackFlagEntry";
            this._majorLoopTrackFlagEntry.ShowArrayIndex = false;
            this._majorLoopTrackFlagEntry.ShowField = false;
            this._majorLoopTrackFlagEntry.ShowIcon = false;
            this._majorLoopTrackFlagEntry.ShowReadOnly = true;
            this._majorLoopTrackFlagEntry.ShowStringIndex = false;
            this._majorLoopTrackFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._majorLoopTrackFlagEntry.TabIndex = 16;
            this._majorLoopTrackFlagEntry.WidthOfConstant = 0;
            // 
            // lblWildFlow
            // 
            this.lblWildFlow.AutoSize = true;
            this.lblWildFlow.Location = new System.Drawing.Point(13, 381);
            this.lblWildFlow.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWildFlow.Name = "lblWildFlow";
            this.lblWildFlow.Size = new System.Drawing.Size(77, 18);
            this.lblWildFlow.TabIndex = 11;
            this.lblWildFlow.Text = "WIld Flow:";
            // 
            // lblErrorBiad
            // 
            this.lblErrorBiad.AutoSize = true;
            this.lblErrorBiad.Location = new System.Drawing.Point(13, 320);
            this.lblErrorBiad.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErrorBiad.Name = "lblErrorBiad";
            this.lblErrorBiad.Size = new System.Drawing.Size(79, 18);
            this.lblErrorBiad.TabIndex = 10;
            this.lblErrorBiad.Text = "Error Bias:";
            // 
            // lblMinorLoopSP
            // 
            this.lblMinorLoopSP.AutoSize = true;
            this.lblMinorLoopSP.Location = new System.Drawing.Point(13, 259);
            this.lblMinorLoopSP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMinorLoopSP.Name = "lblMinorLoopSP";
            this.lblMinorLoopSP.Size = new System.Drawing.Size(307, 18);
            this.lblMinorLoopSP.TabIndex = 9;
            this.lblMinorLoopSP.Text = "Minor Loop Remort Set Point (cascade only):";
            // 
            // _minorLoopSetPointEntry
            // 
            this._minorLoopSetPointEntry.HideIcon = false;
            this._minorLoopSetPointEntry.Location = new System.Drawing.Point(13, 280);
            this._minorLoopSetPointEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._minorLoopSetPointEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._minorLoopSetPointEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._minorLoopSetPointEntry.Name = "_minorLoopSetPointEntry";
            this._minorLoopSetPointEntry.ShowArrayIndex = false;
            this._minorLoopSetPointEntry.ShowField = false;
            this._minorLoopSetPointEntry.ShowIcon = false;
            this._minorLoopSetPointEntry.ShowReadOnly = true;
            this._minorLoopSetPointEntry.ShowStringIndex = false;
            this._minorLoopSetPointEntry.Size = new System.Drawing.Size(400, 28);
            this._minorLoopSetPointEntry.TabIndex = 14;
            this._minorLoopSetPointEntry.WidthOfConstant = 0;
            // 
            // _errorBiasEntry
            // 
            this._errorBiasEntry.HideIcon = false;
            this._errorBiasEntry.Location = new System.Drawing.Point(13, 342);
            this._errorBiasEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._errorBiasEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._errorBiasEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._errorBiasEntry.Name = "_errorBiasEntry";
            this._errorBiasEntry.ShowArrayIndex = false;
            this._errorBiasEntry.ShowField = false;
            this._errorBiasEntry.ShowIcon = false;
            this._errorBiasEntry.ShowReadOnly = true;
            this._errorBiasEntry.ShowStringIndex = false;
            this._errorBiasEntry.Size = new System.Drawing.Size(400, 28);
            this._errorBiasEntry.TabIndex = 13;
            this._errorBiasEntry.WidthOfConstant = 0;
            // 
            // _wildFlowEntry
            // 
            this._wildFlowEntry.HideIcon = false;
            this._wildFlowEntry.Location = new System.Drawing.Point(13, 403);
            this._wildFlowEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._wildFlowEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._wildFlowEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._wildFlowEntry.Name = "_wildFlowEntry";
            this._wildFlowEntry.ShowArrayIndex = false;
            this._wildFlowEntry.ShowField = false;
            this._wildFlowEntry.ShowIcon = false;
            this._wildFlowEntry.ShowReadOnly = true;
            this._wildFlowEntry.ShowStringIndex = false;
            this._wildFlowEntry.Size = new System.Drawing.Size(400, 28);
            this._wildFlowEntry.TabIndex = 12;
            this._wildFlowEntry.WidthOfConstant = 0;
            // 
            // tabLAlgorithm
            // 
            this.tabLAlgorithm.BackColor = System.Drawing.SystemColors.Control;
            this.tabLAlgorithm.Controls.Add(this._setPointRampIntialVal);
            this.tabLAlgorithm.Controls.Add(this.lblInitialSPRamp);
            this.tabLAlgorithm.Controls.Add(this.lblSPRamping);
            this.tabLAlgorithm.Controls.Add(this.groupDerivativeTerm);
            this.tabLAlgorithm.Controls.Add(this.groupProportionalTerm);
            this.tabLAlgorithm.Controls.Add(this.groupSPointInManual);
            this.tabLAlgorithm.Controls.Add(this.groupAlgorithmType);
            this.tabLAlgorithm.Controls.Add(this._setPointRampingEntry);
            this.tabLAlgorithm.Location = new System.Drawing.Point(4, 27);
            this.tabLAlgorithm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabLAlgorithm.Name = "tabLAlgorithm";
            this.tabLAlgorithm.Size = new System.Drawing.Size(652, 455);
            this.tabLAlgorithm.TabIndex = 5;
            this.tabLAlgorithm.Text = "Algorithm";
            // 
            // _setPointRampIntialVal
            // 
            this._setPointRampIntialVal.AllowControlCharacters = false;
            this._setPointRampIntialVal.AllowHex = false;
            this._setPointRampIntialVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._setPointRampIntialVal.Location = new System.Drawing.Point(418, 388);
            this._setPointRampIntialVal.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._setPointRampIntialVal.Name = "_setPointRampIntialVal";
            this._setPointRampIntialVal.ShowAsciiButton = false;
            this._setPointRampIntialVal.Size = new System.Drawing.Size(87, 22);
            this._setPointRampIntialVal.TabIndex = 27;
            // 
            // lblInitialSPRamp
            // 
            this.lblInitialSPRamp.AutoSize = true;
            this.lblInitialSPRamp.Location = new System.Drawing.Point(419, 370);
            this.lblInitialSPRamp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInitialSPRamp.Name = "lblInitialSPRamp";
            this.lblInitialSPRamp.Size = new System.Drawing.Size(84, 18);
            this.lblInitialSPRamp.TabIndex = 26;
            this.lblInitialSPRamp.Text = "Initial Value:";
            // 
            // lblSPRamping
            // 
            this.lblSPRamping.AutoSize = true;
            this.lblSPRamping.Location = new System.Drawing.Point(5, 364);
            this.lblSPRamping.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSPRamping.Name = "lblSPRamping";
            this.lblSPRamping.Size = new System.Drawing.Size(268, 18);
            this.lblSPRamping.TabIndex = 24;
            this.lblSPRamping.Text = "Set Point Ramping (eng. units / minute):";
            // 
            // groupDerivativeTerm
            // 
            this.groupDerivativeTerm.Controls.Add(this.lblDTermSmoothing);
            this.groupDerivativeTerm.Controls.Add(this._derivativeSmoothing);
            this.groupDerivativeTerm.Controls.Add(this._dTermBasedOnPV);
            this.groupDerivativeTerm.Controls.Add(this._dDTermBasedOnError);
            this.groupDerivativeTerm.Location = new System.Drawing.Point(8, 274);
            this.groupDerivativeTerm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupDerivativeTerm.Name = "groupDerivativeTerm";
            this.groupDerivativeTerm.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupDerivativeTerm.Size = new System.Drawing.Size(519, 81);
            this.groupDerivativeTerm.TabIndex = 4;
            this.groupDerivativeTerm.TabStop = false;
            this.groupDerivativeTerm.Tag = "DerivativeMode";
            this.groupDerivativeTerm.Text = "Derivative Term";
            // 
            // lblDTermSmoothing
            // 
            this.lblDTermSmoothing.AutoSize = true;
            this.lblDTermSmoothing.Location = new System.Drawing.Point(269, 22);
            this.lblDTermSmoothing.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDTermSmoothing.Name = "lblDTermSmoothing";
            this.lblDTermSmoothing.Size = new System.Drawing.Size(127, 18);
            this.lblDTermSmoothing.TabIndex = 25;
            this.lblDTermSmoothing.Text = "Smoothing Factor";
            // 
            // _derivativeSmoothing
            // 
            this._derivativeSmoothing.AllowControlCharacters = false;
            this._derivativeSmoothing.AllowHex = false;
            this._derivativeSmoothing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._derivativeSmoothing.Location = new System.Drawing.Point(272, 44);
            this._derivativeSmoothing.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._derivativeSmoothing.Name = "_derivativeSmoothing";
            this._derivativeSmoothing.ShowAsciiButton = false;
            this._derivativeSmoothing.Size = new System.Drawing.Size(87, 22);
            this._derivativeSmoothing.TabIndex = 24;
            // 
            // _dTermBasedOnPV
            // 
            this._dTermBasedOnPV.AutoSize = true;
            this._dTermBasedOnPV.Location = new System.Drawing.Point(20, 49);
            this._dTermBasedOnPV.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._dTermBasedOnPV.Name = "_dTermBasedOnPV";
            this._dTermBasedOnPV.Size = new System.Drawing.Size(208, 22);
            this._dTermBasedOnPV.TabIndex = 19;
            this._dTermBasedOnPV.Text = "Based on Process Variable";
            this._dTermBasedOnPV.UseVisualStyleBackColor = true;
            this._dTermBasedOnPV.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _dDTermBasedOnError
            // 
            this._dDTermBasedOnError.Checked = true;
            this._dDTermBasedOnError.Location = new System.Drawing.Point(20, 22);
            this._dDTermBasedOnError.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._dDTermBasedOnError.Name = "_dDTermBasedOnError";
            this._dDTermBasedOnError.Size = new System.Drawing.Size(127, 19);
            this._dDTermBasedOnError.TabIndex = 17;
            this._dDTermBasedOnError.TabStop = true;
            this._dDTermBasedOnError.Text = "Based on Error";
            this._dDTermBasedOnError.UseVisualStyleBackColor = true;
            this._dDTermBasedOnError.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // groupProportionalTerm
            // 
            this.groupProportionalTerm.Controls.Add(this.lblErrorDeadbandGainRation);
            this.groupProportionalTerm.Controls.Add(this._errorDeadBandInitialValEntry);
            this.groupProportionalTerm.Controls.Add(this._errorDeadBandGainRatio);
            this.groupProportionalTerm.Controls.Add(this.lblErrorDeadbandInitValue);
            this.groupProportionalTerm.Controls.Add(this._pTermBasedOnErrorSq);
            this.groupProportionalTerm.Controls.Add(this._pTermBasedOnPVButton);
            this.groupProportionalTerm.Controls.Add(this._pTermBasedOnDeadBandButton);
            this.groupProportionalTerm.Controls.Add(this._pTermBasedOnErrorButton);
            this.groupProportionalTerm.Controls.Add(this.lblErrorDeadband);
            this.groupProportionalTerm.Controls.Add(this._errorDeadbandEntry);
            this.groupProportionalTerm.Location = new System.Drawing.Point(8, 102);
            this.groupProportionalTerm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupProportionalTerm.Name = "groupProportionalTerm";
            this.groupProportionalTerm.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupProportionalTerm.Size = new System.Drawing.Size(516, 165);
            this.groupProportionalTerm.TabIndex = 3;
            this.groupProportionalTerm.TabStop = false;
            this.groupProportionalTerm.Tag = "ProportionalMode";
            this.groupProportionalTerm.Text = "Proportional Term";
            // 
            // lblErrorDeadbandGainRation
            // 
            this.lblErrorDeadbandGainRation.AutoSize = true;
            this.lblErrorDeadbandGainRation.Location = new System.Drawing.Point(10, 127);
            this.lblErrorDeadbandGainRation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErrorDeadbandGainRation.Name = "lblErrorDeadbandGainRation";
            this.lblErrorDeadbandGainRation.Size = new System.Drawing.Size(295, 18);
            this.lblErrorDeadbandGainRation.TabIndex = 25;
            this.lblErrorDeadbandGainRation.Text = "Error Deadband Gain Ratio (inside/outside):";
            // 
            // _errorDeadBandInitialValEntry
            // 
            this._errorDeadBandInitialValEntry.AllowControlCharacters = false;
            this._errorDeadBandInitialValEntry.AllowHex = false;
            this._errorDeadBandInitialValEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._errorDeadBandInitialValEntry.Location = new System.Drawing.Point(421, 96);
            this._errorDeadBandInitialValEntry.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._errorDeadBandInitialValEntry.Name = "_errorDeadBandInitialValEntry";
            this._errorDeadBandInitialValEntry.ShowAsciiButton = false;
            this._errorDeadBandInitialValEntry.Size = new System.Drawing.Size(87, 22);
            this._errorDeadBandInitialValEntry.TabIndex = 23;
            // 
            // _errorDeadBandGainRatio
            // 
            this._errorDeadBandGainRatio.AllowControlCharacters = false;
            this._errorDeadBandGainRatio.AllowHex = false;
            this._errorDeadBandGainRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._errorDeadBandGainRatio.Location = new System.Drawing.Point(287, 127);
            this._errorDeadBandGainRatio.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._errorDeadBandGainRatio.Name = "_errorDeadBandGainRatio";
            this._errorDeadBandGainRatio.ShowAsciiButton = false;
            this._errorDeadBandGainRatio.Size = new System.Drawing.Size(87, 22);
            this._errorDeadBandGainRatio.TabIndex = 24;
            // 
            // lblErrorDeadbandInitValue
            // 
            this.lblErrorDeadbandInitValue.AutoSize = true;
            this.lblErrorDeadbandInitValue.Location = new System.Drawing.Point(418, 78);
            this.lblErrorDeadbandInitValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErrorDeadbandInitValue.Name = "lblErrorDeadbandInitValue";
            this.lblErrorDeadbandInitValue.Size = new System.Drawing.Size(84, 18);
            this.lblErrorDeadbandInitValue.TabIndex = 21;
            this.lblErrorDeadbandInitValue.Text = "Initial Value:";
            // 
            // _pTermBasedOnErrorSq
            // 
            this._pTermBasedOnErrorSq.AutoSize = true;
            this._pTermBasedOnErrorSq.Location = new System.Drawing.Point(165, 45);
            this._pTermBasedOnErrorSq.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._pTermBasedOnErrorSq.Name = "_pTermBasedOnErrorSq";
            this._pTermBasedOnErrorSq.Size = new System.Drawing.Size(122, 22);
            this._pTermBasedOnErrorSq.TabIndex = 20;
            this._pTermBasedOnErrorSq.Text = "Error Squared";
            this._pTermBasedOnErrorSq.UseVisualStyleBackColor = true;
            this._pTermBasedOnErrorSq.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _pTermBasedOnPVButton
            // 
            this._pTermBasedOnPVButton.AutoSize = true;
            this._pTermBasedOnPVButton.Location = new System.Drawing.Point(165, 22);
            this._pTermBasedOnPVButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._pTermBasedOnPVButton.Name = "_pTermBasedOnPVButton";
            this._pTermBasedOnPVButton.Size = new System.Drawing.Size(208, 22);
            this._pTermBasedOnPVButton.TabIndex = 19;
            this._pTermBasedOnPVButton.Text = "Based on Process Variable";
            this._pTermBasedOnPVButton.UseVisualStyleBackColor = true;
            this._pTermBasedOnPVButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _pTermBasedOnDeadBandButton
            // 
            this._pTermBasedOnDeadBandButton.AutoSize = true;
            this._pTermBasedOnDeadBandButton.Location = new System.Drawing.Point(20, 45);
            this._pTermBasedOnDeadBandButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._pTermBasedOnDeadBandButton.Name = "_pTermBasedOnDeadBandButton";
            this._pTermBasedOnDeadBandButton.Size = new System.Drawing.Size(134, 22);
            this._pTermBasedOnDeadBandButton.TabIndex = 18;
            this._pTermBasedOnDeadBandButton.Text = "Error Deadband";
            this._pTermBasedOnDeadBandButton.UseVisualStyleBackColor = true;
            this._pTermBasedOnDeadBandButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _pTermBasedOnErrorButton
            // 
            this._pTermBasedOnErrorButton.AutoSize = true;
            this._pTermBasedOnErrorButton.Checked = true;
            this._pTermBasedOnErrorButton.Location = new System.Drawing.Point(20, 22);
            this._pTermBasedOnErrorButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._pTermBasedOnErrorButton.Name = "_pTermBasedOnErrorButton";
            this._pTermBasedOnErrorButton.Size = new System.Drawing.Size(130, 22);
            this._pTermBasedOnErrorButton.TabIndex = 17;
            this._pTermBasedOnErrorButton.TabStop = true;
            this._pTermBasedOnErrorButton.Text = "Based on Error";
            this._pTermBasedOnErrorButton.UseVisualStyleBackColor = true;
            this._pTermBasedOnErrorButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // lblErrorDeadband
            // 
            this.lblErrorDeadband.AutoSize = true;
            this.lblErrorDeadband.Location = new System.Drawing.Point(10, 72);
            this.lblErrorDeadband.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErrorDeadband.Name = "lblErrorDeadband";
            this.lblErrorDeadband.Size = new System.Drawing.Size(117, 18);
            this.lblErrorDeadband.TabIndex = 16;
            this.lblErrorDeadband.Text = "Error Deadband:";
            // 
            // _errorDeadbandEntry
            // 
            this._errorDeadbandEntry.HideIcon = false;
            this._errorDeadbandEntry.Location = new System.Drawing.Point(10, 96);
            this._errorDeadbandEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._errorDeadbandEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._errorDeadbandEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._errorDeadbandEntry.Name = "_errorDeadbandEntry";
            this._errorDeadbandEntry.ShowArrayIndex = false;
            this._errorDeadbandEntry.ShowField = false;
            this._errorDeadbandEntry.ShowIcon = false;
            this._errorDeadbandEntry.ShowReadOnly = true;
            this._errorDeadbandEntry.ShowStringIndex = false;
            this._errorDeadbandEntry.Size = new System.Drawing.Size(400, 28);
            this._errorDeadbandEntry.TabIndex = 16;
            this._errorDeadbandEntry.WidthOfConstant = 0;
            // 
            // groupSPointInManual
            // 
            this.groupSPointInManual.Controls.Add(this._holdSPInManualButton);
            this.groupSPointInManual.Controls.Add(this._trackSPInManualButton);
            this.groupSPointInManual.Location = new System.Drawing.Point(291, 16);
            this.groupSPointInManual.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSPointInManual.Name = "groupSPointInManual";
            this.groupSPointInManual.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSPointInManual.Size = new System.Drawing.Size(233, 74);
            this.groupSPointInManual.TabIndex = 2;
            this.groupSPointInManual.TabStop = false;
            this.groupSPointInManual.Tag = "SetPointInManual";
            this.groupSPointInManual.Text = "Set Point in Manual";
            // 
            // _holdSPInManualButton
            // 
            this._holdSPInManualButton.AutoSize = true;
            this._holdSPInManualButton.Checked = true;
            this._holdSPInManualButton.Location = new System.Drawing.Point(20, 45);
            this._holdSPInManualButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._holdSPInManualButton.Name = "_holdSPInManualButton";
            this._holdSPInManualButton.Size = new System.Drawing.Size(153, 22);
            this._holdSPInManualButton.TabIndex = 1;
            this._holdSPInManualButton.TabStop = true;
            this._holdSPInManualButton.Text = "Hold Current Value";
            this._holdSPInManualButton.UseVisualStyleBackColor = true;
            this._holdSPInManualButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _trackSPInManualButton
            // 
            this._trackSPInManualButton.AutoSize = true;
            this._trackSPInManualButton.Location = new System.Drawing.Point(20, 22);
            this._trackSPInManualButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._trackSPInManualButton.Name = "_trackSPInManualButton";
            this._trackSPInManualButton.Size = new System.Drawing.Size(183, 22);
            this._trackSPInManualButton.TabIndex = 0;
            this._trackSPInManualButton.Text = "Track Process Variable";
            this._trackSPInManualButton.UseVisualStyleBackColor = true;
            this._trackSPInManualButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // groupAlgorithmType
            // 
            this.groupAlgorithmType.Controls.Add(this._positionAlgorithmButton);
            this.groupAlgorithmType.Controls.Add(this._velocityAlgorithmButton);
            this.groupAlgorithmType.Location = new System.Drawing.Point(8, 16);
            this.groupAlgorithmType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupAlgorithmType.Name = "groupAlgorithmType";
            this.groupAlgorithmType.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupAlgorithmType.Size = new System.Drawing.Size(228, 74);
            this.groupAlgorithmType.TabIndex = 0;
            this.groupAlgorithmType.TabStop = false;
            this.groupAlgorithmType.Tag = "Algorithm";
            this.groupAlgorithmType.Text = "Algorithm Type";
            // 
            // _positionAlgorithmButton
            // 
            this._positionAlgorithmButton.AutoSize = true;
            this._positionAlgorithmButton.Checked = true;
            this._positionAlgorithmButton.Location = new System.Drawing.Point(20, 45);
            this._positionAlgorithmButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._positionAlgorithmButton.Name = "_positionAlgorithmButton";
            this._positionAlgorithmButton.Size = new System.Drawing.Size(83, 22);
            this._positionAlgorithmButton.TabIndex = 1;
            this._positionAlgorithmButton.TabStop = true;
            this._positionAlgorithmButton.Text = "Position";
            this._positionAlgorithmButton.UseVisualStyleBackColor = true;
            this._positionAlgorithmButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _velocityAlgorithmButton
            // 
            this._velocityAlgorithmButton.AutoSize = true;
            this._velocityAlgorithmButton.Location = new System.Drawing.Point(20, 22);
            this._velocityAlgorithmButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._velocityAlgorithmButton.Name = "_velocityAlgorithmButton";
            this._velocityAlgorithmButton.Size = new System.Drawing.Size(170, 22);
            this._velocityAlgorithmButton.TabIndex = 0;
            this._velocityAlgorithmButton.Text = "Velocity (incremental)";
            this._velocityAlgorithmButton.UseVisualStyleBackColor = true;
            this._velocityAlgorithmButton.CheckedChanged += new System.EventHandler(this.RadioButton_Changed);
            // 
            // _setPointRampingEntry
            // 
            this._setPointRampingEntry.HideIcon = false;
            this._setPointRampingEntry.Location = new System.Drawing.Point(5, 388);
            this._setPointRampingEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._setPointRampingEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._setPointRampingEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._setPointRampingEntry.Name = "_setPointRampingEntry";
            this._setPointRampingEntry.ShowArrayIndex = false;
            this._setPointRampingEntry.ShowField = false;
            this._setPointRampingEntry.ShowIcon = false;
            this._setPointRampingEntry.ShowReadOnly = true;
            this._setPointRampingEntry.ShowStringIndex = false;
            this._setPointRampingEntry.Size = new System.Drawing.Size(400, 28);
            this._setPointRampingEntry.TabIndex = 25;
            this._setPointRampingEntry.WidthOfConstant = 0;
            // 
            // tabLimits
            // 
            this.tabLimits.BackColor = System.Drawing.SystemColors.Control;
            this.tabLimits.Controls.Add(this.groupVelocityMode);
            this.tabLimits.Controls.Add(this.groupPositionMode);
            this.tabLimits.Controls.Add(this.groupOutputLimits);
            this.tabLimits.Location = new System.Drawing.Point(4, 27);
            this.tabLimits.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabLimits.Name = "tabLimits";
            this.tabLimits.Size = new System.Drawing.Size(652, 455);
            this.tabLimits.TabIndex = 6;
            this.tabLimits.Text = "Limits";
            // 
            // groupVelocityMode
            // 
            this.groupVelocityMode.Controls.Add(this.lblInhibitIncreaseFlag);
            this.groupVelocityMode.Controls.Add(this._outputIhnibitIncreaseFlagEntry);
            this.groupVelocityMode.Controls.Add(this._outputInhibitDecreasesFlagEntry);
            this.groupVelocityMode.Controls.Add(this.lblDehibitDecreaseFlag);
            this.groupVelocityMode.Enabled = false;
            this.groupVelocityMode.Location = new System.Drawing.Point(10, 310);
            this.groupVelocityMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupVelocityMode.Name = "groupVelocityMode";
            this.groupVelocityMode.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupVelocityMode.Size = new System.Drawing.Size(441, 124);
            this.groupVelocityMode.TabIndex = 30;
            this.groupVelocityMode.TabStop = false;
            this.groupVelocityMode.Text = "Velocity Mode Options";
            // 
            // lblInhibitIncreaseFlag
            // 
            this.lblInhibitIncreaseFlag.AutoSize = true;
            this.lblInhibitIncreaseFlag.Location = new System.Drawing.Point(10, 18);
            this.lblInhibitIncreaseFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInhibitIncreaseFlag.Name = "lblInhibitIncreaseFlag";
            this.lblInhibitIncreaseFlag.Size = new System.Drawing.Size(197, 18);
            this.lblInhibitIncreaseFlag.TabIndex = 25;
            this.lblInhibitIncreaseFlag.Text = "Inhibit Output Increases Flag:";
            // 
            // _outputIhnibitIncreaseFlagEntry
            // 
            this._outputIhnibitIncreaseFlagEntry.HideIcon = false;
            this._outputIhnibitIncreaseFlagEntry.Location = new System.Drawing.Point(10, 42);
            this._outputIhnibitIncreaseFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputIhnibitIncreaseFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputIhnibitIncreaseFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputIhnibitIncreaseFlagEntry.Name = "_outputIhnibitIncreaseFlagEntry";
            this._outputIhnibitIncreaseFlagEntry.ShowArrayIndex = false;
            this._outputIhnibitIncreaseFlagEntry.ShowField = false;
            this._outputIhnibitIncreaseFlagEntry.ShowIcon = false;
            this._outputIhnibitIncreaseFlagEntry.ShowReadOnly = true;
            this._outputIhnibitIncreaseFlagEntry.ShowStringIndex = false;
            this._outputIhnibitIncreaseFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._outputIhnibitIncreaseFlagEntry.TabIndex = 26;
            this._outputIhnibitIncreaseFlagEntry.WidthOfConstant = 0;
            // 
            // _outputInhibitDecreasesFlagEntry
            // 
            this._outputInhibitDecreasesFlagEntry.HideIcon = false;
            this._outputInhibitDecreasesFlagEntry.Location = new System.Drawing.Point(10, 91);
            this._outputInhibitDecreasesFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputInhibitDecreasesFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputInhibitDecreasesFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputInhibitDecreasesFlagEntry.Name = "_outputInhibitDecreasesFlagEntry";
            this._outputInhibitDecreasesFlagEntry.ShowArrayIndex = false;
            this._outputInhibitDecreasesFlagEntry.ShowField = false;
            this._outputInhibitDecreasesFlagEntry.ShowIcon = false;
            this._outputInhibitDecreasesFlagEntry.ShowReadOnly = true;
            this._outputInhibitDecreasesFlagEntry.ShowStringIndex = false;
            this._outputInhibitDecreasesFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._outputInhibitDecreasesFlagEntry.TabIndex = 28;
            this._outputInhibitDecreasesFlagEntry.WidthOfConstant = 0;
            // 
            // lblDehibitDecreaseFlag
            // 
            this.lblDehibitDecreaseFlag.AutoSize = true;
            this.lblDehibitDecreaseFlag.Location = new System.Drawing.Point(10, 67);
            this.lblDehibitDecreaseFlag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDehibitDecreaseFlag.Name = "lblDehibitDecreaseFlag";
            this.lblDehibitDecreaseFlag.Size = new System.Drawing.Size(205, 18);
            this.lblDehibitDecreaseFlag.TabIndex = 27;
            this.lblDehibitDecreaseFlag.Text = "Inhibit Output Decreases Flag:";
            // 
            // groupPositionMode
            // 
            this.groupPositionMode.Controls.Add(this._externalResetEntry);
            this.groupPositionMode.Controls.Add(this.lblExternalReset);
            this.groupPositionMode.Location = new System.Drawing.Point(10, 234);
            this.groupPositionMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupPositionMode.Name = "groupPositionMode";
            this.groupPositionMode.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupPositionMode.Size = new System.Drawing.Size(441, 68);
            this.groupPositionMode.TabIndex = 29;
            this.groupPositionMode.TabStop = false;
            this.groupPositionMode.Text = "Position Mode Option";
            // 
            // _externalResetEntry
            // 
            this._externalResetEntry.HideIcon = false;
            this._externalResetEntry.Location = new System.Drawing.Point(10, 42);
            this._externalResetEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._externalResetEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._externalResetEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._externalResetEntry.Name = "_externalResetEntry";
            this._externalResetEntry.ShowArrayIndex = false;
            this._externalResetEntry.ShowField = false;
            this._externalResetEntry.ShowIcon = false;
            this._externalResetEntry.ShowReadOnly = true;
            this._externalResetEntry.ShowStringIndex = false;
            this._externalResetEntry.Size = new System.Drawing.Size(400, 28);
            this._externalResetEntry.TabIndex = 24;
            this._externalResetEntry.WidthOfConstant = 0;
            // 
            // lblExternalReset
            // 
            this.lblExternalReset.AutoSize = true;
            this.lblExternalReset.Location = new System.Drawing.Point(10, 18);
            this.lblExternalReset.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblExternalReset.Name = "lblExternalReset";
            this.lblExternalReset.Size = new System.Drawing.Size(175, 18);
            this.lblExternalReset.TabIndex = 23;
            this.lblExternalReset.Text = "External Reset Data Item:";
            // 
            // groupOutputLimits
            // 
            this.groupOutputLimits.Controls.Add(this.lblUpperLimit);
            this.groupOutputLimits.Controls.Add(this._outputLowerLimitEntry);
            this.groupOutputLimits.Controls.Add(this.lblLowerLimit);
            this.groupOutputLimits.Controls.Add(this._outputUpperLimitEntry);
            this.groupOutputLimits.Controls.Add(this.lblImposetUpperLimit);
            this.groupOutputLimits.Controls.Add(this._outputImposeUpperLimitFlagEntry);
            this.groupOutputLimits.Controls.Add(this.lblImposetLowerLimit);
            this.groupOutputLimits.Controls.Add(this._outputImposeLowerLimitFlagEntry);
            this.groupOutputLimits.Location = new System.Drawing.Point(10, 9);
            this.groupOutputLimits.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupOutputLimits.Name = "groupOutputLimits";
            this.groupOutputLimits.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupOutputLimits.Size = new System.Drawing.Size(441, 218);
            this.groupOutputLimits.TabIndex = 0;
            this.groupOutputLimits.TabStop = false;
            this.groupOutputLimits.Text = "Output Limits";
            // 
            // lblUpperLimit
            // 
            this.lblUpperLimit.AutoSize = true;
            this.lblUpperLimit.Location = new System.Drawing.Point(10, 166);
            this.lblUpperLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUpperLimit.Name = "lblUpperLimit";
            this.lblUpperLimit.Size = new System.Drawing.Size(154, 18);
            this.lblUpperLimit.TabIndex = 23;
            this.lblUpperLimit.Text = "Upper Limit Data Item;";
            // 
            // _outputLowerLimitEntry
            // 
            this._outputLowerLimitEntry.HideIcon = false;
            this._outputLowerLimitEntry.Location = new System.Drawing.Point(13, 141);
            this._outputLowerLimitEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputLowerLimitEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputLowerLimitEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputLowerLimitEntry.Name = "_outputLowerLimitEntry";
            this._outputLowerLimitEntry.ShowArrayIndex = false;
            this._outputLowerLimitEntry.ShowField = false;
            this._outputLowerLimitEntry.ShowIcon = false;
            this._outputLowerLimitEntry.ShowReadOnly = true;
            this._outputLowerLimitEntry.ShowStringIndex = false;
            this._outputLowerLimitEntry.Size = new System.Drawing.Size(400, 28);
            this._outputLowerLimitEntry.TabIndex = 22;
            this._outputLowerLimitEntry.WidthOfConstant = 0;
            // 
            // lblLowerLimit
            // 
            this.lblLowerLimit.AutoSize = true;
            this.lblLowerLimit.Location = new System.Drawing.Point(10, 117);
            this.lblLowerLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLowerLimit.Name = "lblLowerLimit";
            this.lblLowerLimit.Size = new System.Drawing.Size(155, 18);
            this.lblLowerLimit.TabIndex = 21;
            this.lblLowerLimit.Text = "Lower Limit Data Item;";
            // 
            // _outputUpperLimitEntry
            // 
            this._outputUpperLimitEntry.HideIcon = false;
            this._outputUpperLimitEntry.Location = new System.Drawing.Point(13, 190);
            this._outputUpperLimitEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputUpperLimitEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputUpperLimitEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputUpperLimitEntry.Name = "_outputUpperLimitEntry";
            this._outputUpperLimitEntry.ShowArrayIndex = false;
            this._outputUpperLimitEntry.ShowField = false;
            this._outputUpperLimitEntry.ShowIcon = false;
            this._outputUpperLimitEntry.ShowReadOnly = true;
            this._outputUpperLimitEntry.ShowStringIndex = false;
            this._outputUpperLimitEntry.Size = new System.Drawing.Size(400, 28);
            this._outputUpperLimitEntry.TabIndex = 24;
            this._outputUpperLimitEntry.WidthOfConstant = 0;
            // 
            // lblImposetUpperLimit
            // 
            this.lblImposetUpperLimit.AutoSize = true;
            this.lblImposetUpperLimit.Location = new System.Drawing.Point(10, 67);
            this.lblImposetUpperLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblImposetUpperLimit.Name = "lblImposetUpperLimit";
            this.lblImposetUpperLimit.Size = new System.Drawing.Size(168, 18);
            this.lblImposetUpperLimit.TabIndex = 19;
            this.lblImposetUpperLimit.Text = "Impose Upper Limit Flag";
            // 
            // _outputImposeUpperLimitFlagEntry
            // 
            this._outputImposeUpperLimitFlagEntry.HideIcon = false;
            this._outputImposeUpperLimitFlagEntry.Location = new System.Drawing.Point(10, 91);
            this._outputImposeUpperLimitFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputImposeUpperLimitFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputImposeUpperLimitFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputImposeUpperLimitFlagEntry.Name = "_outputImposeUpperLimitFlagEntry";
            this._outputImposeUpperLimitFlagEntry.ShowArrayIndex = false;
            this._outputImposeUpperLimitFlagEntry.ShowField = false;
            this._outputImposeUpperLimitFlagEntry.ShowIcon = false;
            this._outputImposeUpperLimitFlagEntry.ShowReadOnly = true;
            this._outputImposeUpperLimitFlagEntry.ShowStringIndex = false;
            this._outputImposeUpperLimitFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._outputImposeUpperLimitFlagEntry.TabIndex = 20;
            this._outputImposeUpperLimitFlagEntry.WidthOfConstant = 0;
            // 
            // lblImposetLowerLimit
            // 
            this.lblImposetLowerLimit.AutoSize = true;
            this.lblImposetLowerLimit.Location = new System.Drawing.Point(10, 18);
            this.lblImposetLowerLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblImposetLowerLimit.Name = "lblImposetLowerLimit";
            this.lblImposetLowerLimit.Size = new System.Drawing.Size(173, 18);
            this.lblImposetLowerLimit.TabIndex = 17;
            this.lblImposetLowerLimit.Text = "Impose Lower Limit Flag:";
            // 
            // _outputImposeLowerLimitFlagEntry
            // 
            this._outputImposeLowerLimitFlagEntry.HideIcon = false;
            this._outputImposeLowerLimitFlagEntry.Location = new System.Drawing.Point(10, 42);
            this._outputImposeLowerLimitFlagEntry.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._outputImposeLowerLimitFlagEntry.MaximumSize = new System.Drawing.Size(400, 39);
            this._outputImposeLowerLimitFlagEntry.MinimumSize = new System.Drawing.Size(133, 28);
            this._outputImposeLowerLimitFlagEntry.Name = "_outputImposeLowerLimitFlagEntry";
            this._outputImposeLowerLimitFlagEntry.ShowArrayIndex = false;
            this._outputImposeLowerLimitFlagEntry.ShowField = false;
            this._outputImposeLowerLimitFlagEntry.ShowIcon = false;
            this._outputImposeLowerLimitFlagEntry.ShowReadOnly = true;
            this._outputImposeLowerLimitFlagEntry.ShowStringIndex = false;
            this._outputImposeLowerLimitFlagEntry.Size = new System.Drawing.Size(400, 28);
            this._outputImposeLowerLimitFlagEntry.TabIndex = 18;
            this._outputImposeLowerLimitFlagEntry.WidthOfConstant = 0;
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.PropertiesControl);
            this.tabProperties.Location = new System.Drawing.Point(4, 27);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabProperties.Size = new System.Drawing.Size(652, 455);
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // PropertiesControl
            // 
            this.PropertiesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PropertiesControl.BackColor = System.Drawing.SystemColors.Control;
            this.PropertiesControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PropertiesControl.Location = new System.Drawing.Point(4, 4);
            this.PropertiesControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.PropertiesControl.Name = "PropertiesControl";
            this.PropertiesControl.Size = new System.Drawing.Size(617, 354);
            this.PropertiesControl.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(343, 496);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(451, 496);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Enabled = false;
            this.btnHelp.Location = new System.Drawing.Point(559, 496);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(100, 25);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // _initialPGain
            // 
            this._initialPGain.AllowControlCharacters = false;
            this._initialPGain.AllowHex = false;
            this._initialPGain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._initialPGain.Location = new System.Drawing.Point(430, 143);
            this._initialPGain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._initialPGain.Name = "_initialPGain";
            this._initialPGain.ShowAsciiButton = false;
            this._initialPGain.Size = new System.Drawing.Size(87, 22);
            this._initialPGain.TabIndex = 13;
            // 
            // DlgPIDBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 533);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(690, 580);
            this.Name = "DlgPIDBlock";
            this.Text = "PID Block";
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.groupMode.ResumeLayout(false);
            this.groupSP.ResumeLayout(false);
            this.groupSP.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupOV.ResumeLayout(false);
            this.groupOV.PerformLayout();
            this.tabTuning.ResumeLayout(false);
            this.tabTuning.PerformLayout();
            this.groupAction.ResumeLayout(false);
            this.groupAction.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            this.groupMajorLoop.ResumeLayout(false);
            this.groupMajorLoop.PerformLayout();
            this.groupMajorLoopControl.ResumeLayout(false);
            this.groupMajorLoopControl.PerformLayout();
            this.tabLAlgorithm.ResumeLayout(false);
            this.tabLAlgorithm.PerformLayout();
            this.groupDerivativeTerm.ResumeLayout(false);
            this.groupDerivativeTerm.PerformLayout();
            this.groupProportionalTerm.ResumeLayout(false);
            this.groupProportionalTerm.PerformLayout();
            this.groupSPointInManual.ResumeLayout(false);
            this.groupSPointInManual.PerformLayout();
            this.groupAlgorithmType.ResumeLayout(false);
            this.groupAlgorithmType.PerformLayout();
            this.tabLimits.ResumeLayout(false);
            this.groupVelocityMode.ResumeLayout(false);
            this.groupVelocityMode.PerformLayout();
            this.groupPositionMode.ResumeLayout(false);
            this.groupPositionMode.PerformLayout();
            this.groupOutputLimits.ResumeLayout(false);
            this.groupOutputLimits.PerformLayout();
            this.tabProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
