/*
 * Lets the user edit a call block: pick the subchart or external module it calls, map each of that
 * chart's parameters to a tag or a constant argument, bind a return value when there is one, and
 * edit the block's properties. The constructor parses the block's expression string into a private
 * CCallExpression, and all edits land on that copy. BtnOK_Click validates the copy and writes it
 * back to the block only when its expression string changed; Cancel restores the saved properties.
 * Grid rows line up by index with _expression.ParamMapList and _subchartParamList. CellClick
 * records the selected row, cell and map, and the key, edit, end-edit and lookup handlers all act
 * on that record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowView.Dialogs;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;



namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Dialog for a call block. The block's Expression property is replaced only in BtnOK_Click, so
    /// closing the dialog any other way leaves the block's expression object untouched.
    /// </summary>
    public class DlgCallBlock : DlgBlockEditBase
    {
        #region Constants
        /// <summary>
        /// Pixels held back for the grid's vertical scroll bar when ResizeParamGrid divides the
        /// width that is left between the name and argument columns.
        /// </summary>
        private const int WidthOfVScrollBar = 30;
        /// <summary>
        /// Column indexes follow the order of the AddRange call in InitializeComponent: colId,
        /// colTagname, colTypex, colArgument, colPassByx. Reordering the designer columns means
        /// changing these too.
        /// </summary>
        private const int ColIndex = 0;
        private const int ColParam = 1;
        private const int ColType = 2;
        private const int ColArg = 3;
        private const int ColPassBy = 4;
        #endregion
       
        #region Private Variables
        readonly CCallBlock _block;
        readonly CFlowchartBase _flowchart;
        readonly CCallExpression _expression;
        /// <summary>
        /// Chart ID of the flowchart that holds the block. It is passed to the return item entry
        /// and to the data item lookup.
        /// </summary>
        readonly int _chartID = 0;
        /// <summary>
        /// Parameters of the selected subchart, matched by index to _expression.ParamMapList. It is
        /// set in InitializeExpression and in SelectedFlowchartChanged_Callback, always before
        /// FillParamGrid reads it.
        /// </summary>
        private List<CDataItem> _subchartParamList;
    
        /// <summary>
        /// Screen offsets from the form's Location to the grid's top-left corner, set by
        /// ResizeParamGrid. LookupItem uses them to place the lookup popup under a cell.
        /// </summary>
        private int _xCellOffset;
        private int _yCellOffset;
        /// <summary>
        /// Width given to the lookup popup, so that it spans the whole grid.
        /// </summary>
        private int _lookupWidth;
        /// <summary>
        /// Row, cell and parameter map from the last CellClick on a data row. KeyPress,
        /// EditingControlShowing, CellEndEdit, the double-click handler and DataItemLookup_Callback
        /// all read these, not their own event arguments.
        /// </summary>
        private int _selectedRowIndex;
        private DataGridViewCell _selectedCell;
        private CParamMap _selectedParamMap;
        /// <summary>
        /// The subchart that the block's existing expression referred to when the dialog opened.
        /// </summary>
        readonly CFlowchartBase _originalSubchart;
        private TabControl tabControl;
        private TabPage tabExpression;
        private TabPage tabProperties;
        private PropertiesControl PropertiesControl;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private Panel _descriptionPanel;
        private RichTextBox _descriptionText;
        private Label lblDescription;
        private GroupBox _paramGroup;
        private Label lblSubcharts;
        private DataGridView ParamGrid;
        private FlowchartTreeControl _subchartTree;
        private GroupBox _returnGroup;
        private DataItemEntry _returnItemEntry;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private DataGridViewTextBoxColumn colId;
        private DataGridViewTextBoxColumn colTagname;
        private DataGridViewTextBoxColumn colTypex;
        private DataGridViewTextBoxColumn colArgument;
        private DataGridViewTextBoxColumn colPassByx;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Builds the dialog from a call block. The tab argument is cast to an int and used
        /// directly as the page index; the pages are Expression, then Properties.
        /// </summary>
        public DlgCallBlock( CBlockBase block, EditDialogTab tab )
        {
            InitializeComponent();

            // initialization
            _chartID = block.Flowchart.OID.ChartID;
            // The cast throws an InvalidCastException when the block is not a CCallBlock, and the
            // cast on the next lines does the same when its expression is not a CCallExpression.
            _block = (CCallBlock)block;
            _flowchart = block.Flowchart;
            var expression = (CCallExpression)_block.Expression;
            _originalSubchart = expression.Subchart;

            // create call block expression
            _expression = new CCallExpression( _block );
            // A fresh expression parsed from the saved string becomes the working copy. Editing it
            // cannot change _block.Expression before OK is pressed.
            _expression.ParseIntoExpression( _block.ExpressionString );

            // get rid of stupid error beeps
            KeyPreview = true;

            // fix description to fill the panel
            _descriptionText.Dock = DockStyle.Fill;

            // init subchart tree
            _subchartTree.ShowAll = false;
            // These settings replace the designer values for the tree (ShowAll true, subcharts and
            // EFBs hidden). The tree shows only the subcharts and EFBs that the block's container
            // can call.
            _subchartTree.ShowSubcharts = true;
            _subchartTree.ExpandSubcharts = true;
            _subchartTree.ShowEFBs = true;
            _subchartTree.ExpandEFBs = false;
            _subchartTree.SetupTree();
            _subchartTree.ShowSubchartsAndEFBs( _block.Flowchart.FCContainer, block.FCOID );
            // The handler is attached before InitializeExpression selects the parsed chart.
            // SelectedFlowchartChanged_Callback returns early when the chosen chart has the same
            // OID as the expression's subchart, so selecting it again keeps the parsed mappings.
            _subchartTree.FlowchartSelected_Event += SelectedFlowchartChanged_Callback;
            _subchartTree.ExpandSubchartNode();

            // init return item entry
            _returnItemEntry.ItemChanged_Event += ReturnItemChanged_Callback;
            // The group stays hidden unless FillParamGrid finds an external module with a return
            // type.
            _returnGroup.Visible = false;

            // init parameter grid and expression
            InitializeParamGrid();
            // Must run after InitializeParamGrid, because FillParamGrid writes into the columns
            // and relies on the handlers that it sets up.
            InitializeExpression();

            // init properties
            SaveProperties( _block );
            PropertiesControl.Initialize( _block );

            // Set the correct tab
            tabControl.SelectedIndex = (int)tab;
        }
        #endregion

        #region Initialization Methods
        /// <summary>
        /// Sets column widths, edit rules, row look and grid event handlers. Only the argument
        /// column can be edited; PassBy cells are switched by clicking, in ParamGrid_CellClick.
        /// </summary>
        private void InitializeParamGrid()
        {
            ResizeParamGrid();

            // Read-only is set for whole columns here. FillParamGrid and InitializeMappedParam
            // later set ReadOnly on single PassBy cells.
            ParamGrid.Columns[ColIndex].ReadOnly = true;
            ParamGrid.Columns[ColParam].ReadOnly = true;
            ParamGrid.Columns[ColType].ReadOnly = true;
            ParamGrid.Columns[ColArg].ReadOnly = false;
            ParamGrid.Columns[ColPassBy].ReadOnly = true;

            // These replace the designer values (no column resizing, auto-sized header height),
            // which run first.
            ParamGrid.AllowUserToResizeColumns = true;
            ParamGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            ParamGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ParamGrid.ColumnHeadersHeight = 25;
            ParamGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            ParamGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.DodgerBlue;

            // Changing RowTemplate affects only rows added after this point, which is every row
            // that FillParamGrid adds.
            DataGridViewRow row = ParamGrid.RowTemplate;
            row.DefaultCellStyle.BackColor = Color.Bisque;
            row.Height = 25;

            ParamGrid.CellFormatting += ParamGrid_CellFormatting;
            ParamGrid.CellMouseDoubleClick += ParamGrid_CellMouseDoubleClick;
            ParamGrid.EditingControlShowing += ParamGrid_EditingControlShowing;
            // This grid-level KeyPress subscription is separate from the one that
            // EditingControlShowing adds to the text box editing control.
            ParamGrid.KeyPress += ParamGrid_KeyPress;
            ParamGrid.CellClick += ParamGrid_CellClick;
            ParamGrid.CellValidating += ParamGrid_CellValidating;
            ParamGrid.CellEndEdit += ParamGrid_CellEndEdit;
            ParamGrid.CurrentCellDirtyStateChanged += ParamGrid_CurrentCellDirtyStateChanged;
        }   // end InitializeParamGrid()

        /// <summary>
        /// Fills the tree selection, description and grid from an expression parsed from an
        /// existing string. An empty expression, as in a new block, leaves the grid blank until a
        /// chart is picked in the tree.
        /// </summary>
        private void InitializeExpression()
        {
            // Don't initialize an empty expression
            if( _expression.IsEmpty() )
            {
                return;
            }

            // Fill in the subchart information
            _subchartTree.SelectChart( _expression.Subchart );
            // Has to be set before FillParamGrid, which indexes this list with each row number.
            _subchartParamList = _expression.Subchart.ParamList;
            _descriptionText.Text = _expression.Subchart.Description;

            // Fill in the parameter grid
            FillParamGrid();
        }   // end InitializeExpression()


        /// <summary>
        /// Rebuilds every grid row from _expression.ParamMapList, reading the name and type of each
        /// parameter from _subchartParamList at the same index. It also shows the return group for
        /// external modules. It is called on start and each time a new chart is selected.
        /// </summary>
        private void FillParamGrid()
        {
            // Make sure we start with an empty grid
            ParamGrid.Rows.Clear();

            // The loop count comes from the map list, and _subchartParamList is indexed with the
            // same i. Both lists must have at least that many entries, or the indexer throws.
            for( int i=0; i<_expression.ParamMapList.Count;i++ )
            {
                CDataItem subParam = _subchartParamList[i];

                // Rows.Clear() was called first, so the new row index equals i, and the cells
                // below are addressed by i.
                int rowIdx = ParamGrid.Rows.Add();
                ParamGrid[ColIndex,i].Value = i+1;                                                           // index
                // The type cell below shows the RootType enum name, wrapped for arrays, so an
                // array of Float appears as Array(Float).
                ParamGrid[ColParam,i].Value = subParam.Tagname;                                               // parameter
                // Display the type name
                ParamGrid[ColType,i].Value = ( subParam.BaseType == DataItemType.ArrayParam ) ? $"Array({subParam.RootType})" : subParam.RootType.ToString();                                   // type
                ParamGrid[ColArg,i].Value = "";    // argument

                CParamMap paramMap = _expression.ParamMapList[i];
                // Sets the first PassBy text from the map. A by-value parameter whose RootType is
                // Null can only take a tag, so it shows "Tag". Every PassBy cell starts read-only,
                // and InitializeMappedParam may unlock it.
                switch( paramMap.PassBy )
                {
                    case ParamPassBy.Value:
                        if( subParam.RootType == DataItemType.Null )
                        {
                            ParamGrid[ColPassBy,i].Value = "Tag";
                            ParamGrid[ColPassBy,i].ReadOnly = true;
                        }
                        else
                        {
                            ParamGrid[ColPassBy,i].Value = "Value";
                            ParamGrid[ColPassBy,i].ReadOnly = true;
                        }
                        break;
                    case ParamPassBy.Reference:
                        ParamGrid[ColPassBy,i].Value = "Reference";
                        ParamGrid[ColPassBy,i].ReadOnly = true;
                        break;
                }//switch

                // A map that already has an argument shows that argument. A map without one may
                // get a default constant from InitializeUnMappedParam.
                if( paramMap.ArgumentRef != null )            // Override parameter relation
                {
                    InitializeMappedParam( paramMap, i );
                }
                else
                {
                    InitializeUnMappedParam( paramMap, i );
                }
            }

            // Local expression initialization
            var extModule = _expression.Subchart as CExternalModule;
            // The return value group is shown only for an external module whose ReturnType is not
            // Null.
            if( extModule != null && extModule.ReturnType != DataItemType.Null )
            {
                _returnGroup.Visible = true;
                // With no return item mapped yet, the entry is set up from the module's return
                // type alone. Otherwise it is set up from the saved item, which it then shows.
                if( _expression.ReturnDataItem == null )
                {
                    _returnItemEntry.Setup( extModule.ReturnType, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID );
                }
                else
                {
                    _returnItemEntry.Setup( _expression.ReturnDataItem, DataEntryType.TagOrDI | DataEntryType.Browse, _chartID );
                }
            }

        }   // end FillParamGrid()

        /// <summary>
        /// Shows an argument that already exists. For a parameter the subchart passes by value, the
        /// PassBy cell becomes editable and shows "Tag" when the argument is a data item reference,
        /// or "Value" when it is a constant. By-reference parameters stay fixed on "Reference".
        /// </summary>
        private void InitializeMappedParam( CParamMap paramMap, int index )
        {
            // Restore mapped args
            ParamGrid[ColArg,index].Value = paramMap.ArgumentRef.GetDisplayText();

            // Restore method of passing
            DataGridViewCell cell = ParamGrid[ColPassBy,index];
            // This switch uses the PassBy of the subchart parameter, while FillParamGrid's switch
            // uses the PassBy of the map.
            switch( _subchartParamList[index].PassBy )
            {
                case ParamPassBy.Value:
                    cell.ReadOnly = false;
                    cell.Value = paramMap.IsDataItemRef ? "Tag" : "Value";
                    break;
                case ParamPassBy.Reference:
                    cell.ReadOnly = true;
                    cell.Value = "Reference";
                    break;
            }//switch

            ParamGrid[ColArg,index].Value = paramMap.ArgumentRef.GetDisplayText();
        }   // end InitializeMappedParam()


        /// <summary>
        /// Gives an unmapped by-value parameter a constant built from the map's InitialVal and
        /// stores it in the expression's map, so the expression changes here as well as the grid.
        /// By-reference and Null-typed parameters keep a blank argument cell and no ArgumentRef.
        /// </summary>
        private void InitializeUnMappedParam( CParamMap paramMap, int index )
        {
            // Fill in constant arguments
            DataItemType paramType = paramMap.ParamOID.RootType;

            // If we are passing by value and this isn't a data item, fill in its constant expression
            if( paramMap.PassBy == ParamPassBy.Value && paramType != DataItemType.Null )
            {
                var constItemRef = new CConstItemRef( paramType, paramMap.InitialVal );
                _expression.ParamMapList[index].ArgumentRef = constItemRef;
                ParamGrid.Rows[index].Cells[ColArg].Value = constItemRef.GetDisplayText();
            }
        }   // end InitializeUnMappedParam()


        /// <summary>
        /// Works out the cell offsets used for the lookup popup, then fits the columns to the grid.
        /// The three fixed columns plus the scroll bar take 25+65+85+30 = 205 pixels. For a grid
        /// 531 wide, 326 pixels are left; the name column gets (int)(326*0.55) = 179 and the
        /// argument column gets (int)(326*0.45) = 146, so one pixel is lost to truncation.
        /// </summary>
        private void ResizeParamGrid()
        {
            // Taking the form's Location from the client origin in screen coordinates gives the
            // thickness of the border and title bar. The nested Left and Top values of the tab
            // control, page, group and grid are then added to it.
            Point p = PointToScreen( new Point( ClientRectangle.Left, ClientRectangle.Top ) );
            int pLeft = p.X - Location.X;
            _xCellOffset =  tabControl.Left + tabExpression.Left + _paramGroup.Left + ParamGrid.Left + pLeft;

            int pTop = p.Y - Location.Y;
            _yCellOffset = tabControl.Top + tabExpression.Top + _paramGroup.Top + ParamGrid.Top + pTop;
            
            // Each assignment sets the column width and also gives that width to the running sum.
            int w = ParamGrid.Columns[ColIndex].Width = 25;
            w += ParamGrid.Columns[ColType].Width = 65;
            w += ParamGrid.Columns[ColPassBy].Width = 85;
            w += WidthOfVScrollBar;

            ParamGrid.Columns[ColParam].Width = (int)((ParamGrid.Width - w) * 0.55);   // Param Name
            ParamGrid.Columns[ColArg].Width = (int)((ParamGrid.Width - w) * 0.45);  // Argument

            _lookupWidth = ParamGrid.Width;

        }   // end ResizeParamGrid()
        #endregion


        #region Event Handlers
        /// <summary>
        /// Validates the working expression in Verify mode. On failure it shows the first queued
        /// error and leaves the dialog open. Otherwise it copies the expression to the block only
        /// when the expression string differs, so an unchanged edit keeps the block's current
        /// expression object.
        /// </summary>
        private void BtnOK_Click( object sender, EventArgs e )
        {
            // Validate the current expression
            bool valid = _expression.Validate( ValidateMode.Verify );
            if( !valid )
            {
                // Dequeue takes the message off the block's ErrorQueue, so each failed attempt
                // uses up one queued entry.
                var errDlg = new ShowValidationMessage( k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue() );
                errDlg.ShowDialog();
                return;
            }

            // If the expression has changed, create a new one, otherwise keep the old
            string expressionString = _expression.GetExpressionString();

            if( _block.ExpressionString != expressionString )
            {
                _block.ExpressionString = expressionString;
                _block.Expression = _expression;
            }

            // Done
            DialogResult = DialogResult.OK;
            Close();
        }   // end BtnOK_Click()


        /// <summary>
        /// Only the properties need to be restored. Expression edits were made on the private
        /// _expression copy, which the block never received.
        /// </summary>
        private void BtnCancel_Click( object sender, EventArgs e )
        {
            RestoreProperties( _block );
            DialogResult = DialogResult.Cancel;
            Close();
        }   // end BtnCancel_Click()


        private void BtnHelp_Click( object sender, EventArgs e )
        {

        }   // end BtnHelp_Click()


        /// <summary>
        /// Handles a new pick in the chart tree. It refuses a chart whose call would be recursive.
        /// It then clears the working expression, attaches the chart, rebuilds the parameter maps
        /// and refills the grid, which throws away every earlier argument mapping.
        /// </summary>
        private void SelectedFlowchartChanged_Callback( object sender, CFlowchartBase fc )
        {
            // If the chart is already associated to the expression, then do nothing
            if( _expression.Subchart != null && fc.OID == _expression.Subchart.OID )
            {
                // Picking the chart that is already attached keeps its current mappings and does
                // not clear them.
                return;
            }

            // Make sure new selection isn't its current container
            if( _flowchart.IsCallRecursive( fc ) )
            {
                // The message is shown with a modal box, and the expression keeps its earlier
                // chart.
                string szError = string.Format( FlowChart_Resources.Error_RecursiveCall, fc.Name );
                var errDlg = new LantaLorMessageBox( szError, "Recursive Call", MessageBoxButtons.OK, MessageBoxIcon.Hand );
                errDlg.StartPosition = FormStartPosition.CenterParent;
                errDlg.ShowDialog();
                return;
            }

            // Get sub name and description
            _descriptionText.Text = fc.Description;

            // Mark this parameter list as active
            _subchartParamList = fc.ParamList;

            // Mark everything else as empty
            _expression.Empty();
            // The order matters here: Empty clears the expression, then Subchart must be set
            // before ResetParamMapList builds maps for fc, and FillParamGrid reads both the maps
            // and _subchartParamList.
            _expression.Subchart = fc;
            _expression.ResetParamMapList( fc );

            // Fill in the parameter grid
            FillParamGrid();
        }   // end SelectedFlowchartChanged_Callback()


        /// <summary>
        /// Any click on a data row records the selection that the other handlers use. A click in
        /// the PassBy column also toggles the row between "Tag" and "Value". "Reference" rows are
        /// left as they are.
        /// </summary>
        private void ParamGrid_CellClick( object sender, DataGridViewCellEventArgs e )
        {
            // Ignore clicks on the header row
            if( e.RowIndex < 0 )
                return;

            _selectedRowIndex = e.RowIndex;
            CDataItem param = _subchartParamList[_selectedRowIndex];

            // Recorded before the column check, so a click in any column moves the selection used
            // by the key, edit and lookup handlers.
            _selectedCell = ParamGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            _selectedParamMap = _expression.ParamMapList[_selectedRowIndex];
            
            // If the user hasn't selected the PassBy column, just return
            if( e.ColumnIndex != ColPassBy )
                return;

            // If the user has clicked on the pass by field, then it means that they want to change it
            DataGridViewCell cell = ParamGrid.Rows[e.RowIndex].Cells[ColPassBy];
            // If the parameter was passed by reference, just ignore its click
            if( (string)cell.Value == "Reference" )
            {
                return;
            }

            // The argument text is cleared before the toggle, so a row switched to Tag shows blank
            // until a tag is picked with a double-click lookup.
            ParamGrid.Rows[e.RowIndex].Cells[ColArg].Value = "";

            // If the parameter was passed by value, then replace it with constant expression
            CDataItem subParam = _subchartParamList[_selectedRowIndex];
            switch( (string)cell.Value )
            {
                case "Reference":
                    break;
                case "Tag":
                    // A parameter whose RootType is Null can only take a tag, so it stays
                    // on Tag. Otherwise Tag becomes Value with a constant from the parameter's
                    // InitValueString. Value becomes Tag with an empty item reference, to be
                    // filled by the lookup.
                    if( param.RootType != DataItemType.Null )
                    {
                        cell.Value = "Value";
                        var constItemRef = new CConstItemRef( subParam.RootType, subParam.InitValueString );
                        _selectedParamMap.ArgumentRef = constItemRef;
                        ParamGrid.Rows[_selectedRowIndex].Cells[ColArg].Value = constItemRef.GetDisplayText();
                    }
                    break;
                case "Value":
                    cell.Value = "Tag";
                    _selectedParamMap.ArgumentRef = new CDataItemRef();
                    break;
            }//switch

            // Done editing
            ParamGrid.EndEdit();
            ParamGrid.Rows[e.RowIndex].Cells[ColPassBy].Selected = false;            
        }   // end ParamGrid_CellClick()


        /// <summary>
        /// Colours cells by role. Name and type are grey. PassBy is grey when it cannot be toggled
        /// (by reference, or Null root type) and light yellow when it can. Constant arguments
        /// ("Value") are light yellow and tag arguments are white.
        /// </summary>
        private void ParamGrid_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
        {
            switch( e.ColumnIndex )
            {
                case ColParam:
                case ColType:
                    e.CellStyle.BackColor = Color.LightGray;
                    break;
                case ColPassBy:
                    // Indexes the map list with e.RowIndex, which depends on the rows and maps
                    // staying matched one to one.
                    if( _expression.ParamMapList[e.RowIndex].PassBy == ParamPassBy.Reference ||
                        _expression.ParamMapList[e.RowIndex].RootType == DataItemType.Null )
                    {
                        e.CellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.LightGoldenrodYellow;
                    }
                    break;
                case ColArg:
                    // Make sure the static value is in different color
                    if( (string)ParamGrid[ColPassBy,e.RowIndex].Value == "Value" )
                    {
                        e.CellStyle.BackColor = Color.LightGoldenrodYellow;
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.White;
                    }
                    break;
            }//switch

        }   // end ParamGrid_CellFormatting()


        /// <summary>
        /// A double-click on an argument cell opens the tag lookup, except on rows passing a
        /// constant ("Value"), which are typed in place. The PassBy state is read from the row
        /// recorded by the last CellClick.
        /// </summary>
        private void ParamGrid_CellMouseDoubleClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            if( e.ColumnIndex != ColArg || e.RowIndex < 0 )
                return;

            DataGridViewCell passBy = ParamGrid[ColPassBy, _selectedRowIndex];

            // If its value type, just do nothing
            if( (string)passBy.Value != "Value" )
            {
                LookupItem( e.RowIndex, ColArg );
            }
        }   // end ParamGrid_CellMouseDoubleClick()


        /// <summary>
        /// Lets a cell be typed in only when its row passes a constant and its ArgumentRef is
        /// already constant; any other edit is cancelled at once. The editing control can be reused
        /// from one edit to the next, so the KeyPress handler is removed before being added, to
        /// avoid duplicate subscriptions.
        /// </summary>
        private void ParamGrid_EditingControlShowing( object sender, DataGridViewEditingControlShowingEventArgs e )
        {
            // Every grid column is a text box column, so the cast holds for any cell that starts
            // editing.
            var edit = (DataGridViewTextBoxEditingControl)e.Control;
            System.Diagnostics.Debug.Assert( edit != null );

            // Remove the ability to enter text for everything
            edit.KeyPress -= new KeyPressEventHandler( ParamGrid_KeyPress );

            // Check to see if they are editing a static constant
            DataGridViewCell passBy = ParamGrid[ColPassBy, _selectedRowIndex];
            CDataItem itemParam = _subchartParamList[_selectedRowIndex];
            if( (string)passBy.Value != "Value" || !_selectedParamMap.ArgumentRef.IsConstRef )
            {
                ParamGrid.CancelEdit();
            }
            else
            {
                // Add the ability to enter text for numerics
                edit.KeyPress += new KeyPressEventHandler( ParamGrid_KeyPress );

                // If the expression item is already a constant, use it
                if( !_selectedParamMap.ArgumentRef.IsConstRef )
                {
                    CConstItemRef constRef = null;

                    // Give the constant expression the default appropriate type (set by the user later)
                    switch( itemParam.RootType )
                    {
                        case DataItemType.Message:
                            constRef = new CConstItemRef( DataItemType.StringConst );
                            break;
                        case DataItemType.String:
                            constRef = new CConstItemRef( DataItemType.String );
                            break;
                        case DataItemType.Flag:
                            constRef = new CConstItemRef( DataItemType.BitConst );
                            break;
                        case DataItemType.Input:
                        case DataItemType.Output:
                            constRef = new CConstItemRef( DataItemType.BitConst );
                            break;
                        case DataItemType.Counter:
                        case DataItemType.Number:
                        case DataItemType.Byte:
                            constRef = new CConstItemRef( DataItemType.IntegerConst );
                            break;
                        case DataItemType.Float:
                            constRef = new CConstItemRef( DataItemType.FloatConst );
                            break;
                    }//switch

                    System.Diagnostics.Debug.Assert( constRef != null );
                    _selectedParamMap.ArgumentRef = constRef;

                }//if

            }//else
        }   // end ParamGrid_EditingControlShowing()


        /// <summary>
        /// Filters each typed character through App.IsValidConstChar, using the parameter's
        /// DataType and the cell's current text. A rejected character beeps and is swallowed by
        /// setting Handled.
        /// </summary>
        private void ParamGrid_KeyPress( object sender, KeyPressEventArgs e )
        {
            // Check to see if they are trying to delete what's in the cell already
            if( e.KeyChar == 8 )
                return;

            // No cell has been selected by CellClick yet, so there is no parameter to check
            // against.
            if( _selectedCell == null )
                return;

            CDataItem subParam = _subchartParamList[_selectedRowIndex];
            if( !App.IsValidConstChar( subParam.DataType, e.KeyChar, Convert.ToString( _selectedCell.Value ) ) )
            {
                Console.Beep();
                e.Handled = true;
            }
        }   // end ParamGrid_KeyPress()


        // Act when the cell is changed, this will fire before a new selected widget is created
        private void ParamGrid_CurrentCellDirtyStateChanged( object sender, EventArgs e )
        {
            // Commits each change to the cell at once, so the cell value is up to date before
            // other handlers read it.
            if( ParamGrid.IsCurrentCellDirty )
            {
                ParamGrid.CommitEdit( DataGridViewDataErrorContexts.Commit );
            }
        }   // end ParamGrid_CurrentCellDirtyStateChanged()


        private void ParamGrid_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
        {

        }   // end ParamGrid_CellValidating()


        // Validate argument editing
        private void ParamGrid_CellEndEdit( object sender, DataGridViewCellEventArgs e )
        {
            if( e.ColumnIndex != ColArg )
                return;

            CDataItem itemParam = _subchartParamList[_selectedRowIndex];
            if( _selectedParamMap.ArgumentRef == null || !_selectedParamMap.ArgumentRef.IsConstRef ) return;

            // Validate the edited value based upon our data type
            string constString = (string)ParamGrid[e.ColumnIndex, e.RowIndex].Value;
            string msgString = "";
            long l;

            switch( itemParam.DataType )
            {
                case DataItemType.Flag:
                    if( (constString != "0") && (constString != "1") )
                    {
                        msgString = "Invalid value for Flag. Must be '0' or '1'.";
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( DataItemType.BitConst, constString );
                    }
                    break;
                case DataItemType.Byte:
                    // Try to parse the value as a normal constant and if that doesn't work, try hex
                    if( !long.TryParse( constString, out l ) &&
                        
                        !long.TryParse( constString, System.Globalization.NumberStyles.AllowHexSpecifier, 
                                        null, out l ) )
                    {
                        msgString = constString + " is not a valid numeric string.";
                    }
                    else if( l < 0 || l > 0xff )
                    {
                        msgString = "Invalid value for a Byte. Must be between 0-255 (0x00-0xff)";
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( (byte)l );
                    }
                    break;
                case DataItemType.Counter:
                    // Counter takes the short range, -32768 to 32767, and stores the value as a
                    // short.
                    if( !long.TryParse( constString, out l ) )
                    {
                        msgString = constString + " is not a valid numeric string.";
                    }
                    else if( l < short.MinValue || l > short.MaxValue )
                    {
                        msgString = String.Format( "Counter value range is {0} - {1}", 
                                                   short.MinValue, short.MaxValue );
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( (short)l );
                    }
                    break;
                case DataItemType.Number:
                    if( !long.TryParse( constString, out l ) )
                    {
                        msgString = constString + " is not a valid numeric string.";
                    }
                    else if( l < int.MinValue || l > int.MaxValue )
                    {
                        msgString = String.Format( "Number value range is {0} - {1}", 
                                                   int.MinValue, int.MaxValue );
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( (int)l );
                    }
                    break;
                case DataItemType.Register:
                    if( !long.TryParse( constString, out l ) )
                    {
                        msgString = constString + " is not a valid numeric string.";
                    }
                    else if( l < 0 || l > 9999 )
                    {
                        // Register takes 0 to 9999 and is stored as a short, since 9999 fits that
                        // type.
                        msgString = String.Format( "Register value range is {0} - {1}", 0, 9999 );
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( (short)l );
                    }
                    break;
                case DataItemType.Float:
                    double d;
                    // double.TryParse with no format provider uses the current culture's decimal
                    // separator.
                    if( !double.TryParse( constString, out d ) )
                    {
                        msgString = constString + " is not a valid Float string.";
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( d );
                    }
                    break;
                case DataItemType.Message:
                    // Must fit into its length
                    if( constString.Length > 255 )
                    {
                        msgString = String.Format( "Max string length is {0}.", 255 );
                    }
                    else
                    {
                        _selectedParamMap.ArgumentRef = new CConstItemRef( constString );
                    }
                    break;
            }//swith
 
            // An empty message means a constant was stored, or that the DataType had no check
            // here, in which case ArgumentRef is left as it was.
            if( msgString != "" )
            {
                var errorMsg = new LantaLorMessageBox( msgString, "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Hand );
                errorMsg.ShowDialog();

                // Display the selected error cell and begin edit mode
                ParamGrid.CurrentCell = ParamGrid[e.ColumnIndex, e.RowIndex];
                // BeginEdit(true) selects all the cell text, so the user can retype the value
                // straight away.
                ParamGrid.BeginEdit( true );
            }
        }   // end ParamGrid_CellEndEdit()


        private void LookupItem( int rowIndex, int colIndex )
        {
            // baseType holds the RootType and type holds the BaseType. An array looks up
            // Array tags, filtered by k.DIType2Filter for its RootType.
            // Param looks up its RootType over all data items.
            DataItemType baseType = _subchartParamList[rowIndex].RootType;
            DataItemType type = _subchartParamList[rowIndex].BaseType;
            if( type == DataItemType.ArrayParam )
            {
                type = DataItemType.Array;
            }
            else if( type == DataItemType.Param )
            {
                type = baseType;
            }

            // The cell rectangle is relative to the grid. Its Bottom, plus _yCellOffset and the
            // form's Y position, puts the popup just under the cell.
            Rectangle r = ParamGrid.GetCellDisplayRectangle( colIndex, rowIndex, true );

            // The lookup window is modeless (Show, not ShowDialog). The chosen item comes back
            // later through LookupDoneEvent in DataItemLookup_Callback, which uses the recorded
            // selection and not this rowIndex.
            var lookup = new DataItemLookup( _block.DataWorks );
            lookup.LookupDoneEvent += DataItemLookup_Callback;

            DataItemFilter filter = 0;
            // If its an item ref, just bring up all the tags where the base type matches
            if( type == DataItemType.Array )
            {
                filter = (DataItemFilter)k.DIType2Filter[baseType];
            }
            else
            {
                filter = DataItemFilter.All;
            }

            // The third argument is passed as false, and _chartID is given so the lookup can offer
            // the tags of the block's chart.
            lookup.Setup( type, filter, false, _chartID );

            PointToScreen( Location );
            lookup.Location = new Point( Location.X + _xCellOffset, Location.Y + r.Bottom + _yCellOffset);
            lookup.Width = _lookupWidth;
            lookup.Show();
            lookup.Focus();

        }   // end LookupItem()


        /// <summary>
        /// Receives the tag chosen in the lookup. It wraps the tag in a CDataItemRef, stores it on
        /// the map of the row last clicked, and shows the tag name there.
        /// </summary>
        public void DataItemLookup_Callback( object sender, CDataItem dataItem  )
        {
            var newDataItemRef = new CDataItemRef( dataItem );

            _selectedParamMap.ArgumentRef = newDataItemRef;

            // Update the screen
            ParamGrid.Rows[_selectedRowIndex].Cells[ColArg].Value = newDataItemRef.GetTagname();
            // Clearing CurrentCell takes the focus off the argument cell, so no edit or selection
            // stays open on it.
            ParamGrid.CurrentCell = null;
        }   // end DataItemLookup_Callback()


        /// <summary>
        /// The grid is docked and anchored, so its width changes with the form. The column widths,
        /// offsets and lookup width are worked out again.
        /// </summary>
        private void DlgCallBlock_Resize( object sender, EventArgs e )
        {
            ResizeParamGrid();
        }   // end DlgCallBlock_Resize()


        /// <summary>
        /// Stores the return target chosen in the entry on the working expression. The cast throws
        /// an InvalidCastException if the entry passes an item reference that is not a
        /// CDataItemRef.
        /// </summary>
        private void ReturnItemChanged_Callback( object sender, CItemRef itemRef )
        {
            _expression.ReturnDataItem = (CDataItemRef)itemRef;
        }   // end ReturnItemChanged_Callback()
        #endregion





        #region Generated code
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout. The constructor and InitializeParamGrid later override several of these
        /// values, including the tree's Show and Expand flags, grid column resizing, header height
        /// mode and column widths.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabExpression = new System.Windows.Forms.TabPage();
            this._returnGroup = new System.Windows.Forms.GroupBox();
            this._returnItemEntry = new LANTALOR.Net.FlowView.BlockDialogs.DataItemEntry();
            this._subchartTree = new LANTALOR.Net.FlowView.Dialogs.FlowchartTreeControl();
            this._descriptionPanel = new System.Windows.Forms.Panel();
            this._descriptionText = new System.Windows.Forms.RichTextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this._paramGroup = new System.Windows.Forms.GroupBox();
            this.ParamGrid = new System.Windows.Forms.DataGridView();
            this.lblSubcharts = new System.Windows.Forms.Label();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.PropertiesControl = new PropertiesControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTypex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArgument = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPassByx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl.SuspendLayout();
            this.tabExpression.SuspendLayout();
            this._returnGroup.SuspendLayout();
            this._descriptionPanel.SuspendLayout();
            this._paramGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParamGrid)).BeginInit();
            this.tabProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.tabControl.Controls.Add( this.tabExpression );
            this.tabControl.Controls.Add( this.tabProperties );
            this.tabControl.Location = new System.Drawing.Point( 0, 0 );
            this.tabControl.Margin = new System.Windows.Forms.Padding( 4 );
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size( 559, 507 );
            this.tabControl.TabIndex = 0;
            // 
            // tabExpression
            // 
            this.tabExpression.BackColor = System.Drawing.SystemColors.Control;
            this.tabExpression.Controls.Add( this._returnGroup );
            this.tabExpression.Controls.Add( this._subchartTree );
            this.tabExpression.Controls.Add( this._descriptionPanel );
            this.tabExpression.Controls.Add( this.lblDescription );
            this.tabExpression.Controls.Add( this._paramGroup );
            this.tabExpression.Controls.Add( this.lblSubcharts );
            this.tabExpression.Location = new System.Drawing.Point( 4, 27 );
            this.tabExpression.Margin = new System.Windows.Forms.Padding( 4 );
            this.tabExpression.Name = "tabExpression";
            this.tabExpression.Padding = new System.Windows.Forms.Padding( 4 );
            this.tabExpression.Size = new System.Drawing.Size( 551, 476 );
            this.tabExpression.TabIndex = 0;
            this.tabExpression.Text = "Expression";
            // 
            // _returnGroup
            // 
            this._returnGroup.Controls.Add( this._returnItemEntry );
            this._returnGroup.Location = new System.Drawing.Point( 262, 173 );
            this._returnGroup.Name = "_returnGroup";
            this._returnGroup.Size = new System.Drawing.Size( 284, 50 );
            this._returnGroup.TabIndex = 9;
            this._returnGroup.TabStop = false;
            this._returnGroup.Text = "Return Value";
            // 
            // _returnItemEntry
            // 
            this._returnItemEntry.HideIcon = false;
            this._returnItemEntry.Location = new System.Drawing.Point( 4, 18 );
            this._returnItemEntry.Margin = new System.Windows.Forms.Padding( 0 );
            this._returnItemEntry.MaximumSize = new System.Drawing.Size( 350, 40 );
            this._returnItemEntry.MinimumSize = new System.Drawing.Size( 117, 29 );
            this._returnItemEntry.Name = "_returnItemEntry";
            this._returnItemEntry.ShowArrayIndex = false;
            this._returnItemEntry.ShowField = false;
            this._returnItemEntry.ShowIcon = false;
            this._returnItemEntry.ShowReadOnly = true;
            this._returnItemEntry.ShowStringIndex = false;
            this._returnItemEntry.Size = new System.Drawing.Size( 277, 29 );
            this._returnItemEntry.TabIndex = 0;
            this._returnItemEntry.WidthOfConstant = 0;
            // 
            // _subchartTree
            // 
            this._subchartTree.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._subchartTree.ExpandEFBs = false;
            this._subchartTree.ExpandSubcharts = false;
            this._subchartTree.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this._subchartTree.Location = new System.Drawing.Point( 10, 28 );
            this._subchartTree.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this._subchartTree.Name = "_subchartTree";
            this._subchartTree.ShowAll = true;
            this._subchartTree.ShowEFBs = false;
            this._subchartTree.ShowSubcharts = false;
            this._subchartTree.Size = new System.Drawing.Size( 243, 199 );
            this._subchartTree.TabIndex = 7;
            // 
            // _descriptionPanel
            // 
            this._descriptionPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._descriptionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._descriptionPanel.Controls.Add( this._descriptionText );
            this._descriptionPanel.Location = new System.Drawing.Point( 260, 28 );
            this._descriptionPanel.Name = "_descriptionPanel";
            this._descriptionPanel.Size = new System.Drawing.Size( 284, 131 );
            this._descriptionPanel.TabIndex = 6;
            // 
            // _descriptionText
            // 
            this._descriptionText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._descriptionText.BackColor = System.Drawing.SystemColors.Control;
            this._descriptionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._descriptionText.Location = new System.Drawing.Point( 103, 11 );
            this._descriptionText.Name = "_descriptionText";
            this._descriptionText.Size = new System.Drawing.Size( 153, 100 );
            this._descriptionText.TabIndex = 1;
            this._descriptionText.Text = "";
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point( 257, 10 );
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size( 83, 18 );
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "Description";
            // 
            // _paramGroup
            // 
            this._paramGroup.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._paramGroup.Controls.Add( this.ParamGrid );
            this._paramGroup.Location = new System.Drawing.Point( 10, 234 );
            this._paramGroup.Name = "_paramGroup";
            this._paramGroup.Size = new System.Drawing.Size( 537, 206 );
            this._paramGroup.TabIndex = 2;
            this._paramGroup.TabStop = false;
            this._paramGroup.Text = "Parameter Mapping";
            // 
            // ParamGrid
            // 
            this.ParamGrid.AllowUserToAddRows = false;
            this.ParamGrid.AllowUserToDeleteRows = false;
            this.ParamGrid.AllowUserToResizeColumns = false;
            this.ParamGrid.AllowUserToResizeRows = false;
            this.ParamGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ParamGrid.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colTagname,
            this.colTypex,
            this.colArgument,
            this.colPassByx} );
            this.ParamGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParamGrid.Location = new System.Drawing.Point( 3, 20 );
            this.ParamGrid.MultiSelect = false;
            this.ParamGrid.Name = "ParamGrid";
            this.ParamGrid.RowHeadersVisible = false;
            this.ParamGrid.RowHeadersWidth = 51;
            this.ParamGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.ParamGrid.Size = new System.Drawing.Size( 531, 183 );
            this.ParamGrid.TabIndex = 0;
            // 
            // lblSubcharts
            // 
            this.lblSubcharts.AutoSize = true;
            this.lblSubcharts.Location = new System.Drawing.Point( 9, 9 );
            this.lblSubcharts.Name = "lblSubcharts";
            this.lblSubcharts.Size = new System.Drawing.Size( 79, 18 );
            this.lblSubcharts.TabIndex = 0;
            this.lblSubcharts.Text = "Subcharts:";
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add( this.PropertiesControl );
            this.tabProperties.Location = new System.Drawing.Point( 4, 27 );
            this.tabProperties.Margin = new System.Windows.Forms.Padding( 4 );
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new System.Windows.Forms.Padding( 4 );
            this.tabProperties.Size = new System.Drawing.Size( 553, 475 );
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // PropertiesControl
            // 
            this.PropertiesControl.BackColor = System.Drawing.SystemColors.Control;
            this.PropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertiesControl.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.PropertiesControl.Location = new System.Drawing.Point( 4, 4 );
            this.PropertiesControl.Margin = new System.Windows.Forms.Padding( 4 );
            this.PropertiesControl.Name = "PropertiesControl";
            this.PropertiesControl.Size = new System.Drawing.Size( 545, 467 );
            this.PropertiesControl.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOK.Location = new System.Drawing.Point( 279, 525 );
            this.btnOK.Margin = new System.Windows.Forms.Padding( 4 );
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size( 88, 26 );
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler( this.BtnOK_Click );
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.Location = new System.Drawing.Point( 375, 525 );
            this.btnCancel.Margin = new System.Windows.Forms.Padding( 4 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 88, 26 );
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler( this.BtnCancel_Click );
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Enabled = false;
            this.btnHelp.Location = new System.Drawing.Point( 471, 525 );
            this.btnHelp.Margin = new System.Windows.Forms.Padding( 4 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 88, 26 );
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnHelp_Click );
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "Call By";
            this.dataGridViewButtonColumn1.MinimumWidth = 6;
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewButtonColumn1.Width = 50;
            // 
            // colId
            // 
            this.colId.HeaderText = "#";
            this.colId.MinimumWidth = 6;
            this.colId.Name = "colId";
            this.colId.Width = 125;
            // 
            // colTagname
            // 
            this.colTagname.HeaderText = "Parameter Tagname";
            this.colTagname.MinimumWidth = 6;
            this.colTagname.Name = "colTagname";
            this.colTagname.Width = 125;
            // 
            // colTypex
            // 
            this.colTypex.HeaderText = "Type";
            this.colTypex.MinimumWidth = 6;
            this.colTypex.Name = "colTypex";
            this.colTypex.Width = 125;
            // 
            // colArgument
            // 
            this.colArgument.HeaderText = "Mapped To";
            this.colArgument.MinimumWidth = 6;
            this.colArgument.Name = "colArgument";
            this.colArgument.Width = 125;
            // 
            // colPassByx
            // 
            this.colPassByx.HeaderText = "PassBy";
            this.colPassByx.MinimumWidth = 6;
            this.colPassByx.Name = "colPassByx";
            this.colPassByx.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPassByx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPassByx.Width = 125;
            // 
            // DlgCallBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 9F, 18F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 572, 563 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.tabControl );
            this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.MinimumSize = new System.Drawing.Size( 590, 610 );
            this.Name = "DlgCallBlock";
            this.Text = "Call Block";
            this.Resize += new System.EventHandler( this.DlgCallBlock_Resize );
            this.tabControl.ResumeLayout( false );
            this.tabExpression.ResumeLayout( false );
            this.tabExpression.PerformLayout();
            this._returnGroup.ResumeLayout( false );
            this._descriptionPanel.ResumeLayout( false );
            this._paramGroup.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.ParamGrid ) ).EndInit();
            this.tabProperties.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        #endregion
    }
}
