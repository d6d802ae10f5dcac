/*
 * Edits a reference to a data item or a constant in one text box, shown as a tagname with optional
 * "[array index]", "[string index]" and ".field" parts. Setup fills the box and the tagname
 * autocomplete list from the shared static CDataWorks, which SetDataWorksRef must provide first;
 * without it Load writes a warning into the box, and Setup, browsing and parsing return early. The
 * user types (KeyPress filters each key by the entry type), browses with a lookup dialog, or edits
 * an index or field in popup forms whose callbacks update ItemRef and redraw the text. Return or
 * Leave parse the text back into ItemRef through ProcessTextEntry and raise ItemChanged_Event;
 * _lastGoodText holds the last text built from a reference, so unchanged text is accepted without
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    public partial class DataItemEntry : UserControl
    {
        /// <summary>
        /// Shared by every instance of the control and set once through SetDataWorksRef. While it
        /// is null, Load shows a warning text, and Setup, BrowseButton_Click, ProcessTextEntry and
        /// IndexMenu_Click do nothing.
        /// </summary>
        private static CDataWorks _dataWorks = null;

        /// <summary>
        /// The current reference: a CDataItemRef or a CConstItemRef (see DataItemRef and
        /// ConstItemRef), or null after Clear, Escape or an empty lookup. Assigning it from outside
        /// does not redraw the text; RefreshText does that.
        /// </summary>
        public CItemRef ItemRef;
        /// <summary>
        /// Handed to the lookup dialog as SpecifiedOID when the browse button opens it.
        /// </summary>
        public COID PreSelectedOID;
        /// <summary>
        /// When set, the control is locked to this reference: browsing and double-click do nothing,
        /// keys are refused except inside the array index brackets, and the first click with no
        /// ItemRef loads it and draws its text.
        /// </summary>
        public CDataItemRef PreSelectedDataItemRef;
        /// <summary>
        /// Raised after a lookup selection (also with null), after a field is chosen, and when
        /// Return or Leave make ProcessTextEntry return true; Return on blank text also raises it
        /// with the current ItemRef.
        /// </summary>
        public event ItemChangedHandler ItemChanged_Event;
        public delegate void ItemChangedHandler(object sender, CItemRef itemRef);
        /// <summary>
        /// Called on every text change, including the ones FormatAndDisplayText and the field
        /// handlers make in code.
        /// </summary>
        public Action TextChangedEvent;

        public static void SetDataWorksRef(CDataWorks dataWorks)
        {
            _dataWorks = dataWorks;
        }

        /// <summary>
        /// Item type the control works with: it picks the autocomplete tagnames, filters the lookup
        /// dialog and the tagname search in ProcessTextEntry, and decides which index type applies.
        /// </summary>
        private DataItemType _diBaseType;
        /// <summary>
        /// Root type of the reference given to Setup; a Param or Local base type is replaced by it
        /// before the type-based Setup runs.
        /// </summary>
        private DataItemType _diRootType;
        /// <summary>
        /// Bit flags that choose how keys are filtered and how text is parsed. ProcessConstEntry
        /// clears TagOrDI from it once a number is taken, so later entries are numbers only.
        /// </summary>
        private DataEntryType _entryType;
        /// <summary>
        /// The open index popup, or null; IndexChanged_Callback closes it and clears this field.
        /// </summary>
        private IndexEntry _indexForm;
        /// <summary>
        /// Text last built from a reference. ProcessTextEntry returns true without parsing while
        /// the box still holds it; Escape sets it to null so the next Return or Leave parses again.
        /// </summary>
        private string _lastGoodText;
        /// <summary>
        /// Caret position taken at the last mouse click. Double-click uses it to tell which part of
        /// the text was clicked; SelectedIndexInArrayIndex also reads it.
        /// </summary>
        private int _selectLocation;
        private readonly Dictionary<DataItemType, int> _textBoxWidth = new Dictionary<DataItemType, int>()
        {
            {DataItemType.Array, 270},
            {DataItemType.Float, 270},
            {DataItemType.Comm, 270},
            {DataItemType.Constant, 270},
            {DataItemType.Ain, 270},
            {DataItemType.Input, 270},
            {DataItemType.Message, 270},
            {DataItemType.String, 270},
            {DataItemType.Timer, 270},
            {DataItemType.Param, 270},
            {DataItemType.Local, 270},
            {DataItemType.Byte, 50},
            {DataItemType.Number, 100},
            {DataItemType.Ascii, 270},
        };
        /// <summary>
        /// Chart whose params and locals are visible; passed to the lookup dialog, the index form
        /// and the tagname search.
        /// </summary>
        private int _chartID;
        private SelectFieldForm _structFieldForm = null;
        /// <summary>
        /// Limits which struct fields can be picked, by letter key, by the field form, and for the
        /// default field FormatAndDisplayText writes.
        /// </summary>
        private FieldFilter _fieldFilter;
        /// <summary>
        /// Which index the open index form edits; set by Setup, by the lookup callback and by
        /// double-click, and read by IndexChanged_Callback.
        /// </summary>
        private IndexType _indexType;
        /// <summary>
        /// Start and end of the bracket pair found by double-click; the click position is compared
        /// against these.
        /// </summary>
        private int _indexStartLocation;
        private int _indexEndLocation;
        /// <summary>
        /// Position where the ".field" part starts in the text, or -1 when no field is shown yet.
        /// </summary>
        private int _structFieldStart;
        /// <summary>
        /// Text box width used when the browse button is hidden. Zero means unset; the type-based
        /// Setup then takes the control's current Width.
        /// </summary>
        private int _widthOfConstant;

        /// <summary>
        /// Which index of a data item an edit refers to; None means no index was clicked.
        /// </summary>
        private enum IndexType
        {
            None = 0,
            Array = 1,
            String = 2
        }

        /// <summary>
        /// The three Show flags decide whether FormatAndDisplayText adds the array index, string
        /// index and field parts and shows their menu items.
        /// </summary>
        public bool ShowArrayIndex { get; set; }
        public bool ShowStringIndex { get; set; }
        public bool ShowField { get; set; }
        public bool ShowIcon { get; set; }
        /// <summary>
        /// Passed to the lookup dialog by BrowseButton_Click.
        /// </summary>
        public bool ShowReadOnly { get; set; } = true;
        /// <summary>
        /// Read only in Load: when true the icon is hidden and the text box takes its place;
        /// otherwise the text box starts 2 px right of the icon.
        /// </summary>
        public bool HideIcon { get; set; } = false;

        /// <summary>
        /// Filter passed to the lookup dialog; set by Setup or SetArrayFilter.
        /// </summary>
        public DataItemFilter ArrayFilter { get; private set; }

        /// <summary>
        /// Null when ItemRef is null or holds a constant, so callers can test it instead of
        /// type-checking ItemRef.
        /// </summary>
        public CDataItemRef DataItemRef { get { return ItemRef as CDataItemRef; } }
        public CConstItemRef ConstItemRef { get { return ItemRef as CConstItemRef; } }


        /// <summary>
        /// Setting it for a constant reference hides the browse button and resizes the box at once;
        /// otherwise the value is only stored for the next Setup.
        /// </summary>
        public int WidthOfConstant
        {
            get { return _widthOfConstant; }
            set { SetWidthForConstant(value); }
        }

        /// <summary>
        /// Builds the controls, then sizes the text box from its parent, which is this control.
        /// </summary>
        public DataItemEntry()
        {
            InitializeComponent();

            _dataEntryTextBox.AutoSize = true;

            // Forwards every text change to TextChangedEvent, if anything subscribed.
            _dataEntryTextBox.TextChanged += (e, f) =>
            {
                TextChangedEvent?.Invoke();
            };

            // The text box is added to this control's Controls in InitializeComponent, so its
            // parent is this control. With the designer height of 25 the box becomes 20 px high.
            var thePad = _dataEntryTextBox.Parent;
            _dataEntryTextBox.Height = thePad.Height - 5;

            // Starts empty; Setup appends tagnames to it and never clears it, so tagnames from
            // earlier Setup calls stay in the list.
            var acsc = new AutoCompleteStringCollection { };

            _dataEntryTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            _dataEntryTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            _dataEntryTextBox.AutoCompleteCustomSource = acsc;

            // With the designer sizes, 300 - 20 gives a 280 px text box next to the browse button.
            _dataEntryTextBox.Width = _dataEntryTextBox.Parent.Width - _browseButton.Width;
            _browseButton.Visible = true;
        }

        /// <summary>
        /// Runs when the control first loads and places the text box beside or over the icon. With
        /// the designer layout the shown icon makes the box start at X = 4 + 16 + 2 = 22.
        /// </summary>
        private void DataItemEntry_Load(object sender, EventArgs e)
        {
            if (_dataWorks == null)
            {
                _dataEntryTextBox.Text = "DataWorks ref not set!";
                return;
            }

            picIcon.Visible = false;
            if (HideIcon)
            {
                picIcon.Visible = false;
                _dataEntryTextBox.Location = picIcon.Location;
            }
            else
            {
                picIcon.Visible = true;
                var p = _dataEntryTextBox.Location;
                p.X = picIcon.Location.X + picIcon.Size.Width + 2;
                _dataEntryTextBox.Location = p;
            }
        }

        /// <summary>
        /// Stores the width; the browse button is hidden and the box resized only when ItemRef
        /// already holds a constant.
        /// </summary>
        private void SetWidthForConstant(int width)
        {
            _widthOfConstant = width;
            if (ItemRef is CConstItemRef)
            {
                _browseButton.Visible = false;
                _dataEntryTextBox.Width = width;
            }
        }

        /// <summary>
        /// Sets up the control from an existing reference. A null or empty reference returns before
        /// anything is changed, so the previous state stays. The type-based Setup runs first and
        /// clears ItemRef and the text, so ItemRef must be assigned after it.
        /// </summary>
        public void Setup(CItemRef itemRef, DataEntryType entryType, int chartID,
            DataItemFilter arrayFilter = DataItemFilter.All, FieldFilter fieldFilter = FieldFilter.None)
        {
            if (_dataWorks == null)
                return;

            if (itemRef == null || itemRef.IsEmpty)
                return;

            _diBaseType = itemRef.BaseType;
            _diRootType = itemRef.RootType;

            var baseType = itemRef.BaseType;
            // A param or local is set up with its root type, so autocomplete and the lookup list
            // items of the underlying type. The inner Setup then overwrites _diBaseType with this
            // type, which is what the index type check below sees: a param whose root type is
            // Array gets IndexType.Array.
            if (baseType == DataItemType.Param ||
                baseType == DataItemType.Local)
                baseType = _diRootType;

            Setup(baseType, entryType, chartID, arrayFilter, fieldFilter);

            if (_diBaseType == DataItemType.Array)
                _indexType = IndexType.Array;
            else if (_diBaseType == DataItemType.String)
                _indexType = IndexType.String;

            ItemRef = itemRef;

            _entryType = entryType;

            // A data item reference is drawn in full; the menu items are then set again from the
            // reference's own properties, on top of what FormatAndDisplayText chose. A constant
            // just shows its display text, with no index or field menus, and the browse button
            // stays as the inner Setup left it.
            switch (itemRef)
            {
                case CDataItemRef dataItemRef:
                    FormatAndDisplayText();

                    _editMenuArrayIndex.Visible = ShowArrayIndex && itemRef.IsArrayEx;
                    _editMenuStringIndex.Visible = ShowStringIndex && itemRef.IsString;
                    _editMenuField.Visible = ShowField && itemRef.IsStruct;

                    // Uses the original base type, so params and locals get their own icon rather
                    // than the root type's.
                    SetItemIcon(itemRef.BaseType);
                    break;

                case CConstItemRef constItemRef:
                    _dataEntryTextBox.Text = constItemRef.GetDisplayText();
                    _editMenuArrayIndex.Visible = false;
                    _editMenuStringIndex.Visible = false;
                    _editMenuField.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Sets up the control for an item type with no current reference: clears the text and
        /// ItemRef, stores the filters and entry type, lays out the browse button and loads the
        /// autocomplete tagnames.
        /// </summary>
        public void Setup(DataItemType baseType, DataEntryType entryType, int chartID,
            DataItemFilter arrayFilter = DataItemFilter.All, FieldFilter fieldFilter = FieldFilter.None)
        {
            if (_dataWorks == null)
                return;

            Clear();

            _diBaseType = baseType;
            _chartID = chartID;
            ArrayFilter = arrayFilter;
            _fieldFilter = fieldFilter;
            _entryType = entryType;

            if (_widthOfConstant == 0)
                _widthOfConstant = Width;

            _editMenuArrayIndex.Visible = false;
            _editMenuStringIndex.Visible = false;
            _editMenuField.Visible = false;
            _structFieldStart = -1;

            // With Browse, the box fills the control minus the button, and the button sits 1 px
            // right of the box: at a 300 px parent and 20 px button, a 280 px box and a button at
            // Left 281. Without it the box takes _widthOfConstant and the button is hidden.
            if (_entryType.HasFlag(DataEntryType.Browse))
            {
                _browseButton.Visible = true;
                _dataEntryTextBox.Width = _dataEntryTextBox.Parent.Width - _browseButton.Width;
                _browseButton.Visible = true;
                _browseButton.Left = _dataEntryTextBox.Width + 1;
            }
            else
            {
                _browseButton.Visible = false;
                _dataEntryTextBox.Width = _widthOfConstant;
                _browseButton.Visible = false;
            }

            // Unlike the tagname search in ProcessTextEntry, this lookup passes no chart ID.
            var liCDataItems = _dataWorks.FindAll(_diBaseType);

            var liTagnames = liCDataItems.Select(cdi => cdi.Tagname).ToList();

            _dataEntryTextBox.AutoCompleteCustomSource.AddRange(liTagnames.ToArray());
        }

        /// <summary>
        /// Affects only the next time the lookup dialog is opened.
        /// </summary>
        public void SetArrayFilter(DataItemFilter arrayFilter)
        {
            ArrayFilter = arrayFilter;
        }

        /// <summary>
        /// Enables the menu items from the Show flags and redraws the text from ItemRef; redrawing
        /// can also write a default field into ItemRef.
        /// </summary>
        public void RefreshText()
        {
            _editMenuArrayIndex.Enabled = ShowArrayIndex;
            _editMenuStringIndex.Enabled = ShowStringIndex;
            _editMenuField.Enabled = ShowField;

            Debug.WriteLine("Reset -> FormatAndDisplayText");
            FormatAndDisplayText();
        }

        /// <summary>
        /// Image list order follows the keys set in InitializeComponent: 0 is the global image, 1
        /// the param image, 2 the local image. Every type other than Local and Param gets image 0.
        /// </summary>
        public void SetItemIcon(DataItemType itemType)
        {
            switch (itemType)
            {
                case DataItemType.Local:
                    picIcon.Image = imageList1.Images[2];
                    break;
                case DataItemType.Param:
                    picIcon.Image = imageList1.Images[1];
                    break;
                default:
                    picIcon.Image = imageList1.Images[0];
                    break;
            };
        }

        /// <summary>
        /// Get the contained OID. We aren't concerned about indexes
        /// </summary>
        /// <returns></returns>
        public COID GetOID()
        {
            // Returns a new COID when ItemRef is null or a constant, so callers never get null.
            return DataItemRef == null ? new COID() : DataItemRef.GetOID();
        }

        /// <summary>
        /// Opens the lookup dialog without blocking; the choice arrives later in
        /// DataItemLookup_Callback. Also called from double-click with null arguments.
        /// </summary>
        private void BrowseButton_Click(object sender, EventArgs e)
        {
            if (_dataWorks == null)
                return;

            if (PreSelectedDataItemRef != null)
                return;

            var dlg = new DataItemLookup(_dataWorks);
            dlg.LookupDoneEvent += DataItemLookup_Callback;
            dlg.Setup(_diBaseType, ArrayFilter, ShowReadOnly, _chartID);
            if (PreSelectedOID != null)
                dlg.SpecifiedOID = PreSelectedOID;

            // PointToScreen(Location) gives the screen point of the control origin plus Location,
            // so subtracting Location again leaves the control's own screen origin. The dialog
            // opens there, 21 px lower, just under the text box, and as wide as the box.
            Point pt = PointToScreen(Location);
            dlg.Location = new Point(pt.X - Location.X, pt.Y + 21 - Location.Y);
            dlg.Width = _dataEntryTextBox.Width;

            dlg.Show();
            dlg.Focus();
        }

        /// <summary>
        /// Receives the lookup choice. A null item clears the reference and the text, and the
        /// change is still reported.
        /// </summary>
        public void DataItemLookup_Callback(object sender, CDataItem dataItem)
        {
            ItemRef = dataItem == null ? null : new CDataItemRef(dataItem);

            FormatAndDisplayText();

            // Marks the new text as already parsed, so a following Leave accepts it without a
            // tagname search.
            _lastGoodText = _dataEntryTextBox.Text;

            if (_diBaseType == DataItemType.Array)
                _indexType = IndexType.Array;
            else if (_diBaseType == DataItemType.String)
                _indexType = IndexType.String;

            _structFieldStart = -1;

            // Only a real item changes the icon; a null choice leaves the old one.
            if (dataItem != null)
                SetItemIcon(dataItem.BaseType);

            ItemChanged_Event?.Invoke(this, ItemRef);
        }

        /// <summary>
        /// Builds the text from ItemRef. All three menu items are hidden first and shown again only
        /// for the parts that are drawn. A constant reference returns early, leaving the text and
        /// _lastGoodText as they were.
        /// </summary>
        private void FormatAndDisplayText()
        {
            _editMenuArrayIndex.Visible = false;
            _editMenuStringIndex.Visible = false;
            _editMenuField.Visible = false;

            if (ItemRef == null)
            {
                _dataEntryTextBox.Text = "";
                return;
            }

            if (!(ItemRef is CDataItemRef dataItemRef))
                return;

            var dataItem = dataItemRef.DataItem;

            // Example: tagname "Tank", an array with index 5 and ShowArrayIndex set gives
            // "Tank[5]"; with no index yet it gives "Tank[ ]".
            string displayText = dataItemRef.DataItem.Tagname;

            if (ShowArrayIndex && dataItem.IsArrayEx())
            {
                if (dataItemRef.ArrayIndexList.Count == 0)
                    displayText += "[ ]";
                else
                    displayText += "[" + dataItemRef.ArrayIndexList[0].GetConstOrLID() + "]";

                _editMenuArrayIndex.Visible = true;
            }

            // A string item with no index yet shows "[ ]"; a constant index shows its value, a
            // data item index its logical ID.
            if (ShowStringIndex && dataItem.RootType == DataItemType.String)
            {
                var strIndex = "";
                if (dataItemRef.StringIndexRef == null)
                    strIndex = "[ ]";
                else if (dataItemRef.StringIndexRef.IsConstRef)
                    strIndex = "[" + ((CConstItemRef)dataItemRef.StringIndexRef).GetValueString() + "]";
                else if (dataItemRef.StringIndexRef.IsDIRef)
                    strIndex = "[" + ((CDataItemRef)dataItemRef.StringIndexRef).GetLogicalID() + "]";

                displayText += strIndex;
                _editMenuStringIndex.Visible = true;
            }

            if (ShowField && dataItem.IsStruct())
            {
                // Length of the text before the ".field" part is added.
                _structFieldStart = displayText.Length;
                // If no field was chosen, a default is written into ItemRef itself: a timer gets
                // Accumulator under the Integer filter and Done otherwise, and an event gets
                // ReadDone.
                if (ItemRef.FieldType == FieldType.None)
                {
                    if (dataItem.RootType == DataItemType.Timer)
                        ItemRef.FieldType = _fieldFilter == FieldFilter.Integer ? FieldType.TimerAccum : FieldType.TimerDone;
                    else if (dataItem.RootType == DataItemType.Comm)
                        ItemRef.FieldType = FieldType.ComReadDone;
                }
                displayText = displayText + "." + dataItemRef.GetFieldString();
                _editMenuField.Visible = true;
            }

            // Storing the same text in _lastGoodText lets a later Return or Leave accept it
            // without parsing.
            _dataEntryTextBox.Text = displayText;
            _lastGoodText = displayText;

            // Puts the caret at the start with nothing selected.
            _dataEntryTextBox.SelectionLength = 0;
            _dataEntryTextBox.SelectionStart = 0;

        }

        /// <summary>
        /// Clears the text and the reference; _lastGoodText keeps its old value.
        /// </summary>
        public void Clear()
        {
            _dataEntryTextBox.Text = "";
            ItemRef = null;
        }

        public string GetText()
        {
            return _dataEntryTextBox.Text;
        }

        /// <summary>
        /// Uses the first '[' and first ']' in the text and the last clicked position. For "A[12]"
        /// they are at 1 and 4, so positions 2 and 3 count as inside. With no brackets both are -1
        /// and the result is false.
        /// </summary>
        private bool SelectedIndexInArrayIndex()
        {
            var oBracket = _dataEntryTextBox.Text.IndexOf('[');
            var cBracket = _dataEntryTextBox.Text.IndexOf(']');

            return (_selectLocation > oBracket && _selectLocation < cBracket);
        }

        /// <summary>
        /// With a pre-selected reference, the first click on an empty control loads it. The caret
        /// position is kept for double-click and key checks.
        /// </summary>
        private void DataEntry_MouseClick(object sender, MouseEventArgs e)
        {
            if (PreSelectedDataItemRef != null && ItemRef == null)
            {
                ItemRef = PreSelectedDataItemRef;
                FormatAndDisplayText();
            }

            _selectLocation = _dataEntryTextBox.SelectionStart;
        }

        /// <summary>
        /// Double-click edits the part under the click: an index opens the index form, a struct
        /// field opens the field form, and anything else opens the lookup dialog.
        /// </summary>
        private void DataEntry_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (PreSelectedDataItemRef != null)
                return;

            _dataEntryTextBox.DeselectAll();

            // Keeps the click position on the last character; empty text makes it -1.
            if (_selectLocation >= _dataEntryTextBox.Text.Length)
                _selectLocation = _dataEntryTextBox.Text.Length - 1;

            var theText = _dataEntryTextBox.Text;

            _indexType = IndexType.None;
            // Two adjacent bracket pairs mean an array index followed by a string index. For
            // "A[1][2]", IndexOf("][") is 3, the increment moves the start to 4 (the second '['),
            // and the end is 6, so clicks at 4..6 edit the string index. Without a reference
            // (cleared by Escape) there is no index to edit, and the double-click browses.
            _indexStartLocation = theText.IndexOf("][");
            if (_indexStartLocation > 0 && ItemRef != null)             // so [x][x or [y][x]
            {
                _indexStartLocation++;
                _indexEndLocation = theText.IndexOf(']', _indexStartLocation);

                if (_selectLocation >= _indexStartLocation && _selectLocation <= _indexEndLocation)
                    _indexType = IndexType.String;
            }

            if (_indexType == IndexType.None && ItemRef != null)
            {
                // Single bracket pair. For "Tank[5]" the start is 4 and the end 6, so clicks at
                // 4..6 edit the index; an array item gets the array index form, anything else the
                // string index form. A '[' at position 0 is not treated as an index.
                _indexStartLocation = theText.IndexOf("[");
                if (_indexStartLocation > 0)
                {
                    _indexEndLocation = theText.IndexOf(']', _indexStartLocation);

                    if (_selectLocation >= _indexStartLocation && _selectLocation <= _indexEndLocation)
                    {
                        _indexType = ItemRef.IsArrayEx ? IndexType.Array : IndexType.String;
                    }
                }
            }

            if (_indexType != IndexType.None)
            {
                IndexMenu_Click(_indexType);
                return;
            }

            // For a struct, a click on '?' or after the first '.' opens the field form. A click in
            // the tagname of a struct does nothing; it never opens the lookup dialog.
            if (ItemRef != null)
            {
                if (ItemRef.IsStruct)
                {
                    if (_dataEntryTextBox.Text[_selectLocation] == '?' || _selectLocation > _dataEntryTextBox.Text.IndexOf('.'))
                        FieldMenu_Click(null, null);    // A field is not selected, so show the form
                    return;
                }
            }

            BrowseButton_Click(null, null);
        }

        /// <summary>
        /// Only Escape and Return are handled; every other key goes on to KeyPress.
        /// </summary>
        private void DataEntry_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Only the reference is cleared, and no change is reported (the dialogs take
                    // an item, not none); the text stays, so the next Return or Leave parses it
                    // again and reports it.
                    ItemRef = null;
                    _lastGoodText = null;
                    return;

                case Keys.Return:
                    break;

                default:
                    return;
            }

            // Blank text reports the current reference without parsing; ProcessTextEntry then
            // returns false for it unless _lastGoodText is also empty.
            if (_dataEntryTextBox.Text.Trim() == "")
                ItemChanged_Event?.Invoke(this, ItemRef);

            if (ProcessTextEntry())
                ItemChanged_Event?.Invoke(this, ItemRef);
        }

        /// <summary>
        /// Decides per key whether it may be typed; a refused key beeps and is swallowed. Backspace
        /// (char 8) always passes. With a pre-selected reference only keys inside the array index
        /// brackets get through to the checks below.
        /// </summary>
        private void DataEntry_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (PreSelectedDataItemRef != null && !SelectedIndexInArrayIndex())
            {
                e.Handled = true;
                return;
            }

            var okChar = false;
            var dataText = _dataEntryTextBox.Text;

            if (e.KeyChar == ((char)8))
                e.Handled = false;
            else
            {
                char keyChar = e.KeyChar;
                switch (_entryType)
                {
                    // Hex or ASCII byte entry, checked by the current text length and not by caret
                    // position. Examples: "0x1F" passes key by key (digit, 'x' after '0', then hex
                    // digits); "'a'" passes as quote, any printable character, closing quote. From
                    // length 4 on every key is refused.
                    case DataEntryType.IntegerConst | DataEntryType.Hex:   // hex(x##) or ascii('x')
                        switch (dataText.Length)
                        {
                            case 0:
                                okChar = Char.IsDigit(e.KeyChar) || e.KeyChar == '\'';
                                break;
                            case 1:
                                okChar = dataText[0] == '\'' && e.KeyChar >= ' ' || (dataText[0] == '0' && Char.ToLower(e.KeyChar) == 'x') ||
                                    Char.IsDigit(e.KeyChar);
                                break;
                            case 2:
                                okChar = (dataText[0] == '\'' && e.KeyChar == '\'' ||
                                    Char.ToLower(dataText[1]) == 'x' && e.KeyChar.IsHexDigit()) ||
                                    Char.IsDigit(e.KeyChar);
                                break;
                            case 3:
                                okChar = Char.ToLower(dataText[1]) == 'x' && e.KeyChar.IsHexDigit();
                                break;

                            default:
                                okChar = false;
                                break;
                        }
                        break;

                    // With Browse the same keys pass; that is also what is left of a number-or-item
                    // entry once a number has been taken.
                    case DataEntryType.FloatConst:
                    case DataEntryType.FloatConst | DataEntryType.Browse:
                        okChar = "0123456789+-.".IndexOf(e.KeyChar) >= 0;
                        break;

                    case DataEntryType.IntegerConst:
                    case DataEntryType.IntegerConst | DataEntryType.Browse:
                        okChar = "0123456789+-".IndexOf(e.KeyChar) >= 0;
                        break;

                    // A number or a data item: a key of the number, or one the tagname takes.
                    case DataEntryType.FloatConst | DataEntryType.TagOrDI | DataEntryType.Browse:
                        okChar = "0123456789+-.".IndexOf(e.KeyChar) >= 0 || ProcessCharInTagname(_dataEntryTextBox, e);
                        break;

                    case DataEntryType.IntegerConst | DataEntryType.TagOrDI | DataEntryType.Browse:
                        okChar = "0123456789+-".IndexOf(e.KeyChar) >= 0 || ProcessCharInTagname(_dataEntryTextBox, e);
                        break;

                    case DataEntryType.StringConst:
                        okChar = (e.KeyChar >= ' ');
                        break;

                    case DataEntryType.TagOrDI:
                        // Appends the key at the end of the text, not at the caret, and checks the
                        // result as a tagname. The length test is on the text before the key, so
                        // up to 31 characters can be typed.
                        var tt = String.Format("{0}{1}",dataText, e.KeyChar);
                        okChar = e.KeyChar >= ' ' && dataText.Length <= 30 && CDataItem.IsValidTagname(tt);
                        break;

                    case DataEntryType.None:
                    // The switch compares whole values. Combined flags not listed here fall to
                    // default, where every key except backspace is refused.
                    case DataEntryType.Browse | DataEntryType.TagOrDI:
                        okChar = ProcessCharInTagname(_dataEntryTextBox, e);
                        break;

                    default:
                        okChar = false;
                        Debug.Assert(false, "invalid DataEntryType");
                        break;
                }

                // Handled = true keeps the character out of the text box.
                if (!okChar)
                {
                    Console.Beep();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Checks a key against the part of the text the caret is in. In the tagname, the key is
        /// inserted at the caret and the whole tagname validated: caret 2 in "Tank[2]" with 'x'
        /// checks "Taxnk". In an index only digits pass. In a field part a letter may rewrite the
        /// field.
        /// </summary>
        private bool ProcessCharInTagname(TextBox tb, KeyPressEventArgs e)
        {
            var theText = tb.Text;

            if (IsCursorInTagname(theText))      // In the tagname
            {
                var tagName = GetTagnameFromText(theText);
                tagName = tagName.Insert(_dataEntryTextBox.SelectionStart, String.Format("{0}", e.KeyChar));

                return CDataItem.IsValidTagname(tagName);
            }

            if (IsCursorInArrayIndex(theText))
                return Char.IsDigit(e.KeyChar);

            if (IsCursorInStructField(theText))
            {
                // In the field part a key selects a field by its first letter, case-insensitive.
                // It replaces the whole field name, and Handled stops the letter itself from being
                // typed. Without a data item reference (cleared by Escape) the key is refused.
                var keyEntry = String.Format("{0}", Char.ToUpper(e.KeyChar));

                switch (DataItemRef?.RootType)
                {
                    case DataItemType.Timer:
                        // Allowed letters per filter: None takes A, P, D and E; Bit takes D
                        // and E; Integer takes A and P.
                        if ((_fieldFilter == FieldFilter.None && !"APDE".Contains(keyEntry)) ||
                          (_fieldFilter == FieldFilter.Bit && !"DE".Contains(keyEntry)) ||
                          (_fieldFilter == FieldFilter.Integer && !"AP".Contains(keyEntry)))
                            return false;

                        // Writes the new field text and moves the caret to the end, so further
                        // letters keep replacing the field.
                        tb.Text = ReplaceField(theText, keyEntry);
                        tb.SelectionStart = tb.Text.Length;

                        e.Handled = true;
                        return true;

                    case DataItemType.Comm:
                        if (!"RWE".Contains(keyEntry))
                            return false;

                        tb.Text = ReplaceField(theText, keyEntry);
                        tb.SelectionStart = tb.Text.Length;

                        e.Handled = true;
                        return true;
                }
            }

            // Also reached for roots other than Timer and Comm, and for a caret in the field part
            // of one of those with no data item reference.
            return false;
        }

        /// <summary>
        /// Keeps the text up to and including the first '.', appends the full field name for the
        /// key and writes the matching FieldType into DataItemRef. Example: "T1.Done" with 'A'
        /// gives "T1.Accumulator" and TimerAccum. An unknown key, another root type or text without
        /// '.' returns the text unchanged.
        /// </summary>
        private string ReplaceField(String text, string csKey)
        {
            var fieldLocation = text.IndexOf('.');
            if (fieldLocation < 0)
                return text;

            var textWithoutField = text.Substring(0, fieldLocation + 1);

            if (DataItemRef.RootType == DataItemType.Timer)
            {
                switch (csKey[0])
                {
                    case 'A':
                        DataItemRef.FieldType = FieldType.TimerAccum;
                        return textWithoutField + "Accumulator";
                    case 'P':
                        DataItemRef.FieldType = FieldType.TimerPreset;
                        return textWithoutField + "Preset";
                    case 'E':
                        DataItemRef.FieldType = FieldType.TimerEnable;
                        return textWithoutField + "Enabled";
                    case 'D':
                        DataItemRef.FieldType = FieldType.TimerDone;
                        return textWithoutField + "Done";
                }
            }
            else if (DataItemRef.RootType == DataItemType.Comm)
            {
                switch (csKey[0])
                {
                    case 'R':
                        DataItemRef.FieldType = FieldType.ComReadDone;
                        return textWithoutField + "ReadDone";
                    case 'W':
                        DataItemRef.FieldType = FieldType.ComWriteDone;
                        return textWithoutField + "WriteDone";
                    case 'E':
                        DataItemRef.FieldType = FieldType.ComError;
                        return textWithoutField + "Error";
                }
            }
            return text;
        }

        /// <summary>
        /// The first '[' takes priority over '.': "A[1].Done" gives "A", "T1.Done" gives "T1", and
        /// text with neither is returned whole.
        /// </summary>
        private string GetTagnameFromText(string text)
        {
            var loc = text.IndexOf('[');
            if (loc >= 0)
                return text.Substring(0, loc);

            loc = text.IndexOf('.');
            if (loc >= 0)
                return text.Substring(0, loc);

            return text;
        }

        /// <summary>
        /// The caret is in the tagname when it sits before the first '[' or, if there is none,
        /// before the first '.'. Text with neither is all tagname.
        /// </summary>
        private bool IsCursorInTagname(string text)
        {
            var loc = text.IndexOf('[');         // looking for array
            if (loc >= 0)
                return _dataEntryTextBox.SelectionStart < loc;

            loc = text.IndexOf('.');             // looking for field
            if (loc >= 0)
                return _dataEntryTextBox.SelectionStart < loc;

            return true;
        }

        /// <summary>
        /// Scans left from the caret; the nearest bracket decides. In "A[12]" caret 3 finds '[' at
        /// 1 and returns true; caret 5 finds ']' at 4 and returns false. Any bracket pair counts,
        /// array or string index.
        /// </summary>
        private bool IsCursorInArrayIndex(string text)
        {
            var loc = text.IndexOf('[');         // looking for array
            if (loc < 0)
                return false;

            for (var i = _dataEntryTextBox.SelectionStart - 1; i >= 0; i--)
            {
                if (text[i] == '[')
                    return true;

                if (text[i] == ']')
                    return false;
            }

            return false;
        }

        /// <summary>
        /// True only strictly after the first '.': in "T1.Done" the dot is at 2, so caret 3 and
        /// beyond count.
        /// </summary>
        private bool IsCursorInStructField(string text)
        {
            var loc = text.IndexOf('.');
            if (loc < 0)
                return false;

            return (_dataEntryTextBox.SelectionStart > loc);
        }

        /// <summary>
        /// Leaving the box parses the text and reports it when parsing succeeds or the text is
        /// unchanged, so each Leave with untouched text raises the event again.
        /// </summary>
        private void DataEntry_Leave(object sender, EventArgs e)
        {
            if (ProcessTextEntry())
                ItemChanged_Event?.Invoke(this, ItemRef);
        }

        /// <summary>
        /// Turns the text into ItemRef. Returns true when ItemRef was set or the text is the last
        /// good one; the callers raise ItemChanged_Event on true. On false ItemRef keeps its
        /// previous value, except after Escape.
        /// </summary>
        private bool ProcessTextEntry()
        {
            if (_dataWorks == null)
                return false;

            if (_dataEntryTextBox.Text == _lastGoodText)
                return true;

            var textEntry = _dataEntryTextBox.Text;
            // Empty text is refused here; Return reports it separately before calling this.
            if (textEntry == "")
                return false;

            // Any constant flag sends the text to the constant parser first. The tagname lookup
            // below runs when none of those bits is set, or when no constant was taken and a data
            // item is allowed.
            var constEntry = (_entryType & (DataEntryType.IntegerConst | DataEntryType.Hex |
                DataEntryType.FloatConst | DataEntryType.StringConst)) != 0;

            if (constEntry && ProcessConstEntry(textEntry))
                return true;
            if (constEntry && !_entryType.HasFlag(DataEntryType.TagOrDI))
                return false;

            if (_entryType.HasFlag(DataEntryType.TagOrDI))
            {
                // Splits "Tank[NUM-1].Done" into tagname "Tank", field "Done" and index "[NUM-1]":
                // the '[' is at 4 and the '.' at 11, so the index is the 7 characters from 4.
                // Without '[' the tagname ends at the first '.'.
                var tagname = textEntry;
                var openBracket = textEntry.IndexOf('[');
                var dot = textEntry.IndexOf('.');

                if (openBracket >= 0)
                    tagname = textEntry.Substring(0, openBracket);
                else if (dot >= 0)
                    tagname = textEntry.Substring(0, dot);

                var fieldText = (dot < 0) ? "" : textEntry.Substring(dot + 1);

                var indexText = "";
                // A '[' at position 0 gives an empty tagname and no index text.
                if (openBracket > 0)
                    indexText = (dot >= 0) ? textEntry.Substring(openBracket, dot - openBracket) : textEntry.Substring(openBracket);

                // An index item is shown by its logical ID, for example "[NUM-1]"; it goes back
                // into the reference as "$" and that item's OID hex value.
                foreach (var indexItem in _dataWorks.DataItemList.FindAll(o => (!o.IsLocalOrParam() || o.OID.ChartID == _chartID) &&
                    k.DIType2Alias.ContainsKey(o.BaseType) && k.DIType2Alias.ContainsKey(o.RootType)))
                    indexText = indexText.Replace("[" + indexItem.GetLogicalID() + "]", "[$" + indexItem.OID.HexValue + "]");

                // The lookup is limited to the base type given to Setup, with the chart's params
                // and locals of that type, as the lookup dialog lists them.
                var item = _dataWorks.FindAll(_diBaseType, _chartID).Find(o => o.Tagname == tagname);

                // A found item becomes a reference string of "$", the item's OID hex value and the
                // rewritten index text.
                if (item != null)
                {
                    var sNew = "$" + item.OID.HexValue + indexText;       // OID and basetype only
                    // The field name is looked up through k.Text2FieldType and only the low 8 bits
                    // of the FieldType value are written, as ".n" after the index.
                    if (fieldText != "")
                    {
                        var fieldType = k.Text2FieldType[fieldText];
                        var theFieldType = (int)fieldType & 0xFF;

                        sNew = sNew + string.Format(".{0}", theFieldType);
                        ItemRef = new CDataItemRef(sNew, COID.FieldEncode.Append, null);
                    }

                    // ItemRef ends up built from sNew, with the field suffix when a field was
                    // given.
                    ItemRef = new CDataItemRef(sNew, COID.FieldEncode.Append, null);
                    return true;
                }
                // An unknown tagname shows an error and leaves ItemRef as it was.
                MessageBox.Show("Tagname not found.", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Parses the text as the constant type the entry flags allow. The checks run in order
        /// (byte, string, integer, float) and the first matching flag decides.
        /// </summary>
        private bool ProcessConstEntry(string textEntry)
        {
            var retVal = false;

            // HasFlag with two flags is true only when both IntegerConst and Hex are set. The text
            // goes into a byte constant as typed; KeyPress limits what it can be.
            if (_entryType.HasFlag(DataEntryType.IntegerConst | DataEntryType.Hex))
            {
                ItemRef = new CConstItemRef(DataItemType.ByteConst, textEntry);
                return true;
            }

            if (_entryType.HasFlag(DataEntryType.StringConst))
            {
                // The string is stored between "|~" and "~|" markers.
                ItemRef = new CConstItemRef("|~" + textEntry + "~|", COID.FieldEncode.None);
                return true;
            }

            // Example: "12" becomes an integer constant 12. For "abc" with TagOrDI set, no error
            // is shown and the float check runs next.
            if (_entryType.HasFlag(DataEntryType.IntegerConst))
            {
                int temp;
                retVal = int.TryParse(textEntry, out temp);
                if (retVal)
                {
                    ItemRef = new CConstItemRef(temp);
                    _entryType = _entryType & ~(DataEntryType.TagOrDI);      // don't allow tagname anymore!
                    return true;
                }

                if (!_entryType.HasFlag(DataEntryType.TagOrDI))
                {
                    MessageBox.Show("Invalid Integer Value.", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (_entryType.HasFlag(DataEntryType.FloatConst))
            {
                double temp;
                retVal = double.TryParse(textEntry, out temp);
                if (retVal)
                {
                    ItemRef = new CConstItemRef(temp);
                    _entryType = _entryType & ~(DataEntryType.TagOrDI);      // don't allow tagname anymore!
                    return true;
                }

                if (!_entryType.HasFlag(DataEntryType.TagOrDI))
                {
                    MessageBox.Show("Invalid Float Value.", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // Reached when no constant parsed but a data item was allowed. ItemRef is left as it
            // was, and ProcessTextEntry goes on to the tagname lookup.
            return false;
        }

        private void ArrayIndexMenu_Click(object sender, EventArgs e)
        {
            IndexMenu_Click(IndexType.Array);
        }

        private void StringIndexMenu_Click(object sender, EventArgs e)
        {
            IndexMenu_Click(IndexType.String);
        }

        /// <summary>
        /// Opens a new index form for the array or string index; the result arrives in
        /// IndexChanged_Callback, which reads _indexType to know which index to set.
        /// </summary>
        private void IndexMenu_Click(IndexType indexType)
        {
            // The menu stays after Escape clears the reference; then there is no index to edit.
            if (_dataWorks == null || DataItemRef == null)
                return;

            _indexType = indexType;

            _indexForm = new IndexEntry(_dataWorks);

            Debug.Assert(indexType != IndexType.None);

            App.DebugAssert(ItemRef is CDataItemRef);
            var dataItemRef = ItemRef as CDataItemRef;

            // The form starts from the current string index, or from the first array index; with
            // neither it starts empty for the chart.
            CItemRef indexRef = null;

            if (indexType == IndexType.String)
                indexRef = dataItemRef.StringIndexRef;
            else if (dataItemRef.ArrayIndexList.Count > 0)
                indexRef = dataItemRef.ArrayIndexList[0].ItemRef;

            if (indexRef != null)
                _indexForm.Setup(indexRef, _chartID);
            else
                _indexForm.Setup(_chartID);

            _indexForm.IndexChanged_Event += IndexChanged_Callback;

            // Same placement as the lookup dialog, 21 px under the control origin; at a 300 px
            // control the form is 200 px wide.
            Point pt = PointToScreen(Location);
            _indexForm.Location = new Point(pt.X - Location.X, pt.Y + 21 - Location.Y);
            _indexForm.Width = Width - 100;
            _indexForm.Show();
            _indexForm.Focus();
        }

        /// <summary>
        /// Applies the chosen index and closes the form; a null choice closes it unchanged. No
        /// change is reported here: the redraw sets _lastGoodText, so the next Return or Leave
        /// returns true and raises ItemChanged_Event.
        /// </summary>
        private void IndexChanged_Callback(object sender, CItemRef itemRef)
        {
            // Escape can clear the reference while the form is open; then there is no index to set,
            // and the form closes itself.
            if (DataItemRef == null)
                return;
            App.DebugAssert(ItemRef != null);
            App.DebugAssert(ItemRef is CDataItemRef);

            var dataItemRef = ItemRef as CDataItemRef;

            if (itemRef != null)
            {
                var strText = itemRef.IsDIRef ? ((CDataItemRef)itemRef).GetLogicalID() : ((CConstItemRef)itemRef).GetDisplayText();

                // Only the first array index is ever set.
                if (_indexType == IndexType.Array)
                    dataItemRef.SetArrayIndex(0, itemRef);
                else
                    dataItemRef.StringIndexRef = itemRef;

                Debug.WriteLine("IndexChanged_Callback -> FormatAndDisplayText");
                FormatAndDisplayText();
            }

            // Unsubscribing before Close keeps the closed form from calling back into this
            // control.
            _indexForm.IndexChanged_Event -= IndexChanged_Callback;
            _indexForm.Close();
            _indexForm = null;
        }

        /// <summary>
        /// Opens a new field form for the struct's root type and field filter, 100 px right of the
        /// control origin and 21 px down; the choice arrives in FieldChanged_Callback.
        /// </summary>
        private void FieldMenu_Click(object sender, EventArgs e)
        {
            // The menu stays after Escape clears the reference; then there is no field to edit.
            if (DataItemRef == null)
                return;
            App.DebugAssert(ItemRef.IsStruct);

            _structFieldForm = new SelectFieldForm();

            _structFieldForm.Setup(ItemRef.RootType, _fieldFilter);

            _structFieldForm.StructFieldChanged_Event += FieldChanged_Callback;

            Point pt = PointToScreen(this.Location);
            _structFieldForm.Location = new Point(pt.X - Location.X + 100, pt.Y + 21 - Location.Y);

            _structFieldForm.Show();
            _structFieldForm.Focus();
        }

        /// <summary>
        /// Replaces everything after the first '.' with the chosen field name, or appends ".name"
        /// when there is none. Unlike the index callback it reports the change at once.
        /// FieldType.None leaves the text and reference unchanged and only closes the form.
        /// </summary>
        private void FieldChanged_Callback(object sender, FieldType fieldType)
        {
            // Escape can clear the reference while the form is open; then there is no field to set,
            // and the form closes itself.
            if (DataItemRef == null)
                return;
            var dataItemRef = ItemRef as CDataItemRef;

            App.DebugAssert(ItemRef != null);
            App.DebugAssert(dataItemRef.IsStruct);

            if (fieldType != FieldType.None)
            {
                var text = _dataEntryTextBox.Text;

                _structFieldStart = text.IndexOf('.');
                if (_structFieldStart >= 0)
                    text = text.Substring(0, _structFieldStart);

                text = text + "." + k.FieldType2Text[fieldType];

                _dataEntryTextBox.Text = text;
                // The new text counts as already parsed, so a following Leave does not search for
                // the tagname again.
                _lastGoodText = text;

                dataItemRef.FieldType = fieldType;

                ItemChanged_Event?.Invoke(this, dataItemRef);
            }

            // Unsubscribed before Close, as with the index form, so the closed form cannot call
            // back.
            _structFieldForm.StructFieldChanged_Event -= FieldChanged_Callback;
            _structFieldForm.Close();
            _structFieldForm = null;
        }
    }
}
