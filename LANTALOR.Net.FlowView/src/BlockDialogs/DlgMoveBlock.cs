/*
 * Edits a move block's expression through two groups of controls. The From group sets the source
 * type, its start item or constant, and an optional end item, or a shift or rotate with a
 * direction and amount; the To group sets the destination type and its start and optional end
 * item. The constructor copies the block, builds the source type list and wires the controls. It
 * then loads any stored expression, with _isInitializing holding the selection handlers back.
 * After that, each user pick writes an operand into _expression and, through UpdateMoveType, sets
 * or clears the source-range and destination-range bits of its move type, which the bottom label
 * mirrors. The chosen source type limits the destination types through GetSelectMask and
 * ToTypeComboFill; OK validates and writes the expression back to the block only when its text
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
  /// <summary>
  /// This class allows for the user to enter in an expression
  /// for the MoveBlock
  /// </summary>
  public class DlgMoveBlock : DlgBlockEditBase
  {
    //######################################################################################
    /// <summary>
    /// A list of ToComboItem type
    /// </summary>
    [Flags]
    public enum ToType : uint
    {
      /// <summary>
      /// None type
      /// </summary>
      None = 0x0000,
      /// <summary>
      /// Array type
      /// </summary>
      Array = 0x0001,
      /// <summary>
      /// Byte type
      /// </summary>
      Byte = 0x0002,
      /// <summary>
      /// Counter type
      /// </summary>
      Counter = 0x0004,
      /// <summary>
      /// Flag type
      /// </summary>
      Flag = 0x0008,
      /// <summary>
      /// Float type
      /// </summary>
      Float = 0x0010,
      /// <summary>
      /// Input type
      /// </summary>
      Input = 0x0020,
      /// <summary>
      /// Number type
      /// </summary>
      Number = 0x0040,
      /// <summary>
      /// Output type
      /// </summary>
      Output = 0x0080,
      /// <summary>
      /// String type
      /// </summary>
      String = 0x0100,
      /// <summary>
      /// System type
      /// </summary>
      System = 0x0200,
      /// <summary>
      /// Timer type
      /// </summary>
      Timer = 0x0400,
      /// <summary>
      /// Ascii type
      /// </summary>
      Ascii = 0x0800
    }

    //######################################################################################
    //######################################################################################
    private struct ToComboInfo
    {
      /// <summary>
      /// Data item type that ToTypeComboFill adds to both the To combo and _toComboTypeList when
      /// this entry's mask matches.
      /// </summary>
      public readonly DataItemType DIType;
      /// <summary>
      /// Bits tested against the mask from GetSelectMask; the matched bits are cleared, so each bit
      /// adds at most one entry.
      /// </summary>
      public readonly uint SelectMask;
      /// <summary>
      /// Filter OR'd into _toComboArrayFilter for each entry that ToTypeComboFill adds.
      /// </summary>
      public readonly DataItemFilter ArrayFilter;
      public ToComboInfo(DataItemType diType, uint mask, DataItemFilter filter)
      { DIType = diType; SelectMask = mask; ArrayFilter = filter; }
    }
    //######################################################################################
    //######################################################################################
    private enum MoveTypeChange : uint
    {
      /// <summary>
      /// Each value names one edit that UpdateMoveType makes to the move-type bits: FromOne and
      /// FromMany clear or set the source-range bit, and ToOne and ToMany clear or set the
      /// destination-range bit.
      /// </summary>
      FromOne = 0,
      FromMany = 1,
      ToMany = 2,
      ToOne = 3
    }
    //######################################################################################
    //######################################################################################
    [Flags]
    private enum ToComboItem : uint
    {
      /// <summary>
      /// Carries the ToType.Array bit plus 0x8000. Because GetSelectMask always sets the Array bit,
      /// this entry always matches and Array is always offered.
      /// </summary>
      Array = 0x8001,
      /// <summary>
      /// These entries reuse the ToType bit values, so a ToType mask from GetSelectMask can be
      /// tested against them directly.
      /// </summary>
      Byte = (uint)ToType.Byte,
      Counter = (uint)ToType.Counter,
      Flag = (uint)ToType.Flag,
      Float = (uint)ToType.Float,
      Input = (uint)ToType.Input,
      Number = (uint)ToType.Number,
      Output = (uint)ToType.Output,
      String = (uint)ToType.String,
      System = (uint)ToType.System,
      Timer = (uint)ToType.Timer,
      Ascii = (uint)ToType.Ascii
    }
    //######################################################################################
    private static readonly List<ToComboInfo> ToComboInfoList = new List<ToComboInfo>()
    {
      new ToComboInfo(DataItemType.Array, (uint)(ToComboItem.Array), DataItemFilter.Array),
      new ToComboInfo(DataItemType.Byte, (uint)ToComboItem.Byte, DataItemFilter.Byte),
      new ToComboInfo(DataItemType.Counter, (uint)ToComboItem.Counter, DataItemFilter.Counter),
      new ToComboInfo(DataItemType.Flag, (uint)ToComboItem.Flag, DataItemFilter.Flag),
      new ToComboInfo(DataItemType.Float, (uint)ToComboItem.Float, DataItemFilter.Float),
      new ToComboInfo(DataItemType.Input, (uint)ToComboItem.Input, DataItemFilter.Array),
      new ToComboInfo(DataItemType.Number, (uint)ToComboItem.Number, DataItemFilter.Number),
      new ToComboInfo(DataItemType.Output, (uint)ToComboItem.Output, DataItemFilter.Array),
      new ToComboInfo(DataItemType.String, (uint)ToComboItem.String, DataItemFilter.String),
      new ToComboInfo(DataItemType.System, (uint)ToComboItem.System, DataItemFilter.Array),
      new ToComboInfo(DataItemType.Timer, (uint)ToComboItem.Timer, DataItemFilter.Timer),
    };
    //######################################################################################
    private static readonly Dictionary<MoveType, String> MoveType2String = new Dictionary<MoveType, string>()
    {
      { MoveType.OneToOne, "OneToOne" },
      { MoveType.OneToMany, "OneToMany" },
      { MoveType.ManyToOne, "ManyToOne" },
      { MoveType.ManyToMany, "ManyToMany" },
      { MoveType.Rotate, "Rotate" },
      { MoveType.Shift, "Shift" },
    };
    //######################################################################################
    private static readonly Dictionary<DataItemType, string> ConstType2String = new Dictionary<DataItemType, string>()
    {
      { DataItemType.ByteConst, "Byte Constant" },
      { DataItemType.IntegerConst, "Integer Constant" },
      { DataItemType.FloatConst, "Float Constant" },
      { DataItemType.StringConst, "String Constant" }
    };
    //######################################################################################
    private static readonly Dictionary<DataItemType, DataItemFilter> FromDIType2ArrayFilter =
        new Dictionary<DataItemType, DataItemFilter>()
    {
      { DataItemType.Byte, DataItemFilter.All },
      { DataItemType.Counter, DataItemFilter.All},
      { DataItemType.Flag, DataItemFilter.All },
      { DataItemType.Float, DataItemFilter.All },
      { DataItemType.Number, DataItemFilter.All},
      { DataItemType.Register, DataItemFilter.All},
      { DataItemType.String, DataItemFilter.All },
      { DataItemType.System, DataItemFilter.All},
      { DataItemType.Timer, DataItemFilter.All },
      { DataItemType.ByteConst, DataItemFilter.All },
      { DataItemType.IntegerConst, DataItemFilter.All },
      { DataItemType.FloatConst, DataItemFilter.All },
      { DataItemType.Input, DataItemFilter.Input | DataItemFilter.Output },
      { DataItemType.Output, DataItemFilter.Input | DataItemFilter.Output },
      { DataItemType.Ascii, DataItemFilter.Byte },
      { DataItemType.NullString, DataItemFilter.Byte },
      { DataItemType.StringConst, DataItemFilter.String },
    };
    //######################################################################################
    private readonly List<DataItemType> _toComboTypeList = new List<DataItemType>();
    /// <summary>
    /// Built by FillFromTypeComboList and indexed by _fromTypeCombo.SelectedIndex, so its order
    /// must match the order of the combo items.
    /// </summary>
    private List<DataItemType> _fromComboTypeList;

    /// <summary>
    /// The block being edited. Only OK changes its expression; PropertiesControl writes its
    /// properties directly.
    /// </summary>
    private readonly CMoveBlock _block;

    /// <summary>
    /// Belongs to the copy made in the constructor. Every handler edits this object, never the
    /// expression of _block.
    /// </summary>
    private readonly CMoveExpression _expression;

    // Project values
    private readonly Int32 _chartID;
    /// <summary>
    /// Cached project settings. They decide which types appear in the From list and which bits go
    /// into _exclusions.
    /// </summary>
    private readonly Boolean _countersEnabled;
    private readonly Boolean _registersEnabled;
    /// <summary>
    /// ToType bits that GetSelectMask removes from every destination mask. The constructor sets
    /// only the Counter and Input bits.
    /// </summary>
    private readonly UInt32 _exclusions;

    /// <summary>
    /// True only while InitializeExpression loads a stored expression. The combo, radio and
    /// move-type handlers return at once while it is set.
    /// </summary>
    private Boolean _isInitializing;

    /// <summary>
    /// Source type as chosen in the From combo or loaded from the expression. It is compared with
    /// each new pick so that reselecting the same type keeps the operands.
    /// </summary>
    private DataItemType _fromBaseType;
    /// <summary>
    /// Root type of the source. It is the key for the FromDIType2ArrayFilter lookup when a
    /// destination type is picked, and for an Array source it drives UpdateToGroup.
    /// </summary>
    private DataItemType _fromRootType;
    /// <summary>
    /// Destination type picked in the To combo; both destination entries are set up from it.
    /// </summary>
    private DataItemType _toType;
    /// <summary>
    /// Source type used to find the From combo index when loading. An ArrayRef is shown as Array.
    /// </summary>
    private DataItemType _fromComboType;
    /// <summary>
    /// Destination type used to find the To combo index when loading.
    /// </summary>
    private DataItemType _toComboType;
    /// <summary>
    /// Set while UpdateToGroup restores the previous destination type, so the selection handler
    /// keeps the destination operands.
    /// </summary>
    private bool _dontResetToItems;
    /// <summary>
    /// Union of the ArrayFilter of each entry that ToTypeComboFill adds. It starts from Array on
    /// every refill.
    /// </summary>
    private DataItemFilter _toComboArrayFilter;

    /// <summary>
    /// Designer container, disposed in Dispose.
    /// </summary>
    private IContainer components = null;
    private TabControl _tabControl;
    private TabPage _expressionTab;
    private TabPage _propertiesTab;
    private PropertiesControl PropertiesControl;
    private Button _okButton;
    private Button _cancelButton;
    private Button _helpButton;
    private GroupBox _toGroup;
    private ComboBox _toTypeCombo;
    private DataItemEntry _toStartDataItemEntry;
    private DataItemEntry _toEndDataItemEntry;
    private Label _lblToEnd;
    private Label _lblToStart;
    private Label _lblToDataType;
    private GroupBox _fromGroup;
    private ComboBox _fromTypeCombo;
    private RadioButton _rotateRadioButton;
    private RadioButton _shiftRadioButton;
    private RadioButton _moveRadioButton;
    private DataItemEntry _fromStartItemEntry;
    private DataItemEntry _fromEndDataItemEntry;
    private Label _lblFromEnd;
    private Label _lblFromStart;
    private Label _lblFromDataType;
    private Panel _shiftRotatePanel;
    private Label _lblAmount;
    private Label _lblDirection;
    private NumericUpDown _upDnAmount;
    private RadioButton _rightRadioButton;
    private RadioButton _leftRadioButton;
    private Panel _fromEndPanel;
    private Panel _moveTypePanel;
    private Panel _fromConstantPanel;
    private Label _lblConstant;
    private ConstantEntry _constEntry;
    private Panel _fromStartPanel;
    private Label _lblMoveType;
    private Button _toEndClearButton;
    private Button _fromEndClearButton;
    private Panel panel2;
    private Panel panel1;
    //######################################################################################
    /// <summary>
    /// Constructs a MoveBlock dialog
    /// </summary>
    /// <param name="block">The block to edit</param>
    /// <param name="tab">The tab to display</param>
    public DlgMoveBlock(CBlockBase block, EditDialogTab tab)
    {
      // Set before InitializeComponent, so it is in place before any DataItemEntry is created.
      DataItemEntry.SetDataWorksRef(block.DataWorks);

      // Creates every control and wires the designer events. The assignments below touch those
      // controls, so none of them can move above this call.
      InitializeComponent(); // This must be called first.
      //
      // Cache project data for improved performance
      _countersEnabled = App.ProjInfo.Settings.CountersEnabled;
      // Registers are offered as a source type only when this setting is on.
      _registersEnabled = App.ProjInfo.Settings.RegistersEnabled;
      // Chart ID passed to every DataItemEntry.Setup call in this dialog.
      _chartID = block.Flowchart.OID.ChartID;
      //
      _block = (CMoveBlock)block;

      // The dialog edits an expression taken from a copy of the block. _block itself is only
      // changed on OK, so Cancel needs no expression undo.
      CMoveBlock newBlock = new CMoveBlock(_block);
      // Edits go to the copy's expression. _block.Expression is replaced only in OKButton_Click.
      _expression = (CMoveExpression)newBlock.Expression;

      // Bit mask of ToType values kept out of the destination list: counters when disabled, and
      // Input when the project is not in simulation.
      _exclusions = 0;
      if (!_countersEnabled) _exclusions |= (UInt32)ToType.Counter;
      // Example: with counters disabled and simulation off, _exclusions is 0x0004 | 0x0020 =
      // 0x0024.
      if (!App.ProjInfo.Settings.Simulation) _exclusions |= (UInt32)ToType.Input;

      // Must run before InitializeExpression, which fills the From combo from this list and looks
      // up indexes in it.
      FillFromTypeComboList();

      _toTypeCombo.Enabled = true;

      // Must run before InitializeExpression. It wires the entry callbacks, sets the radio button
      // tags and places the overlay panels that the expression setup then relies on.
      InitializeUI(); // Do not change order, developer text required

      // For an empty expression this only sets the label to OneToOne. Otherwise it selects the
      // combos and sets up the entries.
      InitializeExpression();

		  // Snapshot of the block properties, restored by CancelButton_Click because
		  // PropertiesControl edits _block directly.
		  SaveProperties(_block);
		  // Runs after SaveProperties, so the snapshot holds the values from before any edit.
		  PropertiesControl.Initialize(_block);
      // The EditDialogTab value is used as the tab index, so its order must match the tab pages:
      // Expression first, then Properties.
      _tabControl.SelectedIndex = (int)tab;
    }
    //######################################################################################
    #region UI Initialization
    //######################################################################################
    private void InitializeUI()
    {
      // Both combos start with no selection. The four item entries below start disabled until a
      // type or item is chosen.
      _fromTypeCombo.SelectedIndex = -1;
      _toTypeCombo.SelectedIndex = -1;

      _fromStartItemEntry.Enabled = false;
      _fromStartItemEntry.ShowArrayIndex = true;
      _fromStartItemEntry.ShowStringIndex = true;
      _fromStartItemEntry.ShowField = true;

      // The end entries hide the string index while the start entries show it.
      _fromEndDataItemEntry.Enabled = false;
      _fromEndDataItemEntry.ShowArrayIndex = true;
      _fromEndDataItemEntry.ShowStringIndex = false;
      _fromEndDataItemEntry.ShowField = true;

      _toStartDataItemEntry.Enabled = false;
      _toStartDataItemEntry.ShowArrayIndex = true;
      _toStartDataItemEntry.ShowStringIndex = true;
      _toStartDataItemEntry.ShowField = true;

      _toEndDataItemEntry.Enabled = false;
      _toEndDataItemEntry.ShowArrayIndex = true;
      _toEndDataItemEntry.ShowStringIndex = false;
      _toEndDataItemEntry.ShowField = true;

      // Each picked item reaches a callback that writes the matching operand of _expression.
      _fromStartItemEntry.ItemChanged_Event += FromStartItemChanged_Callback;
      _constEntry.ConstChanged_Event += FromConstItemChanged_Callback;
      _fromEndDataItemEntry.ItemChanged_Event += FromEndChanged_Callback;
      _toStartDataItemEntry.ItemChanged_Event += ToStartChanged_Callback;
      _toEndDataItemEntry.ItemChanged_Event += ToEndChanged_Callback;
      //
      _fromConstantPanel.Location = _fromStartPanel.Location;
      _fromStartPanel.Visible = true;
      _fromConstantPanel.Visible = false;

      // The shift/rotate panel sits on top of the end panel, which it replaces for shift and
      // rotate.
      _shiftRotatePanel.Location = _fromEndPanel.Location;
      _shiftRotatePanel.Visible = false;
      _moveTypePanel.Visible = false;

      _fromEndPanel.Visible = true;

      _toGroup.Enabled = true;

      // Replaces the string tags set in InitializeComponent. MoveType_Changed and the direction
      // code cast Tag to an enum, which would throw on the designer strings.
      _moveRadioButton.Tag = MoveType.OneToOne;
      _shiftRadioButton.Tag = MoveType.Shift;
      _rotateRadioButton.Tag = MoveType.Rotate;
      _leftRadioButton.Tag = CMoveExpression.Directions.Left;
      _rightRadioButton.Tag = CMoveExpression.Directions.Right;
      //
      _lblMoveType.Visible = true;
    }
    //######################################################################################
    private void SetMoveType(MoveType moveType)
    {
      // Sets the whole move type, unlike UpdateMoveType, which changes only one range bit.
      _expression.MoveType = moveType;
      // The lookup throws KeyNotFoundException for any move type that is not in MoveType2String.
      _lblMoveType.Text = MoveType2String[_expression.MoveType];
    }
    //######################################################################################
    private void UpdateMoveType(MoveTypeChange typeChange)
    {
      // Starts from the current type, so the range bit that is not being changed is kept.
      UInt32 newType = (UInt32)_expression.MoveType;

      switch (typeChange)
      {
        // The ManyToOne bit marks a source range and the OneToMany bit marks a destination range,
        // so ManyToMany must be their union. The result must be a key of MoveType2String, or the
        // label lookup throws.
        case MoveTypeChange.FromOne: newType &= ~(UInt32)MoveType.ManyToOne; break;
        case MoveTypeChange.FromMany: newType |= (UInt32)MoveType.ManyToOne; break;
        case MoveTypeChange.ToOne: newType &= ~(UInt32)MoveType.OneToMany; break;
        case MoveTypeChange.ToMany: newType |= (UInt32)MoveType.OneToMany; break;
      }

      // Example: with ManyToMany as the union of the two bits, ToOne clears the OneToMany bit and
      // leaves ManyToOne.
      _expression.MoveType = (MoveType)newType;
      _lblMoveType.Text = MoveType2String[_expression.MoveType];
    }
    //######################################################################################
    private void SetPanelVisibility()
    {
      // Sets visibility and entry options from the current move type. It is called after the move
      // type or the source type changes.
      switch (_expression.MoveType)
      {
        case MoveType.Shift:
        case MoveType.Rotate:
          // For shift and rotate the start entry stays visible and enabled; the shift/rotate panel
          // takes the place of the end panel.
          _fromStartPanel.Visible = true;
          _fromStartItemEntry.Enabled = true;
          _shiftRotatePanel.Visible = true;
          _fromConstantPanel.Visible = false;
          _fromEndPanel.Visible = false;

          // A shift or rotate source is a whole item, so the array index and field parts are
          // hidden.
          _fromStartItemEntry.ShowArrayIndex = false;
          _fromStartItemEntry.ShowField = false;

          // Shift and rotate change the source in place, so the To group is disabled.
          _toGroup.Enabled = false;
          _toStartDataItemEntry.ShowArrayIndex = false;
          _toStartDataItemEntry.ShowField = false;
          break;
        default:
          // A constant source has no item and no range, so both the start and end entries are
          // hidden.
          Boolean constFlag = _expression.FromStartOperand != null && _expression.FromStartOperand.IsConstRef;
          // A constant source shows the constant panel in place of the start entry.
          _fromConstantPanel.Visible = constFlag;
          _fromStartPanel.Visible = !_fromConstantPanel.Visible;
          _shiftRotatePanel.Visible = false;

          _fromStartItemEntry.ShowArrayIndex = true;
          _fromStartItemEntry.ShowField = true;

          // The end entry is hidden for a constant source, since a constant has no range.
          _fromEndPanel.Visible = !constFlag;

          _toGroup.Enabled = true;
          _toStartDataItemEntry.ShowArrayIndex = true;
          _toStartDataItemEntry.ShowField = true;
          break;
      }
    }
    //######################################################################################
    #endregion
    //######################################################################################
    #region Expression Initialization
    //######################################################################################
    private void InitializeExpression()
    {
      // An empty expression leaves both combos empty. The From list is filled on first drop-down.
      if (_expression.IsEmpty())
      {
        SetMoveType(MoveType.OneToOne);
      }
      else
      {
        // Suppresses the combo and radio button handlers while selections are set
        // programmatically. Otherwise they would clear the operands being loaded.
        _isInitializing = true;

        // The label shows the stored move type.
        SetMoveType(_expression.MoveType);
        // The combo must hold its items before an index is set; a SelectedIndex of 0 or more on an
        // empty combo throws ArgumentOutOfRangeException.
        FromTypeComboFill();

        // A non-empty expression must have a source operand here, because GetComboType reads its
        // BaseType.
        _fromComboType = GetComboType(_expression.FromStartOperand);
        // The combo has no ArrayElement entry, so an element reference is shown as Array. IndexOf
        // gives -1, meaning no selection, for any type not in the list.
        if (_fromComboType == DataItemType.ArrayRef) _fromComboType = DataItemType.Array;
        Int32 index = _fromComboTypeList.IndexOf(_fromComboType);
        // Setting the index raises FromTypeCombo_SelectedIndexChanged, which returns at once while
        // _isInitializing is true, so the loaded operands stay.
        _fromTypeCombo.SelectedIndex = index;

        // Runs after the source type is selected, using the stored move type.
        SetPanelVisibility();

        switch (_expression.MoveType)
        {
          case MoveType.Shift:
          case MoveType.Rotate:
            InitializeShiftRotate();
            break;
          default:
            InitializeMove();
            break;
        }

        // From here on the handlers react to user picks again.
        _isInitializing = false;
      }
    }
    //######################################################################################
    private DataItemType GetComboType(CItemRef operandRef)
    {
      // Read-only arrays and variables are listed under their root type, since the combos have no
      // read-only entries; a timer is listed under its kind, Timer.
      if (operandRef.BaseType == DataItemType.ArrayParam ||
          operandRef.BaseType == DataItemType.Param ||
          operandRef.BaseType == DataItemType.Struct)
        return operandRef.RootType;
      else
        return operandRef.BaseType;
    }
    //######################################################################################
    private void InitializeShiftRotate()
    {
      // The radio panel is shown so the stored operation can be seen and changed.
      _moveTypePanel.Visible = true;
      // Setting Checked raises MoveType_Changed, which returns while _isInitializing is true.
      if (_expression.MoveType == MoveType.Rotate)
        _rotateRadioButton.Checked = true;
      else
        _shiftRadioButton.Checked = true;

      // Setting Checked raises Direction_Changed, which also returns during initialization; the
      // stored direction is kept as loaded.
      if (_expression.Direction == CMoveExpression.Directions.Right)
        _rightRadioButton.Checked = true;
      else
        _leftRadioButton.Checked = true;

      // NumericUpDown throws if the value is outside its range of 0 to 10000, so a stored amount
      // must lie in that range.
      _upDnAmount.Value = _expression.ShiftRotateAmount;

      _fromStartItemEntry.ShowArrayIndex = false;
      _fromStartItemEntry.ShowField = false;

      // The same filter that MoveType_Changed sets for shift and rotate: byte, counter, number and
      // register items only.
      _fromStartItemEntry.Setup(_expression.FromStartOperand,
                                DataEntryType.TagOrDI | DataEntryType.Browse,
                                _chartID,
                                DataItemFilter.Byte | DataItemFilter.Counter | DataItemFilter.Number | DataItemFilter.Register,
                                FieldFilter.None);

      // Cached so FromTypeCombo_SelectedIndexChanged can detect an unchanged type.
      _fromBaseType = _expression.FromStartOperand.BaseType;
      _fromRootType = _expression.FromStartOperand.RootType;
    }
    //######################################################################################
    private void InitializeMove()
    {
      // The handler is held back here. The Move button's tag is OneToOne, so letting it run would
      // drop a stored ManyToOne, OneToMany or ManyToMany.
      _moveRadioButton.Checked = true;

      _fromStartItemEntry.ShowArrayIndex = true;
      _fromStartItemEntry.ShowField = true;

      // Cached so FromTypeCombo_SelectedIndexChanged can detect an unchanged type, and so the
      // destination list below is built from the source root type.
      _fromBaseType = _expression.FromStartOperand.BaseType;
      _fromRootType = _expression.FromStartOperand.RootType;

      // A data-item source is loaded into the start entry, and a constant source goes to the
      // constant entry.
      if (_expression.FromStartOperand.IsDIRef)
      {
        _fromStartItemEntry.Setup(_expression.FromStartOperand,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  DataItemFilter.All,
                                  FieldFilter.None);
        _fromStartItemEntry.Enabled = true;
      }
      else // Constant
      {
        // A source that is not a data item is taken to be a CConstItemRef. The as cast gives null
        // for any other reference.
        _constEntry.Setup(_expression.FromStartOperand as CConstItemRef);
        // A constant has no item and no range, so both item panels are hidden.
        _fromStartPanel.Visible = false;
        _fromEndPanel.Visible = false;
      }

      // The end entry is enabled even for a constant source, although its panel stays hidden.
      _fromEndDataItemEntry.Enabled = true;
      // Without a stored end, the entry is set up from the type only, leaving the range end open.
      if (_expression.FromEndOperand == null)
        _fromEndDataItemEntry.Setup(_expression.FromStartOperand.BaseType,
                                    DataEntryType.TagOrDI | DataEntryType.Browse,
                                    _chartID,
                                    DataItemFilter.All,
                                    FieldFilter.None);
      else
        _fromEndDataItemEntry.Setup(_expression.FromEndOperand,
                                    DataEntryType.TagOrDI | DataEntryType.Browse,
                                    _chartID,
                                    DataItemFilter.All,
                                    FieldFilter.None);

      // Cached destination type, the same value the To combo handler would set.
      _toType = _expression.ToStartOperand.BaseType;
      _toTypeCombo.Enabled = true;
      // The destination list is built from the source's root type. ToTypeComboFill leaves the list
      // untouched for Array, None or shift/rotate.
      ToTypeComboFill(_fromRootType);
      _toComboType = GetComboType(_expression.ToStartOperand);
      if (_toComboType == DataItemType.ArrayRef) _toComboType = DataItemType.Array;
      // IndexOf gives -1, meaning no selection, when the stored destination type is not in the
      // refilled list.
      Int32 index = _toComboTypeList.IndexOf(_toComboType);
      // The To combo handler returns during initialization, so the loaded destination operands are
      // not cleared.
      _toTypeCombo.SelectedIndex = index;

      _toStartDataItemEntry.ShowReadOnly = false;
      // Loads the stored destination start into its entry.
      _toStartDataItemEntry.Setup((CItemRef)_expression.ToStartOperand,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  DataItemFilter.All,
                                  FieldFilter.None);

      _toStartDataItemEntry.Enabled = true;

      _toEndDataItemEntry.Enabled = true;
      // Without a stored destination end, the entry is set up from the start's type only.
      if (_expression.ToEndOperand == null)
        _toEndDataItemEntry.Setup(_expression.ToStartOperand.BaseType,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  DataItemFilter.All,
                                  FieldFilter.None);
      else
        _toEndDataItemEntry.Setup(_expression.ToEndOperand,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  DataItemFilter.All,
                                  FieldFilter.None);
    }
    //######################################################################################
    #endregion
    //######################################################################################
    #region "To" Group Methods
    //######################################################################################
    private void ResetToGroup()
    {
      // Clears and disables both destination entries. A new source range means the destination has
      // to be chosen again.
      _toStartDataItemEntry.Clear();
      _toStartDataItemEntry.Enabled = false;
      
      _toEndDataItemEntry.Clear();
      _toEndDataItemEntry.Enabled = false;

      // The destination end is gone, so the destination-range bit is cleared.
      UpdateMoveType(MoveTypeChange.ToOne);
    }
    //######################################################################################
    private void UpdateToGroup(DataItemType fromType)
    {
      // Keeps the current destination type if it is still offered after the refill.
      // _dontResetToItems stops the selection handler from clearing the destination operands.
      Object toSelectedItem = _toTypeCombo.SelectedItem;

      // May clear and rebuild the To list, which drops the current selection.
      ToTypeComboFill(fromType);

      // With no earlier selection there is nothing to restore.
      if (toSelectedItem == null) return;
      //
      if (_toTypeCombo.Items.Contains(toSelectedItem))
      {
        // The items are boxed DataItemType values, so Contains matches by value. Setting
        // SelectedItem raises the selection handler, which returns because of this flag.
        _dontResetToItems = true;
        _toTypeCombo.SelectedItem = toSelectedItem;
        // Cleared at once, so later user picks clear the destination operands again.
        _dontResetToItems = false;
      }
      else
      {
        // The earlier destination type is no longer offered, so its entries are cleared and the
        // combo is left with no selection.
        _toStartDataItemEntry.Clear();
        _toEndDataItemEntry.Clear();
        _toTypeCombo.SelectedIndex = -1;
      }
    }
    //######################################################################################
    #endregion
    //######################################################################################
    #region Button Events
    //######################################################################################
    private void OKButton_Click(object sender, EventArgs e)
    {
      // Shift and rotate work on the source alone. Any destination left from an earlier move is
      // dropped before validation and saving.
      if (_expression.IsShiftOrRotate())
      {
        _expression.ToStartOperand = null;
        _expression.ToEndOperand = null;
      }

      // On failure the dialog stays open and shows the first queued message of the block.
      if (!_expression.Validate(ValidateMode.Verify))
      {
        // Validate is expected to queue at least one message on failure; Dequeue on an empty queue
        // throws InvalidOperationException. The title comes from k.BlockTitle by block type.
        ShowValidationMessage errWin = new ShowValidationMessage(
            k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
        // Modal. The user returns to this dialog with the edits intact.
        errWin.ShowDialog();
        return; // Not Valid can't close!
      }

      // Otherwise, check if the expression has changed
      string newExpression = _expression.GetExpressionString();
      // The block's expression is only replaced when the text form changed, so an unchanged edit
      // keeps the existing expression object.
      if (_block.ExpressionString != newExpression)
      {
        // The string and the expression object are set together, so the block's text and its
        // expression stay matched.
        _block.ExpressionString = newExpression;
        _block.Expression = _expression;
      }

      // DialogResult is set before Close so the caller sees OK.
      DialogResult = DialogResult.OK;
      Close();
    }
    //######################################################################################
    void CancelButton_Click(object sender, EventArgs e)
    {
      // Undoes property edits made on _block; expression edits were made on the copy.
      RestoreProperties(_block);
      // The caller sees Cancel. _block.Expression was never touched.
      DialogResult = DialogResult.Cancel;
      Close();
    }
    //######################################################################################
    private void HelpButton_Click(object sender, System.EventArgs e)
    {

    }
    //######################################################################################
    #endregion
    //######################################################################################
    #region "From StartDataItemEntry" Events
    //######################################################################################
    private void FromTypeCombo_DropDown(object sender, EventArgs e)
    {
      // Fills the list only the first time. Later drop-downs keep the items and the current
      // selection.
      if (_fromTypeCombo.Items.Count == 0) FromTypeComboFill();
    }
    //######################################################################################
    private void FromTypeComboFill()
    {
      // Clears any items so that a refill does not add duplicates.
      _fromTypeCombo.Items.Clear();
      //
      foreach (DataItemType diType in _fromComboTypeList)
      {
        // Each type in _fromComboTypeList needs a k.DIType2Text entry, or the dictionary indexer
        // throws KeyNotFoundException.
        _fromTypeCombo.Items.Add(k.DIType2Text[diType]);
      }
      //
      _fromTypeCombo.SelectedIndex = -1;
    }
    //######################################################################################
    private void FromTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // During loading the stored operands must not be cleared.
      if (_isInitializing) return;

      // The combo position is mapped back to a type through the sorted list; this only works while
      // the combo and the list share one order.
      DataItemType newType = _fromComboTypeList[_fromTypeCombo.SelectedIndex];
      // Reselecting the current type keeps the entered operands.
      if (_fromBaseType == newType) return;
      //
      _fromBaseType = _fromComboTypeList[_fromTypeCombo.SelectedIndex];
      // Until an item is picked, the root type equals the chosen type.
      // FromStartItemChanged_Callback replaces it with the item's actual root type.
      _fromRootType = _fromBaseType;

      // For an Array source the allowed destinations depend on the element type, so the To group
      // is rebuilt later from FromStartItemChanged_Callback.
      if (_fromBaseType != DataItemType.Array) UpdateToGroup(_fromBaseType);
      // The Move/Shift/Rotate buttons are offered only for an Array source; the switch below sets
      // this again for each case.
      _moveTypePanel.Visible = _fromBaseType == DataItemType.Array;

      // The old source operand is dropped, so it cannot outlive a type change.
      _expression.FromStartOperand = null;

      switch (_fromBaseType)
      {
				case DataItemType.Ascii:
				case DataItemType.NullString:
          // Any range or shift/rotate type left from the old source is reset to a single move.
          SetMoveType(MoveType.OneToOne);
          _moveTypePanel.Visible = false;
          _fromConstantPanel.Visible = false;
          _shiftRotatePanel.Visible = false;
          _fromStartPanel.Visible = false;
          _fromEndPanel.Visible = false;

          // Ascii and NullString need no data item; the operand is built from the type alone.
          _expression.FromStartOperand = new CConstItemRef(_fromBaseType);
          // Set again here because the operand is built from the type alone and has no item to
          // supply a root type.
          _fromRootType = _fromBaseType;
          break;
        case DataItemType.ByteConst:
        case DataItemType.IntegerConst:
        case DataItemType.FloatConst:
        case DataItemType.StringConst:
          SetMoveType(MoveType.OneToOne);
          _moveTypePanel.Visible = false;
          _fromConstantPanel.Visible = true;
          _shiftRotatePanel.Visible = false;
          _fromStartPanel.Visible = false;
          _fromEndPanel.Visible = false;

          // Sets up the constant entry for the chosen constant type. Each constant type in this
          // case has a ConstType2String entry, used just below for the label.
          _constEntry.Setup(_fromBaseType);
          // The constant entry's reference becomes the operand at once; later edits arrive through
          // FromConstItemChanged_Callback.
          _expression.FromStartOperand = _constEntry.ItemRef;
          _lblConstant.Text = ConstType2String[_fromBaseType];
          break;
        case DataItemType.Array:
          SetMoveType(MoveType.OneToOne);
          // The combo and _toComboTypeList are cleared together, so their positions stay aligned
          // until FromStartItemChanged_Callback refills them.
          _toTypeCombo.Items.Clear();
          _toComboTypeList.Clear();
          _moveTypePanel.Visible = true;
          _fromConstantPanel.Visible = false;
          _shiftRotatePanel.Visible = false;
          _fromStartPanel.Visible = true;
          _fromEndPanel.Visible = true;

				  Debug.WriteLine("Setup FromStart");
          // Set up with the Null type, so no type is preset until an array item is picked.
          _fromStartItemEntry.Setup(DataItemType.Null,
                                      DataEntryType.TagOrDI | DataEntryType.Browse,
                                      _chartID,
                                      DataItemFilter.All,
                                      FieldFilter.None);
          break;
        // Any other source type, including the Byte, Number and Float data types, shows both item
        // entries.
        default:
          SetMoveType(MoveType.OneToOne);
          _moveTypePanel.Visible = false;
          _fromConstantPanel.Visible = false;
          _shiftRotatePanel.Visible = false;
          _fromStartPanel.Visible = true;
          _fromEndPanel.Visible = true;

				  Debug.WriteLine("Setup FromStart");
          _fromStartItemEntry.Setup(DataItemType.Null,
                                      DataEntryType.TagOrDI | DataEntryType.Browse,
                                      _chartID,
                                      DataItemFilter.All,
                                      FieldFilter.None);
          break;
      }

      // Only Ascii and NullString stop here. Constants continue and also reset the hidden start
      // and end entries.
      if (_fromBaseType == DataItemType.Ascii || _fromBaseType == DataItemType.NullString)
          return;

      // Enabled for every source type that reaches this point, constants included, even when its
      // panel is hidden.
      _fromStartItemEntry.Enabled = true;
      // Replaces the Setup made in the switch above, using the Simple filter.
      _fromStartItemEntry.Setup(_fromBaseType,
                                DataEntryType.TagOrDI | DataEntryType.Browse,
                                _chartID,
                                DataItemFilter.All,
                                FieldFilter.None);

      // The old source end is dropped, so a range over the old type cannot survive.
      _expression.FromEndOperand = null;

      // The end entry is set up from the same type as the start, so the range end is chosen from
      // items of that type.
      _fromEndDataItemEntry.Setup(_fromBaseType,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  DataItemFilter.All,
                                  FieldFilter.None);
      // The end entry stays disabled until a start item is picked.
      _fromEndDataItemEntry.Enabled = false;
    }
    //######################################################################################
    private void FromStartItemChanged_Callback(object sender, CItemRef itemRef)
    {
      // The picked item becomes the source at once, before any range check below.
      _expression.FromStartOperand = itemRef;
      _fromStartItemEntry.RefreshText();

      SetContextMenu(_fromStartItemEntry);
      // Refreshed a second time because SetContextMenu may change ShowArrayIndex and ShowField,
      // which alter the shown text.
      _fromStartItemEntry.RefreshText();

      CDataItemRef newFrom = _fromStartItemEntry.DataItemRef;
      CDataItemRef oldTo = _fromEndDataItemEntry.DataItemRef;

      // If the end entry already refers to the same data item, the range is still valid and
      // nothing below is reset.
      if (oldTo != null && oldTo.DataItem.OID == newFrom.DataItem.OID) return;
      _expression.FromEndOperand = null;
      // Picking a start item that drops the range in move mode resets to a single move. A shift or
      // rotate type is kept.
      if (!_expression.IsShiftOrRotate()) SetMoveType(MoveType.OneToOne);
      _fromEndDataItemEntry.Clear();
      // A constant start gets no range end, so its end entry stays disabled.
      _fromEndDataItemEntry.Enabled = !itemRef.IsConstRef;

      // For an array start, the end entry opens on the same array, so only the end index needs
      // choosing.
      if (newFrom != null && newFrom.BaseType == DataItemType.Array)
        _fromEndDataItemEntry.PreSelectedDataItemRef = new CDataItemRef(newFrom);
      else
        _fromEndDataItemEntry.PreSelectedOID = null;

      // The item's own root type replaces the type copied from the combo, for example the element
      // type of an array.
      _fromRootType = itemRef.RootType;
      // For an Array source the destination list depends on the element's root type.
      if (_fromBaseType == DataItemType.Array) UpdateToGroup(_fromRootType);
    }
    //######################################################################################
    private void FromConstItemChanged_Callback(object sender, CItemRef itemRef)
    {
      // A constant source has no end and no range, so only the start operand changes.
      _expression.FromStartOperand = itemRef;
    }
    //######################################################################################
    private void FromEndChanged_Callback(object sender, CItemRef itemRef)
    {
      Debug.WriteLine("FromEndItemChanged");
      // A new source end makes the move "from many" and then drops the destination, so the
      // destination range has to be chosen again. For example, OneToMany becomes ManyToMany here,
      // then ManyToOne after ResetToGroup.
      UpdateMoveType(MoveTypeChange.FromMany);
      ResetToGroup();
      // Runs after the move-type and destination updates and before the operand is stored; the
      // entry options follow the new end item.
      SetContextMenu(_fromEndDataItemEntry);

      _fromEndDataItemEntry.RefreshText();
      // A direct cast: any reference that is not a CDataItemRef throws InvalidCastException here,
      // while null passes through.
      _expression.FromEndOperand = (CDataItemRef)itemRef;
    }
    //######################################################################################
    private void FromEndClearButton_Click(object sender, System.EventArgs e)
    {
      // Clearing the end turns a source range back into one item. Example: ManyToMany becomes
      // OneToMany, and ManyToOne becomes OneToOne.
      _fromEndDataItemEntry.Clear();
      _expression.FromEndOperand = null;
      UpdateMoveType(MoveTypeChange.FromOne);
    }
    //######################################################################################
    #endregion
    //######################################################################################
    private void ToTypeCombo_DropDown(object sender, EventArgs e)
    {
    }
    //######################################################################################
    private void ToTypeComboFill(DataItemType fromType)
    {
      // Returns with the previous list in place. Shift and rotate have no destination, and an
      // Array source waits until its element type is known.
      if (_expression.IsShiftOrRotate()) return;
      // A Null source type means nothing has been picked yet.
      if (fromType == DataItemType.Null) return;
      if (fromType == DataItemType.Array) return;
      //
      _toTypeCombo.Items.Clear();
      // Cleared together with the combo, so that list positions match combo positions.
      _toComboTypeList.Clear();
      // Starts from Array, since GetSelectMask always includes the Array bit.
      _toComboArrayFilter = DataItemFilter.Array;
      //
      // Update the "to" type combo box
      uint selectMask = GetSelectMask(fromType, _exclusions);
      //
      Int32 numInList = 0;
      // Walks ToComboInfoList once, adding each entry whose bits are still set and clearing them,
      // until no bits remain. For example, a mask of 0x0051 (Array, Float, Number) yields Array
      // (leaving 0x0050), then Float (0x0040), then Number (0). Every bit GetSelectMask can set
      // needs an entry here, or the index runs past the end of the list.
      while (selectMask != 0)
      {
        // A mask bit that no entry holds is never cleared, so the loop runs past the end of the
        // list and throws ArgumentOutOfRangeException.
        ToComboInfo item = ToComboInfoList[numInList];

        // Only the bits this entry holds are taken. Array's mask also holds 0x8000, which
        // GetSelectMask never sets, so only its Array bit ever matches.
        UInt32 subMask = selectMask & (UInt32)item.SelectMask;
        if (subMask != 0)
        {
          // Items are DataItemType values, so the combo shows each enum name through ToString.
          _toTypeCombo.Items.Add(ToComboInfoList[numInList].DIType);
          _toComboTypeList.Add(ToComboInfoList[numInList].DIType);
          _toComboArrayFilter |= ToComboInfoList[numInList].ArrayFilter;
          // Clearing the matched bits ends the loop as soon as the last wanted entry is added.
          selectMask &= ~subMask;
        }

        // Entries are added in the order of ToComboInfoList, which is alphabetical by enum name.
        // The later sort of _toComboTypeList therefore leaves it aligned with the combo items, and
        // the combo itself is not sorted.
        numInList++;
      }
      //
      _toComboTypeList.Sort((o1, o2) => o1.ToString().CompareTo(o2.ToString()));
    }
    //######################################################################################
    private void ToTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // During loading the stored destination must not be cleared.
      if (_isInitializing) return;
      //
      if (_dontResetToItems) return;
      // Maps the combo position back to the destination type.
      _toType = _toComboTypeList[_toTypeCombo.SelectedIndex];

      // The old destination start is dropped, so an item of the old type is not kept after a type
      // change.
      _expression.ToStartOperand = null;
      _toStartDataItemEntry.ShowReadOnly = false;

      // _fromRootType must be a key of FromDIType2ArrayFilter, or this indexer throws
      // KeyNotFoundException. The filter for the destination depends on what kind of source is
      // being moved.
      DataItemFilter arrayFilter = FromDIType2ArrayFilter[_fromRootType];
      // The start entry uses a filter taken from the source's root type. Example: an Input source
      // gives Input | Output, an Ascii source gives Byte, and a Number source gives All.
      _toStartDataItemEntry.Setup(_toType,
                                  DataEntryType.TagOrDI | DataEntryType.Browse,
                                  _chartID,
                                  arrayFilter,
                                  FieldFilter.None);

      // Enabled only once a destination type is known.
      _toStartDataItemEntry.Enabled = true;

      // The destination end is dropped as well, and its entry is set up for the new type with no
      // filter.
      _expression.ToEndOperand = null;
      _toEndDataItemEntry.Setup(_toType,
                                DataEntryType.TagOrDI | DataEntryType.Browse,
                                _chartID,
                                DataItemFilter.All,
                                FieldFilter.None);
      _toEndDataItemEntry.Enabled = true;
    }
    //######################################################################################
    private uint GetSelectMask(DataItemType fromType, UInt32 exclusions)
    {
      // Array is always a candidate. The exclusions hold only the Counter and Input bits, so they
      // never remove it.
      UInt32 selectMask = (UInt32)ToType.Array;

      // The expression gives the destination types allowed for the current move type and source
      // type.
      List<DataItemType> listOfTo = _expression.GetToTypesGivenFromType(_expression.MoveType, fromType);
      // Each listed type turns into its ToType bit, and bits repeated in the list leave the mask
      // unchanged.
      foreach (DataItemType diType in listOfTo)
      {
        switch (diType)
        {
          // Example: the list Number, Float, Register with no exclusions gives 0x0001 | 0x0040 |
          // 0x0010 = 0x0051.
          case DataItemType.Byte: selectMask |= (UInt32)ToType.Byte; break;
          case DataItemType.Counter: selectMask |= (UInt32)ToType.Counter; break;
          case DataItemType.Flag: selectMask |= (UInt32)ToType.Flag; break;
          case DataItemType.Float: selectMask |= (UInt32)ToType.Float; break;
          case DataItemType.Input: selectMask |= (UInt32)ToType.Input; break;
          case DataItemType.Number: selectMask |= (UInt32)ToType.Number; break;
          case DataItemType.Output: selectMask |= (UInt32)ToType.Output; break;
          case DataItemType.String: selectMask |= (UInt32)ToType.String; break;
          case DataItemType.System: selectMask |= (UInt32)ToType.System; break;
          case DataItemType.Timer: selectMask |= (UInt32)ToType.Timer; break;
          // These types have no ToType bit, so they never add a destination entry.
          case DataItemType.Register:
          case DataItemType.Array:
          case DataItemType.ArrayParam:
          case DataItemType.Param: break;
        }
      }

      // Exclusions are applied last, so a disabled type is removed even when the expression allows
      // it.
      selectMask &= ~exclusions;

      // Example: a list holding only Counter, with counters disabled, gives (0x0001 | 0x0004) &
      // ~0x0024 = 0x0001, so only Array is offered.
      return selectMask;
    }
    //######################################################################################
    private void ToStartChanged_Callback(Object sender, CItemRef itemRef)
    {
      Debug.WriteLine("FoStartItemChanged");
      // A direct cast, so a constant reference throws InvalidCastException; the destination is
      // always a data item.
      CDataItemRef di = (CDataItemRef)itemRef;
      App.DebugAssert(di != null);

      // The picked item becomes the destination start at once, before the range check below.
      _expression.ToStartOperand = di;
      _toStartDataItemEntry.RefreshText();

      SetContextMenu(_toStartDataItemEntry);
      // Refreshed again after SetContextMenu may have changed the array index and field options.
      _toStartDataItemEntry.RefreshText();

      CDataItemRef newTo = _toStartDataItemEntry.DataItemRef;
      CDataItemRef oldEnd = _toEndDataItemEntry.DataItemRef;

      // Same rule as for the source: a destination end on the same data item keeps the range.
      if (oldEnd != null && oldEnd.DataItem.OID == newTo.DataItem.OID) return;
      _expression.ToEndOperand = null;
      _toEndDataItemEntry.Clear();
      // The end entry is enabled for any destination start, because a destination is never a
      // constant.
      _toEndDataItemEntry.Enabled = true;

      // For an array destination the end entry opens on the same array, so only the end index
      // needs choosing.
      if (newTo != null && newTo.BaseType == DataItemType.Array)
        _toEndDataItemEntry.PreSelectedDataItemRef = new CDataItemRef(newTo);
      else
        _toEndDataItemEntry.PreSelectedOID = null;
    }
    //######################################################################################
    private void ToEndChanged_Callback(object sender, CItemRef itemRef)
    {
      // Stored before the move type is updated, so both match when the label changes.
      _expression.ToEndOperand = (CDataItemRef)itemRef;
      // Sets the destination-range bit. Example: OneToOne becomes OneToMany, and ManyToOne becomes
      // ManyToMany.
      UpdateMoveType(MoveTypeChange.ToMany);
    }
    //######################################################################################
    private void ToEndClearButton_Click(object sender, System.EventArgs e)
    {
      // Clearing the destination end turns a destination range back into one item. Example:
      // ManyToMany becomes ManyToOne.
      _toEndDataItemEntry.Clear();
      _expression.ToEndOperand = null;
      UpdateMoveType(MoveTypeChange.ToOne);
    }
    //######################################################################################
    private void DumpMask(UInt32 mask)
    {
      // Writes a short code for each set bit of the mask to the debug output, and ends the line
      // only when bit 0x8000 is set.
      if ((mask & 0x0001) != 0) Debug.Write("B ");
      if ((mask & 0x0002) != 0) Debug.Write("C ");
      if ((mask & 0x0004) != 0) Debug.Write("F ");
      if ((mask & 0x0008) != 0) Debug.Write("Fp ");
      if ((mask & 0x0010) != 0) Debug.Write("I ");
      if ((mask & 0x0020) != 0) Debug.Write("N ");
      if ((mask & 0x0040) != 0) Debug.Write("O ");
      if ((mask & 0x0080) != 0) Debug.Write("Str ");
      if ((mask & 0x0100) != 0) Debug.Write("Sys ");
      if ((mask & 0x0200) != 0) Debug.Write("T ");
      if ((mask & 0x0400) != 0) Debug.Write("T ");
      if ((mask & 0x0800) != 0) Debug.Write("");
      if ((mask & 0x1000) != 0) Debug.Write("A");
      if ((mask & 0x2000) != 0) Debug.Write("R");
      if ((mask & 0x8000) != 0) Debug.WriteLine("Arr ");
    }
    //######################################################################################
    private void SetContextMenu(DataItemEntry itemEntry)
    {
      CDataItemRef itemRef = itemEntry.ItemRef as CDataItemRef;

      if (itemRef != null)
      {
        // The array index is offered only for array items outside shift/rotate, and fields only
        // for structures. Other references leave the settings unchanged.
        itemEntry.ShowArrayIndex = itemRef.IsArrayEx && !_expression.IsShiftOrRotate();
        itemEntry.ShowField = itemRef.IsStruct;
      }
    }
    //######################################################################################
    private void MoveType_Changed(object sender, System.EventArgs e)
    {
      // Radio buttons checked during loading must not reset the move type.
      if (_isInitializing)
        return;
        
      // Wired only to the three move-type radio buttons, whose tags InitializeUI set to MoveType
      // values.
      RadioButton rb = sender as RadioButton;
      // CheckedChanged fires for both the button losing and the one gaining the check; only the
      // newly checked one acts.
      if (!rb.Checked) return;

      // Picking Move sets OneToOne, which drops any range bits; the range is rebuilt as end items
      // are picked.
      SetMoveType((MoveType)rb.Tag);
      // Runs before the switch, so the panels already match the new type when the entries are
      // changed below.
      SetPanelVisibility();

      switch (_expression.MoveType)
      {
        case MoveType.Shift:
        case MoveType.Rotate:
          // Limits the start entry's choices to the types a shift or rotate works on.
          _fromStartItemEntry.SetArrayFilter(DataItemFilter.Byte | DataItemFilter.Counter | DataItemFilter.Number | DataItemFilter.Register);
          
          // A Timer source is not kept when switching to shift or rotate.
          if (_expression.FromStartOperand != null &&
              _expression.FromStartOperand.RootType == DataItemType.Timer)
          {
            _expression.FromStartOperand = null;
            _fromStartItemEntry.Clear();
          }
          // The direction is copied here because Direction_Changed only fires when the direction
          // button changes.
          if (_leftRadioButton.Checked)
            _expression.Direction = CMoveExpression.Directions.Left;
          else
            _expression.Direction = CMoveExpression.Directions.Right;

          // The destination group is disabled for shift and rotate, and its index and field parts
          // are hidden.
          _toStartDataItemEntry.ShowArrayIndex = false;
          _toStartDataItemEntry.ShowField = false;
          // Shift and rotate use a single source operand, so any range end is discarded.
          _expression.FromEndOperand = null;
          _fromEndDataItemEntry.Clear();
          break;
        default:
          // Returning to move lifts the shift/rotate filter on the start entry.
          _fromStartItemEntry.SetArrayFilter(DataItemFilter.All);
          _fromEndDataItemEntry.Enabled = true;
          
          CDataItemRef dItemRef = _expression.FromStartOperand as CDataItemRef;
          if (dItemRef != null)
          {
            // Switching back to move opens the end entry on the current start item.
            _fromEndDataItemEntry.PreSelectedOID = dItemRef.DataItem.OID;
            _fromEndDataItemEntry.Enabled = true;
          }
          _toStartDataItemEntry.ShowArrayIndex = true;
          _toStartDataItemEntry.ShowField = true;
          break;
      }
    }
    //######################################################################################
    private void Direction_Changed(object sender, System.EventArgs e)
    {

      // Held back during loading, so the stored direction is kept.
      if (_isInitializing) return;
      // Both direction buttons raise this event; only the newly checked one goes on.
      RadioButton rb = (RadioButton)sender;
      if (!rb.Checked) return;

      // Reads the Left button rather than the sender's tag; with two buttons in the group the
      // result is the same.
      if (_leftRadioButton.Checked)
        _expression.Direction = CMoveExpression.Directions.Left;
      else
        _expression.Direction = CMoveExpression.Directions.Right;
    }
    //######################################################################################
    private void AmountUpDownValue_Changed(object sender, System.EventArgs e)
    {
      // The up-down range of 0 to 10000 fits in an int.
      _expression.ShiftRotateAmount = (int)_upDnAmount.Value;
    }
    //######################################################################################
    private void FillFromTypeComboList()
    {
      // Kept sorted by enum name because SelectedIndex of _fromTypeCombo is mapped back through
      // this list, while the combo itself is Sorted by display text. The texts from k.DIType2Text
      // must therefore sort in the same order as the enum names, or a pick resolves to the wrong
      // type.
      _fromComboTypeList = new List<DataItemType>()
      {
        DataItemType.Array,
        DataItemType.Byte, DataItemType.Flag,
        DataItemType.Float, DataItemType.Input, DataItemType.Number,
        DataItemType.Output, DataItemType.String, DataItemType.System,
        DataItemType.Timer, DataItemType.Ascii, DataItemType.NullString, DataItemType.ByteConst,
        DataItemType.IntegerConst, DataItemType.FloatConst, DataItemType.StringConst
      };

      // Counter is offered as a source only when counters are enabled in the project.
      if (_countersEnabled) _fromComboTypeList.Add(DataItemType.Counter);
      if (_registersEnabled) _fromComboTypeList.Add(DataItemType.Register);
      // This uses the flowchart's own Simulation flag, while _exclusions uses the project setting.
      if (_block.Flowchart.Simulation) _fromComboTypeList.Add(DataItemType.Input);
      // Sorted by enum name with string CompareTo. Example: Array comes before Ascii because "r"
      // sorts before "s", and Byte before ByteConst because the shorter prefix comes first.
      _fromComboTypeList.Sort((o1, o2) => o1.ToString().CompareTo(o2.ToString()));
    }
    //######################################################################################
    protected override void Dispose(bool disposing)
    {
      // Managed resources are released only on an explicit Dispose, and only when the designer
      // created the container.
      if (disposing && (components != null))
      {
        // Disposes every component that the designer registered in the container.
        components.Dispose();
      }
      // The base Form releases the controls themselves and the window handle.
      base.Dispose(disposing);
    }
    //######################################################################################
    #region Initialize Component
    //######################################################################################
    private void InitializeComponent()
    {
      components = new Container();
      _tabControl = new TabControl();
      _expressionTab = new TabPage();
      _fromGroup = new GroupBox();
      _fromStartPanel = new Panel();
      _fromStartItemEntry = new DataItemEntry();
      _lblFromStart = new Label();
      _moveTypePanel = new Panel();
      _shiftRadioButton = new RadioButton();
      _moveRadioButton = new RadioButton();
      _rotateRadioButton = new RadioButton();
      _fromEndPanel = new Panel();
      _fromEndClearButton = new Button();
      _lblFromEnd = new Label();
      _fromEndDataItemEntry = new DataItemEntry();
      _fromTypeCombo = new ComboBox();
      _lblFromDataType = new Label();
      _fromConstantPanel = new Panel();
      _constEntry = new ConstantEntry();
      _lblConstant = new Label();
      _shiftRotatePanel = new Panel();
      _lblAmount = new Label();
      _lblDirection = new Label();
      _upDnAmount = new NumericUpDown();
      _rightRadioButton = new RadioButton();
      _leftRadioButton = new RadioButton();
      _toGroup = new GroupBox();
      panel2 = new Panel();
      _lblToEnd = new Label();
      _toEndDataItemEntry = new DataItemEntry();
      _toEndClearButton = new Button();
      panel1 = new Panel();
      _lblToStart = new Label();
      _toStartDataItemEntry = new DataItemEntry();
      _toTypeCombo = new ComboBox();
      _lblToDataType = new Label();
      _propertiesTab = new TabPage();
      PropertiesControl = new PropertiesControl();
      _lblMoveType = new Label();
      _okButton = new Button();
      _cancelButton = new Button();
      _helpButton = new Button();
      _tabControl.SuspendLayout();
      _expressionTab.SuspendLayout();
      _fromGroup.SuspendLayout();
      _fromStartPanel.SuspendLayout();
      _moveTypePanel.SuspendLayout();
      _fromEndPanel.SuspendLayout();
      _fromConstantPanel.SuspendLayout();
      _shiftRotatePanel.SuspendLayout();
      ((ISupportInitialize)(_upDnAmount)).BeginInit();
      _toGroup.SuspendLayout();
      panel2.SuspendLayout();
      panel1.SuspendLayout();
      _propertiesTab.SuspendLayout();
      SuspendLayout();
      // 
      // _tabControl
      // 
      _tabControl.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
      _tabControl.Controls.Add(_expressionTab);
      _tabControl.Controls.Add(_propertiesTab);
      _tabControl.Location = new Point(0, 0);
      _tabControl.Margin = new Padding(4, 4, 4, 4);
      _tabControl.Name = "_tabControl";
      _tabControl.SelectedIndex = 0;
      _tabControl.Size = new Size(519, 489);
      _tabControl.TabIndex = 0;
      // 
      // _expressionTab
      // 
      _expressionTab.BackColor = SystemColors.Control;
      _expressionTab.Controls.Add(_fromGroup);
      _expressionTab.Controls.Add(_toGroup);
      _expressionTab.Location = new Point(4, 27);
      _expressionTab.Margin = new Padding(4, 4, 4, 4);
      _expressionTab.Name = "_expressionTab";
      _expressionTab.Padding = new Padding(4, 4, 4, 4);
      _expressionTab.Size = new Size(511, 458);
      _expressionTab.TabIndex = 0;
      _expressionTab.Text = "Expression";
      // 
      // _fromGroup
      // 
      _fromGroup.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      _fromGroup.Controls.Add(_fromStartPanel);
      _fromGroup.Controls.Add(_moveTypePanel);
      _fromGroup.Controls.Add(_fromEndPanel);
      _fromGroup.Controls.Add(_fromTypeCombo);
      _fromGroup.Controls.Add(_lblFromDataType);
      _fromGroup.Controls.Add(_fromConstantPanel);
      _fromGroup.Controls.Add(_shiftRotatePanel);
      _fromGroup.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _fromGroup.Location = new Point(13, 18);
      _fromGroup.Margin = new Padding(4, 4, 4, 4);
      _fromGroup.Name = "_fromGroup";
      _fromGroup.Padding = new Padding(4, 4, 4, 4);
      _fromGroup.Size = new Size(486, 213);
      _fromGroup.TabIndex = 0;
      _fromGroup.TabStop = false;
      _fromGroup.Text = "From";
      // 
      // _fromStartPanel
      // 
      _fromStartPanel.Controls.Add(_fromStartItemEntry);
      _fromStartPanel.Controls.Add(_lblFromStart);
      _fromStartPanel.Location = new Point(8, 70);
      _fromStartPanel.Margin = new Padding(4, 4, 4, 4);
      _fromStartPanel.Name = "_fromStartPanel";
      _fromStartPanel.Size = new Size(473, 68);
      _fromStartPanel.TabIndex = 14;
      // 
      // _fromStartItemEntry
      // 
      _fromStartItemEntry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _fromStartItemEntry.HideIcon = false;
      _fromStartItemEntry.Location = new Point(5, 26);
      _fromStartItemEntry.Margin = new Padding(0, 0, 0, 0);
      _fromStartItemEntry.MaximumSize = new Size(533, 53);
      _fromStartItemEntry.MinimumSize = new Size(177, 38);
      _fromStartItemEntry.Name = "_fromStartItemEntry";
      _fromStartItemEntry.ShowArrayIndex = true;
      _fromStartItemEntry.ShowField = true;
      _fromStartItemEntry.ShowIcon = false;
      _fromStartItemEntry.ShowReadOnly = true;
      _fromStartItemEntry.ShowStringIndex = false;
      _fromStartItemEntry.Size = new Size(433, 38);
      _fromStartItemEntry.TabIndex = 5;
      _fromStartItemEntry.WidthOfConstant = 0;
      // 
      // _lblFromStart
      // 
      _lblFromStart.AutoSize = true;
      _lblFromStart.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _lblFromStart.Location = new Point(5, 5);
      _lblFromStart.Margin = new Padding(4, 0, 4, 0);
      _lblFromStart.Name = "_lblFromStart";
      _lblFromStart.Size = new Size(125, 18);
      _lblFromStart.TabIndex = 1;
      _lblFromStart.Text = "Starting Data Item";
      // 
      // _moveTypePanel
      // 
      _moveTypePanel.Controls.Add(_shiftRadioButton);
      _moveTypePanel.Controls.Add(_moveRadioButton);
      _moveTypePanel.Controls.Add(_rotateRadioButton);
      _moveTypePanel.Location = new Point(159, 38);
      _moveTypePanel.Margin = new Padding(4, 4, 4, 4);
      _moveTypePanel.Name = "_moveTypePanel";
      _moveTypePanel.Size = new Size(264, 28);
      _moveTypePanel.TabIndex = 13;
      // 
      // _shiftRadioButton
      // 
      _shiftRadioButton.AutoSize = true;
      _shiftRadioButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _shiftRadioButton.Location = new Point(85, 4);
      _shiftRadioButton.Margin = new Padding(4, 4, 4, 4);
      _shiftRadioButton.Name = "_shiftRadioButton";
      _shiftRadioButton.Size = new Size(58, 22);
      _shiftRadioButton.TabIndex = 8;
      _shiftRadioButton.Tag = "Shift";
      _shiftRadioButton.Text = "Shift";
      _shiftRadioButton.UseVisualStyleBackColor = true;
      _shiftRadioButton.CheckedChanged += MoveType_Changed;
      // 
      // _moveRadioButton
      // 
      _moveRadioButton.AutoSize = true;
      _moveRadioButton.Checked = true;
      _moveRadioButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _moveRadioButton.Location = new Point(4, 4);
      _moveRadioButton.Margin = new Padding(4, 4, 4, 4);
      _moveRadioButton.Name = "_moveRadioButton";
      _moveRadioButton.Size = new Size(66, 22);
      _moveRadioButton.TabIndex = 7;
      _moveRadioButton.TabStop = true;
      _moveRadioButton.Tag = "Move";
      _moveRadioButton.Text = "Move";
			_moveRadioButton.UseVisualStyleBackColor = true;
      _moveRadioButton.CheckedChanged += MoveType_Changed;
      // 
      // _rotateRadioButton
      // 
      _rotateRadioButton.AutoSize = true;
      _rotateRadioButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _rotateRadioButton.Location = new Point(161, 4);
      _rotateRadioButton.Margin = new Padding(4, 4, 4, 4);
      _rotateRadioButton.Name = "_rotateRadioButton";
      _rotateRadioButton.Size = new Size(73, 22);
      _rotateRadioButton.TabIndex = 9;
      _rotateRadioButton.Tag = "Rotate";
      _rotateRadioButton.Text = "Rotate";
      _rotateRadioButton.UseVisualStyleBackColor = true;
      _rotateRadioButton.CheckedChanged += MoveType_Changed;
      // 
      // _fromEndPanel
      // 
      _fromEndPanel.Controls.Add(_fromEndClearButton);
      _fromEndPanel.Controls.Add(_lblFromEnd);
      _fromEndPanel.Controls.Add(_fromEndDataItemEntry);
      _fromEndPanel.Location = new Point(8, 140);
      _fromEndPanel.Margin = new Padding(0, 0, 0, 0);
      _fromEndPanel.Name = "_fromEndPanel";
      _fromEndPanel.Size = new Size(473, 68);
      _fromEndPanel.TabIndex = 12;
      // 
      // _fromEndClearButton
      // 
      _fromEndClearButton.BackColor = Color.Transparent;
      _fromEndClearButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      _fromEndClearButton.ForeColor = Color.Red;
      _fromEndClearButton.Location = new Point(441, 26);
      _fromEndClearButton.Margin = new Padding(4, 4, 4, 4);
      _fromEndClearButton.Name = "_fromEndClearButton";
      _fromEndClearButton.Size = new Size(27, 25);
      _fromEndClearButton.TabIndex = 12;
      _fromEndClearButton.Text = "X";
      _fromEndClearButton.UseVisualStyleBackColor = false;
      _fromEndClearButton.Click += FromEndClearButton_Click;
      // 
      // _lblFromEnd
      // 
      _lblFromEnd.AutoSize = true;
      _lblFromEnd.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _lblFromEnd.Location = new Point(5, 5);
      _lblFromEnd.Margin = new Padding(0, 0, 0, 0);
      _lblFromEnd.Name = "_lblFromEnd";
      _lblFromEnd.Size = new Size(120, 18);
      _lblFromEnd.TabIndex = 2;
      _lblFromEnd.Text = "Ending Data Item";
      // 
      // _fromEndDataItemEntry
      // 
      _fromEndDataItemEntry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _fromEndDataItemEntry.HideIcon = false;
      _fromEndDataItemEntry.Location = new Point(5, 26);
      _fromEndDataItemEntry.Margin = new Padding(0, 0, 0, 0);
      _fromEndDataItemEntry.MaximumSize = new Size(533, 53);
      _fromEndDataItemEntry.MinimumSize = new Size(177, 38);
      _fromEndDataItemEntry.Name = "_fromEndDataItemEntry";
      _fromEndDataItemEntry.ShowArrayIndex = false;
      _fromEndDataItemEntry.ShowField = false;
      _fromEndDataItemEntry.ShowIcon = false;
      _fromEndDataItemEntry.ShowReadOnly = true;
      _fromEndDataItemEntry.ShowStringIndex = false;
      _fromEndDataItemEntry.Size = new Size(433, 38);
      _fromEndDataItemEntry.TabIndex = 3;
      _fromEndDataItemEntry.WidthOfConstant = 0;
      // 
      // _fromTypeCombo
      // 
      _fromTypeCombo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _fromTypeCombo.FormattingEnabled = true;
      _fromTypeCombo.Location = new Point(15, 40);
      _fromTypeCombo.Margin = new Padding(4, 4, 4, 4);
      _fromTypeCombo.Name = "_fromTypeCombo";
      _fromTypeCombo.Size = new Size(132, 26);
      _fromTypeCombo.Sorted = true;
      _fromTypeCombo.TabIndex = 10;
      _fromTypeCombo.DropDown += FromTypeCombo_DropDown;
      _fromTypeCombo.SelectedIndexChanged += FromTypeCombo_SelectedIndexChanged;
      // 
      // _lblFromDataType
      // 
      _lblFromDataType.AutoSize = true;
      _lblFromDataType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _lblFromDataType.Location = new Point(10, 20);
      _lblFromDataType.Margin = new Padding(4, 0, 4, 0);
      _lblFromDataType.Name = "_lblFromDataType";
      _lblFromDataType.Size = new Size(75, 18);
      _lblFromDataType.TabIndex = 0;
      _lblFromDataType.Text = "Data Type";
      // 
      // _fromConstantPanel
      // 
      _fromConstantPanel.Controls.Add(_constEntry);
      _fromConstantPanel.Controls.Add(_lblConstant);
      _fromConstantPanel.Location = new Point(360, 15);
      _fromConstantPanel.Margin = new Padding(4, 4, 4, 4);
      _fromConstantPanel.Name = "_fromConstantPanel";
      _fromConstantPanel.Size = new Size(285, 62);
      _fromConstantPanel.TabIndex = 15;
      // 
      // _constEntry
      // 
      _constEntry.AllowControlCharacters = false;
      _constEntry.AllowHex = false;
      _constEntry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _constEntry.Location = new Point(9, 26);
      _constEntry.Margin = new Padding(4, 2, 4, 2);
      _constEntry.Name = "_constEntry";
      _constEntry.ShowAsciiButton = false;
      _constEntry.Size = new Size(267, 25);
      _constEntry.TabIndex = 0;
      // 
      // _lblConstant
      // 
      _lblConstant.AutoSize = true;
      _lblConstant.Location = new Point(5, 5);
      _lblConstant.Margin = new Padding(4, 0, 4, 0);
      _lblConstant.Name = "_lblConstant";
      _lblConstant.Size = new Size(68, 18);
      _lblConstant.TabIndex = 1;
      _lblConstant.Text = "Constant";
      // 
      // _shiftRotatePanel
      // 
      _shiftRotatePanel.Controls.Add(_lblAmount);
      _shiftRotatePanel.Controls.Add(_lblDirection);
      _shiftRotatePanel.Controls.Add(_upDnAmount);
      _shiftRotatePanel.Controls.Add(_rightRadioButton);
      _shiftRotatePanel.Controls.Add(_leftRadioButton);
      _shiftRotatePanel.Location = new Point(189, 20);
      _shiftRotatePanel.Margin = new Padding(4, 4, 4, 4);
      _shiftRotatePanel.Name = "_shiftRotatePanel";
      _shiftRotatePanel.Size = new Size(260, 62);
      _shiftRotatePanel.TabIndex = 11;
      // 
      // _lblAmount
      // 
      _lblAmount.AutoSize = true;
      _lblAmount.Location = new Point(160, 5);
      _lblAmount.Margin = new Padding(4, 0, 4, 0);
      _lblAmount.Name = "_lblAmount";
      _lblAmount.Size = new Size(63, 18);
      _lblAmount.TabIndex = 4;
      _lblAmount.Text = "Amount:";
      // 
      // _lblDirection
      // 
      _lblDirection.AutoSize = true;
      _lblDirection.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _lblDirection.Location = new Point(5, 5);
      _lblDirection.Margin = new Padding(4, 0, 4, 0);
      _lblDirection.Name = "_lblDirection";
      _lblDirection.Size = new Size(71, 18);
      _lblDirection.TabIndex = 3;
      _lblDirection.Text = "Direction:";
      // 
      // _upDnAmount
      // 
      _upDnAmount.Location = new Point(160, 26);
      _upDnAmount.Margin = new Padding(4, 4, 4, 4);
      _upDnAmount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      _upDnAmount.Name = "_upDnAmount";
      _upDnAmount.Size = new Size(81, 24);
      _upDnAmount.TabIndex = 2;
      _upDnAmount.ValueChanged += AmountUpDownValue_Changed;
      // 
      // _rightRadioButton
      // 
      _rightRadioButton.AutoSize = true;
      _rightRadioButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _rightRadioButton.Location = new Point(80, 26);
      _rightRadioButton.Margin = new Padding(4, 4, 4, 4);
      _rightRadioButton.Name = "_rightRadioButton";
      _rightRadioButton.Size = new Size(63, 22);
      _rightRadioButton.TabIndex = 1;
      _rightRadioButton.TabStop = true;
      _rightRadioButton.Tag = "Right";
      _rightRadioButton.Text = "Right";
      _rightRadioButton.UseVisualStyleBackColor = true;
      _rightRadioButton.CheckedChanged += Direction_Changed;
      // 
      // _leftRadioButton
      // 
      _leftRadioButton.AutoSize = true;
      _leftRadioButton.Checked = true;
      _leftRadioButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _leftRadioButton.Location = new Point(15, 26);
      _leftRadioButton.Margin = new Padding(4, 4, 4, 4);
      _leftRadioButton.Name = "_leftRadioButton";
      _leftRadioButton.Size = new Size(53, 22);
      _leftRadioButton.TabIndex = 0;
      _leftRadioButton.TabStop = true;
      _leftRadioButton.Tag = "Left";
      _leftRadioButton.Text = "Left";
      _leftRadioButton.UseVisualStyleBackColor = true;
      _leftRadioButton.CheckedChanged += Direction_Changed;
      // 
      // _toGroup
      // 
      _toGroup.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      _toGroup.Controls.Add(panel2);
      _toGroup.Controls.Add(panel1);
      _toGroup.Controls.Add(_toTypeCombo);
      _toGroup.Controls.Add(_lblToDataType);
      _toGroup.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _toGroup.Location = new Point(13, 239);
      _toGroup.Margin = new Padding(4, 4, 4, 4);
      _toGroup.Name = "_toGroup";
      _toGroup.Padding = new Padding(4, 4, 4, 4);
      _toGroup.Size = new Size(486, 214);
      _toGroup.TabIndex = 11;
      _toGroup.TabStop = false;
      _toGroup.Text = "To";
      // 
      // panel2
      // 
      panel2.Controls.Add(_lblToEnd);
      panel2.Controls.Add(_toEndDataItemEntry);
      panel2.Controls.Add(_toEndClearButton);
      panel2.Location = new Point(8, 140);
      panel2.Margin = new Padding(4, 4, 4, 4);
      panel2.Name = "panel2";
      panel2.Size = new Size(473, 68);
      panel2.TabIndex = 13;
      // 
      // _lblToEnd
      // 
      _lblToEnd.AutoSize = true;
      _lblToEnd.Location = new Point(5, 5);
      _lblToEnd.Margin = new Padding(4, 0, 4, 0);
      _lblToEnd.Name = "_lblToEnd";
      _lblToEnd.Size = new Size(120, 18);
      _lblToEnd.TabIndex = 2;
      _lblToEnd.Text = "Ending Data Item";
      // 
      // _toEndDataItemEntry
      // 
      _toEndDataItemEntry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _toEndDataItemEntry.HideIcon = false;
      _toEndDataItemEntry.Location = new Point(5, 26);
      _toEndDataItemEntry.Margin = new Padding(0, 0, 0, 0);
      _toEndDataItemEntry.MaximumSize = new Size(533, 53);
      _toEndDataItemEntry.MinimumSize = new Size(177, 38);
      _toEndDataItemEntry.Name = "_toEndDataItemEntry";
      _toEndDataItemEntry.ShowArrayIndex = false;
      _toEndDataItemEntry.ShowField = false;
      _toEndDataItemEntry.ShowIcon = false;
      _toEndDataItemEntry.ShowReadOnly = true;
      _toEndDataItemEntry.ShowStringIndex = false;
      _toEndDataItemEntry.Size = new Size(433, 38);
      _toEndDataItemEntry.TabIndex = 3;
      _toEndDataItemEntry.WidthOfConstant = 0;
      // 
      // _toEndClearButton
      // 
      _toEndClearButton.BackColor = Color.Transparent;
      _toEndClearButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      _toEndClearButton.ForeColor = Color.Red;
      _toEndClearButton.Location = new Point(441, 26);
      _toEndClearButton.Margin = new Padding(4, 4, 4, 4);
      _toEndClearButton.Name = "_toEndClearButton";
      _toEndClearButton.Size = new Size(27, 25);
      _toEndClearButton.TabIndex = 11;
      _toEndClearButton.Text = "X";
      _toEndClearButton.UseVisualStyleBackColor = false;
      _toEndClearButton.Click += ToEndClearButton_Click;
      // 
      // panel1
      // 
      panel1.Controls.Add(_lblToStart);
      panel1.Controls.Add(_toStartDataItemEntry);
      panel1.Location = new Point(8, 70);
      panel1.Margin = new Padding(4, 4, 4, 4);
      panel1.Name = "panel1";
      panel1.Size = new Size(473, 68);
      panel1.TabIndex = 12;
      // 
      // _lblToStart
      // 
      _lblToStart.AutoSize = true;
      _lblToStart.Location = new Point(5, 5);
      _lblToStart.Margin = new Padding(4, 0, 4, 0);
      _lblToStart.Name = "_lblToStart";
      _lblToStart.Size = new Size(125, 18);
      _lblToStart.TabIndex = 1;
      _lblToStart.Text = "Starting Data Item";
      // 
      // _toStartDataItemEntry
      // 
      _toStartDataItemEntry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _toStartDataItemEntry.HideIcon = false;
      _toStartDataItemEntry.Location = new Point(5, 26);
      _toStartDataItemEntry.Margin = new Padding(0, 0, 0, 0);
      _toStartDataItemEntry.MaximumSize = new Size(533, 53);
      _toStartDataItemEntry.MinimumSize = new Size(177, 38);
      _toStartDataItemEntry.Name = "_toStartDataItemEntry";
      _toStartDataItemEntry.ShowArrayIndex = false;
      _toStartDataItemEntry.ShowField = false;
      _toStartDataItemEntry.ShowIcon = false;
      _toStartDataItemEntry.ShowReadOnly = true;
      _toStartDataItemEntry.ShowStringIndex = false;
      _toStartDataItemEntry.Size = new Size(433, 38);
      _toStartDataItemEntry.TabIndex = 5;
      _toStartDataItemEntry.WidthOfConstant = 0;
      // 
      // _toTypeCombo
      // 
      _toTypeCombo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _toTypeCombo.FormattingEnabled = true;
      _toTypeCombo.Location = new Point(15, 40);
      _toTypeCombo.Margin = new Padding(4, 4, 4, 4);
      _toTypeCombo.Name = "_toTypeCombo";
      _toTypeCombo.Size = new Size(132, 26);
      _toTypeCombo.TabIndex = 10;
      _toTypeCombo.DropDown += ToTypeCombo_DropDown;
      _toTypeCombo.SelectedIndexChanged += ToTypeCombo_SelectedIndexChanged;
      // 
      // _lblToDataType
      // 
      _lblToDataType.AutoSize = true;
      _lblToDataType.Location = new Point(10, 20);
      _lblToDataType.Margin = new Padding(4, 0, 4, 0);
      _lblToDataType.Name = "_lblToDataType";
      _lblToDataType.Size = new Size(75, 18);
      _lblToDataType.TabIndex = 0;
      _lblToDataType.Text = "Data Type";
      // 
      // _propertiesTab
      // 
      _propertiesTab.Controls.Add(PropertiesControl);
      _propertiesTab.Location = new Point(4, 27);
      _propertiesTab.Margin = new Padding(4, 4, 4, 4);
      _propertiesTab.Name = "_propertiesTab";
      _propertiesTab.Padding = new Padding(4, 4, 4, 4);
      _propertiesTab.Size = new Size(508, 459);
      _propertiesTab.TabIndex = 1;
      _propertiesTab.Text = "Properties";
      _propertiesTab.UseVisualStyleBackColor = true;
      // 
      // PropertiesControl
      // 
      PropertiesControl.BackColor = SystemColors.Control;
      PropertiesControl.Dock = DockStyle.Fill;
      PropertiesControl.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      PropertiesControl.Location = new Point(4, 4);
      PropertiesControl.Margin = new Padding(4, 4, 4, 4);
      PropertiesControl.Name = "PropertiesControl";
      PropertiesControl.Size = new Size(500, 451);
      PropertiesControl.TabIndex = 0;
      // 
      // _lblMoveType
      // 
      _lblMoveType.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      _lblMoveType.AutoSize = true;
      _lblMoveType.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _lblMoveType.Location = new Point(13, 506);
      _lblMoveType.Margin = new Padding(4, 0, 4, 0);
      _lblMoveType.Name = "_lblMoveType";
      _lblMoveType.Size = new Size(46, 18);
      _lblMoveType.TabIndex = 12;
      _lblMoveType.Text = "label1";
      _lblMoveType.Visible = false;
      // 
      // _okButton
      // 
      _okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      _okButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _okButton.Location = new Point(203, 502);
      _okButton.Margin = new Padding(4, 4, 4, 4);
      _okButton.Name = "_okButton";
      _okButton.Size = new Size(100, 28);
      _okButton.TabIndex = 1;
      _okButton.Text = "OK";
      _okButton.UseVisualStyleBackColor = true;
      _okButton.Click += OKButton_Click;
      // 
      // _cancelButton
      // 
      _cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      _cancelButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _cancelButton.Location = new Point(311, 502);
      _cancelButton.Margin = new Padding(4, 4, 4, 4);
      _cancelButton.Name = "_cancelButton";
      _cancelButton.Size = new Size(100, 28);
      _cancelButton.TabIndex = 2;
      _cancelButton.Text = "Cancel";
      _cancelButton.UseVisualStyleBackColor = true;
      _cancelButton.Click += CancelButton_Click;
      // 
      // _helpButton
      // 
      _helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      _helpButton.Enabled = false;
      _helpButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _helpButton.Location = new Point(419, 502);
      _helpButton.Margin = new Padding(4, 4, 4, 4);
      _helpButton.Name = "_helpButton";
      _helpButton.Size = new Size(100, 28);
      _helpButton.TabIndex = 3;
      _helpButton.Text = "Help";
      _helpButton.UseVisualStyleBackColor = true;
      _helpButton.Click += HelpButton_Click;
      // 
      // DlgMoveBlock
      // 
      AutoScaleDimensions = new SizeF(9F, 18F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(532, 543);
      Controls.Add(_lblMoveType);
      Controls.Add(_helpButton);
      Controls.Add(_cancelButton);
      Controls.Add(_okButton);
      Controls.Add(_tabControl);
      Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      Margin = new Padding(4, 4, 4, 4);
      Name = "DlgMoveBlock";
      Text = "Move Block";
      _tabControl.ResumeLayout(false);
      _expressionTab.ResumeLayout(false);
      _fromGroup.ResumeLayout(false);
      _fromGroup.PerformLayout();
      _fromStartPanel.ResumeLayout(false);
      _fromStartPanel.PerformLayout();
      _moveTypePanel.ResumeLayout(false);
      _moveTypePanel.PerformLayout();
      _fromEndPanel.ResumeLayout(false);
      _fromEndPanel.PerformLayout();
      _fromConstantPanel.ResumeLayout(false);
      _fromConstantPanel.PerformLayout();
      _shiftRotatePanel.ResumeLayout(false);
      _shiftRotatePanel.PerformLayout();
      ((ISupportInitialize)(_upDnAmount)).EndInit();
      _toGroup.ResumeLayout(false);
      _toGroup.PerformLayout();
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      _propertiesTab.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion
  }
}
