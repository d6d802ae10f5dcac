using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.FlowView.BlockDialogs;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using Xunit;

namespace LANTALOR.Tests
{
    /// <summary>
    /// FlowView's block dialogs (part 002) on blocks of a project the product creates, under Xvfb.
    /// A modal window the dialogs open (a validation message) is closed by a timer on the UI thread
    /// and its text handed to the test.
    /// </summary>
    public class FlowViewDialogTests : IDisposable
    {
        // The MariaDB that .ci/run starts on 127.0.0.1 holds this database and user.
        private const string MariaDb = "Data Source=127.0.0.1;Port=3306;User ID=lantalor;Password=lantalor;Initial Catalog=lantalor_test;";

        private readonly string _root;
        private CProject _project;

        public FlowViewDialogTests()
        {
            // The test's own licence context skips the product configuration check; the limits a
            // project needs are set on App.Product (DESIGN.md).
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            ProductPreferences product = App.Product;
            foreach (var (name, value) in new[] { ("MaxNumberRows", 200), ("MaxNumberCols", 40), ("MaxBlocksPerProject", 10000),
                                                  ("MaxBlocksPerChart", 2000), ("MaxNumberFlowcharts", 256), ("BlockSeed", 1), ("BlockIncrement", 1) })
                typeof(ProductPreferences).GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(product, value);
            _root = Path.Combine(Path.GetTempPath(), "flowview-dialog-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            _project?.Close();
            Directory.Delete(_root, true);
        }

        #region Block dialogs

        [Theory]
        [InlineData(BlockType.Begin)]
        [InlineData(BlockType.Call)]
        [InlineData(BlockType.COM)]
        [InlineData(BlockType.Compare)]
        [InlineData(BlockType.Decision)]
        [InlineData(BlockType.Motion)]
        [InlineData(BlockType.Move)]
        [InlineData(BlockType.PID)]
        [InlineData(BlockType.RunPgm)]
        [InlineData(BlockType.SQL)]
        [InlineData(BlockType.Wait)]
        public void BlockDialog_OpensOnABlockOfItsKind_AndCancelCloses(BlockType kind)
        {
            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase block = AddBlock(chart, kind, kind == BlockType.Begin ? 0 : 1, "");
                Assert.Equal(kind, block.Type);
                using (Form dialog = OpenDialog(block, EditDialogTab.expression))
                {
                    Assert.True(dialog.Visible);
                    PressButton(dialog, "Cancel");
                    Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
                }
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void CompareDialog_OkKeepsAValidExpression_AndRefusesAnInvalidOneWithItsMessage()
        {
            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                CDataItem limit = NewDataItem(DataItemType.Number, "Limit");
                string expression = "= $" + count.OID.HexValue + " > $" + limit.OID.HexValue;
                CBlockBase valid = AddBlock(chart, BlockType.Compare, 1, expression);
                using (Form dialog = OpenDialog(valid, EditDialogTab.expression))
                {
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Assert.Equal(expression, valid.ExpressionString);

                // An empty compare: OK shows its error and the dialog stays open.
                CBlockBase empty = AddBlock(chart, BlockType.Compare, 2, "");
                using (Form dialog = OpenDialog(empty, EditDialogTab.expression))
                {
                    PressButton(dialog, "OK");
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                    Assert.True(dialog.Visible);
                }
                Assert.Equal("", empty.ExpressionString);
            });
            // The refused OK showed the block's validation message, titled with the block's name.
            Assert.Single(messages);
            Assert.StartsWith(k.BlockTitle[BlockType.Compare] + ":", messages[0]);
            Assert.Contains(string.Format(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_COMPARE_Empty, 1), messages[0]);
        }

        [Fact]
        public void DecisionDialog_OkKeepsAValidExpressionTypedWithTagNames_AndRefusesAnUnknownName()
        {
            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem run = NewDataItem(DataItemType.Flag, "Run");
                CDataItem fault = NewDataItem(DataItemType.Flag, "Fault");
                CBlockBase decision = AddBlock(chart, BlockType.Decision, 1, "");
                string expression = "= $" + run.OID.HexValue + " and not $" + fault.OID.HexValue;
                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                {
                    SetText(dialog, "txtExpression", "= Run  and not Fault");
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Assert.Equal(expression, decision.ExpressionString);

                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                {
                    Assert.Equal("= Run and not Fault", Find(dialog, "txtExpression").Text);
                    SetText(dialog, "txtExpression", "= Run or Pump");
                    PressButton(dialog, "OK");
                    Assert.True(dialog.Visible);
                }
                Assert.Equal(expression, decision.ExpressionString);
            });
            Assert.Single(messages);
            Assert.Contains(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.BlockExpression_ParsingError, messages[0]);
        }

