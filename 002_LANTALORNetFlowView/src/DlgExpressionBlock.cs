using System;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Edit dialog of the block kinds that have no dialog of their own (Calc, Control, Do Loop,
    /// Enable, Freeze, Return): the expression as text, and the Properties tab. OK parses the new
    /// text into the block's expression; a text that does not parse or validate keeps the dialog
    /// open with the first error.
    /// </summary>
    public class DlgExpressionBlock : DlgBlockEditBase
    {
        private readonly CBlockBase _block;
        private readonly TabControl tabControl;
        private readonly TextBox txtExpression;
        private readonly PropertiesControl PropertiesControl;

        public DlgExpressionBlock(CBlockBase block, EditDialogTab tab)
        {
            _block = block;
            Text = k.BlockTitle[block.Type];
            ClientSize = new Size(590, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            tabControl = new TabControl { Location = new Point(0, 0), Size = new Size(590, 290), Name = "tabControl" };
            var tabExpression = new TabPage("Expression") { Name = "tabExpression" };
            var tabProperties = new TabPage("Properties") { Name = "tabProperties" };
            txtExpression = new TextBox { Name = "txtExpression", Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10F) };
            PropertiesControl = new PropertiesControl { Name = "PropertiesControl", Dock = DockStyle.Fill };
            tabExpression.Controls.Add(txtExpression);
            tabProperties.Controls.Add(PropertiesControl);
            tabControl.TabPages.Add(tabExpression);
            tabControl.TabPages.Add(tabProperties);
            var btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(412, 304) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(500, 304) };
            btnOK.Click += BtnOK_Click;
            btnCancel.Click += BtnCancel_Click;
            Controls.AddRange(new Control[] { tabControl, btnOK, btnCancel });
            AcceptButton = null;
            CancelButton = btnCancel;

            txtExpression.Text = block.ExpressionString ?? string.Empty;

            // The Properties tab writes straight into the block, so its state is saved for Cancel
            // before the control is initialized.
            SaveProperties(_block);
            PropertiesControl.Initialize(_block);

            // The tab value is the page index: Expression first, then Properties.
            tabControl.SelectedIndex = (int)tab;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string oldText = _block.ExpressionString ?? string.Empty;
            string newText = txtExpression.Text.Trim();
            if (newText != oldText)
            {
                _block.ExpressionString = newText;
                _block.ErrorQueue.Clear();
                if (!_block.ParseExpressionString() || !_block.Expression.Validate(ValidateMode.Verify))
                {
                    string message = _block.ErrorQueue.Count > 0 ? _block.ErrorQueue.Peek().ToString() : FlowChart_Resources.Msgbox_ValidationError;
                    MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The block keeps its last good expression.
                    _block.ExpressionString = oldText;
                    _block.ParseExpressionString();
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            RestoreProperties(_block);
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
