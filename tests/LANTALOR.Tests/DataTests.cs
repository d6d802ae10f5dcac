using System.Data;
using System.Windows.Forms;
using System.Xml;
using LANTALOR.Net.DataAccessLayer;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Tests
{
    /// <summary>
    /// Parts 004 and 005: a project made from the templates and opened as the IDE opens it (its data
    /// loaded through the DAL and the data-items manager), its runtime files, the rules the
    /// operand and SQL texts rest on, and a subchart's params and locals as its Begin block edits them.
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
        /// packed ".n" numbers (CItemRef.Field2IndexMap) and CDataItemRef's parse agree.
        /// </summary>
        [Fact]
        public void TimerFieldReference_RoundTripsThroughExpressionText()
        {
            CDataWorks dataWorks = _project.DataWorks;
            CDataItem timer = dataWorks.CreateNewDataItem(DataItemType.Timer);
            dataWorks.AddDataItem(timer);
            Assert.Equal(DataItemType.Struct, timer.BaseType);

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
        /// A byte constant, given as a character or in hex, written into expression text reads back
        /// as the same byte, as a Call block's argument for a Byte param is read.
        /// </summary>
        [Fact]
        public void ByteConstant_RoundTripsThroughExpressionText()
        {
            NoModalWindows(() =>
            {
                foreach (CConstItemRef constant in new[] { new CConstItemRef((byte)'A'), new CConstItemRef(DataItemType.Byte, "0x41") })
                    Assert.Equal(0x41, new CConstItemRef(DataItemType.Byte, constant.GetStringForExpression()).GetByteConstantValue());
            });
        }

        /// <summary>
        /// What a data item's text rules work out reaches the caller: a logical ID's type and
        /// index, a type's least and most item counts, a float's and a byte's display text.
        /// </summary>
        [Fact]
        public void LogicalIDTypeLimitsAndValueText_ReachTheCaller()
        {
            var ratio = new CFloat();
            Assert.True(ratio.ExtractLogicalID(" " + UIResources_Invariant.DIPrefix_Number + "12", out DataItemType type, out uint index));
            Assert.Equal((DataItemType.Number, 12u), (type, index));
            Assert.True(CDataItem.GetMinDataItemsForType(DataItemType.Comm, out int least));
            Assert.True(CDataItem.GetMaxDataItemsForType(DataItemType.Comm, out int most));
            Assert.Equal((1, 255), (least, most));
            Assert.True(ratio.FormatValue(1e20, out string floatText));
            Assert.True(new CLantalorByte().FormatValue(7, out string byteText));
            Assert.Equal(("1E+20", "0x07"), (floatText, byteText));
        }

        /// <summary>
        /// The 8.x upgrader's query text (CSqlQuery), written into a SQL block's text as the
        /// upgrader writes it, is what the block parses: columns, table and conditions come back
        /// with their data items, and the text is rewritten in the block's own form.
        /// </summary>
        [Fact]
        public void UpgradedQueryText_ParsesAsSqlBlock()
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

            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            CBlockBase block = AddBlock(chart, BlockType.SQL, 1, 0);
            block.AuxInfo = "Levels\nProvider=ODBC;DSN=plant\nplant\nSingle\n" + text;
            block.ParseExpressionString();
            SqlQuery query = ((CSqlExpression)block.Expression).Query;
            Assert.Equal(SqlQueryType.Select, query.QueryType);
            SqlParam column = Assert.Single(query.GetParams(SqlItemType.Select));
            Assert.Equal(level.OID, column.ItemOID);
            SqlParam condition = Assert.Single(query.GetParams(SqlItemType.Where));
            Assert.Equal(limit.OID, condition.ItemOID);
            Assert.Equal(">=", condition.GetOperator());
            Assert.Equal("Tanks", Assert.Single(query.GetParams(SqlItemType.From)).Table);
            Assert.Equal("SELECT Tanks.Level FROM Tanks WHERE Tanks.Limit >= ::=Limit;", query.GetQueryString(SqlQuery.StringOptions.ForRuntime));
            // The block's text is written back naming the items by OID, as its dialog writes it.
            Assert.EndsWith($"\nSELECT Tanks.Level = ${level.OID.HexValue} FROM Tanks WHERE Tanks.Limit >= ${limit.OID.HexValue};", block.AuxInfo);
        }

        /// <summary>
        /// A SQL block's table whose name holds a keyword (SETTINGS holds SET) is read as the name:
        /// the updated column comes back with its table and data item.
        /// </summary>
        [Fact]
        public void SqlBlock_TableNamedWithAKeyword_ParsesItsColumn()
        {
            CDataItem level = NewDataItem(_project.DataWorks, DataItemType.Number, "Level", "");
            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            CBlockBase block = AddBlock(chart, BlockType.SQL, 1, 0);
            block.AuxInfo = $"Settings\nProvider=ODBC;DSN=plant\nplant\nSingle\nUPDATE SETTINGS SET Level = ${level.OID.HexValue}";
            block.ParseExpressionString();
            SqlParam column = Assert.Single(((CSqlExpression)block.Expression).Query.GetParams(SqlItemType.Select));
            Assert.Equal("SETTINGS", column.Table);
            Assert.Equal("Level", column.Column);
            Assert.Equal(level.OID, column.ItemOID);
        }

        /// <summary>
        /// An 8.x query whose ORDER BY names a column with no ASC or DESC is read by the upgrader
        /// and written back with the column alone.
        /// </summary>
        [Fact]
        public void UpgradedQueryText_OrderByWithoutDirection_KeepsTheColumn()
        {
            NewDataItem(_project.DataWorks, DataItemType.Number, "Level", "");
            var log = new UpgradeLog(Path.Combine(_root, "upgrade.log"), false);
            log.StartStopWatch();
            CSqlQuery.SetLog(log);
            var upgraded = new CSqlQuery(_project.LantalorDS, new SqlMiscStore { FromNames = "Level" })
            {
                QueryString = "select Tanks.Level from Tanks order by Tanks.Level"
            };
            upgraded.SetQueryType("SELECT");
            upgraded.UpdateFromSqlString();
            log.Close();
            Assert.Equal("SELECT Tanks.Level = ::=Level FROM Tanks ORDER BY Tanks.Level ;", upgraded.GetQueryString());
        }

        /// <summary>
        /// A SQL block's query read again from its saved text holds each column, condition and
        /// table once.
        /// </summary>
        [Fact]
        public void SqlBlock_QueryReadAgainFromItsText_HoldsEachParamOnce()
        {
            CDataItem level = NewDataItem(_project.DataWorks, DataItemType.Number, "Level", "");
            CDataItem limit = NewDataItem(_project.DataWorks, DataItemType.Number, "Limit", "");
            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            CBlockBase block = AddBlock(chart, BlockType.SQL, 1, 0);
            block.AuxInfo = $"Levels\nProvider=ODBC;DSN=plant\nplant\nSingle\nSELECT Tanks.Level = ${level.OID.HexValue} FROM Tanks WHERE Tanks.Limit >= ${limit.OID.HexValue} ORDER BY Tanks.Level";
            block.ParseExpressionString();
            SqlQuery query = ((CSqlExpression)block.Expression).Query;
            query.UpdateFromAuxInfo(query.GetAuxInfo());
            Assert.Equal(4, query.ParamList.Count);
            Assert.Equal("SELECT Tanks.Level FROM Tanks WHERE Tanks.Limit >= ::=Limit ORDER BY Tanks.Level ;", query.GetQueryString(SqlQuery.StringOptions.ForRuntime));
        }

        /// <summary>A reference's base item, as the expressions' item lists take it.</summary>
        private class BaseItemProbe : CDataItemRef
        {
            public BaseItemProbe(CDataItem di, COID contextOID) : base(di, contextOID) { }
            public CDataItem BaseItem => GetCopyOfBaseDataItem();
        }

        /// <summary>
        /// A local whose OID carries the local type (its value type in the third field), referenced
        /// from a block of its chart, is found in that chart's locals.
        /// </summary>
        [Fact]
        public void LocalReferencedFromItsChart_GivesItsBaseItem()
        {
            CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Subchart);
            CDataItem local = _project.DataWorks.CreateNewLocal(DataItemType.Number, chart.OID, 0);
            local.OID = new COID(ObjectType.DataItem, (byte)DataItemType.Local, (byte)DataItemType.Local, (byte)DataItemType.Number, chart.OID.ChartID, 0);
            local.TypeOID = new COID();
            chart.UpdateLocals(new List<CDataItem> { local });
            CBlockBase block = AddBlock(chart, BlockType.Compare, 1, 0);
            Assert.Same(local, new BaseItemProbe(local, block.OID).BaseItem);
        }

        /// <summary>
        /// A subchart's params and locals as its Begin block's dialog edits them: a later OK
        /// deletes the param left out and keeps the renamed one; saved, they load again with
        /// their chart.
        /// </summary>
        [Fact]
        public void BeginBlockDialog_ParamsAndLocals_SavedWithTheirChart_LeftOutOnesDeleted()
        {
            CFlowchart chart = null;
            COID first = null, second = null;
            List<string> messages = RunUI(() =>
            {
                chart = NewChartThroughFlowView(_project, FCKind.Subchart);
                EditBeginBlock(chart, dialog =>
                {
                    TypeTagname(dialog, "ParamGrid", 0, "First");
                    TypeTagname(dialog, "ParamGrid", 1, "Second");
                    TypeTagname(dialog, "LocalGrid", 0, "Ratio");
                    // A new row starts as a Byte, which a local cannot be: its type is chosen.
                    Field<DataGridView>(dialog, "LocalGrid")[1, 0].Value = "Float";
                });
                first = chart.ParamList[0].OID;
                second = chart.ParamList[1].OID;
                EditBeginBlock(chart, dialog =>
                {
                    Field<DataGridView>(dialog, "ParamGrid").CurrentCell = Field<DataGridView>(dialog, "ParamGrid")[0, 0];
                    PressButton(dialog, "Delete");
                    TypeTagname(dialog, "ParamGrid", 0, "Renamed");
                    TypeTagname(dialog, "ParamGrid", 1, "Added");
                });
            });
            Assert.Empty(messages);

            CDataWorks reloaded = SaveAndReopen();
            List<CDataItem> parameters = reloaded.GetListOfParams(chart.OID);
            Assert.Equal(new[] { "Renamed", "Added" }, parameters.Select(o => o.Tagname));
            Assert.Equal(second, parameters[0].OID);
            Assert.All(parameters, o => Assert.Equal(chart.OID, o.FCOID));
            Assert.Null(reloaded.FindByOID(first));
            CDataItem ratio = Assert.Single(reloaded.GetListOfLocals(chart.OID));
            Assert.IsType<CLocal>(ratio);
            Assert.Equal("Ratio", ratio.Tagname);
            Assert.Equal(DataItemType.Float, ratio.DataType);
            Assert.Equal(chart.OID, ratio.FCOID);
        }

        /// <summary>The chart's Begin block dialog, opened as the FlowView window opens it but not modally, edited and closed with OK.</summary>
        private static void EditBeginBlock(CFlowchart chart, Action<Form> edit)
        {
            chart.Load();
            using (Form dialog = FrmFlowView.CreateBlockDialog(chart.StartBlock, EditDialogTab.expression))
            {
                dialog.Show();
                Application.DoEvents();
                edit(dialog);
                PressButton(dialog, "OK");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        /// <summary>Types a tag name into the row's tag name cell of the grid, as a user ends an edit there.</summary>
        private static void TypeTagname(Form dialog, string gridName, int row, string tagname)
        {
            var grid = Field<DataGridView>(dialog, gridName);
            Invoke(dialog, "Grid_Click", grid, EventArgs.Empty);
            grid.CurrentCell = grid[0, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = tagname;
            grid.EndEdit();
            Application.DoEvents();
        }

        #endregion
    }
}
