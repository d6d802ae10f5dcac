/*
 * Shows the rows of a cross-reference table in a read-only grid, either all of them or only those
 * of one data item or one data item type. Setup must be called first with the project and table;
 * until then ReloadGrid leaves the grid empty. Setup, XRefDataItem, XRefDataType and the Show All
 * button each set the two filter fields, with at most one of them non-null, and then rebuild the
 * grid. Each row keeps its document OID in its Tag, so a double-click can raise Action_Event with
 * that OID and the row's Location text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace DALSALIA
{
    /// <summary>
    /// The XRef tab of the messages pane: the project's cross reference, all of it, of one data
    /// item or of one data item type. A double-click on a row asks the host to go to its place.
    /// </summary>
    public class XRefGridControl : UserControl
    {
        public enum XRefAction { XREF_GOTO }

        /// <summary>
        /// docOID comes from the clicked row's Tag and location from its Location column, as
        /// ReloadGrid stored them.
        /// </summary>
        public delegate void XrefActionEventHandler(XRefAction action, COID docOID, string location);
        public event XrefActionEventHandler Action_Event;

        private CProject _project;
        private LantalorXref.CrossReferenceDataTable _xrefTable;
        private COID _filterItem;
        private DataItemType? _filterType;

        private readonly Label _lblFilter;
        private readonly DataGridView _grid;

        public XRefGridControl()
        {
            Button btnShowAll = new Button { Text = "Show All", Location = new Point(4, 4), Size = new Size(84, 26) };
            btnShowAll.Click += (s, e) => { _filterItem = null; _filterType = null; ReloadGrid(); };
            _lblFilter = new Label { Location = new Point(96, 9), AutoSize = true };
            _grid = new DataGridView
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(4, 34),
                Size = new Size(Width - 8, Height - 38),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Control
            };
            // Column order matches the values passed to Rows.Add in ReloadGrid;
            // Grid_CellDoubleClick reads Location by its index 3.
            foreach (string header in new[] { "Document", "Tagname", "Type", "Location", "Description", "Use" })
                _grid.Columns.Add(header, header);
            _grid.CellDoubleClick += Grid_CellDoubleClick;
            Controls.Add(btnShowAll);
            Controls.Add(_lblFilter);
            Controls.Add(_grid);
        }

        /// <summary>
        /// Replaces the project and table and clears any filter, so a new table always opens on all
        /// references.
        /// </summary>
        public void Setup(CProject project, LantalorXref.CrossReferenceDataTable xrefTable)
        {
            _project = project;
            _xrefTable = xrefTable;
            _filterItem = null;
            _filterType = null;
            ReloadGrid();
        }

        public void XRefDataItem(COID diOID)
        {
            _filterItem = diOID;
            _filterType = null;
            ReloadGrid();
        }

        public void XRefDataType(DataItemType diType)
        {
            _filterItem = null;
            _filterType = diType;
            ReloadGrid();
        }

        /// <summary>
        /// Rebuilds every row from the table, so it must be called again after the table changes.
        /// With no table, the grid stays empty and the filter label keeps its old text.
        /// </summary>
        public void ReloadGrid()
        {
            _grid.Rows.Clear();
            if (_xrefTable == null) return;

            if (_filterItem != null)
                _lblFilter.Text = "References of " + TagnameOf(_filterItem);
            else if (_filterType != null)
                _lblFilter.Text = "References of the type " + (k.DIType2Text.TryGetValue(_filterType.Value, out string text) ? text : _filterType.ToString());
            else
                _lblFilter.Text = "All references";

            foreach (LantalorXref.CrossReferenceRow row in _xrefTable)
            {
                // Fields of a deleted DataRow can't be read, so such rows are skipped before
                // ItemOID is touched.
                if (row.RowState == DataRowState.Deleted) continue;
                COID itemOID = new COID(row.ItemOID);
                if (_filterItem != null && itemOID != _filterItem) continue;
                // A row passes the type filter if either its own ItemType or the RootType of its
                // item OID equals the filter. It is dropped only when both differ.
                if (_filterType != null && row.ItemType != (int) _filterType.Value && itemOID.RootType != _filterType.Value) continue;

                COID docOID = new COID(row.DocumentOID);
                int index = _grid.Rows.Add(DocumentName(docOID), TagnameOf(itemOID),
                    k.DIType2Text.TryGetValue((DataItemType) row.ItemType, out string typeText) ? typeText : ((DataItemType) row.ItemType).ToString(),
                    row.LocationID, row.LocationDesc, row.LocationUse);
                // The document OID travels with the row, so the double-click can send it without
                // reading the table again.
                _grid.Rows[index].Tag = docOID;
            }
        }

        private string TagnameOf(COID diOID)
        {
            // With no project, or when the item isn't found, the tagname falls back to "0x"
            // followed by the OID's HexValue.
            CDataItem di = _project?.DataWorks.FindByOID(diOID);
            return di != null ? di.Tagname : "0x" + diOID.HexValue;
        }

        private string DocumentName(COID docOID)
        {
            switch (docOID.ObjType)
            {
                case ObjectType.Flowchart:
                    CFlowchartBase chart = _project.FlowWorks.FCContainer.FindByOID(docOID);
                    return chart != null ? chart.Name : "Flowchart 0x" + docOID.HexValue;
                case ObjectType.DataLogSet:
                    CDataLogSet logSet = _project.DataLogManager.FindByOID(docOID);
                    return logSet != null ? logSet.Description : "Data log set 0x" + docOID.HexValue;
                default:
                    // Other document kinds show a raw value of 1 as the I/O Map and anything else
                    // as its hex OID.
                    return docOID.RawValue == 1 ? "I/O Map" : "0x" + docOID.HexValue;
            }
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the column header gives RowIndex -1 and has no row to send.
            if (e.RowIndex < 0) return;
            DataGridViewRow row = _grid.Rows[e.RowIndex];
            Action_Event?.Invoke(XRefAction.XREF_GOTO, (COID) row.Tag, (string) row.Cells[3].Value);
        }
    }
}
