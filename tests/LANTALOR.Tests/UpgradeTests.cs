using System.Data;
using System.Data.Odbc;
using System.Reflection;
using LANTALOR.Net.DataAccessLayer;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Tests
{
    /// <summary>
    /// Part 004's 8.x upgrader, through its own steps. No tool here writes an Access file, so the
    /// old project tables are built in memory, as AccessDbLoader hands them over ("[Name]").
    /// </summary>
    public class UpgradeTests : TemporaryFolderTests
    {
        private const uint OldChartOID = 0x10000003;   // 8.x flowchart, ChartID 3
        private readonly Lantalor8xUpgrader _upgrader;
        private readonly LantalorDataSet _ds;

        public UpgradeTests() : base("upgrade-tests")
        {
            Directory.CreateDirectory(Path.Combine(_root, "Logic"));
            // An 8.x project file and, beside it, the empty project that CProject.UpgradeFrom8X
            // copies there, loaded through the DAL as DAL.UpgradeFrom8x loads it.
            string pdb = Path.Combine(_root, "Plant.pdb"), lantalor = Path.ChangeExtension(pdb, ".lantalor");
            File.WriteAllText(pdb, "not an Access file");
            File.Copy(Path.Combine(App.SupportDir, "EmptyProject.xml"), lantalor);
            _ds = new DAL(lantalor).Load();

            // Upgrade8XProject sets itself up and then stops at the Access read with its
            // message (no Access file can be written here); its steps run from that state.
            _upgrader = new Lantalor8xUpgrader(_ds);
            List<string> shown = RunClosingModalWindows(() => Assert.False(_upgrader.Upgrade8XProject(pdb, lantalor)));
            Assert.Contains("Error reading Plant.pdb file", Assert.Single(shown));
            // The failed read closed its log; the steps write to a log of their own.
            var log = new UpgradeLog(Path.Combine(_root, "steps.log"), false);
            log.StartStopWatch();
            typeof(Lantalor8xUpgrader).GetField("_log", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_upgrader, log);
        }

        public override void Dispose()
        {
            Field<UpgradeLog>(_upgrader, "_log").Close();
            base.Dispose();
        }

        private object Call(string method, params object[] args) =>
            typeof(Lantalor8xUpgrader).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_upgrader, args);

        private void SetField(string name, object value) =>
            typeof(Lantalor8xUpgrader).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_upgrader, value);

        private static DataTable OldTable(DataSet oldDB, string name, params object[] columns)
        {
            DataTable table = oldDB.Tables.Add("[" + name + "]");
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            return table;
        }

        private static DataTable OldFlowchartTable(DataSet oldDB) =>
            OldTable(oldDB, "Flowchart", "FlowchartOID", typeof(int), "FlowchartName", typeof(string), "FlowchartFileName", typeof(string),
                "FlowchartOrder", typeof(int), "FlowchartIsSimulation", typeof(bool), "FlowchartIsUnused", typeof(bool),
                "FlowchartKind", typeof(int), "FlowchartDescription", typeof(string));

        private void CopyDataTables(DataSet oldDB) => Call("CopyDataTables", oldDB, Call("GetMap", "lantalor.TableMap"));

        [Fact]
        public void OldTables_AreCopiedIntoTheTablesOfTheMap()
        {
            var oldDB = new DataSet();
            DataTable tabs = OldTable(oldDB, "FlowTabText", "TabNumber", typeof(int), "TabText", typeof(string));
            tabs.Rows.Add(0, "Standard 123...");
            tabs.Rows.Add(1, "Subcharts");
            // The chart's used PIDs in two halves, the low one with bit 31 set (negative from Access).
            DataTable flowcharts = OldFlowchartTable(oldDB);
            flowcharts.Columns.Add("FlowchartPIDsUsed1", typeof(int));
            flowcharts.Columns.Add("FlowchartPIDsUsed2", typeof(int));
            flowcharts.Rows.Add((int)OldChartOID, "Main", "Main.vsd", 1, false, false, 0, DBNull.Value, unchecked((int)0x80000001), 2);
            OldTable(oldDB, "DataLogging", "OID", typeof(int), "Enabled", typeof(bool), "WriteHeader", typeof(bool),
                    "Description", typeof(string), "UseOID", typeof(bool), "FileName", typeof(string), "ResetOID", typeof(int),
                    "ErrorOID", typeof(int), "Comma", typeof(bool), "Change", typeof(bool), "Error", typeof(bool),
                    "Time", typeof(bool), "TriggerOID", typeof(int), "Interval", typeof(int))
                .Rows.Add(unchecked((int)0x80000001), true, true, "Hourly", false, "log.csv", 0, 0, true, false, false, true, 0, 3600);
            // A mapped table that the new data set does not have, and a table of no map.
            OldTable(oldDB, "Messages", "MessageOID", typeof(int)).Rows.Add(1);
            OldTable(oldDB, "Scratch", "A", typeof(int)).Rows.Add(1);

            CopyDataTables(oldDB);
            // A 7.x schema joins the two PID halves into the chart's map.
            OldTable(oldDB, "Schema", "dbSchema", typeof(int)).Rows.Add(12);
            Call("UpgradeSchemaSpecificData", oldDB);

            // Tables of ClearTableList take the old rows in place of the template's.
            Assert.Equal(new[] { "Standard 123...", "Subcharts" }, _ds.FlowchartGroups.Select(g => g.Text));
            LantalorDataSet.FlowchartRow chart = _ds.Flowchart.Single();
            Assert.Equal(new COID(OldChartOID).HexValue, chart.OID);
            Assert.Equal(3, new COID(chart.OID).ChartID);
            Assert.Equal("Main.vsd", chart.FileName);
            Assert.Equal("", chart.Description);
            Assert.Equal(0x0000000280000001ul, chart.PIDMap);
            LantalorDataSet.DataLogSetsRow logSet = _ds.DataLogSets.Single();
            Assert.Equal((uint)DataLogType.Interval, logSet.Type);
            Assert.Equal(",", logSet.Delimiter);
            Assert.Equal(3600, logSet.Interval);
            Assert.False(_ds.Tables.Contains("Messages"));
        }

        [Fact]
        public void OldChartFile_IsRewrittenAsANewFlowchartFile()
        {
            var oldDB = new DataSet();
            OldFlowchartTable(oldDB).Rows.Add((int)OldChartOID, "Main", "Main.vsd", 1, false, false, 0, "");
            CopyDataTables(oldDB);
            Call("UpgradeFlowchartTable");

            // The 8.x chart: a Begin block, a Wait block, one connection, a routed connector, a note.
            var old = new OldFlowchartDS();
            var created = new DateTime(2015, 3, 4);
            old.Tables["FlowChart"].Rows.Add((long)OldChartOID, 1, false, "100%", 5, created, created, created);
            DataTable blocks = old.Tables["Block"];
            blocks.Rows.Add(1L, 0xD0000001L, (long)OldChartOID, (int)BlockType.Begin, DBNull.Value, 1, "", 1, 1, 1, "", "", "g1");
            blocks.Rows.Add(2L, 0xD0000002L, (long)OldChartOID, (int)BlockType.Wait, DBNull.Value, 2, "", 1, 2, 1, "", "", "g2");
            old.Tables["Connection"].Rows.Add(1L, 1L, 2L, 0, 0, 0, false);
            old.Tables["Connector"].Rows.Add(1L, (long)OldChartOID, 1);
            old.Tables["Point"].Rows.Add(1L, 1L, 0, 1, 1, 0, 0);
            old.Tables["FlowChart_Notes"].Rows.Add(1L, (long)OldChartOID, "note", "", 0, true, false, 3, 1, 0, 0, 0, 0);
            string logic = Path.Combine(_root, "Logic");
            old.WriteXml(Path.Combine(logic, "Main.fch"));
            File.WriteAllText(Path.Combine(logic, "Old.fch"), "");

            Call("UpgradeFlowchartFiles");

            LantalorDataSet.FlowchartRow chart = _ds.Flowchart.Single();
            Assert.Equal("Main.fch", chart.FileName);
            Assert.Equal(created, chart.CreateDate);
            Assert.True(File.Exists(Path.Combine(logic, "Main.fchbak")));
            // A chart file no chart row names is set aside.
            Assert.True(File.Exists(Path.Combine(logic, "Old.fch.unused")));
            var fch = new FlowchartDS();
            fch.ReadXml(Path.Combine(logic, "Main.fch"));
            Assert.Equal(chart.OID, fch.Flowchart[0].OID);
            Assert.Equal(3u, fch.Flowchart[0].NextBlockIndex);
            COID begin = new COID(fch.Block.Single(b => b.Number == 1).OID);
            COID wait = new COID(fch.Block.Single(b => b.Number == 2).OID);
            Assert.Equal(BlockType.Begin, begin.BlockType);
            Assert.Equal(BlockType.Wait, wait.BlockType);
            Assert.Equal(new[] { 3, 3 }, new[] { (int)begin.ChartID, (int)wait.ChartID });
            Assert.Equal(new[] { 1, 2 }, new[] { (int)begin.Index, (int)wait.Index });
            Assert.All(fch.Block, b => Assert.Equal(chart.OID, b.FlowchartOID));
            Assert.Equal("Wait(0)", fch.Block.Single(b => b.Number == 2).Expression);
            Assert.Equal(begin.HexValue, fch.Connection[0].SourceBlockOID);
            Assert.Equal(wait.HexValue, fch.Connection[0].DestBlockOID);
            Assert.Equal(chart.OID, fch.Connector[0].FlowchartOID);
            Assert.Equal(1L, fch.Point[0].ConnectorID);
            Assert.Equal("note", fch.Notes[0].Note);
        }

        /// <summary>
        /// A Call of a SQL query (chart ID 0x0Bxx) passing a local of the calling chart: the
        /// argument becomes that chart's upgraded local, not an empty OID.
        /// </summary>
        [Fact]
        public void SqlQueryCall_LocalArgument_IsTheCallingChartsLocal()
        {
            // Local 1 of chart 3 (8.x OID 0x31800001), as the upgrader maps locals and params.
            var newLocal = new COID(ObjectType.DataItem, (byte)DataItemType.Local, (byte)DataItemType.Local, (byte)DataItemType.Number, 3, 1);
            SetField("_paramLocalMap", new Dictionary<COID, COID> { { new COID(0x31800001u).SetChartID(3), newLocal } });
            SetField("_subchartMap", new Dictionary<COID, COID>());
            SetField("_arrayOIDMap", new Dictionary<COID, COID>());

            string upgraded = (string)Call("UpgradeCallExpression", "Call $10000B01(Param($31800001))", new COID(OldChartOID), new COID());

            Assert.Equal("Call $" + new COID(0x10000B01u).HexValue + "(Param(" + newLocal.GetStringForExpression() + "))", upgraded);
        }

        /// <summary>
        /// Locals in calculation and control expressions become the chart's upgraded locals: one
        /// that ends the expression, one after a $~..~| text, and a timer one with its field.
        /// </summary>
        [Fact]
        public void ExpressionLocals_AreTheChartsLocals()
        {
            SetField("_arrayOIDMap", new Dictionary<COID, COID>());
            // Local 1 (a number) and local 2 (a timer) of chart 3 as the upgrader copied them.
            var number = new COID(ObjectType.DataItem, (byte)DataItemType.Local, (byte)DataItemType.Number, 0, 3, 1);
            var timer = new COID(ObjectType.DataItem, (byte)DataItemType.Local, (byte)DataItemType.Timer, 0, 3, 2);
            foreach (COID local in new[] { number, timer })
            {
                LantalorDataSet.DV_DataItemRow row = _ds.DV_DataItem.NewDV_DataItemRow();
                row.OID = local.HexValue;
                _ds.DV_DataItem.Rows.Add(row);
            }

            Assert.Equal("$" + number.HexValue, Call("UpgradeExpression", "$31800001", new COID(OldChartOID)));
            Assert.Equal("Set($~ab~|,$" + number.HexValue + "),Start($" + timer.SetField(FieldType.AxisEnableFlags).HexValue + ")",
                Call("UpgradeControlExpression", "Set($~ab~|,$31800001),Start($31800002)", new COID(OldChartOID)));
        }

        [Fact]
        public void MsdasqlConnectString_BecomesAnOdbcOne_OthersStayAsTheyAre()
        {
            Assert.Equal("Provider=ODBC;User ID=root;DSN=Plant;Database=Db0;",
                Call("ConvertConnectString", "Provider=MSDASQL.1;Persist Security Info=False;User ID=root;Data Source=Plant;Initial Catalog=Db0"));
            Assert.Equal("Provider=MySqlConnector;Server=127.0.0.1;",
                Call("ConvertConnectString", "Provider=MySqlConnector;Server=127.0.0.1;"));
        }

        [Fact]
        public void AccessFile_UnderMono_IsReadThroughTheMdbToolsDriver()
        {
            Assert.Null(AccessDbLoader.LoadFromFile(Path.Combine(_root, "missing.pdb")));
            string pdb = Path.Combine(_root, "x.pdb");
            File.WriteAllText(pdb, "not an Access file");
            // The driver itself refuses the file; the driver manager found it (no "[Driver Manager]" error).
            var e = Assert.Throws<OdbcException>(() => AccessDbLoader.LoadFromFile(pdb));
            Assert.DoesNotContain(e.Errors.Cast<OdbcError>(), error => error.Message.Contains("[Driver Manager]"));
        }
    }
}
