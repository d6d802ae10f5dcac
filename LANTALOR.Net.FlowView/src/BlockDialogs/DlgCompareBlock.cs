/*
 * Edits a compare block's condition, which is two operands and an operator, on a copy of its
 * expression parsed from the block's stored string. The Operand1, Operand2 and Operator properties
 * read and write that copy, and every handler goes through them. InitializeExpression fills the
 * combos and entries while _initializing is set, so the change handlers ignore those settings.
 * After that, picking operand 1's type rebuilds the operator list and clears both operands. The
 * list of types offered for operand 2 comes from CCompareExpression.Rules for operand 1's type. OK
 * validates the copy and hands its string back to the block to reparse; Cancel only restores the
 * properties snapshot taken in the constructor.
 */
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Edits a compare block through a private copy of its expression. The block's expression is
    /// written back only when OK passes validation.
    /// </summary>
    public class DlgCompareBlock : DlgBlockEditBase
    {
        /// <summary>
        /// Used as ItemEntry1's item filter after a type change; InitializeExpression passes
        /// DataItemFilter.All directly, so both paths apply the same filter.
        /// </summary>
        private const DataItemFilter AllowedArrayTypes = DataItemFilter.All;

        private readonly CCompareBlock _block;
        private readonly CCompareExpression _expression;
        /// <summary>
        /// Taken from the block's flowchart and passed to every ItemEntry Setup call.
        /// </summary>
        private readonly int _chartID;
        /// <summary>
        /// True only while InitializeExpression runs; the selection and operand handlers return at
        /// once while it is set.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// These hold the type chosen in each type combo, or the type derived from the parsed
        /// operand at load. _operand1Type picks the Rules entry for operand 2's list and decides
        /// whether Instr is offered.
        /// </summary>
        private DataItemType _operand1Type, _operand2Type;

        public DlgCompareBlock(CBlockBase block, EditDialogTab tab)
        {
            // Called before InitializeComponent creates the two DataItemEntry controls.
            DataItemEntry.SetDataWorksRef(block.DataWorks);
            InitializeComponent();
            _chartID = block.Flowchart.OID.ChartID;

            _block = block as CCompareBlock;
            Debug.Assert(_block != null);

            // Don't operate directly on the block's expression
            _expression = new CCompareExpression(_block);
            // The copy is parsed from the stored string, so Cancel leaves the block's expression
            // untouched.
            _expression.ParseIntoExpression(_block.ExpressionString);

            // InitializeUI moves ConstEntry2 into place and attaches the operand handlers before
            // InitializeExpression sets any values; _initializing keeps those handlers from acting
            // during the load.
            InitializeUI();               
            InitializeExpression();

            // Snapshot taken before PropertiesControl can change anything, so BtnCancel_Click can
            // restore it.
            SaveProperties(_block);
            PropertiesControl.Initialize(_block);
            // The EditDialogTab value is used directly as the page index, so its values must
            // follow the tab order: Expression is 0 and Properties is 1.
            TabControl.SelectedIndex = (int)tab;
        }

        #region Initialization

        private void InitializeUI()
        {
            // ItemEntry2 and ConstEntry2 share one spot, and operand 2's type decides which one is
            // visible.
            ConstEntry2.Location = ItemEntry2.Location;
            ItemEntry1.ItemChanged_Event += Operand1Changed;
            ItemEntry2.ItemChanged_Event += Operand2Changed;
            ConstEntry2.ConstChanged_Event += Operand2Changed;
        }

        private void InitializeExpression()
        {
            // Blocks the change handlers while indices are set in code; otherwise they would null
            // the operands just parsed.
            _initializing = true;

            // TypeCombo1 is filled only here, so its list stays fixed for the life of the dialog.
            FillType1Combo();
            // Runs before _operand1Type is assigned, so Instr is offered only if the parsed
            // Operand1 has a String or Enum root type.
            FillOperatorCombo();

            // An operand whose item was deleted opens the dialog as a new compare.
            if (_expression.IsEmpty() || Operand1.IsEmpty || Operand2.IsEmpty)
            {
                // Checking the box here also sets CaseSensitive on the copy through
                // ckbCaseSensitive_CheckedChanged, which has no _initializing guard.
                ckbCaseSensitive.Checked = true;

                // Default
                TypeCombo1.SelectedIndex = -1;
                // This clears the index 0 that FillOperatorCombo set, so no operator is shown
                // until a type is picked; the handler is muted, so Operator keeps whatever the
                // parse gave it.
                OperatorCombo.SelectedIndex = -1;
                // The rest of operand 1 and all of operand 2 stay disabled.
                // TypeCombo1_SelectedIndexChanged later enables ItemEntry1, and Operand1Changed
                // enables TypeCombo2.
                ItemEntry1.Enabled = false;
                TypeCombo2.Enabled = false;                
                ItemEntry2.Enabled = false;
                lblArrayType1.Visible = false;
                lblArrayType2.Visible = false;
            }
            else
            {
                // The setter raises ckbCaseSensitive_CheckedChanged, which writes the same value
                // back to the copy.
                ckbCaseSensitive.Checked = _expression.CaseSensitive;

                #region Operand 1

                // FillType1Combo leaves out Array and Field, and Rules has no Param or Local, so
                // such operands are shown under their root type.
                _operand1Type = Operand1.BaseType;
                if (Operand1.IsLocalOrParam ||
                    Operand1.BaseType == DataItemType.Array ||
                    Operand1.BaseType == DataItemType.StructField ||
                    Operand1.BaseType == DataItemType.FixedIndex)
                    _operand1Type = Operand1.RootType;

                // Keeping _lastType1Index in step stops a later reselection of the same entry from
                // clearing the operands.
                _lastType1Index = TypeCombo1.FindString(k.DIType2Text[_operand1Type]);
                // FindString returns -1 when no entry starts with the text, and that leaves
                // TypeCombo1 with no selection.
                TypeCombo1.SelectedIndex = _lastType1Index;
                ItemEntry1.Enabled = true;
                // Setup gets the parsed item rather than just its type, so the entry opens showing
                // the stored operand.
                ItemEntry1.Setup(Operand1, k.DIType2EntryMap[_operand1Type],
                    _chartID, DataItemFilter.All,
                    FieldFilter.NonArray);
                // Only the text is set here, so for a non-array operand the label keeps its
                // designer visibility but is empty.
                lblArrayType1.Text = Operand1.IsArrayEx ? $"{Operand1.RootType}" : "";                

                #endregion

                #region Operator

                // Relies on the combo order matching _operator2Index. Instr (6) exists only if
                // FillOperatorCombo added it above.
                OperatorCombo.SelectedIndex = _operator2Index[Operator];

                #endregion

                #region Operand 2

                // Unlike operand 1, only Local and Param operands switch to their root type;
                // Array, StructField and FixedIndex keep their base type and reach ItemEntry2
                // through the switch below.
                _operand2Type = Operand2.BaseType;
                if (Operand2.IsLocalOrParam)
                    _operand2Type = Operand2.RootType;
                    

                TypeCombo2.Enabled = true;
                // Its SelectedIndex = 0 is ignored here and replaced two lines down.
                FillTypeCombo2();
                // FindString works the same way here: if no entry starts with the type's text, the
                // index is -1 and no type is selected.
                _lastType2Index = TypeCombo2.FindString(k.DIType2Text[_operand2Type]);
                TypeCombo2.SelectedIndex = _lastType2Index;
                lblArrayType2.Text = Operand2.IsArrayEx ? $"{Operand2.RootType}" : "";
                lblArrayType2.Visible = Operand2.IsArrayEx;

                // Every type except Constant and DateTime goes through ItemEntry2.
                switch (_operand2Type)
                {
                    case DataItemType.Null:
                    case DataItemType.Array:
                    case DataItemType.StructField:
                    case DataItemType.FixedIndex:
                    default:
                    {
                        ItemEntry2.Visible = true;
                        ItemEntry2.Enabled = true;
                        ConstEntry2.Visible = false;

                        ItemEntry2.Visible = true;
                        // A string operand 1 limits operand 2 to the listed sources. Any other
                        // operand 1 allows non-string items only.
                        DataItemFilter filter = Operand1.IsString ? DataItemFilter.Constant |
                            DataItemFilter.CurrentDate | DataItemFilter.CurrentTime | DataItemFilter.Local |
                            DataItemFilter.Param |
                            DataItemFilter.Array : DataItemFilter.All & ~DataItemFilter.String;
                        // The stored item is passed in so the entry shows the existing operand 2.
                        ItemEntry2.Setup(Operand2, k.DIType2EntryMap[_operand2Type],
                            _chartID, filter, FieldFilter.NonArray);
                            
                        break;
                    }
                    case DataItemType.Constant:
                    case DataItemType.CurrentDateTime:
                    {
                        ItemEntry2.Visible = false;
                        ConstEntry2.Visible = true;
                        // Constant and DateTime operands must have been parsed as CConstItemRef
                        // for this cast.
                        Debug.Assert(_expression.Operand2 is CConstItemRef);
                        // Passing the parsed constant lets ConstEntry2 show its stored value
                        // rather than a fresh one.
                        ConstEntry2.Setup((CConstItemRef)_expression.Operand2);
                        break;
                    }
                }
                #endregion
            }
            
            // From here on, changes the user makes reach the handlers and edit the copy.
            _initializing = false;
        }

        #endregion

        #region Button Clicks

        /// <summary>
        /// The copy is checked, but the message is read from the block's ErrorQueue.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open and only the first queued error is shown.
            if (!_expression.Validate(ValidateMode.Verify))
            {
                var dialog = new Common_Controls.ShowValidationMessage(k.BlockTitle[_block.Type],
                    _block.ErrorQueue.Dequeue());
                dialog.ShowDialog();
            }
            else
            {
                // The block reparses its own string rather than taking the copy, so its state
                // comes only from what was stored.
                _block.ExpressionString = _expression.GetExpressionString();
                _block.ParseExpressionString();
                // This runs after the reparse, so the block's text reflects the newly stored
                // expression.
                _block.UpdateBlockText();
                
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// The restore uses the snapshot that SaveProperties took in the constructor.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only the properties need restoring, because the expression copy is simply dropped.
            RestoreProperties(_block);

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// btnHelp is disabled in InitializeComponent, so this empty handler is not reached.
        /// </summary>
        private void BtnHelp_Click(object sender, EventArgs e) {}

        #endregion

        #region Operand 1

        /// <summary>
        /// Counter and Register are listed only when the project settings enable them.
        /// </summary>
        private void FillType1Combo()
        {
            var list = new List<DataItemType>();

            foreach (DataItemType type in CCompareExpression.Rules.Keys)
            {
                // These two types are reachable for operand 1 only through their root type; see
                // InitializeExpression.
                if (type == DataItemType.Array || type == DataItemType.StructField)
                    continue;

                list.Add(type);
            }
            
            if (!App.ProjInfo.Settings.CountersEnabled)
                list.Remove(DataItemType.Counter);
            if (!App.ProjInfo.Settings.RegistersEnabled)
                list.Remove(DataItemType.Register);

            // TypeCombo1.Sorted is true, so the combo orders its entries by text anyway. That is
            // why the code maps between entries and types by text, through FindString and
            // Text2DIType, and not by position.
            list.Sort();

            foreach (var type in list)
                TypeCombo1.Items.Add(k.DIType2Text[type]);

            // This runs inside InitializeExpression, so the handler ignores it.
            TypeCombo1.SelectedIndex = -1;
        }

        /// <summary>
        /// A start value of -1 means the first real pick always differs from it and is acted on.
        /// </summary>
        private int _lastType1Index = -1;
        private void TypeCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;

            // Reselecting the current type is a no-op, so the operands survive.
            if (TypeCombo1.SelectedIndex == _lastType1Index)
                return;

            _lastType1Index = TypeCombo1.SelectedIndex;
            // Text2DIType must map back every text that DIType2Text produced for the combo.
            _operand1Type = k.Text2DIType[TypeCombo1.SelectedItem.ToString()];
            // Operand 2's allowed types depend on operand 1, so both are cleared and operand 2's
            // controls are reset.
            Operand1 = null;
            Operand2 = null;

            // Operand1 is null at this point, so only the new _operand1Type decides whether Instr
            // and the case checkbox are offered.
            FillOperatorCombo();
            // Outside initialization this raises OperatorCombo_SelectedIndexChanged, which sets
            // Operator to equality.
            OperatorCombo.SelectedIndex = 0;
            TypeCombo2.Items.Clear();
            TypeCombo2.Text = "";
            TypeCombo2.SelectedIndex = -1;
            // TypeCombo2 stays disabled until Operand1Changed receives a non-null item.
            TypeCombo2.Enabled = false;
            ItemEntry2.Clear();
            ItemEntry2.Enabled = false;
            ItemEntry1.Enabled = true;
            // Setup is given only the type, so the entry starts empty for the newly chosen type.
            ItemEntry1.Setup(_operand1Type, k.DIType2EntryMap[_operand1Type], _chartID,
                AllowedArrayTypes, FieldFilter.NonArray);

        }

        private CItemRef Operand1
        {
            get { return _expression.Operand1; }
            set { _expression.Operand1 = value; }
        }

        /// <summary>
        /// Attached to ItemEntry1.ItemChanged_Event in InitializeUI.
        /// </summary>
        private void Operand1Changed(object sender, CItemRef itemRef)
        {
            if (_initializing)
                return;

            Operand1 = itemRef;
            // Escape in the entry clears the item.
            if (Operand1 == null)
                return;

            // Can now compare anything against a struct
            if (Operand1.IsStruct & Operand1.FieldType == FieldType.None)
                Operand1.FieldType = FieldType.AllInt;

            // Operand 2's type can be picked only once operand 1 holds an item.
            TypeCombo2.Enabled = true;
            lblArrayType1.Text = Operand1.IsArrayEx ? $"{Operand1.RootType}" : "";
            lblArrayType1.Visible = Operand1.IsArrayEx;
        }

        #endregion

        #region Operator

        private MathOperator Operator
        {
            get { return _expression.Operator; }
            set { _expression.Operator = value; }
        }

        /// <summary>
        /// Order must match the OperatorCombo items and _operator2Index. Instr is always last, at
        /// 6.
        /// </summary>
        private readonly List<MathOperator> _index2Operator = new List<MathOperator>
        {
            MathOperator.equality, MathOperator.greaterThan, MathOperator.lessThan,
            MathOperator.inequality, MathOperator.gteq,
            MathOperator.lteq, MathOperator.find
        };

        /// <summary>
        /// This is the inverse of _index2Operator: gteq maps to 4, and _index2Operator[4] is gteq.
        /// The designer adds six items, for indices 0 to 5, and FillOperatorCombo adds Instr at 6.
        /// </summary>
        private readonly Dictionary<MathOperator, int> _operator2Index = new Dictionary<MathOperator, int>
        {
            { MathOperator.equality, 0 }, { MathOperator.greaterThan, 1},
            { MathOperator.lessThan, 2 }, { MathOperator.inequality, 3},
            { MathOperator.gteq, 4 }, { MathOperator.lteq, 5 },
            { MathOperator.find, 6 }
        };

        private void FillOperatorCombo()
        {
            // The check also looks at Operand1's root type, because during the load _operand1Type
            // is not yet set and the parsed operand decides.
            if (_operand1Type == DataItemType.String || _operand1Type == DataItemType.Enum ||
                (Operand1 != null && (Operand1.RootType == DataItemType.String ||
                Operand1.RootType == DataItemType.Enum)))
            {
                // Guards against adding Instr twice when the operand 1 type changes between two
                // text types.
                if (OperatorCombo.Items.IndexOf("Instr") < 0)
                    OperatorCombo.Items.Add("Instr");
                ckbCaseSensitive.Visible = true;
            }
            else
            {
                // ObjectCollection.Remove does nothing when Instr is not in the list, so this is
                // safe to repeat.
                OperatorCombo.Items.Remove("Instr");
                ckbCaseSensitive.Visible = false;
            }

            // Outside initialization this resets Operator to EqualTo.
            OperatorCombo.SelectedIndex = 0;
        }

        private void OperatorCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;

            // The combo index is mapped through _index2Operator, so Instr at 6 becomes
            // MathOperator.find.
            Operator = _index2Operator[OperatorCombo.SelectedIndex];
        }

        #endregion

        #region Operand 2

        /// <summary>
        /// A start value of -1 here works the same as _lastType1Index for TypeCombo2.
        /// </summary>
        private int _lastType2Index = -1;

        /// <summary>
        /// Refilled on every drop-down so the list follows the current operand 1 type.
        /// </summary>
        private void TypeCombo2_DropDown(object sender, EventArgs e)
        {
            // Because FillTypeCombo2 selects index 0, just opening the list can replace operand 2
            // before the user picks anything.
            FillTypeCombo2();
        }

        private void FillTypeCombo2()
        {
            TypeCombo2.Items.Clear();

            var list = new List<DataItemType>();
            // Rules holds the allowed filter bits for operand 1's type.
            uint filter = CCompareExpression.Rules[_operand1Type];
            uint bit = 0x01;
            // Walks set bits from the lowest. For example, 0x05 yields the types for 0x01 and 0x04
            // and stops once both are cleared. Every set bit needs a DIFilter2Type entry.
            while (filter != 0)
            {
                if ((filter & bit) != 0)
                {
                    list.Add(k.DIFilter2Type[bit]);
                    filter &= ~bit;
                }
                bit <<= 1;
            }

            if (!App.ProjInfo.Settings.CountersEnabled)
                list.Remove(DataItemType.Counter);
            if (!App.ProjInfo.Settings.RegistersEnabled)
                list.Remove(DataItemType.Register);

            // TypeCombo2.Sorted is also true, so this enum order does not decide the order shown.
            list.Sort();
            foreach (var type in list)
                TypeCombo2.Items.Add(k.DIType2Text[type]);

            // Outside initialization this runs TypeCombo2_SelectedIndexChanged. Unless
            // _lastType2Index is already 0, that clears Operand2 and switches to the first listed
            // type.
            TypeCombo2.SelectedIndex = 0;
    }

        private void TypeCombo2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;
            if (TypeCombo2.SelectedIndex == _lastType2Index)
                return;

            _lastType2Index = TypeCombo2.SelectedIndex;
            // The selected text is mapped back to a type, which then decides which entry control
            // is shown.
            _operand2Type = k.Text2DIType[(string)TypeCombo2.SelectedItem];
            // Item types leave Operand2 null until Operand2Changed supplies one.
            Operand2 = null;

            switch (_operand2Type)
            {
                case DataItemType.Null:
                case DataItemType.Array:
                case DataItemType.StructField:
                case DataItemType.FixedIndex:
                default:
                {
                    ItemEntry2.Visible = true;
                    ItemEntry2.Enabled = true;
                    ConstEntry2.Visible = false;

                    ItemEntry2.Visible = true;
                    DataItemFilter filter = Operand1.IsString ? DataItemFilter.Constant |
                        DataItemFilter.CurrentDate | DataItemFilter.CurrentTime | DataItemFilter.Local |
                        DataItemFilter.Param |
                        DataItemFilter.Array :
                        DataItemFilter.All & ~DataItemFilter.String;
                    ItemEntry2.Setup(_operand2Type, k.DIType2EntryMap[_operand2Type],
                        _chartID, filter, FieldFilter.NonArray);
                    break;
                }
                case DataItemType.Constant:
                case DataItemType.CurrentDateTime:
                {
                    ItemEntry2.Visible = false;
                    ConstEntry2.Visible = true;
                    // Setup is given only the type, so the constant entry starts fresh.
                    ConstEntry2.Setup(_operand2Type);
                    // A constant operand exists as soon as its entry is set up, so it is taken at
                    // once.
                    Operand2 = ConstEntry2.ItemRef;
                    break;
                }
            }
        }

        private CItemRef Operand2
        {
            get { return _expression.Operand2; }
            set { _expression.Operand2 = value; }
        }

        /// <summary>
        /// Shared by ItemEntry2 and ConstEntry2 through InitializeUI, so an edited constant also
        /// replaces Operand2 here.
        /// </summary>
        private void Operand2Changed(object sender, CItemRef itemRef)
        {
            if (_initializing)
                return;

            Operand2 = itemRef;
            // An empty item leaves Operand2 null and the array label unchanged.
            if (Operand2 == null)
                return;
            lblArrayType2.Text = Operand2.IsArrayEx ? $"{Operand2.RootType}" : "";
            lblArrayType2.Visible = Operand2.IsArrayEx;
        }

        #endregion

        // Stop going ding whenever the user presses a key
        private void Combo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Discards all typed keys, so the combos can only be changed by picking from the list.
            e.Handled = true;
        }

        /// <summary>
        /// Writes straight to the copy, so Cancel discards this setting too.
        /// </summary>
        private void ckbCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            _expression.CaseSensitive = ckbCaseSensitive.Checked;
        }

        #region Designer

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        private TabControl TabControl;
        private TabPage tabExpression;
        private TabPage tabProperties;
        private PropertiesControl PropertiesControl;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private GroupBox gbComparison;
        private GroupBox gbItem1;
        private Label lblType1;
        private ComboBox TypeCombo1;
        private GroupBox gbItem2;
        private Label lblType2;
        private ComboBox TypeCombo2;
        private CheckBox ckbCaseSensitive;
        private ComboBox OperatorCombo;
        private DataItemEntry ItemEntry1;
        private DataItemEntry ItemEntry2;
        private Common_Controls.ConstantEntry ConstEntry2;
        private Label lblArrayType1;
        private Label lblArrayType2;

        /// <summary>
        /// Only the components container is disposed here; the form's child controls are disposed
        /// by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. OperatorCombo gets its six fixed items, both
        /// type combos are Sorted, ckbCaseSensitive starts hidden and btnHelp starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            TabControl = new System.Windows.Forms.TabControl();
            tabExpression = new TabPage();
            gbItem2 = new GroupBox();
            lblArrayType2 = new Label();
            ConstEntry2 = new Common_Controls.ConstantEntry();
            ItemEntry2 = new DataItemEntry();
            lblType2 = new Label();
            TypeCombo2 = new ComboBox();
            gbComparison = new GroupBox();
            ckbCaseSensitive = new CheckBox();
            OperatorCombo = new ComboBox();
            gbItem1 = new GroupBox();
            lblArrayType1 = new Label();
            ItemEntry1 = new DataItemEntry();
            lblType1 = new Label();
            TypeCombo1 = new ComboBox();
            tabProperties = new TabPage();
            PropertiesControl = new BlockDialogs.PropertiesControl();
            btnOK = new Button();
            btnCancel = new Button();
            btnHelp = new Button();
            TabControl.SuspendLayout();
            tabExpression.SuspendLayout();
            gbItem2.SuspendLayout();
            gbComparison.SuspendLayout();
            gbItem1.SuspendLayout();
            tabProperties.SuspendLayout();
            SuspendLayout();

            // TabControl
            TabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TabControl.Controls.Add(tabExpression);
            TabControl.Controls.Add(tabProperties);
            TabControl.Location = new Point(0, 0);
            TabControl.Margin = new Padding(4);
            TabControl.Name = "TabControl";
            TabControl.SelectedIndex = 0;
            TabControl.Size = new Size(523, 542);
            TabControl.TabIndex = 0;

            // tabExpression
            tabExpression.BackColor = SystemColors.Control;
            tabExpression.Controls.Add(gbItem2);
            tabExpression.Controls.Add(gbComparison);
            tabExpression.Controls.Add(gbItem1);
            tabExpression.Location = new Point(4, 27);
            tabExpression.Margin = new Padding(0);
            tabExpression.Name = "tabExpression";
            tabExpression.Padding = new Padding(4);
            tabExpression.Size = new Size(515, 511);
            tabExpression.TabIndex = 0;
            tabExpression.Text = "Expression";

            // gbItem2
            gbItem2.Controls.Add(lblArrayType2);
            gbItem2.Controls.Add(ConstEntry2);
            gbItem2.Controls.Add(ItemEntry2);
            gbItem2.Controls.Add(lblType2);
            gbItem2.Controls.Add(TypeCombo2);
            gbItem2.Location = new Point(15, 340);
            gbItem2.Margin = new Padding(4);
            gbItem2.Name = "gbItem2";
            gbItem2.Padding = new Padding(4);
            gbItem2.Size = new Size(478, 146);
            gbItem2.TabIndex = 4;
            gbItem2.TabStop = false;
            gbItem2.Text = "Item 2";

            // lblArrayType2
            lblArrayType2.AutoSize = true;
            lblArrayType2.Location = new Point(225, 50);
            lblArrayType2.Name = "lblArrayType2";
            lblArrayType2.Size = new Size(46, 18);
            lblArrayType2.TabIndex = 5;
            lblArrayType2.Text = "label1";

            // ConstEntry2
            ConstEntry2.AllowControlCharacters = false;
            ConstEntry2.AllowHex = false;
            ConstEntry2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ConstEntry2.Location = new Point(228, 44);
            ConstEntry2.Margin = new Padding(4);
            ConstEntry2.Name = "ConstEntry2";
            ConstEntry2.ShowAsciiButton = false;
            ConstEntry2.Size = new Size(456, 35);
            ConstEntry2.TabIndex = 5;

            // ItemEntry2
            ItemEntry2.HideIcon = false;
            ItemEntry2.Location = new Point(15, 97);
            ItemEntry2.Margin = new Padding(0);
            ItemEntry2.MaximumSize = new Size(450, 48);
            ItemEntry2.MinimumSize = new Size(150, 35);
            ItemEntry2.Name = "ItemEntry2";
            ItemEntry2.ShowArrayIndex = true;
            ItemEntry2.ShowField = true;
            ItemEntry2.ShowIcon = false;
            ItemEntry2.ShowReadOnly = true;
            ItemEntry2.ShowStringIndex = false;
            ItemEntry2.Size = new Size(450, 35);
            ItemEntry2.TabIndex = 4;
            ItemEntry2.WidthOfConstant = 0;

            // lblType2
            lblType2.AutoSize = true;
            lblType2.Location = new Point(15, 22);
            lblType2.Margin = new Padding(4, 0, 4, 0);
            lblType2.Name = "lblType2";
            lblType2.Size = new Size(79, 18);
            lblType2.TabIndex = 2;
            lblType2.Text = "Data Type:";

            // TypeCombo2
            TypeCombo2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TypeCombo2.FormattingEnabled = true;
            TypeCombo2.Location = new Point(15, 44);
            TypeCombo2.Margin = new Padding(4);
            TypeCombo2.Name = "TypeCombo2";
            TypeCombo2.Size = new Size(184, 26);
            TypeCombo2.Sorted = true;
            TypeCombo2.TabIndex = 0;
            TypeCombo2.DropDown += TypeCombo2_DropDown;
            TypeCombo2.SelectedIndexChanged += TypeCombo2_SelectedIndexChanged;
            TypeCombo2.KeyPress += Combo_KeyPress;

            // gbComparison
            gbComparison.Controls.Add(ckbCaseSensitive);
            gbComparison.Controls.Add(OperatorCombo);
            gbComparison.Location = new Point(15, 204);
            gbComparison.Margin = new Padding(4);
            gbComparison.Name = "gbComparison";
            gbComparison.Padding = new Padding(4);
            gbComparison.Size = new Size(300, 108);
            gbComparison.TabIndex = 1;
            gbComparison.TabStop = false;
            gbComparison.Text = "Comparison Type";

            // ckbCaseSensitive
            ckbCaseSensitive.AutoSize = true;
            ckbCaseSensitive.Location = new Point(15, 66);
            ckbCaseSensitive.Margin = new Padding(4);
            ckbCaseSensitive.Name = "ckbCaseSensitive";
            ckbCaseSensitive.Size = new Size(128, 22);
            ckbCaseSensitive.TabIndex = 1;
            ckbCaseSensitive.Text = "Case Sensitive";
            ckbCaseSensitive.UseVisualStyleBackColor = true;
            ckbCaseSensitive.Visible = false;
            ckbCaseSensitive.CheckedChanged += ckbCaseSensitive_CheckedChanged;

            // OperatorCombo
            OperatorCombo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            OperatorCombo.FormattingEnabled = true;
            OperatorCombo.Items.AddRange(new object[]
            {
                " =  (Equal To)",
                " >  (Greater Than)",
                " <  (Less Than)",
                "<> (Not Equal To)",
                ">= (Greater Than or Equal)",
                "<= (Less Than or Equal)"
            });
            OperatorCombo.Location = new Point(15, 28);
            OperatorCombo.Margin = new Padding(4);
            OperatorCombo.Name = "OperatorCombo";
            OperatorCombo.Size = new Size(246, 26);
            OperatorCombo.TabIndex = 0;
            OperatorCombo.SelectedIndexChanged += OperatorCombo_SelectedIndexChanged;
            OperatorCombo.KeyPress += Combo_KeyPress;

            // gbItem1
            gbItem1.Controls.Add(lblArrayType1);
            gbItem1.Controls.Add(ItemEntry1);
            gbItem1.Controls.Add(lblType1);
            gbItem1.Controls.Add(TypeCombo1);
            gbItem1.Location = new Point(15, 20);
            gbItem1.Margin = new Padding(4);
            gbItem1.Name = "gbItem1";
            gbItem1.Padding = new Padding(4);
            gbItem1.Size = new Size(478, 152);
            gbItem1.TabIndex = 0;
            gbItem1.TabStop = false;
            gbItem1.Text = "Item 1";

            // lblArrayType1
            lblArrayType1.AutoSize = true;
            lblArrayType1.Location = new Point(209, 51);
            lblArrayType1.Name = "lblArrayType1";
            lblArrayType1.Size = new Size(46, 18);
            lblArrayType1.TabIndex = 4;
            lblArrayType1.Text = "label1";

            // ItemEntry1
            ItemEntry1.HideIcon = false;
            ItemEntry1.Location = new Point(15, 97);
            ItemEntry1.Margin = new Padding(0);
            ItemEntry1.MaximumSize = new Size(450, 48);
            ItemEntry1.MinimumSize = new Size(150, 35);
            ItemEntry1.Name = "ItemEntry1";
            ItemEntry1.ShowArrayIndex = true;
            ItemEntry1.ShowField = true;
            ItemEntry1.ShowIcon = false;
            ItemEntry1.ShowReadOnly = true;
            ItemEntry1.ShowStringIndex = false;
            ItemEntry1.Size = new Size(450, 35);
            ItemEntry1.TabIndex = 3;
            ItemEntry1.WidthOfConstant = 0;

            // lblType1
            lblType1.AutoSize = true;
            lblType1.Location = new Point(15, 22);
            lblType1.Margin = new Padding(4, 0, 4, 0);
            lblType1.Name = "lblType1";
            lblType1.Size = new Size(79, 18);
            lblType1.TabIndex = 2;
            lblType1.Text = "Data Type:";

            // TypeCombo1
            TypeCombo1.Cursor = Cursors.Default;
            TypeCombo1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TypeCombo1.FormattingEnabled = true;
            TypeCombo1.Location = new Point(15, 44);
            TypeCombo1.Margin = new Padding(4);
            TypeCombo1.Name = "TypeCombo1";
            TypeCombo1.Size = new Size(184, 26);
            TypeCombo1.Sorted = true;
            TypeCombo1.TabIndex = 0;
            TypeCombo1.SelectedIndexChanged += TypeCombo1_SelectedIndexChanged;
            TypeCombo1.KeyPress += Combo_KeyPress;

            // tabProperties
            tabProperties.Controls.Add(PropertiesControl);
            tabProperties.Location = new Point(4, 27);
            tabProperties.Margin = new Padding(4);
            tabProperties.Name = "tabProperties";
            tabProperties.Padding = new Padding(4);
            tabProperties.Size = new Size(515, 511);
            tabProperties.TabIndex = 1;
            tabProperties.Text = "Properties";
            tabProperties.UseVisualStyleBackColor = true;

            // PropertiesControl
            PropertiesControl.BackColor = SystemColors.Control;
            PropertiesControl.Dock = DockStyle.Fill;
            PropertiesControl.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            PropertiesControl.Location = new Point(4, 4);
            PropertiesControl.Margin = new Padding(6);
            PropertiesControl.Name = "PropertiesControl";
            PropertiesControl.Size = new Size(507, 503);
            PropertiesControl.TabIndex = 0;

            // btnOK
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(169, 557);
            btnOK.Margin = new Padding(4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(112, 32);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += BtnOK_Click;

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(290, 557);
            btnCancel.Margin = new Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(112, 32);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;

            // btnHelp
            btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnHelp.Enabled = false;
            btnHelp.Location = new Point(412, 557);
            btnHelp.Margin = new Padding(4);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new Size(112, 32);
            btnHelp.TabIndex = 3;
            btnHelp.Text = "Help";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += BtnHelp_Click;

            // DlgCompareBlock
            AutoScaleDimensions = new SizeF(9F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(542, 605);
            Controls.Add(btnHelp);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(TabControl);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4);
            MinimumSize = new Size(560, 652);
            Name = "DlgCompareBlock";
            Text = "Compare Block";
            TabControl.ResumeLayout(false);
            tabExpression.ResumeLayout(false);
            gbItem2.ResumeLayout(false);
            gbItem2.PerformLayout();
            gbComparison.ResumeLayout(false);
            gbComparison.PerformLayout();
            gbItem1.ResumeLayout(false);
            gbItem1.PerformLayout();
            tabProperties.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
