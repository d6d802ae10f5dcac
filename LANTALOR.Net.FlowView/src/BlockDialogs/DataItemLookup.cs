/*
 * Shows a borderless, topmost list of data items so one can be picked, and reports the pick
 * through LookupDoneEvent. The caller constructs it and calls Setup, and may set SpecifiedOID,
 * before showing it. The Load handler reads those values when it calls GetListData, which builds
 * rows into _diList, and then copies them into the list view. A single click, Tab or Return raises
 * the event with the picked row's Tag and closes the form. Escape or a loss of activation closes
 * it without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
	/// -------------------------------------------------------------------------------------------
	/// <summary>
	///		Pops up a window to allow the user to select one (1) data item.
	///		You can steal this code for any DataItem selection you need.
	///	</summary>
	/// -------------------------------------------------------------------------------------------
	internal sealed partial class DataItemLookup : Form
	{
		// Delegate functions to receive messages ------------------------------------------------
		public delegate void LookupDoneHandler(object sender, CDataItem item);
		/// <summary>
		/// Raised with the CDataItem stored in the picked row's Tag. The placeholder row shown when
		/// nothing matches has no Tag, so picking it passes null to subscribers.
		/// </summary>
		public event LookupDoneHandler LookupDoneEvent;

		// Private variables ---------------------------------------------------------------------
		private static Dictionary<DataItemType, int> _lastSelectedItem = new Dictionary<DataItemType, int>
		{
		{DataItemType.Local, 0 },
		{DataItemType.Counter, 0 },
		{DataItemType.Comm, 0 },
		{DataItemType.Message, 0 },
		{DataItemType.Number, 0 },
		{DataItemType.Float, 0 },
		{DataItemType.Struct, 0 },
		{DataItemType.Param, 0 },
		{DataItemType.String, 0 }
		};

		/// <summary>
		/// Queried by GetListData, either for one item by OID or for all items of the requested
		/// type in the chart.
		/// </summary>
		private readonly CDataWorks _dataWorks;
		/// <summary>
		/// Rows built by GetListData, each tagged with its CDataItem. It is only appended to, so
		/// every call to GetListData adds to the rows from earlier calls.
		/// </summary>
		private readonly List<ListViewItem> _diList = new List<ListViewItem>();
		/// <summary>
		/// The constructor sets this to true and it is readonly, so a single click picks an item
		/// and the double-click handler returns at its first test.
		/// </summary>
		private readonly bool _singleClickSelect;
		private DataItemType _diType;
		private DataItemFilter _arrayFilter;
		private bool _showReadOnly = false;
		private int _chartID = 0;
		/// <summary>
		/// Set just before a pick closes the form, so that the Deactivate handler does not call
		/// Close a second time.
		/// </summary>
		private bool _ignoreDeactivate = false;

		/// <summary>Cleared when the lookup is cancelled</summary>
		public CDataItem SelectedItem { get; private set; }

		/// <summary>
		/// When this is set before the form loads, the list holds only the item with this OID, and
		/// the type, array filter and read-only settings are not applied to it.
		/// </summary>
		public COID SpecifiedOID { get; set; }

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public DataItemLookup(CDataWorks dataWorks)
		{
			this.InitializeComponent();
			_dataWorks = dataWorks;
			_singleClickSelect = true;
		}

		// ---------------------------------------------------------------------------------------
		/// <summary>This lookup can handle any type of dataitem</summary>
		// ---------------------------------------------------------------------------------------
		public void Setup(DataItemType diType, DataItemFilter filter, bool showReadOnly, int chartID)
		{
			// Nothing is queried here. These values take effect only when Load calls GetListData,
			// so Setup must come before Show.
			_diType = diType;
			_arrayFilter = filter;
			_showReadOnly = showReadOnly;
			_chartID = chartID;
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void DataItemLookup_Load(object sender, EventArgs e)
		{
			this.GetListData();

			_dataItemListView.Items.Clear();
			// Widens the Index column from the designer's 20 pixels to 40.
			_dataItemListView.Columns[1].Width = 40;
			foreach (ListViewItem item in _diList)
			{
				_dataItemListView.Items.Add(item);
			}

			_ignoreDeactivate = false;

			// When no row passed the filters, a single placeholder row explains why, and the whole
			// list switches to italics.
			if (_diList.Count == 0)
			{
				ListViewItem noItems = new ListViewItem("", 0);
				noItems.SubItems.Add("\"\"");
				noItems.SubItems.Add("No data items of type " + _diType.ToString() + " were found");
				_dataItemListView.Items.Add(noItems);

				Font f = new Font(_dataItemListView.Font, FontStyle.Italic);
				_dataItemListView.Font = f;
			}
		}

		/// ---------------------------------------------------------------------------------------
		/// <summary>
		///		A specific DataItem can be bound to this control from the outside.
		///		But otherwise we have to fill in the drop down list with all
		///		DataItems.
		///	</summary>
		// ---------------------------------------------------------------------------------------
		public void GetListData()
		{
			if (SpecifiedOID != null)
			{
				CDataItem di = _dataWorks.FindByOID(SpecifiedOID);

				ListViewItem item = new ListViewItem("", 0);
				item.Tag = di;
				item.SubItems.Add(string.Format("{0}", di.LogicalIndex));
				item.SubItems.Add(di.Tagname ?? "");

				_diList.Add(item);
			}
			else
			{
				// Items are grouped by BaseType, not by the requested type. Params come
				// first and locals second, both ordered by LogicalIndex. All other items
				// follow, ordered by Tagname.
				List<CDataItem> localDataItems = new List<CDataItem>();
				List<CDataItem> paramDataItems = new List<CDataItem>();
				List<CDataItem> chartParamDataItems = new List<CDataItem>();
				// FindAll supplies the items of the requested type for this chart. The grouping
				// below then goes by each item's BaseType.
				List<CDataItem> listOfType = _dataWorks.FindAll(_diType, _chartID);

				foreach (CDataItem dataItem in listOfType)
				{
					switch (dataItem.BaseType)
					{
						case DataItemType.Local:
							chartParamDataItems.Add(dataItem);
							break;
						case DataItemType.Param:
							paramDataItems.Add(dataItem);
							break;
						default:
							localDataItems.Add(dataItem);
							break;
					}
				}

				paramDataItems.Sort((CDataItem di1, CDataItem di2) => di1.LogicalIndex.CompareTo(di2.LogicalIndex));
				chartParamDataItems.Sort((CDataItem di1, CDataItem di2) => di1.LogicalIndex.CompareTo(di2.LogicalIndex));
				// String.Compare places an item with a null Tagname before any item that has a
				// name.
				localDataItems.Sort((CDataItem di1, CDataItem di2) => String.Compare(di1.Tagname, di2.Tagname));

				List<CDataItem> sortedItems = new List<CDataItem>();
				sortedItems.AddRange(paramDataItems);
				sortedItems.AddRange(chartParamDataItems);
				sortedItems.AddRange(localDataItems);

				foreach (CDataItem dataItem in sortedItems)
				{
					// Only array items are tested here. An array item is dropped unless the filter
					// carries the None flag or the item's RootFilter flag, and non-array items
					// always pass.
					if (dataItem.IsArrayEx() && !_arrayFilter.HasFlag(DataItemFilter.None) && !_arrayFilter.HasFlag(dataItem.RootFilter))
					{
						continue;	// Doesn't match specified filter
					}

					// Read-only items are listed only when Setup asked for them.
					if (dataItem.ReadOnly && !_showReadOnly)
					{
						continue;	// Not Valid Scripting Destination
					}

					ListViewItem item = new ListViewItem("", 0);
					item.Tag = dataItem;
					item.SubItems.Add(string.Format("{0}", dataItem.LogicalIndex));
					item.SubItems.Add(dataItem.Tagname ?? "");

					// Indexes into imageList1 as keyed in the designer: 1 for params, 2 for
					// locals, 0 otherwise.
					if (dataItem.BaseType == DataItemType.Param)
						item.ImageIndex = 1;
					else if (dataItem.BaseType == DataItemType.Local)
						item.ImageIndex = 2;
					else
						item.ImageIndex = 0;

					_diList.Add(item);
				}
			}
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void DlgFindDataItem_Deactivate(object sender, EventArgs e)
		{
			// Closing on a loss of activation lets a click elsewhere dismiss the popup without a
			// pick.
			if (_ignoreDeactivate) return;
			this.Close();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void DataItemListView_MouseClick(object sender, MouseEventArgs e)
		{
			if (!_singleClickSelect) return;
			if (_dataItemListView.SelectedItems.Count == 0) return;

			// SelectedItems[0] is the only selected row, because the designer turns MultiSelect
			// off.
			CDataItem item = (CDataItem)_dataItemListView.SelectedItems[0].Tag;

			// The subscriber runs before this form closes, so it can read the item and close its
			// own window first.
			this.LookupDoneEvent?.Invoke(this, item);

			_ignoreDeactivate = true;
			this.Close();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void DataItemListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (_singleClickSelect) return;
			if (_dataItemListView.SelectedItems.Count == 0) return;

			CDataItem item = (CDataItem)_dataItemListView.SelectedItems[0].Tag;

			this.LookupDoneEvent?.Invoke(this, item);

			_ignoreDeactivate = true;
			this.Close();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void DataItemListView_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					{
						// Escape closes the popup as a click elsewhere does: nothing is picked.
						this.SelectedItem = null;
						this.Close();
					}
					break;

				case Keys.Tab:
				case Keys.Return:
					{
						// With no row selected, the key is ignored and the form stays open.
						if (_dataItemListView.SelectedItems.Count == 0) return;

						CDataItem item = (CDataItem)_dataItemListView.SelectedItems[0].Tag;

						this.LookupDoneEvent?.Invoke(this, item);

						_ignoreDeactivate = true;
						this.Close();
					}
					break;

				// Up and Down are left unhandled, so the list view moves the selection itself.
				case Keys.Down:
					break;

				case Keys.Up:
					break;
			}
		}
	}
}
