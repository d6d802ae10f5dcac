/*
 * Decodes a packed 32-bit error value into flowchart, block number and error code. KeyPress
 * filters what can be typed. Validating parses the text, splits its bit fields and looks the
 * flowchart up through the host. It fills the read-only boxes and enables GoTo only when both
 * steps succeed. GoTo then opens that chart at the decoded block.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using DALSALIA;
using LANTALOR.Net.FlowWorks;

namespace DALSALIA {
    public partial class DlgErrorDecoder : Form {
    private ProjectCenter _host  = null;
    private CFlowchartBase _flowchart = null;
    private int _flowchartID;
    private int _errorCode;
    private int _blockNumber;

    public DlgErrorDecoder(ProjectCenter host) {
      InitializeComponent();

      lblInvalidErrorCode.Visible = false;
      _host = host;

      btnGoTo.Enabled = false;
    }
    // End DlgErrorDecoder constructor
 
    private void txtErrorCode_Validating(object sender, CancelEventArgs e) {
      bool okay;
      uint valueUint;
       
      // A "0x" prefix means the rest is read as hex; any other text is read as decimal.
      if (txtErrorValue.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        okay = uint.TryParse(txtErrorValue.Text.Substring(2),
          System.Globalization.NumberStyles.AllowHexSpecifier, null, out valueUint);
      else
        okay = uint.TryParse(txtErrorValue.Text,
          NumberStyles.Integer, null, out valueUint);

      if (!okay) {
        ClearDialog();
        lblInvalidErrorCode.Visible = true;
        return;
      } 
      lblInvalidErrorCode.Visible = false;
 
      // Worked example: 0x00320005 has low 16 bits 5, which is below 10000, so the lookup uses 4.
      // Bits 16–19 give error code 2, and the top 12 bits give block 3.
      _flowchartID = (int)valueUint & 0xFFFF;
      if (_flowchartID < 10000)
        _flowchartID--;
      _errorCode = ((int)valueUint & 0x0F0000) >> 16;
      _blockNumber = (int)((valueUint & 0xFFF00000) >> 20);

      _flowchart = _host.FlowWorks.FCContainer.FindByOrder(_flowchartID);
      // ClearDialog empties txtFlowchart, so the not-found message has to be written after it.
      if (_flowchart == null) {
        ClearDialog();
        txtFlowchart.Text = "Flowchart not found";
        lblInvalidErrorCode.Visible = true;
      } else {
        txtFlowchart.Text = _flowchart.Name;
        txtBlockNumber.Text = string.Format("{0}", _blockNumber);
        txtErrorCode.Text = string.Format("{0}", _errorCode);
        btnGoTo.Enabled = true;
      }
    }
    // End txtErrorCode_Validating

    private void ClearDialog() {
      
      txtFlowchart.Text = "";
      txtBlockNumber.Text = "";
      txtErrorCode.Text = "";

      System.Console.Beep();

      btnGoTo.Enabled = false;
    }
    // End ClearDialog

    private void btnExit_Click(object sender, EventArgs e) {
      Close();
    }
    // End btnExit_Click

    private void btnGoTo_Click(object sender, EventArgs e) {
      // This uses the flowchart and block from the last successful validation, the only state in
      // which GoTo is enabled.
      _host.Project_OpenChart(_flowchart.OID, _blockNumber);
    }
    // End btnGoTo_Click

    private void txtErrorValue_KeyPress(object sender, KeyPressEventArgs e) {
      // Newline, tab and backspace always pass through.
      if (e.KeyChar == '\n' || e.KeyChar == '\t' || e.KeyChar == (char)8)
        return;

      string validHexChs = "0123456789abcdefABCDEF";
      // The rule depends on the current text length. The first character must be a digit. The
      // second may be a digit, or an x after a leading 0. After a 0x prefix, later characters may
      // be any hex digit; otherwise they must be digits.
      switch (txtErrorValue.Text.Length) {
        case 0:
          if (Char.IsDigit(e.KeyChar))
            return;
          break;
        case 1:
          if (Char.IsDigit(e.KeyChar))
            return;
          else if (txtErrorValue.Text[0] == '0' && (e.KeyChar == 'x' || e.KeyChar == 'X')) 
            return;
          break;
        default:
          if (txtErrorValue.Text.ToLower().StartsWith("0x")) {
            if (validHexChs.IndexOf(e.KeyChar) != -1)
              return;
          }
          else {
             if (Char.IsDigit(e.KeyChar))
              return;
          }
          break;
      }
      // Setting Handled discards every key that no case above accepted.
      e.Handled = true;
    }
 
  }
}
