/*
 * Drives the Project Center window through its menus, toolbar, explorer trees and panels, reaching
 * private controls and methods by name through reflection. It then checks the project files, build
 * output, registry options and open windows each action leaves behind. Every test body runs
 * through RunUI, which shows a new ProjectCenter, runs the body and then closes the window, saving
 * any unsaved project first. A dialog or message box that an action will open is answered by
 * calling AnswerNext or AnswerNextMessageBox before the action. Answers queued together are used
 * in the order the windows appear.
 */
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALSALIA;
using Microsoft.Win32;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The Project Center (part 008) driven through its own menus, as Program.Main creates it. Modal
    /// dialogs the menus open are answered by a timer on the UI thread; any other modal window fails
    /// the test instead of hanging it.
    /// </summary>
    public class IdeTests : TemporaryFolderTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this registry reset runs before each one.
        /// CreateSubKey opens the key or creates it. With the recent list cleared, a project a test
        /// closes becomes the File menu's first entry, which is the only one OpenRecent looks for.
        /// </summary>
        public IdeTests() : base("ide-tests")
        {
            // No recent files and no auto-open from an earlier run.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\LantaLix\DALSALIA\ProjectCenter\RecentFiles"))
                foreach (string name in key.GetValueNames()) key.DeleteValue(name);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\LantaLix\DALSALIA\ProjectCenter"))
                key.SetValue("AutoOpenLastProj", 0);
        }

        #region Main paths

        /// <summary>
        /// Covers a whole session: create Demo, build it, save, close, and reopen it from the File
        /// menu's recent list. Files and the title are checked at each step.
        /// </summary>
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
                // Build returns the status dialog's problems text, and a clean build shows
                // "Errors: 0" in it.
                Assert.Contains("Errors: 0", status);
                // Even a project without charts must produce these three runtime files.
                foreach (string file in new[] { "Demo.cfg", "Demo.ini", "Demo.dld" })
                    Assert.True(File.Exists(Path.Combine(projDir, "Runtime", file)), file);

                Click(pc, "menuFileSave");
                Assert.False(pc.Project.HasChanges);

                Click(pc, "menuFileClose");
                Assert.Null(pc.Project);

                // Reopening through the recent list proves that the close added the project to it.
                OpenRecent(pc, "Demo.lantalor");
                Assert.NotNull(pc.Project);
                Assert.Equal("Demo", pc.Project.Title);
            });
        }

        /// <summary>
        /// The cross reference of one data item lists one row per use with the chart, item and
        /// block number, and a double-click on a row opens that chart.
        /// </summary>
        [Fact]
        public void XRefGrid_ListsDataItemReferences_AndGoToOpensChart()
        {
            RunUI(pc =>
            {
                NewProject(pc, "XRefDemo");
                CDataItem pump = NewDataItem(pc.DataWorks, DataItemType.Number, "Pump");
                string pumpRef = "$" + pump.OID.HexValue;

                // Two Calc blocks each read and write Pump, so both block numbers must show up in
                // the grid.
                List<CBlockBase> blocks = SavedChart(pc, "Main", pumpRef + " = " + pumpRef + " + 1", pumpRef + " = " + pumpRef + " * 2");

                Build(pc);

                ProjectMessages messages = Field<ProjectMessages>(pc, "_projectMessagesControl");
                messages.XRefDataItem(pump.OID);
                DataGridView grid = messages.XRefControl.Controls.OfType<DataGridView>().Single();
                List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                Assert.NotEmpty(rows);
                // Column 0 holds the chart name, 1 the item name and 3 the block number as text.
                // One block can give several rows, hence the Distinct below.
                Assert.All(rows, r => Assert.Equal("Main", r.Cells[0].Value));
                Assert.All(rows, r => Assert.Equal("Pump", r.Cells[1].Value));
                // Both sides are sorted the same way as strings, so only the set of block numbers
                // is compared.
                Assert.Equal(blocks.Select(b => b.Number.ToString()).OrderBy(n => n),
                             rows.Select(r => (string) r.Cells[3].Value).Distinct().OrderBy(n => n));

                // Go To: a double-click on a reference opens its chart in FlowView.
                grid.GetType().GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, rows[0].Index) });
                // DoEvents lets the chart window appear before OpenForms is searched.
                Application.DoEvents();
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text.Contains("Main"));
            });
        }

        /// <summary>
        /// A datalog set filled in on the panel is saved with its description and one item, and the
        /// build writes the set's names into the .dld file.
        /// </summary>
        [Fact]
        public void DataLogSet_MadeInPanel_IsSavedAndBuiltIntoDld()
        {
            RunUI(pc =>
            {
                NewProject(pc, "LogDemo");
                NewDataItem(pc.DataWorks, DataItemType.Flag, "LogReset");
                NewDataItem(pc.DataWorks, DataItemType.Flag, "LogTrigger");
                NewDataItem(pc.DataWorks, DataItemType.Number, "LogError");
                NewDataItem(pc.DataWorks, DataItemType.Number, "Level");

                // New ▸ Datalog Set on the toolbar (the File menu's item is disabled by the designer).
                Click(pc, "tbNewDatalogSet");
                DataLogPanel panel = Field<DataLogPanel>(pc, "ucDataLogPanel");
                Field<TextBox>(panel, "_tbDescription").Text = "Tank";
                Field<TextBox>(panel, "_tbFilename").Text = "tank.csv";
                Choose(Field<ComboBox>(panel, "_cbReset"), "LogReset");
                Choose(Field<ComboBox>(panel, "_cbError"), "LogError");
                Choose(Field<ComboBox>(panel, "_cbTrigger"), "LogTrigger");
                Choose(Field<ComboBox>(panel, "_cbNewItem"), "Level");
                // Add puts the item chosen in _cbNewItem into the set. Reset, error and trigger
                // are chosen first, before the save.
                PressButton(panel, "Add");

                Click(pc, "menuFileSave");
                // Single fails unless the save produced exactly one log set.
                CDataLogSet set = pc.Project.DataLogManager.LogSetList.Single();
                Assert.Equal("Tank", set.Description);
                Assert.Single(set.ItemList);

                string status = Build(pc);
                Assert.Contains("Errors: 0", status);
                byte[] dld = File.ReadAllBytes(Path.Combine(_root, "LogDemo", "Runtime", "LogDemo.dld"));
                // The .dld bytes are read as ASCII and searched as text for the description, file
                // name and item name.
                string text = System.Text.Encoding.ASCII.GetString(dld);
                Assert.Contains("Tank", text);
                Assert.Contains("tank.csv", text);
                Assert.Contains("Level", text);
            });
        }

        /// <summary>
        /// Every choice the new-item combo offers must be accepted by Add. Timer and Comm items
        /// exist beside the Number item, but only Level is required to be among those offered.
        /// </summary>
        [Fact]
        public void DataLogSet_ItemList_OffersOnlyItemsTheSetCanAdd()
        {
            RunUI(pc =>
            {
                NewProject(pc, "LogKinds");
                NewDataItem(pc.DataWorks, DataItemType.Timer, "Delay");
                NewDataItem(pc.DataWorks, DataItemType.Comm, "Port");
                NewDataItem(pc.DataWorks, DataItemType.Number, "Level");

                Click(pc, "tbNewDatalogSet");
                DataLogPanel panel = Field<DataLogPanel>(pc, "ucDataLogPanel");
                ComboBox newItem = Field<ComboBox>(panel, "_cbNewItem");
                // The choices are copied first, so the loop does not enumerate the combo's items
                // while Add runs.
                foreach (object choice in newItem.Items.Cast<object>().ToList())
                {
                    newItem.SelectedItem = choice;
                    PressButton(panel, "Add");
                }

                CDataLogSet set = pc.Project.DataLogManager.LogSetList.Single();
                // Equal counts show that no offered choice was turned down.
                Assert.Equal(newItem.Items.Count, set.ItemList.Count);
                Assert.Contains(set.ItemList, item => item.ToString().EndsWith("Level"));
            });
        }

        /// <summary>
        /// Save As writes the project's files under the new name in a new folder, carries the
        /// settings over, and leaves the original project on disk.
        /// </summary>
        [Fact]
        public void SaveAs_CopiesProjectUnderTheNewName_WithItsCrossReferenceAndSettings()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Orig");
                // The scan interval is changed before Save As, so the copy can be checked for the
                // same 75.
                Field<NumericUpDown>(Field<ProjectPanel>(pc, "ucProjectPanel"), "spinScanInterval").Value = 75;
                AnswerNext<NewProjectDialog>(dlg =>
                {
                    dlg.ProjectName = "Copy";
                    dlg.Controls.Find("tbLocation", true).Single().Text = _root;
                    PressButton(dlg, "SaveAs");
                });
                Click(pc, "menuFileSaveAs");

                string copyDir = Path.Combine(_root, "Copy");
                // In the copy's folder, every file carries the new name and none keeps the old
                // one.
                foreach (string ext in new[] { ".lantalor", ".xref", ".ini", ".tio" })
                {
                    Assert.True(File.Exists(Path.Combine(copyDir, "Copy" + ext)), "Copy" + ext);
                    Assert.False(File.Exists(Path.Combine(copyDir, "Orig" + ext)), "Orig" + ext);
                }
                Assert.Equal("Copy", pc.Project.Title);
                Assert.Equal("Copy", pc.Project.ProjInfo.Name);
                Assert.Equal("Copy.lantalor", pc.Project.FileName);
                Assert.Equal(75, pc.Project.ScanInterval);
                // The original project file stays where it was.
                Assert.True(File.Exists(Path.Combine(_root, "Orig", "Orig.lantalor")));
            });
        }

        /// <summary>
        /// The error decoder splits a runtime error word into chart, block and code. A word with no
        /// digits is flagged and clears the fields.
        /// </summary>
        [Fact]
        public void ErrorDecoder_DecodesChartAndBlock_AndFlagsAnInvalidWord()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Decode");
                pc.FlowWorks.NewChart(FCKind.Standard, "Main");
                // The dialog is created directly and shown modeless, so no answer needs to be
                // queued. The using block disposes it.
                using (DlgErrorDecoder dlg = new DlgErrorDecoder(pc))
                {
                    dlg.Show();
                    TextBox value = Field<TextBox>(dlg, "txtErrorValue");
                    // The Validating handler is private and no focus change happens here, so it is
                    // invoked by name.
                    MethodInfo validate = typeof(DlgErrorDecoder).GetMethod("txtErrorCode_Validating", BindingFlags.Instance | BindingFlags.NonPublic);

                    // Bits 0-15: chart 1 (order 0), 16-19: code 1, 20-31: block 3.
                    value.Text = "0x00310001";
                    validate.Invoke(dlg, new object[] { value, new CancelEventArgs() });
                    // The one chart in the project, Main, is the chart the word points to.
                    Assert.Equal("Main", Field<TextBox>(dlg, "txtFlowchart").Text);
                    Assert.Equal("3", Field<TextBox>(dlg, "txtBlockNumber").Text);
                    Assert.Equal("1", Field<TextBox>(dlg, "txtErrorCode").Text);
                    Assert.False(Field<Label>(dlg, "lblInvalidErrorCode").Visible);

                    // "0x" alone has no digits, so it is rejected.
                    value.Text = "0x";
                    validate.Invoke(dlg, new object[] { value, new CancelEventArgs() });
                    Assert.True(Field<Label>(dlg, "lblInvalidErrorCode").Visible);
                    Assert.Equal("", Field<TextBox>(dlg, "txtFlowchart").Text);
                    Assert.False(Field<Button>(dlg, "btnGoTo").Enabled);
                }
            });
        }

        /// <summary>
        /// Panel edits to name, description, scan interval, target and simulated I/O survive a
        /// save, close and reopen. A project opened later resets the target combo.
        /// </summary>
        [Fact]
        public void ProjectPanel_EditsAreSaved_AndEachProjectShowsItsOwn()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Panel");
                ProjectPanel panel = Field<ProjectPanel>(pc, "ucProjectPanel");
                TextBox name = Field<TextBox>(panel, "tbProjectName");
                // The name box gets focus and the message queue is pumped before its text changes,
                // as when a user types into it.
                name.Focus();
                Application.DoEvents();
                name.Text = "Line 2";
                PressButton(panel, "Rename");
                Field<TextBox>(panel, "tbDescription").Text = "Bottling";
                Field<NumericUpDown>(panel, "spinScanInterval").Value = 120;
                ComboBox target = Field<ComboBox>(panel, "cbTarget");
                // The check after reopening expects the combo's order to follow
                // CRuntimeTarget.SupportedTargets.
                target.SelectedIndex = 1;
                Field<RadioButton>(panel, "rbSimulatedIO").Checked = true;
                Click(pc, "menuFileSave");
                Click(pc, "menuFileClose");

                OpenRecent(pc, "Panel.lantalor");
                Assert.Equal("Line 2", pc.Project.Title);
                Assert.Equal("Bottling", pc.Project.Description);
                Assert.Equal(120, pc.Project.ScanInterval);
                Assert.Equal(CRuntimeTarget.SupportedTargets[1], pc.Project.RuntimeTarget);
                Assert.True(pc.Project.Settings.Simulation);
                // The saved scan interval must also reach the runtime cfg, written as MaxScan.
                Assert.Contains("MaxScan=120", File.ReadAllText(Path.Combine(_root, "Panel", "Runtime", "Panel.cfg")));

                // The next project shows its own target, not the one last chosen.
                NewProject(pc, "Other");
                // target is the same combo control as before, so index 0 shows that the panel
                // reloaded the target for the new project.
                Assert.Equal(0, target.SelectedIndex);
            });
        }

        /// <summary>
        /// Duplicate, rename and delete, run from the explorer and the flowchart panel, and a new
        /// chart whose window closes unsaved.
        /// </summary>
        [Fact]
        public void Flowcharts_DuplicateRenameDelete_FromExplorerAndPanel()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Charts");
                // FlowView opens the new chart with its start and end blocks, not yet saved.
                Click(pc, "menuFileNewFlowchart");
                // The first new chart of a project takes the name chart1.
                SelectChart(pc, "chart1");
                AnswerNext<DALSALIA.Dialogs.DlgGetChartName>(dlg =>
                {
                    dlg.Controls.OfType<TextBox>().Single().Text = "Copy";
                    PressButton(dlg, "OK");
                });
                ChartMenu(pc, "Duplicate...");
                // The copy holds only the start and end blocks, since those are all the source
                // chart has.
                Assert.Equal(2, pc.FlowWorks.FindFlowchart("Copy").BlockCount);

                FlowchartPanel panel = Field<FlowchartPanel>(pc, "ucFlowchartPanel");
                TextBox name = Field<TextBox>(panel, "tbFlowchartName");
                SelectChart(pc, "chart1");
                name.Focus();
                Application.DoEvents();
                name.Text = "Pumps";
                AnswerNextMessageBox("Yes");    // save the project before the rename
                PressButton(panel, "Rename");
                Assert.NotNull(pc.FlowWorks.FindFlowchart("Pumps"));

                SelectChart(pc, "Copy");
                AnswerNextMessageBox("Yes");
                ChartMenu(pc, "Delete");
                Assert.Null(pc.FlowWorks.FindFlowchart("Copy"));
                // After the delete, the panel no longer shows any chart name.
                Assert.Equal("", name.Text);
                // The cleared panel offers no move, though the deleted chart could move up.
                Assert.False(Field<Button>(panel, "btnMoveUp").Enabled);
                Assert.False(Field<Button>(panel, "btnMoveDown").Enabled);

                // A new chart closed in FlowView without saving leaves the project and its tree.
                Click(pc, "menuFileNewSubchart");
                // The chart just created is the last one in the list. Its name is also the title
                // of its FlowView window.
                string dropped = pc.FlowWorks.FCContainer.FCList.Last().Name;
                AnswerNextMessageBox("No");
                // Closing that window raises the save prompt queued above, and it is answered No.
                Application.OpenForms.Cast<Form>().Single(f => f.Text == dropped).Close();
                Assert.Null(pc.FlowWorks.FindFlowchart(dropped));
                // Only Pumps remains, across all group nodes of the tree.
                Assert.Equal(new[] { "Pumps" }, ChartNodes(pc).Select(n => ((CFlowchartBase) n.Tag).Name));
            });
        }

        /// <summary>
        /// Build All recompiles an unchanged chart and clears the BuildAll flag. The explorer's
        /// Build recompiles only the chart selected.
        /// </summary>
        [Fact]
        public void RebuildAll_AndBuildFromExplorer_CompileAnUnchangedChart_TheLatterThatChartOnly()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Rebuild");
                CDataItem count = NewDataItem(pc.DataWorks, DataItemType.Number, "Count");
                SavedChart(pc, "Main", "$" + count.OID.HexValue + " = $" + count.OID.HexValue + " + 1");
                SavedChart(pc, "Other", "$" + count.OID.HexValue + " = 0");
                Build(pc);
                string cpl = Path.Combine(_root, "Rebuild", "Runtime", "Main.cpl");
                string otherCpl = Path.Combine(_root, "Rebuild", "Runtime", "Other.cpl");
                DateTime built = File.GetLastWriteTimeUtc(cpl);

                // The pause of more than a second makes any rewrite get a later write time, even
                // where the file system keeps coarse times.
                Thread.Sleep(1100);
                Build(pc, "menuProjectBuildAll");
                DateTime rebuilt = File.GetLastWriteTimeUtc(cpl);
                Assert.True(rebuilt > built);
                Assert.False(pc.Project.Settings.HasFlag(eProjFlags.BuildAll));
                // The other chart's write time is recorded after Build All, so the explorer build
                // can be shown to leave it alone.
                DateTime otherRebuilt = File.GetLastWriteTimeUtc(otherCpl);

                // The explorer's Build compiles the chart selected, and that chart only.
                Thread.Sleep(1100);
                SelectChart(pc, "Main");
                ChartMenu(pc, "Build");
                Assert.True(File.GetLastWriteTimeUtc(cpl) > rebuilt);
                Assert.Equal(otherRebuilt, File.GetLastWriteTimeUtc(otherCpl));
            });
        }

        /// <summary>
        /// A chart whose Calc block has an unconnected exit must report the same errors from an
        /// explorer build as from a project build.
        /// </summary>
        [Fact]
        public void BuildFromExplorer_OfAChartWithAnOpenExit_ReportsTheErrorsOfTheProjectBuild()
        {
            RunUI(pc =>
            {
                NewProject(pc, "OpenExit");
                // FlowView opens the new chart with its start and end blocks; a Calc block joins
                // it with its exit left unconnected, and the chart is saved.
                Click(pc, "menuFileNewFlowchart");
                CFlowchart chart = pc.FlowWorks.FindFlowchart("chart1");
                // The block gets no expression and no connections, which leaves its exit open.
                AddBlock(chart, BlockType.Calc, 1, 0);
                chart.Save();
                SelectChart(pc, "chart1");
                ChartMenu(pc, "Build");
                List<string> chartErrors = BuildErrors(pc);

                Build(pc);
                Assert.NotEmpty(chartErrors);
                // Both lists must match in content and in order, once the project build has
                // replaced the Build tab's messages.
                Assert.Equal(BuildErrors(pc), chartErrors);
            });
        }

        /// <summary>
        /// Run starts the runtime executable with the project's cfg, and the process stays alive.
        /// </summary>
        [Fact]
        public void Run_StartsTheRuntimeWithTheProjectsCfg()
        {
            // The runtime (its stand-in) is installed beside the program, here the test runner;
            // the library it needs is there already.
            File.Copy(Path.Combine(Application.StartupPath, "..", "bin", "lantalor10rt.exe"), Path.Combine(Application.StartupPath, "lantalor10rt.exe"), true);
            RunUI(pc =>
            {
                NewProject(pc, "RunDemo");
                Build(pc);
                Click(pc, "menuProjectRun");
                System.Diagnostics.Process runtime = null;
                // Processes are polled up to 100 times, 100 ms apart, for about 10 seconds. A
                // match needs a command line naming both the runtime and RunDemo.cfg.
                for (int i = 0; i < 100 && runtime == null; i++, Thread.Sleep(100))
                    runtime = System.Diagnostics.Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains("lantalor10rt.exe") && CommandLine(p).Contains("RunDemo.cfg"));
                Assert.NotNull(runtime);
                try
                {
                    // After a second the process must still be running. The finally block kills it
                    // whatever the assertion decides.
                    Thread.Sleep(1000);
                    Assert.False(runtime.HasExited);
                }
                finally
                {
                    runtime.Kill();
                }
            });
        }

        /// <summary>
        /// Counters turned on in Project Settings add a Counter type to the explorer. Once a
        /// counter exists, the dialog will not let them be turned off.
        /// </summary>
        [Fact]
        public void ProjectSettings_KeepCountersOn_WhileTheProjectHasCounters()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Settings");
                AnswerNext<DALSALIA.Dialogs.ProjectSettingsDialog>(dlg =>
                {
                    dlg.Controls.OfType<CheckBox>().Single(c => c.Text == "Enable counters").Checked = true;
                    PressButton(dlg, "OK");
                });
                Click(pc, "menuProjectSettings");
                Assert.True(pc.Project.Settings.CountersEnabled);
                // The Data Items tree gains a Counter node once counters are on.
                Assert.Contains(ExplorerTree(pc, "DataItemTree").Nodes.Cast<TreeNode>(), n => n.Text == "Counter");

                NewDataItem(pc.DataWorks, DataItemType.Counter, "Parts");
                // The starting value is true, so the test also fails if the dialog never opens.
                bool canTurnOff = true;
                AnswerNext<DALSALIA.Dialogs.ProjectSettingsDialog>(dlg =>
                {
                    canTurnOff = dlg.Controls.OfType<CheckBox>().Single(c => c.Text == "Enable counters").Enabled;
                    PressButton(dlg, "Cancel");
                });
                Click(pc, "menuProjectSettings");
                Assert.False(canTurnOff);
            });
        }

        /// <summary>
        /// Selecting a type in the Data Items tree lists only that type's items. Cross Reference
        /// from the panel or the explorer fills the shared grid.
        /// </summary>
        [Fact]
        public void DataItemPanel_ListsTheItemsOfAType_AndTheirCrossReference()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Items");
                CDataItem level = NewDataItem(pc.DataWorks, DataItemType.Number, "Level");
                NewDataItem(pc.DataWorks, DataItemType.Flag, "Pump");
                SavedChart(pc, "Main", "$" + level.OID.HexValue + " = $" + level.OID.HexValue + " + 1");
                Build(pc);

                // The Data Items button switches the explorer to its data item tree.
                PressButton(Field<ProjectExplorer>(pc, "_projectExplorer"), "Data Items");
                TreeView types = ExplorerTree(pc, "DataItemTree");
                types.SelectedNode = types.Nodes.Cast<TreeNode>().Single(n => n.Text == "Number");
                Application.DoEvents();
                DataItemPanel panel = Field<DataItemPanel>(pc, "ucDataItemPanel");
                // Pump is a Flag, so only Level is listed under Number.
                Assert.Equal(new object[] { "Level" }, Field<DataGridView>(panel, "_grid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                PressButton(panel, "Cross Reference");
                DataGridView xref = Field<ProjectMessages>(pc, "_projectMessagesControl").XRefControl.Controls.OfType<DataGridView>().Single();
                Assert.NotEmpty(xref.Rows);
                // Column 1 holds the item name. For the whole-type reference below, column 2 holds
                // the type name.
                Assert.All(xref.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Level", r.Cells[1].Value));

                // The cross reference of the whole type, from the explorer.
                types.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Cross Reference").PerformClick();
                Assert.NotEmpty(xref.Rows);
                Assert.All(xref.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Number", r.Cells[2].Value));
            });
        }

        /// <summary>
        /// Regenerating the cross reference while a chart is open in FlowView fills the grid again,
        /// and a double-click brings that open chart forward.
        /// </summary>
        [Fact]
        public void CrossReference_RegeneratedWhileAChartIsOpen_ReloadsTheGrid_AndGoToOpensThatChart()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Regen");
                CDataItem level = NewDataItem(pc.DataWorks, DataItemType.Number, "Level");
                // A new chart, open in FlowView, with a block that writes the item, saved.
                Click(pc, "menuFileNewFlowchart");
                // The chart just created by the menu is the last one in the list.
                CFlowchart chart = (CFlowchart) pc.FlowWorks.FCContainer.FCList.Last();
                Connect(chart.StartBlock, AddBlock(chart, BlockType.Calc, 1, 0, "$" + level.OID.HexValue + " = 1"));
                chart.Save();

                // Regenerate rebuilds the cross reference before Close dismisses the dialog.
                AnswerNext<DALSALIA.Dialogs.DlgXRef>(dlg =>
                {
                    PressButton(dlg, "Regenerate");
                    PressButton(dlg, "Close");
                });
                Click(pc, "menuProjectXRef");
                DataGridView grid = Field<ProjectMessages>(pc, "_projectMessagesControl").XRefControl.Controls.OfType<DataGridView>().Single();
                Assert.NotEmpty(grid.Rows);

                // Go To: a double-click on the reference brings the open chart forward.
                grid.GetType().GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Application.DoEvents();
                // The window title has to equal the chart name exactly.
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text == chart.Name);
            });
        }

        /// <summary>
        /// A chart created but never saved is dropped when the project closes with No for the
        /// chart, and it is gone after reopening.
        /// </summary>
        [Fact]
        public void NewChart_DiscardedWhenTheProjectCloses_LeavesTheProject()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Discard");
                // File > New > Standard Chart, then File > Close: No to the chart, Yes to the project.
                Click(pc, "menuFileNewFlowchart");
                string dropped = pc.FlowWorks.FCContainer.FCList.Last().Name;
                AnswerNextMessageBox("No");
                AnswerNextMessageBox("Yes");
                Click(pc, "menuFileClose");
                Assert.Null(pc.Project);

                OpenRecent(pc, "Discard.lantalor");
                Assert.Null(pc.FlowWorks.FindFlowchart(dropped));
            });
        }

        /// <summary>
        /// File &gt; Close still closes the project when the tree selection is a group node rather
        /// than a chart.
        /// </summary>
        [Fact]
        public void Close_WithAGroupNodeSelected_ClosesTheProject()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Groups");
                NewChartThroughFlowView(pc.Project, FCKind.Standard, "Main");
                SelectChart(pc, "Main");
                TreeView tree = ExplorerTree(pc, "FlowchartTree");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Subcharts");
                Application.DoEvents();
                Click(pc, "menuFileSave");
                Click(pc, "menuFileClose");
                Assert.Null(pc.Project);
            });
        }

        /// <summary>
        /// Declining the save before a rename keeps the old name. On a group node Rename is
        /// disabled, and pressing it anyway must not rename Main.
        /// </summary>
        [Fact]
        public void Rename_DeclinedThenAGroupNode_LeavesRenameOff()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Declined");
                NewChartThroughFlowView(pc.Project, FCKind.Standard, "Main");
                FlowchartPanel panel = Field<FlowchartPanel>(pc, "ucFlowchartPanel");
                TextBox name = Field<TextBox>(panel, "tbFlowchartName");
                SelectChart(pc, "Main");
                name.Focus();
                Application.DoEvents();
                name.Text = "Blender";
                AnswerNextMessageBox("No");    // do not save the project before the rename
                PressButton(panel, "Rename");
                // The name box goes back to the chart's current name.
                Assert.Equal("Main", name.Text);

                TreeView tree = ExplorerTree(pc, "FlowchartTree");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Standard");
                Application.DoEvents();
                // With a group node selected, the panel has no chart to rename.
                Assert.False(Field<Button>(panel, "btnRename").Enabled);
                name.Text = "xyz";
                PressButton(panel, "Rename");
                Assert.NotNull(pc.FlowWorks.FindFlowchart("Main"));
            });
        }

        /// <summary>
        /// Opening an old .pdb that cannot be read must show one error box and log the error, with
        /// no project left open and no .lantalor file written. This holds on both attempts.
        /// </summary>
        [Fact]
        public void Upgrade_ThatFails_ReportsItEachTime_AndLeavesNoProject()
        {
            // A .pdb that is no Access file: its upgrade fails reading it.
            string dir = Path.Combine(_root, "Old");
            Directory.CreateDirectory(dir);
            string pdb = Path.Combine(dir, "Old.pdb");
            File.WriteAllText(pdb, "not an 8.x project");
            string log = Path.Combine(dir, "LANTALOR10Upgrade.log");
            RunUI(pc =>
            {
                // Two attempts in one session show that the failure is reported again, not only
                // the first time.
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    int reported = 0;
                    AnswerNext<DALSALIA.Dialogs.DlgUpgrade>(dlg => PressButton(dlg, "OK"));
                    // Any form whose type is named MessageBoxForm counts as the report. Each one
                    // is counted and then closed with OK.
                    AnswerNext<Form>(box => { reported++; PressButton(box, "OK"); }, form => form.GetType().Name == "MessageBoxForm");

                    // OpenProject is private, so it is invoked by name and returns whether a
                    // project was opened.
                    Assert.False((bool) Invoke(pc, "OpenProject", pdb));

                    Assert.Equal(1, reported);
                    Assert.Contains("Error reading Old.pdb file", File.ReadAllText(log));
                    Assert.Null(pc.Project);
                    Assert.False(File.Exists(Path.ChangeExtension(pdb, ".lantalor")));
                }
            });
        }

        /// <summary>
        /// The message tabs option switches the tab alignment when OK is pressed, and it is stored
        /// for the next start.
        /// </summary>
        [Fact]
        public void Options_MessageTabsAtTop_AppliedOnOk_AndKeptForTheNextStart()
        {
            const string options = @"Software\LantaLix\DALSALIA\ProjectCenter\ProjectCenter\Options";
            // The option is reset to 0 before the test, and again in the finally block, so the
            // tabs start at the bottom and no later test inherits the top setting.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(options))
                key.SetValue("MessageTabsAtTop", 0);
            try
            {
                RunUI(pc =>
                {
                    NewProject(pc, "Tabs");
                    Assert.Equal(TabAlignment.Bottom, MessageTabs(pc).Alignment);
                    AnswerNext<DlgOptions>(dlg =>
                    {
                        Field<CheckBox>(dlg, "chkTabsAtTop").Checked = true;
                        PressButton(dlg, "OK");
                    });
                    Click(pc, "menuToolsOptions");
                    Assert.Equal(TabAlignment.Top, MessageTabs(pc).Alignment);
                });
                // The next start shows the project opened with the tabs at the top.
                RunUI(pc =>
                {
                    OpenRecent(pc, "Tabs.lantalor");
                    Assert.Equal(TabAlignment.Top, MessageTabs(pc).Alignment);
                });
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(options))
                    key.SetValue("MessageTabsAtTop", 0);
            }
        }

        /// <summary>
        /// The explorer's Documents view lists the files in the project's documents folder by name,
        /// and the panel shows the file selected.
        /// </summary>
        [Fact]
        public void DocumentsPanel_ListsTheProjectsDocuments_AndShowsTheOneSelected()
        {
            RunUI(pc =>
            {
                NewProject(pc, "Docs");
                // The folder name comes from the project resources. The files are written straight
                // into it, outside the program.
                string documents = Path.Combine(_root, "Docs", LANTALOR.Net.Utilities.Resources.Project_Resources.Directory_Documents);
                File.WriteAllText(Path.Combine(documents, "wiring.txt"), "L1 L2 L3");
                File.WriteAllText(Path.Combine(documents, "manual.txt"), "Start");
                // Closing and reopening makes the tree pick up the files written after the project
                // was created.
                Click(pc, "menuFileClose");
                OpenRecent(pc, "Docs.lantalor");

                PressButton(Field<ProjectExplorer>(pc, "_projectExplorer"), "Documents");
                TreeView tree = ExplorerTree(pc, "DocumentTree");
                // The files are listed in name order, so wiring.txt is the second node.
                Assert.Equal(new[] { "manual.txt", "wiring.txt" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                tree.SelectedNode = tree.Nodes[1];
                Application.DoEvents();
                Assert.Equal("wiring.txt", Field<Label>(Field<DocumentPanel>(pc, "ucDocsPanel"), "_lblName").Text);
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Runs a test body on its own UI thread with a shown Project Center, as Program.Main shows
        /// it, and closes it after; fails on any modal window the test does not answer (a message
        /// box the test does not expect).
        /// </summary>
        private static void RunUI(Action<ProjectCenter> body)
        {
            // The shared runner returns a description of each modal window no queued answer
            // handled. An empty list means none appeared.
            List<string> stray = TestSupport.RunUI(() =>
            {
                ProjectCenter pc = new ProjectCenter();
                try
                {
                    // The runner's own arguments are on the process command line; the Project
                    // Center is started as with none.
                    typeof(ProjectCenter).GetField("_cmdLineProjectPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pc, "");
                    pc.Show();
                    Application.DoEvents();
                    body(pc);
                }
                finally
                {
                    // Unsaved changes are saved first, so the close runs with nothing left to
                    // save.
                    if (pc.Project != null && pc.Project.HasChanges) pc.Project.Save();
                    pc.Close();
                    pc.Dispose();
                }
            });
            Assert.True(stray.Count == 0, "Unexpected modal window: " + string.Join(" | ", stray));
        }

        /// <summary>File > New > Project, answered in the New Project dialog.</summary>
        private void NewProject(ProjectCenter pc, string name)
        {
            AnswerNext<NewProjectDialog>(dlg =>
            {
                dlg.ProjectName = name;
                dlg.Controls.Find("tbLocation", true).Single().Text = _root;
                PressButton(dlg, "Create");
            });
            Click(pc, "menuFileNewProject");
            Assert.NotNull(pc.Project);
        }

        /// <summary>Project > Build Project (or another build item); returns the status dialog's problems text after OK closed it.</summary>
        private static string Build(ProjectCenter pc, string menuItem = "menuProjectBuild")
        {
            string status = null;
            DialogResult result = DialogResult.None;
            // The problems text sits in a RichTextBox declared on BuildStatusDialog, so the field
            // is looked up on that type.
            AnswerNext<DALSALIA.Dialogs.DlgBuildStatus>(dlg =>
            {
                status = Field<RichTextBox>(dlg, "richTextBox3", typeof(BuildStatusDialog)).Text;
                // The result is recorded when the form closes, after PressButton has taken effect.
                dlg.FormClosed += (s, e) => result = dlg.DialogResult;
                PressButton(dlg, "OK");
            });
            Click(pc, menuItem);
            // OK confirms that the queued answer ran and closed the dialog. A None would mean it
            // never appeared.
            Assert.Equal(DialogResult.OK, result);
            return status;
        }

        /// <summary>The errors listed on the Build tab, without their indent.</summary>
        private static List<string> BuildErrors(ProjectCenter pc)
        {
            // BuildMessages stores severity as an int, hence the cast. Trim removes the indent the
            // Build tab adds.
            return pc.Project.LantalorDS.BuildMessages.Where(m => m.Severity == (int) Severity.Error).Select(m => m.Message.Trim()).ToList();
        }

        /// <summary>File > (recent file), from the File menu's list.</summary>
        private static void OpenRecent(ProjectCenter pc, string file)
        {
            // Only the first recent entry, "&1 " plus the file name, is matched, and entries that
            // are not Available are skipped. First throws if it is missing.
            Field<ToolStripMenuItem>(pc, "menuFile").DropDownItems.OfType<ToolStripMenuItem>()
                .First(item => item.Available && item.Text == "&1 " + file).PerformClick();
        }

        /// <summary>
        /// A saved flowchart as the editor makes one (Enable at A1, Freeze at E1) with a Calc block
        /// per expression below it, in a loop; returns the Calc blocks.
        /// </summary>
        private static List<CBlockBase> SavedChart(ProjectCenter pc, string name, params string[] expressions)
        {
            // Each expression becomes one Calc block, placed at i + 1.
            CFlowchart chart = NewChartThroughFlowView(pc.Project, FCKind.Standard, name);
            List<CBlockBase> blocks = expressions.Select((expression, i) => AddBlock(chart, BlockType.Calc, i + 1, 1, expression)).ToList();
            // Connections with no connector line drawn for them.
            Connect(chart.StartBlock, blocks[0], Anchor.None);
            // The modulo links the last block back to the first. With two blocks this gives 0 to 1
            // and 1 to 0, and a single block links to itself. An empty expression list fails at
            // blocks[0].
            for (int i = 0; i < blocks.Count; i++)
                Connect(blocks[i], blocks[(i + 1) % blocks.Count], Anchor.None);
            chart.Save();
            chart.Unload();
            return blocks;
        }

        private static void Click(ProjectCenter pc, string menuItem)
        {
            Field<ToolStripMenuItem>(pc, menuItem).PerformClick();
            // DoEvents processes the messages the click posted before the test goes on.
            Application.DoEvents();
        }

        private static TreeView ExplorerTree(ProjectCenter pc, string name)
        {
            // The explorer's nested controls are searched, and Single requires exactly one tree
            // with that name.
            return AllControls(Field<ProjectExplorer>(pc, "_projectExplorer")).OfType<TreeView>().Single(t => t.Name == name);
        }

        private static IEnumerable<TreeNode> ChartNodes(ProjectCenter pc)
        {
            // The top-level nodes are the group nodes, and their children are the chart nodes.
            // Each child's Tag holds its CFlowchartBase.
            return ExplorerTree(pc, "FlowchartTree").Nodes.Cast<TreeNode>().SelectMany(group => group.Nodes.Cast<TreeNode>());
        }

        private static void SelectChart(ProjectCenter pc, string name)
        {
            // First throws if no chart node has the name.
            ExplorerTree(pc, "FlowchartTree").SelectedNode = ChartNodes(pc).First(n => ((CFlowchartBase) n.Tag).Name == name);
            Application.DoEvents();
        }

        /// <summary>An item of the explorer's flowchart menu, for the selected chart.</summary>
        private static void ChartMenu(ProjectCenter pc, string item)
        {
            // Single requires exactly one menu item with that text. The action applies to the
            // chart SelectChart chose.
            ExplorerTree(pc, "FlowchartTree").ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            Application.DoEvents();
        }

        private static TabControl MessageTabs(ProjectCenter pc)
        {
            return Field<TabControl>(Field<ProjectMessages>(pc, "_projectMessagesControl"), "_messagesTabControl");
        }

        private static string CommandLine(System.Diagnostics.Process process)
        {
            // On Linux, /proc/<id>/cmdline lists the arguments separated by NUL bytes, so Contains
            // matches within one argument. A process that has exited, or that cannot be read,
            // gives an empty string, which matches nothing.
            try { return File.ReadAllText("/proc/" + process.Id + "/cmdline"); }
            catch (Exception) { return ""; }
        }

        #endregion
    }
}
