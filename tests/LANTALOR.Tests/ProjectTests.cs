using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;
using Xunit;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The project jobs of part 010 (CProject) as the Project Center calls them: create from the
    /// Support templates, open, save, reopen and build; the data-log model and its .dld file.
    /// </summary>
    public class ProjectTests : IDisposable
    {
        private readonly string _root;
        private CProject _project;

        public ProjectTests()
        {
            // The test's own licence context skips the product configuration check; the limits a
            // project needs are set on App.Product (DESIGN.md).
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            ProductPreferences product = App.Product;
            foreach (var (name, value) in new[] { ("MaxNumberRows", 200), ("MaxNumberCols", 40), ("MaxBlocksPerProject", 10000),
                                                  ("MaxBlocksPerChart", 2000), ("MaxNumberFlowcharts", 256), ("BlockSeed", 1), ("BlockIncrement", 1) })
                typeof(ProductPreferences).GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(product, value);
            _root = Path.Combine(Path.GetTempPath(), "project-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            _project?.Close();
            Directory.Delete(_root, true);
        }

        #region Jobs

        [Fact]
        public void CreateNewProject_MakesTheProjectFromTheTemplates()
        {
            NoModalWindows(() =>
            {
                string path = Path.Combine(_root, "Plant", "Plant.lantalor");
                CProject.CreateNewProject(path, eProjFlags.AvevaEdge23);

                string dir = Path.GetDirectoryName(path);
                foreach (string sub in new[] { Project_Resources.Directory_Intermediate, Project_Resources.Directory_Documents,
                                               Project_Resources.Directory_HMI, Project_Resources.Directory_Logic, Project_Resources.Directory_Runtime })
                    Assert.True(Directory.Exists(Path.Combine(dir, sub)), sub);
                foreach (string file in new[] { "Plant.lantalor", "Plant.ini", "Plant.tio", "tndefb.ini", Path.Combine(Project_Resources.Directory_Runtime, "Plant.cfg"),
                                                Path.Combine(Project_Resources.Directory_Runtime, "Plant.ini"), Path.Combine(Project_Resources.Directory_HMI, "Plant.app") })
                    Assert.True(File.Exists(Path.Combine(dir, file)), file);

                Open(path);
                Assert.Equal("Plant", _project.Title);
                Assert.Equal("Plant.lantalor", _project.FileName);
                Assert.NotEqual(Guid.Empty, _project.GUID);
                Assert.True(_project.Settings.HasFlag(eProjFlags.AvevaEdge23));
                Assert.True(_project.Settings.HasFlag(eProjFlags.ImageLoc_SD_Card));
                Assert.Equal(50, _project.ScanInterval);

                // A second project of the same template gets a GUID of its own.
                string other = Path.Combine(_root, "Other", "Other.lantalor");
                CProject.CreateNewProject(other, eProjFlags.None);
                var second = new CProject(other);
                second.Open();
                Assert.NotEqual(_project.GUID, second.GUID);
                Assert.False(second.Settings.HasFlag(eProjFlags.AvevaEdge23));
                second.Close();
            });
        }

        [Fact]
        public void Project_WithChartAndDataLogSet_IsSavedReopenedAndBuilt()
        {
            NoModalWindows(() =>
            {
                string path = OpenNewProject("Line1");
                CFlowchart chart = NewSubchart();
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                CDataLogSet logSet = NewLogSet(count);
                _project.Save();
                _project.Close();

                // Reopened, the project has the chart and the data-log set with its items.
                Open(path);
                Assert.Equal(chart.Name, _project.FlowWorks.FindFlowchart(chart.OID).Name);
                CDataLogSet loaded = Assert.Single(_project.DataLogManager.LogSetList);
                Assert.Equal(logSet.Description, loaded.Description);
                Assert.Equal("line1.csv", loaded.Filename);
                Assert.Equal(new List<DataItemType> { DataItemType.CurrentDateTime, DataItemType.Number }, loaded.ItemList.Select(i => i.ItemOID.BaseType).ToList());
                Assert.True(_project.DataLogManager.Validate(ValidateMode.Build));

                _project.Build();

                Assert.Equal(0, BuildInformation.ErrorCount);
                string runtime = _project.ProjInfo.RuntimeDir;
                foreach (string file in new[] { "Line1.cfg", "Line1.ini", "Line1.tio", "Line1.dld", "Line1.csf", chart.Name + ".cpl",
                                                "ATD.Flowchart", "ATD.DataItem", "ATD.Xref", "ATD.CallTree", "ATD.TypeDefs" })
                    Assert.True(File.Exists(Path.Combine(runtime, file)), file);
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(path), "Line1.iov")));
                Assert.Contains("MaxScan=50", File.ReadAllLines(Path.Combine(runtime, "Line1.cfg")));

                // The .dld: "RLD0", version, one set, then the set with its two items.
                byte[] dld = File.ReadAllBytes(Path.Combine(runtime, "Line1.dld"));
                Assert.Equal("RLD0", Encoding.ASCII.GetString(dld, 0, 4));
                Assert.Equal(1, BitConverter.ToUInt16(dld, 6));
                Assert.Equal("DLS0", Encoding.ASCII.GetString(dld, 8, 4));
                Assert.Equal(2, BitConverter.ToUInt16(dld, 8 + 4 + 16 + 4));
                Assert.True(Contains(dld, Encoding.ASCII.GetBytes("Count")));

                // Saved after the build as the Project Center does; a second build with no change
                // then leaves the compiled chart as it is.
                _project.Save();
                string cpl = Path.Combine(runtime, chart.Name + ".cpl");
                DateTime compiled = File.GetLastWriteTimeUtc(cpl);
                System.Threading.Thread.Sleep(1100);
                _project.Build();
                Assert.Equal(0, BuildInformation.ErrorCount);
                Assert.Equal(compiled, File.GetLastWriteTimeUtc(cpl));
            });
        }

        [Fact]
        public void RegenXRef_ListsChartAndDataLogUses_ClearXRef_EmptiesThem()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line5");
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                CFlowchart chart = NewSubchart("$" + count.OID.HexValue + " = $" + count.OID.HexValue + " + 1");
                CDataLogSet logSet = NewLogSet(count);

                _project.RegenXRef(false, false);

                List<CXrefItem> uses = _project.DataWorks.XRef.List.Where(x => x.ItemOID == count.OID).ToList();
                Assert.Contains(uses, x => x.DocumentType == XRefDocType.Flowchart && x.DocumentOID == chart.OID);
                Assert.Contains(uses, x => x.DocumentOID == logSet.OID);

                _project.ClearXRef();

                Assert.Empty(_project.DataWorks.XRef.List);
            });
        }

        [Fact]
        public void BuildFlowchart_CompilesThatChartOnly()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line6");
                CFlowchart built = NewSubchart();
                CFlowchart other = NewSubchart();

                _project.BuildFlowchart(built.OID);

                Assert.True(File.Exists(Path.Combine(_project.ProjInfo.RuntimeDir, built.Name + ".cpl")));
                Assert.False(File.Exists(Path.Combine(_project.ProjInfo.RuntimeDir, other.Name + ".cpl")));
            });
        }

        [Fact]
        public void Rename_TakesAValidName_AndRefusesAnEmptyOne()
        {
            OpenNewProject("Line7");

            Assert.True(_project.Rename("Line 7b"));
            Assert.Equal("Line 7b", _project.Title);

            List<string> shown = RunClosingModalWindows(() => Assert.False(_project.Rename("")));
            Assert.Single(shown);
            Assert.Equal("Line 7b", _project.Title);
        }

        [Fact]
        public void ExtendedFunctions_ListedFromTheEfbFolder_AndEnabledIntoFlowWorks()
        {
            string list = Path.Combine(App.EFBDir, "tndefb.ini");
            string module = Path.Combine(App.EFBDir, "ProjTestEfb.ini");
            string[] original = File.ReadAllLines(list);
            try
            {
                File.WriteAllLines(list, original.Concat(new[] { "ProjTestEfb.ini" }));
                File.WriteAllLines(module, new[] { "[Module]", "Name = ProjTestEfb", "DLL = ProjTestEfb.dll", "Description = Test functions",
                                                   "Version = 1", "ModuleID = 9", "", "[Function1]", "Name = Twice", "ID = 1", "Timeout = 100",
                                                   "ReturnType = Number", "Description = Doubles", "Param1 = A, Number, Value" });
                NoModalWindows(() =>
                {
                    OpenNewProject("Line8");
                    List<SelectorListItem> efbs = _project.GetExtendedFunctionList();
                    SelectorListItem efb = Assert.Single(efbs);
                    Assert.Equal("ProjTestEfb", efb.Text);
                    Assert.Equal("Test functions", efb.Description);
                    Assert.False(efb.Enabled);

                    efb.Enabled = true;
                    _project.UpdateExtendedFunctionEnables(efbs);

                    Assert.True(_project.LantalorDS.ExternalFunction.Single().Enabled);
                    Assert.Contains(_project.FlowWorks.FCContainer.FCList, fc => fc.Kind == FCKind.ExtModule && fc.Name == "Twice");
                });
            }
            finally
            {
                File.WriteAllLines(list, original);
                File.Delete(module);
            }
        }

        [Fact]
        public void PasteBuffer_FindsATallBlockByAnyOfItsRows_ButByItsRootOnlyWhenAsked()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line10");
                CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart, "");
                chart.Load();
                CBlockBase tall = chart.CreateNewBlock(BlockType.Calc);
                tall.Address = new BlockAddress(2, 1);
                tall.Height = 3;
                FlowChartPasteBuffer buffer = _project.PasteBuffer;
                buffer.Add(new BlockPasteItem(tall));

                Assert.Same(tall, buffer.FindBlockItem(new BlockAddress(4, 1), false).Block);
                Assert.Null(buffer.FindBlockItem(new BlockAddress(5, 1), false));
                Assert.Null(buffer.FindBlockItem(new BlockAddress(4, 1), true));
                Assert.True(buffer.HasBlock(new BlockAddress(2, 1), true));
                int blocks = 0, connections = 0, notes = 0;
                buffer.PasteItemsCount(ref blocks, ref connections, ref notes);
                Assert.Equal((1, 0, 0), (blocks, connections, notes));
            });
        }

        #endregion

        #region Faults

        [Fact]
        public void DataLogSets_AddedAndDeletedInOneSession_AreWrittenAsTheyStand()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line2");
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                CDataLogSet kept = NewLogSet(count);
                CDataLogSet dropped = NewLogSet(count);
                _project.DataLogManager.DeleteLogSet(dropped);

                _project.DataLogManager.Build();

                byte[] dld = File.ReadAllBytes(Path.Combine(_project.ProjInfo.RuntimeDir, "Line2.dld"));
                Assert.Equal(1, BitConverter.ToUInt16(dld, 6));
                Assert.Equal(2, BitConverter.ToUInt16(dld, 8 + 4 + 16 + 4));
                Assert.True(_project.Settings.HasFlag(eProjFlags.BuildDataLog));
                Assert.Same(kept, _project.DataLogManager.FindByOID(kept.OID));
                Assert.Null(_project.DataLogManager.FindByOID(dropped.OID));
            });
        }

        [Fact]
        public void DataLogSet_New_FailsValidationUntilConfigured()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line3");
                CDataLogSet logSet = _project.DataLogManager.AddLogSet();

                BuildInformation.Clear();
                _project.DataLogManager.Build();

                Assert.Equal(1, BuildInformation.ErrorCount);
                Assert.Equal("Filename item is not configured.", BuildInformation.GetAt(0).Message.Trim());
                Assert.False(File.Exists(Path.Combine(_project.ProjInfo.RuntimeDir, "Line3.dld")));

                logSet.Filename = "line3.csv";
                Assert.False(logSet.Validate(ValidateMode.Build));
                Assert.Equal("Reset File item is not configured.", logSet.ErrorQueue.Last().Message.Trim());
            });
        }

        [Fact]
        public void BlockCount_CountsTheBlocksOfChartsThatAreNotLoaded()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line9");
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                NewSubchart("$" + count.OID.HexValue + " = 1");
                CFlowchart open = NewSubchart();
                open.Load();

                Assert.Equal(5, _project.BlockCount);
                Assert.True(open.IsLoaded);
            });
        }

        [Fact]
        public void RemoveFlowChart_TakesANewChartOutOfTheProject()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line11");
                CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart, "");
                string file = Path.Combine(_project.ProjInfo.LogicDir, chart.FileName);
                Assert.True(File.Exists(file));

                _project.RemoveFlowChart(chart);

                Assert.DoesNotContain(chart, _project.FlowWorks.FCContainer.FCList);
                Assert.False(File.Exists(file));
            });
        }

        [Fact]
        public void MotionController_Selected_IsTheOnlyOneEnabled()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Line4");
                List<SelectorListItem> controllers = _project.GetMotionControllersList();
                Assert.NotEmpty(controllers);
                string name = controllers.Last().Description;

                _project.ChangeSelectedMotionController(name);

                Assert.Equal(new[] { name }, _project.GetMotionControllersList().Where(c => c.Enabled).Select(c => c.Text));
            });
        }

        #endregion

        #region Helpers

        private string OpenNewProject(string name)
        {
            string path = Path.Combine(_root, name, name + ".lantalor");
            CProject.CreateNewProject(path, eProjFlags.None);
            Open(path);
            return path;
        }

        private void Open(string path)
        {
            _project = new CProject(path);
            Assert.True(_project.Open());
        }

        private CDataItem NewDataItem(DataItemType type, string tagname)
        {
            CDataItem item = _project.DataWorks.CreateNewDataItem(type);
            item.Tagname = tagname;
            _project.DataWorks.AddDataItem(item);
            return item;
        }

        /// <summary>
        /// A subchart from Begin to Return (placed as FlowView places them on a new chart), with a
        /// Calc block of the given expression between them if one is given; saved.
        /// </summary>
        private CFlowchart NewSubchart(string calc = null)
        {
            CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart, "");
            chart.Load();
            AddBlock(chart, BlockType.Begin, 0).Number = 65535;
            AddBlock(chart, BlockType.Return, 3).Number = 65534;
            CBlockBase last = chart.StartBlock;
            if (calc != null)
            {
                CBlockBase block = AddBlock(chart, BlockType.Calc, 1);
                block.ExpressionString = calc;
                block.ParseExpressionString();
                last.UpdateConnection(ConnectionType.Out, block, Anchor.BottomCenter, Anchor.BlockTop);
                last = block;
            }
            last.UpdateConnection(ConnectionType.Out, chart.SecondaryBlock, Anchor.BottomCenter, Anchor.BlockTop);
            chart.Save();
            chart.Unload();
            return chart;
        }

        private static CBlockBase AddBlock(CFlowchart chart, BlockType type, int row)
        {
            CBlockBase block = chart.CreateNewBlock(type);
            chart.AddBlock(block, true);
            block.Row = row;
            block.Col = 0;
            return block;
        }

        /// <summary>A data-log set that writes line1.csv on a trigger: date and time, then the item.</summary>
        private CDataLogSet NewLogSet(CDataItem item)
        {
            CDataLogSet logSet = _project.DataLogManager.AddLogSet();
            logSet.Filename = "line1.csv";
            logSet.ResetRef = new CDataItemRef(NewDataItem(DataItemType.Flag, "Reset" + logSet.OID.Index));
            logSet.ErrorRef = new CDataItemRef(NewDataItem(DataItemType.Number, "Error" + logSet.OID.Index));
            logSet.TriggerRef = new CDataItemRef(NewDataItem(DataItemType.Flag, "Trigger" + logSet.OID.Index));
            logSet.AddItem(new CDataLogItem(_project.LantalorDS, 0, new COID(DataItemType.CurrentDateTime, 0), ""));
            logSet.AddItem(new CDataLogItem(_project.LantalorDS, 1, item.OID, ""));
            return logSet;
        }

        private static bool Contains(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the body with a timer that closes any modal window (an assert or message box of
        /// the product) and fails the test with its text, so the test cannot hang on one.
        /// </summary>
        private static void NoModalWindows(Action body)
        {
            Assert.Empty(RunClosingModalWindows(body));
        }

        /// <summary>Runs the body, closing every modal window it opens; returns their texts.</summary>
        private static List<string> RunClosingModalWindows(Action body)
        {
            var shown = new List<string>();
            using (var watchdog = new Timer { Interval = 500 })
            {
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        shown.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.DialogResult = DialogResult.Ignore;
                        f.Close();
                    }
                };
                watchdog.Start();
                body();
            }
            return shown;
        }

        #endregion
    }
}
