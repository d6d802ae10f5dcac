using System.Data;
using System.Xml;
using LANTALOR.Net.DataAccessLayer;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Tests
{
    /// <summary>
    /// Parts 004 and 005: a project made from the templates and opened as the IDE opens it (its data
    /// loaded through the DAL and the data-items manager), its runtime files, and the rules the
    /// operand and SQL texts rest on.
    /// </summary>
    public class DataTests : TemporaryFolderTests
    {
        public DataTests() : base("data-tests")
        {
            _project = OpenNewProject(_root, "Plant");
        }

        /// <summary>The project saved, closed and opened again; returns its data items.</summary>
        private CDataWorks SaveAndReopen()
        {
            _project.Save();
            _project.Close();
            _project = OpenProject(Path.Combine(_root, "Plant", "Plant.lantalor"));
            return _project.DataWorks;
        }

        #region Main paths

        [Fact]
        public void NewProject_LoadsThroughDal_WithTheSystemItemsOfTheSupportFile()
        {
            CDataWorks dataWorks = _project.DataWorks;

            Assert.Equal(DAL.CurrentProjectSchema, _project.LantalorDS.Schema[0].dbSchema);
            Assert.Single(_project.LantalorDS.Project);
            Assert.Equal(32, _project.LantalorDS.FlowchartGroups.Count);
            // Every line of the CSV names a system item of the template with the same tag.
            foreach (string line in File.ReadAllLines(Path.Combine(App.SupportDir, "System Dataitems.csv")))
            {
                string[] fields = line.Split(',');
                CDataItem item = dataWorks.FindByOID(new COID(fields[0]));
                Assert.NotNull(item);
                Assert.Equal(fields[3], item.Tagname);
                Assert.Equal(DataItemType.System, item.BaseType);
                Assert.True(item.ReadOnly);
            }
        }

        [Fact]
        public void DataItemAndLocal_Created_Saved_FoundAgainAfterReload()
        {
            CDataWorks dataWorks = _project.DataWorks;
            CDataItem number = NewDataItem(dataWorks, DataItemType.Number, "Speed", "12");
            var chartOID = new COID(ObjectType.Flowchart, (byte)FCKind.Subchart, 0, 0, 3, 0);
            CDataItem local = dataWorks.CreateNewLocal(DataItemType.Float, chartOID, 1);
            local.Tagname = "Ratio";
            dataWorks.AddDataItem(local);
            Assert.True(dataWorks.HasChanges);
            CDataWorks reloaded = SaveAndReopen();
            Assert.False(dataWorks.HasChanges);

            CDataItem speed = reloaded.FindByTagname("Speed");
            Assert.NotNull(speed);
            Assert.Equal(number.OID, speed.OID);
            Assert.Equal(DataItemType.Number, speed.BaseType);
            Assert.Equal("12", speed.InitValueString);
            Assert.Same(speed, reloaded.FindByTypeAndIndex(DataItemType.Number, speed.LogicalIndex));
            CDataItem ratio = Assert.Single(reloaded.GetListOfLocals(chartOID));
            Assert.IsType<CLocal>(ratio);
            Assert.Equal("Ratio", ratio.Tagname);
            Assert.Equal(DataItemType.Float, ratio.DataType);
            Assert.Equal(chartOID, ratio.FCOID);
            Assert.Empty(reloaded.GetListOfLocals(4));
        }

        [Fact]
        public void Build_WritesTheRuntimeFiles_AndTheyReadBackWithTheValuesGiven()
        {
            CDataWorks dataWorks = _project.DataWorks;
            CDataItem number = NewDataItem(dataWorks, DataItemType.Number, "Count", "7");
            CDataItem ratio = NewDataItem(dataWorks, DataItemType.Float, "Ratio", "2.5");
            CDataItem text = NewDataItem(dataWorks, DataItemType.String, "Message", "hello");
            text.MaxStringLen = 20;
            CDataItem pump = NewDataItem(dataWorks, DataItemType.Output, "Pump", "250");
            CDataItem table = NewArrayDataItem(dataWorks, DataItemType.Number, "Table", 4);
            dataWorks.UpdateArrayInitialValues(table.OID, new List<string> { "", "11", "", "13" });

            string runtimeDir = App.ProjInfo.RuntimeDir;
            _project.Build();

            // Runtime IDs: the template's system items keep theirs, new items get the next free
            // index of their type, the array's elements a block of their own type.
            Assert.Equal(new CRTID(DataItemType.System, 0x38), dataWorks.FindByTagname("OPCStatus").RTID);
            Assert.Equal(DataItemType.Number, number.RTID.RootType);
            Assert.Equal(DataItemType.Array, table.RTID.RootType);
            Assert.Equal(DataItemType.Number, table.ArrayRTID.RootType);
            Assert.NotEqual(number.RTID.Index, table.ArrayRTID.Index);

            // The compiled data file.
            using (var br = new BinaryReader(File.OpenRead(Path.Combine(runtimeDir, "Plant.csd"))))
            {
                var header = new CSD_Header();
                header.Read(br);
                Assert.Equal(CDataWorks.CompiledDataSignature, header.Signature);
                var typeHeader = new CSD_DataTypeHeader();
                typeHeader.Read(br);
                var typeCounts = new Dictionary<DataItemType, int>();
                for (int i = 0; i < typeHeader.Count; i++)
                {
                    var def = new CSD_DataTypeDef();
                    def.Read(br);
                    typeCounts[(DataItemType)def.Type] = def.Count;
                }
                Assert.Equal(0x3A, typeCounts[DataItemType.System]);
                Assert.Equal((int)table.ArrayRTID.Index + 4, typeCounts[DataItemType.Number]);

                var pulseHeader = new CSD_PulseHeader();
                pulseHeader.Read(br);
                Assert.Equal(1, pulseHeader.Count);
                var pulse = new CSD_PulseDef();
                pulse.Read(br);
                Assert.Equal(pump.RTID.Index, pulse.OutputIndex);
                Assert.Equal(250u, pulse.PulseValue);

                var stringHeader = new CSD_StringHeader();
                stringHeader.Read(br);
                Assert.Equal(1, stringHeader.Count);
                var stringDef = new CSD_StringDef();
                stringDef.Read(br);
                Assert.Equal(21, stringDef.MaxLength);

                var arrayHeader = new CSD_ArrayHeader();
                arrayHeader.Read(br);
                Assert.Equal(1, arrayHeader.Count);
                var arrayDef = new CSD_ArrayDef();
                arrayDef.Read(br);
                Assert.Equal(table.ArrayRTID, arrayDef.RTID);
                Assert.Equal(4, arrayDef.Count);

                var initHeader = new CSD_InitialValHeader();
                initHeader.Read(br);
                var initVals = new List<CSD_InitialValDef>();
                for (int i = 0; i < initHeader.Count; i++)
                {
                    var def = new CSD_InitialValDef();
                    def.Read(br);
                    initVals.Add(def);
                }
                Assert.Equal(7, initVals.Single(o => o.RTID == number.RTID).IntVal);
                Assert.Equal(2.5, initVals.Single(o => o.RTID == ratio.RTID).FloatVal);
                Assert.Equal(11, initVals.Single(o => o.RTID == table.ArrayRTID.GetOffsetRTID(1)).IntVal);
                Assert.Equal(13, initVals.Single(o => o.RTID == table.ArrayRTID.GetOffsetRTID(3)).IntVal);
                Assert.Equal(4, initVals.Count);

                Assert.Equal(1u, br.ReadUInt32());
                Assert.Equal(text.RTID.RawValue, br.ReadUInt32());
                Assert.Equal(5, br.ReadUInt16());
                Assert.Equal("hello", System.Text.Encoding.Unicode.GetString(br.ReadBytes(10)));
                Assert.Equal(br.BaseStream.Length, br.BaseStream.Position);
            }

            // The OPC plug-in's map, read the way NSPlugin reads it.
            var map = new syroDexMapDS();
            using (var reader = XmlReader.Create(Path.Combine(runtimeDir, "Plant.map.xml")))
                map.ReadXml(reader, XmlReadMode.ReadSchema);
            Assert.Equal(dataWorks.DataItemList.Count, map.DataItem.Count);
            syroDexMapDS.DataItemRow tableRow = map.DataItem.Single(r => r.Tagname == "Table");
            Assert.Equal(table.RTID, new CRTID(tableRow.RTID));
            Assert.Equal(table.ArrayRTID, new CRTID(tableRow.ArrayRTID));
            Assert.Equal(4, tableRow.ArraySize);
            Assert.Equal(DataItemType.Number, (DataItemType)tableRow.ArrayType);
            Assert.Equal("7", map.DataItem.Single(r => r.Tagname == "Count").InitialValue);
            Assert.True(map.DataItem.Single(r => r.Tagname == "SerialNumber").ReadOnly);

            // The SQL file melriVik reads.
            var sql = new LantalorSqlDataSet();
            using (var reader = XmlReader.Create(Path.Combine(runtimeDir, "Plant.css")))
                sql.ReadXml(reader, XmlReadMode.ReadSchema);
            Assert.Single(sql.Schema);
        }

        #endregion

        #region Rules

        /// <summary>
        /// A timer field written into expression text in each encoding comes back as the same field:
        /// packed ".n" numbers (CItemRef.Field2IndexMap) and CDataItemRef's parse agree, and the
        /// static maps have distinct keys.
        /// </summary>
        [Fact]
        public void TimerFieldReference_RoundTripsThroughExpressionText()
        {
            CDataWorks dataWorks = _project.DataWorks;
            CDataItem timer = dataWorks.CreateNewDataItem(DataItemType.Timer);
            dataWorks.AddDataItem(timer);
            Assert.Equal(DataItemType.Struct, timer.BaseType);
            Assert.Equal(22, CDataItem.DIFilter.Count);

            foreach (FieldType field in new[] { FieldType.TimerAccum, FieldType.TimerPreset, FieldType.TimerDone, FieldType.TimerEnable })
            {
                foreach (COID.FieldEncode encoding in new[] { COID.FieldEncode.Append, COID.FieldEncode.EmbedAll, COID.FieldEncode.EmbedAllButArrays })
                {
                    var reference = new CDataItemRef(timer, new COID()) { FieldType = field };
                    string text = reference.GetStringForExpression(encoding);
                    var parsed = new CDataItemRef(text, encoding, new COID());
                    Assert.Same(timer, parsed.DataItem);
                    Assert.Equal(field, parsed.FieldType);
                }
            }
            Assert.EndsWith(".2", new CDataItemRef(timer, new COID()) { FieldType = FieldType.TimerPreset }.GetStringForExpression(COID.FieldEncode.Append));
        }

        /// <summary>
        /// The 8.x upgrader's query text (CSqlQuery) is what the IDE's SQL block (SqlQuery) parses:
        /// columns, table and conditions come back with their data items, and the runtime rows
        /// carry the item types melriVik matches (Select, Where).
        /// </summary>
        [Fact]
        public void UpgradedQueryText_ParsesAsSqlBlock_AndGivesTheRuntimeRows()
        {
            CDataWorks dataWorks = _project.DataWorks;
            CDataItem level = NewDataItem(dataWorks, DataItemType.Number, "Level", "");
            CDataItem limit = NewDataItem(dataWorks, DataItemType.Number, "Limit", "");

            var log = new UpgradeLog(Path.Combine(_root, "upgrade.log"), false);
            log.StartStopWatch();
            CSqlQuery.SetLog(log);
            var upgraded = new CSqlQuery(_project.LantalorDS, new SqlMiscStore { FromNames = "Level", WhereNames = "Limit" })
            {
                QueryString = "select Tanks.Level from Tanks where Tanks.Limit >= ::=Limit"
            };
            upgraded.SetQueryType("SELECT");
            upgraded.UpdateFromSqlString();
            string text = upgraded.GetQueryString();
            log.Close();
            Assert.Equal("SELECT Tanks.Level = ::=Level FROM Tanks WHERE Tanks.Limit >= ::=Limit;", text);

            COID queryOID = new COID(ObjectType.DataItem, (byte)DataItemType.SqlQuery, (byte)DataItemType.SqlQuery, 0, 1, 5);
            CDataItem queryItem = dataWorks.CreateSqlDataItem(queryOID);
            Assert.Equal("SQL_0001_0005", queryItem.Tagname);
            var query = new SqlQuery(queryOID, "Levels\nProvider=ODBC;DSN=plant\nplant\nSingle\n" + text);
            Assert.Equal(SqlQueryType.Select, query.QueryType);
            SqlParam column = Assert.Single(query.GetParams(SqlItemType.Select));
            Assert.Equal(level.OID, column.ItemOID);
            SqlParam condition = Assert.Single(query.GetParams(SqlItemType.Where));
            Assert.Equal(limit.OID, condition.ItemOID);
            Assert.Equal(">=", condition.GetOperator());
            Assert.Equal("Tanks", Assert.Single(query.GetParams(SqlItemType.From)).Table);
            Assert.Equal("SELECT Tanks.Level FROM Tanks WHERE Tanks.Limit >= ::=Limit;", query.GetQueryString(SqlQuery.StringOptions.ForRuntime));

            dataWorks.Build();
            dataWorks.SqlManager.Open();
            foreach (SqlParam param in query.ParamList)
                param.UpdateRTID(dataWorks);
            dataWorks.SqlManager.UpdateQuery(query, queryItem.RTID, null, null, null, null, null);
            var sql = new LantalorSqlDataSet();
            using (var reader = XmlReader.Create(Path.Combine(App.ProjInfo.RuntimeDir, "Plant.css")))
                sql.ReadXml(reader, XmlReadMode.ReadSchema);
            Assert.Equal(queryItem.RTID.HexValue, sql.Query.Single().QueryRTID);
            Assert.Equal((int)SqlItemType.Select, sql.Param.Single(p => p.ItemName == "::=Level").ItemType);
            Assert.Equal((int)SqlItemType.Where, sql.Param.Single(p => p.ItemName == "::=Limit").ItemType);
            Assert.Equal(level.RTID.HexValue, sql.Param.Single(p => p.ItemName == "::=Level").ItemRTID);
        }

        /// <summary>The Begin block's edited lists replace a chart's params: left-out ones are deleted, kept ones keep their chart.</summary>
        [Fact]
        public void UpdateParams_DeletesLeftOut_KeepsAndAddsTheOthers()
        {
            CDataWorks dataWorks = _project.DataWorks;
            var chartOID = new COID(ObjectType.Flowchart, (byte)FCKind.Subchart, 0, 0, 2, 0);
            LantalorDataSet.FlowchartRow chart = _project.LantalorDS.Flowchart.NewFlowchartRow();
            chart.OID = chartOID.HexValue;
            chart.Name = "Fill";
            _project.LantalorDS.Flowchart.Rows.Add(chart);
            CDataItem first = dataWorks.CreateNewParam(DataItemType.Number, chartOID, 0);
            CDataItem second = dataWorks.CreateNewParam(DataItemType.Number, chartOID, 1);
            dataWorks.AddDataItem(first);
            dataWorks.AddDataItem(second);
            List<CDataItem> oldList = dataWorks.GetListOfParams(chartOID);

            // As DlgBeginBlock builds them: detached items with the OID, tag and order only.
            var edited = new CDataItem(_project.LantalorDS) { OID = second.OID, Tagname = "Renamed", LogicalIndex = 0, DisplayOrder = 0 };
            var added = new CDataItem(_project.LantalorDS) { OID = new COID(ObjectType.DataItem, (byte)DataItemType.Param, (byte)DataItemType.Flag, 0, 2, 7), Tagname = "Added", LogicalIndex = 1, DisplayOrder = 1 };
            dataWorks.UpdateParams(oldList, new List<CDataItem> { edited, added });
            CDataWorks reloaded = SaveAndReopen();
            List<CDataItem> parameters = reloaded.GetListOfParams(2);
            Assert.Equal(new[] { "Renamed", "Added" }, parameters.Select(o => o.Tagname));
            Assert.All(parameters, o => Assert.Equal(chartOID, o.FCOID));
            Assert.Null(reloaded.FindByOID(first.OID));
        }

        #endregion
    }
}
