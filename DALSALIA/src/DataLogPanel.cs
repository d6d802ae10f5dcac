/*
 * Edits one data log set at a time. SelectDataLogSet fills the controls from the set, and every
 * control handler writes its change straight back into the set through Edit. Edit does nothing
 * while _filling is set or while no set is shown. The item combos are built from the project's
 * data items that are not deleted, are not structures and have a tagname, and each combo gets a
 * leading (none) choice. The logged items list is rebuilt from the set's ItemList after each
 * change. Adding, deleting and renaming a set are reported through Action_Event so the owner can
 * update its tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;

namespace DALSALIA
{
    /// <summary>
    /// Info panel of a data log set: its settings and the items it logs, edited straight into the
    /// set, and adding and deleting sets. The build writes the sets into the project's .dld file.
    /// </summary>
    public class DataLogPanel : InfoPanelBase
    {
        /// <summary>
        /// Tells the owner which change to the set list, or to a set's name, to show; the panel has
        /// already made that change.
        /// </summary>
        public enum Action { AddLogSet, DeleteLogSet, RenameLogSet }

        public delegate void ActionHandler(Action action);
        public event ActionHandler Action_Event;

        /// <summary>A choice of the item lists: a data item, or the date, the time or both.</summary>
        private class ItemChoice
        {
            /// <summary>
            /// This is null for the date and time choices, which carry ConstType instead.
            /// </summary>
            public CDataItem DataItem;
            public DataItemType ConstType;
            public string Text;
            public override string ToString() => Text;
        }

        /// <summary>
        /// The set being shown, or null. Every handler checks it through Edit or EditItem.
        /// </summary>
        private CDataLogSet _logSet;
        /// <summary>Set while the controls are filled from the set, so their handlers write nothing back.</summary>
        private bool _filling;

        private readonly GroupBox _gbSet;
        private readonly TextBox _tbDescription;
        private readonly CheckBox _checkEnabled;
        private readonly CheckBox _checkHeader;
        private readonly TextBox _tbFilename;
        private readonly ComboBox _cbFilenameItem;
        private readonly TextBox _tbDelimiter;
        private readonly ComboBox _cbType;
        private readonly NumericUpDown[] _interval;
        private readonly ComboBox _cbReset;
        private readonly ComboBox _cbError;
        private readonly ComboBox _cbTrigger;
        private readonly ListBox _lbItems;
        private readonly ComboBox _cbNewItem;
        private readonly Button _btnDeleteSet;

        public DataLogPanel()
        {
            Button btnAddSet = new Button { Text = "New Set", Location = new Point(12, 8), Size = new Size(100, 26) };
            _btnDeleteSet = new Button { Text = "Delete Set", Location = new Point(118, 8), Size = new Size(100, 26), Enabled = false };
            btnAddSet.Click += (s, e) => AddLogSet();
            _btnDeleteSet.Click += BtnDeleteSet_Click;

            // The group stays disabled until SelectDataLogSet is given a set.
            _gbSet = new GroupBox { Text = "Data Log Set", Location = new Point(12, 40), Size = new Size(564, 330), Enabled = false };
            // This is the row cursor for AddRow, which moves it down 32 pixels per row.
            int y = 22;
            _tbDescription = AddRow("Name:", new TextBox { Width = 200 }, ref y);
            // The two check boxes sit beside the Name row at fixed positions rather than going
            // through AddRow, so y does not advance for them.
            _checkEnabled = new CheckBox { Text = "Enabled", Location = new Point(350, 22), AutoSize = true };
            _checkHeader = new CheckBox { Text = "Write header", Location = new Point(440, 22), AutoSize = true };
            _gbSet.Controls.Add(_checkEnabled);
            _gbSet.Controls.Add(_checkHeader);
            _tbFilename = AddRow("File name:", new TextBox { Width = 200 }, ref y);
            _cbFilenameItem = AddRow("or file name item:", NewItemCombo(), ref y);
            // MaxLength 1 keeps the delimiter to a single character.
            _tbDelimiter = AddRow("Delimiter:", new TextBox { Width = 30, MaxLength = 1 }, ref y);
            _cbType = AddRow("Type:", new ComboBox { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList }, ref y);
            // The combo lists the DataLogType names, so SelectedItem is a name string that the
            // handler parses back with Enum.Parse.
            _cbType.Items.AddRange(Enum.GetNames(typeof(DataLogType)));
            FlowLayoutPanel intervalRow = AddRow("Interval (d h m s):", new FlowLayoutPanel { Width = 216, Height = 26, Margin = Padding.Empty }, ref y);
            // These are four spinners for days, hours, minutes and seconds, with maxima 365, 23,
            // 59 and 59. The handlers and SelectDataLogSet index them 0 to 3 in that order.
            _interval = new[] { 365, 23, 59, 59 }.Select(max => new NumericUpDown { Maximum = max, Width = 48 }).ToArray();
            intervalRow.Controls.AddRange(_interval);
            _cbReset = AddRow("Reset item:", NewItemCombo(), ref y);
            _cbError = AddRow("Error number item:", NewItemCombo(), ref y);
            _cbTrigger = AddRow("Trigger item:", NewItemCombo(), ref y);

            Label lblItems = new Label { Text = "Logged items:", Location = new Point(350, 56), AutoSize = true };
            _lbItems = new ListBox { Location = new Point(350, 76), Size = new Size(200, 136) };
            _cbNewItem = new ComboBox { Location = new Point(350, 254), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            Button btnAddItem = new Button { Text = "Add", Location = new Point(496, 252), Size = new Size(54, 26) };
            Button btnRemove = new Button { Text = "Remove", Location = new Point(350, 218), Size = new Size(64, 26) };
            Button btnUp = new Button { Text = "Up", Location = new Point(418, 218), Size = new Size(64, 26) };
            Button btnDown = new Button { Text = "Down", Location = new Point(486, 218), Size = new Size(64, 26) };
            _gbSet.Controls.AddRange(new Control[] { lblItems, _lbItems, _cbNewItem, btnAddItem, btnRemove, btnUp, btnDown });

            // Every keystroke in the name raises RenameLogSet, so the owner can relabel the tree
            // as the user types.
            _tbDescription.TextChanged += (s, e) => Edit(() => { _logSet.Description = _tbDescription.Text; Action_Event?.Invoke(Action.RenameLogSet); });
            _checkEnabled.CheckedChanged += (s, e) => Edit(() => _logSet.Enabled = _checkEnabled.Checked);
            _checkHeader.CheckedChanged += (s, e) => Edit(() => _logSet.WriteHeader = _checkHeader.Checked);
            _tbFilename.TextChanged += (s, e) => Edit(() => _logSet.Filename = _tbFilename.Text);
            // Emptying the delimiter box leaves the set's delimiter as it was.
            _tbDelimiter.TextChanged += (s, e) => Edit(() => { if (_tbDelimiter.Text != "") _logSet.Delimiter = _tbDelimiter.Text; });
            _cbType.SelectedIndexChanged += (s, e) => Edit(() => _logSet.Type = (DataLogType) Enum.Parse(typeof(DataLogType), (string) _cbType.SelectedItem));
            // Each spinner writes all four values, so changing any one of them sets the whole
            // interval.
            foreach (NumericUpDown spin in _interval)
                spin.ValueChanged += (s, e) => Edit(() => _logSet.SetInterval((int) _interval[0].Value, (int) _interval[1].Value, (int) _interval[2].Value, (int) _interval[3].Value));
            _cbFilenameItem.SelectedIndexChanged += (s, e) => Edit(() =>
            {
                _logSet.FilenameRef = ItemRef(_cbFilenameItem);
                // The set keeps either a file name or a file name item.
                _filling = true;
                _tbFilename.Text = _logSet.Filename;
                _filling = false;
            });
            // The set takes no empty reset, error or trigger item: "(none)" changes nothing there.
            _cbReset.SelectedIndexChanged += (s, e) => Edit(() => { if (ItemRef(_cbReset) is CDataItemRef r) _logSet.ResetRef = r; });
            _cbError.SelectedIndexChanged += (s, e) => Edit(() => { if (ItemRef(_cbError) is CDataItemRef r) _logSet.ErrorRef = r; });
            _cbTrigger.SelectedIndexChanged += (s, e) => Edit(() => { if (ItemRef(_cbTrigger) is CDataItemRef r) _logSet.TriggerRef = r; });
            btnAddItem.Click += BtnAddItem_Click;
            // EditItem applies the change to the selected item, refills the list and reselects the
            // item if it is still in the set.
            btnRemove.Click += (s, e) => EditItem(item => _logSet.DeleteItem(item));
            btnUp.Click += (s, e) => EditItem(item => _logSet.MoveItemUp(item));
            btnDown.Click += (s, e) => EditItem(item => _logSet.MoveItemDown(item));

            Controls.Add(btnAddSet);
            Controls.Add(_btnDeleteSet);
            Controls.Add(_gbSet);
        }

        #region Layout helpers

        /// <summary>
        /// Adds a caption at x 12, set 4 pixels lower so it lines up with the control at x 130,
        /// then moves y to the next row. The control is returned so the caller can keep it in a
        /// field.
        /// </summary>
        private T AddRow<T>(string label, T control, ref int y) where T : Control
        {
            _gbSet.Controls.Add(new Label { Text = label, Location = new Point(12, y + 4), AutoSize = true });
            control.Location = new Point(130, y);
            _gbSet.Controls.Add(control);
            y += 32;
            return control;
        }

        private static ComboBox NewItemCombo()
        {
            return new ComboBox { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        }

        #endregion

        #region Public methods

        /// <summary>Shows a set for editing; null clears the panel.</summary>
        public void SelectDataLogSet(CDataLogSet logSet)
        {
            _logSet = logSet;
            // From here until it is cleared, every control change is a fill rather than an edit,
            // so Edit ignores it.
            _filling = true;
            // The items of a set no longer shown (a deleted one's rows are gone) leave the list
            // before it is repainted.
            _lbItems.Items.Clear();
            // When the set is null, the controls keep their old contents but are disabled, and
            // Edit ignores them because _logSet is null.
            _gbSet.Enabled = _btnDeleteSet.Enabled = logSet != null;
            if (logSet != null)
            {
                // A set's item references take no structure (a Timer or Comm).
                List<ItemChoice> dataItems = DataWorks.DataItemList.Where(o => !o.IsDeleted() && !o.IsStruct() && !string.IsNullOrEmpty(o.Tagname))
                    .OrderBy(o => o.Tagname).Select(o => new ItemChoice { DataItem = o, Text = o.Tagname }).ToList();
                // Each reference combo gets its own (none) entry and selects the set's current
                // item, or (none).
                FillItemCombo(_cbFilenameItem, dataItems, logSet.FilenameRef);
                FillItemCombo(_cbReset, dataItems, logSet.ResetRef);
                FillItemCombo(_cbError, dataItems, logSet.ErrorRef);
                FillItemCombo(_cbTrigger, dataItems, logSet.TriggerRef);
                _cbNewItem.Items.Clear();
                // The date and time choices come first and carry no data item. BtnAddItem_Click
                // turns them into an object id built from ConstType.
                _cbNewItem.Items.Add(new ItemChoice { ConstType = DataItemType.CurrentDate, Text = "<Date>" });
                _cbNewItem.Items.Add(new ItemChoice { ConstType = DataItemType.CurrentTime, Text = "<Time>" });
                _cbNewItem.Items.Add(new ItemChoice { ConstType = DataItemType.CurrentDateTime, Text = "<Date & Time>" });
                _cbNewItem.Items.AddRange(dataItems.ToArray());

                _tbDescription.Text = logSet.Description;
                _checkEnabled.Checked = logSet.Enabled;
                _checkHeader.Checked = logSet.WriteHeader;
                _tbFilename.Text = logSet.Filename;
                _tbDelimiter.Text = logSet.Delimiter;
                // This matches the names _cbType was filled with in the constructor.
                _cbType.SelectedItem = logSet.Type.ToString();
                // The set returns its interval split into days, hours, minutes and seconds, in the
                // order of the four spinners.
                logSet.GetInterval(out int days, out int hrs, out int mins, out int secs);
                _interval[0].Value = days;
                _interval[1].Value = hrs;
                _interval[2].Value = mins;
                _interval[3].Value = secs;
                FillItemList();
            }
            // The flag is cleared only after every control is filled, so none of the handlers
            // fired above wrote anything back.
            _filling = false;
        }

        /// <summary>Adds a new set to the project and shows it (New Set, File > New > DataLog Set).</summary>
        public void AddLogSet()
        {
            // With no project loaded there is no DataLogManager to add the set to.
            if (Project == null) return;
            CDataLogSet logSet = Project.DataLogManager.AddLogSet();
            SelectDataLogSet(logSet);
            Action_Event?.Invoke(Action.AddLogSet);
        }

        public void UnLoad()
        {
            // Passing null clears the item list and disables the set controls before the project
            // references are dropped.
            SelectDataLogSet(null);
            Project = null;
            DataWorks = null;
        }

        #endregion

        #region Event handlers

        private void BtnDeleteSet_Click(object sender, EventArgs e)
        {
            if (_logSet == null) return;
            if (MessageBox.Show("Delete the data log set '" + _logSet.Description + "'?", "Data Log Set",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // After the deletion no set is shown; the owner updates its tree when it receives
            // DeleteLogSet.
            Project.DataLogManager.DeleteLogSet(_logSet);
            SelectDataLogSet(null);
            Action_Event?.Invoke(Action.DeleteLogSet);
        }

        private void BtnAddItem_Click(object sender, EventArgs e)
        {
            // Nothing happens when no set is shown or nothing is picked in _cbNewItem.
            if (_logSet == null || !(_cbNewItem.SelectedItem is ItemChoice choice)) return;
            // A data item choice uses the item's own id. A date or time choice builds a DataItem
            // id whose two byte fields both carry the constant type and whose last field is 0.
            COID itemOID = choice.DataItem != null
                ? choice.DataItem.OID
                : new COID(ObjectType.DataItem, (byte) choice.ConstType, (byte) choice.ConstType, 0u);
            // The current item count is passed for the new item, which matches selecting the last
            // index after the refill.
            _logSet.AddItem(new CDataLogItem(Project.LantalorDS, _logSet.ItemList.Count, itemOID, ""));
            FillItemList();
            _lbItems.SelectedIndex = _lbItems.Items.Count - 1;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Every field handler goes through here, so changes made while filling, or with no set
        /// shown, are dropped.
        /// </summary>
        private void Edit(System.Action change)
        {
            if (_filling || _logSet == null) return;
            change();
        }

        /// <summary>
        /// With no item selected nothing changes. After a change the list is rebuilt, and the item
        /// is reselected only if the set still holds it, so nothing is selected after Remove.
        /// </summary>
        private void EditItem(System.Action<CDataLogItem> change)
        {
            if (_logSet == null || !(_lbItems.SelectedItem is CDataLogItem item)) return;
            change(item);
            FillItemList();
            if (_logSet.ItemList.Contains(item)) _lbItems.SelectedItem = item;
        }

        /// <summary>
        /// This reads _logSet directly, so callers reach it only while a set is shown.
        /// </summary>
        private void FillItemList()
        {
            _lbItems.Items.Clear();
            _lbItems.Items.AddRange(_logSet.ItemList.ToArray());
        }

        /// <summary>
        /// Selects the choice whose data item is the reference's item. A null reference, a
        /// reference with no data item, or an item left out of the list (deleted, a structure, or
        /// with no tagname) all fall back to (none).
        /// </summary>
        private static void FillItemCombo(ComboBox combo, List<ItemChoice> dataItems, CDataItemRef current)
        {
            combo.Items.Clear();
            combo.Items.Add(new ItemChoice { Text = "(none)" });
            combo.Items.AddRange(dataItems.ToArray());
            combo.SelectedItem = dataItems.FirstOrDefault(c => current?.DataItem != null && c.DataItem == current.DataItem) ?? combo.Items[0];
        }

        /// <summary>
        /// The (none), date and time choices carry no data item and give null; any other choice
        /// gives a new reference to its item.
        /// </summary>
        private static CDataItemRef ItemRef(ComboBox combo)
        {
            CDataItem di = (combo.SelectedItem as ItemChoice)?.DataItem;
            return di == null ? null : new CDataItemRef(di);
        }

        #endregion
    }
}