        [Fact]
        public void Cancel_RestoresTheDescriptionAndTheDestinationThePropertiesTabChanged()
        {
            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase wait = AddBlock(chart, BlockType.Wait, 1, "");
                CBlockBase next = AddBlock(chart, BlockType.Wait, 2, "");
                wait.UpdateConnection(ConnectionType.Out, next, Anchor.BottomCenter, Anchor.BlockTop);
                wait.Description = "before";
                Connection outConnection = wait.Connections.OutConnection;

                using (Form dialog = OpenDialog(wait, EditDialogTab.properties))
                {
                    PropertiesControl properties = AllControls(dialog).OfType<PropertiesControl>().Single();
                    Field<RichTextBox>(properties, "rtbDescription").Text = "after";
                    Invoke(properties, "rtbDescription_Leave", null, EventArgs.Empty);
                    Field<CheckBox>(properties, "chkYesWaitOneScan").Checked = true;
                    TextBox destination = Field<TextBox>(properties, "textYesBlockNumber");
                    destination.Text = "";
                    Invoke(properties, "DestinationBlockNumber_Leave", destination, EventArgs.Empty);
                    // The tab writes straight into the block ...
                    Assert.Equal("after", wait.Description);
                    Assert.True(outConnection.OneScanWait);
                    Assert.Null(outConnection.DestBlock);

                    PressButton(dialog, "Cancel");
                }
                // ... and Cancel puts it back.
                Assert.Equal("before", wait.Description);
                Assert.False(outConnection.OneScanWait);
                Assert.Same(next, outConnection.DestBlock);
                Assert.Equal(Anchor.BlockTop, outConnection.DestAnchor);
            });
            Assert.Empty(messages);
        }

        #endregion

        #region Constant entry

        [Theory]
        [InlineData(DataItemType.Number, false, false, "-12", "int:-12")]
        [InlineData(DataItemType.Number, true, false, "0x1F", "int:31")]
        [InlineData(DataItemType.Number, false, false, "0x1F", null)]
        [InlineData(DataItemType.Byte, false, false, "A", "byte:65")]
        [InlineData(DataItemType.Byte, false, false, "'7'", "byte:55")]
        [InlineData(DataItemType.Byte, false, false, "AB", null)]
        [InlineData(DataItemType.Byte, true, false, "0x0d", "byte:13")]
        [InlineData(DataItemType.Byte, false, true, "^M", "byte:13")]
        [InlineData(DataItemType.Byte, false, true, "^?", "byte:127")]
        [InlineData(DataItemType.Byte, false, false, "^M", null)]
        [InlineData(DataItemType.Float, false, false, "2.5", "dbl:2.5")]
        [InlineData(DataItemType.Flag, false, false, "2", null)]
        [InlineData(DataItemType.String, false, false, "two words", "str:two words")]
        public void ConstantEntry_ParsesTypedTextIntoAConstant_OrRefusesIt(DataItemType type, bool hex, bool control, string text, string expected)
        {
            var entry = new ConstantEntry { AllowHex = hex, AllowControlCharacters = control };
            entry.Setup(type);
            CConstItemRef before = entry.ItemRef;
            var raised = new List<CItemRef>();
            entry.ConstChanged_Event += (sender, itemRef) => raised.Add(itemRef);

            entry.Controls["textValue"].Text = text;

            if (expected == null)
            {
                Assert.Same(before, entry.ItemRef);
                Assert.Empty(raised);
            }
            else
            {
                Assert.Equal(expected, entry.ItemRef.ToString());
                Assert.Equal(new CItemRef[] { entry.ItemRef }, raised);
            }
        }

        [Fact]
        public void ConstantEntry_ShowsAControlCharacterAsCaretLetter_AndTakesItBack()
        {
            var entry = new ConstantEntry { AllowControlCharacters = true };
            entry.Setup(DataItemType.Byte);
            entry.ItemRef.SetByteConstantValue(10);
            entry.UpdateValue();
            Assert.Equal("^J", entry.Text);

            entry.AllowControlCharacters = false;
            entry.UpdateValue();
            Assert.Equal("0x0a", entry.Text);
        }

        #endregion

        #region SQL block database

        [Fact]
        public void DbConnectionDialog_WritesTheConnectStringOfTheChosenProvider_AndCancelKeepsIt()
        {
            var messages = RunUI(() =>
            {
                var provider = new DbProvider("");
                using (var dialog = new DlgDbConnection(provider))
                {
                    dialog.Show();
                    Choose(Field<ComboBox>(dialog, "cbxProvider"), DbProvider.Provider2Desc[DbProvider.ProviderType.MySqlConnector]);
                    SetText(dialog, "txtDataSource", "db.plant");
                    SetText(dialog, "txtPort", "3307");
                    SetText(dialog, "txtUserID", "app");
                    SetText(dialog, "txtPassword", "secret");
                    SetText(dialog, "txtInitialCatalog", "plant");
                    PressButton(dialog, "OK");
                }
                Assert.Equal("Provider=MySqlConnector;Data Source=db.plant;Port=3307;User ID=app;Password=secret;Initial Catalog=plant;",
                             provider.GetConnectionString());

                using (var dialog = new DlgDbConnection(provider))
                {
                    dialog.Show();
                    // The provider's own values are offered again.
                    Assert.Equal("db.plant", Find(dialog, "txtDataSource").Text);
                    Choose(Field<ComboBox>(dialog, "cbxProvider"), DbProvider.Provider2Desc[DbProvider.ProviderType.ODBC]);
                    SetText(dialog, "txtDataSourceName", "PlantDSN");
                    SetText(dialog, "txtDatabase", "plant");
                    PressButton(dialog, "OK");
                }
                Assert.Equal("Provider=ODBC;DSN=PlantDSN;User ID=;Password=;Database=plant;", provider.GetConnectionString());

                using (var dialog = new DlgDbConnection(provider))
                {
                    dialog.Show();
                    Choose(Field<ComboBox>(dialog, "cbxProvider"), DbProvider.Provider2Desc[DbProvider.ProviderType.OleDbJet]);
                    PressButton(dialog, "Cancel");
                }
                Assert.Equal(DbProvider.ProviderType.ODBC, provider.Type);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void SqlDialog_ListsTheTablesOfTheMariaDbDatabase()
        {
            using (var connection = new MySqlConnector.MySqlConnection(MariaDb))
            {
                connection.Open();
                using (var command = new MySqlConnector.MySqlCommand("CREATE TABLE IF NOT EXISTS flowview_tanks (id INT PRIMARY KEY, level DOUBLE)", connection))
                    command.ExecuteNonQuery();
            }

            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase sql = AddBlock(chart, BlockType.SQL, 1, "");
                sql.AuxInfo = "Tanks\nProvider=MySqlConnector;" + MariaDb + "\n\nSingle\n";
                using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                {
                    Assert.Equal("Connected!", Find(dialog, "lblConnected").Text);
                    Assert.Contains("flowview_tanks", Field<CheckedListBox>(dialog, "chkListTables").Items.Cast<string>());
                    PressButton(dialog, "Cancel");
                }
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void SqlDialog_WithAnOleDbProvider_ReportsNotConnected()
        {
            var messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase sql = AddBlock(chart, BlockType.SQL, 1, "");
                sql.AuxInfo = "Orders\nProvider=Microsoft.Jet.OLEDB.4.0;Data Source=orders.mdb;User ID=admin;Password=;\n\nSingle\n";
                using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                {
                    Assert.Equal("Not Connected", Find(dialog, "lblConnected").Text);
                    Assert.Empty(Field<CheckedListBox>(dialog, "chkListTables").Items);
                    PressButton(dialog, "Cancel");
                }
            });
            Assert.Empty(messages);
        }

        #endregion

        #region Helpers

        private CFlowchart NewChart()
        {
            string path = Path.Combine(_root, "Plant", "Plant.lantalor");
            CProject.CreateNewProject(path, eProjFlags.None);
            _project = new CProject(path);
            Assert.True(_project.Open());
            DataItemEntry.SetDataWorksRef(_project.DataWorks);
            // The Motion dialog needs the project's motion controller.
            _project.ChangeSelectedMotionController("Generic");
            CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart);
            chart.Load();
            return chart;
        }

        private CDataItem NewDataItem(DataItemType type, string tagname)
        {
            CDataItem item = _project.DataWorks.CreateNewDataItem(type);
            item.Tagname = tagname;
            _project.DataWorks.AddDataItem(item);
            return item;
        }

        private static CBlockBase AddBlock(CFlowchart chart, BlockType type, int row, string expression)
        {
            CBlockBase block = chart.CreateNewBlock(type);
            block.Row = row;
            block.Col = 0;
            block.ExpressionString = expression;
            block.ParseExpressionString();
            return block;
        }

        /// <summary>Opens the block's dialog as the FlowView window does, but not modally.</summary>
        private static Form OpenDialog(CBlockBase block, EditDialogTab tab)
        {
            Form dialog;
            switch (block.Type)
            {
                case BlockType.Begin: dialog = new DlgBeginBlock(block, tab); break;
                case BlockType.Call: dialog = new DlgCallBlock(block, tab); break;
                case BlockType.COM: dialog = new DlgComBlock(block, tab); break;
                case BlockType.Compare: dialog = new DlgCompareBlock(block, tab); break;
                case BlockType.Decision: dialog = new DlgDecisionBlock(block, tab); break;
                case BlockType.Motion: dialog = new DlgMotionBlock(block, tab); break;
                case BlockType.Move: dialog = new DlgMoveBlock(block, tab); break;
                case BlockType.PID: dialog = new DlgPIDBlock(block, tab); break;
                case BlockType.RunPgm: dialog = new DlgRunBlock(block, tab); break;
                case BlockType.SQL: dialog = new DlgSQLBlock(block, tab); break;
                case BlockType.Wait: dialog = new DlgWaitBlock(block, tab); break;
                default: throw new ArgumentException(block.Type.ToString());
            }
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        /// <summary>
        /// Runs the body on an STA thread with a message loop. A timer closes every modal window
        /// (a message box of the product) and the texts of those windows are returned, as
        /// "title: text of its controls".
        /// </summary>
        private static List<string> RunUI(Action body)
        {
            var shown = new List<string>();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                using (var watchdog = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    watchdog.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        {
                            shown.Add(f.Text + ": " + string.Join(" ", AllControls(f).Select(c => c.Text).Where(t => t != "")));
                            f.Close();
                        }
                    };
                    watchdog.Start();
                    try { body(); }
                    catch (Exception exc) { failure = exc; }
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("UI thread: " + failure.Message, failure);
            return shown;
        }

        private static void PressButton(Control parent, string text)
        {
            AllControls(parent).OfType<Button>().First(b => b.Text == text && b.Visible).PerformClick();
            Application.DoEvents();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c)) yield return child;
            }
        }

        private static Control Find(Control parent, string name)
        {
            return AllControls(parent).First(c => c.Name == name);
        }

        private static void SetText(Control parent, string name, string text)
        {
            Find(parent, name).Text = text;
        }

        private static void Choose(ComboBox combo, string text)
        {
            combo.SelectedItem = combo.Items.Cast<object>().First(o => o.ToString() == text);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static void Invoke(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        #endregion
    }
}
