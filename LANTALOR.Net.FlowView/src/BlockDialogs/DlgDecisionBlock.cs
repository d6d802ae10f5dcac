/*
 * Edits a decision block through two tabs: the Expression tab holds the block's boolean expression
 * as text, and the Properties tab hosts a PropertiesControl bound to the same block. The
 * constructor builds a working expression from the block, fills both tabs and opens the requested
 * tab. OK stores the parsed expression on the block only if its string changed. Cancel restores
 * the saved properties, because the properties control writes edits straight into the block.
 */
using System;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    public partial class DlgDecisionBlock : DlgBlockEditBase
    {
        private readonly int _chartID = 0;
        private CDecisionBlock _block;
        private CBooleanExpression _newExpression;

        public DlgDecisionBlock(CBlockBase block, EditDialogTab tab)
        {
            InitializeComponent();

            _chartID = block.Flowchart.OID.ChartID;

            _block = block as CDecisionBlock;
            CBooleanExpression oldExpression = block.Expression as CBooleanExpression;
            // Edits go into _newExpression; the block's own Expression is replaced only in
            // BtnOK_Click.
            _newExpression = new CBooleanExpression(oldExpression);

            InitializeExpression();

            // Runs before PropertiesControl.Initialize, so the state handed to RestoreProperties
            // on Cancel comes before any write the control makes to the block.
            SaveProperties(_block);

            PropertiesControl.Initialize(_block);

            // The enum value is used directly as a page index, in the order the pages were added:
            // Expression, then Properties.
            tabControl.SelectedIndex = (int)tab;
        }

        /// <summary>The expression as text, data items named by their tag names ("= Level and not Pump").</summary>
        private void InitializeExpression()
        {
            txtExpression.Text = DlgExpressionBlock.ToUserText(_block, _newExpression.GetExpressionString());
        }

        /// <summary>
        /// Parses the text into _newExpression; text that does not parse queues its error on the block.
        /// The words are joined by single spaces, the form the expression writes back.
        /// </summary>
        private bool UpdateExpression()
        {
            // Cleared first so that the error BtnOK_Click dequeues comes from this attempt.
            _block.ErrorQueue.Clear();
            string text = string.Join(" ", App.SplitExpressionString(DlgExpressionBlock.ToStoredText(_block, txtExpression.Text)));
            try { if (_newExpression.ParseIntoExpression(text)) return true; }
            catch (ArgumentOutOfRangeException) { }     // "and" or "or" before the first operand
            return _newExpression.AddValidationError(ValidateMode.Verify, FlowWorks_Resources.BlockExpression_ParsingError, Severity.Error);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Validate runs only when parsing succeeded. Either failure leaves the dialog open and
            // shows the first queued error.
            if (!UpdateExpression() || !_newExpression.Validate(ValidateMode.Verify)) {     // Validate expression
                ShowValidationMessage messageDlg = new ShowValidationMessage(k.BlockTitle[_block.Type], _block.ErrorQueue.Dequeue());
                messageDlg.ShowDialog();
                return;
            }

            string newExpressionString = _newExpression.GetExpressionString();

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
