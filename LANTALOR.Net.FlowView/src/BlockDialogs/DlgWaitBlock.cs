/*
 * Edits the time of a wait block. The constructor copies the block's wait expression and saves the
 * block's properties, so that edits touch only the copy until OK and Cancel can restore them. OK
 * takes 0 for "wait one scan" or else the typed number, validates the copy, and only then writes
 * its expression string back into the block.
 */
using System;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
  public partial class DlgWaitBlock : DlgBlockEditBase
  {

    readonly CWaitBlock _block;
    readonly CWaitExpression _expression;

    public DlgWaitBlock(CBlockBase block, EditDialogTab tab)
    {
      InitializeComponent();

      _block = block as CWaitBlock;
      CWaitExpression e = block.Expression as CWaitExpression;
      // Edits go to this copy; the block's own expression changes only through the expression
      // string written in BtnOK_Click.
      _expression = new CWaitExpression(e);

      uint msec = _expression.GetTime();
      _textMilliseconds.Text = string.Format("{0}", msec);

      // A stored time of 0 means "wait one scan", so the box is checked and the text is locked.
      if (msec == 0)
      {
        checkWaitOneScan.Checked = true;
        _textMilliseconds.ReadOnly = true;
      }

      // This must run before any edit so that BtnCancel_Click's RestoreProperties has a snapshot
      // to return to.
      SaveProperties(_block);
      PropertiesControl.Initialize(_block);

      _tabControl.SelectedIndex = (int)tab;
    }

    void BtnOK_Click(object sender, EventArgs e)
    {
      uint m = 0;
      // When the box is checked, TryParse is skipped and m stays 0. Ten digits such as 9999999999
      // exceed uint and fail here.
      if (!checkWaitOneScan.Checked && !uint.TryParse(_textMilliseconds.Text, out m))
      {
        MessageBox.Show("Enter a whole number of milliseconds.");
        return;
      }
      _expression.SetTime(m);

      // On failure the dialog stays open and the message comes from the block's error queue.
      if (!_expression.Validate(ValidateMode.Verify))
      {
        var f = new Common_Controls.ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
        f.ShowDialog();
      }
      else
      {
        _block.ExpressionString = _expression.GetExpressionString();
        _block.ParseExpressionString();
        _block.UpdateBlockText();

            if (PropertiesControl.HasChanges())
                _block.Description = PropertiesControl.Description;

        DialogResult = DialogResult.OK;
        Close();
      }
    }

    void BtnCancel_Click(object sender, EventArgs e)
    {
      RestoreProperties(_block);
      DialogResult = DialogResult.Cancel;
      Close();
    }

    void BtnHelp_Click(object sender, EventArgs e)
    {
    }

    void CheckWaitOneScan_CheckedChanged(object sender, EventArgs e)
    {
      _textMilliseconds.ReadOnly = checkWaitOneScan.Checked;
    }

    void TextMilliseconds_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Only digits and control keys such as Backspace get through; pasted text bypasses this,
      // which is why OK parses again.
      if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
        e.Handled = true;
    }

    void TextMilliseconds_Enter(object sender, EventArgs e)
    {
      // Clearing the box fires CheckWaitOneScan_CheckedChanged, which makes the text editable.
      checkWaitOneScan.Checked = false;
    }
  }
}
