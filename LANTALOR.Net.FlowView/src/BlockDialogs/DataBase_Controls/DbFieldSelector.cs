/*
 * Lets the user pick a table, a column and a data item, and records the choice in the public
 * SqlParam for the caller. The caller builds the dialog with the table list and a connection, may
 * fill SqlParam and ItemsInUse before showing it, and must set the static DataWorks when SqlParam
 * already names a table. Load fills the tables and sets a selection, which cascades through the
 * change handlers: a table fills the column list, a column's database type code fills the type
 * list, and a chosen type sets up diEntry. OK writes the selection back into SqlParam and closes
 * with OK or Cancel according to IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    public partial class DbFieldSelector : Form
    {
        public enum ItemType { Select, Insert, Update, Where, Order, From };
        /// <summary>
        /// Shared by every instance; Load looks up the stored item through it, so it has to be set
        /// before a dialog with a stored table opens.
        /// </summary>
        public static CDataWorks DataWorks;

        /// <summary>
        /// Set in the constructor and read only by InitializeUI, to pick the window title.
        /// </summary>
        private readonly ItemType _itemType;
        private readonly List<string> _tableList;
        /// <summary>
        /// FillColumnCombo hides any column whose name matches one of these parameters, whatever
        /// table that parameter names, so one column name is offered only once across all mappings.
        /// </summary>
        public List<SqlParam> ItemsInUse;
        private readonly dbCon _dbCon;
        /// <summary>
        /// It is still false while InitializeComponent runs, so the table and column handlers do
        /// nothing then; once the constructor ends they act on every change.
        /// </summary>
        private readonly bool _isInitialized;
        private DataItemEntry diEntry;

        /// <summary>
        /// Both are null while their combo has no selection.
        /// </summary>
        public string Table => (string)cbxTables.SelectedItem;
        public string Field => (string)cbxColumns.SelectedItem;
        /// <summary>
        /// Defaults to a Select parameter; the caller may replace it before showing the dialog to
        /// edit a stored mapping, and btnOK_Click writes the choice into it.
        /// </summary>
        public SqlParam SqlParam = new SqlParam(SqlItemType.Select);

        public DbFieldSelector(ItemType type, List<string> availableTables, dbCon dbCon)
        {
            InitializeComponent();
            _isInitialized = false;

            _itemType = type;
            diEntry.HideIcon = true;
            _tableList = availableTables;
            ItemsInUse = new List<SqlParam>();
            _dbCon = dbCon;

            // The item picked in diEntry is copied into SqlParam as soon as it changes, not only
            // when OK is pressed.
            diEntry.ItemChanged_Event += DataItemChanged_Callback;
            _isInitialized = true;
        }

        private void DbFieldSelector_Load(object sender, EventArgs e)
        {
            InitializeUI();
            diEntry.HideIcon = true;

            cbxTables.Items.Clear();
            cbxColumns.Items.Clear();
            cbxTables.Items.AddRange(_tableList.ToArray());
            // Selecting the first table fires cbxTables_SelectedIndexChanged, which fills the
            // columns and selects the first one; that in turn fills the type list and sets up
            // diEntry, so the dialog opens with a full default choice.
            cbxTables.SelectedIndex = 0;



            // A stored mapping reselects its table and then its column, and each selection runs
            // the same cascade before the stored item is applied.
            if (SqlParam.Table != "")
            {
                cbxTables.SelectedItem = SqlParam.Table;
                cbxColumns.SelectedItem = SqlParam.Column;
                //Get offLine Item. if wasnt created, it was corrupted or something.
                var di = DataWorks.FindByOID(SqlParam.ItemOID);
                // An ORDER BY field has no data item to show.
                if (di == null && SqlParam.ItemOID == null) return;

                var diRef = new CDataItemRef(di, new COID());
                // Selecting the type fires its handler, which runs diEntry.Setup for that type, so
                // the stored item has to be applied after this line.
                // An item deleted in IOView shows the type its OID holds.
                cbxDiType.SelectedItem = (di?.BaseType ?? SqlParam.ItemOID.BaseType).ToString();
                //Don't change this. Type order concern.
                diEntry.Setup(diRef, DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.Float, FieldFilter.None);                
            }
        }

        /// <summary>
        /// Titles the window by the item type given to the constructor; From, or any other value,
        /// throws, so the dialog cannot load for it.
        /// </summary>
        private void InitializeUI()
        {
            switch (_itemType)
            {
                case ItemType.Select:
                    Text = @"SELECT Mapping";
                    break;
                case ItemType.Insert:
                    Text = @"UPDATE Mapping";
                    break;
                case ItemType.Update:
                    Text = @"INSERT Mapping";
                    break;
                case ItemType.Where:
                    Text = @"WHERE Mapping";
                    break;
                case ItemType.Order:
                    Text = @"ORDER BY Fields";
                    break;
                default:
                    throw new Exception(@"Invalid item type for mapping tab");
            }
            // IsValid asks nothing of diEntry for an Order parameter, so its type list and item
            // entry are hidden.
            diEntry.Visible = !(SqlParam.Type == SqlItemType.Order);
            cbxDiType.Visible = !(SqlParam.Type == SqlItemType.Order);
        }

        /// <summary>
        /// Rebuilds the column list from the connection, skipping every name already in ItemsInUse;
        /// if all the columns are in use, the list ends up empty.
        /// </summary>
        private void FillColumnCombo(string csTable)
        {
            cbxColumns.Items.Clear();
            var fields = _dbCon.ColumnNames(csTable);
            foreach (var columnName in fields)
            {
                if (ItemsInUse.Find(o => o.Column == columnName) != null)
                    continue;
                cbxColumns.Items.Add(columnName);
            }
        }
        /// <summary>
        /// Offers the data item types that fit a column type code, then selects the first one,
        /// which fires cbxDiType_SelectedIndexChanged. For example, code 4 gives Float then Array,
        /// and Float is selected; a code not listed here gives Array alone. Each entry must be a
        /// DataItemType member name, because the type handler parses it with Enum.Parse.
        /// </summary>
        private void FillDiTypeCombo(int dataType)
        {
            cbxDiType.Items.Clear();
            lblDbColType.Text = $"DB Col Type: {dataType}";
            switch (dataType)
            {
                case 2://SmallInt
                case 3://Int
                case 11://bit
                case 17://TinyInt
                    cbxDiType.Items.Add("Flag");
                    cbxDiType.Items.Add("Byte");
                    cbxDiType.Items.Add("Number");
                    cbxDiType.Items.Add("Output");
                    break;
                case 4://Real
                case 5://Float
                case 6://money
                    cbxDiType.Items.Add("Float");
                    break;
                case 72://Guid
                case 129://Char
                case 130://VarChar
                    cbxDiType.Items.Add("String");
                    break;
                case 131://Decimal
                    cbxDiType.Items.Add("Float");
                    break;
            }
            cbxDiType.Items.Add("Array");
            cbxDiType.SelectedIndex = 0;
        }
        /// <summary>
        /// Runs when the user picks an item in diEntry and keeps SqlParam.ItemOID in step with it.
        /// </summary>
        private void DataItemChanged_Callback(object sender, CItemRef itemRef)
        {
            SqlParam.ItemOID = diEntry.DataItemRef.DataItem.OID;
        }

        #region Control Events
        /// <summary>
        /// SqlParam is written before validation, so it holds the new table, column and item even
        /// when the dialog then closes with Cancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SqlParam.Table = (string)cbxTables.SelectedItem;
            SqlParam.Column = (string)cbxColumns.SelectedItem;
            // With no item chosen, the item fields keep their earlier values.
            if(diEntry.DataItemRef != null)
            {
                SqlParam.ItemOID = diEntry.DataItemRef.GetOID();
                SqlParam.ItemName = diEntry.DataItemRef.GetIndexTagname();
                SqlParam.DiType = diEntry.DataItemRef.BaseType;
            }

            // An invalid choice still closes the dialog, but reports Cancel.
            DialogResult = IsValid() ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Reads SqlParam, so btnOK_Click must fill it first; a type the switch does not list is
        /// judged by its table and column alone.
        /// </summary>
        private bool IsValid()
        {
            var valid = true;
            // Column is null when the table offered no column to select.
            valid = valid && SqlParam.Table != "" && !string.IsNullOrEmpty(SqlParam.Column);
            // An Order parameter counts as valid even with no table or column; the four types
            // above also need a chosen data item.
            switch (SqlParam.Type)
            {
                case SqlItemType.Select:
                case SqlItemType.Where:
                case SqlItemType.Value:
                case SqlItemType.Index:
                    valid = valid && diEntry.DataItemRef != null;
                    break;
                case SqlItemType.Order:
                    valid = true;
                    break;
            }
            return valid;
        }
        
        /// <summary>
        /// Escape closes the dialog with Cancel and is reported as handled, so no control receives
        /// it; every other key goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.Escape) return base.ProcessCmdKey(ref msg, keyData);
            DialogResult = DialogResult.Cancel;
            Close();
            return true;
        }
        
        private void cbxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_isInitialized) return;
            var table = (string)cbxTables.SelectedItem;
            FillColumnCombo(table);
            // Nothing is selected when every column of the table is already in ItemsInUse, because
            // the list is then empty.
            if (cbxColumns.Items.Count > 0) cbxColumns.SelectedIndex = 0;
        }
        /// <summary>
        /// Reads the type code of the chosen column of the chosen table from the connection and
        /// rebuilds the type list from it.
        /// </summary>
        private void cbxColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_isInitialized) return;
            var table = (string)cbxTables.SelectedItem;
            var column = (string)cbxColumns.SelectedItem;
            var dataType = _dbCon.DataType(table, column);
            FillDiTypeCombo(dataType);
        }
        /// <summary>
        /// Has no _isInitialized guard, so it runs whenever FillDiTypeCombo or Load selects a type;
        /// Enum.Parse throws if the text is not a DataItemType member name.
        /// </summary>
        private void cbxDiType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var diType = (DataItemType)Enum.Parse(typeof(DataItemType), (string)cbxDiType.SelectedItem);
            diEntry.Setup(diType, DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.Float, FieldFilter.None);
        }
        #endregion
    }
}
