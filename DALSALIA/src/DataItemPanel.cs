/*
 * Shows one data item type's items in a read-only grid, with one row per item that is not deleted,
 * ordered by tagname. Each row's Tag holds its CDataItem. SetDataItemType refills the grid. The
 * Cross Reference button and a row double-click both raise Action.XRef through RaiseXRef, and the
 * owner then reads SelectedDataItemOID from the current row. UnLoad empties the grid and drops the
 * project references.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace DALSALIA
{
    /// <summary>
    /// Info panel of the data item type chosen in the explorer: its data items, and the cross
    /// reference of the selected one.
    /// </summary>
    public class DataItemPanel : InfoPanelBase
    {
        /// <summary>
        /// This is the only request the panel makes of its owner, and it carries no data, so the
        /// handler reads SelectedDataItemOID.
        /// </summary>
        public enum Action { XRef }

        public delegate void ActionHandler(Action action);
        public event ActionHandler Action_Event;

        private readonly Label _lblType;
        private readonly DataGridView _grid;
        private readonly Button _btnXRef;

        /// <summary>The data item of the selected row, or null.</summary>
        public COID SelectedDataItemOID => (_grid.CurrentRow?.Tag as CDataItem)?.OID;

        public DataItemPanel()
        {
            _lblType = new Label { Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            _btnXRef = new Button { Text = "Cross Reference", Location = new Point(12, 38), Size = new Size(130, 26), Enabled = false };
            _btnXRef.Click += (s, e) => RaiseXRef();
            // The size is taken from the panel's size at construction, and the four-side anchor
            // then keeps the 12-pixel margins as the panel resizes.
            _grid = new DataGridView
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(12, 72),
                Size = new Size(Width - 24, Height - 84),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Control
            };
            // The column order matches the order of the values passed to Rows.Add in
            // SetDataItemType.
            foreach (string header in new[] { "Tagname", "Description", "Initial Value", "I/O Mapping", "Read Only", "Retentive" })
                _grid.Columns.Add(header, header);
            _grid.SelectionChanged += (s, e) => _btnXRef.Enabled = _grid.CurrentRow != null;
            // Header cells report RowIndex -1, so double-clicking a header raises nothing.
            _grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) RaiseXRef(); };
            Controls.Add(_lblType);
            Controls.Add(_btnXRef);
            Controls.Add(_grid);
        }

        /// <summary>Lists the project's data items of a type, by tagname.</summary>
        public void SetDataItemType(DataItemType diType)
        {
            _lblType.Text = k.DIType2Text[diType];
            _grid.Rows.Clear();
            foreach (CDataItem di in DataWorks.FindAll(diType).Where(o => !o.IsDeleted()).OrderBy(o => o.Tagname))
            {
                int index = _grid.Rows.Add(di.Tagname, di.Description, di.InitValueString, di.IOMapping, di.ReadOnly, di.Retentive);
                // This Tag is what SelectedDataItemOID reads back.
                _grid.Rows[index].Tag = di;
            }
            // A refill may leave no current row (for example, a type with no items), so the button
            // state is set here as well as by SelectionChanged.
            _btnXRef.Enabled = _grid.CurrentRow != null;
        }

        public void UnLoad()
        {
            _grid.Rows.Clear();
            _lblType.Text = "";
            Project = null;
            DataWorks = null;
        }

        private void RaiseXRef()
        {
            // Nothing is raised unless the current row holds a data item.
            if (SelectedDataItemOID != null) Action_Event?.Invoke(Action.XRef);
        }
    }
}
