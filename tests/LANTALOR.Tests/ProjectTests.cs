/*
 * Drives the project object through the paths the Project Center uses. It covers creation from
 * templates, save, close and reopen, building, and the files a build writes. It also covers how a
 * build reads back the IOView .iov lines, cross references, chart ordering, extended function
 * modules, the paste buffer and data-log sets. Each test keeps its project in the shared _project
 * field and builds every path under _root. Most tests run inside NoModalWindows; the rename test
 * uses RunClosingModalWindows because it expects one dialog. The private helpers NewSubchart and
 * NewLogSet give the build tests a saved Begin-to-Return subchart and a log set whose references
 * are all filled in.
 */
using System.Text;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The project work of part 010 (CProject) as the Project Center calls them: create from the
    /// Support templates, open, save, reopen and build; the data-log model and its .dld file.
    /// </summary>
    public class ProjectTests : TemporaryFolderTests
    {

        /// <summary>
        /// Only passes a fixed label to TemporaryFolderTests; nothing else is set up per instance
        /// here.
        /// </summary>
        public ProjectTests() : base("project-tests")
        {
        }

        #region Main paths

        [Fact]
        public void CreateNewProject_MakesTheProjectFromTheTemplates()
        {
            NoModalWindows(() =>
            {
                // The project file sits in its own "Plant" folder under _root, so that folder is
                // the project directory whose subfolders and files are checked below.
                string path = Path.Combine(_root, "Plant", "Plant.lantalor");
                // Only the one flag is passed. ImageLoc_SD_Card and a scan interval of 50 are
                // asserted later without being requested, so creation itself must set them.
                CProject.CreateNewProject(path, eProjFlags.AvevaEdge23);

                string dir = Path.GetDirectoryName(path);
                // The folder names come from Project_Resources, so the check follows whatever
                // those resources hold; each name is also the assertion message, showing which one
                // is missing.
                foreach (string sub in new[] { Project_Resources.Directory_Intermediate, Project_Resources.Directory_Documents,
                                               Project_Resources.Directory_HMI, Project_Resources.Directory_Logic, Project_Resources.Directory_Runtime })
                    Assert.True(Directory.Exists(Path.Combine(dir, sub)), sub);
                // Most files take the project's own name, while tndefb.ini keeps a fixed name.
                // Runtime gets its own Plant.cfg and Plant.ini besides the Plant.ini in the
                // project folder.
                foreach (string file in new[] { "Plant.lantalor", "Plant.ini", "Plant.tio", "tndefb.ini", Path.Combine(Project_Resources.Directory_Runtime, "Plant.cfg"),
                                                Path.Combine(Project_Resources.Directory_Runtime, "Plant.ini"), Path.Combine(Project_Resources.Directory_HMI, "Plant.app") })
                    Assert.True(File.Exists(Path.Combine(dir, file)), file);

                // Title and FileName come from the path: "Plant.lantalor" gives the title "Plant"
                // and keeps the full file name.
                _project = OpenProject(path);
                Assert.Equal("Plant", _project.Title);
                Assert.Equal("Plant.lantalor", _project.FileName);
                Assert.NotEqual(Guid.Empty, _project.GUID);
                Assert.True(_project.Settings.HasFlag(eProjFlags.AvevaEdge23));
                Assert.True(_project.Settings.HasFlag(eProjFlags.ImageLoc_SD_Card));
                // This default reaches the build output as well: the build test below finds
                // "MaxScan=50" in the runtime .cfg.
                Assert.Equal(50, _project.ScanInterval);

                // A second project of the same template gets a GUID of its own.
                string other = Path.Combine(_root, "Other", "Other.lantalor");
                CProject.CreateNewProject(other, eProjFlags.None);
                // The second project is opened by hand with Modes.Existing and then Open. It is
                // closed explicitly below because it is never stored in _project.
                var second = new CProject(other, Modes.Existing);
                second.Open();
                Assert.NotEqual(_project.GUID, second.GUID);
                // The second project was created with eProjFlags.None, so its settings follow the
                // flags given at creation rather than anything carried over from the first
                // project.
                Assert.False(second.Settings.HasFlag(eProjFlags.AvevaEdge23));
                second.Close();
            });
        }

        [Fact]
        public void Project_WithChartAndDataLogSet_IsSavedReopenedAndBuilt()
        {
            NoModalWindows(() =>
            {
                // OpenNewProject both creates and opens the project; the path is kept because the
                // project is closed and reopened from it below.
                _project = OpenNewProject(_root, "Line1");
                string path = _project.ProjInfo.ProjectPath;
                CFlowchart chart = NewSubchart();
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CDataLogSet logSet = NewLogSet(count);
                // Clearing first leaves only the two messages added next. After the reopen, the
                // Fault one counts as one error and the DocInfo one on the chart counts as one
                // subchart, so both counts survive a save and reopen.
                BuildInformation.Clear();
                BuildInformation.AddMessageFW(new CompilerContext(chart.OID, 0), "Fault", Severity.Fault);
                BuildInformation.AddMessageFW(new CompilerContext(chart.OID, 0), "Chart", Severity.DocInfo);
                // Save must come before Close, or the chart, the log set and the messages would
                // not be there when the path is reopened.
                _project.Save();
                _project.Close();

                // Reopened, the project has the chart and the data-log set with its items, and its
                // build messages are counted as when they were added.
                _project = OpenProject(path);
                Assert.Equal(1, BuildInformation.ErrorCount);
                Assert.Equal(1, BuildInformation.SubchartCount);
                // The chart object belongs to the closed project; only its OID and Name are used,
                // to find and compare the reloaded chart.
                Assert.Equal(chart.Name, _project.FlowWorks.FindFlowchart(chart.OID).Name);
                CDataLogSet loaded = Assert.Single(_project.DataLogManager.LogSetList);
                Assert.Equal(logSet.Description, loaded.Description);
                Assert.Equal("line1.csv", loaded.Filename);
                // The item order is the AddItem order in NewLogSet: index 0 is the current date
                // and time, index 1 is the Count item.
                Assert.Equal(new List<DataItemType> { DataItemType.CurrentDateTime, DataItemType.Number }, loaded.ItemList.Select(i => i.ItemOID.BaseType).ToList());
                // This passes because NewLogSet fills in the filename and the reset, error and
                // trigger references; a bare AddLogSet fails, as
                // DataLogSet_New_FailsValidationUntilConfigured shows.
                Assert.True(_project.DataLogManager.Validate(ValidateMode.Build));

                // The error count falls from 1 to 0 across this call, so the messages added before
                // the save do not outlive a build.
                _project.Build();

                Assert.Equal(0, BuildInformation.ErrorCount);
                string runtime = _project.ProjInfo.RuntimeDir;
                // The runtime folder gets the files named after the project, one .cpl per compiled
                // chart under the chart's name, and the fixed ATD files.
                foreach (string file in new[] { "Line1.cfg", "Line1.ini", "Line1.tio", "Line1.dld", "Line1.csf", chart.Name + ".cpl",
                                                "ATD.Flowchart", "ATD.DataItem", "ATD.Xref", "ATD.CallTree", "ATD.TypeDefs" })
                    Assert.True(File.Exists(Path.Combine(runtime, file)), file);
                // The .iov file is written beside the project file, not into the runtime folder.
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(path), "Line1.iov")));
                Assert.Contains("MaxScan=50", File.ReadAllLines(Path.Combine(runtime, "Line1.cfg")));

                // The .dld: "RLD0", version, one set, then the set with its two items.
                byte[] dld = File.ReadAllBytes(Path.Combine(runtime, "Line1.dld"));
                // The file is read at fixed offsets with the 16-bit values in the machine's byte
                // order. The set count is at 6, the set tag at 8, and the item count at 8+4+16+4 =
                // 32, which holds 2 for the date-time item plus Count.
                Assert.Equal("RLD0", Encoding.ASCII.GetString(dld, 0, 4));
                Assert.Equal(1, BitConverter.ToUInt16(dld, 6));
                Assert.Equal("DLS0", Encoding.ASCII.GetString(dld, 8, 4));
                Assert.Equal(2, BitConverter.ToUInt16(dld, 8 + 4 + 16 + 4));
                // Contains searches the raw bytes, so this only shows that the item's tag name is
                // written somewhere in the file.
                Assert.True(Contains(dld, Encoding.ASCII.GetBytes("Count")));

                // Saved after the build as the Project Center does; a second build with no change
                // then leaves the compiled chart as it is.
                _project.Save();
                string cpl = Path.Combine(runtime, chart.Name + ".cpl");
                // The sleep is over a second so that a rewrite of the .cpl would get a last-write
                // time different from the one recorded, even with coarse file-system time stamps.
                DateTime compiled = File.GetLastWriteTimeUtc(cpl);
                System.Threading.Thread.Sleep(1100);
                _project.Build();
                Assert.Equal(0, BuildInformation.ErrorCount);
                // An unchanged time stamp shows the second build left the compiled chart alone
                // because nothing in it changed.
                Assert.Equal(compiled, File.GetLastWriteTimeUtc(cpl));
            });
        }

        /// <summary>
        /// A SQL block on a chart that stays open, over items that have no runtime ID yet: the
        /// first build and a second one with nothing changed both write its query to the .css,
        /// with the runtime IDs the build gave the items.
        /// </summary>
        [Fact]
        public void Build_WritesEverySqlQuery_WithItsItemsRuntimeIDs_EachTime()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line12");
                // Busy, Rows and Status receive the SQL block's results; RecipeId and RecipeName
                // are the items the query text maps.
                CDataWorks dataWorks = _project.DataWorks;
                CDataItem busy = NewDataItem(dataWorks, DataItemType.Flag, "Busy");
                CDataItem rows = NewDataItem(dataWorks, DataItemType.Number, "Rows");
                CDataItem status = NewDataItem(dataWorks, DataItemType.String, "Status");
                CDataItem id = NewDataItem(dataWorks, DataItemType.Number, "RecipeId");
                CDataItem name = NewDataItem(dataWorks, DataItemType.String, "RecipeName");
                CFlowchart chart = NewSubchart();
                chart.Load();
                CBlockBase sql = AddBlock(chart, BlockType.SQL, 1, 0);
                // The query gets an OID of its own that the data works can find, since its runtime
                // ID is read through FindByOID after each build.
                COID queryOID = CSqlExpression.CreateSqlQueryOID(sql);
                // AuxInfo is a newline-separated record ending in the SQL text. Items appear there
                // as "$" plus their OID in hex; the .css params below show the build turns them
                // into "::=" tag names with runtime IDs.
                sql.AuxInfo = "Recipe\nProvider=MySqlConnector;Server=127.0.0.1;Initial Catalog=lantalor_test;\n\nSingle\n" +
                              $"SELECT recipe.name = ${name.OID.HexValue} FROM recipe WHERE recipe.id = ${id.OID.HexValue};";
                // The block's expression names the query OID first, then the Busy, Rows and Status
                // items, then two $0 arguments.
                sql.ExpressionString = $"SQL(${queryOID.HexValue},${busy.OID.HexValue},${rows.OID.HexValue},${status.OID.HexValue},$0,$0)";
                sql.ParseExpressionString();
                // Start to SQL to Return makes a complete path. Unlike NewSubchart, this chart is
                // saved but never unloaded, so the build sees it still open.
                Connect(chart.StartBlock, sql);
                Connect(sql, chart.SecondaryBlock);
                chart.Save();

                // The second pass changes nothing, yet the .css must still be written with the
                // query and its parameters, each time after a Save.
                for (int build = 0; build < 2; build++)
                {
                    _project.Build();
                    _project.Save();
                    var css = new LantalorSqlDataSet();
                    css.ReadXml(Path.Combine(_project.ProjInfo.RuntimeDir, "Line12.css"));
                    // There must be exactly one query row, and its runtime ID must be the one this
                    // build gave the query OID.
                    Assert.Equal(dataWorks.FindByOID(queryOID).RTID.HexValue, Assert.Single(css.Query).QueryRTID);
                    Assert.False(name.RTID.IsEmpty);
                    // The params follow the order the items appear in the SQL text: RecipeName in
                    // the SELECT before RecipeId in the WHERE.
                    Assert.Equal(new[] { "::=RecipeName " + name.RTID.HexValue, "::=RecipeId " + id.RTID.HexValue },
                                 css.Param.Select(p => p.ItemName + " " + p.ItemRTID));
                }
            });
        }

        /// <summary>
        /// Two charts with a SQL block each; IOView's Delete line takes away the item one of them
        /// maps: the build runs to its end with that block's message and the .css keeps the other
        /// chart's query.
        /// </summary>
        [Fact]
        public void Build_SqlBlockWhoseMappedItemIsDeleted_ReportsIt_AndWritesTheOtherQuery()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line41");
                CDataWorks dataWorks = _project.DataWorks;
                // Three status items of the kinds Flag, Number and String, named e.g.
                // "StatusFlag", joined as "$hex,$hex,$hex". Both SQL blocks share this one list.
                string status = string.Join(",", new[] { DataItemType.Flag, DataItemType.Number, DataItemType.String }
                                                     .Select(type => "$" + NewDataItem(dataWorks, type, "Status" + type).OID.HexValue));
                // Each tag gets its own Number item, subchart and SQL block; the query OIDs come
                // back in tag order, so queries[1] belongs to "Other".
                COID[] queries = new[] { "Count", "Other" }.Select(tag =>
                {
                    CDataItem item = NewDataItem(dataWorks, DataItemType.Number, tag);
                    CFlowchart chart = NewSubchart();
                    chart.Load();
                    CBlockBase sql = AddBlock(chart, BlockType.SQL, 1, 0);
                    COID queryOID = CSqlExpression.CreateSqlQueryOID(sql);
                    // The query names become "QCount" and "QOther"; each maps column t.qty into
                    // its own tag's item.
                    sql.AuxInfo = $"Q{tag}\nProvider=MySqlConnector;Server=127.0.0.1;Initial Catalog=lantalor_test;\n\nSingle\nSELECT t.qty = ${item.OID.HexValue} FROM t;";
                    sql.ExpressionString = $"SQL(${queryOID.HexValue},{status},$0,$0)";
                    sql.ParseExpressionString();
                    Connect(chart.StartBlock, sql);
                    Connect(sql, chart.SecondaryBlock);
                    chart.Save();
                    chart.Unload();
                    return queryOID;
                }).ToArray();
                _project.Build();
                _project.Save();
                // The first build must be clean, so the error looked for below can only come from
                // the edited .iov.
                Assert.Equal(0, BuildInformation.ErrorCount);

                string iov = Path.ChangeExtension(_project.ProjInfo.ProjectPath, ".iov");
                // Only the first character of the Count line is replaced, e.g. "0,…,Count,…"
                // becomes "3,…,Count,…", status 3 being Delete as the IOView test below shows.
                // This relies on the status being one digit.
                File.WriteAllLines(iov, File.ReadAllLines(iov).Select(l => l.Contains(",Count,") ? "3" + l.Substring(1) : l));
                _project.Build();

                // Every message is scanned, not just the first; the error names the column whose
                // mapped item the Delete line removed.
                Assert.Contains(Enumerable.Range(0, BuildInformation.Count).Select(BuildInformation.GetAt),
                                m => m.Severity == Severity.Error && m.Message.Contains("t.qty no longer exists"));
                var css = new LantalorSqlDataSet();
                css.ReadXml(Path.Combine(_project.ProjInfo.RuntimeDir, "Line41.css"));
                // The deleted item's query is left out, and the other chart's query is still
                // written.
                Assert.Equal(dataWorks.FindByOID(queries[1]).RTID.HexValue, Assert.Single(css.Query).QueryRTID);
            });
        }

        [Fact]
        public void IOViewFile_NewModifiedAndDeleteLines_CreateRemapAndDropItemsAtBuild()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Press");
                string path = _project.ProjInfo.ProjectPath, iov = Path.ChangeExtension(path, ".iov");
                // Lines as IOView adds items: status New, old-form OID, no RTID, logical index, tag name, I/O address.
                string New(DataItemType type, string tag, string address) => $"1,{new COID(type, 1).GetOldOIDValue():x8},00000000,   1,{tag},{address}";
                File.WriteAllLines(iov, new[] { New(DataItemType.Number, "Speed", "D100"), New(DataItemType.Flag, "Spare", "M10") });
                _project.Build();
                _project.Save();

                // The build writes the items back with status 0; then one line of each status.
                string[] lines = File.ReadAllLines(iov);
                // Every line comes back with status 0, so the New lines were taken in and the file
                // rewritten by the build.
                Assert.All(lines, l => Assert.StartsWith("0,", l));
                string speed = lines.Single(l => l.Contains(",Speed,")), spare = lines.Single(l => l.Contains(",Spare,"));
                // A Modified line for an item not in the project is dropped.
                File.WriteAllLines(iov, new[] { "2" + speed.Substring(1, speed.LastIndexOf(',')) + "D200", "3" + spare.Substring(1), New(DataItemType.Output, "Valve", "Y0.1"),
                    $"2,{new COID(DataItemType.Number, 9).GetOldOIDValue():x8},00000000,   9,Ghost,D900" });
                _project.Build();
                _project.Save();
                _project.Close();

                // Reopening shows the remap, the drop and the new item were saved, not only held
                // in memory.
                _project = OpenProject(path);
                Assert.Equal("D200", _project.DataWorks.FindByTagname("Speed").IOMapping);
                Assert.Null(_project.DataWorks.FindByTagname("Spare"));
                CDataItem valve = _project.DataWorks.FindByTagname("Valve");
                // The new item keeps the type and index its line gave it, Output with index 1.
                Assert.Equal(new COID(DataItemType.Output, 1), valve.OID);
                Assert.Equal("Y0.1", valve.IOMapping);
                // The runtime map lists the items after the changes: the added Valve is there and
                // the deleted Spare is gone.
                string map = File.ReadAllText(Path.Combine(_project.ProjInfo.RuntimeDir, "Press.map.xml"));
                Assert.Contains("<Tagname>Valve</Tagname>", map);
                Assert.DoesNotContain("<Tagname>Spare</Tagname>", map);
            });
        }

        [Fact]
        public void IOViewFile_ListsIOViewTimerAndCommWithTheirKinds_NotAChartsTimerParam()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Mixer");
                string iov = Path.ChangeExtension(_project.ProjInfo.ProjectPath, ".iov");
                // A Timer and a Comm as IOView adds them: a structure with its kind beside it.
                string Line(DataItemType type, string tag) => $"1,{new COID(k.DIType2OID[type].BaseType, type, 1).GetOldOIDValue():x8},00000000,   1,{tag},";
                File.WriteAllLines(iov, new[] { Line(DataItemType.Timer, "Delay"), Line(DataItemType.Comm, "Port") });
                CFlowchart chart = NewSubchart();
                // The chart gets a Timer parameter only to show that a chart's parameters are not
                // written to the .iov; exactly two lines are expected.
                chart.UpdateParams(new List<CDataItem> { _project.DataWorks.CreateNewParam(DataItemType.Timer, chart.OID, 0) });
                _project.Build();

                string[] lines = File.ReadAllLines(iov);
                // The first 11 characters are the status, a comma, the eight-digit OID and a
                // comma; both lines must now have status 0.
                Assert.Equal(new[] { "0,34003001,", "0,3400a001," }, lines.Select(l => l.Substring(0, 11)));
                // Field 1 is parsed back as a hex OID and looked up, so each line must point at
                // the item of the tag it was written with, in the same order.
                Assert.Equal(new[] { "Delay", "Port" }, lines.Select(l => _project.DataWorks.FindByOID(new COID(Convert.ToUInt32(l.Split(',')[1], 16))).Tagname));
                // RootType keeps the kind the lines gave, Timer and Comm, even though the OIDs
                // were built on a base type.
                Assert.Equal(new[] { DataItemType.Timer, DataItemType.Comm }, new[] { "Delay", "Port" }.Select(t => _project.DataWorks.FindByTagname(t).RootType).ToArray());
            });
        }

        [Fact]
        public void RegenXRef_ListsChartAndDataLogUses_ClearXRef_EmptiesThem()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line5");
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                // The Calc block reads and writes Count, so the chart is one use of the item and
                // the log set is another.
                CFlowchart chart = NewSubchart("$" + count.OID.HexValue + " = $" + count.OID.HexValue + " + 1");
                CDataLogSet logSet = NewLogSet(count);

                _project.RegenXRef(false, false);

                // Only the entries for Count are kept; other items, such as the log set's reset
                // and trigger flags, have entries of their own.
                List<CXrefItem> uses = _project.DataWorks.XRef.List.Where(x => x.ItemOID == count.OID).ToList();
                Assert.Contains(uses, x => x.DocumentType == XRefDocType.Flowchart && x.DocumentOID == chart.OID);
                Assert.Contains(uses, x => x.DocumentOID == logSet.OID);

                // ClearXRef empties the whole list, not just the entries of one item.
                _project.ClearXRef();

                Assert.Empty(_project.DataWorks.XRef.List);
            });
        }

        [Fact]
        public void Rename_TakesAValidName_AndRefusesAnEmptyOne()
        {
            // No NoModalWindows here: the empty name must show exactly one dialog, which
            // RunClosingModalWindows closes and returns.
            _project = OpenNewProject(_root, "Line7");

            Assert.True(_project.Rename("Line 7b"));
            Assert.Equal("Line 7b", _project.Title);

            // Refusing the empty name leaves the title set by the earlier rename.
            List<string> shown = RunClosingModalWindows(() => Assert.False(_project.Rename("")));
            Assert.Single(shown);
            Assert.Equal("Line 7b", _project.Title);
        }

        [Fact]
        public void ExtendedFunctions_ListedFromTheEfbFolder_AndEnabledIntoFlowWorks()
        {
            // These files are in the shared EFB folder, not under _root, so the finally block puts
            // the list back and deletes the module even when an assertion fails.
            string list = Path.Combine(App.EFBDir, "tndefb.ini");
            string module = Path.Combine(App.EFBDir, "ProjTestEfb.ini");
            string[] original = File.ReadAllLines(list);
            try
            {
                // Adding the module's file name to the list is what makes it appear in the
                // project's extended function list.
                File.WriteAllLines(list, original.Concat(new[] { "ProjTestEfb.ini" }));
                // The module file has one [Module] section and one function, Twice, with one
                // Number parameter.
                File.WriteAllLines(module, new[] { "[Module]", "Name = ProjTestEfb", "DLL = ProjTestEfb.dll", "Description = Test functions",
                                                   "Version = 1", "ModuleID = 9", "", "[Function1]", "Name = Twice", "ID = 1", "Timeout = 100",
                                                   "ReturnType = Number", "Description = Doubles", "Param1 = A, Number, Value" });
                NoModalWindows(() =>
                {
                    _project = OpenNewProject(_root, "Line8");
                    List<SelectorListItem> efbs = _project.GetExtendedFunctionList();
                    // Single also requires that no other module in the list is offered.
                    SelectorListItem efb = Assert.Single(efbs);
                    Assert.Equal("ProjTestEfb", efb.Text);
                    Assert.Equal("Test functions", efb.Description);
                    // A listed module starts out disabled; enabling goes through
                    // UpdateExtendedFunctionEnables below.
                    Assert.False(efb.Enabled);

                    efb.Enabled = true;
                    // After the update, the enable is stored in LantalorDS and the module's
                    // function shows up as an ExtModule flowchart named Twice.
                    _project.UpdateExtendedFunctionEnables(efbs);

                    Assert.True(_project.LantalorDS.ExternalFunction.Single().Enabled);
                    CFlowchartBase twice = Assert.Single(_project.FlowWorks.FCContainer.FCList, fc => fc.Kind == FCKind.ExtModule && fc.Name == "Twice");

                    // Deleting a module leaves the flowchart orders alone: the first flowchart is still 0.
                    _project.FlowWorks.DeleteFlowchart(twice.OID);
                    // The new chart is the project's first standard flowchart, so order 0 shows
                    // the module and its deletion did not take an order.
                    Assert.Equal(0, _project.FlowWorks.NewChart(FCKind.Standard, "").Order);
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
                _project = OpenNewProject(_root, "Line10");
                CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart, "");
                chart.Load();
                CBlockBase tall = chart.CreateNewBlock(BlockType.Calc);
                // The tall block starts at (2, 1) and spans three rows, so by the first coordinate
                // it covers 2 to 4.
                tall.Address = new BlockAddress(2, 1);
                tall.Height = 3;
                FlowChartPasteBuffer buffer = _project.PasteBuffer;
                buffer.Add(new BlockPasteItem(tall));

                // With false, any covered row finds the block: row 4 does, row 5 (past 2 + 3 − 1)
                // does not.
                Assert.Same(tall, buffer.FindBlockItem(new BlockAddress(4, 1), false).Block);
                Assert.Null(buffer.FindBlockItem(new BlockAddress(5, 1), false));
                // With true, only the root address matches, so row 4 is no longer found but (2, 1)
                // still is.
                Assert.Null(buffer.FindBlockItem(new BlockAddress(4, 1), true));
                Assert.True(buffer.HasBlock(new BlockAddress(2, 1), true));
                int blocks = 0, connections = 0, notes = 0;
                buffer.PasteItemsCount(ref blocks, ref connections, ref notes);
                // The counts are passed by ref and come back as one block, no connections and no
                // notes.
                Assert.Equal((1, 0, 0), (blocks, connections, notes));
            });
        }

        #endregion

        #region Faults

        [Fact]
        public void DataLogSets_AddedAndDeletedBeforeASave_AreWrittenAsTheyStand()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line2");
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CDataLogSet kept = NewLogSet(count);
                CDataLogSet dropped = NewLogSet(count);
                // Deleting before any save or build must keep the dropped set out of the file
                // written next.
                _project.DataLogManager.DeleteLogSet(dropped);

                // DataLogManager.Build alone writes the .dld; the whole project is not built.
                _project.DataLogManager.Build();

                byte[] dld = File.ReadAllBytes(Path.Combine(_project.ProjInfo.RuntimeDir, "Line2.dld"));
                // The set count at offset 6 is 1 and the kept set's item count at offset 32 is 2.
                Assert.Equal(1, BitConverter.ToUInt16(dld, 6));
                Assert.Equal(2, BitConverter.ToUInt16(dld, 8 + 4 + 16 + 4));
                // Writing the log sets also sets the BuildDataLog flag in the project settings.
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
                _project = OpenNewProject(_root, "Line3");
                // A bare set from AddLogSet has no filename, items or references.
                CDataLogSet logSet = _project.DataLogManager.AddLogSet();

                BuildInformation.Clear();
                _project.DataLogManager.Build();

                Assert.Equal(1, BuildInformation.ErrorCount);
                // Exactly one error, and it names the filename; no .dld is written while the set
                // fails.
                Assert.Equal("Filename item is not configured.", BuildInformation.GetAt(0).Message.Trim());
                Assert.False(File.Exists(Path.Combine(_project.ProjInfo.RuntimeDir, "Line3.dld")));

                logSet.Filename = "line3.csv";
                // With the filename set, validation now fails on the reset item, which NewLogSet
                // fills through ResetRef.
                Assert.False(logSet.Validate(ValidateMode.Build));
                Assert.Equal("Reset File item is not configured.", logSet.ErrorQueue.Last().Message.Trim());
            });
        }

        [Fact]
        public void ChartOrder_MovesStayAmongTheFlowcharts_AndTheLastPositionCanBeChosen()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line12");
                CFlowWorks flowWorks = _project.FlowWorks;
                CFlowchart first = flowWorks.NewChart(FCKind.Standard, "");
                CFlowchart second = flowWorks.NewChart(FCKind.Standard, "");

                // Moving first to position 1 swaps it with second: second takes 0 and first takes
                // 1.
                flowWorks.ChangeOrder(first, 1);
                Assert.Equal((0, 1), (second.Order, first.Order));

                // Subcharts number their own orders from 1, before the third flowchart is made.
                CFlowchart sub1 = flowWorks.NewChart(FCKind.Subchart, "");
                CFlowchart sub2 = flowWorks.NewChart(FCKind.Subchart, "");
                CFlowchart third = flowWorks.NewChart(FCKind.Standard, "");
                flowWorks.MoveChartDown(first);
                // MoveChartDown swaps first with third among the standard charts only; the
                // subcharts keep orders 1 and 2.
                Assert.Equal((0, 1, 2, 1, 2), (second.Order, third.Order, first.Order, sub1.Order, sub2.Order));
                flowWorks.MoveChartUp(first);
                // MoveChartUp puts first back between second and third, with the subchart orders
                // again untouched.
                Assert.Equal((0, 1, 2, 1, 2), (second.Order, first.Order, third.Order, sub1.Order, sub2.Order));
            });
        }

        [Fact]
        public void ChartOrder_DeletingOrHidingASubchart_KeepsTheOthersFoundByExecutionOrder()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line16");
                CFlowWorks flowWorks = _project.FlowWorks;
                CFlowchart sub1 = flowWorks.NewChart(FCKind.Subchart, "");
                CFlowchart sub2 = flowWorks.NewChart(FCKind.Subchart, "");
                CFlowchart sub3 = flowWorks.NewChart(FCKind.Subchart, "");

                // The runtime names a subchart by its order; orders from 10000 up are subcharts.
                flowWorks.DeleteFlowchart(sub1.OID);
                // After sub1 is deleted, sub2 must still be found by its own order, cast to the
                // ushort the lookup takes; the order is the assertion message.
                Assert.True(flowWorks.FCContainer.GetFlowchartByExecOrder((ushort)sub2.Order, out CFlowchartBase found), sub2.Order.ToString());
                Assert.Same(sub2, found);

                flowWorks.FCContainer.ChangeUnusedState(sub2, true);
                // Marking sub2 unused must not stop sub3 being found by its order.
                Assert.True(flowWorks.FCContainer.GetFlowchartByExecOrder((ushort)sub3.Order, out found), sub3.Order.ToString());
                Assert.Same(sub3, found);
            });
        }

        [Fact]
        public void ChartOrder_ASimulationBuild_NumbersTheSimulationSubchartAfterTheOthers()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line17");
                CFlowWorks flowWorks = _project.FlowWorks;
                CFlowchart simulated = flowWorks.NewChart(FCKind.Subchart, "");
                CFlowchart plain = flowWorks.NewChart(FCKind.Subchart, "");
                // The simulated subchart is created first, but the build numbers it last.
                flowWorks.FCContainer.ChangeSimulationState(simulated, true);
                _project.Settings.Simulation = true;

                _project.Build();

                // plain gets SUBCHART_ORDER_BASE and simulated gets one more, the opposite of
                // their creation order.
                Assert.Equal((k.SUBCHART_ORDER_BASE, k.SUBCHART_ORDER_BASE + 1), (plain.Order, simulated.Order));
            });
        }

        [Fact]
        public void NewChart_TakesANameNoChartHas_AndLeavesTheOtherChartsFile()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line13");
                CFlowchart renamed = _project.FlowWorks.NewChart(FCKind.Standard, "");
                // Renaming to "chart2" writes chart2.fch in the logic folder; its bytes are kept
                // to check it is not overwritten.
                Assert.True(renamed.Rename("chart2", out _));
                string file = Path.Combine(_project.ProjInfo.LogicDir, "chart2.fch");
                byte[] content = File.ReadAllBytes(file);

                CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Standard, "");

                // With "chart2" taken, the next new chart is named "chart3", and chart2.fch keeps
                // its bytes.
                Assert.Equal("chart3", chart.Name);
                Assert.Equal(content, File.ReadAllBytes(file));
            });
        }

        [Fact]
        public void Build_ReportsNewChartsTheEditorNeverSaved()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line14");
                _project.FlowWorks.NewChart(FCKind.Subchart, "");
                _project.FlowWorks.NewChart(FCKind.Standard, "");

                // Both charts exist only through NewChart, with no Begin-to-Return path saved by
                // the editor.
                _project.Build();

                List<string> errors = Enumerable.Range(0, BuildInformation.Count).Select(BuildInformation.GetAt)
                    .Where(m => m.Severity == Severity.Error).Select(m => m.Message.Trim()).ToList();
                // Exactly two errors: the subchart one first, then the standard chart one, taken
                // from the FlowWorks resources.
                Assert.Equal(new[] { FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW_SUB, FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW }, errors);
            });
        }

        [Fact]
        public void MotionController_Selected_IsTheOnlyOneEnabled()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line4");
                List<SelectorListItem> controllers = _project.GetMotionControllersList();
                Assert.NotEmpty(controllers);
                // The last entry's Description is used as the name to select.
                string name = controllers.Last().Description;

                _project.ChangeSelectedMotionController(name);

                // Only one entry is enabled afterwards, and its Text equals the Description used
                // to select it.
                Assert.Equal(new[] { name }, _project.GetMotionControllersList().Where(c => c.Enabled).Select(c => c.Text));
            });
        }

        [Fact]
        public void ChartOrder_WithASimulationChart_StaysDistinct_AndMovesPastIt()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Line15");
                CFlowWorks flowWorks = _project.FlowWorks;
                CFlowchart first = flowWorks.NewChart(FCKind.Standard, "");
                CFlowchart simulated = flowWorks.NewChart(FCKind.Standard, "");
                CFlowchart third = flowWorks.NewChart(FCKind.Standard, "");
                // Marking the middle chart as simulation must not let orders repeat or leave gaps.
                flowWorks.FCContainer.ChangeSimulationState(simulated, true);

                flowWorks.ChangeOrder(first, 1);
                // Before this call first is 0, simulated 1 and third 2; ChangeOrder swaps first
                // with simulated.
                Assert.Equal((0, 1, 2), (simulated.Order, first.Order, third.Order));
                flowWorks.MoveChartUp(third);
                // Moving third up swaps it with first, so only positions 1 and 2 change.
                Assert.Equal((0, 1, 2), (simulated.Order, third.Order, first.Order));
                // The last position stays within reach.
                flowWorks.MoveChartDown(third);
                Assert.Equal((0, 1, 2), (simulated.Order, first.Order, third.Order));

                // Its names as listed: marked as simulation, and numbered by its order.
                flowWorks.FCContainer.ChangeUnusedState(first, true);
                // An unused chart gets " (U)". The simulated chart has order 0 but is listed as
                // "1.", so the number shown is one more than the order.
                first.GetAdornedName(out string adorned, 0);
                simulated.GetFullyAdornedName(out string numbered, 0);
                Assert.Equal((first.Name + " (U)", "1.    " + simulated.Name + " (S)"), (adorned, numbered));
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A subchart from Begin to Return (placed as FlowView places them on a new chart), with a
        /// Calc block of the given expression between them if one is given; saved.
        /// </summary>
        private CFlowchart NewSubchart(string calc = null)
        {
            // The chart comes from the FlowView path, so it already has the Begin and Return
            // blocks used as StartBlock and SecondaryBlock.
            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            CBlockBase last = chart.StartBlock;
            // Without an expression the chart is a bare Begin-to-Return path; with one, the Calc
            // block sits between them.
            if (calc != null)
            {
                CBlockBase block = AddBlock(chart, BlockType.Calc, 1, 0, calc);
                Connect(last, block);
                last = block;
            }
            Connect(last, chart.SecondaryBlock);
            // Saved and then unloaded, so callers that edit the chart further call Load first, as
            // the SQL test does.
            chart.Save();
            chart.Unload();
            return chart;
        }

        /// <summary>A data-log set that writes line1.csv on a trigger: date and time, then the item.</summary>
        private CDataLogSet NewLogSet(CDataItem item)
        {
            CDataLogSet logSet = _project.DataLogManager.AddLogSet();
            // Every set uses the same file name, whichever project it belongs to; the build test
            // checks it as "line1.csv".
            logSet.Filename = "line1.csv";
            // The reset, error and trigger items take the set's OID index in their tag names, so
            // two sets in one project get different tags.
            logSet.ResetRef = new CDataItemRef(NewDataItem(_project.DataWorks, DataItemType.Flag, "Reset" + logSet.OID.Index));
            logSet.ErrorRef = new CDataItemRef(NewDataItem(_project.DataWorks, DataItemType.Number, "Error" + logSet.OID.Index));
            logSet.TriggerRef = new CDataItemRef(NewDataItem(_project.DataWorks, DataItemType.Flag, "Trigger" + logSet.OID.Index));
            // Index 0 holds the current date and time, which needs no item of its own; index 1
            // holds the given item, matching the order asserted after a reopen.
            logSet.AddItem(new CDataLogItem(_project.LantalorDS, 0, new COID(DataItemType.CurrentDateTime, 0), ""));
            logSet.AddItem(new CDataLogItem(_project.LantalorDS, 1, item.OID, ""));
            return logSet;
        }

        #endregion
    }
}
