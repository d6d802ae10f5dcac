/*
 * Runs a print setup dialog for the flowchart editor and collects every choice in one PrintInfo
 * object, which the owner reads through PrintInformation and PrintAction after the dialog closes.
 * Setup must be called before the form loads, because the Load handler uses the host, the editor
 * and the PrintInfo it creates. Load restores saved preferences and then runs the printer-change
 * handler once. That handler reads the paper geometry and pushes each margin through MarginLeave,
 * which clamps the margin and calls CalculatePageLayout. _mode records whether zoom drives rows
 * and columns or the reverse, and every layout recalculation consults it. Print and Preview go
 * through OnFinish, which recalculates, fills in default page bounds, saves preferences and closes
 * the dialog.
 */
#define TRACE
#region Using Directives

using System;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;

using LANTALOR.Net.Utilities;

#endregion

namespace LANTALOR.Net.FlowView {
	/// <summary>
	/// The print dialog
	/// </summary>
	[ComVisible(false)]
	public class DlgPrintSetup : Form {
#region Enumerations
		/// <summary>
		/// Tracks the current modus in which the dialog is running
		/// </summary>
		enum Mode {
			/// <summary>
			/// Zoom mode; rows and columns are changed in response to zoom changes
			/// </summary>
			Zoom,

			/// <summary>
			/// Same as Zoom but in response to changes in Rows
			/// </summary>
			ZoomR,

			/// <summary>
			/// Rows And Columns mode; zoom changes in response to rows and columns changes
			/// </summary>
			RandC,

			/// <summary>
			/// Same as <see cref="RandC"/> but in response to changes in Rows
			/// </summary>
			RandR,

			/// <summary>
			/// Rows changed mode, needs zoom recalculation
			/// </summary>
			RandCChanged,

			/// <summary>
			/// Columns changed mode, needs zoom recalculation
			/// </summary>
			RandRChanged
		}

		/// <summary>
		/// Defines various printer statuses as maintained in WMI and read from the registry
		/// </summary>
		/// <remarks>Note that WMI has bugs; <b><c>_printing = 7</c></b> should really never 
		/// occur but is always returned when the printer returns a status of <see cref="Printing"/>
		/// </remarks>
		enum PrinterStatuses {
			/// <summary>
			/// PrinterStatuses values are cast straight from the integer PrinterStatus that WMI
			/// returns in cboPrinters_SelectedIndexChanged; any number without a case falls to the
			/// default branch and shows as unknown.
			/// </summary>
			Other = 1,
			Unknown = 2,
			Idle = 3,
			/// <summary>Printer is printing</summary>
			Printing = 4,
			Warmup = 5,
			Stopped = 6,
			/// <summary>Printer is printing; this should never happen</summary>
			/// <remarks>2005-10-17, keep this: .NET definition may be wrong!</remarks>
			_printing = 7,
			Offline = 8
		}
#endregion

#region Constructor
		/// <summary>
		/// Constructor, required for derived forms
		/// </summary>
		public DlgPrintSetup() {
			// Builds the controls only; Setup must still run before the form is shown, or the Load
			// handler has no host, editor or PrintInfo to work with.
			InitializeComponent();
		}

		/// <summary>
		/// Set some things up; issued from the flowchart only.
		/// </summary>
		/// <param name="host">The owning <see cref="FrmFlowView"/></param>
		/// <param name="editor">The owning <see cref="FrmFlowChartEditor"/></param>
		internal void Setup(FrmFlowView host, FrmFlowChartEditor editor) {
			_host = host;
			_editor = editor;

			// Each Setup starts a new PrintInfo, which then receives every choice made in the
			// dialog; its Font is the editor's font.
			_printInfo = new FrmFlowChartEditor.PrintInfo();
			_printInfo.Font = _editor.Font;
		} 
		#endregion

#region Properties
		/// <summary>
		/// Meant to be read after the dialog closes; Load sets it to None, and only a successful
		/// OnFinish changes it to Print or PrintPreview.
		/// </summary>
		internal PrintActions PrintAction {
			get {
				return _printAction;
			}
		}

		internal FrmFlowChartEditor.PrintInfo PrintInformation {
			get {
				return _printInfo;
			}
		} 
		#endregion

