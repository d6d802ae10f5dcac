/*
 * Edits an SQL block through a dialog. It loads the block's query from its AuxInfo into radio
 * buttons, a table check list and three grids (field-to-tag mapping, WHERE filters, ORDER BY), and
 * on OK writes the rebuilt expression string and AuxInfo back to the block. Each grid is kept in
 * step with a SqlParam list (_mappingItems, _whereItems, _orderItems) by one-based Sequence, and
 * the checked tables feed _availableTables and _fromItems. GetNewSqlExpression pushes all of these
 * into the shared _query. Editing a grid needs an open database connection and at least one
 * checked table, and changing the query type or the database clears the lists and grids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls;
using LANTALOR.Net.FlowView.Dialogs;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs;

public partial class DlgSQLBlock : DlgBlockEditBase
{
    private readonly CDataWorks _dataWorks;
    /// <summary>
    /// The block being edited. The constructor casts it with as and uses it at once, so callers
    /// must pass a CSQLBlock.
    /// </summary>
    private readonly CSQLBlock _block;
    private readonly int _chartID;
    /// <summary>
    /// Working copy that the entry callbacks keep up to date. OK and Validate instead build a fresh
    /// expression from the entry controls.
    /// </summary>
    private readonly CSqlExpression _expression;
    /// <summary>
    /// Query state shared by every handler. It is loaded from the block's AuxInfo and written back
    /// by btnOK_Click through GetAuxInfo.
    /// </summary>
    private readonly SqlQuery _query;
    private readonly CDataItem _diQuery;
    /// <summary>
    /// Built from the query's connect string. ChangeDB_Click hands it to DlgDbConnection and reads
    /// the changed connection back from it, and each new dbCon is opened from it.
    /// </summary>
    private readonly DbProvider _provider;
    /// <summary>
    /// Set as the constructor's last step. Until then radioQueryType_CheckChanged ignores the radio
    /// changes made by InitializeExpression, which would otherwise clear the query being loaded.
    /// </summary>
    private readonly bool _initialized = false;

    /// <summary>
    /// References behind the five data item entries, built from the expression's OIDs; each is null
    /// where the expression has no OID.
    /// </summary>
    private CDataItemRef _retFlagRef;
    private CDataItemRef _retNumberRef;
    private CDataItemRef _retStringRef;
    private CDataItemRef _selectIndexRef;
    private CDataItemRef _whereIndexRef;

    /// <summary>
    /// Column positions of gridMapping, in the order the designer adds its columns; the cell
    /// handlers use them as indexes.
    /// </summary>
    private enum MapGridCol
    {
        ID,
        Field,
        Tagname,
        Type
    }

    /// <summary>
    /// Column positions of gridWhere. Operator and AndOr are combo columns edited in place; the
    /// other cells are filled from the field selector.
    /// </summary>
    private enum WhereGridCol
    {
        ID,
        Field,
        Operator,
        Tagname,
        Type,
        AndOr
    }

    /// <summary>
    /// Column positions of gridOrder; only Order is edited in place.
    /// </summary>
    private enum OrderGridCol
    {
        ID,
        Field,
        Order
    }

    /// <summary>
    /// Maps each query type except None to its radio button; InitializeExpression uses it to check
    /// the button of the loaded type.
    /// </summary>
    private Dictionary<SqlQueryType, RadioButton> _queryTypeButtonMap;

    /// <summary>
    /// Open database connection. It is null before connecting, after a failed Connect, and after
    /// the database is changed.
    /// </summary>
    private dbCon _dbCon;

    /// <summary>
    /// Table names listed in chkListTables; replaced by the database's full table list once
    /// connected.
    /// </summary>
    private List<string> _tableList = new();

    /// <summary>
    /// Tables currently checked in chkListTables, kept up to date by chkListTables_Click. The field
    /// selectors offer only these, and CheckGridPrerequisites refuses grid edits while the list is
    /// empty.
    /// </summary>
    private List<string> _availableTables = new();

    /// <summary>
    /// Column information read from the connection in ConnectToDatabase.
    /// </summary>
    private DataTable _columnTable = null;

    /// <summary>
    /// Items behind the grid rows, matched by one-based Sequence, so row 0 holds Sequence 1; the
    /// blank last grid row has no item. _fromItems holds one From item per checked table.
    /// </summary>
    private List<SqlParam> _mappingItems = new();
    private List<SqlParam> _whereItems = new();
    private List<SqlParam> _orderItems = new();
    private List<SqlParam> _fromItems = new();

    public DlgSQLBlock(CBlockBase block, EditDialogTab tab)
    {
        // Set before InitializeComponent creates the DataItemEntry controls.
        DataItemEntry.SetDataWorksRef(block.DataWorks);
        InitializeComponent();
        // Must run before InitializeExpression, which looks up the loaded query type's radio
        // button in this map.
        FillUIMaps();

        _block = block as CSQLBlock;
        _chartID = _block.Flowchart.OID.ChartID;
        // The entries' callbacks write to a copy, so Cancel leaves the block's expression as it was.
        _expression = new CSqlExpression(block.Expression);
        _dataWorks = _block.Flowchart.DataWorks;

        // Static references, set before the SqlQuery is constructed and before any DbFieldSelector
        // opens.
        SqlQuery.DataWorks = _dataWorks;
        DbFieldSelector.DataWorks = _dataWorks;

        // The query is rebuilt from the block's AuxInfo under an OID derived from the block. The
        // same OID finds the data item whose tagname gives a new query its name.
        var queryOid = CSqlExpression.CreateSqlQueryOID(block);
        _query = new SqlQuery(queryOid, _block.AuxInfo);
        _diQuery = _block.DataWorks.FindByOID(queryOid);
        _provider = new DbProvider(_query.ConnectString);

        //Set up other grid events
        gridWhere.CellValueChanged += gridWhere_CellValueChanged;
        // Subscribed here rather than in the designer. The dirty-state handlers commit each combo
        // pick so that the value-changed handlers see it straight away.
        gridWhere.CurrentCellDirtyStateChanged += gridWhere_CurrentCellDirtyStateChanged;
        gridOrder.CellValueChanged += gridOrder_CellValueChanged;
        gridOrder.CurrentCellDirtyStateChanged += gridOrder_CurrentCellDirtyStateChanged;


        //Initialize UI
        InitializeUI();
        InitializeExpression();

        // Connects at once when the query already has a connection string. On success the check
        // list is refilled with the database's tables.
        ConnectToDatabase();

        // SaveProperties is paired with RestoreProperties in btnCancel_Click.
        SaveProperties(_block);
        PropertiesControl.Initialize(_block);

        // Opens on the tab the caller asked for, using the tab value's integer position.
        tabControl.SelectedIndex = (int)tab;
        _initialized = true;
    }

    #region Block Dialog UI Methods
    /// <summary>
    /// Wires the entry callbacks, sets each entry's data type, tags the radio buttons with their
    /// query types for radioQueryType_CheckChanged, and sizes and locks the grid columns. The two
    /// index entries are first set up with chart 0; InitializeExpression sets them up again with
    /// the block's chart.
    /// </summary>
    private void InitializeUI()
    {

        //Set up CDataItemEntrys
        diEntryInProcessFlag.ItemChanged_Event += RetFlagItemChangedCallback;
        diEntryResultNumber.ItemChanged_Event += RetNumberItemChangedCallback;
        diEntryResultString.ItemChanged_Event += RetStringItemChangedCallback;
        diSelectIndex.ItemChanged_Event += SelectIndexItemChangedCallback;
        diSelectIndex.Setup(DataItemType.Number, DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.All, FieldFilter.None);
        diWhereIndex.ItemChanged_Event += WhereIndexItemChangedCallback;
        diWhereIndex.Setup(DataItemType.Number, DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.All, FieldFilter.None);

        //Set up Static properties
        diEntryInProcessFlag.Setup(DataItemType.Flag, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
        diEntryResultNumber.Setup(DataItemType.Number, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);
        diEntryResultString.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        // set button tags
        radioSelectQuery.Tag = SqlQueryType.Select;
        radioInsertQuery.Tag = SqlQueryType.Insert;
        radioUpdateQuery.Tag = SqlQueryType.Update;
        radioDeleteQuery.Tag = SqlQueryType.Delete;
        radioFreeFormQuery.Tag = SqlQueryType.FreeForm;

        ///set gridMapping column widths
        var width = (gridMapping.Width - 115); //subtract the width of the type column and indexcolumn
        gridMapping.Columns[0].Width = 25;
        gridMapping.Columns[1].Width = (int)(width * .6);
        gridMapping.Columns[2].Width = (int)(width * .4);
        gridMapping.Columns[3].Width = 65;

        //set gridWhere column widths.
        width = (gridMapping.Width - (235));
        gridWhere.Columns[0].Width = 25;
        gridWhere.Columns[1].Width = (int)(width * .6);
        gridWhere.Columns[2].Width = 60;
        gridWhere.Columns[3].Width = (int)(width * .4);
        gridWhere.Columns[4].Width = 65;
        gridWhere.Columns[5].Width = 60;

        //Set gridOrder column widths
        width = (gridMapping.Width - 150); //subtract the width of the type column and indexcolumn
        gridOrder.Columns[0].Width = 25;
        gridOrder.Columns[1].Width = width;
        gridOrder.Columns[2].Width = 100;

        //Set Column Read Only properties
        gridWhere.Columns[0].ReadOnly = true;
        gridWhere.Columns[1].ReadOnly = true;
        gridWhere.Columns[2].ReadOnly = false;
        gridWhere.Columns[3].ReadOnly = true;
        gridWhere.Columns[4].ReadOnly = true;
        gridWhere.Columns[5].ReadOnly = true;   // read only until row is added.

        gridOrder.Columns[0].ReadOnly = true;
        gridOrder.Columns[1].ReadOnly = true;
        gridOrder.Columns[2].ReadOnly = false;
    }

    /// <summary>
    /// Loads the expression's data items into the entries and the query into the controls, then
    /// fills the table list and the three grids from the query. A query of type None is treated as
    /// new and given SELECT with the first select type, so the radio map lookup below always finds
    /// a button.
    /// </summary>
    private void InitializeExpression()
    {
        _retFlagRef = _expression.RetFlagOID == null ? null : new CDataItemRef(_expression.RetFlagOID, null);
        diEntryInProcessFlag.Setup(_retFlagRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        _retNumberRef = _expression.RetNumberOID == null ? null : new CDataItemRef(_expression.RetNumberOID, null);
        diEntryResultNumber.Setup(_retNumberRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        _retStringRef = _expression.RetStringOID == null ? null : new CDataItemRef(_expression.RetStringOID, null);
        diEntryResultString.Setup(_retStringRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        _selectIndexRef = _expression.SelectIndexOID == null ? null : new CDataItemRef(_expression.SelectIndexOID, null);
        diSelectIndex.Setup(_selectIndexRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        _whereIndexRef = _expression.WhereIndexOID == null ? null : new CDataItemRef(_expression.WhereIndexOID, null);
        diWhereIndex.Setup(_whereIndexRef, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.All, FieldFilter.None);

        if (_query.QueryType == SqlQueryType.None)
        {
            //first time through
            txtQueryName.Text = _diQuery.Tagname;

            //default to SELECT
            radioSelectQuery.Checked = true;
            cbxSelectType.SelectedIndex = 0;
            cbxSelectType.Enabled = true;
            _query.QueryType = SqlQueryType.Select;
            _query.SelectType = (SqlSelectType)cbxSelectType.SelectedIndex;
        }

        txtQueryName.Text = _query.Name;
        // Checking the button raises CheckedChanged, but radioQueryType_CheckChanged returns early
        // because _initialized is still false, so the loaded query is kept.
        _queryTypeButtonMap[_query.QueryType].Checked = true;
        cbxSelectType.Enabled = _query.QueryType == SqlQueryType.Select;
        // Setting the index raises cbxSelectType_SelectedIndexChanged, which writes the same
        // select type back to the query.
        if (cbxSelectType.Enabled) cbxSelectType.SelectedIndex = (int)_query.SelectType;
        textSqlStatement.Text = _query.GetQueryString(SqlQuery.StringOptions.ForDisplay);
        textConnectionString.Text = _query.GetConnectDisplayString();
        txtDataSource.Text = _provider.DataSource ?? "";

        // EnableTabs reads _availableTables, which is still empty here. Checking the referenced
        // tables next updates the DELETE FROM text through chkListTables_Click.
        EnableTabs(_query.QueryType);
        FillTableCheckListBox();
        FillMappingGrid();
        FillWhereGrid();
        FillOrderGrid();
    }

    /// <summary>
    /// Lists only the tables the saved query refers to, all checked, so they show before any
    /// connection exists. Each SetItemCheckState raises ItemCheck, so chkListTables_Click adds the
    /// table to _availableTables and rebuilds _fromItems.
    /// </summary>
    private void FillTableCheckListBox()
    {
        _tableList.Clear();
        chkListTables.Items.Clear();
        var usedTables = _query.GetReferencedTables();
        for (var i = 0; i < usedTables.Count; i ++)
        {
            _tableList.Add(usedTables[i]);
            chkListTables.Items.Add(usedTables[i]);
            chkListTables.SetItemCheckState(i, CheckState.Checked);
        }
    }

    /// <summary>
    /// Builds one row per saved select item: its sequence, its field, the tagname of its data item
    /// and the base type of its OID.
    /// </summary>
    private void FillMappingGrid()
    {
        _mappingItems = _query.GetParams(SqlItemType.Select);

        var rows = new List<DataGridViewRow>();
        foreach (var param in _mappingItems)
        {
            // A mapped item deleted in IOView shows no tag name.
            var di=_dataWorks.FindByOID(param.ItemOID);
            rows.Add(new DataGridViewRow());
            rows[rows.Count - 1].CreateCells(gridMapping, param.Sequence, param.Field, di?.Tagname, param.ItemOID.BaseType);
        }
        gridMapping.Rows.AddRange(rows.ToArray());
    }
    
    /// <summary>
    /// Builds WHERE rows from the saved items, then opens and fills the AND/OR cell on every row
    /// except the last, since each connector joins a condition to the next one. With three
    /// conditions, rows 0 and 1 get their saved connector, and row 2 stays read-only and empty.
    /// </summary>
    private void FillWhereGrid()
    {
        _whereItems = _query.GetParams(SqlItemType.Where);

        var rows = new List<DataGridViewRow>();
        for (var i = 0; i < _whereItems.Count; i ++)
        {
            SqlParam param = _whereItems[i];
            var di = _dataWorks.FindByOID(param.ItemOID);
            rows.Add(new DataGridViewRow());
            rows[i].CreateCells(gridWhere, param.Sequence, param.Field, param.GetOperator(), di?.Tagname, di?.BaseType, "");
        }
        gridWhere.Rows.AddRange(rows.ToArray());

        for (var i = 0; i < _whereItems.Count -1; i ++)
        {
            var comboBoxCell = gridWhere.Rows[i].Cells[5] as DataGridViewComboBoxCell;
            comboBoxCell.ReadOnly = false;
            comboBoxCell.Value = _whereItems[i].GetAndOr();
        }
            
    }

    /// <summary>
    /// Builds ORDER BY rows of sequence, field and ASC/DESC from the saved order items.
    /// </summary>
    private void FillOrderGrid()
    {
        _orderItems = _query.GetParams(SqlItemType.Order);

        var rows = new List<DataGridViewRow>();

        foreach (SqlParam param in _orderItems)
        {
            rows.Add(new DataGridViewRow());
            rows[rows.Count - 1].CreateCells(gridOrder, param.Sequence, param.Field, param.GetOrder());
        }
        gridOrder.Rows.AddRange(rows.ToArray());
    }

    #endregion


    #region Form Event Methods

    #region Button Methods

    /// <summary>
    /// Validates a freshly built expression and, unless stopped, stores its string and the query's
    /// AuxInfo on the block. Only the first queued message decides. An error keeps the dialog open.
    /// For a warning, Cancel closes the dialog as cancelled without storing, No returns to editing,
    /// and any other answer goes on to store. A message of another severity does not stop the
    /// store.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        var expression = GetNewSqlExpression();

        //Validate expression
        expression.Validate(ValidateMode.Verify);
        if (_block.ErrorQueue.Count > 0) //check for critical errors
        {
            BuildMessage bm = _block.ErrorQueue.Dequeue();
            if (bm.Severity == Severity.Error)
            {
                ShowValidationMessage dlgMessage = new(k.BlockTitle[_block.Type], bm);
                dlgMessage.ShowDialog();
                return;
            }
            if (bm.Severity == Severity.Warning)
            {
                ShowValidationMessage dlgMessage = new(k.BlockTitle[_block.Type], bm);
                var result = dlgMessage.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
                else if (result == DialogResult.No)
                {
                    return;
                }
            }
        }
        _block.ExpressionString = expression.GetExpressionString();
        _block.AuxInfo = _query.GetAuxInfo();

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Restores the properties recorded in the constructor. The block's expression and AuxInfo are
    /// written only by btnOK_Click, so here they stay as they were.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        RestoreProperties(_block);
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// The designer creates btnHelp disabled.
    /// </summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Runs the same check as OK but stores nothing. Only the first queued message is shown, with
    /// its severity in the text; a message of any other severity shows no dialog.
    /// </summary>
    private void btnValidate_Click(object sender, EventArgs e)
    {
        var expression = GetNewSqlExpression();

        //Validate expression
        expression.Validate(ValidateMode.Verify);
        if (_block.ErrorQueue.Count == 0)
        {
            var dlgMessage = new LantaLorMessageBox("Validation Passed", "SQL Block Validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
            dlgMessage.ShowDialog();
        }
        else
        {
            BuildMessage bm = _block.ErrorQueue.Dequeue();
            if (bm.Severity == Severity.Error)
            {
                var message = string.Concat("Validation Error\n\n", bm.Message);
                LantaLorMessageBox dlgMessage = new(message, "SQL Block Validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                dlgMessage.ShowDialog();
            }
            else if (bm.Severity == Severity.Warning)
            {
                var message = string.Concat("Validation Warning\n\n", bm.Message);
                LantaLorMessageBox dlgMessage = new(message, "SQL Block Validation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                dlgMessage.ShowDialog();
            }
        }
    }

    private CSqlExpression GetNewSqlExpression()
    {
        // Both Validate and OK push the current name and grid lists into the shared _query before
        // building the expression, and empty the block's queue of what a build left there, so it
        // holds only the messages of their own check.
        _block.ErrorQueue.Clear();
        _query.Name = txtQueryName.Text;
        _query.UpdateParams(_mappingItems, _whereItems, _orderItems, _fromItems);
        // The data item OIDs are read from the entry controls at the time of the call, not from
        // _expression.
        return new CSqlExpression(_block)
        {
            Query = _query,
            RetFlagOID = diEntryInProcessFlag.GetOID(),
            RetNumberOID = diEntryResultNumber.GetOID(),
            RetStringOID = diEntryResultString.GetOID(),
            SelectIndexOID = diSelectIndex.GetOID(),
            WhereIndexOID = diWhereIndex.GetOID()
        };
    }

    #endregion

    #region Data Item Entry Callbacks

    /// <summary>
    /// Keeps the working copy's InProcess flag OID in step with its entry; the four callbacks below
    /// do the same for their own entries.
    /// </summary>
    private void RetFlagItemChangedCallback(object sender, CItemRef itemRef)
    {
        _expression.RetFlagOID = diEntryInProcessFlag.DataItemRef.GetOID();
    }

    private void RetNumberItemChangedCallback(object sender, CItemRef itemRef)
    {
        _expression.RetNumberOID = diEntryResultNumber.DataItemRef.GetOID();
    }

    private void RetStringItemChangedCallback(object sender, CItemRef itemRef)
    {
        _expression.RetStringOID = diEntryResultString.DataItemRef.GetOID();
    }

    private void SelectIndexItemChangedCallback(object sender, CItemRef itemRef)
    {
        _expression.SelectIndexOID = diSelectIndex.DataItemRef.GetOID();
    }

    private void WhereIndexItemChangedCallback(object sender, CItemRef itemRef)
    {
        _expression.WhereIndexOID = diWhereIndex.DataItemRef.GetOID();
    }

    #endregion

    #region Database Grid Properties Methods

    /// <summary>
    /// Lets the user edit the connection in DlgDbConnection, which is given _provider; on OK the
    /// new data source and connection string are read back from _provider. The query, grids, table
    /// lists and column table are then cleared and the connection closed, so no fields from the old
    /// database remain, and the user must press Connect again.
    /// </summary>
    private void ChangeDB_Click(object sender, EventArgs e)
    {
        var dlgDb = new DlgDbConnection(_provider);
        if (dlgDb.ShowDialog() != DialogResult.OK) return;
        txtDataSource.Text = _provider.DataSource ?? "";
        _query.ConnectString = _provider.GetConnectionString();

        ResetQuery();
        if (_dbCon != null) _dbCon.Close();
        _dbCon = null;
        lblConnected.Text = "Not Connected";
        lblConnected.BackColor = System.Drawing.Color.Gray;
        _availableTables?.Clear();
        _tableList?.Clear();
        chkListTables?.Items?.Clear();
        _columnTable?.Clear();
    }

    /// <summary>
    /// Any exception while opening the connection or reading its tables is reported and leaves
    /// _dbCon null, so the grids keep refusing edits. A false return, such as for an empty
    /// connection string, only updates the status label.
    /// </summary>
    private void Connect_Click(object sender, EventArgs e)
    {
        try
        {
            ConnectToDatabase();
        }
        catch (Exception ex)
        {
            _dbCon = null;
            string msg = "Unable to open connection to database.\n" + ex.Message;
            LantaLorMessageBox dlg = new(msg, "Open Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dlg.ShowDialog();
        }        
    }

    /// <summary>
    /// Opens a connection from _provider and fills the check list with every table in the database,
    /// rechecking the tables the query already uses. Returns true at once when a connection is
    /// already open, so pressing Connect again does not reload the list. Returns false without
    /// connecting when the provider has no connection string or the connection does not open.
    /// </summary>
    private bool ConnectToDatabase()
    {
        if ((_dbCon != null) && (_dbCon.ConnectionOpen)) return true;

        if (_provider.GetConnectionString() == "")
        {
            lblConnected.Text = "Not Connected";
            return false;
        }

        _dbCon = new dbCon(_provider);
        if (!_dbCon.ConnectionOpen)
        {
            lblConnected.Text = "Not Connected";
            return false;
        }

        //change status indicator
        lblConnected.Text = "Connected!";
        lblConnected.BackColor = Color.LawnGreen;

        // Cleared here because rechecking the referenced tables below adds each one again through
        // chkListTables_Click.
        _availableTables.Clear();

        _tableList = _dbCon.Tables();
        // Sorted because the check list has Sorted set, so an index from _tableList.IndexOf is
        // used directly as the check list's item index.
        _tableList.Sort();
        chkListTables.Items.Clear();
        
        chkListTables.Items.AddRange(_tableList.ToArray());

        //initialize tables sselected for query
        var referencedTables = _query.GetReferencedTables();
        foreach (var table in referencedTables)
        {
            var index = _tableList.IndexOf(table);
            if (index >= 0)
                chkListTables.SetItemCheckState(index, CheckState.Checked);
        }

        _columnTable = _dbCon.Columns();
        return true;
    }
    #endregion
    #region Mapping Grid Methods

    /// <summary>
    /// Opens the field selector for the clicked mapping row and stores the chosen item. The last
    /// grid row is the blank entry row: choosing a field there appends a new item with Sequence
    /// RowIndex + 1 and adds another blank row. On an existing row, the item with that Sequence is
    /// replaced at the same list position. Cancelling the selector changes nothing.
    /// </summary>
    private void gridMapping_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0) return;
        if (!CheckGridPrerequisites()) return;

        if (e.ColumnIndex == (int)MapGridCol.ID)
        {
            //clicked in row selector so select the whole row
            gridMapping.Rows[e.RowIndex].Selected = true;
            gridMapping.CurrentCell = gridMapping[0, e.RowIndex];
            return;
        }

        var itemType = DbFieldSelector.ItemType.Select;

        //Initialize a datagridparam for selecting field
        SqlParam tempParam;

        // Select, Insert and Update all map fields with a Select item and differ only in the
        // selector mode; Delete uses a From item. Any other type asserts and returns.
        switch (_query.QueryType)
        {
            case SqlQueryType.Select:
                tempParam = new SqlParam(SqlItemType.Select);
                itemType = DbFieldSelector.ItemType.Select;
                break;
            case SqlQueryType.Insert:
                tempParam = new SqlParam(SqlItemType.Select);
                itemType = DbFieldSelector.ItemType.Insert;
                break;
            case SqlQueryType.Update:
                tempParam = new SqlParam(SqlItemType.Select);
                itemType = DbFieldSelector.ItemType.Update;
                break;
            case SqlQueryType.Delete:
                tempParam = new SqlParam(SqlItemType.From);
                itemType = DbFieldSelector.ItemType.From;
                break;
            default:
                Debug.Assert(false, "Invalid Query type for Mapping Grid.");
                return;
        }

        var newRow = e.RowIndex == gridMapping.Rows.Count - 1;

        if (!newRow)
        {
            //this isn't a new row so populate existing values
            tempParam.Table = _mappingItems[e.RowIndex].Table;
            tempParam.Column = _mappingItems[e.RowIndex].Column;
            tempParam.ItemOID = _mappingItems[e.RowIndex].ItemOID;
        }

        DbFieldSelector dlgSelector = new DbFieldSelector(itemType, _availableTables, _dbCon);
        dlgSelector.SqlParam = tempParam;

        var result = dlgSelector.ShowDialog();
        if (result != DialogResult.OK) return;

        if (newRow)
        {
            //if this is a new row then add the item to our list of items
            tempParam.Sequence = e.RowIndex + 1;
            _mappingItems.Add(tempParam);

            //add a new row to the list so the user sees a blank line                
            var row = new DataGridViewRow();
            row.CreateCells(gridMapping, "", "", "", "");
            gridMapping.Rows.Add(row);
        }
        else
        {
            //remove the old item
            SqlParam sf = _mappingItems.Find((i) => { return i.Sequence == e.RowIndex + 1; });
            var index = _mappingItems.IndexOf(sf);
            _mappingItems.Remove(sf);
            //replace the original item
            tempParam.Sequence = e.RowIndex + 1;
            _mappingItems.Insert(index, tempParam);
        }

        //show the selected data in the UI
        gridMapping[(int)MapGridCol.ID, e.RowIndex].Value = dlgSelector.SqlParam.Sequence;
        gridMapping[(int)MapGridCol.Field, e.RowIndex].Value = dlgSelector.SqlParam.Field;
        gridMapping[(int)MapGridCol.Tagname, e.RowIndex].Value = dlgSelector.SqlParam.ItemName;
        gridMapping[(int)MapGridCol.Type, e.RowIndex].Value = dlgSelector.SqlParam.DiType;
    }

    /// <summary>
    /// Raised before the grid removes the row, so DeleteItem can renumber the rows below it and
    /// drop the matching item.
    /// </summary>
    private void gridMapping_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
        DeleteItem(e.Row.Index, gridMapping, _mappingItems);
    }

    #endregion
    #region Where Grid Methods

    /// <summary>
    /// Follows the same flow as gridMapping_CellClick for WHERE items. Clicks on the operator and
    /// AND/OR combos are left to the grid's own editing and are picked up in
    /// gridWhere_CellValueChanged. A new condition defaults to '=' and AND; a replaced condition
    /// keeps the operator and connector of the item it replaces.
    /// </summary>
    private void gridWhere_CellClick(object sender, DataGridViewCellEventArgs e)
    {

        if (e.RowIndex < 0) return;
        if (!CheckGridPrerequisites()) return;

        //handle these events in datagrid events
        if (e.ColumnIndex == (int)WhereGridCol.Operator) return;
        if (e.ColumnIndex == (int)WhereGridCol.AndOr) return;

        if( e.ColumnIndex== (int)WhereGridCol.ID)
        {
            //clicked in row selector so select the whole row
            gridWhere.Rows[e.RowIndex].Selected = true;
            gridWhere.CurrentCell = gridWhere[0, e.RowIndex];
            return;
        }
        
        //Initialize a datagridparam for selecting field
        SqlParam tempParam = new SqlParam(SqlItemType.Where);

        bool newRow = e.RowIndex == gridWhere.Rows.Count - 1;

        if (!newRow)
        {
            //this isn't a new row so populate the tempparam with previous values
            tempParam.Table = _whereItems[e.RowIndex].Table;
            tempParam.Column = _whereItems[e.RowIndex].Column;
            tempParam.ItemOID = _whereItems[e.RowIndex].ItemOID;
        }

        DbFieldSelector dlgSelector = new(DbFieldSelector.ItemType.Where, _availableTables, _dbCon);
        dlgSelector.SqlParam = tempParam;

        var result = dlgSelector.ShowDialog();
        if (result != DialogResult.OK) return;

        if (newRow)
        {
            //if this is a new row then add the item to our list of items
            tempParam.Sequence = e.RowIndex + 1;
            tempParam.SetAndOr("AND");
            tempParam.SetOperator("=");
            _whereItems.Add(tempParam);

            //add a new row to the end of the grid
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(gridWhere, "", "", "", "", "", "");
            gridWhere.Rows.Add(row);
        }
        else
        {
            //remove the old item
            SqlParam sf = _whereItems.Find((i) => { return i.Sequence == e.RowIndex + 1; });
            var index = _whereItems.IndexOf(sf);
            _whereItems.Remove(sf);
            //replace the original item
            tempParam.Sequence = e.RowIndex + 1;
            tempParam.SetOperator(sf.GetOperator());
            tempParam.SetAndOr(sf.GetAndOr());
            _whereItems.Insert(index, tempParam);
        }

        //show the data in the UI
        gridWhere[(int)WhereGridCol.ID, e.RowIndex].Value = dlgSelector.SqlParam.Sequence;
        gridWhere[(int)WhereGridCol.Field, e.RowIndex].Value = dlgSelector.SqlParam.Field;
        gridWhere[(int)WhereGridCol.Operator, e.RowIndex].Value = dlgSelector.SqlParam.GetOperator();
        gridWhere[(int)WhereGridCol.Tagname, e.RowIndex].Value = dlgSelector.SqlParam.ItemName;
        gridWhere[(int)WhereGridCol.Type, e.RowIndex].Value = dlgSelector.SqlParam.DiType;
        #region debug
        // Rewrites the AND/OR cells of all rows above the blank row. The last condition's cell is
        // emptied, and every other cell is opened and set to the first combo item. With three
        // conditions the grid has four rows, so rows 0 and 1 get AND and row 2 is emptied.
        for (var row = 0; row < gridWhere.Rows.Count - 1; row++)
        {
            var newAndOr = row == (gridWhere.Rows.Count - 2);
            var andOrCell = gridWhere.Rows[row].Cells[(int)WhereGridCol.AndOr] as DataGridViewComboBoxCell;
            if (newAndOr)
            {
                andOrCell.Value = "";
            }
            else //can't set value to "" if read only, so even columns are writeable
            {
                andOrCell.ReadOnly = false;
                andOrCell.Value = andOrCell.Items[0];   //should be AND
            }
        }
        #endregion
    }

    /// <summary>
    /// Renumbers the rows and drops the WHERE item, as gridMapping_UserDeletingRow does for
    /// mappings.
    /// </summary>
    private void gridWhere_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
        DeleteItem(e.Row.Index, gridWhere, _whereItems);
    }

    /// <summary>
    /// Commits a combo pick straight away. Without this, CellValueChanged would fire only when the
    /// cell loses focus, and the chosen operator or connector would not reach the item until then.
    /// </summary>
    private void gridWhere_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        if (gridWhere.IsCurrentCellDirty)
            gridWhere.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    /// <summary>
    /// Copies a committed operator or connector into the item of the same row. Non-combo cells are
    /// ignored, and so are rows at or past the item count, such as the blank row, because they have
    /// no item.
    /// </summary>
    private void gridWhere_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (gridWhere.CurrentCell is not DataGridViewComboBoxCell comboBox) return;

        if (e.RowIndex >= _whereItems.Count) return;
        SqlParam tempParam = _whereItems[e.RowIndex];
        switch (e.ColumnIndex)
        {
            case (int)WhereGridCol.Operator:
                tempParam.SetOperator((string)comboBox.Value);
                break;
            case (int)WhereGridCol.AndOr:
                comboBox = gridWhere.Rows[e.RowIndex].Cells[comboBox.ColumnIndex] as DataGridViewComboBoxCell;
                tempParam.SetAndOr((string)comboBox.Value);
                break;
        }
        gridWhere.Invalidate();
    }

    #endregion
    #region Grid Order Methods

    /// <summary>
    /// Follows the same flow as the other grids for ORDER BY items; the selector also receives the
    /// items already in use. A new sort item defaults to ASC, and a replaced one keeps its old
    /// direction.
    /// </summary>
    private void gridOrder_CellClick(object sender, DataGridViewCellEventArgs e)
    {

        if (e.RowIndex < 0) return;
        if (!CheckGridPrerequisites()) return;

        //handle this event in datagrid events
        if (e.ColumnIndex == (int)OrderGridCol.Order) return;

        if( e.ColumnIndex == (int) OrderGridCol.ID)
        {
            //clicked in row selector so select the whole row
            gridOrder.Rows[e.RowIndex].Selected = true;
            gridOrder.CurrentCell = gridOrder[0, e.RowIndex];
            return;
        }

        //Initialize a SqlParamfor selecting field
        SqlParam tempParam = new SqlParam(SqlItemType.Order);

        bool newRow = e.RowIndex == gridOrder.Rows.Count - 1;

        if (!newRow)
        {
            //this isn't a new row so populate int existing values
            tempParam.Table = _orderItems[e.RowIndex].Table;
            tempParam.Column = _orderItems[e.RowIndex].Column;
            tempParam.Modifier = SqlModifier.ASC;
        }

        DbFieldSelector dlgSelector = new(DbFieldSelector.ItemType.Order, _availableTables, _dbCon);
        dlgSelector.SqlParam = tempParam;
        dlgSelector.ItemsInUse = _orderItems;

        var result = dlgSelector.ShowDialog();
        if (result != DialogResult.OK) return;

        if (newRow)
        {
            //if this is a new row then add the item to our list of items
            tempParam.Sequence = e.RowIndex + 1;
            tempParam.SetOrder("ASC");
            _orderItems.Add(tempParam);

            //add a new row so the user has a blank row to click                
            var row = new DataGridViewRow();
            row.CreateCells(gridOrder, "", "", "");
            gridOrder.Rows.Add(row);
        }
        else
        {
            //remove the old item
            SqlParam sf = _orderItems.Find((i) => { return i.Sequence == e.RowIndex + 1; });
            var index = _orderItems.IndexOf(sf);
            _orderItems.Remove(sf);
            //replace the original item
            tempParam.Sequence = e.RowIndex + 1;
            tempParam.SetOrder(sf.GetOrder());
            _orderItems.Insert(index, tempParam);
        }

        //show the data in the UI
        gridOrder[(int)OrderGridCol.ID, e.RowIndex].Value = dlgSelector.SqlParam.Sequence;
        gridOrder[(int)OrderGridCol.Field, e.RowIndex].Value = dlgSelector.SqlParam.Field;
        gridOrder[(int)OrderGridCol.Order, e.RowIndex].Value = dlgSelector.SqlParam.GetOrder();
    }

    /// <summary>
    /// Renumbers the rows and drops the ORDER BY item through DeleteItem before the row goes.
    /// </summary>
    private void gridOrder_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
        DeleteItem(e.Row.Index, gridOrder, _orderItems);
    }

    /// <summary>
    /// Commits the ASC/DESC pick at once so gridOrder_CellValueChanged sees it.
    /// </summary>
    private void gridOrder_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        if (gridOrder.IsCurrentCellDirty)
            gridOrder.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    /// <summary>
    /// Stores a committed ASC/DESC pick on the item of the same row; other columns and the blank
    /// row are ignored.
    /// </summary>
    private void gridOrder_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (gridOrder.CurrentCell is not DataGridViewComboBoxCell comboBox) return;

        if (e.ColumnIndex != (int)OrderGridCol.Order) return;
        if (e.RowIndex >= _orderItems.Count) return;
        SqlParam tempParam = _orderItems[e.RowIndex];
        tempParam.SetOrder((string)comboBox.Value);
        gridWhere.Invalidate();
    }

    #endregion
    #region General Grid Methods

    /// <summary>
    /// Grid edits need an open connection, since the field selector is given _dbCon, and at least
    /// one checked table to choose fields from. Either failure shows a message and returns false.
    /// </summary>
    private bool CheckGridPrerequisites()
    {
        if ((_dbCon == null) || (!_dbCon.ConnectionOpen))
        {
            LantaLorMessageBox dlgMessage = new("Must be connected to database to edit tag mappings.", "SqlBlock", MessageBoxButtons.OK, MessageBoxIcon.Information);
            dlgMessage.ShowDialog();
            return false;
        }
        //Must have at least one FROM db specified since we can't guarantee joins.
        if (_availableTables.Count == 0)
        {
            LantaLorMessageBox dlgMessage = new("No tables are selected in the Table list.", "SqlBlock", MessageBoxButtons.OK, MessageBoxIcon.Information);
            dlgMessage.ShowDialog();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Called as a row is about to be deleted. After sorting, list index i holds the item of row i,
    /// so each item below the deleted row moves up one Sequence and its grid number is rewritten to
    /// match. Deleting row 0 of items 1, 2, 3 makes rows 1 and 2 show 1 and 2, renumbers those
    /// items to 1 and 2, and removes the first item; the grid then drops its row 0.
    /// </summary>
    private void DeleteItem(int rowIndex, DataGridView grid, List<SqlParam> itemList)
    {
        // Sort by Sequence first so that list index follows row order.
        itemList.Sort((o1, o2) => o1.Sequence.CompareTo(o2.Sequence));

        for (var i = rowIndex +1; i < itemList.Count; i ++)
        {
            itemList[i].Sequence--;
            grid.Rows[i].Cells[0].Value = i; // update the id in the first column
        }
        // A blank entry row at the bottom has no item in the list.
        if (rowIndex < itemList.Count)
            itemList.RemoveAt(rowIndex);
    }

    #endregion

    #endregion

    #region Helper Methods

    /// <summary>
    /// Returns the dialog to a new SELECT query with no items, as needed after a database change.
    /// Checking the SELECT button also raises radioQueryType_CheckChanged when another type was
    /// checked; the query type and select type are then set explicitly.
    /// </summary>
    private void ResetQuery()
    {
        radioSelectQuery.Checked = true;
        cbxSelectType.SelectedIndex = 0;
        cbxSelectType.Enabled = true;

        _query.ClearQuery();
        _query.QueryType = SqlQueryType.Select;
        _query.SelectType = SqlSelectType.Single;

        //reset lists
        _mappingItems.Clear();
        _whereItems.Clear();
        _orderItems.Clear();
        gridMapping.Rows.Clear();
        gridWhere.Rows.Clear();
        gridOrder.Rows.Clear();
    }

    /// <summary>
    /// Shows each grid only for query types that use it, and a note otherwise. DELETE has no
    /// mapping grid but shows its DELETE FROM text, INSERT has no WHERE grid, and only SELECT has
    /// ORDER BY. For UPDATE, mapping and WHERE are enabled, and the order tab reads 'Update queries
    /// do not use ORDER BY clauses.'
    /// </summary>
    private void EnableTabs(SqlQueryType queryType)
    {
        if( queryType == SqlQueryType.Delete)
        {
            tabMapping.Enabled = false;
            gridMapping.Visible = false;            
            txtMappingGrid.Visible = true;
            
            // Uses the first checked table, or '....' when none is checked.
            var tableName = _availableTables.Count > 0 ? _availableTables[0] : "....";
            txtMappingGrid.Text = "DELETE FROM "+tableName;
            lblMappingGrid.Visible = true;
            diSelectIndex.Visible = false;
            lblSelectIndex.Visible = false;
        }
        else
        {
            tabMapping.Enabled = true;
            gridMapping.Visible = true;
            txtMappingGrid.Visible = false;
            lblMappingGrid.Visible = false;
            diSelectIndex.Visible = true;
            lblSelectIndex.Visible = true;
        }
        if( queryType == SqlQueryType.Insert)
        {
            tabWhere.Enabled = false;
            gridWhere.Visible = false;
            txtWhereGrid.Text = "Insert queries do not use WHERE clauses.";
            txtWhereGrid.Visible = true;
            diWhereIndex.Visible = false;
        }
        else 
        { 
            tabWhere.Enabled = true; 
            gridWhere.Visible = true;
            txtWhereGrid.Text = "";
            txtWhereGrid.Visible = false;
            diWhereIndex.Visible = true;
        }
        if( queryType == SqlQueryType.Select)
        {
            tabOrder.Enabled = true;
            gridOrder.Visible = true;
            txtOrderGrid.Text = "";
            txtOrderGrid.Visible = false;
        }
        else
        { 
            tabOrder.Enabled = false;
            gridOrder.Visible = false;
            txtOrderGrid.Text = $"{queryType} queries do not use ORDER BY clauses.";
            txtOrderGrid.Visible = true;
        }
    }


    private void FillUIMaps()
    {
        _queryTypeButtonMap = new Dictionary<SqlQueryType, RadioButton>
        {
            { SqlQueryType.Insert, radioInsertQuery },
            { SqlQueryType.Update, radioUpdateQuery },
            { SqlQueryType.Delete, radioDeleteQuery },
            { SqlQueryType.Select, radioSelectQuery },
            { SqlQueryType.FreeForm, radioFreeFormQuery },
        };
    }
    #endregion

    #region Form Event Routines

    /// <summary>
    /// Handles ItemCheck, which is raised before the check state changes, so _availableTables still
    /// holds the earlier selection. A non-SELECT query may use only one table: checking a second
    /// one is refused by putting the current value back. Each change rebuilds _fromItems with one
    /// From item per checked table and updates the DELETE FROM text.
    /// </summary>
    private void chkListTables_Click(object sender, ItemCheckEventArgs e)
    {
        var item = (string)chkListTables.Items[e.Index];
        if (_query.QueryType != SqlQueryType.Select)
        {
            if ((e.NewValue == CheckState.Checked) && (_availableTables.Count == 1))
            {
                var dlg = new LantaLorMessageBox("Only one table can be selected for INSERT, UPDATE or DELETE queries.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dlg.ShowDialog();
                e.NewValue = e.CurrentValue;
                return;
            }
        }

        if (e.NewValue == CheckState.Checked)
        {
            _availableTables.Add(item);
            txtMappingGrid.Text = "DELETE FROM " + item;         
        }
        else
        {
            _availableTables.Remove(item);
            txtMappingGrid.Text = "DELETE FROM ....";          
        }
        // Resizes the read-only text box to fit the new text in its own font.
        var size = TextRenderer.MeasureText(txtMappingGrid.Text, txtMappingGrid.Font);
        txtMappingGrid.Width = size.Width;
        _fromItems.Clear();
        foreach (var table in _availableTables)
            _fromItems.Add(new SqlParam(SqlItemType.From, 0, table));
        _availableTables.Sort();
    }

    /// <summary>
    /// CheckedChanged fires both for the button being cleared and for the one being checked; only
    /// the checked one acts. Switching type clears the query and all three item lists and grids,
    /// but keeps the checked tables.
    /// </summary>
    private void radioQueryType_CheckChanged(object sender, EventArgs e)
    {
        if (!_initialized) return;
        var btn = sender as RadioButton;
        if (!btn.Checked) return;
        _query.ClearQuery();
        _query.QueryType = (SqlQueryType)btn.Tag;
        _mappingItems.Clear();
        _whereItems.Clear();
        _orderItems.Clear();
        gridMapping.Rows.Clear();
        gridWhere.Rows.Clear();
        gridOrder.Rows.Clear();

        EnableTabs(_query.QueryType);
    }

    private void cbxSelectType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The cast relies on the combo items being listed in SqlSelectType order.
        _query.SelectType = (SqlSelectType)cbxSelectType.SelectedIndex;
    }

    /// <summary>
    /// Keeps the query name to tagname characters. Backspace always passes, any character
    /// IsValidTagnameChar rejects is swallowed with a beep, and a digit is rejected when the box is
    /// empty, so typing a digit into an empty box cannot start a name.
    /// </summary>
    private void txtName_KeyPress(object sender, KeyPressEventArgs e)
    {
        var txt = (TextBox)sender;
        if (e.KeyChar == (char)Keys.Back) return;
        var firstCharDigit = (txt.Text == "") && (char.IsDigit(e.KeyChar));
        if ((!CDataItem.IsValidTagnameChar(e.KeyChar)) || (firstCharDigit))
        {
            e.Handled = true;
            Console.Beep();
        }
    }

    /// <summary>
    /// Handling DataError, even with an empty body, stops DataGridView from showing its default
    /// error dialog, for example when a combo cell holds a value that is not among its items.
    /// </summary>
    private void gridWhere_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    #endregion
}
