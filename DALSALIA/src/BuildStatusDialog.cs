/*
 * Shows the totals of a finished build. The constructor creates the controls and then fills them
 * once from the static BuildInformation values, with both progress bars set to full. OK sets an OK
 * dialog result.
 */
using System;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace DALSALIA {
  public partial class BuildStatusDialog: Form {
    public BuildStatusDialog() {
      InitializeComponent();
      // This must run after InitializeComponent, because it writes into the controls created
      // there.
      FillStatus();
    }

    /// <summary>
    /// Shown after the build has ended, so both bars are full and the boxes give its totals.
    /// </summary>
    private void FillStatus() {
      Text = "Build Status";
      progressComponent.Value = progressComponent.Maximum;
      progressOverall.Value = progressOverall.Maximum;
      string result = BuildInformation.BuildResultText();
      // The result text gets its own line only when it is non-empty. For example, 2 errors, 0
      // warnings and an empty result give "Errors: 2\nWarnings: 0".
      richTextBox3.Text = string.Format("Errors: {0}\nWarnings: {1}", BuildInformation.ErrorCount, BuildInformation.WarningCount)
        + (result == "" ? "" : "\n" + result);
      richTextBox2.Text = string.Format("Flowcharts: {0}\nSubcharts: {1}\nData log sets: {2}",
        BuildInformation.FlowchartCount, BuildInformation.SubchartCount, BuildInformation.DataSetCount);
    }

    private void btnCancel_Click(object sender, EventArgs e) {

    }

    private void btnHelp_Click(object sender, EventArgs e) {

    }

    private void btnOK_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.OK;
    }
  }
}
