/*
 * Shows a caller-supplied list of SelectorListItem entries as a checkbox list and lets the user
 * pick among them, in single- or multi-selection mode. The Enabled flag on each item is the live
 * state: user clicks change it through the ItemCheck handler, and SetCheckedState copies it back
 * onto every checkbox. OK gathers the enabled items into SelectedItemList and Cancel empties that
 * list. SingleSelection is read on each click, so set it before showing the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace DALSALIA {
    public class DlgItemsSelector : Form {
        /// <summary>
        /// True while SetCheckedState writes the checkboxes, so the ItemCheck handler ignores
        /// changes the code makes itself.
        /// </summary>
        bool _fillingDialog;
        /// <summary>
        /// Index into ItemList of the item checked in single-selection mode, or -1 when none is.
        /// </summary>
        int _checkedIndex;
        Button btnOK;
        Button btnCancel;
        ListView _itemListView;

        List<SelectorListItem> _selectedItemList = new List<SelectorListItem>();

        IContainer components = null;

        public List<SelectorListItem> ItemList { get; set; }
        public bool SingleSelection { get; set; }

        public List<SelectorListItem> SelectedItemList => _selectedItemList;

        /// <summary>
        /// The list is kept by reference, so Enabled changes made in the dialog are visible to the
        /// caller.
        /// </summary>
        public DlgItemsSelector(List<SelectorListItem> itemList) {
            InitializeComponent();

            SingleSelection = false;

            _itemListView.CheckBoxes = true;
            _itemListView.Sorting = SortOrder.Ascending;
            _itemListView.GridLines = true;
            _itemListView.View = View.List;

            ItemList = itemList;
        }

        private void DlgItemsSelector_Load(object sender, EventArgs e) {
            _checkedIndex = -1;

            for (int i = 0; i < ItemList.Count; ++i) {
                SelectorListItem folderListItem = ItemList[i];

                ListViewItem item = new ListViewItem(folderListItem.Description);
                // Tag keeps the position in ItemList because ascending Sorting reorders the
                // ListView items, so every lookup goes through Tag rather than the ListView index.
                item.Tag = i;

                _itemListView.Items.Add(item);

                // _checkedIndex ends at the last enabled item; with items 1 and 3 enabled it
                // becomes 3.
                if (folderListItem.Enabled)
                    _checkedIndex = i;
            }

            SetCheckedState();
        }

        void SetCheckedState() {
            _fillingDialog = true;

            for (int i = 0; i < _itemListView.Items.Count; ++i) {
                ListViewItem item = _itemListView.Items[i];
                item.Checked = ItemList[(int)item.Tag].Enabled;
            }

            _fillingDialog = false;
        }

        void UpdateCheckedState(int index) {
            if (SingleSelection) {
                // Clicking the item that is already checked changes nothing, so in single mode
                // that item cannot be cleared by clicking it.
                if (index != _checkedIndex) {
                    _checkedIndex = index;

                    // Enables only the clicked item and disables every other one.
                    for (int i = 0; i < ItemList.Count; ++i) {
                        ItemList[i].Enabled = i == _checkedIndex;
                    }
                }
            }
            else
                ItemList[index].Enabled = !ItemList[index].Enabled;

            SetCheckedState();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Only the result list is cleared; Enabled flags toggled on ItemList during the
            // session stay as they were set.
            _selectedItemList.Clear();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Items are added in ItemList order, not in the sorted display order.
            foreach (SelectorListItem item in ItemList)
                if (item.Enabled)
                    _selectedItemList.Add(item);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void _itemListView_ItemCheck(object sender, ItemCheckEventArgs e) {
            if (_fillingDialog) return;

            int index = (int)_itemListView.Items[e.Index].Tag;
            UpdateCheckedState(index);
            // NewValue is forced from Enabled, so the checkbox shows the model's state rather than
            // the toggled value the ListView proposed.
            e.NewValue = ItemList[index].Enabled ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Load, Click and ItemCheck handlers the rest of the class
        /// relies on; btnCancel both returns Cancel and serves as the form's Esc CancelButton.
        /// </summary>
        private void InitializeComponent() {
            btnOK = new Button();
            btnCancel = new Button();
            _itemListView = new ListView();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(129, 263);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(210, 263);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // _itemListView
            // 
            _itemListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _itemListView.HideSelection = false;
            _itemListView.Location = new System.Drawing.Point(12, 12);
            _itemListView.Name = "_itemListView";
            _itemListView.Size = new Size(273, 232);
            _itemListView.TabIndex = 3;
            _itemListView.UseCompatibleStateImageBehavior = false;
            _itemListView.ItemCheck += new ItemCheckEventHandler(_itemListView_ItemCheck);
            // 
            // DlgItemsSelector
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(297, 298);
            ControlBox = false;
            Controls.Add(_itemListView);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Name = "DlgItemsSelector";
            Text = "DlgSelectorList";
            Load += new EventHandler(DlgItemsSelector_Load);
            ResumeLayout(false);

        }
    }
}
