using System.Collections.Concurrent;
using System.Data.Odbc;
using System.Diagnostics;
using LantalorDataTable;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The runtime side (parts 006, 007): a project's runtime files written by its build
    /// (CProject.Build: the .cfg, the .map.xml and the .css), the runtime stand-in playing the
    /// running flowchart through its input, melriVik and the OPC server stand-in host with
    /// NSPlugin started as the programs they are. The databases are the ones
    /// stubs/databases/start.sh starts on 127.0.0.1.
    /// </summary>
    public class RuntimeTests : TemporaryFolderTests
    {
        private const string MariaDbOdbc = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=lantalor_test;Uid=lantalor;Pwd=lantalor;";
        private const string PostgresOdbc = "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=5432;Database=lantalor_test;Uid=lantalor;Pwd=lantalor;";

        private readonly string _runtimeDir;
        private readonly List<StandIn> _programs = new List<StandIn>();
        private CDataWorks _dataWorks;

        public RuntimeTests() : base("runtime-tests")
        {
            _runtimeDir = Path.Combine(_root, "Plant", "Runtime") + Path.DirectorySeparatorChar;
        }

        public override void Dispose()
        {
            foreach (StandIn program in _programs)
                program.Dispose();
            base.Dispose();
        }

        #region Main paths

        [Fact]
        public void MelriVik_AnswersTriggers_MariaDbThroughMySqlConnector()
        {
            RunQueries("Provider=MySqlConnector;Data Source=127.0.0.1;Port=3306;User ID=lantalor;Password=lantalor;Initial Catalog=lantalor_test;", MariaDbOdbc);
        }

        [Fact]
        public void MelriVik_AnswersTriggers_PostgreSqlThroughOdbc()
        {
            // A data source name for PostgreSQL's ODBC driver, in an odbc.ini of the test's own
            // that melriVik reads too.
            string odbcIni = Path.Combine(_root, "odbc.ini");
            File.WriteAllText(odbcIni, "[PlantPg]\nDriver=PostgreSQL Unicode\nServername=127.0.0.1\nPort=5432\n");
            string userIni = Environment.GetEnvironmentVariable("ODBCINI");
            Environment.SetEnvironmentVariable("ODBCINI", odbcIni);
            try
            {
                RunQueries("Provider=ODBC;DSN=PlantPg;UID=lantalor;PWD=lantalor;Database=lantalor_test;", PostgresOdbc);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ODBCINI", userIni);
            }
        }

        /// <summary>
        /// A SELECT into single items, an INSERT, an UPDATE and a multi-row SELECT into an array,
        /// each in a SQL block of a chart that the build compiles into the .css: each trigger goes
        /// 1 -> 2 -> 3 (the return flag set while the query runs) and the rows, the row count and
        /// the return string land in the table.
        /// </summary>
        private void RunQueries(string connect, string odbcToSameDatabase)
        {
            string table = "recipe_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Sql(odbcToSameDatabase, $"CREATE TABLE {table} (id INT PRIMARY KEY, name VARCHAR(40), temp DOUBLE PRECISION)",
                                    $"INSERT INTO {table} VALUES (1, 'Bread', 180.5)", $"INSERT INTO {table} VALUES (2, 'Cake', 165)");
            try
            {
                _project = OpenNewProject(_root, "Plant");
                _dataWorks = _project.DataWorks;
                string id = "$" + NewDataItem(_dataWorks, DataItemType.Number, "RecipeId").OID.HexValue;
                string name = "$" + NewDataItem(_dataWorks, DataItemType.String, "RecipeName").OID.HexValue;
                string temp = "$" + NewDataItem(_dataWorks, DataItemType.Float, "Temperature").OID.HexValue;
                string temps = "$" + NewArrayDataItem(_dataWorks, DataItemType.Float, "Temps", 4).OID.HexValue;
                List<CDataItem> queries = SqlChart(connect,
                    $"SELECT {table}.name = {name}, {table}.temp = {temp} FROM {table} WHERE {table}.id = {id};",
                    $"INSERT INTO {table} (id, name, temp) VALUES ({id}, {name}, {temp});",
                    $"UPDATE {table} SET temp = {temp} WHERE {table}.id = {id};",
                    $"SELECT {table}.temp = {temps} FROM {table} ORDER BY {table}.id ASC;");
                Build();

                StandIn runtime = StartRuntime();
                StartProgram("melriVik.exe");

                runtime.Ask("set RecipeId 2");
                Trigger(runtime, queries[0], "Busy");
                Assert.Equal("Cake", runtime.Ask("get RecipeName"));
                Assert.Equal("165", runtime.Ask("get Temperature"));
                Assert.Equal("1", runtime.Ask("get Rows"));
                Assert.Equal("Request complete", runtime.Ask("get Status"));

                runtime.Ask("set RecipeId 3");
                runtime.Ask("set RecipeName O'Brien pie");
                runtime.Ask("set Temperature 150.5");
                runtime.Ask("set Status -");
                Trigger(runtime, queries[1], "Busy");
                Assert.Equal("1", runtime.Ask("get Rows"));
                Assert.Equal("Request complete", runtime.Ask("get Status"));

                runtime.Ask("set RecipeId 2");
                runtime.Ask("set Temperature 175.25");
                Trigger(runtime, queries[2], "Busy");
                Assert.Equal("1", runtime.Ask("get Rows"));
                Assert.Equal(new[] { "1|Bread|180.5", "2|Cake|175.25", "3|O'Brien pie|150.5" },
                             Sql(odbcToSameDatabase, $"SELECT id, name, temp FROM {table} ORDER BY id"));

                Trigger(runtime, queries[3], "Busy");
                Assert.Equal("180.5,175.25,150.5,0", runtime.Ask("get Temps"));
                Assert.Equal("3", runtime.Ask("get Rows"));
            }
            finally
            {
                Sql(odbcToSameDatabase, $"DROP TABLE {table}");
            }
        }

        /// <summary>
        /// NSPlugin in the OPC server stand-in (DA): the items appear from the map, their values
        /// follow the table, client writes reach it, a read-only item is refused and the STOPPED
        /// item follows the runtime's valid flag.
        /// </summary>
        [Fact]
        public void NSPlugin_PublishesTheItems_AndTakesClientWrites()
        {
            StandIn runtime = StartOpcProject();
            runtime.Ask("set Count 5");
            runtime.Ask("set Temp 21.5");
            runtime.Ask("set Temps[1] 2.5");
            StandIn host = StartHost(ua: false);

            Dictionary<string, (string value, string quality)> items = WaitForList(host, l => l["Number.Count"].value == "5");
            Assert.Equal(new[] { "Flag.LANTALOR_STOPPED", "Flag.Run", "Number.Count", "Number.Setpoint", "Float.Temp", "String.Name",
                                 "Array.Temps", "Register.Speed", "Counter.Parts", "System.LicenseOptions", "System.SerialNumber" }.OrderBy(s => s),
                         items.Keys.OrderBy(s => s));
            Assert.Equal(("21.5", "GOOD"), items["Float.Temp"]);
            Assert.Equal("[0, 2.5, 0]", items["Array.Temps"].value);
            Assert.Equal("False", items["Flag.LANTALOR_STOPPED"].value);

            runtime.Ask("set Name Line 1");
            WaitForList(host, l => l["String.Name"].value == "Line 1");

            Assert.Equal("ok", host.Ask("write Number.Count 42"));
            Assert.Equal("ok", host.Ask("write Array.Temps 1.5,2,3"));
            Assert.Equal("ok", host.Ask("write Register.Speed 1500"));
            Assert.Equal("ok", host.Ask("write String.Name Line 2"));
            Assert.Equal("42", runtime.Ask("get Count"));
            Assert.Equal("1.5,2,3", runtime.Ask("get Temps"));
            Assert.Equal("1500", runtime.Ask("get Speed"));
            Assert.Equal("Line 2", runtime.Ask("get Name"));

            Assert.Equal("error 0xC0040006", host.Ask("write Number.Setpoint 9"));
            Assert.Equal("0", runtime.Ask("get Setpoint"));

            runtime.Ask("valid 0");
            WaitForList(host, l => l["Flag.LANTALOR_STOPPED"].value == "True");
            runtime.Ask("valid 1");
            WaitForList(host, l => l["Flag.LANTALOR_STOPPED"].value == "False");
            Assert.Equal("shut down", host.Ask("quit"));
        }

        /// <summary>
        /// NSPlugin in UA mode: without the licence bit (System item 40, 0x100), which the runtime's
        /// input cannot set, values are zero and writes are dropped; with the bit set in the
        /// runtime's table real values are published.
        /// </summary>
        [Fact]
        public void NSPlugin_UaMode_KeepsTheLicenceGate()
        {
            StandIn runtime = StartOpcProject();
            runtime.Ask("set Count 5");
            Assert.Equal("error: LicenseOptions is a read-only System item", runtime.Ask("set LicenseOptions 256"));
            StandIn host = StartHost(ua: true);
            Dictionary<string, (string value, string quality)> items = WaitForList(host, l => l["Number.Count"].quality == "OUT_OF_SERVICE");
            Assert.Equal("0", items["Number.Count"].value);
            Assert.Equal("ok", host.Ask("write Number.Count 42"));
            Assert.Equal("5", runtime.Ask("get Count"));
            Assert.Equal("shut down", host.Ask("quit"));

            using (RuntimeTable table = RuntimeTable.Open(Path.Combine(_root, "table")))
                Assert.Equal(RuntimeTable.Ok, table.Write(DataItemType.System, 40, 0x100));
            host = StartHost(ua: true);
            items = WaitForList(host, l => l["Number.Count"].quality == "GOOD");
            Assert.Equal("5", items["Number.Count"].value);
            Assert.Equal("ok", host.Ask("write Number.Count 42"));
            Assert.Equal("42", runtime.Ask("get Count"));
        }

        #endregion

        #region Rules

        /// <summary>
        /// A connect string that is neither MySqlConnector nor ODBC takes melriVik's OLE DB path,
        /// which under Mono makes no connection (its finalizer would end the process): the query
        /// completes with the error code -1, as a failed connection gives, and melriVik keeps
        /// answering.
        /// </summary>
        [Fact]
        public void MelriVik_OleDbConnectString_UnderMono_LeavesItRunning()
        {
            _project = OpenNewProject(_root, "Plant");
            _dataWorks = _project.DataWorks;
            string temp = "$" + NewDataItem(_dataWorks, DataItemType.Float, "Temperature").OID.HexValue;
            CDataItem query = SqlChart("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=plant.mdb;User ID=admin;Password=;",
                                       $"SELECT t.temp = {temp} FROM t;").Single();
            Build();
            StandIn runtime = StartRuntime();
            StandIn melriVik = StartProgram("melriVik.exe");
            runtime.Ask("set Rows 7");
            for (int i = 0; i < 2; i++)
            {
                Trigger(runtime, query);
                Assert.Equal("-1", runtime.Ask("get Rows"));
            }
            Assert.False(melriVik.Process.HasExited);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A subchart from Begin to Return through a SQL block per statement, each as the SQL Block
        /// dialog's OK leaves it: its text (name, connect string, DSN, select type and the
        /// statement naming items by OID) and its expression (the block's query item and new
        /// Busy, Rows and Status items); saved. Returns the query items.
        /// </summary>
        private List<CDataItem> SqlChart(string connect, params string[] statements)
        {
            string status = "$" + NewDataItem(_dataWorks, DataItemType.Flag, "Busy").OID.HexValue + ",$" +
                            NewDataItem(_dataWorks, DataItemType.Number, "Rows").OID.HexValue + ",$" +
                            NewDataItem(_dataWorks, DataItemType.String, "Status").OID.HexValue;
            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            var queries = new List<CDataItem>();
            CBlockBase last = chart.StartBlock;
            for (int i = 0; i < statements.Length; i++)
            {
                CBlockBase sql = AddBlock(chart, BlockType.SQL, i + 1, 1);
                COID query = CSqlExpression.CreateSqlQueryOID(sql);
                sql.AuxInfo = $"Query{i}\n{connect}\n\nSingle\n{statements[i]}";
                sql.ExpressionString = $"SQL(${query.HexValue},{status},$0,$0)";
                sql.ParseExpressionString();
                Connect(last, sql);
                last = sql;
                queries.Add(_dataWorks.FindByOID(query));
            }
            Connect(last, chart.SecondaryBlock);
            chart.Save();
            chart.Unload();
            return queries;
        }

        /// <summary>The project built as Project > Build builds it: runtime ids, compiled charts, Plant.map.xml, Plant.css and Plant.cfg in its Runtime folder.</summary>
        private void Build()
        {
            NoModalWindows(_project.Build);
            Assert.Equal(0, BuildInformation.ErrorCount);
        }

        private StandIn StartOpcProject()
        {
            _project = OpenNewProject(_root, "Plant");
            _dataWorks = _project.DataWorks;
            NewDataItem(_dataWorks, DataItemType.Flag, "Run");
            NewDataItem(_dataWorks, DataItemType.Number, "Count");
            NewDataItem(_dataWorks, DataItemType.Number, "Setpoint", readOnly: true);
            NewDataItem(_dataWorks, DataItemType.Float, "Temp");
            NewDataItem(_dataWorks, DataItemType.String, "Name");
            NewArrayDataItem(_dataWorks, DataItemType.Float, "Temps", 3);
            NewDataItem(_dataWorks, DataItemType.Register, "Speed");
            NewDataItem(_dataWorks, DataItemType.Counter, "Parts");
            Build();
            return StartRuntime();
        }

        private StandIn StartRuntime()
        {
            StandIn runtime = StartProgram("lantalor10rt.exe", "\"" + _runtimeDir + "Plant.cfg\"");
            string line;
            while (!(line = runtime.ReadLine()).StartsWith("running"))
                Assert.StartsWith("note:", line);
            return runtime;
        }

        private StandIn StartHost(bool ua)
        {
            StandIn host = StartProgram("NSPluginHost.exe", ua ? "--ua" : "");
            string line = host.ReadLine();
            Assert.StartsWith("NSPluginNet4.dll loaded (" + (ua ? "UA" : "DA") + " mode)", line);
            host.ItemCount = int.Parse(Enumerable.Reverse(line.Split(' ')).Skip(1).First());
            return host;
        }

        private StandIn StartProgram(string exe, string args = "")
        {
            var program = new StandIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "bin", exe), args, Path.Combine(_root, "table"));
            _programs.Add(program);
            return program;
        }

        /// <summary>
        /// Plays the flowchart: requests the query and follows its trigger, which must go
        /// 1 -> 2 -> 3, with the return flag (if any) set while the query runs and cleared after.
        /// </summary>
        private static void Trigger(StandIn runtime, CDataItem query, string flag = null)
        {
            string item = "SqlQuery " + query.RTID.Index;
            Assert.Equal("ok", runtime.Ask("set " + item + " 1"));
            var states = new List<string> { "1" };
            bool flagSeen = false;
            var watch = Stopwatch.StartNew();
            while (states.Last() != "3" && watch.ElapsedMilliseconds < 20000)
            {
                string state = runtime.Ask("get " + item);
                if (state != states.Last())
                    states.Add(state);
                if (state == "2" && flag != null)
                    flagSeen |= runtime.Ask("get " + flag) == "1";
            }
            Assert.Equal(new[] { "1", "2", "3" }, states);
            if (flag != null)
            {
                Assert.True(flagSeen);
                Assert.Equal("0", runtime.Ask("get " + flag));
            }
        }

        private static Dictionary<string, (string value, string quality)> WaitForList(StandIn host, Func<Dictionary<string, (string value, string quality)>, bool> until)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                host.Send("list");
                var items = new Dictionary<string, (string, string)>();
                for (int i = 0; i < host.ItemCount; i++)
                {
                    // "<id> = <value> (<quality>, <access>)"
                    string line = host.ReadLine();
                    int eq = line.IndexOf(" = ", StringComparison.Ordinal), open = line.LastIndexOf(" (", StringComparison.Ordinal);
                    items[line.Substring(0, eq)] = (line.Substring(eq + 3, open - eq - 3), line.Substring(open + 2).Split(',')[0]);
                }
                if (until(items))
                    return items;
                Assert.True(watch.ElapsedMilliseconds < 10000, "the items never showed the expected values");
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Runs statements on the test database; a query's rows come back as "a|b|c".</summary>
        private static List<string> Sql(string connect, params string[] statements)
        {
            var rows = new List<string>();
            using (var connection = new OdbcConnection(connect))
            {
                connection.Open();
                foreach (string statement in statements)
                {
                    using (var command = new OdbcCommand(statement, connection))
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
                    }
                }
            }
            return rows;
        }

        /// <summary>A program started as its users start it (under Mono), talked to through its input and output.</summary>
        private sealed class StandIn : IDisposable
        {
            private readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
            public Process Process { get; }
            public int ItemCount { get; set; }

            public StandIn(string exe, string args, string tablePath)
            {
                var start = new ProcessStartInfo("mono", "\"" + Path.GetFullPath(exe) + "\" " + args)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                start.EnvironmentVariables["LANTALOR_RUNTIME_TABLE"] = tablePath;
                Process = new Process { StartInfo = start };
                Process.OutputDataReceived += (s, e) => { if (e.Data != null) _lines.Add(e.Data); };
                Process.ErrorDataReceived += (s, e) => { };
                Process.Start();
                Process.BeginOutputReadLine();
                Process.BeginErrorReadLine();
            }

            public void Send(string command)
            {
                Process.StandardInput.WriteLine(command);
                Process.StandardInput.Flush();
            }

            public string ReadLine()
            {
                Assert.True(_lines.TryTake(out string line, 20000), "no answer from " + Process.StartInfo.Arguments);
                return line;
            }

            public string Ask(string command)
            {
                Send(command);
                return ReadLine();
            }

            public void Dispose()
            {
                try
                {
                    if (!Process.HasExited)
                    {
                        Send("quit");
                        if (!Process.WaitForExit(5000))
                            Process.Kill();
                    }
                }
                catch (InvalidOperationException)
                {
                }
                catch (IOException)
                {
                }
            }
        }

        #endregion
    }
}
