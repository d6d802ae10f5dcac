/*
 * Shows a block's number and description and up to two outgoing connections, each with a
 * destination number and a wait-one-scan flag. Initialize fills the controls according to whether
 * the block has no, one or two destinations. It records what it displayed so that HasChanges can
 * compare against it. Edits are not buffered: leaving a text box or toggling a check box writes
 * straight into the block or its Connection objects. Each destination text box carries its
 * Connection in Tag, so a single Leave handler serves both.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    public partial class PropertiesControl : UserControl
    {
        /// <summary>
        /// Null until Initialize runs. The handlers below use it, so Initialize must be called
        /// before the user can edit.
        /// </summary>
        private CBlockBase _block = null;
        private string _orgDescription;
        private string _orgYesDestination;
        private string _orgNoDestination;
        private bool _orgYesOneScanWait;
        private bool _orgNoOneScanWait;

        public string Description
        {
            get { return rtbDescription.Text; }
        }

        public string YesDestination
        {
            get { return textYesBlockNumber.Text; }
        }

        public string NoDestination
        {
            get { return textNoBlockNumber.Text; }
        }

        public bool YesOneScanWait
        {
            get { return chkYesWaitOneScan.Checked; }
        }

        public bool NoOneScanWait
        {
            get { return chkNoWaitOneScan.Checked; }
        }

        /// <summary>
        /// Compares the controls with the values captured at the end of Initialize. Before
        /// Initialize the recorded strings are null while the controls' Text is an empty string, so
        /// this returns true.
        /// </summary>
        public bool HasChanges()
        {
            if (rtbDescription.Text != _orgDescription) return true;
            if (textYesBlockNumber.Text != _orgYesDestination) return true;
            if (textNoBlockNumber.Text != _orgNoDestination) return true;
            if (chkYesWaitOneScan.Checked != _orgYesOneScanWait) return true;
            if (chkNoWaitOneScan.Checked != _orgNoOneScanWait) return true;
            return false;
        }

        public PropertiesControl()
        {
            InitializeComponent();
        }

        public void Initialize(CBlockBase block)
        {
            // Assigned first because setting the check boxes below raises CheckedChanged, whose
            // handlers switch on _block and write the same value back to the connection.
            _block = block;

            txtBlockNum.Text = string.Format("{0}", block.Number);
            rtbDescription.Text = block.Description;

            // For a block matching none of the cases, both groups stay visible, with empty texts
            // and no Connection in Tag.
            switch (block) {
                case CNoDestinationBlock _:
                    gbYes.Visible = false;
                    gbNo.Visible = false;
                    break;

                // A one-destination block reuses the Yes group, relabelled, for its single out
                // connection. The Yes check box handler follows the same mapping.
                case COneDestinationBlock _:
                    gbNo.Visible = false;
                    gbYes.Text = "Destination";
                    Connection outConnection = block.Connections.OutConnection;
                    textYesBlockNumber.Tag = outConnection;
                    // Left empty when there is no destination block. A destination numbered 65534
                    // is shown as the word Exit.
                    if (outConnection.DestBlock != null)
                        textYesBlockNumber.Text = outConnection.DestBlock.Number == 65534 ?
                            "Exit" : string.Format("{0}", outConnection.DestBlock.Number);
                    chkYesWaitOneScan.Checked = outConnection.OneScanWait;
                    break;

                case CTwoDestinationBlock _:
                    Connection yesConnection = block.Connections.YesConnection;
                    textYesBlockNumber.Tag = yesConnection;
                    if (yesConnection.DestBlock != null)
                        textYesBlockNumber.Text = yesConnection.DestBlock.Number == 65534 ?
                            "Exit" : string.Format("{0}", yesConnection.DestBlock.Number);
                    chkYesWaitOneScan.Checked = yesConnection.OneScanWait;

                    Connection noConnection = block.Connections.NoConnection;
                    textNoBlockNumber.Tag = noConnection;
                    if (noConnection.DestBlock != null)
                        textNoBlockNumber.Text = noConnection.DestBlock.Number == 65534 ?
                            "Exit" : string.Format("{0}", noConnection.DestBlock.Number);
                    chkNoWaitOneScan.Checked = noConnection.OneScanWait;
                    break;
            }

            //tracking for detecting changes
            _orgDescription = rtbDescription.Text;
            // Captured after the switch so that HasChanges compares against the displayed text,
            // including "Exit" and empty destinations, rather than against the block's raw fields.
            _orgYesDestination = textYesBlockNumber.Text;
            _orgYesOneScanWait = chkYesWaitOneScan.Checked;
            _orgNoDestination = textNoBlockNumber.Text;
            _orgNoOneScanWait = chkNoWaitOneScan.Checked;
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace always passes, even when the box is full.
            if (e.KeyChar == (char)8) // backspace
                return;

            if (!(sender is TextBox textBox)) return;

            // Letters are allowed alongside digits so the word Exit can be typed; any other key is
            // swallowed.
            if (!char.IsLetterOrDigit(e.KeyChar)) {
                e.Handled = true;           // non-digit (or letter)
                return;
            }

            // With a selection, the typed character replaces it, so the length limit is not
            // applied. Otherwise a fifth character is refused with a beep: "123" accepts '4', and
            // "1234" rejects '5'. This matches the designer's MaxLength of 4.
            if (textBox.SelectedText != "") return; // replacing text
            if (textBox.Text.Length >= 4) {         // too many characters
                System.Console.Beep();
                e.Handled = true;
            }
        }

        private void DestinationBlockNumber_Leave(object sender, EventArgs e)
        {
            if (!(sender is TextBox textBox)) return;

            string text = textBox.Text;

            Connection connection = (Connection)textBox.Tag;

            // Any letter case is accepted and rewritten as "Exit". Outside a subchart the message
            // is shown and the connection is left untouched.
            if (text.ToLower() == "exit") {                 // user specified a destination of Exit
                textBox.Text = "Exit";
                if (!_block.Flowchart.IsSubchart()){
                    LantaLorMessageBox errorDlg = new LantaLorMessageBox("'Exit' is only valid inside of a subchart.",
                                    "Block Properties", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    errorDlg.ShowDialog();
                    return;
                }
                connection.DestBlock = _block.Flowchart.SecondaryBlock;
                connection.DestAnchor = LANTALOR.Net.Utilities.Anchor.BlockTop;
                return;
            }

            // An empty box disconnects the destination.
            if (text == "") {                               // user has blanked out the block number
                connection.DestAnchor = LANTALOR.Net.Utilities.Anchor.BlockTop;
                connection.DestBlock = null;
                return;
            }

            // Letters other than the word exit end here, for example "abc". The connection keeps
            // its previous destination.
            if (!int.TryParse(text, out int blockNum)) {    // not a number -- error!
                LantaLorMessageBox errorDlg = new LantaLorMessageBox("Block number must be a number between 0-999 or the word 'Exit' in a subchart.",
                                "Block Properties", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                errorDlg.ShowDialog();
                return;
            }

            // The number is looked up only within this block's own flowchart. An unknown number
            // shows a message and leaves the connection as it was.
            CBlockBase destBlock = _block.Flowchart.BlockReferenceForNumber(blockNum);

            if (destBlock == null) {                        // block not found -- error!
                LantaLorMessageBox errorDlg = new LantaLorMessageBox(string.Format("This flowchart does not contain a Block with number {0}.", blockNum),
                                "Block Properties", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                errorDlg.ShowDialog();
                return;
            }

            connection.DestAnchor = LANTALOR.Net.Utilities.Anchor.BlockTop;
            connection.DestBlock = destBlock;
        }

        private void YesWaitOneScan_CheckedChanged(object sender, EventArgs e)
        {
            // A null _block matches no case, so nothing is written before Initialize.
            switch (_block) {
                case CNoDestinationBlock _:
                    break;
                case COneDestinationBlock _:
                    Connection outConnection = _block.Connections.OutConnection;
                    outConnection.OneScanWait = chkYesWaitOneScan.Checked;
                    break;
                case CTwoDestinationBlock _:
                    Connection yesConnection = _block.Connections.YesConnection;
                    yesConnection.OneScanWait = chkYesWaitOneScan.Checked;
                    break;
            }
        }

        private void NoWaitOneScan_CheckedChanged(object sender, EventArgs e)
        {
            // Only two-destination blocks have a No connection; for the other kinds the check box
            // sits in a hidden group.
            switch (_block) {
                case CNoDestinationBlock _:
                    break;
                case COneDestinationBlock _:
                    break;
                case CTwoDestinationBlock _:
                    Connection noConnection = _block.Connections.NoConnection;
                    noConnection.OneScanWait = chkNoWaitOneScan.Checked;
                    break;
            }
        }

        private void rtbDescription_Leave(object sender, EventArgs e)
        {
            // Leave can fire before Initialize has bound a block.
            if (_block == null) return;
            _block.Description = rtbDescription.Text;
        }
    }
}