		#region Implementation
		#region Event Handlers
		/// <summary>
		/// Restores the saved printer, orientation, margins and zoom or fit mode, then evaluates
		/// the selected printer. That evaluation ends in a full page layout calculation.
		/// </summary>
		private void DlgPrintSetup_Load(object sender, EventArgs e) {
			if(PrinterSettings.InstalledPrinters.Count <= 0) {
				// Tested OK
				MessageBox.Show(DrameBex_Resources.Print_NoInstalledPrinters, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// With no printers nothing else is initialised, so the rest of the dialog is never
				// filled.
				Close();
			} else {
				string	lastPrinter;

				_printAction = PrintActions.None;
				// Default margins
				App.Preferences[PrefType.User].Prefix = "LantaLor.Print";
				// Restore configuration
				lastPrinter = App.LastPrinter;

				#region Initialize printer
				// The temporary PrintDocument is used only to get the system default printer name
				// when no last printer was saved.
				using(PrintDocument doc = new PrintDocument()) {
					if(String.IsNullOrEmpty(lastPrinter))
						lastPrinter = doc.PrinterSettings.PrinterName;
					else
						doc.PrinterSettings.PrinterName = lastPrinter;

					// Both radio buttons are set explicitly, so exactly one orientation is checked
					// from the start.
					if(Convert.ToBoolean(App.Preferences[PrefType.User].ItemEx("Landscape", Convert.ToString(false)))) {
						rbLandScape.Checked = true;
						rbPortrait.Checked = false;
					} else {
						rbLandScape.Checked = false;
						rbPortrait.Checked = true;
					}
				}
				#endregion

				// The combo holds printer names as strings; cboPrinters_SelectedIndexChanged casts
				// SelectedItem back to string.
				for(int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++) {
					cboPrinters.Items.Add(PrinterSettings.InstalledPrinters[i]);
				}

				// Set before the SelectedIndexChanged handler is attached at the end of Load, so
				// this selection does not yet trigger the printer evaluation.
				cboPrinters.SelectedItem = lastPrinter;
				_printInfo.PrinterName = lastPrinter;
				// Minimum is set before Value so that 1 is always within range; the maximum comes
				// later from the printer.
				nudCopies.Minimum = 1;
				nudCopies.Value = 1;

				// The combo texts must equal the Zoom strings in CalculatePageLayout's
				// PrintZoomFactors table, because the zoom is looked up by text, not by index.
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_200);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_190);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_180);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_175);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_170);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_160);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_150);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_140);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_130);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_125);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_120);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_110);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_100);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_75);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_50);
				cboZoom.Items.Add(FlowChart_Resources_Invariant.Zoom_Percent_25);

				// The index order is right, left, top, bottom, the same order as the stored
				// "Margins" preference. MarginLeave restores these texts when a box is left empty.
				_marginDefaults = new string[4];
				_marginDefaults[0] = String.Format(DrameBex_Resources.Print_MarginValue, 0.25);
				_marginDefaults[1] = String.Format(DrameBex_Resources.Print_MarginValue, 0.25);
				_marginDefaults[2] = String.Format(DrameBex_Resources.Print_MarginValue, 0.25);
				_marginDefaults[3] = String.Format(DrameBex_Resources.Print_MarginValue, 0.5);

				// "Margins" holds four numbers, right;left;top;bottom, in inches. SavePreferences
				// writes them with Convert.ToString and they are read back with Convert.ToSingle,
				// both in the current culture. All four "0" means no margins were saved, and the
				// defaults are used.
				string[] margins = App.Preferences[PrefType.User].Item("Margins").Split(new char[] { ';' });
				if(margins[0] == "0" && margins[1] == "0" && margins[2] == "0" && margins[3] == "0") {
					//MarginRight Default
					txtMarginRight.Text = _marginDefaults[0];
					_printInfo.RightMargin = 0.25f;

					//MarginLeft Default
					txtMarginLeft.Text = _marginDefaults[1];
					_printInfo.LeftMargin = 0.25f;

					//MarginTop Default
					txtMarginTop.Text = _marginDefaults[2];
					_printInfo.TopMargin = 0.25f;

					//MarginBottom Default
					txtMarginBottom.Text = _marginDefaults[3];
					_printInfo.BottomMargin = 0.5f;

				} else {
					//MarginRight
					_printInfo.RightMargin = Convert.ToSingle(margins[0]);
					txtMarginRight.Text = String.Format("{0} in.", _printInfo.RightMargin);

					//MarginLeft
					_printInfo.LeftMargin = Convert.ToSingle(margins[1]);
					txtMarginLeft.Text = String.Format("{0} in.", _printInfo.LeftMargin);

					//MarginTop
					_printInfo.TopMargin = Convert.ToSingle(margins[2]);
					txtMarginTop.Text = String.Format("{0} in.", _printInfo.TopMargin);

					//MarginBottom
					_printInfo.BottomMargin = Convert.ToSingle(margins[3]);
					txtMarginBottom.Text = String.Format("{0} in.", _printInfo.BottomMargin);
				}

				//default printrange and columns and rows
				rbPrintAll.Checked = true;
				// Page bounds are only editable after the user chooses the Pages option.
				txtPagesFrom.Enabled = false;
				txtPagesTo.Enabled = false;

				// The stored mode decides whether the zoom combo or the columns and rows boxes are
				// active. An unrecognised mode asserts in debug builds and jumps into the Zoom
				// case. Because the inner test then finds no "Zoom" text, _mode ends up as ZoomR.
				switch(App.Preferences[PrefType.User].Item("Mode")) {
					case "Zoom":
					case "ZoomR":
						_mode = Mode.Zoom;
						if(App.Preferences[PrefType.User].Item("Mode") == "Zoom")
							_mode = Mode.Zoom;
						else
							_mode = Mode.ZoomR;
						cboZoom.Enabled = true;
						rbZoom.Checked = true;
						rbFit.Checked = false;
						txtColumns.Enabled = false;
						txtRows.Enabled = false;
						cboZoom.SelectedItem = App.Preferences[PrefType.User].Item("Zoom");
						break;

					case "RandC":
						// The Changed mode makes the first CalculatePageLayout derive the zoom
						// from the restored column count and fill in the rows; the saved zoom text
						// is kept in _maskedZoom so switching back to Zoom can restore it.
						_mode = Mode.RandCChanged;
						cboZoom.SelectedIndex = -1;
						cboZoom.Enabled = false;
						txtColumns.Text = App.Preferences[PrefType.User].Item("Columns");
						rbZoom.Checked = false;
						rbFit.Checked = true;
						_maskedZoom = App.Preferences[PrefType.User].Item("Zoom");
						break;

					case "RandR":
						_mode = Mode.RandRChanged;
						cboZoom.SelectedIndex = -1;
						cboZoom.Enabled = false;
						txtRows.Text = App.Preferences[PrefType.User].Item("Rows");
						rbZoom.Checked = false;
						rbFit.Checked = true;
						_maskedZoom = App.Preferences[PrefType.User].Item("Zoom");
						break;

					default:
						App.DebugAssert(false);
						goto case "Zoom";
				}

				// Setting ActiveControl before the explicit handler call gives the
				// ActiveControl.Name checks in MarginLeave a control to read during Load.
				ActiveControl = cboPrinters;
				// The handler is attached only now and then called once directly, so the printer
				// is evaluated after all other controls and fields are initialised.
				cboPrinters.SelectedIndexChanged += new EventHandler(cboPrinters_SelectedIndexChanged);
				cboPrinters_SelectedIndexChanged(this, EventArgs.Empty);
				
				_host.Status = FlowChart_Resources.Status_Ready;
			}
		}

		private void DlgPrintSetup_FormClosing(object sender, FormClosingEventArgs e) {
			if(e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.WindowsShutDown || App.UnhandledExceptionExit) {
			}
		}

		/// <summary>
		/// Validates the selected printer and captures its paper and printable rectangles in
		/// hundredths of an inch. It updates colour, copies and orientation controls and shows the
		/// WMI status. It finishes by re-running MarginLeave on all four margins, which also
		/// recalculates the layout. The orientation click handlers call it too, so the geometry is
		/// re-read whenever the orientation changes.
		/// </summary>
		private void cboPrinters_SelectedIndexChanged(object sender, EventArgs e) {
			PrintDocument doc = new PrintDocument();
			doc.PrinterSettings.PrinterName = (string)cboPrinters.SelectedItem;
			// An invalid printer is taken out of the list so it cannot be chosen again; the rest
			// of the evaluation is skipped for it.
			if(doc.PrinterSettings.IsValid == false) {
				// Tested OK
				MessageBox.Show(
					string.Format(FlowChart_Resources.PrintDialog_PrinterInvalid, doc.PrinterSettings.PrinterName), FlowChart_Resources.MsgBox_ActionIncomplete, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cboPrinters.Items.Remove(doc.PrinterSettings.PrinterName);
				if(cboPrinters.Items.Count > 0) cboPrinters.SelectedItem = 0;
				doc.Dispose();
			} else {
				_printInfo.PrinterName = doc.PrinterSettings.PrinterName;
				// The colour group is hidden for mono printers. Every evaluation resets the choice
				// to black and white in the radio buttons.
				grpBWColor.Visible = doc.PrinterSettings.SupportsColor;
				rbBW.Checked = true;
				rbColor.Checked = false;
				// Mono reports 0 for a CUPS queue, and 0 copies print nothing.
				nudCopies.Maximum = Math.Max(1, doc.PrinterSettings.MaximumCopies);

				// If there is no LandScape angle, this printer will only print in Portrait. 
				// See MSDN PaperOrientations
				if(doc.PrinterSettings.LandscapeAngle == 0) {
					// LandscapeAngle 0 means the printer has no landscape mode, so portrait is
					// forced and both choices are locked.
					rbPortrait.Checked = true;
					rbLandScape.Checked = false;
					rbPortrait.Enabled = false;
					rbLandScape.Enabled = false;
					_supportsLandScape = false;
				} else {
					rbPortrait.Enabled = true;
					rbLandScape.Enabled = true;
					_supportsLandScape = true;
				}

				// Setting Landscape before reading the page settings makes the Bounds used for
				// PaperRect follow the chosen orientation.
				doc.PrinterSettings.DefaultPageSettings.Landscape = rbLandScape.Checked;

				// Mono reports no printable area and the margin bounds as Bounds: the paper is then
				// its size (turned for landscape), all of it printable.
				PageSettings page = doc.PrinterSettings.DefaultPageSettings;
				bool noPrintableArea = page.PrintableArea.IsEmpty;
				// In the fallback, the paper size is swapped for landscape. For example, a
				// 850×1100 page becomes a 1100×850 PaperRect, and PrintableRect starts as the
				// unturned 850×1100.
				_printInfo.PaperRect = noPrintableArea ? new RectangleF(0, 0, page.Landscape ? page.PaperSize.Height : page.PaperSize.Width, page.Landscape ? page.PaperSize.Width : page.PaperSize.Height)
				                                       : new RectangleF(page.Bounds.Location, page.Bounds.Size);
				_printInfo.PrintableRect = noPrintableArea ? new RectangleF(0, 0, page.PaperSize.Width, page.PaperSize.Height) : page.PrintableArea;
				_printInfo.Landscape = rbLandScape.Checked;

				// Swapping X with Y and width with height turns PrintableRect the same way as
				// PaperRect. In the fallback, 850×1100 becomes 1100×850, matching the paper.
				if(rbLandScape.Checked) {
					float tempFloat;

					tempFloat = _printInfo.PrintableRect.X; 
					_printInfo.PrintableRect.X = _printInfo.PrintableRect.Y; 
					_printInfo.PrintableRect.Y = tempFloat;
					tempFloat = _printInfo.PrintableRect.Width; 
					_printInfo.PrintableRect.Width = _printInfo.PrintableRect.Height; 
					_printInfo.PrintableRect.Height = tempFloat;
				}

				// The height of one text line in the printer's unit (1/100 in.); the layout reserves
				// two of these above and two below the chart for header and footer. (Mono's
				// PrinterSettings has no CreateMeasurementGraphics.)
				_printInfo.LineHeight = Font.GetHeight(100f);
				
				PrinterStatuses printerStatus;
				string statusText;
				// Backslashes and apostrophes are escaped so that a network name containing them
				// stays a single quoted DeviceId key in the WMI object path.
				string escapedPrinterName = _printInfo.PrinterName.Replace("\\", "\\\\").Replace("'", "\\'");

				// WMI exists only on Windows (Mono's System.Management throws): the status is then
				// unknown and the dialog goes on.
				try {
					// Get loads the instance; any failure here, including a missing WMI or unknown
					// printer, is caught below and reported as unknown.
					using(ManagementObject mo = new ManagementObject(string.Format("win32_printer.DeviceId='{0}'", escapedPrinterName))) {
						mo.Get();
						printerStatus = (PrinterStatuses)Convert.ToInt32(mo.Properties["PrinterStatus"].Value);
					}
				}
				catch(Exception) {
					printerStatus = PrinterStatuses.Unknown;
				}

				// Both Printing codes map to the same text.
				switch(printerStatus) {
					case PrinterStatuses.Idle:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Idle;
						break;
					case PrinterStatuses.Offline:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Offline;
						break;
					case PrinterStatuses.Other:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Other;
						break;
					case PrinterStatuses.Printing:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Printing;
						break;
					case PrinterStatuses._printing: // shouldn't happen
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Printing;
						break;
					case PrinterStatuses.Stopped:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Stopped;
						break;
					case PrinterStatuses.Unknown:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Unknown;
						break;
					case PrinterStatuses.Warmup:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Warmup;
						break;
					default:
						statusText = FlowChart_Resources.PrintDialog_PrinterStatus_Unknown;
						break;
				}

				lblPrinterInfo.Text = string.Format(FlowChart_Resources.PrintDialog_PrinterStatus, statusText);
				doc.Dispose();

				// Repeats the landscape lock after the status lookup; the orientation buttons end
				// up enabled only when the printer supports landscape.
				if(!_supportsLandScape) {
					rbPortrait.Checked = true;
					rbLandScape.Checked = false;
					rbLandScape.Enabled = false;
				} else 
					rbLandScape.Enabled = true;

				// Each call re-clamps one margin against the new printable area and recalculates
				// the layout, so a printer with larger unprintable edges can raise the margins
				// shown.
				MarginLeave(txtMarginLeft);
				MarginLeave(txtMarginRight);
				MarginLeave(txtMarginTop);
				MarginLeave(txtMarginBottom);
			}
		}

		private void nudCopies_ValueChanged(object sender, EventArgs e) {
			_printInfo.Copies = Convert.ToInt32(nudCopies.Value);
		}

		private void rbColor_Click(object sender, EventArgs e) {
			rbColor.Checked = true;
			rbBW.Checked = false;
			_printInfo.ColorPrinting = true;
		}

		private void rbBW_Click(object sender, EventArgs e) {
			rbBW.Checked = true;
			rbColor.Checked = false;
			_printInfo.ColorPrinting = false;
		}

		/// <summary>
		/// Re-reads the printer so the paper and printable rectangles follow the new orientation,
		/// then recalculates the layout with the updated margins.
		/// </summary>
		private void rbPortrait_Click(object sender, EventArgs e) {
			rbPortrait.Checked = true;
			rbLandScape.Checked = false;

			cboPrinters_SelectedIndexChanged(this, EventArgs.Empty);
			CalculatePageLayout();
		}

		private void rbLandScape_Click(object sender, EventArgs e) {
			rbLandScape.Checked = true;
			rbPortrait.Checked = false;

			cboPrinters_SelectedIndexChanged(this, EventArgs.Empty);
			CalculatePageLayout();
		}

		/// <summary>
		/// Leaves Fit mode: clears and disables columns and rows, enables the zoom combo and maps
		/// RandC to Zoom or RandR to ZoomR. It then reselects the zoom text remembered in
		/// _maskedZoom and recalculates the layout.
		/// </summary>
		private void rbZoom_Click(object sender, EventArgs e) {
			// Clicking Zoom while it is already checked changes nothing.
			if(_mode == Mode.Zoom || _mode == Mode.ZoomR)
				return;
			rbFit.Checked = false;

			//clear columns and rows
			txtColumns.Text = string.Empty;
			txtColumns.Enabled = false;
			txtRows.Enabled = false;
			txtRows.Text = string.Empty;
			cboZoom.Enabled = true;

			// Only RandC and RandR have a Zoom counterpart here; any other mode asserts in debug
			// builds and stays unchanged.
			switch(_mode) {
				case Mode.RandC:
					_mode = Mode.Zoom;
					break;

				case Mode.RandR:
					_mode = Mode.ZoomR;
					break;

				default:
					App.DebugAssert(false);
					break;
			}

			cboZoom.SelectedItem = _maskedZoom;
			CalculatePageLayout();
		}

		/// <summary>
		/// Recalculation is skipped while a Changed mode is pending, since CalculatePageLayout
		/// would then derive the zoom from columns or rows rather than from this combo.
		/// </summary>
		private void cboZoom_SelectionChangeCommitted(object sender, EventArgs e) {
			if(_mode != Mode.RandCChanged && _mode != Mode.RandRChanged)
				CalculatePageLayout();
		}

		/// <summary>
		/// Enters Fit mode and keeps the current zoom text in _maskedZoom for a later return to
		/// Zoom. It enables the columns and rows boxes, which keep the values last computed from
		/// the zoom. No layout is recalculated here; the next CalculatePageLayout derives the zoom
		/// from the columns.
		/// </summary>
		private void rbFit_Click(object sender, EventArgs e) {
			// Clicking Fit To while it is already checked changes nothing; the combo is cleared
			// then, and _maskedZoom keeps the zoom.
			if(_mode != Mode.Zoom && _mode != Mode.ZoomR)
				return;
			_maskedZoom = cboZoom.SelectedItem.ToString();

			switch(_mode) {
				case Mode.Zoom:
					_mode = Mode.RandC;
					break;

				case Mode.ZoomR:
					_mode = Mode.RandR;
					break;

				default:
					App.DebugAssert(false);
					break;
			}

			rbZoom.Checked = false;
			rbFit.Checked = true;
			txtColumns.Enabled = true;
			txtRows.Enabled = true;
			cboZoom.Enabled = false;
		}

		/// <summary>
		/// Remembers the text on entry so that txtColumns_Leave can recalculate only when the value
		/// actually changed.
		/// </summary>
		private void txtColumns_Enter(object sender, EventArgs e) {
			App.DebugAssert(_mode == Mode.RandC || _mode == Mode.RandR);
			_previousValue = txtColumns.Text;
		}

		/// <summary>
		/// Validates the column count on leaving the box. Leaving for OK or Cancel skips this, and
		/// those buttons handle the layout themselves. Empty, non-numeric and non-positive values
		/// show a warning and return focus to the box. A changed valid value sets RandCChanged, so
		/// CalculatePageLayout derives the zoom from the columns and recomputes the rows.
		/// </summary>
		private void txtColumns_Leave(object sender, EventArgs e) {
			if(ActiveControl.Name == "btnCancel" || ActiveControl.Name == "btnOK")
				return;

			// TryParse writes straight into PrintInfo.ColumnsPerPage; CalculatePageLayout later
			// overwrites it from the box text either way.
			if(txtColumns.Text.Length == 0) {
				MessageBox.Show(DrameBex_Resources.Print_ColumnsRequired, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtColumns.Focus();
			} else if(!int.TryParse(txtColumns.Text, out _printInfo.ColumnsPerPage)) {
				MessageBox.Show(DrameBex_Resources.Print_ColumnsNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtColumns.Focus();
			} else if(_printInfo.ColumnsPerPage <= 0) {
				MessageBox.Show(DrameBex_Resources.Print_ColumnsNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtColumns.Focus();
			} else if(txtColumns.Text != _previousValue) {
				App.DebugAssert(_mode == Mode.RandC || _mode == Mode.RandR);
				_mode = Mode.RandCChanged;
				CalculatePageLayout();
			}
		}

		private void txtRows_Enter(object sender, EventArgs e) {
			App.DebugAssert(_mode == Mode.RandC || _mode == Mode.RandR);
			_previousValue = txtRows.Text;
		}

		/// <summary>
		/// Mirrors txtColumns_Leave for rows: a changed valid value sets RandRChanged, so the zoom
		/// is derived from the row count and the columns are recomputed from it.
		/// </summary>
		private void txtRows_Leave(object sender, EventArgs e) {
			if(ActiveControl.Name == "btnCancel" || ActiveControl.Name == "btnOK")
				return;

			if(txtRows.Text.Length == 0) {
				MessageBox.Show(DrameBex_Resources.Print_RowsRequired, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtRows.Focus();
			} else if(!int.TryParse(txtRows.Text, out _printInfo.RowsPerPage)) {
				MessageBox.Show(DrameBex_Resources.Print_RowsNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtRows.Focus();
			} else if(_printInfo.RowsPerPage <= 0) {
				MessageBox.Show(DrameBex_Resources.Print_RowsNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtRows.Focus();
			} else if(txtRows.Text != _previousValue) {
				App.DebugAssert(_mode == Mode.RandC || _mode == Mode.RandR);
				_mode = Mode.RandRChanged;
				CalculatePageLayout();
			}
		}

		/// <summary>
		/// Each margin box shares MarginEntry and MarginLeave; those helpers tell the four boxes
		/// apart by control name.
		/// </summary>
		private void txtMarginLeft_Enter(object sender, EventArgs e) {
			MarginEntry(txtMarginLeft);
		}

		private void txtMarginLeft_Leave(object sender, EventArgs e) {
			MarginLeave(txtMarginLeft);
		}

		private void txtMarginRight_Enter(object sender, EventArgs e) {
			MarginEntry(txtMarginRight);
		}

		private void txtMarginRight_Leave(object sender, EventArgs e) {
			MarginLeave(txtMarginRight);
		}

		private void txtMarginTop_Enter(object sender, EventArgs e) {
			MarginEntry(txtMarginTop);
		}

		private void txtMarginTop_Leave(object sender, EventArgs e) {
			MarginLeave(txtMarginTop);
		}

		private void txtMarginBottom_Enter(object sender, EventArgs e) {
			MarginEntry(txtMarginBottom);
		}

		private void txtMarginBottom_Leave(object sender, EventArgs e) {
			MarginLeave(txtMarginBottom);
		}

		/// <summary>
		/// The range radio buttons both enable or disable the page boxes and set
		/// PrintInfo.PrintRange.
		/// </summary>
		private void rbPrintAll_Click(object sender, EventArgs e) {
			txtPagesTo.Enabled = false;
			txtPagesFrom.Enabled = false;
			rbPrintAll.Checked = true;
			rbPages.Checked = false;
			_printInfo.PrintRange = PrintRange.AllPages;
		}

		private void rbPages_Click(object sender, EventArgs e) {
			rbPrintAll.Checked = false;
			rbPages.Checked = true;
			txtPagesTo.Enabled = true;
			txtPagesFrom.Enabled = true;
			_printInfo.PrintRange = PrintRange.SomePages;
		}

		/// <summary>
		/// An empty box is shown as 1, but StartPage itself is left as it was; OnFinish later turns
		/// a StartPage of 0 into 1.
		/// </summary>
		private void txtPagesFrom_Leave(object sender, EventArgs e) {
			if(ActiveControl.Name == "btnCancel" || ActiveControl.Name == "btnOK")
				return;

			if(txtPagesFrom.Text.Length == 0) {
				txtPagesFrom.Text = "1";
			} else if(!int.TryParse(txtPagesFrom.Text, out _printInfo.StartPage)) {
				MessageBox.Show(DrameBex_Resources.Print_PagesFromNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesFrom.Focus();
			} else if(_printInfo.StartPage < 0) {
				MessageBox.Show(DrameBex_Resources.Print_PagesFromNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesFrom.Focus();
			} else if(_printInfo.StartPage > (_printInfo.EndPage != 0 ? _printInfo.EndPage : _printInfo.LastPage)) {
				// While no end page has been set (EndPage 0), the start page is compared with
				// LastPage, the total count from CalculatePageLayout.
				MessageBox.Show(DrameBex_Resources.Print_FirstPageGreaterThanLastPage, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesFrom.Focus();
			}
		}

		/// <summary>
		/// An empty box is filled with the total page count, while EndPage stays 0; OnFinish then
		/// uses LastPage as the end.
		/// </summary>
		private void txtPagesTo_Leave(object sender, EventArgs e) {
			if(ActiveControl.Name == "btnCancel" || ActiveControl.Name == "btnOK")
				return;

			if(txtPagesTo.Text.Length == 0) {
				txtPagesTo.Text = Convert.ToString(_printInfo.LastPage);
			} else if(!int.TryParse(txtPagesTo.Text, out _printInfo.EndPage)) {
				MessageBox.Show(DrameBex_Resources.Print_PagesToNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesTo.Focus();
			} else if(_printInfo.EndPage < 0) {
				MessageBox.Show(DrameBex_Resources.Print_PagesToNotNumeric, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesTo.Focus();
			} else if(_printInfo.EndPage < _printInfo.StartPage) {
				MessageBox.Show(DrameBex_Resources.Print_LastPageLessThanFirstPage, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPagesTo.Focus();
			}
		}
		#endregion

		#region Support Methods
		/// <summary>
		/// Derives the layout rectangles from paper, printable area, margins and line height. It
		/// then fixes zoom, columns and rows per page according to the checked mode, and from these
		/// computes the pages wide and high and the total page count. Results go both to the text
		/// boxes and to PrintInfo. Distances are hundredths of an inch and margins are inches,
		/// hence the factor 100.
		/// </summary>
		private void CalculatePageLayout() {
			// Make Sure that the printable area is within the paper (MarginBounds)
			App.DebugAssert(
				_printInfo.LeftMargin * 100 >= _printInfo.PrintableRect.Left - _printInfo.PaperRect.Left &&
				_printInfo.TopMargin * 100 >= _printInfo.PrintableRect.Top - _printInfo.PaperRect.Top &&
				_printInfo.RightMargin * 100 >= _printInfo.PaperRect.Right - _printInfo.PrintableRect.Right &&
				_printInfo.BottomMargin * 100 >= _printInfo.PaperRect.Bottom - _printInfo.PrintableRect.Bottom);

			// The margin box is expressed relative to the printable area's origin. For example,
			// with PaperRect 0,0,850,1100, printable left and top 25 and margins
			// 0.25/0.25/0.25/0.5, it becomes 0,0,800,1025.
			_printInfo.HeaderFooterRect = new RectangleF(
				_printInfo.PaperRect.Left + (_printInfo.LeftMargin * 100) - _printInfo.PrintableRect.Left,
				_printInfo.PaperRect.Top + (_printInfo.TopMargin * 100) - _printInfo.PrintableRect.Top, 
				_printInfo.PaperRect.Width - ((_printInfo.LeftMargin + _printInfo.RightMargin) * 100),
				_printInfo.PaperRect.Height - ((_printInfo.TopMargin + _printInfo.BottomMargin) * 100));

			// Two text lines are reserved at the top and two at the bottom. With LineHeight 15 the
			// example becomes top 30, height 965.
			_printInfo.RowColLabelRect = new RectangleF(_printInfo.HeaderFooterRect.Left, 
				_printInfo.HeaderFooterRect.Top + (_printInfo.LineHeight * 2), 
				_printInfo.HeaderFooterRect.Width, 
				_printInfo.HeaderFooterRect.Height - (_printInfo.LineHeight * 4));

			// A further 20 (0.2 in.) is taken at left and top for row and column labels. The
			// example ends with a 780×945 chart area at 20,50.
			_printInfo.FlowChartRect = new RectangleF(_printInfo.RowColLabelRect.Left + 20, _printInfo.RowColLabelRect.Top + 20, 
				_printInfo.RowColLabelRect.Width - 20, _printInfo.RowColLabelRect.Height - 20);

			SizeF flowChartSize = _printInfo.FlowChartRect.Size;

			// The scale at which 5×7 cells (portrait) or 7×6 (landscape) exactly fill the chart
			// area becomes the 100% zoom. With a 100×100 cell, the example gives min(780/5/100,
			// 945/7/100) = min(1.56, 1.35) = 1.35.
			float maxScaleFactor = Math.Min(_printInfo.FlowChartRect.Width / (rbLandScape.Checked ? 7 : 5) / DrawingMetrics.CellSize.Width, _printInfo.FlowChartRect.Height / (rbLandScape.Checked ? 6 : 7) / DrawingMetrics.CellSize.Height);

			// Each zoom text maps to a multiple of that base scale; the texts must match the combo
			// items added in Load.
			PrintZoomFactors[] pzf = { 
    	                               new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_200, 200, maxScaleFactor * 2.00f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_190, 190, maxScaleFactor * 1.90f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_180, 180, maxScaleFactor * 1.80f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_175, 175, maxScaleFactor * 1.75f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_170, 170, maxScaleFactor * 1.70f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_160, 160, maxScaleFactor * 1.60f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_150, 150, maxScaleFactor * 1.50f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_140, 140, maxScaleFactor * 1.40f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_130, 130, maxScaleFactor * 1.30f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_125, 125, maxScaleFactor * 1.25f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_120, 120, maxScaleFactor * 1.20f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_110, 110, maxScaleFactor * 1.10f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_100, 100, maxScaleFactor * 1.00f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_75,  75,  maxScaleFactor * 0.75f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_50,  50,  maxScaleFactor * 0.50f),
			                           new PrintZoomFactors(FlowChart_Resources_Invariant.Zoom_Percent_25,  25,  maxScaleFactor * 0.25f)
			                         };

			int pagesTall = 0;
			int pagesWide = 0;

			// A non-positive chart area means the margins leave no room, and it is handled in the
			// else branch below.
			if(_printInfo.FlowChartRect.Width > 0 && _printInfo.FlowChartRect.Height > 0) {
				if(rbZoom.Checked) {        
					int	x;

					// The loop stops at the last index, so a selection with no matching text,
					// including none at all, falls back to the 25% entry.
					for(x = 0; x < pzf.Length - 1; x++) {
						if(Convert.ToString(cboZoom.SelectedItem) == pzf[x].Zoom)
							break;
					}

					_printInfo.Zoom = pzf[x].ZoomFactor;

					// Columns and rows are the whole cells that fit, and the 0.0001 keeps an exact
					// fit from truncating one short. Example at 100%: 780/135 = 5.78 gives 5
					// columns, and 945/135 = 7 gives 7 rows.
					txtColumns.Text = Convert.ToString((int)((flowChartSize.Width + 0.0001f) / (DrawingMetrics.CellSize.Width * pzf[x].ZoomFactor)));
					txtRows.Text = Convert.ToString((int)((flowChartSize.Height + 0.0001f) / (DrawingMetrics.CellSize.Height * pzf[x].ZoomFactor)));

					// The chart rectangle is shrunk to exactly the whole cells, so 5 columns at
					// 135 give a width of 675.
					_printInfo.FlowChartRect.Width = Convert.ToInt32(txtColumns.Text) * (DrawingMetrics.CellSize.Width * pzf[x].ZoomFactor);
					_printInfo.FlowChartRect.Height = Convert.ToInt32(txtRows.Text) * (DrawingMetrics.CellSize.Height * pzf[x].ZoomFactor);
				}
				  
				// In Fit mode the count the user entered fixes the zoom and the other count
				// follows. For example, 4 columns of 780 give 195 per cell, zoom 1.95 with a 100
				// cell, and rows floor(945/195) = 4.
				if(rbFit.Checked) {
					if(_mode == Mode.RandCChanged || _mode == Mode.RandC) {
						cboZoom.SelectedIndex = -1;

						float zoomFactorCol = flowChartSize.Width / Convert.ToInt32(txtColumns.Text);

						_printInfo.Zoom = zoomFactorCol / DrawingMetrics.CellSize.Width;
						txtRows.Text = Convert.ToString((int)(flowChartSize.Height / (DrawingMetrics.CellSize.Height * _printInfo.Zoom)));
						// In RandC later recalculations, such as a margin or orientation change,
						// derive the zoom again from the columns entered.
						_mode = Mode.RandC;
					}
					// Mirrors the column case for rows. Because the block above has already set
					// _mode to RandC when it ran, at most one of the two blocks runs per call.
					if(_mode == Mode.RandRChanged || _mode == Mode.RandR) {
						cboZoom.SelectedIndex = -1;

						float zoomFactorRow = flowChartSize.Height / Convert.ToInt32(txtRows.Text);

						_printInfo.Zoom = zoomFactorRow / DrawingMetrics.CellSize.Height;
						txtColumns.Text = Convert.ToString((int)(flowChartSize.Width / (DrawingMetrics.CellSize.Width * _printInfo.Zoom)));
						_mode = Mode.RandR;
					}
				}
			} else {
				//the printer is miniblocked
				txtColumns.Text = "0";
				txtRows.Text = "0";
			}

			// A "0" count, as set for a chart area with no room, gives zero pages and so a
			// LastPage of 0, which OnFinish rejects.
			if(txtColumns.Text == "0")
				pagesWide = 0;
			else {
				// This is a ceiling division. For example, 12 flowchart columns at 5 per page give
				// 2 full pages plus a partial one, 3 in total; likewise 20 rows at 7 per page give
				// 3, so LastPage is 9.
				pagesWide = Convert.ToInt32(_editor.FlowChartContainer.NumberOfCols / Convert.ToInt32(txtColumns.Text));

				if(_editor.FlowChartContainer.NumberOfCols % Convert.ToInt32(txtColumns.Text) != 0) {
					pagesWide++;
				}
			}

			txtPagesWide.Text = Convert.ToString(pagesWide);

			if(txtRows.Text == "0")
				pagesTall = 0;
			else {
				pagesTall = Convert.ToInt32(_editor.FlowChartContainer.NumberOfRows / Convert.ToInt32(txtRows.Text));

				if(_editor.FlowChartContainer.NumberOfRows % Convert.ToInt32(txtRows.Text) != 0) {
					pagesTall++;
				}
			}

			txtPagesHigh.Text = Convert.ToString(pagesTall);

			// A 0 in StartPage or EndPage means "not set". Those boxes then show 1 and the total
			// count, while the fields stay 0 for OnFinish to resolve.
			if(_printInfo.StartPage == 0) {
				txtPagesFrom.Text = Convert.ToString(1);
			}

			_printInfo.LastPage = pagesTall * pagesWide;

			if(_printInfo.EndPage == 0) {
				txtPagesTo.Text = Convert.ToString(_printInfo.LastPage);
			}

			// The box texts are the authority: PrintInfo's per-page counts are taken from them
			// after every recalculation.
			_printInfo.ColumnsPerPage = Convert.ToInt32(txtColumns.Text);
			_printInfo.RowsPerPage = Convert.ToInt32(txtRows.Text);
		}

		/// <summary>
		/// Stores the printer, mode, zoom, columns, rows, margins (right;left;top;bottom, as Load
		/// reads them) and orientation under the same "LantaLor.Print" prefix that Load uses. It is
		/// called only from OnFinish, after CalculatePageLayout has turned any Changed mode back
		/// into RandC or RandR.
		/// </summary>
		private void SavePreferences() {
			//Save last printer
			App.LastPrinter = _printInfo.PrinterName;

			App.Preferences[PrefType.User].Prefix = "LantaLor.Print";
			// The mode is stored by enum name, and Load's switch recognises "Zoom", "ZoomR",
			// "RandC" and "RandR".
			App.Preferences[PrefType.User].UpdateDataElement("Mode", _mode.ToString());

			// In Fit mode the combo is cleared, so the zoom remembered in _maskedZoom is stored
			// instead.
			switch(_mode) {
				case Mode.Zoom:
				case Mode.ZoomR:
					App.Preferences[PrefType.User].UpdateDataElement("Zoom", Convert.ToString(cboZoom.SelectedItem));
					break;

				default:
					App.Preferences[PrefType.User].UpdateDataElement("Zoom", _maskedZoom);
					break;
			}

			//Save Columns and Rows
			App.Preferences[PrefType.User].UpdateDataElement("Columns", txtColumns.Text);
			App.Preferences[PrefType.User].UpdateDataElement("Rows", txtRows.Text);

			//Save Margins
			App.Preferences[PrefType.User].UpdateDataElement("Margins", Convert.ToString(_printInfo.RightMargin) + ";" + Convert.ToString(_printInfo.LeftMargin) + ";" + Convert.ToString(_printInfo.TopMargin) + ";" + Convert.ToString(_printInfo.BottomMargin));

			//Save Orientation
			App.Preferences[PrefType.User].UpdateDataElement("Landscape", Convert.ToString(rbLandScape.Checked));

			App.Preferences[PrefType.User].Save();
		}

		/// <summary>
		/// On entering a margin box, it strips the first two comma-separated unit texts of
		/// Print_MarginMeasure so only the number is edited. An empty box is left alone.
		/// </summary>
		private void MarginEntry(TextBox marginTextBox) {
			// Remove the value modifier
			if(marginTextBox.Text.Length > 0) {
				string[] vNames = DrameBex_Resources.Print_MarginMeasure.Split(new char[1] { ',' });

				marginTextBox.Text = marginTextBox.Text.Replace(vNames[0], string.Empty);
				marginTextBox.Text = marginTextBox.Text.Replace(vNames[1], string.Empty);
			}
		}

		/// <summary>
		/// Rounds up to thousandths, for example 0.1234 → 123.4 → 124 → 0.124. The trace line logs
		/// the intermediate float and double values; it is compiled in because TRACE is defined at
		/// the top of the file.
		/// </summary>
		private float Ceiling_001(float f) {
			Trace.TraceInformation("test {0:r}-->{1:r}({2})-->{3:r}/{4:r}-->{5:r}", f, f * 1000, (f * 1000).GetType(), f * 1000d, (double)(f * 1000), Math.Ceiling(f * 1000) / 1000);
			return (float)Math.Ceiling(f * 1000) / 1000;
		}

		//This procedure "maximizes" a Margin as expected by the PrintPageEventHandler
		private void MarginLeave(TextBox marginTextBox) {
			// Kludgy way to overcome the fact that Leave events are issued when a button is pressed
			if(ActiveControl.Name == "btnCancel" || ActiveControl.Name == "btnOK")
				return;

			// If anything remains after us, assign default
			if(marginTextBox.Text.Length == 0) {
				// An empty box gets its default text back; the unit text in it is stripped again
				// just below before parsing.
				switch(marginTextBox.Name) {
					case "txtMarginLeft":
						marginTextBox.Text = _marginDefaults[1];
						break;
					case "txtMarginRight":
						marginTextBox.Text = _marginDefaults[0];
						break;
					case "txtMarginTop":
						marginTextBox.Text = _marginDefaults[2];
						break;
					case "txtMarginBottom":
						marginTextBox.Text = _marginDefaults[3];
						break;
				}
			}

			// Remove the value modifier; Get will parse value, not modifier
			string[] measures = DrameBex_Resources.Print_MarginMeasure.Split(new char[1] {','});
			// Only the first two units in the resource list are removed, just as in MarginEntry.
			marginTextBox.Text = marginTextBox.Text.Replace(measures[0], string.Empty);
			marginTextBox.Text = marginTextBox.Text.Replace(measures[1], string.Empty);

			float marginSize;

			// If value cannot be parsed to a float, set warning sign on screen and save margin value in a temporal variable
			if(!float.TryParse(marginTextBox.Text, out marginSize)) {
				// Focus returns to the box after the warning.
				MessageBox.Show(DrameBex_Resources.Print_MarginError, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				marginTextBox.Focus();
			}


			// Compare value to PrinterBounds, it cannot be smaller because the printer won't print above the bounds
			switch(marginTextBox.Name) {
				// Each margin is raised to at least the printer's unprintable edge, rounded up.
				// For example, a printable left edge 25 units in from the paper gives 0.25 in., so
				// an entered 0.1 becomes 0.25. This keeps the debug assertion in
				// CalculatePageLayout true.
				case "txtMarginLeft":
					marginSize = Math.Max(marginSize, Ceiling_001((_printInfo.PrintableRect.Left - _printInfo.PaperRect.Left) / 100f));
					_printInfo.LeftMargin = marginSize;
					break;
				case "txtMarginRight":
					marginSize = Math.Max(marginSize, Ceiling_001((_printInfo.PaperRect.Right - _printInfo.PrintableRect.Right) / 100f));
					_printInfo.RightMargin = marginSize;
					break;
				case "txtMarginTop":
					marginSize = Math.Max(marginSize, Ceiling_001((_printInfo.PrintableRect.Top - _printInfo.PaperRect.Top) / 100f));
					_printInfo.TopMargin = marginSize;
					break;
				case "txtMarginBottom":
					marginSize = Math.Max(marginSize, Ceiling_001((_printInfo.PaperRect.Bottom - _printInfo.PrintableRect.Bottom) / 100f));
					_printInfo.BottomMargin = marginSize;
					break;
			}

			// The clamped value is shown again with its unit and stored in PrintInfo, and the
			// layout is recalculated with it.
			marginTextBox.Text = string.Format(DrameBex_Resources.Print_MarginValue, marginSize);
			CalculatePageLayout();
		}

		/// <summary>
		/// Opens the selected printer through Win32API and shows its properties with this form as
		/// owner. The handle is closed in the finally block even if the properties call throws; if
		/// opening fails, nothing happens.
		/// </summary>
		private void btnPrinterProperties_Click(object sender, EventArgs e) {
			IntPtr	printHandle;

			// Convert.ToString krijgt de meeste printernamen goed
			if(Win32API.OpenPrinter(Convert.ToString(cboPrinters.SelectedItem), out printHandle, IntPtr.Zero)) {
				try {
					Win32API.PrinterProperties(Handle, printHandle);
				} finally {
					Win32API.CloseHandle(printHandle);
				}
			}
		}

	 /// <summary>
	 /// Shared by Print and Preview. It recalculates first so PrintInfo matches the current boxes.
	 /// A LastPage of 0 blocks closing with a warning; otherwise unset page bounds become the full
	 /// range, the action is recorded, preferences are saved and the form closes.
	 /// </summary>
	 private void OnFinish(PrintActions act) {
			CalculatePageLayout();

			// If the startpage or lastpage were empty it means that the printinfo couldn't be retrieved
		 // Tested OK
		 if(_printInfo.LastPage == 0) {
				MessageBox.Show(DrameBex_Resources.Print_PageLayoutInvalid, DrameBex_Resources.MsgBox_ActionIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else {
				if(_printInfo.StartPage == 0)
					_printInfo.StartPage = 1;

				// Set endpage
				if(_printInfo.EndPage == 0)
					_printInfo.EndPage = _printInfo.LastPage;

				// PrintAction changes from None only here, so a cancelled or blocked dialog
				// reports None.
				_printAction = act;

				SavePreferences();

				Close();
			}
		}

		private void btnPrint_Click(object sender, EventArgs e) {
			OnFinish(PrintActions.Print);
		}

		private void btnPreview_Click(object sender, EventArgs e) {
			OnFinish(PrintActions.PrintPreview);
		}

		/// <summary>
		/// Closes without touching PrintAction or preferences.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// PrintZoomFactors pairs a zoom text, matched against the combo text, with the scale it
		/// stands for; the integer percent is stored but not read.
		/// </summary>
		private struct PrintZoomFactors {
			internal string	Zoom;
			internal float	ZoomFactor;
			int _factor;

			public PrintZoomFactors(string zoom, int factor, float zoomFactor) {
				Zoom = zoom;
				_factor = factor;
				ZoomFactor = zoomFactor;
			}
		}

		/// <summary>
		/// _supportsLandScape is set from the selected printer's LandscapeAngle and locks the
		/// orientation buttons when false.
		/// </summary>
		private bool _supportsLandScape;
		/// <summary>
		/// _mode is shared by all layout handlers. RandCChanged and RandRChanged are transient
		/// states, and CalculatePageLayout converts them to RandC or RandR when it runs in Fit
		/// mode.
		/// </summary>
		private Mode _mode;
		/// <summary>
		/// _maskedZoom is the zoom text kept while Fit mode clears the combo; rbZoom_Click restores
		/// it and SavePreferences stores it.
		/// </summary>
		private string _maskedZoom;
		/// <summary>
		/// _previousValue is the columns or rows text at focus entry, compared on leave to decide
		/// whether to recalculate.
		/// </summary>
		private string _previousValue;
		/// <summary>
		/// _marginDefaults holds the default margin texts in right, left, top, bottom order.
		/// </summary>
		private string[] _marginDefaults;

		FrmFlowView _host;
		FrmFlowChartEditor _editor;

		FrmFlowChartEditor.PrintInfo _printInfo;
		PrintActions _printAction;

		private GroupBox grpPrint;
		private ComboBox cboPrinters;
		private Label lblPrinter;
		private Button btnPrinterProperties;
		private Label lblPrinterInfo;
		private Button btnCancel;
		private GroupBox grpMargin;
		private Label lblColumns;
		private Label lblRows;
		private TextBox txtColumns;
		private TextBox txtRows;
		private GroupBox grpPaper;
		private RadioButton rbLandScape;
		private RadioButton rbPortrait;
		private ComboBox cboZoom;
		private RadioButton rbZoom;
		private Label lblPagesHigh;
		private Label lblPagesWide;
		private TextBox txtPagesHigh;
		private TextBox txtPagesWide;
		private RadioButton rbFit;
		private Button btnPrint;
		private Button btnPreview;
		private RadioButton rbBW;
		private RadioButton rbColor;
		private NumericUpDown nudCopies;
		private Label lblCopies;
		private GroupBox grpRange;
		private RadioButton rbPages;
		private RadioButton rbPrintAll;
		private Label label2;
		private TextBox txtPagesTo;
		private Label label3;
		private TextBox txtPagesFrom;
		private GroupBox grpMargins;
		private Label label1;
		private TextBox txtMarginBottom;
		private Label lblTop;
		private TextBox txtMarginTop;
		private Label lblRight;
		private TextBox txtMarginRight;
		private Label lblLeft;
		private TextBox txtMarginLeft;
		private GroupBox grpBWColor;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Disposes designer-created components only when called from Dispose, not from a
			// finalizer.
			if(disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Form Initialization;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.grpPrint = new System.Windows.Forms.GroupBox();
			this.grpBWColor = new System.Windows.Forms.GroupBox();
			this.rbBW = new System.Windows.Forms.RadioButton();
			this.rbColor = new System.Windows.Forms.RadioButton();
			this.nudCopies = new System.Windows.Forms.NumericUpDown();
			this.lblCopies = new System.Windows.Forms.Label();
			this.lblPrinterInfo = new System.Windows.Forms.Label();
			this.btnPrinterProperties = new System.Windows.Forms.Button();
			this.cboPrinters = new System.Windows.Forms.ComboBox();
			this.lblPrinter = new System.Windows.Forms.Label();
			this.grpPaper = new System.Windows.Forms.GroupBox();
			this.rbLandScape = new System.Windows.Forms.RadioButton();
			this.rbPortrait = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpMargin = new System.Windows.Forms.GroupBox();
			this.lblPagesHigh = new System.Windows.Forms.Label();
			this.lblPagesWide = new System.Windows.Forms.Label();
			this.txtPagesHigh = new System.Windows.Forms.TextBox();
			this.txtPagesWide = new System.Windows.Forms.TextBox();
			this.rbFit = new System.Windows.Forms.RadioButton();
			this.cboZoom = new System.Windows.Forms.ComboBox();
			this.rbZoom = new System.Windows.Forms.RadioButton();
			this.txtRows = new System.Windows.Forms.TextBox();
			this.lblRows = new System.Windows.Forms.Label();
			this.txtColumns = new System.Windows.Forms.TextBox();
			this.lblColumns = new System.Windows.Forms.Label();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.grpRange = new System.Windows.Forms.GroupBox();
			this.rbPages = new System.Windows.Forms.RadioButton();
			this.rbPrintAll = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPagesTo = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtPagesFrom = new System.Windows.Forms.TextBox();
			this.grpMargins = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtMarginBottom = new System.Windows.Forms.TextBox();
			this.lblTop = new System.Windows.Forms.Label();
			this.txtMarginTop = new System.Windows.Forms.TextBox();
			this.lblRight = new System.Windows.Forms.Label();
			this.txtMarginRight = new System.Windows.Forms.TextBox();
			this.lblLeft = new System.Windows.Forms.Label();
			this.txtMarginLeft = new System.Windows.Forms.TextBox();
			this.grpPrint.SuspendLayout();
			this.grpBWColor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCopies)).BeginInit();
			this.grpPaper.SuspendLayout();
			this.grpMargin.SuspendLayout();
			this.grpRange.SuspendLayout();
			this.grpMargins.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpPrint
			// 
			this.grpPrint.Controls.Add(this.grpBWColor);
			this.grpPrint.Controls.Add(this.nudCopies);
			this.grpPrint.Controls.Add(this.lblCopies);
			this.grpPrint.Controls.Add(this.lblPrinterInfo);
			this.grpPrint.Controls.Add(this.btnPrinterProperties);
			this.grpPrint.Controls.Add(this.cboPrinters);
			this.grpPrint.Controls.Add(this.lblPrinter);
			this.grpPrint.Location = new System.Drawing.Point(9, 11);
			this.grpPrint.Margin = new System.Windows.Forms.Padding(2);
			this.grpPrint.Name = "grpPrint";
			this.grpPrint.Padding = new System.Windows.Forms.Padding(2);
			this.grpPrint.Size = new System.Drawing.Size(436, 102);
			this.grpPrint.TabIndex = 0;
			this.grpPrint.TabStop = false;
			this.grpPrint.Text = "Printer";
			// 
			// grpBWColor
			// 
			this.grpBWColor.Controls.Add(this.rbBW);
			this.grpBWColor.Controls.Add(this.rbColor);
			this.grpBWColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpBWColor.Location = new System.Drawing.Point(267, 51);
			this.grpBWColor.Name = "grpBWColor";
			this.grpBWColor.Size = new System.Drawing.Size(156, 40);
			this.grpBWColor.TabIndex = 15;
			this.grpBWColor.TabStop = false;
			this.grpBWColor.Text = "Print Mode";
			// 
			// rbBW
			// 
			this.rbBW.AutoSize = true;
			this.rbBW.Location = new System.Drawing.Point(62, 15);
			this.rbBW.Margin = new System.Windows.Forms.Padding(2);
			this.rbBW.Name = "rbBW";
			this.rbBW.Size = new System.Drawing.Size(92, 17);
			this.rbBW.TabIndex = 10;
			this.rbBW.TabStop = true;
			this.rbBW.Text = "Black && White";
			this.rbBW.UseVisualStyleBackColor = true;
			this.rbBW.Click += new System.EventHandler(this.rbBW_Click);
			// 
			// rbColor
			// 
			this.rbColor.AutoSize = true;
			this.rbColor.Location = new System.Drawing.Point(8, 15);
			this.rbColor.Margin = new System.Windows.Forms.Padding(2);
			this.rbColor.Name = "rbColor";
			this.rbColor.Size = new System.Drawing.Size(49, 17);
			this.rbColor.TabIndex = 9;
			this.rbColor.TabStop = true;
			this.rbColor.Text = "Color";
			this.rbColor.UseVisualStyleBackColor = true;
			this.rbColor.Click += new System.EventHandler(this.rbColor_Click);
			// 
			// nudCopies
			// 
			this.nudCopies.Location = new System.Drawing.Point(113, 62);
			this.nudCopies.Margin = new System.Windows.Forms.Padding(2);
			this.nudCopies.Name = "nudCopies";
			this.nudCopies.Size = new System.Drawing.Size(41, 20);
			this.nudCopies.TabIndex = 8;
			this.nudCopies.ValueChanged += new System.EventHandler(this.nudCopies_ValueChanged);
			// 
			// lblCopies
			// 
			this.lblCopies.AutoSize = true;
			this.lblCopies.Location = new System.Drawing.Point(10, 66);
			this.lblCopies.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblCopies.Name = "lblCopies";
			this.lblCopies.Size = new System.Drawing.Size(94, 13);
			this.lblCopies.TabIndex = 7;
			this.lblCopies.Text = "Number of Copies:";
			// 
			// lblPrinterInfo
			// 
			this.lblPrinterInfo.AutoSize = true;
			this.lblPrinterInfo.Location = new System.Drawing.Point(49, 45);
			this.lblPrinterInfo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblPrinterInfo.Name = "lblPrinterInfo";
			this.lblPrinterInfo.Size = new System.Drawing.Size(103, 13);
			this.lblPrinterInfo.TabIndex = 3;
			this.lblPrinterInfo.Text = "                                ";
			// 
			// btnPrinterProperties
			// 
			this.btnPrinterProperties.Location = new System.Drawing.Point(337, 21);
			this.btnPrinterProperties.Margin = new System.Windows.Forms.Padding(2);
			this.btnPrinterProperties.Name = "btnPrinterProperties";
			this.btnPrinterProperties.Size = new System.Drawing.Size(86, 22);
			this.btnPrinterProperties.TabIndex = 2;
			this.btnPrinterProperties.Text = "&Properties...";
			this.btnPrinterProperties.UseVisualStyleBackColor = true;
			this.btnPrinterProperties.Click += new System.EventHandler(this.btnPrinterProperties_Click);
			// 
			// cboPrinters
			// 
			this.cboPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPrinters.FormattingEnabled = true;
			this.cboPrinters.Location = new System.Drawing.Point(52, 22);
			this.cboPrinters.Margin = new System.Windows.Forms.Padding(2);
			this.cboPrinters.Name = "cboPrinters";
			this.cboPrinters.Size = new System.Drawing.Size(279, 21);
			this.cboPrinters.TabIndex = 1;
			// 
			// lblPrinter
			// 
			this.lblPrinter.AutoSize = true;
			this.lblPrinter.Location = new System.Drawing.Point(11, 25);
			this.lblPrinter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblPrinter.Name = "lblPrinter";
			this.lblPrinter.Size = new System.Drawing.Size(38, 13);
			this.lblPrinter.TabIndex = 0;
			this.lblPrinter.Text = "Name:";
			// 
			// grpPaper
			// 
			this.grpPaper.Controls.Add(this.rbLandScape);
			this.grpPaper.Controls.Add(this.rbPortrait);
			this.grpPaper.Location = new System.Drawing.Point(283, 279);
			this.grpPaper.Margin = new System.Windows.Forms.Padding(2);
			this.grpPaper.Name = "grpPaper";
			this.grpPaper.Padding = new System.Windows.Forms.Padding(2);
			this.grpPaper.Size = new System.Drawing.Size(162, 73);
			this.grpPaper.TabIndex = 6;
			this.grpPaper.TabStop = false;
			this.grpPaper.Text = "Orientation";
			// 
			// rbLandScape
			// 
			this.rbLandScape.AutoSize = true;
			this.rbLandScape.Location = new System.Drawing.Point(17, 41);
			this.rbLandScape.Margin = new System.Windows.Forms.Padding(2);
			this.rbLandScape.Name = "rbLandScape";
			this.rbLandScape.Size = new System.Drawing.Size(78, 17);
			this.rbLandScape.TabIndex = 6;
			this.rbLandScape.TabStop = true;
			this.rbLandScape.Text = "Landscape";
			this.rbLandScape.UseVisualStyleBackColor = true;
			this.rbLandScape.Click += new System.EventHandler(this.rbLandScape_Click);
			// 
			// rbPortrait
			// 
			this.rbPortrait.AutoSize = true;
			this.rbPortrait.Location = new System.Drawing.Point(17, 20);
			this.rbPortrait.Margin = new System.Windows.Forms.Padding(2);
			this.rbPortrait.Name = "rbPortrait";
			this.rbPortrait.Size = new System.Drawing.Size(58, 17);
			this.rbPortrait.TabIndex = 5;
			this.rbPortrait.TabStop = true;
			this.rbPortrait.Text = "Portrait";
			this.rbPortrait.UseVisualStyleBackColor = true;
			this.rbPortrait.Click += new System.EventHandler(this.rbPortrait_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(373, 363);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 22);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grpMargin
			// 
			this.grpMargin.Controls.Add(this.lblPagesHigh);
			this.grpMargin.Controls.Add(this.lblPagesWide);
			this.grpMargin.Controls.Add(this.txtPagesHigh);
			this.grpMargin.Controls.Add(this.txtPagesWide);
			this.grpMargin.Controls.Add(this.rbFit);
			this.grpMargin.Controls.Add(this.cboZoom);
			this.grpMargin.Controls.Add(this.rbZoom);
			this.grpMargin.Controls.Add(this.txtRows);
			this.grpMargin.Controls.Add(this.lblRows);
			this.grpMargin.Controls.Add(this.txtColumns);
			this.grpMargin.Controls.Add(this.lblColumns);
			this.grpMargin.Location = new System.Drawing.Point(9, 117);
			this.grpMargin.Margin = new System.Windows.Forms.Padding(2);
			this.grpMargin.Name = "grpMargin";
			this.grpMargin.Padding = new System.Windows.Forms.Padding(2);
			this.grpMargin.Size = new System.Drawing.Size(436, 107);
			this.grpMargin.TabIndex = 7;
			this.grpMargin.TabStop = false;
			this.grpMargin.Text = "Flowchart";
			// 
			// lblPagesHigh
			// 
			this.lblPagesHigh.AutoSize = true;
			this.lblPagesHigh.Location = new System.Drawing.Point(253, 79);
			this.lblPagesHigh.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblPagesHigh.Name = "lblPagesHigh";
			this.lblPagesHigh.Size = new System.Drawing.Size(71, 13);
			this.lblPagesHigh.TabIndex = 14;
			this.lblPagesHigh.Text = "Page(s) High:";
			// 
			// lblPagesWide
			// 
			this.lblPagesWide.AutoSize = true;
			this.lblPagesWide.Location = new System.Drawing.Point(96, 79);
			this.lblPagesWide.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblPagesWide.Name = "lblPagesWide";
			this.lblPagesWide.Size = new System.Drawing.Size(74, 13);
			this.lblPagesWide.TabIndex = 13;
			this.lblPagesWide.Text = "Page(s) Wide:";
			// 
			// txtPagesHigh
			// 
			this.txtPagesHigh.Location = new System.Drawing.Point(332, 76);
			this.txtPagesHigh.Margin = new System.Windows.Forms.Padding(2);
			this.txtPagesHigh.Name = "txtPagesHigh";
			this.txtPagesHigh.ReadOnly = true;
			this.txtPagesHigh.Size = new System.Drawing.Size(47, 20);
			this.txtPagesHigh.TabIndex = 12;
			this.txtPagesHigh.TabStop = false;
			// 
			// txtPagesWide
			// 
			this.txtPagesWide.Location = new System.Drawing.Point(177, 76);
			this.txtPagesWide.Margin = new System.Windows.Forms.Padding(2);
			this.txtPagesWide.Name = "txtPagesWide";
			this.txtPagesWide.ReadOnly = true;
			this.txtPagesWide.Size = new System.Drawing.Size(41, 20);
			this.txtPagesWide.TabIndex = 11;
			// 
			// rbFit
			// 
			this.rbFit.AutoSize = true;
			this.rbFit.Location = new System.Drawing.Point(14, 49);
			this.rbFit.Margin = new System.Windows.Forms.Padding(2);
			this.rbFit.Name = "rbFit";
			this.rbFit.Size = new System.Drawing.Size(52, 17);
			this.rbFit.TabIndex = 9;
			this.rbFit.TabStop = true;
			this.rbFit.Text = "Fit To";
			this.rbFit.UseVisualStyleBackColor = true;
			this.rbFit.Click += new System.EventHandler(this.rbFit_Click);
			// 
			// cboZoom
			// 
			this.cboZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboZoom.FormattingEnabled = true;
			this.cboZoom.Location = new System.Drawing.Point(75, 23);
			this.cboZoom.Margin = new System.Windows.Forms.Padding(2);
			this.cboZoom.Name = "cboZoom";
			this.cboZoom.Size = new System.Drawing.Size(68, 21);
			this.cboZoom.TabIndex = 8;
			this.cboZoom.SelectionChangeCommitted += new System.EventHandler(this.cboZoom_SelectionChangeCommitted);
			// 
			// rbZoom
			// 
			this.rbZoom.AutoSize = true;
			this.rbZoom.Location = new System.Drawing.Point(14, 24);
			this.rbZoom.Margin = new System.Windows.Forms.Padding(2);
			this.rbZoom.Name = "rbZoom";
			this.rbZoom.Size = new System.Drawing.Size(52, 17);
			this.rbZoom.TabIndex = 7;
			this.rbZoom.TabStop = true;
			this.rbZoom.Text = "Zoom";
			this.rbZoom.UseVisualStyleBackColor = true;
			this.rbZoom.Click += new System.EventHandler(this.rbZoom_Click);
			// 
			// txtRows
			// 
			this.txtRows.Location = new System.Drawing.Point(332, 49);
			this.txtRows.Margin = new System.Windows.Forms.Padding(2);
			this.txtRows.Name = "txtRows";
			this.txtRows.Size = new System.Drawing.Size(47, 20);
			this.txtRows.TabIndex = 3;
			this.txtRows.Leave += new System.EventHandler(this.txtRows_Leave);
			this.txtRows.Enter += new System.EventHandler(this.txtRows_Enter);
			// 
			// lblRows
			// 
			this.lblRows.AutoSize = true;
			this.lblRows.Location = new System.Drawing.Point(241, 51);
			this.lblRows.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblRows.Name = "lblRows";
			this.lblRows.Size = new System.Drawing.Size(83, 13);
			this.lblRows.TabIndex = 2;
			this.lblRows.Text = "Rows per Page:";
			// 
			// txtColumns
			// 
			this.txtColumns.Location = new System.Drawing.Point(177, 49);
			this.txtColumns.Margin = new System.Windows.Forms.Padding(2);
			this.txtColumns.Name = "txtColumns";
			this.txtColumns.Size = new System.Drawing.Size(41, 20);
			this.txtColumns.TabIndex = 1;
			this.txtColumns.Leave += new System.EventHandler(this.txtColumns_Leave);
			this.txtColumns.Enter += new System.EventHandler(this.txtColumns_Enter);
			// 
			// lblColumns
			// 
			this.lblColumns.AutoSize = true;
			this.lblColumns.Location = new System.Drawing.Point(73, 51);
			this.lblColumns.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblColumns.Name = "lblColumns";
			this.lblColumns.Size = new System.Drawing.Size(97, 13);
			this.lblColumns.TabIndex = 0;
			this.lblColumns.Text = "Columns Per Page:";
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnPrint.Location = new System.Drawing.Point(294, 363);
			this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(72, 22);
			this.btnPrint.TabIndex = 8;
			this.btnPrint.Text = "&Print";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPreview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnPreview.Location = new System.Drawing.Point(9, 363);
			this.btnPreview.Margin = new System.Windows.Forms.Padding(2);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(72, 22);
			this.btnPreview.TabIndex = 9;
			this.btnPreview.Text = "P&review";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// grpRange
			// 
			this.grpRange.Controls.Add(this.rbPages);
			this.grpRange.Controls.Add(this.rbPrintAll);
			this.grpRange.Controls.Add(this.label2);
			this.grpRange.Controls.Add(this.txtPagesTo);
			this.grpRange.Controls.Add(this.label3);
			this.grpRange.Controls.Add(this.txtPagesFrom);
			this.grpRange.Location = new System.Drawing.Point(9, 279);
			this.grpRange.Margin = new System.Windows.Forms.Padding(2);
			this.grpRange.Name = "grpRange";
			this.grpRange.Padding = new System.Windows.Forms.Padding(2);
			this.grpRange.Size = new System.Drawing.Size(270, 73);
			this.grpRange.TabIndex = 16;
			this.grpRange.TabStop = false;
			this.grpRange.Text = "Print Range";
			// 
			// rbPages
			// 
			this.rbPages.AutoSize = true;
			this.rbPages.Location = new System.Drawing.Point(14, 41);
			this.rbPages.Margin = new System.Windows.Forms.Padding(2);
			this.rbPages.Name = "rbPages";
			this.rbPages.Size = new System.Drawing.Size(55, 17);
			this.rbPages.TabIndex = 13;
			this.rbPages.TabStop = true;
			this.rbPages.Text = "Pages";
			this.rbPages.UseVisualStyleBackColor = true;
			this.rbPages.Click += new System.EventHandler(this.rbPages_Click);
			// 
			// rbPrintAll
			// 
			this.rbPrintAll.AutoSize = true;
			this.rbPrintAll.Location = new System.Drawing.Point(14, 20);
			this.rbPrintAll.Margin = new System.Windows.Forms.Padding(2);
			this.rbPrintAll.Name = "rbPrintAll";
			this.rbPrintAll.Size = new System.Drawing.Size(36, 17);
			this.rbPrintAll.TabIndex = 12;
			this.rbPrintAll.TabStop = true;
			this.rbPrintAll.Text = "All";
			this.rbPrintAll.UseVisualStyleBackColor = true;
			this.rbPrintAll.Click += new System.EventHandler(this.rbPrintAll_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(163, 43);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(19, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "to:";
			// 
			// txtPagesTo
			// 
			this.txtPagesTo.Location = new System.Drawing.Point(186, 41);
			this.txtPagesTo.Margin = new System.Windows.Forms.Padding(2);
			this.txtPagesTo.Name = "txtPagesTo";
			this.txtPagesTo.Size = new System.Drawing.Size(60, 20);
			this.txtPagesTo.TabIndex = 10;
			this.txtPagesTo.Leave += new System.EventHandler(this.txtPagesTo_Leave);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(72, 43);
			this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "from:";
			// 
			// txtPagesFrom
			// 
			this.txtPagesFrom.Location = new System.Drawing.Point(106, 41);
			this.txtPagesFrom.Margin = new System.Windows.Forms.Padding(2);
			this.txtPagesFrom.Name = "txtPagesFrom";
			this.txtPagesFrom.Size = new System.Drawing.Size(53, 20);
			this.txtPagesFrom.TabIndex = 9;
			this.txtPagesFrom.Leave += new System.EventHandler(this.txtPagesFrom_Leave);
			// 
			// grpMargins
			// 
			this.grpMargins.Controls.Add(this.label1);
			this.grpMargins.Controls.Add(this.txtMarginBottom);
			this.grpMargins.Controls.Add(this.lblTop);
			this.grpMargins.Controls.Add(this.txtMarginTop);
			this.grpMargins.Controls.Add(this.lblRight);
			this.grpMargins.Controls.Add(this.txtMarginRight);
			this.grpMargins.Controls.Add(this.lblLeft);
			this.grpMargins.Controls.Add(this.txtMarginLeft);
			this.grpMargins.Location = new System.Drawing.Point(9, 228);
			this.grpMargins.Margin = new System.Windows.Forms.Padding(2);
			this.grpMargins.Name = "grpMargins";
			this.grpMargins.Padding = new System.Windows.Forms.Padding(2);
			this.grpMargins.Size = new System.Drawing.Size(436, 47);
			this.grpMargins.TabIndex = 17;
			this.grpMargins.TabStop = false;
			this.grpMargins.Text = "Margins";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(298, 20);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Bottom:";
			// 
			// txtMarginBottom
			// 
			this.txtMarginBottom.Location = new System.Drawing.Point(344, 17);
			this.txtMarginBottom.Margin = new System.Windows.Forms.Padding(2);
			this.txtMarginBottom.Name = "txtMarginBottom";
			this.txtMarginBottom.Size = new System.Drawing.Size(47, 20);
			this.txtMarginBottom.TabIndex = 10;
			this.txtMarginBottom.Leave += new System.EventHandler(this.txtMarginBottom_Leave);
			this.txtMarginBottom.Enter += new System.EventHandler(this.txtMarginBottom_Enter);
			// 
			// lblTop
			// 
			this.lblTop.AutoSize = true;
			this.lblTop.Location = new System.Drawing.Point(210, 20);
			this.lblTop.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(29, 13);
			this.lblTop.TabIndex = 8;
			this.lblTop.Text = "Top:";
			// 
			// txtMarginTop
			// 
			this.txtMarginTop.Location = new System.Drawing.Point(240, 17);
			this.txtMarginTop.Margin = new System.Windows.Forms.Padding(2);
			this.txtMarginTop.Name = "txtMarginTop";
			this.txtMarginTop.Size = new System.Drawing.Size(47, 20);
			this.txtMarginTop.TabIndex = 9;
			this.txtMarginTop.Leave += new System.EventHandler(this.txtMarginTop_Leave);
			this.txtMarginTop.Enter += new System.EventHandler(this.txtMarginTop_Enter);
			// 
			// lblRight
			// 
			this.lblRight.AutoSize = true;
			this.lblRight.Location = new System.Drawing.Point(114, 20);
			this.lblRight.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblRight.Name = "lblRight";
			this.lblRight.Size = new System.Drawing.Size(35, 13);
			this.lblRight.TabIndex = 7;
			this.lblRight.Text = "Right:";
			// 
			// txtMarginRight
			// 
			this.txtMarginRight.Location = new System.Drawing.Point(150, 17);
			this.txtMarginRight.Margin = new System.Windows.Forms.Padding(2);
			this.txtMarginRight.Name = "txtMarginRight";
			this.txtMarginRight.Size = new System.Drawing.Size(47, 20);
			this.txtMarginRight.TabIndex = 6;
			this.txtMarginRight.Leave += new System.EventHandler(this.txtMarginRight_Leave);
			this.txtMarginRight.Enter += new System.EventHandler(this.txtMarginRight_Enter);
			// 
			// lblLeft
			// 
			this.lblLeft.AutoSize = true;
			this.lblLeft.Location = new System.Drawing.Point(25, 20);
			this.lblLeft.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(28, 13);
			this.lblLeft.TabIndex = 5;
			this.lblLeft.Text = "Left:";
			// 
			// txtMarginLeft
			// 
			this.txtMarginLeft.Location = new System.Drawing.Point(57, 17);
			this.txtMarginLeft.Margin = new System.Windows.Forms.Padding(2);
			this.txtMarginLeft.Name = "txtMarginLeft";
			this.txtMarginLeft.Size = new System.Drawing.Size(47, 20);
			this.txtMarginLeft.TabIndex = 5;
			this.txtMarginLeft.Leave += new System.EventHandler(this.txtMarginLeft_Leave);
			this.txtMarginLeft.Enter += new System.EventHandler(this.txtMarginLeft_Enter);
			// 
			// DlgPrintSetup
			// 
			this.AcceptButton = this.btnPrint;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(455, 393);
			this.Controls.Add(this.grpMargins);
			this.Controls.Add(this.grpRange);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.grpMargin);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpPaper);
			this.Controls.Add(this.grpPrint);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgPrintSetup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print";
			this.Load += new System.EventHandler(this.DlgPrintSetup_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPrintSetup_FormClosing);
			this.grpPrint.ResumeLayout(false);
			this.grpPrint.PerformLayout();
			this.grpBWColor.ResumeLayout(false);
			this.grpBWColor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCopies)).EndInit();
			this.grpPaper.ResumeLayout(false);
			this.grpPaper.PerformLayout();
			this.grpMargin.ResumeLayout(false);
			this.grpMargin.PerformLayout();
			this.grpRange.ResumeLayout(false);
			this.grpRange.PerformLayout();
			this.grpMargins.ResumeLayout(false);
			this.grpMargins.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion
		#endregion
	}
}
