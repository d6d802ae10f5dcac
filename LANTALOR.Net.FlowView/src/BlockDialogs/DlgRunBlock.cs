//================================= DlgRunBlock ================================

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs {
	//==============================================================================
	public partial class DlgRunBlock : DlgBlockEditBase {
		#region Construction ---------------------------------------------------------

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="block"></param>
		/// <param name="tab"></param>
		public DlgRunBlock(CBlockBase block, EditDialogTab tab)
			: base() {
			// Builds the designer controls first, because InitializeUI and InitializeExpression
			// below set up and read those controls.
			InitializeComponent();

			_chartID = block.ChartID;
			_block = block as CRunBlock;

			CRunExpression expression = block.Expression as CRunExpression;
			// The dialog edits a copy of the block's expression, so Cancel leaves the block's own
			// expression untouched; only BtnOK_Click assigns the copy back to the block.
			_expression = new CRunExpression(expression);

			InitializeUI();
			InitializeExpression();

			// Properties are saved before PropertiesControl may change them, so BtnCancel_Click
			// can put them back with RestoreProperties.
			SaveProperties(_block);
			PropertiesControl.Initialize(_block);

			// The tab value is used as a page index, so EditDialogTab must follow the tab order:
			// Expression is page 0, Properties is page 1.
			tabControl.SelectedIndex = (int)tab;
		}

		/// <summary>
		/// Subscribes the entries' change events, so later edits flow into _expression, and sets
		/// them up for empty String and Number references of this chart with the browse buttons
		/// hidden; InitializeExpression may then set them up again with existing references.
		/// </summary>
		void InitializeUI() {
			// PathItemRef
			_pathItemEntry.ItemChanged_Event += PathItemChanged;
			_pathItemEntry.Setup(DataItemType.String,
				DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);

			btnBrowseForPath.Enabled = false;
			btnBrowseForPath.Visible = false;

			// ArgsItemRef
			_argsItemEntry.ItemChanged_Event += ArgsItemChanged;
			_argsItemEntry.Setup(DataItemType.String,
				DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);

			btnBrowseForFile.Enabled = false;
			btnBrowseForFile.Visible = false;

			// ErrorItemRef
			_errorItemEntry.ItemChanged_Event += ChangedHandler;
			_errorItemEntry.Setup(DataItemType.Number,
				DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
		}

		void InitializeExpression() {
			// An empty expression keeps the defaults from InitializeUI and the designer, where
			// both DataItem radio buttons are checked.
			if(_expression.IsEmpty())
				return;

			// While set, the radio button and list box handlers return at once; without it,
			// checking a radio here would clear the entry and replace the reference being loaded.
			_initializing = true;
			#region PathItemRef
			btnBrowseForPath.Enabled = _expression.PathItemRef.IsConstRef;
			btnBrowseForPath.Visible = _expression.PathItemRef.IsConstRef;

			if(_expression.PathItemRef.IsConstRef) {
				radioPathConstant.Checked = true;
				// Constant references are set up with chart ID 0 and the constant filters, while
				// data item references use _chartID and no filter.
				_pathItemEntry.Setup(_expression.PathItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.ByteConst | DataItemFilter.AsciiConst | DataItemFilter.FloatConst | DataItemFilter.IntegerConst | DataItemFilter.StringConst);
			}
			else if(_expression.PathItemRef.RootType == DataItemType.String) {
				radioPathString.Checked = true;
				_pathItemEntry.Setup(_expression.PathItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
			}
			else {
				// Any reference that is neither constant nor of String root type is shown as an
				// array reference.
				radioPathArray.Checked = true;
				_pathItemEntry.Setup(_expression.PathItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
			}
			#endregion

			#region ArgsItemRef
			btnBrowseForFile.Enabled = _expression.ArgsItemRef.IsConstRef;
			btnBrowseForFile.Visible = _expression.ArgsItemRef.IsConstRef;

			if(_expression.ArgsItemRef.IsConstRef) {
				radioArgsConstant.Checked = true;
				_argsItemEntry.Setup(_expression.ArgsItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.ByteConst | DataItemFilter.AsciiConst | DataItemFilter.FloatConst | DataItemFilter.IntegerConst | DataItemFilter.StringConst);
			}
			else if(_expression.ArgsItemRef.RootType == DataItemType.String) {
				radioArgsString.Checked = true;
				_argsItemEntry.Setup(_expression.ArgsItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
			}
			else {
				radioArgsArray.Checked = true;
				_argsItemEntry.Setup(_expression.ArgsItemRef,
					DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
			}
			#endregion

			#region ErrorItemRef
			_errorItemEntry.Setup((CItemRef)_expression.ErrorItemRef,
				DataEntryType.TagOrDI | DataEntryType.Browse, _chartID, DataItemFilter.None);
			#endregion

			#region ProcessParams
			// Each set bit is looked up alone in _runFlagsList, whose order matches the list box
			// items, so the matching index selects that row; for example, procParams 0b101 tests
			// masks 1 and 4 and selects two rows.
			uint procParams = (uint)_expression.ProcessParams;
			for(var bit = 0; bit < 32; bit++) {
				var mask = 1u << bit;
				if((procParams & mask) != 0) {
					int index = _runFlagsList.IndexOf(procParams & mask);
					listParameters.SetSelected(index, true);
				}
			}
			#endregion

			_initializing = false;
		}
		#endregion
		#region Event Handlers -------------------------------------------------------

		//---------------------------------------------------------------------------
		void BtnOK_Click(object sender, EventArgs e) {
			// Reads the references straight from the entries, so validation checks what the dialog
			// currently shows.
			_expression.PathItemRef = _pathItemEntry.ItemRef;
			_expression.ArgsItemRef = _argsItemEntry.ItemRef;

			// On failure the message dequeued from the block's error queue is shown and the dialog
			// stays open for correction.
			if(!_expression.Validate(ValidateMode.Verify)) {
				var dlg = new Common_Controls.ShowValidationMessage(
					k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
				dlg.ShowDialog();
			}
			else {
				var str = _expression.GetExpressionString();
				// The block is only updated when the expression string differs; an unchanged
				// string leaves the block's current Expression object in place.
				if(_block.ExpressionString != str) {
					_block.ExpressionString = str;
					_block.Expression = _expression;
				}

				DialogResult = DialogResult.OK;
				Close();
			}
		}

		//---------------------------------------------------------------------------
		void BtnCancel_Click(object sender, EventArgs e) {
			// Undoes edits made on the Properties tab; the copied expression is simply dropped.
			RestoreProperties(_block);

			DialogResult = DialogResult.Cancel;
			Close();
		}

		//---------------------------------------------------------------------------
		void BtnHelp_Click(object sender, EventArgs e) { }

		#region Path event handlers ---------------------------------------------

		//---------------------------------------------------------------------------
		void rbPathString_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			// CheckedChanged fires both for the radio being unchecked and for the one being
			// checked; only the newly checked one resets the entry.
			if(!radioPathString.Checked)
				return;

			_pathItemEntry.Clear();
			// Switching mode throws away the previous reference and starts from an empty data item
			// reference.
			_expression.PathItemRef = new CDataItemRef();
			_pathItemEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse,
				0, DataItemFilter.All);

			btnBrowseForPath.Enabled = false;
			btnBrowseForPath.Visible = false;
		}

		//---------------------------------------------------------------------------
		void rbPathArray_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			if(!radioPathArray.Checked)
				return;

			_pathItemEntry.Clear();
			_expression.PathItemRef = new CDataItemRef();
			_pathItemEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse, 0,
				DataItemFilter.All);

			btnBrowseForPath.Enabled = false;
			btnBrowseForPath.Visible = false;
		}

		//---------------------------------------------------------------------------
		void rbPathConstant_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			if(!radioPathConstant.Checked)
				return;

			_pathItemEntry.Clear();
			// Starts from an empty string constant; the browse button is shown only in constant
			// mode.
			_expression.PathItemRef = new CConstItemRef(DataItemType.StringConst);
			_pathItemEntry.Setup(_expression.PathItemRef,
				DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.ByteConst | DataItemFilter.AsciiConst | DataItemFilter.FloatConst | DataItemFilter.IntegerConst | DataItemFilter.StringConst);

			btnBrowseForPath.Enabled = true;
			btnBrowseForPath.Visible = true;
		}
		#endregion
		#region Arg event handlers --------------------------------------------------

		//---------------------------------------------------------------------------
		void rbArgsString_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			if(!radioArgsString.Checked)
				return;

			_argsItemEntry.Clear();
			_expression.PathItemRef = new CDataItemRef();
			_argsItemEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse,
				0, DataItemFilter.All);

			btnBrowseForFile.Enabled = false;
			btnBrowseForFile.Visible = false;
		}

		//---------------------------------------------------------------------------
		void rbArgsArray_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			if(!radioArgsArray.Checked)
				return;

			_argsItemEntry.Clear();
			_expression.PathItemRef = new CDataItemRef();
			_argsItemEntry.Setup(DataItemType.String, DataEntryType.TagOrDI | DataEntryType.Browse,
				0, DataItemFilter.All);

			btnBrowseForFile.Enabled = false;
			btnBrowseForFile.Visible = false;
		}

		//---------------------------------------------------------------------------
		void rbArgsConstant_CheckedChanged(object sender, EventArgs e) {
			if(_initializing)
				return;

			if(!radioArgsConstant.Checked)
				return;

			_argsItemEntry.Clear();
			_expression.ArgsItemRef = new CConstItemRef(DataItemType.StringConst);
			_argsItemEntry.Setup(_expression.ArgsItemRef,
				DataEntryType.TagOrDI | DataEntryType.Browse, 0, DataItemFilter.ByteConst | DataItemFilter.AsciiConst | DataItemFilter.FloatConst | DataItemFilter.IntegerConst | DataItemFilter.StringConst);

			btnBrowseForFile.Enabled = true;
			btnBrowseForFile.Visible = true;
		}

		//---------------------------------------------------------------------------
		void btnBrowseForPath_Click(object sender, EventArgs e) {
			// The using block disposes the dialog; RestoreDirectory puts the working directory
			// back after the user browses.
			using(var openFile = new OpenFileDialog()) {
				openFile.Title = "Browse for Executable";
				openFile.InitialDirectory = "c:\\";
				// The filter holds description and pattern pairs, giving two choices: .exe files
				// and .bat files.
				openFile.Filter = "*.exe|*.exe|*.bat|*.bat";
				openFile.RestoreDirectory = true;

				if(openFile.ShowDialog() != DialogResult.OK)
					return;

				// The chosen path is wrapped in the "|~" and "~|" markers and becomes a constant
				// reference, then the entry is set up again to show it.
				var str = "|~" + openFile.FileName + "~|";
				_expression.PathItemRef = new CConstItemRef(str);

				_pathItemEntry.Setup(_expression.PathItemRef, DataEntryType.TagOrDI | DataEntryType.Browse,
					_chartID, DataItemFilter.None);
			}
		}

		//---------------------------------------------------------------------------
		void btnBrowseForArg_Click(object sender, EventArgs e) {
			using(var openFile = new OpenFileDialog()) {
				openFile.Title = "Browse for File to Open";
				openFile.InitialDirectory = "c:\\";
				openFile.Filter = "*.*|*.*";
				openFile.RestoreDirectory = true;

				if(openFile.ShowDialog() != DialogResult.OK)
					return;

				// Like the program path, but the file name is also put in double quotes inside the
				// markers.
				var str = "|~\"" + openFile.FileName + "\"~|";
				_expression.ArgsItemRef = new CConstItemRef(str);

				_argsItemEntry.Setup(_expression.ArgsItemRef, DataEntryType.TagOrDI | DataEntryType.Browse,
					_chartID, DataItemFilter.None);
			}
		}
		#endregion
		#region Item event handlers ------------------------------------------------

		//---------------------------------------------------------------------------
		void PathItemChanged(Object sender, CItemRef itemRef) {
			// Keeps _expression in step with each edit in the path entry, as the next two handlers
			// do for their entries.
			_expression.PathItemRef = itemRef;
		}

		//---------------------------------------------------------------------------
		void ArgsItemChanged(Object sender, CItemRef itemRef) {
			_expression.ArgsItemRef = itemRef;
		}

		//---------------------------------------------------------------------------
		void ChangedHandler(Object sender, CItemRef itemRef) {
			// The error value must be a data item reference; the assertion flags other kinds in
			// debug, and the cast needs it.
			App.DebugAssert(itemRef.IsDIRef, "");
			_expression.ErrorItemRef = (CDataItemRef)itemRef;
		}

		//---------------------------------------------------------------------------
		void listParameters_SelectedIndexChanged(object sender, EventArgs e) {
			if(_initializing) return;

			// Rebuilds the flags from the whole current selection rather than the one row that
			// changed.
			var list = (ListBox)sender;
			_expression.ProcessParams = 
				(CRunExpression.RunFlags)(int)CRunExpression.RunFlags.RT_PROC_UNDEF;

			uint params1 = 0;
			// Each selected row's flag is ORed in; selecting the CREATE_NEW_CONSOLE and
			// CREATE_SUSPENDED rows stores both flags together, and no selection stores 0.
			foreach(var index in list.SelectedIndices) {
				params1 |= _runFlagsList[(int)index];
			}
			_expression.ProcessParams = (CRunExpression.RunFlags)(int)params1;
		}
		#endregion
		#endregion
		#region Implementation -------------------------------------------------------

		/// <summary>
		/// The block being edited; receives the new expression only when OK passes validation.
		/// </summary>
		readonly CRunBlock _block;
		readonly CRunExpression _expression;
		/// <summary>
		/// Chart whose data items the entries list when set up for data item references.
		/// </summary>
		readonly int _chartID;
		/// <summary>
		/// True only while InitializeExpression loads the existing expression into the controls.
		/// </summary>
		bool _initializing;

		// Flag values for the "Parameters" control:
		List<uint> _runFlagsList = new List<uint> {
			(uint)CRunExpression.RunFlags.CREATE_DEFAULT_ERROR_MODE,
			(uint)CRunExpression.RunFlags.CREATE_NEW_CONSOLE,
			(uint)CRunExpression.RunFlags.CREATE_NEW_PROCESS_GROUP,
			(uint)CRunExpression.RunFlags.CREATE_SEPARATE_WOW_VDM,
			(uint)CRunExpression.RunFlags.CREATE_SHARED_WOW_VDM,
			(uint)CRunExpression.RunFlags.CREATE_SUSPENDED,
			(uint)CRunExpression.RunFlags.CREATE_UNICODE_ENVIRONMENT,
			(uint)CRunExpression.RunFlags.DEBUG_ONLY_THIS_PROCESS,
			(uint)CRunExpression.RunFlags.DEBUG_PROCESS,
			(uint)CRunExpression.RunFlags.DETACHED_PROCESS,
			(uint)CRunExpression.RunFlags.HIGH_PRIORITY_CLASS,
			(uint)CRunExpression.RunFlags.IDLE_PRIORITY_CLASS,
			(uint)CRunExpression.RunFlags.NORMAL_PRIORITY_CLASS,
			(uint)CRunExpression.RunFlags.REALTIME_PRIORITY_CLASS
		};
		#endregion
	}
}
//namespace LANTALOR.Net.FlowView.BlockDialogs
