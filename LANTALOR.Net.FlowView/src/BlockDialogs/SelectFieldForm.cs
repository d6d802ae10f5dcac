/*
 * Shows a small topmost list of the fields that a Timer or Comm item offers, and reports the
 * chosen one as a FieldType through StructFieldChanged_Event. Setup must be called before the form
 * is shown, because the Load handler calls FillGrid, which uses the stored type and filter.
 * FillGrid adds each name to _fieldList and to the list box in the same order. A click, double
 * click, Tab or Return maps the selected name through _fieldTypeMap, raises the event and closes
 * the form. Escape raises the event with 0 instead, and a loss of activation closes the form with
 * no event.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using static System.Windows.Forms.ListBox;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
	/// -------------------------------------------------------------------------------------------
	/// <summary>
	///		Launches an interactive list view that allows the conveying of
	///		information back to the calling program.
	/// </summary>
	// -------------------------------------------------------------------------------------------
	internal sealed partial class SelectFieldForm : Form
	{
		public delegate void FieldChangedHandler(object sender, FieldType field);
		/// <summary>
		/// Receives the mapped field for a pick, or FieldType 0 when Escape closes the form.
		/// </summary>
		public event FieldChangedHandler StructFieldChanged_Event;

		/// <summary>
		/// Kept in the same order as the list box items, so SelectedIndex indexes both.
		/// </summary>
		private readonly List<string> _fieldList = new List<string>();
		private DataItemType _diType;
		private FieldFilter _fieldFilter;
		/// <summary>
		/// Set by the mouse picks, so that the Deactivate handler does not call Close again.
		/// </summary>
		private bool _ignoreDeactivate = false;
		readonly bool _singleClickSelect = true;

		/// <summary>
		/// Every name FillGrid adds must be a key here, or picking that name would throw
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string, FieldType> _fieldTypeMap = new Dictionary<string, FieldType>
		{
			{"Done",FieldType.TimerDone },
			{"Enabled",FieldType.TimerEnable },
			{"Accumulator",FieldType.TimerAccum },
			{"Preset",FieldType.TimerPreset },
			{"WriteDone",FieldType.ComWriteDone },
			{"ReadDone",FieldType.ComReadDone },
			{"Error",FieldType.ComError },
		};

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public SelectFieldForm()
		{
			InitializeComponent();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public void Setup(DataItemType diType, FieldFilter fieldFilter)
		{
			// Only Timer and Comm have fields. Any other type leaves the list empty.
			App.DebugAssert(diType == DataItemType.Timer 
				|| diType == DataItemType.Comm, "");

			_diType = diType;
			_fieldFilter = fieldFilter;
			listFields.Dock = DockStyle.Fill;
			listFields.Visible = true;
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void SelectField_Load(object sender, EventArgs e)
		{
			this.FillGrid();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public void FillGrid()
		{
			// Appends without clearing, so the Load handler calls it once per form.
			switch (_diType)
			{
				case DataItemType.Timer:
					// A Timer with a filter other than these three cases gets no fields.
					switch (_fieldFilter)
					{
						case FieldFilter.None:
							_fieldList.Add("Done");
							_fieldList.Add("Enabled");
							_fieldList.Add("Accumulator");
							_fieldList.Add("Preset");
							break;

						case FieldFilter.Bit:
							_fieldList.Add("Done");
							_fieldList.Add("Enabled");
							break;

						case FieldFilter.Integer:
							_fieldList.Add("Accumulator");
							_fieldList.Add("Preset");
							break;
					}

					break;

				case DataItemType.Comm:
					// Comm fields are listed whatever the filter is.
					_fieldList.Add("ReadDone");
					_fieldList.Add("WriteDone");
					_fieldList.Add("Error");
					break;

				default:
					break;
			}

			foreach (var item in _fieldList)
				listFields.Items.Add(item);
		}


		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void SelectField_KeyDown(object sender, KeyEventArgs e)
		{
			// The designer wires this handler to both the list box and the form.
			switch (e.KeyCode)
			{
				case Keys.Escape:
					this.StructFieldChanged_Event?.Invoke(this, 0);
					Close();
					break;

				case Keys.Tab:
				case Keys.Return:
					// With nothing selected, the key is ignored and the form stays open.
					if (listFields.SelectedIndex < 0) return;
					this.StructFieldChanged_Event?.Invoke(this, _fieldTypeMap[_fieldList[listFields.SelectedIndex]]);
					Close();
					break;

				case Keys.Down:
					break;

				case Keys.Up:
					break;
			}
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void listFields_MouseClick(object sender, MouseEventArgs e)
		{
			// _singleClickSelect is always true, so a single click on a selected entry picks it
			// and closes the form.
			if (!_singleClickSelect) return;
			if (listFields.SelectedIndex < 0) return;

			this.StructFieldChanged_Event?.Invoke(this, _fieldTypeMap[_fieldList[listFields.SelectedIndex]]);

			_ignoreDeactivate = true;
			Close();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void SelectField_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Unlike the click handler, this one does not test _singleClickSelect.
			if (listFields.SelectedIndex < 0) return;

			this.StructFieldChanged_Event?.Invoke(this, _fieldTypeMap[_fieldList[listFields.SelectedIndex]]);

			_ignoreDeactivate = true;
			Close();
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void SelectField_Deactivate(object sender, EventArgs e)
		{
			// Closing on a loss of activation dismisses the popup when the user clicks elsewhere,
			// without raising the event.
			if (_ignoreDeactivate) return;
			Close();
		}
	}
}
