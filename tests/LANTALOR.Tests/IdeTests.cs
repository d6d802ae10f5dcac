using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALSALIA;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using Microsoft.Win32;
using Xunit;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The Project Center (part 008) driven through its own menus, as Program.Main creates it. Modal
    /// dialogs the jobs open are answered by a timer on the UI thread; any other modal window fails
    /// the test instead of hanging it.
    /// </summary>
    public class IdeTests : IDisposable
    {
        private readonly string _root;

        public IdeTests()
        {
            // The test's own licence context skips the product configuration check, and the limits
            // a project needs are set on App.Product (DESIGN.md); product code does neither.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            ProductPreferences product = App.Product;
            foreach (var (name, value) in new[] { ("MaxNumberRows", 200), ("MaxNumberCols", 40), ("MaxBlocksPerProject", 10000),
                                                  ("MaxBlocksPerChart", 2000), ("MaxNumberFlowcharts", 256), ("BlockSeed", 1), ("BlockIncrement", 1) })
                typeof(ProductPreferences).GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(product, value);

            // No recent files and no auto-open from an earlier run.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\LantaLix\DALSALIA\ProjectCenter\RecentFiles"))
                foreach (string name in key.GetValueNames()) key.DeleteValue(name);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\LantaLix\DALSALIA\ProjectCenter"))
                key.SetValue("AutoOpenLastProj", 0);
            _root = Path.Combine(Path.GetTempPath(), "ide-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        #region Jobs

        [Fact]
        public void NewProject_Build_Save_Close_ReopenFromRecentList()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Demo");
                string projDir = Path.Combine(_root, "Demo");
                Assert.True(File.Exists(Path.Combine(projDir, "Demo.lantalor")));
                Assert.Equal("Demo", pc.Project.Title);

                string status = Build(pc);
                Assert.Contains("Errors: 0", status);
                foreach (string file in new[] { "Demo.cfg", "Demo.ini", "Demo.dld" })
                    Assert.True(File.Exists(Path.Combine(projDir, "Runtime", file)), file);

                Click(pc, "menuFileSave");
                Assert.False(pc.Project.HasChanges);

                Click(pc, "menuFileClose");
                Assert.Null(pc.Project);

                ToolStripMenuItem recent = Field<ToolStripMenuItem>(pc, "menuFile").DropDownItems.OfType<ToolStripMenuItem>()
                    .First(item => item.Available && item.Text == "&1 Demo.lantalor");
                recent.PerformClick();
                Assert.NotNull(pc.Project);
                Assert.Equal("Demo", pc.Project.Title);
            });
        }

        [Fact]
        public void XRefGrid_ListsDataItemReferences_AndGoToOpensChart()
        {
            RunUI(pc =>
            {
                NewProject(pc, "XRefDemo");
                CDataItem pump = NewDataItem(pc, DataItemType.Number, "Pump");
                string pumpRef = "$" + pump.OID.HexValue;

                // A flowchart as the editor makes one (Enable at A1, Freeze at E1) with two blocks
                // that use the data item, in a loop.
                CFlowchart chart = pc.FlowWorks.NewChart(FCKind.Standard, "Main");
                chart.Load();
                foreach (var (type, row, col, number) in new[] { (BlockType.Enable, 0, 0, 65535), (BlockType.Freeze, 0, 4, 65534) })
                {
                    CBlockBase end = chart.CreateNewBlock(type);
                    chart.AddBlock(end, true);
                    end.Row = row;
                    end.Col = col;
                    end.Number = number;
                }
                CBlockBase first = AddBlock(chart, 1, pumpRef + " = " + pumpRef + " + 1");
                CBlockBase second = AddBlock(chart, 2, pumpRef + " = " + pumpRef + " * 2");
                Connect(chart.StartBlock, first);
                Connect(first, second);
                Connect(second, first);
                chart.Save();
                chart.Unload();

                Build(pc);

                ProjectMessages messages = Field<ProjectMessages>(pc, "_projectMessagesControl");
                messages.XRefDataItem(pump.OID);
                DataGridView grid = messages.XRefControl.Controls.OfType<DataGridView>().Single();
                List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                Assert.NotEmpty(rows);
                Assert.All(rows, r => Assert.Equal("Main", r.Cells[0].Value));
                Assert.All(rows, r => Assert.Equal("Pump", r.Cells[1].Value));
                Assert.Equal(new[] { first.Number, second.Number }.Select(n => n.ToString()).OrderBy(n => n),
                             rows.Select(r => (string) r.Cells[3].Value).Distinct().OrderBy(n => n));

                // Go To: a double-click on a reference opens its chart in FlowView.
                grid.GetType().GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, rows[0].Index) });
                Application.DoEvents();
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text.Contains("Main"));
            });
        }

        [Fact]
        public void DataLogSet_MadeInPanel_IsSavedAndBuiltIntoDld()
        {
            RunUI(pc =>
            {
                NewProject(pc, "LogDemo");
                NewDataItem(pc, DataItemType.Flag, "LogReset");
                NewDataItem(pc, DataItemType.Flag, "LogTrigger");
                NewDataItem(pc, DataItemType.Number, "LogError");
                NewDataItem(pc, DataItemType.Number, "Level");

                // New ▸ Datalog Set on the toolbar (the File menu's item is disabled by the designer).
                Click(pc, "tbNewDatalogSet");
                DataLogPanel panel = Field<DataLogPanel>(pc, "ucDataLogPanel");
                Field<TextBox>(panel, "_tbDescription").Text = "Tank";
                Field<TextBox>(panel, "_tbFilename").Text = "tank.csv";
                Choose(Field<ComboBox>(panel, "_cbReset"), "LogReset");
                Choose(Field<ComboBox>(panel, "_cbError"), "LogError");
                Choose(Field<ComboBox>(panel, "_cbTrigger"), "LogTrigger");
                Choose(Field<ComboBox>(panel, "_cbNewItem"), "Level");
                PressButton(panel, "Add");

                Click(pc, "menuFileSave");
                CDataLogSet set = pc.Project.DataLogManager.LogSetList.Single();
                Assert.Equal("Tank", set.Description);
                Assert.Single(set.ItemList);

                string status = Build(pc);
                Assert.Contains("Errors: 0", status);
                byte[] dld = File.ReadAllBytes(Path.Combine(_root, "LogDemo", "Runtime", "LogDemo.dld"));
                string text = System.Text.Encoding.ASCII.GetString(dld);
                Assert.Contains("Tank", text);
                Assert.Contains("tank.csv", text);
                Assert.Contains("Level", text);
            });
        }

        [Fact]
        public void SaveAs_CopiesProjectUnderTheNewName_WithItsCrossReference()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Orig");
                WhenShown<NewProjectDialog>(dlg =>
                {
                    dlg.ProjectName = "Copy";
                    dlg.Controls.Find("tbLocation", true).Single().Text = _root;
                    PressButton(dlg, "SaveAs");
                });
                Click(pc, "menuFileSaveAs");

                string copyDir = Path.Combine(_root, "Copy");
                foreach (string ext in new[] { ".lantalor", ".xref", ".ini", ".tio" })
                {
                    Assert.True(File.Exists(Path.Combine(copyDir, "Copy" + ext)), "Copy" + ext);
                    Assert.False(File.Exists(Path.Combine(copyDir, "Orig" + ext)), "Orig" + ext);
                }
                Assert.Equal("Copy", pc.Project.Title);
                Assert.Equal("Copy", pc.Project.ProjInfo.Name);
                Assert.True(File.Exists(Path.Combine(_root, "Orig", "Orig.lantalor")));
            });
        }

        [Fact]
        public void ErrorDecoder_DecodesChartAndBlock_AndFlagsAnInvalidWord()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Decode");
                pc.FlowWorks.NewChart(FCKind.Standard, "Main");
                using (DlgErrorDecoder dlg = new DlgErrorDecoder(pc))
                {
                    dlg.Show();
                    TextBox value = Field<TextBox>(dlg, "txtErrorValue");
                    MethodInfo validate = typeof(DlgErrorDecoder).GetMethod("txtErrorCode_Validating", BindingFlags.Instance | BindingFlags.NonPublic);

                    // Bits 0-15: chart 1 (order 0), 16-19: code 1, 20-31: block 3.
                    value.Text = "0x00310001";
                    validate.Invoke(dlg, new object[] { value, new CancelEventArgs() });
                    Assert.Equal("Main", Field<TextBox>(dlg, "txtFlowchart").Text);
                    Assert.Equal("3", Field<TextBox>(dlg, "txtBlockNumber").Text);
                    Assert.Equal("1", Field<TextBox>(dlg, "txtErrorCode").Text);
                    Assert.False(Field<Label>(dlg, "lblInvalidErrorCode").Visible);

                    value.Text = "0x";
                    validate.Invoke(dlg, new object[] { value, new CancelEventArgs() });
                    Assert.True(Field<Label>(dlg, "lblInvalidErrorCode").Visible);
                    Assert.Equal("", Field<TextBox>(dlg, "txtFlowchart").Text);
                    Assert.False(Field<Button>(dlg, "btnGoTo").Enabled);
                }
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Runs a test body on its own UI thread with a shown Project Center, closes it after, and
        /// fails on any modal window left open for 10 s (a message box the job should not show).
        /// </summary>
        private static void RunUI(Action<ProjectCenter> body)
        {
            Exception failure = null;
            List<string> stray = new List<string>();
            Thread thread = new Thread(() =>
            {
                Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
                System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 1000 };
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (!seen.ContainsKey(f)) seen[f] = DateTime.Now;
                        else if (DateTime.Now - seen[f] > TimeSpan.FromSeconds(10))
                        {
                            // Mono's message box draws its text; it keeps it in msgbox_text.
                            object boxText = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
                            stray.Add(f.Text + ": " + boxText + " " + string.Join(" ", AllControls(f).Select(c => c.Text)));
                            f.Close();
                        }
                    }
                };
                watchdog.Start();
                ProjectCenter pc = null;
                try
                {
                    pc = new ProjectCenter();
                    // The runner's own arguments are on the process command line; the Project
                    // Center is started as with none.
                    typeof(ProjectCenter).GetField("_cmdLineProjectPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pc, "");
                    pc.Show();
                    Application.DoEvents();
                    body(pc);
                }
                catch (Exception exc)
                {
                    failure = exc;
                }
                finally
                {
                    if (pc != null && pc.Project != null && pc.Project.HasChanges) pc.Project.Save();
                    pc?.Close();
                    pc?.Dispose();
                    watchdog.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("UI test failed; modal windows left open: " + string.Join(" | ", stray), failure);
            Assert.True(stray.Count == 0, "Unexpected modal window: " + string.Join(" | ", stray));
        }

        /// <summary>Answers the next modal dialog of type T when it shows.</summary>
        private static void WhenShown<T>(Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dlg == null) return;
                timer.Stop();
                timer.Dispose();
                answer(dlg);
            };
            timer.Start();
        }

        /// <summary>File > New > Project, answered in the New Project dialog.</summary>
        private void NewProject(ProjectCenter pc, string name)
        {
            WhenShown<NewProjectDialog>(dlg =>
            {
                dlg.ProjectName = name;
                dlg.Controls.Find("tbLocation", true).Single().Text = _root;
                PressButton(dlg, "Create");
            });
            Click(pc, "menuFileNewProject");
            Assert.NotNull(pc.Project);
        }

        /// <summary>Project > Build Project; returns the status dialog's problems text after OK closed it.</summary>
        private static string Build(ProjectCenter pc)
        {
            string status = null;
            DialogResult result = DialogResult.None;
            WhenShown<DALSALIA.Dialogs.DlgBuildStatus>(dlg =>
            {
                status = Field<RichTextBox>(dlg, "richTextBox3", typeof(BuildStatusDialog)).Text;
                dlg.FormClosed += (s, e) => result = dlg.DialogResult;
                PressButton(dlg, "OK");
            });
            Click(pc, "menuProjectBuild");
            Assert.Equal(DialogResult.OK, result);
            return status;
        }

        private static CDataItem NewDataItem(ProjectCenter pc, DataItemType type, string tagname)
        {
            CDataItem item = pc.DataWorks.CreateNewDataItem(type);
            item.Tagname = tagname;
            pc.DataWorks.AddDataItem(item);
            return item;
        }

        private static CBlockBase AddBlock(CFlowchart chart, int row, string expression)
        {
            CBlockBase block = chart.CreateNewBlock(BlockType.Calc);
            chart.AddBlock(block, true);
            block.Row = row;
            block.Col = 1;
            block.ExpressionString = expression;
            block.ParseExpressionString();
            return block;
        }

        /// <summary>A connection with no connector line drawn for it.</summary>
        private static void Connect(CBlockBase from, CBlockBase to)
        {
            from.UpdateConnection(ConnectionType.Out, to, Anchor.BottomCenter, Anchor.None);
        }

        private static void Click(ProjectCenter pc, string menuItem)
        {
            Field<ToolStripMenuItem>(pc, menuItem).PerformClick();
            Application.DoEvents();
        }

        private static void PressButton(Control parent, string text)
        {
            AllControls(parent).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c)) yield return child;
            }
        }

        private static void Choose(ComboBox combo, string text)
        {
            object item = combo.Items.Cast<object>().FirstOrDefault(o => o.ToString() == text);
            Assert.True(item != null, text + " is not among: " + string.Join(", ", combo.Items.Cast<object>()));
            combo.SelectedItem = item;
        }

        private static T Field<T>(object owner, string name, Type declaring = null)
        {
            return (T) (declaring ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        #endregion
    }
}
