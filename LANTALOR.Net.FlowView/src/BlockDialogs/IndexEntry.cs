/*
 * Edits an index reference in a small borderless popup: the user types an integer or N followed by
 * a number, or browses for a data item through DataItemLookup. ProcessArrayIndexText turns the
 * text into a CItemRef, stores it in ItemRef and raises IndexChanged_Event. It runs when the form
 * deactivates or loses focus, on Return or Tab, and after a browse pick. _ignoreLeave suppresses
 * it on Escape and once the lookup has been opened. Setup supplies the current reference's text
 * and the chart ID that the lookup uses.
 */
using System;
using System.Drawing;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
	/// ---------------------------------------------------------------------------------------
	/// <summary>
	/// Pops up to enter an index as an integer or to browse for a data item
	/// </summary>
	/// ---------------------------------------------------------------------------------------
	public partial class IndexEntry : Form
	{
		/// <summary>
		/// Holds the current reference. Any keystroke in the text box clears it, so only a value
		/// rebuilt from the text or picked in the lookup survives.
		/// </summary>
		public CItemRef ItemRef;
		public delegate void IndexChangedHandler(object sender, CItemRef itemRef);
		public event IndexChangedHandler IndexChanged_Event;

		private readonly CDataWorks _dataWorks;
		private int _chartID;
		/// <summary>
		/// Set when the lookup opens or Escape cancels, and never cleared, so after browsing only a
		/// pick, Tab or a key closes this entry.
		/// </summary>
		private bool _ignoreLeave = false; //  Don't respond too many times
		private DataItemType _browseType;

		public IndexEntry(CDataWorks dataWorks)
		{
			InitializeComponent();

			_dataWorks = dataWorks;
			_indexTextBox.AutoSize = false;
			_indexTextBox.Height = 25;
			_browseType = DataItemType.Number;

			// The Number/Counter choice is offered only when the project enables counters.
			// Otherwise label1 ends at 53, the height becomes 58, and the radio buttons at 61 fall
			// outside the form.
			radioCounter.Enabled = App.ProjInfo.Settings.CountersEnabled;
			radioNumber.Enabled = App.ProjInfo.Settings.CountersEnabled;

			Height = (App.ProjInfo.Settings.CountersEnabled) ? radioNumber.Bottom + 5 : label1.Bottom + 5;
			// Tab is caught in PreviewKeyDown because a text box does not raise KeyDown for it by
			// default.
			_indexTextBox.PreviewKeyDown += IndexTextBox_PreviewKeyDown;
		}

		/// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public void Setup(CItemRef itemRef, int chartID)
		{
			ItemRef = itemRef;
			Setup(chartID);
		}

		/// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		public void Setup(int chartID)
		{
			_chartID = chartID;
			// Shows the existing reference's text. With no ItemRef, the box keeps whatever text it
			// already holds.
			if (ItemRef != null)
				_indexTextBox.Text = ItemRef.GetDisplayText();
		}

		/// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void ProcessArrayIndexText()
		{
			// Upper-casing lets "n5" match the 'N' test below.
			string newArrayIndex = _indexTextBox.Text.ToUpper().Trim();

			// Empty text leaves ItemRef untouched and raises nothing.
			if (newArrayIndex == "") return;

			// The three tests below are independent, so a single call can raise the event more
			// than once.
			if (ItemRef != null && ItemRef.IsDIRef)
			{
				IndexChanged_Event?.Invoke(this, ItemRef);
			}

			// For example, "12" becomes a constant reference to 12.
			if (int.TryParse(newArrayIndex, out int index))
			{
				ItemRef = new CConstItemRef(index);
				IndexChanged_Event?.Invoke(this, ItemRef);
			}

			// For example, "N5" looks up the Number item with index 5, whatever the radio buttons
			// say. If no such item exists, nothing is raised and ItemRef keeps its earlier value.
			if (newArrayIndex[0] == 'N' && int.TryParse(newArrayIndex.Substring(1), out index))
			{
				CDataItem item = _dataWorks.FindByTypeAndIndex(DataItemType.Number, index);
				if (item != null)
				{
					ItemRef = new CDataItemRef(item);
					IndexChanged_Event?.Invoke(this, ItemRef);
				}
			}
		}

		/// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void ArrayIndexEntry_Leave(object sender, EventArgs e)
		{
			// If we need to ignore this - the mouse has left this control and moved onto the "lookup" control
			if (_ignoreLeave) return;

			ProcessArrayIndexText();

			Close();
    }

		private void IndexTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Tab commits and closes even while _ignoreLeave is set.
      if (e.KeyData == Keys.Tab) // So we can reset the value after tabbing out of this text box
      {
				ProcessArrayIndexText();
				Close();
      }
    }

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void IndexText_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					// Setting the flag first makes the Deactivate and Leave handlers skip the
					// text, so nothing is committed.
					_ignoreLeave = true;
					Close();
					break;

				case Keys.Return:
					// Commits through the Leave handler, which also closes the form. Once a browse
					// has set _ignoreLeave, the text is not processed and only this Close takes
					// effect.
					ArrayIndexEntry_Leave(null, null);
					Close();
					break;
					
				default:
					break;
			}
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void IndexText_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Runs for every key, accepted or not, so typing discards a reference picked earlier.
			ItemRef = null;

			switch (e.KeyChar)
			{
				case (char)8:  // Backspace
					break;

				case 'N':
				case 'n':
					_indexTextBox.Text = _indexTextBox.Text.Trim(); //  Remove any trailing whitespace        
					// N is accepted only as the first character.
					if (_indexTextBox.SelectionStart != 0)      //  Character must be first char in text  
					{
						Console.Beep();
						e.Handled = true;
					}
					break;

				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					break;

				// Any other character is rejected with a beep and is not inserted.
				default:
					Console.Beep();
					e.Handled = true;
					break;
			}
		}

		// ---------------------------------------------------------------------------------------
		// ---------------------------------------------------------------------------------------
		private void BrowseButton_Click(object sender, EventArgs e)
		{
			// Set before the lookup takes focus, so that this form's Deactivate handler does not
			// process the text and close the form.
			_ignoreLeave = true;
			DataItemLookup findDataitem = new DataItemLookup(_dataWorks);
			findDataitem.LookupDoneEvent += new DataItemLookup.LookupDoneHandler(DataItemLookup_Callback);
			// Lists items of the type chosen by the radio buttons, with the StringConst array
			// filter, and hides read-only items.
			findDataitem.Setup(_browseType, DataItemFilter.StringConst, false, _chartID);
			Point pt = this.PointToScreen(this.Location);
			// Subtracting Location from the screen point leaves this form's client origin in
			// screen coordinates. The lookup opens 21 pixels below that, under the text box, and
			// as wide as the text box.
			findDataitem.Location = new Point(pt.X - this.Location.X, pt.Y + 21 - this.Location.Y);
			findDataitem.Width = _indexTextBox.Width;
			findDataitem.Show();
			findDataitem.Focus();
		}

		/// ---------------------------------------------------------------------------------------
		/// ---------------------------------------------------------------------------------------
		public void DataItemLookup_Callback(object sender, CDataItem dataItem)
		{
			// A null pick leaves this entry open, with _ignoreLeave still set.
			if (dataItem == null) return;
			// ItemRef is set before processing, so the tag name now in the text is reported
			// through the IsDIRef test.
			ItemRef = new CDataItemRef(dataItem);
			_indexTextBox.Text = dataItem.Tagname;
			ProcessArrayIndexText();
			Close();
		}


		private void RadioCounter_CheckedChanged(object sender, EventArgs e)
		{
			// Changes only the type that the next browse lists.
			_browseType = DataItemType.Counter;
		}

		private void radioNumber_CheckedChanged(object sender, EventArgs e)
		{
			_browseType = DataItemType.Number;
		}
	}
}
