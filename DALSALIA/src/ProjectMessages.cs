/*
 * A user control with three tabs: a build-message grid bound to the project's BuildMessages table,
 * a cross-reference tab that hands its work to XRefGridControl, and a plain output text box. Setup
 * must run after construction, since it binds the grid, lays out its columns from _buildInfo and
 * applies the first filter. The three show flags, toggled by the buttons, are read by
 * FilterBuildGrid, which rebuilds the view's RowFilter. Double-clicking a Warning, Error or Fault
 * row stores any FlowView target in the Selected properties and then raises Action_Event so the
 * host can navigate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace DALSALIA
{
  public partial class ProjectMessages : UserControl
  {
    public event MessageActionEventHandler Action_Event;
    private CProject _project;
    private DataView _buildView;
    private bool _showErrors;
    private bool _showWarnings;
    private bool _showMessages;
    /// <summary>
    /// Keys are column positions in the bound table; each value's DisplayIndex reorders them on
    /// screen. Key 5 (Severity) goes to display slot 2, so the visible order is ID, Tool, Severity,
    /// Message, while keys 3, 4, 6 and 7 are hidden.
    /// </summary>
    private readonly Dictionary<int, BuildGridInfo> _buildInfo = new Dictionary<int, BuildGridInfo>
                                                           { { 0, new BuildGridInfo(0, "ID", true, 25)},
                                                             { 1, new BuildGridInfo(1, "Tool", true, 100) },
                                                             { 2, new BuildGridInfo(3, "Message", true, 0)},
                                                             { 3, new BuildGridInfo(4, "DocOID", false, 0) },
                                                             { 4, new BuildGridInfo(5, "ObjID", false, 0) },
                                                             { 5, new BuildGridInfo(2, "Severity", true, 50) },
                                                             { 6, new BuildGridInfo(6, "BuildGUID", false, 0) },
                                                             { 7, new BuildGridInfo(7, "Info", false, 0) } };
    /// <summary>
    /// Positions in the data-source column order, not display order; they index both _buildInfo and
    /// a row's Cells.
    /// </summary>
    private const int Index = 0;
    private const int ToolName = 1;
    private const int Message = 2;
    private const int DocOID = 3;
    private const int ElementID = 4;
    private const int Severity = 5;
    private const int BuildGUID = 6;
    private const int Info = 7;

    public XRefGridControl XRefControl
    {
      get { return XrefGridControl; }
    }
    /// <summary>
    /// Set only by a double-click on a FlowView row, just before Action_Event fires, so handlers of
    /// GoToFlowchart read them there.
    /// </summary>
    public COID SelectedDocOID { get; private set; }
    public int SelectedElementID { get; private set; }

    public enum Action
    {
      None,
      GoToFlowchart,
      GoToDataLogSet
    };

    public delegate void MessageActionEventHandler(Action action);

    private struct BuildGridInfo
    {
      public int DisplayIndex;
      public string HeaderText;
      public bool Visible;
      public int Width;

      public BuildGridInfo(int displayIndex, string headerText, bool visible, int width)
      {
        DisplayIndex = displayIndex;
        HeaderText = headerText;
        Visible = visible;
        Width = width;
      }
    }

    public ProjectMessages()
    {
      InitializeComponent();
      _buildGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Until this runs, _buildView is null and FilterBuildGrid does nothing.
    /// </summary>
    public void Setup(CProject project, bool tabsAtTop)
    {
      _project = project;
      _messagesTabControl.Alignment = tabsAtTop ? TabAlignment.Top : TabAlignment.Bottom;
      SetupBuildGrid(_project.LantalorDS);
      SetupXRefGrid(_project.LantalorDS);
    }

    public void SetTabsLocation(bool tabsAtTop)
    {
      _messagesTabControl.Alignment = tabsAtTop ? TabAlignment.Top : TabAlignment.Bottom;
    }

    private void SetupBuildGrid(LantalorDataSet lantalorDS)
    {
      // DefaultView is the table's single shared view, so the RowFilter set later also applies to
      // anything else bound to it.
      _buildView = lantalorDS.BuildMessages.DefaultView;
      _buildGrid.DataSource = _buildView;
      _buildGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

      // Expects the table to have at least eight columns, in the order that _buildInfo assumes.
      for (int i = Index; i < _buildInfo.Count; i++)
      {
        BuildGridInfo buildGridInfo = _buildInfo[i];
        _buildGrid.Columns[i].DisplayIndex = buildGridInfo.DisplayIndex;
        _buildGrid.Columns[i].HeaderText = buildGridInfo.HeaderText;
        _buildGrid.Columns[i].Visible = buildGridInfo.Visible;
        // A width below the column's minimum is taken as the minimum (as .NET does; Mono throws).
        _buildGrid.Columns[i].Width = Math.Max(buildGridInfo.Width, _buildGrid.Columns[i].MinimumWidth);
        _buildGrid.Columns[i].ReadOnly = true;
      }
      // The fixed widths of ID (25), Tool (100) and Severity (50) add up to 175. With a control
      // width of 548 and RowHeadersWidth of 51, Message gets 548 - 175 - 51 = 322, or its minimum
      // width if that is larger.
      _buildGrid.Columns[Message].Width = Math.Max(Width - 175 - _buildGrid.RowHeadersWidth, _buildGrid.Columns[Message].MinimumWidth);
      // All flags start false, so the first filter is empty and every row shows.
      FilterBuildGrid();
    }

    private void SetupXRefGrid(LantalorDataSet lantalorDS)
    {
      XrefGridControl.Setup(_project, _project.LantalorXref.CrossReference);
    }

    public void ReloadXRefGrid()
    {
      XrefGridControl.ReloadGrid();
    }

    private void ProjMessages_FireEvent(Action action)
    {
      if (Action_Event != null)
      {
        Action_Event(action);
      }
    }

    /// <summary>
    /// Matches on the column Name generated from the data column, not the HeaderText. NoType and
    /// any unlisted value show as blank and leave the cell colours as they are.
    /// </summary>
    private void BuildGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if (_buildGrid.Columns[e.ColumnIndex].Name.Equals("Severity"))
      {
        switch ((LANTALOR.Net.Utilities.Severity) e.Value)
        {
          case LANTALOR.Net.Utilities.Severity.NoType:
          default:
            e.Value = "";
            break;
          case LANTALOR.Net.Utilities.Severity.Error:
            e.Value = "Error";
            _buildGrid.Rows[e.RowIndex].Cells[ToolName].Style.BackColor = Color.Red;
            _buildGrid.Rows[e.RowIndex].Cells[Severity].Style.BackColor = Color.Red;
            break;
          case LANTALOR.Net.Utilities.Severity.Warning:
            e.Value = "Warning";
            _buildGrid.Rows[e.RowIndex].Cells[ToolName].Style.BackColor = Color.Yellow;
            _buildGrid.Rows[e.RowIndex].Cells[Severity].Style.BackColor = Color.Yellow;
            break;
          case LANTALOR.Net.Utilities.Severity.Fault:
            e.Value = "Fault";
            _buildGrid.Rows[e.RowIndex].Cells[ToolName].Style.BackColor = Color.Red;
            _buildGrid.Rows[e.RowIndex].Cells[Severity].Style.BackColor = Color.Red;
            break;
        }
      }
    }

    /// <summary>
    /// A header double-click has RowIndex -1 and is ignored.
    /// </summary>
    private void BuildGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0) return;
      DataGridViewCellCollection tmp = _buildGrid.Rows[e.RowIndex].Cells;
      (LANTALOR.Net.Utilities.Severity buildSeverity, string toolName) =
        ((LANTALOR.Net.Utilities.Severity)tmp[Severity].Value, (string)tmp[ToolName].Value);
      // Rows of any other severity raise no event at all.
      if (buildSeverity == LANTALOR.Net.Utilities.Severity.Warning || buildSeverity == LANTALOR.Net.Utilities.Severity.Error || buildSeverity == LANTALOR.Net.Utilities.Severity.Fault)
      {
        Action action = Action.None;
        switch (toolName)
        {
          case "FlowView":
            // The DocOID cell holds a string that is wrapped as a DALSALIA-type COID. The
            // ElementID cell must hold an int for this cast.
            SelectedDocOID = new COID((string) tmp[DocOID].Value, COID.OIDType.DALSALIA);
            SelectedElementID = (int) tmp[ElementID].Value;
            action = Action.GoToFlowchart;
            break;
          case "DataLog":
            action = Action.None;
            break;
        }
        // Tools other than FlowView still raise the event, but with Action.None.
        ProjMessages_FireEvent(action);
      }
    }

    private void BuildGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      //do nothing... to prevent message boxes from poping up when entering new rows.
    }

    private void ShowErrorsButton_Click(object sender, EventArgs e)
    {
      // Each toggle flips its flag, shows green while it is on, and refilters.
      _showErrors = !_showErrors;
      btnShowErrors.BackColor = _showErrors ? Color.LimeGreen : Color.Transparent;
      FilterBuildGrid();
    }

    private void ShowWarningsButton_Click(object sender, EventArgs e)
    {
      _showWarnings = !_showWarnings;
      btnShowWarnings.BackColor = _showWarnings ? Color.LimeGreen : Color.Transparent;
      FilterBuildGrid();
    }

    private void ShowMessagesButton_Click(object sender, EventArgs e)
    {
      _showMessages = !_showMessages;
      btnShowMessages.BackColor = _showMessages ? Color.LimeGreen : Color.Transparent;
      FilterBuildGrid();
    }

    /// <summary>
    /// Shows the severities whose buttons are on: errors (Error, Fault), warnings, and messages
    /// (every other severity). With no button on, every row shows.
    /// </summary>
    private void FilterBuildGrid()
    {
      if (_buildView == null) return;
      List<string> shown = new List<string>();
      if (_showErrors) shown.Add(string.Format("Severity IN ({0}, {1})", (int) LANTALOR.Net.Utilities.Severity.Error, (int) LANTALOR.Net.Utilities.Severity.Fault));
      if (_showWarnings) shown.Add(string.Format("Severity = {0}", (int) LANTALOR.Net.Utilities.Severity.Warning));
      if (_showMessages) shown.Add(string.Format("Severity NOT IN ({0}, {1}, {2})", (int) LANTALOR.Net.Utilities.Severity.Error,
        (int) LANTALOR.Net.Utilities.Severity.Warning, (int) LANTALOR.Net.Utilities.Severity.Fault));
      // Clauses are OR-ed together. With errors and warnings on, the filter becomes "Severity IN
      // (e, f) OR Severity = w". With nothing on, the string is empty, which removes the filter.
      _buildView.RowFilter = string.Join(" OR ", shown);
    }

    public void XRefDataItem(COID diOID)
    {
      // Both XRef entry points bring the XRef tab to the front after delegating.
      XrefGridControl.XRefDataItem(diOID);
      _messagesTabControl.SelectedTab = tabXRef;
    }

    public void XRefDataType(DataItemType diType)
    {
      XrefGridControl.XRefDataType(diType);
      _messagesTabControl.SelectedTab = tabXRef;
    }

    private void XRefUnusedButton_CheckedChanged(object sender, EventArgs e)
    {

    }

    private void XRefGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.RowIndex < 0) return;
      if ((string) _buildGrid.Rows[e.RowIndex].Cells[ToolName].Value == "FlowView")
      {
      }
    }

    public void ClearOutput()
    {
      _messagesTextBox.Text = "";
    }

    public void AddMessage(string message)
    {
      // Reassigning Text rewrites the whole box on each call, and each message ends with "\n".
      _messagesTextBox.Text += message + "\n";
    }

    public void FillAndDisplayUpdateLog(string logFilePath)
    {
      ClearOutput();
      StringBuilder sb = new StringBuilder();
      // Reading line by line turns any line ending into "\n". Because ClearOutput already ran, a
      // file that cannot be opened leaves the box empty and lets the exception propagate.
      using (StreamReader streamReader = new StreamReader(logFilePath))
      {
        string line;
        while ((line = streamReader.ReadLine()) != null)
          sb.Append(line + "\n");
      }
      _messagesTextBox.Text = sb.ToString();
      // Index 2 is the Output page, the third page added to the tab control.
      _messagesTabControl.SelectedIndex = 2;
    }

    private void btnShowAll_Click(object sender, EventArgs e)
    {
      // Unlike the single toggles, this always turns every filter on. Together they cover Error
      // and Fault, Warning, and all other severities.
      _showErrors = true;
      _showWarnings = true;
      _showMessages = true;
      btnShowErrors.BackColor = Color.LimeGreen;
      btnShowWarnings.BackColor = Color.LimeGreen;
      btnShowMessages.BackColor = Color.LimeGreen;
      FilterBuildGrid();
    }
  }
}
