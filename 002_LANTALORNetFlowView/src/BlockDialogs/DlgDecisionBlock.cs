using System;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    public partial class DlgDecisionBlock : DlgBlockEditBase
    {
        private readonly int _chartID = 0;
        private CDecisionBlock _block;
        private CBooleanExpression _newExpression;

        /// <summary>
        /// Expression edits go to a copy, so Cancel leaves the block's expression as it was.
        /// </summary>
        public DlgDecisionBlock(CBlockBase block, EditDialogTab tab)
        {
            InitializeComponent();

            _chartID = block.Flowchart.OID.ChartID;

            _block = block as CDecisionBlock;
            CBooleanExpression oldExpression = block.Expression as CBooleanExpression;
            _newExpression = new CBooleanExpression(oldExpression);

            InitializeExpression();

            // This must run before PropertiesControl.Initialize, which writes check box values
            // into the connections. The properties page changes the block directly, and Cancel
            // restores from this snapshot.
            SaveProperties(_block);

            PropertiesControl.Initialize(_block);

            tabControl.SelectedIndex = (int)tab;
        }

        private void InitializeExpression()
        {
        }

        private void UpdateExpression()
        {
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            UpdateExpression();

            // On failure the dialog stays open and shows the first error queued on the block.
            if (!_newExpression.Validate(ValidateMode.Verify)) {     // Validate expression
                ShowValidationMessage messageDlg = new ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
                messageDlg.ShowDialog();
                return;
            }

            string newExpressionString = _newExpression.GetExpressionString();

            // The block is only updated when the expression text actually changed.
            if (_block.ExpressionString != newExpressionString) {
                _block.ExpressionString = newExpressionString;
                _block.Expression = _newExpression;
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

        private void BtnHelp_Click(object sender, EventArgs e)
        {

        }
    }
}
