using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
    /// <summary>
    /// Edit dialog of the block kinds that have no dialog of their own (Calc, Control, Do Loop,
    /// Enable, Freeze, Return): the expression as text, and the Properties tab. The text shows data
    /// items by tag name (the stored expression names them "$" + OID in hex); OK turns tag names
    /// back into references and parses the text into the block's expression. A text that does not
    /// parse or validate keeps the dialog open with the first error.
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

            txtExpression.Text = ToUserText(block, block.ExpressionString ?? string.Empty);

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
            string newText = ToStoredText(_block, txtExpression.Text.Trim());
            if (newText != oldText)
            {
                _block.ExpressionString = newText;
                _block.ErrorQueue.Clear();
                bool valid;
                string failure = null;
                try
                {
                    valid = _block.ParseExpressionString() && _block.Expression.Validate(ValidateMode.Verify);
                }
                catch (Exception ex)
                {
                    // The parser throws on text it cannot read (an operator without operands, an
                    // unknown name).
                    valid = false;
                    failure = ex.Message;
                }
                if (!valid)
                {
                    string message = _block.ErrorQueue.Count > 0 ? _block.ErrorQueue.Peek().ToString()
                                   : failure ?? FlowChart_Resources.Msgbox_ValidationError;
                    MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The block keeps its last good expression.
                    _block.ExpressionString = oldText;
                    try { _block.ParseExpressionString(); }
                    catch (Exception) { /* the old text was stored by the block and parsed before */ }
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        // String constants are written |~text~|; names inside them are not data items.
        private static readonly Regex StoredToken = new Regex(@"(\|~.*?~\|)|\$([0-9A-Fa-f]+)", RegexOptions.Singleline);
        private static readonly Regex UserToken = new Regex(@"(\|~.*?~\|)|(?<![$\w.])([A-Za-z_][A-Za-z0-9_]*)(?:\.(\w+))?", RegexOptions.Singleline);

        /// <summary>
        /// "$" + OID of a data item becomes its tag name (also the Decision dialog's text); a timer's
        /// or COM port's field, which the expression keeps in the OID, becomes "." + its name ("T1.Done").
        /// </summary>
        internal static string ToUserText(CBlockBase block, string stored)
        {
            var dataWorks = block.DataWorks;
            if (dataWorks == null || stored.Length == 0) return stored;
            return StoredToken.Replace(stored, m =>
            {
                if (m.Groups[1].Success) return m.Value;
                CDataItem item = dataWorks.DataItemList.Find(d => string.Equals(d.OID.HexValue, m.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
                string field = "";
                COID oid = new COID(m.Groups[2].Value, COID.OIDType.DALSALIA);
                if (item == null && k.FieldType2Text.TryGetValue(oid.Field, out string fieldName) && fieldName != "")
                {
                    item = dataWorks.DataItemList.Find(d => d.OID == oid.SetField(FieldType.None));
                    field = "." + fieldName;
                }
                return item != null && !string.IsNullOrEmpty(item.Tagname) && item.Tagname.IndexOf(' ') < 0 ? item.Tagname + field : m.Value;
            });
        }

        /// <summary>
        /// A tag name becomes "$" + the data item's OID, and a tag name with the name of one of its
        /// fields ("T1.Done") the OID with that field in it; other words stay as typed, and so does a
        /// tag name with anything else after its dot ("T1.3"), which the parser then refuses.
        /// </summary>
        internal static string ToStoredText(CBlockBase block, string user)
        {
            var dataWorks = block.DataWorks;
            if (dataWorks == null || user.Length == 0) return user;
            return UserToken.Replace(user, m =>
            {
                if (m.Groups[1].Success) return m.Value;
                string name = m.Groups[2].Value;
                CDataItem item = dataWorks.DataItemList.Find(d => d.Tagname == name)
                              ?? dataWorks.DataItemList.Find(d => string.Equals(d.Tagname, name, StringComparison.OrdinalIgnoreCase));
                if (item == null || !m.Groups[3].Success) return item != null ? "$" + item.OID.HexValue : m.Value;
                // A field's kind is the item's root type (TimerDone is 0x0303 for a Timer, 3).
                return k.Text2FieldType.TryGetValue(m.Groups[3].Value, out FieldType field) && (int)field >> 8 == (int)item.RootType
                     ? "$" + item.OID.SetField(field).HexValue : m.Value;
            });
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            RestoreProperties(_block);
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
