/*
 * Edits the parameter and local variable lists of a subchart's begin block in two grids of 50 rows
 * each, and writes them back to the flowchart when OK passes validation. The constructor fills the
 * grids from the block's current expression. Filled rows stay packed at the top, and only the
 * first empty row's tagname cell is editable. Adding, moving and deleting entries work by writing
 * cell values, swapping them and toggling ReadOnly flags; rows are never inserted or removed. Cell
 * events chain together: committing a new tagname creates a Byte entry with a fresh OID, changing
 * its type recomputes pass-by, default and OID, and default text is normalized when editing ends.
 * OK rebuilds CDataItem lists from the non-empty rows, validates them and saves, while Cancel
 * restores the properties snapshot taken at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;

using static LANTALOR.Net.Utilities.k;
using static LANTALOR.Net.Utilities.App;

namespace LANTALOR.Net.FlowView.BlockDialogs {
   /// <summary>
   /// Each row keeps its item's OID as hex text in a hidden column, so the grids are the working
   /// copy of both lists until OK builds new CDataItems from them.
   /// </summary>
   public class DlgBeginBlock : DlgBlockEditBase {

      /// <summary>
      /// Besides the scroll-bar allowance in ResizeGrids, this value caps typed tagnames at 30
      /// characters in IsValidTagnameChar and is subtracted from half the tab height for ParamGrid.
      /// </summary>
      private const int WidthOfVScrollBar = 30;
      /// <summary>
      /// Each grid gets exactly this many rows at startup. AllowUserToAddRows is off, so the row
      /// count never changes, and an "empty" row is just one whose tagname cell is blank.
      /// </summary>
      private const int NumRowsInGrids = 50;
      /// <summary>
      /// These indexes must match the column order in the designer's Columns.AddRange for both
      /// grids. IsRowEmpty reads column 0 and the key-press filter reads column 1 directly, so they
      /// also assume ColTagname is 0 and ColType is 1.
      /// </summary>
      private const int ColTagname = 0;
      private const int ColType = 1;
      private const int ColDefault = 2;
      private const int ColPassBy = 3;
      private const int ColArrayType = 4;
      private const int ColOID = 5;
      private readonly CDataWorks _dataWorks;
      private readonly CBeginBlock _block;
      private readonly int _chartID;                   // Chart ID of this subchart
      /// <summary>
      /// The expression being edited. FillGrid sorts its lists in place, and only OKButton_Click
      /// replaces them, after validation succeeds.
      /// </summary>
      private CBeginExpression _orgExpression;
      private DataGridView _selectedGrid;              // Current DataGridView, either ParamGrid or LocalGrid
      private uint _maxParamIndex = 0;                 // Maximum index value used by a Param of a particular subchart
      private uint _maxLocalIndex = 0;                 // Maximum index value used by a Local of a particular subchart
      /// <summary>
      /// Set as the constructor's last step so Grid_CellValueChanged ignores every cell write that
      /// FillGrid and SetRowDefaults make while the grids are populated.
      /// </summary>
      private bool _initialized;
      /// <summary>
      /// Raised around programmatic cell writes (row swaps, new-row setup, type-driven updates).
      /// Without it, Grid_CellValueChanged would treat those writes as user edits and overwrite
      /// pass-by, default or OID values partway through a change.
      /// </summary>
      private bool _ignoreComboBoxChange;

      #region Control declarations

      private TabControl tabControl;
      private TabPage tabExpression;
      private TabPage tabProperties;
      private PropertiesControl PropertiesControl;
      private Button btnOK;
      private Button btnCancel;
      private Button btnHelp;
      private Button btnMoveDown;
      private Button btnDelete;
      private Button btnMoveUp;
      private System.Windows.Forms.DataGridView ParamGrid;
      private Label lblLocal;
      private Label lblParam;
      private DataGridView LocalGrid;
      private DataGridViewTextBoxColumn colLocalTagname;
      private DataGridViewComboBoxColumn colLocalType;
      private DataGridViewTextBoxColumn colLocalDefault;
      private DataGridViewTextBoxColumn colLocalPassBy;
      private DataGridViewTextBoxColumn colLocalArrayType;
      private DataGridViewTextBoxColumn colLocalOID;
      private DataGridViewTextBoxColumn colParamTagname;
      private DataGridViewComboBoxColumn colParamType;
      private DataGridViewTextBoxColumn colParamDefaultVal;
      private DataGridViewComboBoxColumn colParamPassBy;
      private DataGridViewComboBoxColumn colParamArrayType;
      private DataGridViewTextBoxColumn colParamOID;
      private System.ComponentModel.IContainer components = null;

      #endregion

      #region Constructor

      /// <summary>
      /// The block must be a CBeginBlock, or the cast below throws. The steps run in a fixed order:
      /// controls exist before InitializeUI builds the 50 empty rows, rows exist before
      /// InitializeExpression fills them, and the property snapshot is taken before
      /// PropertiesControl is bound, so Cancel can roll it back.
      /// </summary>
      public DlgBeginBlock(CBlockBase block, EditDialogTab tab) {
         // Required for Windows Form Designer
         InitializeComponent();

         _dataWorks = block.Flowchart.DataWorks;
         _block     = (CBeginBlock) block;
         _chartID   = block.Flowchart.OID.ChartID;

         _orgExpression = (CBeginExpression) _block.Expression;

         // Move buttons start disabled; Grid_CellClick enables them once a filled row is clicked.
         btnMoveUp. Enabled = false;
         btnMoveDown.Enabled = false;

         InitializeUI();
         InitializeExpression();

         SaveProperties(_block);    // Save Properties state for later possible Cancel
         PropertiesControl.Initialize(_block);

         // The EditDialogTab value is used directly as the tab index, so its numbers must line up
         // with the tab order: Expression is 0 and Properties is 1.
         tabControl.SelectedIndex = (int) tab;
         // The Move and Delete buttons act on ParamGrid until Grid_Click records a different grid.
         _selectedGrid = ParamGrid;

         _initialized = true;
      }
      #endregion

      #region Initialization

      private void InitializeUI() {
         InitializeParamGridUI();
         InitializeLocalGridUI();
         ResizeGrids();
      }

      /// <summary>
      /// Sets ParamGrid's appearance and combo lists, then adds all 50 rows, each locked by
      /// SetRowDefaults. Counter and Register appear in the type list only when the project
      /// settings enable them.
      /// </summary>
      private void InitializeParamGridUI() {
         ParamGrid.RowHeadersVisible   = false;
         ParamGrid.RowHeadersWidth     = 4;
         ParamGrid.RowTemplate.DefaultCellStyle.BackColor = Color.Bisque;
         ParamGrid.RowTemplate.Height = 20;

         ParamGrid.AllowUserToResizeRows    = false;
         ParamGrid.AllowUserToResizeColumns = true;

         ParamGrid.AutoSizeRowsMode         = DataGridViewAutoSizeRowsMode.None;
         ParamGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
         ParamGrid.ColumnHeadersHeight      = 25;
         ParamGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
         ParamGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.DodgerBlue;

         // Param types include Array, Axis, COM, Input and Output, which the Local type list
         // leaves out. Grid_CellValueChanged looks these texts up in Text2DIType, so each must be
         // a key there.
         DataGridViewComboBoxColumn cb = (DataGridViewComboBoxColumn) ParamGrid.Columns[ColType];
         cb.Items.Add("Array");
         cb.Items.Add("Axis");
         cb.Items.Add("Byte");
         cb.Items.Add("COM");
         if (App.ProjInfo.Settings.CountersEnabled)
            cb.Items.Add("Counter");
         cb.Items.Add("Flag");
         cb.Items.Add("Float");
         cb.Items.Add("Input");
         cb.Items.Add("Number");
         if (App.ProjInfo.Settings.RegistersEnabled)
            cb.Items.Add("Register");
         cb.Items.Add("Output");
         cb.Items.Add("String");
         cb.Items.Add("Timer");

         cb = (DataGridViewComboBoxColumn) ParamGrid.Columns[ColPassBy];
         cb.Items.Add("Value");
         cb.Items.Add("Reference");

         // New arrays start with element type Byte. FillGrid writes RootType.ToString() into this
         // column, so the entries need to match the DataItemType names.
         cb = (DataGridViewComboBoxColumn) ParamGrid.Columns[ColArrayType];
         cb.Items.Add("N/A");
         cb.Items.Add("Byte");
         cb.Items.Add("Counter");
         cb.Items.Add("Flag");
         cb.Items.Add("Float");
         cb.Items.Add("Number");
         cb.Items.Add("String");
         cb.Items.Add("Timer");

         // Rows are added once here and never removed; FillGrid later overwrites their contents.
         for (int i=0; i<NumRowsInGrids; ++i) {
            ParamGrid.Rows.Add();
            SetRowDefaults(ParamGrid.Rows[i]);
         }
      }

      /// <summary>
      /// Same setup as ParamGrid, except locals get a shorter type list, no pass-by or array-type
      /// choices (those columns are hidden in LocalGrid), and no user column resizing.
      /// </summary>
      private void InitializeLocalGridUI() {
         LocalGrid.RowHeadersVisible   = false;
         LocalGrid.RowHeadersWidth     = 4;
         LocalGrid.RowTemplate.DefaultCellStyle.BackColor = Color.Bisque;
         LocalGrid.RowTemplate.Height = 20;

         LocalGrid.AllowUserToResizeRows    = false;
         LocalGrid.AllowUserToResizeColumns = false;

         LocalGrid.AutoSizeRowsMode         = DataGridViewAutoSizeRowsMode.None;
         LocalGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
         LocalGrid.ColumnHeadersHeight      = 25;
         LocalGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
         LocalGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.DodgerBlue;

         DataGridViewComboBoxColumn cb = (DataGridViewComboBoxColumn) LocalGrid.Columns[ColType];
         cb.Items.Add("Byte");
         if (App.ProjInfo.Settings.CountersEnabled)
            cb.Items.Add("Counter");
         cb.Items.Add("Flag");
         cb.Items.Add("Float");
         cb.Items.Add("Number");
         if (App.ProjInfo.Settings.RegistersEnabled)
            cb.Items.Add("Register");
         cb.Items.Add("String");
         cb.Items.Add("Timer");

         for (int i=0; i<NumRowsInGrids; ++i) {
            LocalGrid.Rows.Add();
            SetRowDefaults(LocalGrid.Rows[i]);
         }
      }

      /// <summary>
      /// Also records each grid's highest OID index, so new rows get the next unused index.
      /// </summary>
      private void InitializeExpression() {
         FillGrid(ParamGrid, _orgExpression.ParamList, out _maxParamIndex);
         FillGrid(LocalGrid, _orgExpression.LocalList, out _maxLocalIndex);
      }

      /// <summary>
      /// Sorts itemList in place by DisplayOrder, writes one item per row and resets the remaining
      /// rows. Only the row right after the last item gets an editable tagname, which is how the
      /// user adds an entry. For example, 3 items fill rows 0 to 2, row 3 is open for a new tagname
      /// and rows 4 to 49 stay locked.
      /// </summary>
      private void FillGrid(DataGridView grid, List<CDataItem> itemList, out uint maxIndex) {
         // Sort using DisplayOrder property
         //  Note: we cannot sort by GetHashCode because order ends up being ChartID, OIDType, DataType, ...
         //        and we want ChartID, OIDType, Index instead
         itemList.Sort((CDataItem o1, CDataItem o2) => o1.DisplayOrder.CompareTo(o2.DisplayOrder));

         uint maxIndexTemp = 0;
         for (int i=0; i<grid.Rows.Count; ++i) {
            if (i >= itemList.Count) {
               SetRowDefaults(grid.Rows[i]);
               if (i == itemList.Count)       // The new empty row
                  grid[ColTagname, i].ReadOnly = false;
               continue;
            }
            CDataItem item = itemList[i];
            // maxIndex is the largest OID index seen, not the item count. Indexes 1, 2 and 4 give
            // 4, so the next new row made in Grid_CellEndEdit gets 5; an empty list leaves it at
            // 0.
            maxIndexTemp = Math.Max(maxIndexTemp, (uint) item.OID.Index);
            grid[ColOID,      i].Value = item.OID.HexValue;
            grid[ColTagname,  i].Value = item.Tagname;
            grid[ColType,     i].Value = (item.IsArrayEx() ? "Array" : DIType2Text[item.RootType]);
            grid[ColTagname,  i].ReadOnly = false;
            grid[ColType,     i].ReadOnly = false;
            grid[ColDefault,  i].Value = item.InitValueString;
            // The default is locked for by-reference items, and pass-by is locked for
            // reference-only root types such as String.
            grid[ColDefault,  i].ReadOnly = (item.PassBy == ParamPassBy.Reference);
            grid[ColPassBy,   i].Value = item.PassBy.ToString();
            grid[ColPassBy,   i].ReadOnly = IsReferenceOnlyType(item.RootType);
            // The array-type cell is cleared and locked for every row first, then reopened only
            // for array items, which show Array as their type and their element type here.
            grid[ColArrayType,i].ReadOnly = true;
            grid[ColArrayType,i].Value = null;
            if (item.IsArrayEx()) {
               grid[ColArrayType,i].Value = item.RootType.ToString();
               grid[ColArrayType,i].ReadOnly = false;
            }
         }

         maxIndex = maxIndexTemp;
      }

      private bool IsParamGrid(DataGridView grid) {
         return (grid == ParamGrid);
      }

      private bool IsLocalGrid(DataGridView grid) {
         return (grid == LocalGrid);
      }

      /// <summary>
      /// Any grid other than ParamGrid counts as Local.
      /// </summary>
      private DataItemType GetGridType(DataGridView grid) {
         return (IsParamGrid(grid) ? DataItemType.Param : DataItemType.Local);
      }

      /// <summary>
      /// Resets a row to the blank, locked state. Pass-by and array-type cells are reset only in
      /// ParamGrid; in LocalGrid those hidden cells keep whatever value they held.
      /// </summary>
      private void SetRowDefaults(DataGridViewRow row) {
         row.Cells[ColOID].Value          = "";
         row.Cells[ColTagname].ReadOnly = true;
         row.Cells[ColTagname].Value     = "";
         row.Cells[ColType].Value        = null;
         row.Cells[ColType].ReadOnly     = true;
         row.Cells[ColDefault].Value     = "";
         row.Cells[ColDefault].ReadOnly  = true;

         if (IsParamGrid(row.DataGridView)) {
            row.Cells[ColPassBy].Value      = null;
            row.Cells[ColPassBy].ReadOnly = true;
            row.Cells[ColArrayType].Value   = null;
            row.Cells[ColArrayType].ReadOnly = true;
         }
      }
      #endregion

      #region Button Bar and Resizing


      /// <summary>
      /// Builds a fresh expression from both grids and validates it. On failure, the first queued
      /// error is shown and the dialog stays open with the edits intact. Only after validation
      /// passes are the flowchart's params and locals updated, the original expression's lists
      /// replaced and the flowchart saved.
      /// </summary>
      private void OKButton_Click(Object sender, EventArgs e) {
         CBeginExpression newExpression = new CBeginExpression(_block);
         newExpression.ParamList = GetDataItemListFromGrid(ParamGrid);
         newExpression.LocalList = GetDataItemListFromGrid(LocalGrid);

         if (!newExpression.Validate(ValidateMode.Verify)) {
            // Only the first queued error is shown, one per press of OK.
            ShowValidationMessage vMsg = new ShowValidationMessage(BlockTitle[_block.Type],
                                                                   _block.ErrorQueue.Dequeue());
            vMsg.ShowDialog();
            return;
         }
         DialogResult = DialogResult.OK;

         _block.Flowchart.UpdateParams(newExpression.ParamList);
         _block.Flowchart.UpdateLocals(newExpression.LocalList);
         _orgExpression.ParamList = newExpression.ParamList;
         _orgExpression.LocalList = newExpression.LocalList;

         // Save the block's Expression into database
         _block.Flowchart.Save();
         // Marks the shared data layer for saving, in addition to the flowchart save above.
         _dataWorks.ForceSave = true;

         Close();
      }

      /// <summary>
      /// Debug helper that prints the original and current lists side by side. Each entry is a
      /// three-wide logical index plus the OID hex, and a row of dots marks a list that has run out
      /// of entries.
      /// </summary>
      private void DumpLists() {
         Debug.WriteLine("Param Items");
         List<CDataItem> list = GetDataItemListFromGrid(ParamGrid);
         int max = Math.Max(_orgExpression.ParamList.Count, list.Count);
         for (int i=0; i<max; ++i) {
            CDataItem item1 = (i < _orgExpression.ParamList.Count ? _orgExpression.ParamList[i] : null);
            CDataItem item2 = (i < list.Count ? list[i] : null);
            string s1 = (item1 == null ? "...................": $"{item1.LogicalIndex,3} {item1.OID.HexValue}");
            string s2 = (item2 == null ? "...................": $"{item2.LogicalIndex,3} {item2.OID.HexValue}");
            Debug.WriteLine(s1 + "  " + s2);
         }

         Debug.WriteLine("Local Items");
         list = GetDataItemListFromGrid(LocalGrid);
         max = Math.Max(_orgExpression.LocalList.Count, list.Count);
         for (int i=0; i<max; ++i) {
            CDataItem item1 = (i < _orgExpression.LocalList.Count ? _orgExpression.LocalList[i] : null);
            CDataItem item2 = (i < list.Count ? list[i] : null);
            string s1 = (item1 == null ? "...................": $"{item1.LogicalIndex,3} {item1.OID.HexValue}");
            string s2 = (item2 == null ? "...................": $"{item2.LogicalIndex,3} {item2.OID.HexValue}");
            Debug.WriteLine(s1 + "  " + s2);
         }
         Debug.WriteLine("");
      }

      /// <summary>
      /// Grid edits never reach the block before OK, so only the Properties state snapshotted in
      /// the constructor needs restoring.
      /// </summary>
      private void CancelButton_Click(Object sender, EventArgs e) {
         RestoreProperties(_block);
         DialogResult = DialogResult.Cancel;
         Close();
      }

      private void HelpButton_Click(object sender, EventArgs e) {
      }

      /// <summary>
      /// Returns the index of the first empty row. Because rows are kept packed, this equals the
      /// number of filled rows; with all 50 rows filled it returns 50.
      /// </summary>
      private int GetFilledRowCount(DataGridView grid) {
         for (int i=0; i<grid.RowCount;  ++i) {
            if (IsRowEmpty(grid, i))
               return i;
         }
         return grid.RowCount;
      }

      private List<CDataItem> GetDataItemListFromGrid(DataGridView grid) {
         List<CDataItem> list = new List<CDataItem>();
         for (int i=0; i<grid.RowCount; ++i) {
            if (IsRowEmpty(grid, i)) {
               continue;
            }
            CDataItem item = new CDataItem(_block.Flowchart.LantalorDS);
            // The OID is rebuilt from the hex text that the grid events keep up to date in the
            // hidden OID column.
            item.OID = new COID((string) grid[ColOID, i].Value, COID.OIDType.DALSALIA);
            item.Tagname = (string) grid[ColTagname, i].Value;
            item.LogicalIndex = i;
            item.DisplayOrder = i;   // Save rows in the same order as last edited
            item.PassBy = ((string) grid[ColPassBy, i].Value == "Reference"
                                      ? ParamPassBy.Reference : ParamPassBy.Value);
            item.InitValueString = (string) grid[ColDefault, i].Value;
            string arrayTypeText = (string) grid[ColArrayType, i].Value;
            // An empty or missing array type, as in every local row, maps to DataItemType.Null.
            item.ArrayType = (string.IsNullOrEmpty(arrayTypeText) ? DataItemType.Null : Text2DIType[arrayTypeText]);

            list.Add(item);
         }

         return list;
      }

      private void DlgBeginBlock_Resize(object sender, EventArgs e) {
         ResizeGrids();
      }

      /// <summary>
      /// The fixed-width columns are summed with the scroll-bar allowance, and the remaining width
      /// is split 60/40 between tagname and default. For a 612-pixel ParamGrid: 75 + 75 + 85 + 30 =
      /// 265, leaving 347, so tagname gets 208 and default 138. For a 458-pixel LocalGrid: 75 + 30
      /// = 105, leaving 353, split into 211 and 141.
      /// </summary>
      private void ResizeGrids() {
         int width;
         int minWidthsTotal;
         ParamGrid.Columns[ColType]     .Width = width = 75;
         minWidthsTotal                                    = width;
         ParamGrid.Columns[ColArrayType].Width = width = 75;
         minWidthsTotal+=                                    width;
         ParamGrid.Columns[ColPassBy]   .Width = width = 85;
         minWidthsTotal+=                                    width + WidthOfVScrollBar;

         ParamGrid.Columns[ColTagname].Width = (int) (ParamGrid.Width - minWidthsTotal)*60/100;
         ParamGrid.Columns[ColDefault].Width = (int) (ParamGrid.Width - minWidthsTotal)*40/100;

         LocalGrid.Columns[ColType]   .Width = width = 75;
         minWidthsTotal                                  = width + WidthOfVScrollBar;
         LocalGrid.Columns[ColTagname].Width = (int) (LocalGrid.Width - minWidthsTotal)*60/100;
         LocalGrid.Columns[ColDefault].Width = (int) (LocalGrid.Width - minWidthsTotal)*40/100;

         // Heights split the parent tab in half. With a 476-pixel tab, ParamGrid is 238 - 30 = 208
         // high, lblLocal sits at 243, and LocalGrid starts at 263 with the same 208 height.
         int maxGridHeight = ParamGrid.Parent.Height;
         ParamGrid.Height = maxGridHeight / 2 - WidthOfVScrollBar;
         lblLocal.Top = maxGridHeight / 2 + 5;
         LocalGrid.Top = lblLocal.Top + 20;
         LocalGrid.Height = ParamGrid.Height;
      }

      /// <summary>
      /// Moves the selected grid's current row up one by swapping cell values, keeps the current
      /// cell on the moved row, and reruns Grid_CellClick so the Move buttons reflect the new
      /// position. Nothing happens on the first row or without a current row or cell.
      /// </summary>
      private void MoveUpButton_Click(object sender, EventArgs e) {
         if (_selectedGrid.CurrentRow == null) {
            return;
         }

         int i = _selectedGrid.CurrentRow.Index;
         if (i <= 0 || _selectedGrid.CurrentCell == null)
            return;

         // Swap the two rows
         _ignoreComboBoxChange = true;
         SwapRows(_selectedGrid, i, i-1);
         _ignoreComboBoxChange = false;

         int colIndex = _selectedGrid.CurrentCell.ColumnIndex;
         _selectedGrid.CurrentCell = _selectedGrid.Rows[i-1].Cells[colIndex];

         // Fake out it out to seem to the user that a cell was clicked
         Grid_CellClick(_selectedGrid, new DataGridViewCellEventArgs(columnIndex:1, rowIndex:i-1));
      }

      /// <summary>
      /// Mirror of MoveUpButton_Click. The guard here stops only at the grid's last row; keeping a
      /// filled row out of the empty area relies on Grid_CellClick disabling this button on the
      /// last filled row.
      /// </summary>
      private void MoveDownButton_Click(object sender, EventArgs e) {
         if (_selectedGrid.CurrentRow == null) {
            return;
         }

         int i = _selectedGrid.CurrentRow.Index;
         if (i >= NumRowsInGrids - 1 || _selectedGrid.CurrentCell == null)
            return;

         // Swap the two rows
         _ignoreComboBoxChange = true;
         SwapRows(_selectedGrid, i, i+1);
         _ignoreComboBoxChange = false;

         int colIndex = _selectedGrid.CurrentCell.ColumnIndex;
         _selectedGrid.CurrentCell = _selectedGrid.Rows[i+1].Cells[colIndex];

         // Fake out it out to seem to the user that a cell was clicked
         Grid_CellClick(_selectedGrid, new DataGridViewCellEventArgs(columnIndex:1, rowIndex:i+1));
      }

      /// <summary>
      /// Removes the current row by bubbling it down past the filled rows with repeated swaps and
      /// then resetting it, so the rows below close up and stay packed. With A, B, C filled and B
      /// deleted, lastFilledRow is 4; the swaps carry B to row 4, which is reset, leaving A and C
      /// in rows 0 and 1.
      /// </summary>
      private void DeleteButton_Click(object sender, EventArgs e) {
         if (_selectedGrid.CurrentRow == null) {
            return;
         }

         if (GetFilledRowCount(_selectedGrid) == 0)
            return;

         _ignoreComboBoxChange = true;
         // The +1 carries the already-open empty row along with the others; the cap at 49 keeps
         // the i+1 swap index inside the 50 rows.
         int lastFilledRow = Math.Min(GetFilledRowCount(_selectedGrid) + 1, NumRowsInGrids - 1);
         int i = _selectedGrid.CurrentRow.Index;
         for (; i<lastFilledRow; ++i) {
            SwapRows(_selectedGrid, i, i+1);
         }
         SetRowDefaults(_selectedGrid.Rows[i]);
         // Reopens the tagname of the new first empty row, so exactly one blank row stays ready
         // for entry.
         _selectedGrid[ColTagname, GetFilledRowCount(_selectedGrid)].ReadOnly = false;
         _ignoreComboBoxChange = false;

         // Clears the selection, since the selected row's content has just moved.
         _selectedGrid.CurrentCell = null;
      }
      #endregion

      #region Grid Helper Methods
      /// <summary>
      /// Swaps values and ReadOnly flags cell by cell across every column, including the hidden
      /// OID, so a row's identity and editability move with it. Callers raise _ignoreComboBoxChange
      /// first, because each value write fires CellValueChanged.
      /// </summary>
      private void SwapRows(DataGridView grid, int rowIndex1, int rowIndex2) {
         // Swap all the cells
         for (int i=0; i<grid.ColumnCount; ++i) {
            object tempVal = grid[i, rowIndex1].Value;
            bool tempReadOnly = grid[i, rowIndex1].ReadOnly;

            grid[i, rowIndex1].Value = grid[i, rowIndex2].Value;
            grid[i, rowIndex1].ReadOnly = grid[i, rowIndex2].ReadOnly;

            grid[i, rowIndex2].Value = tempVal;
            grid[i, rowIndex2].ReadOnly = tempReadOnly;
         }
      }

      private bool IsRowEmpty(DataGridView grid, int rowIndex) {
         return IsRowEmpty(grid.Rows[rowIndex]);
      }

      /// <summary>
      /// A row is empty when its first column, the tagname, is null or blank, whatever the other
      /// cells hold.
      /// </summary>
      private bool IsRowEmpty(DataGridViewRow row) {
         return (row.Cells[0].Value == null || (string) row.Cells[0].Value == "");
      }
      #endregion

      #region Grid Events
      /// <summary>
      /// Clears the other grid's current cell so only one grid shows a selection. It then enables
      /// Move Up for a filled row below the top and Move Down for a filled row above the last
      /// filled one. With 3 filled rows, clicking row 2 enables only Move Up, and clicking an empty
      /// row disables both. The event args are never read.
      /// </summary>
      private void Grid_CellClick(object sender, DataGridViewCellEventArgs e) {
         DataGridView grid = (DataGridView) sender;
         Debug.Assert(grid != null);
         App.DebugAssert(grid.CurrentRow != null);
         DataGridViewRow row = grid.CurrentRow;
         int i = row.Index;

         if (IsParamGrid(grid))
            LocalGrid.CurrentCell = null;
         else
            ParamGrid.CurrentCell = null;

         int lastFilledRow = GetFilledRowCount(grid);
         btnMoveUp.Enabled = (!IsRowEmpty(grid, i) && (i > 0));
         btnMoveDown.Enabled = (!IsRowEmpty(grid, i) && (i < lastFilledRow-1));
      }

      /*  We need to wait till the CellEndEdit event process to do any row/col insertion
          and deletion because queuing a Delete Row within a CellValidating or
          CellValueChanged handler will throw an Exception. Here we process the value
          of the changed cell using the CellEndEdit event.
      */
      private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
         // Acts only on edits in the selected grid. Finishing a tagname on a new row turns it into
         // a Byte entry passed by value, with default 0x00 and a fresh OID that carries this
         // chart's ID. Finishing a default-value edit normalizes the text through
         // ParseDefaultValue.
         Debug.WriteLine("Grid_CellEndEdit");
         DataGridView grid = (DataGridView) sender;
         if (grid != _selectedGrid)       // Filter events
            return;
         if (grid.CurrentRow == null)
            return;

         _ignoreComboBoxChange = true;
         DataItemType gridType = GetGridType(grid);
         int row = grid.CurrentCell.RowIndex;
         string typeText = (string) grid[ColType, row].Value;
         // The type is read before the switch fills it in. An empty type with a tagname therefore
         // means this end-edit is the first one on a new row, and that is what opens the next row for entry.
         bool emptyRow = string.IsNullOrEmpty(typeText) && !IsRowEmpty(grid, row);
         // Opening the next row's tagname here keeps one editable blank row below the filled ones;
         // the last row has no next row to open.
         if (emptyRow && row < NumRowsInGrids-1)
            grid[0, row+1].ReadOnly = false; // Make the next row's tagname cell read/writable

         switch (grid.CurrentCell.ColumnIndex) {
         case ColTagname:
            if (emptyRow) {
               grid[ColType, e.RowIndex].Value      = "Byte";
               grid[ColType, e.RowIndex].ReadOnly   = false;
               grid[ColDefault, e.RowIndex].Value   = GetDefaultValue(DataItemType.Byte);
               grid[ColDefault, e.RowIndex].ReadOnly= false;
               grid[ColPassBy, e.RowIndex].Value    = "Value";
               grid[ColPassBy, e.RowIndex].ReadOnly = false;

               // The index counters only grow. Deleting a row does not lower them, so a later new
               // row never reuses an index already given out while the dialog is open.
               uint newIndex = (gridType == DataItemType.Param ? ++_maxParamIndex : ++_maxLocalIndex);
               COID newOid = new COID(gridType, DataItemType.Byte, newIndex);
               newOid = newOid.SetChartID(_block.Flowchart.OID.ChartID);
               grid[ColOID, e.RowIndex].Value = newOid.HexValue;
            }
            break;

         case ColDefault:
            // The default is trimmed and parsed against the row's current type text; a null cell
            // is treated as empty.
            string value = (string) grid[ColDefault, e.RowIndex].Value ?? "";
            grid[ColDefault, e.RowIndex].Value = ParseDefaultValue(value.Trim(),
                                                                      (string) grid[ColType, e.RowIndex].Value);
            break;

         case ColType:
            // Nothing to do here
            break;

         case ColPassBy:
            break;

         case ColArrayType:
            break;
         }
         _ignoreComboBoxChange = false;
      }

      /// <summary>
      /// Colours read-only cells light gray and editable ones white, so each cell's locked state is
      /// visible. Grid_CellValueChanged invalidates the grid after changing ReadOnly flags so these
      /// colours repaint.
      /// </summary>
      private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
         DataGridView grid = (DataGridView) sender;
         DataGridViewCell cell = grid[e.ColumnIndex, e.RowIndex];
         e.CellStyle.BackColor = (cell.ReadOnly ? Color.LightGray : Color.White);
      }

      /*
         If the value is not a valid tagname, cancel entering edit mode. A prior event
         handler makes sure keystrokes are OK as they are typed inside the grid's cell,
         but we need to validate again in case the user pastes an invaild name.
      */
      private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
         // Only tagname edits are checked. A blank tagname is allowed on a row whose type is still
         // null, meaning the row was never filled, but is refused on a filled row. A name already
         // used by another row in either grid is refused too. Setting e.Cancel keeps the cell in
         // edit mode until the name is fixed.
         if (e.ColumnIndex != ColTagname)
            return;  // Not in tagname column, return

         DataGridView grid = (DataGridView) sender;
         string paramOrLocal = (IsParamGrid(grid) ? "Parameter" : "Local");

         if (string.IsNullOrEmpty(e.FormattedValue.ToString())) {
            // Tagname is empty
            object typeValue = grid.Rows[e.RowIndex].Cells[ColType].Value;
            if (typeValue == null)
               return;     // No tagname OK by now - user has not started editing

            string msg = paramOrLocal + " tagname cannot be blank";
            LantaLorMessageBox dlg = new LantaLorMessageBox(msg, paramOrLocal + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog();
            e.Cancel = true;
            return;
         }

         if (!IsTagnameUnique(grid, e)) {
            string msg = $"The tagname '{e.FormattedValue}' in not unique among this subchart's Params and Locals";
            LantaLorMessageBox dlg = new LantaLorMessageBox(msg, paramOrLocal + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog();
            e.Cancel = true;
         }
      }

      private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
         Debug.WriteLine("Grid_CellValueChanged");
         // Reacts to user edits only. Nothing runs before construction finishes, during writes
         // guarded by _ignoreComboBoxChange, for header rows, or on rows that have no type yet.
         if (!_initialized || _ignoreComboBoxChange)
            return;

         if (e.RowIndex < 0)
            return;

         DataGridView grid = (DataGridView) sender;
         DataItemType gridType = GetGridType(grid);
         string newTypeText = (string) grid[ColType, e.RowIndex].Value;
         if (string.IsNullOrEmpty(newTypeText))    // The don't mess with a null type
            return;

         // The row's type text is mapped to its DataItemType, which drives every case below.
         DataItemType newType = Text2DIType[newTypeText];
         COID tempOID;
         switch (e.ColumnIndex) {
         case ColType:
            if (string.IsNullOrEmpty(newTypeText))
               return;

            // On a type change, reference-only types force and lock Reference pass-by and lock the
            // default; other types reset to Value. The default resets to the new type's default,
            // and the array-type cell opens with Byte only for Array. That cell is written before
            // the OID is rebuilt, so a new array's OID gets Byte as its root type.
            _ignoreComboBoxChange = true;

            bool refOnly = IsReferenceOnlyType(newType);
            bool isArray = (newType == DataItemType.Array);
            grid[ColPassBy, e.RowIndex].Value = (refOnly ? ParamPassBy.Reference.ToString()
                                                             : ParamPassBy.Value.ToString());
            grid[ColPassBy, e.RowIndex].ReadOnly = refOnly;

            grid[ColDefault, e.RowIndex].Value    = GetDefaultValue(newType);
            grid[ColDefault, e.RowIndex].ReadOnly = refOnly;

            grid[ColArrayType, e.RowIndex].Value    = (isArray ? "Byte" : "");
            grid[ColArrayType, e.RowIndex].ReadOnly = !isArray;

            tempOID = new COID((string) grid[ColOID, e.RowIndex].Value, COID.OIDType.DALSALIA);
            if (newType == DataItemType.Array) {
               DataItemType arrayType = Text2DIType[(string) grid[ColArrayType, e.RowIndex].Value];
               // An array's OID uses ArrayParam as its base type and the element type as its root
               // type. Any other type uses the grid's Param or Local base type and the chosen type
               // as root.
               tempOID = tempOID.SetBaseType(DataItemType.ArrayParam);
               tempOID = tempOID.SetRootType(arrayType);
            }
            else {
               tempOID = tempOID.SetBaseType(gridType); // Param or Local
               tempOID = tempOID.SetRootType(newType);
               }
            grid[ColOID, e.RowIndex].Value = tempOID.HexValue;

            _ignoreComboBoxChange = false;
            break;

         case ColPassBy:
            // pass By is only editable for Params that are not Objects
            string passByText = (string) grid[ColPassBy, e.RowIndex].Value;
            // A reference-only type snaps pass-by back to Reference. Otherwise, choosing Reference
            // clears and locks the default, while Value restores the type's default, such as 0 for
            // Number or 0x00 for Byte.
            if (IsReferenceOnlyType(newType)) {
               grid[ColPassBy, e.RowIndex].Value = ParamPassBy.Reference.ToString();
               break;
            }
            grid[ColDefault, e.RowIndex].ReadOnly = (passByText == ParamPassBy.Reference.ToString());
            grid[ColDefault, e.RowIndex].Value = (passByText == ParamPassBy.Reference.ToString()
                                                                 ? ""
                                                                 : GetDefaultValue(newType));
            break;

         case ColArrayType:
            // Changing the element type rewrites only the OID's base and root types; the rest of
            // the OID keeps what was parsed from the hex text.
            tempOID = new COID((string) grid[ColOID, e.RowIndex].Value, COID.OIDType.DALSALIA);
            DataItemType arrayByteType = Text2DIType[(string) grid[ColArrayType, e.RowIndex].Value];
            tempOID = tempOID.SetBaseType(DataItemType.ArrayParam);
            tempOID = tempOID.SetRootType(arrayByteType);
            grid[ColOID, e.RowIndex].Value = tempOID.HexValue;
            break;

         case ColDefault:
            break;
         }
         // Repaints so Grid_CellFormatting recolours any cells whose ReadOnly flag changed.
         grid.Invalidate();
      }

      private void Grid_Click(object sender, EventArgs e) {
         // Records which grid the Move, Delete, end-edit and key-press logic act on;
         // Grid_CellEndEdit ignores events from any other grid.
         _selectedGrid = (DataGridView) sender;
      }

      /*
         Make sure the changes will be committed right away for combobox cells.

         We have to set the CellCurrentStateChanged event because of a .NET bug where the first change
         in a combobox selection done inside a CellValueChanged event is not stick to the cells value.
      */
      private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
         // Only combo cells are committed here, so a combo choice reaches Grid_CellValueChanged at
         // once. Text cells commit at end-edit, where Grid_CellEndEdit parses them.
         DataGridView dataGridView = (DataGridView) sender;
         if (!dataGridView.IsCurrentCellDirty)
            return;

         if (dataGridView.CurrentCell is DataGridViewComboBoxCell)
            dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }

      /*
         Standard error handler for DataGridView validation errors. Could be overriden if detail error handling
         is needed
      */
      private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e) {
         // No-Op
      }

      #endregion

      #region Text Box Events

      /*
         This event is where we attack the KeyPress event for the selected inplace control so
         we can filter tagname or default value input as it is typed in.
      */
      private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
         // The grid reuses its editing TextBox across cells, so the handler is removed before
         // being added to keep it attached only once. Combo cells get no key filter.
         DataGridView grid = (DataGridView) sender;

         DataGridViewCell cell = grid.CurrentCell;
         if (cell.ColumnIndex == ColTagname || cell.ColumnIndex == ColDefault) {
            TextBox tb = (TextBox) e.Control;
            tb.KeyPress -= GridTextBox_KeyPress;
            tb.KeyPress += GridTextBox_KeyPress;
         }
      }

      private void GridTextBox_KeyPress(object sender, KeyPressEventArgs e) {
         // Filters typing in the selected grid's tagname and default cells. Backspace passes,
         // Escape empties the box, and any key the column's check rejects beeps and is dropped by
         // setting e.Handled. Default-value characters are checked against the type text in column
         // 1 of the row.
         DataGridViewCell cell = _selectedGrid.CurrentCell;
         if (cell.ReadOnly)
            return;
         DataGridViewRow row = _selectedGrid.CurrentRow;

         if ((int) e.KeyChar == 8) {   // A Backspace?
            return;
         }

         TextBox tb = (TextBox) sender;
         if ((int) e.KeyChar == 27) {    // If it is an Escape, null the fill input field
            tb.Text = "";
            return;
         }

         switch (cell.ColumnIndex) {
         case ColTagname:
            if (!IsValidTagnameChar(e.KeyChar, tb.Text)) {
               Console.Beep();
               e.Handled = true;
            }
            break;

         case ColDefault:
            if (!IsValidConstChar((string) row.Cells[1].Value, e.KeyChar, tb.Text)) {
               Console.Beep();
               e.Handled = true;
            }
            break;
         }
      }

      /// <summary>
      /// Accepts letters, digits and underscore only. A digit is refused as the first character,
      /// and no character is accepted once the text is 30 characters long.
      /// </summary>
      private static bool IsValidTagnameChar(char ch, string currentText) {
         // Cannot start with a number
         if (currentText.Length == 0 && char.IsNumber(ch))
            return false;

         // Entire string must be <= Width of scroll bar
         if (currentText.Length >= WidthOfVScrollBar)
            return false;

         return char.IsLetterOrDigit(ch) || ch == '_';
      }

      /// <summary>
      /// Gives the starting default text for a type: 0.0 for Float, 0000 for Register, 0x00 for
      /// Byte, 0 for the numeric and I/O types, and an empty string for any other type, such as
      /// String, Array or Axis.
      /// </summary>
      private string GetDefaultValue(DataItemType type) {
         switch (type) {
         case DataItemType.Float:    return "0.0";
         case DataItemType.Register: return "0000";
         case DataItemType.Byte:  return "0x00";
         case DataItemType.Input:
         case DataItemType.Output:
         case DataItemType.Flag:
         case DataItemType.Number:
         case DataItemType.Counter:
         case DataItemType.Timer:  return "0";
         }
         return "";
      }

      /// <summary>
      /// Normalizes default text by type name. Byte text longer than one character must parse as a
      /// byte, hex after 0x or decimal, or it becomes ?: 0x1F passes and 300 fails, while a single
      /// character is kept unchecked. Counter values are clamped to the Int16 range, so 40000
      /// becomes 32767, and Number and Timer are clamped to Int32. Text these types cannot parse,
      /// including numbers beyond the long range, becomes 0; for Float it becomes 0.0. Other types
      /// return the text unchanged.
      /// </summary>
      private static string ParseDefaultValue(string csValue, string csType) {
         bool ok;

         switch (csType) {
         case "Byte":
            if (csValue.Length > 1) {
               // Hex after "0x", else decimal, as a byte constant is read.
               ok = csValue.ToLower().StartsWith("0x")
                  ? byte.TryParse(csValue.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out byte cmpByte)
                  : byte.TryParse(csValue, out cmpByte);
               if (!ok) csValue = "?";
            }
            break;

         case "Counter":
            ok = (long.TryParse(csValue, out long cmpCount));
            if (ok) {
               if      (cmpCount > Int16.MaxValue) csValue = Int16.MaxValue.ToString();
               else if (cmpCount < Int16.MinValue) csValue = Int16.MinValue.ToString();
            }
            else
               csValue = "0";
            break;

         case "Number":
         case "Timer":
            ok = (long.TryParse(csValue, out long cmpNum));
            if (ok) {
               if      (cmpNum > Int32.MaxValue) csValue = Int32.MaxValue.ToString();
               else if (cmpNum < Int32.MinValue) csValue = Int32.MinValue.ToString();
            }
            else
               csValue = "0";
            break;

         case "Float":
            if (!double.TryParse(csValue, out double cmpFlt))
               csValue = "0.0";
            break;

         default:
            break;
         }
         return csValue;
      }

      /// <summary>
      /// Types that can only be passed by reference; for these, the grid events lock pass-by to
      /// Reference and lock the default cell.
      /// </summary>
      private static bool IsReferenceOnlyType(DataItemType type) {
         return (type == DataItemType.Array
              || type == DataItemType.ArrayParam
              || type == DataItemType.String
              || type == DataItemType.Comm);
      }

      /// <summary>
      /// Compares the proposed name, case-sensitively, with every other row's tagname in both
      /// grids, skipping only the row being validated. Each grid's scan stops at its first blank
      /// tagname, relying on filled rows staying packed at the top. The validated row is skipped
      /// before that check, so its own blank cell does not end the scan.
      /// </summary>
      private bool IsTagnameUnique(DataGridView grid, DataGridViewCellValidatingEventArgs e) {
         DataGridView[] gridList = new DataGridView[] { ParamGrid, LocalGrid };
         foreach (DataGridView grid1 in gridList) {
            foreach (DataGridViewRow row1 in grid1.Rows) {
               if (row1.Index == e.RowIndex && grid.Name == grid1.Name) {
                  continue;
               }
               string value = (string) row1.Cells[ColTagname].Value;
               if (string.IsNullOrEmpty(value)) {
                  break;   // since rows are always kept packed, no more rows with tagnames
               }
               if (e.FormattedValue.ToString() == value)
                  return false;
            }
         }
         return true;
      }
      #endregion

      protected override void Dispose(bool disposing) {
         // Releases the designer components before the base form does its own cleanup.
         if (disposing && components != null)  {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         tabControl = new TabControl();
         tabExpression = new TabPage();
         LocalGrid = new DataGridView();
         colLocalTagname = new DataGridViewTextBoxColumn();
         colLocalType = new DataGridViewComboBoxColumn();
         colLocalDefault = new DataGridViewTextBoxColumn();
         colLocalPassBy = new DataGridViewTextBoxColumn();
         colLocalArrayType = new DataGridViewTextBoxColumn();
         colLocalOID = new DataGridViewTextBoxColumn();
         btnMoveDown = new Button();
         btnDelete = new Button();
         btnMoveUp = new Button();
         ParamGrid = new DataGridView();
         colParamTagname = new DataGridViewTextBoxColumn();
         colParamType = new DataGridViewComboBoxColumn();
         colParamDefaultVal = new DataGridViewTextBoxColumn();
         colParamPassBy = new DataGridViewComboBoxColumn();
         colParamArrayType = new DataGridViewComboBoxColumn();
         colParamOID = new DataGridViewTextBoxColumn();
         lblLocal = new Label();
         lblParam = new Label();
         tabProperties = new TabPage();
         this.PropertiesControl = new PropertiesControl();
         btnOK = new Button();
         btnCancel = new Button();
         btnHelp = new Button();
         tabControl.SuspendLayout();
         tabExpression.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)LocalGrid).BeginInit();
         ((System.ComponentModel.ISupportInitialize)ParamGrid).BeginInit();
         tabProperties.SuspendLayout();
         this.SuspendLayout();
         // 
         // tabControl
         // 
         tabControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
         tabControl.Controls.Add(tabExpression);
         tabControl.Controls.Add(tabProperties);
         tabControl.Location = new Point(0, 0);
         tabControl.Name = "tabControl";
         tabControl.SelectedIndex = 0;
         tabControl.Size = new Size(741, 507);
         tabControl.TabIndex = 0;
         // 
         // tabExpression
         // 
         tabExpression.BackColor = SystemColors.Control;
         tabExpression.Controls.Add(LocalGrid);
         tabExpression.Controls.Add(btnMoveDown);
         tabExpression.Controls.Add(btnDelete);
         tabExpression.Controls.Add(btnMoveUp);
         tabExpression.Controls.Add(ParamGrid);
         tabExpression.Controls.Add(lblLocal);
         tabExpression.Controls.Add(lblParam);
         tabExpression.Location = new Point(4, 27);
         tabExpression.Name = "tabExpression";
         tabExpression.Padding = new Padding(3);
         tabExpression.Size = new Size(733, 476);
         tabExpression.TabIndex = 0;
         tabExpression.Text = "Expression";
         // 
         // LocalGrid
         // 
         LocalGrid.AllowUserToAddRows = false;
         LocalGrid.AllowUserToDeleteRows = false;
         LocalGrid.AllowUserToResizeRows = false;
         LocalGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
         LocalGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         LocalGrid.Columns.AddRange(new DataGridViewColumn[] { colLocalTagname, colLocalType, colLocalDefault, colLocalPassBy, colLocalArrayType, colLocalOID });
         LocalGrid.EditMode = DataGridViewEditMode.EditOnEnter;
         LocalGrid.Location = new Point(8, 260);
         LocalGrid.MultiSelect = false;
         LocalGrid.Name = "LocalGrid";
         LocalGrid.RowHeadersVisible = false;
         LocalGrid.RowHeadersWidth = 51;
         LocalGrid.ScrollBars = ScrollBars.Vertical;
         LocalGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
         LocalGrid.Size = new Size(458, 195);
         LocalGrid.TabIndex = 7;
         LocalGrid.CellClick += Grid_CellClick;
         LocalGrid.CellEndEdit += Grid_CellEndEdit;
         LocalGrid.CellFormatting += Grid_CellFormatting;
         LocalGrid.CellValidating += Grid_CellValidating;
         LocalGrid.CellValueChanged += Grid_CellValueChanged;
         LocalGrid.CurrentCellDirtyStateChanged += Grid_CurrentCellDirtyStateChanged;
         LocalGrid.DataError += Grid_DataError;
         LocalGrid.EditingControlShowing += Grid_EditingControlShowing;
         LocalGrid.Click += Grid_Click;
         // 
         // colLocalTagname
         // 
         colLocalTagname.HeaderText = "Tagname";
         colLocalTagname.MinimumWidth = 6;
         colLocalTagname.Name = "colLocalTagname";
         colLocalTagname.Width = 125;
         // 
         // colLocalType
         // 
         colLocalType.HeaderText = "Type";
         colLocalType.MinimumWidth = 6;
         colLocalType.Name = "colLocalType";
         colLocalType.Resizable = DataGridViewTriState.True;
         colLocalType.SortMode = DataGridViewColumnSortMode.Automatic;
         colLocalType.Width = 60;
         // 
         // colLocalDefault
         // 
         colLocalDefault.HeaderText = "Default Value";
         colLocalDefault.MinimumWidth = 6;
         colLocalDefault.Name = "colLocalDefault";
         colLocalDefault.Resizable = DataGridViewTriState.True;
         colLocalDefault.Width = 125;
         // 
         // colLocalPassBy
         // 
         colLocalPassBy.HeaderText = "Pass By";
         colLocalPassBy.MinimumWidth = 6;
         colLocalPassBy.Name = "colLocalPassBy";
         colLocalPassBy.Visible = false;
         colLocalPassBy.Width = 125;
         // 
         // colLocalArrayType
         // 
         colLocalArrayType.HeaderText = "Array Type";
         colLocalArrayType.MinimumWidth = 6;
         colLocalArrayType.Name = "colLocalArrayType";
         colLocalArrayType.Visible = false;
         colLocalArrayType.Width = 125;
         // 
         // colLocalOID
         // 
         colLocalOID.HeaderText = "OID";
         colLocalOID.MinimumWidth = 6;
         colLocalOID.Name = "colLocalOID";
         colLocalOID.Visible = false;
         colLocalOID.Width = 125;
         // 
         // btnMoveDown
         // 
         btnMoveDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         btnMoveDown.Location = new Point(634, 51);
         btnMoveDown.Name = "btnMoveDown";
         btnMoveDown.Size = new Size(85, 23);
         btnMoveDown.TabIndex = 6;
         btnMoveDown.Text = "Move Down";
         btnMoveDown.UseVisualStyleBackColor = true;
         btnMoveDown.Click += MoveDownButton_Click;
         // 
         // btnDelete
         // 
         btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         btnDelete.Location = new Point(634, 80);
         btnDelete.Name = "btnDelete";
         btnDelete.Size = new Size(85, 23);
         btnDelete.TabIndex = 5;
         btnDelete.Text = "Delete";
         btnDelete.UseVisualStyleBackColor = true;
         btnDelete.Click += DeleteButton_Click;
         // 
         // btnMoveUp
         // 
         btnMoveUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         btnMoveUp.Location = new Point(634, 22);
         btnMoveUp.Name = "btnMoveUp";
         btnMoveUp.Size = new Size(86, 23);
         btnMoveUp.TabIndex = 4;
         btnMoveUp.Text = "Move Up";
         btnMoveUp.UseVisualStyleBackColor = true;
         btnMoveUp.Click += MoveUpButton_Click;
         // 
         // ParamGrid
         // 
         ParamGrid.AllowUserToAddRows = false;
         ParamGrid.AllowUserToDeleteRows = false;
         ParamGrid.AllowUserToResizeRows = false;
         ParamGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
         ParamGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         ParamGrid.Columns.AddRange(new DataGridViewColumn[] { colParamTagname, colParamType, colParamDefaultVal, colParamPassBy, colParamArrayType, colParamOID });
         ParamGrid.EditMode = DataGridViewEditMode.EditOnEnter;
         ParamGrid.Location = new Point(16, 26);
         ParamGrid.MultiSelect = false;
         ParamGrid.Name = "ParamGrid";
         ParamGrid.RowHeadersVisible = false;
         ParamGrid.RowHeadersWidth = 51;
         ParamGrid.ScrollBars = ScrollBars.Vertical;
         ParamGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
         ParamGrid.Size = new Size(612, 195);
         ParamGrid.TabIndex = 2;
         ParamGrid.CellClick += Grid_CellClick;
         ParamGrid.CellEndEdit += Grid_CellEndEdit;
         ParamGrid.CellFormatting += Grid_CellFormatting;
         ParamGrid.CellValidating += Grid_CellValidating;
         ParamGrid.CellValueChanged += Grid_CellValueChanged;
         ParamGrid.CurrentCellDirtyStateChanged += Grid_CurrentCellDirtyStateChanged;
         ParamGrid.DataError += Grid_DataError;
         ParamGrid.EditingControlShowing += Grid_EditingControlShowing;
         ParamGrid.Click += Grid_Click;
         // 
         // colParamTagname
         // 
         colParamTagname.HeaderText = "Tagname";
         colParamTagname.MinimumWidth = 6;
         colParamTagname.Name = "colParamTagname";
         colParamTagname.Width = 125;
         // 
         // colParamType
         // 
         colParamType.HeaderText = "Type";
         colParamType.MinimumWidth = 6;
         colParamType.Name = "colParamType";
         colParamType.Resizable = DataGridViewTriState.True;
         colParamType.SortMode = DataGridViewColumnSortMode.Automatic;
         colParamType.Width = 60;
         // 
         // colParamDefaultVal
         // 
         colParamDefaultVal.HeaderText = "Default Value";
         colParamDefaultVal.MinimumWidth = 6;
         colParamDefaultVal.Name = "colParamDefaultVal";
         colParamDefaultVal.Resizable = DataGridViewTriState.True;
         colParamDefaultVal.Width = 125;
         // 
         // colParamPassBy
         // 
         colParamPassBy.HeaderText = "Pass By";
         colParamPassBy.MinimumWidth = 6;
         colParamPassBy.Name = "colParamPassBy";
         colParamPassBy.Resizable = DataGridViewTriState.True;
         colParamPassBy.SortMode = DataGridViewColumnSortMode.Automatic;
         colParamPassBy.Width = 60;
         // 
         // colParamArrayType
         // 
         colParamArrayType.HeaderText = "Array Type";
         colParamArrayType.MinimumWidth = 6;
         colParamArrayType.Name = "colParamArrayType";
         colParamArrayType.Width = 60;
         // 
         // colParamOID
         // 
         colParamOID.HeaderText = "OID";
         colParamOID.MinimumWidth = 6;
         colParamOID.Name = "colParamOID";
         colParamOID.Visible = false;
         colParamOID.Width = 125;
         // 
         // lblLocal
         // 
         lblLocal.AutoSize = true;
         lblLocal.Location = new Point(8, 239);
         lblLocal.Name = "lblLocal";
         lblLocal.Size = new Size(115, 18);
         lblLocal.TabIndex = 1;
         lblLocal.Text = "Subchart Locals";
         // 
         // lblParam
         // 
         lblParam.AutoSize = true;
         lblParam.Location = new Point(5, 5);
         lblParam.Name = "lblParam";
         lblParam.Size = new Size(148, 18);
         lblParam.TabIndex = 0;
         lblParam.Text = "Subchart Parameters";
         // 
         // tabProperties
         // 
         tabProperties.Controls.Add(this.PropertiesControl);
         tabProperties.Location = new Point(4, 27);
         tabProperties.Name = "tabProperties";
         tabProperties.Padding = new Padding(3);
         tabProperties.Size = new Size(733, 476);
         tabProperties.TabIndex = 1;
         tabProperties.Text = "Properties";
         tabProperties.UseVisualStyleBackColor = true;
         //
         // PropertiesControl
         //
         this.PropertiesControl.Dock = DockStyle.Fill;
         this.PropertiesControl.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
         this.PropertiesControl.Location = new Point(3, 3);
         this.PropertiesControl.Name = "PropertiesControl";
         this.PropertiesControl.Size = new Size(727, 470);
         this.PropertiesControl.TabIndex = 0;
         // 
         // btnOK
         // 
         btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         btnOK.Location = new Point(462, 513);
         btnOK.Name = "btnOK";
         btnOK.Size = new Size(87, 27);
         btnOK.TabIndex = 1;
         btnOK.Text = "OK";
         btnOK.UseVisualStyleBackColor = true;
         btnOK.Click += OKButton_Click;
         // 
         // btnCancel
         // 
         btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         btnCancel.Location = new Point(557, 513);
         btnCancel.Name = "btnCancel";
         btnCancel.Size = new Size(87, 27);
         btnCancel.TabIndex = 2;
         btnCancel.Text = "Cancel";
         btnCancel.UseVisualStyleBackColor = true;
         btnCancel.Click += CancelButton_Click;
         // 
         // btnHelp
         // 
         btnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         btnHelp.Enabled = false;
         btnHelp.Location = new Point(650, 513);
         btnHelp.Name = "btnHelp";
         btnHelp.Size = new Size(87, 27);
         btnHelp.TabIndex = 3;
         btnHelp.Text = "Help";
         btnHelp.UseVisualStyleBackColor = true;
         btnHelp.Click += HelpButton_Click;
         // 
         // DlgBeginBlock
         // 
         AutoScaleDimensions = new SizeF(9F, 18F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new Size(747, 543);
         Controls.Add(btnHelp);
         Controls.Add(btnCancel);
         Controls.Add(btnOK);
         Controls.Add(tabControl);
         Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
         MinimumSize = new Size(765, 590);
         Name = "DlgBeginBlock";
         Text = "Begin Block";
         Resize += DlgBeginBlock_Resize;
         tabControl.ResumeLayout(false);
         tabExpression.ResumeLayout(false);
         tabExpression.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)LocalGrid).EndInit();
         ((System.ComponentModel.ISupportInitialize)ParamGrid).EndInit();
         tabProperties.ResumeLayout(false);
         this.ResumeLayout(false);
      }
      #endregion
   }
}
