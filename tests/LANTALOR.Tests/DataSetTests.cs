using System.Data;
using System.Text;
using System.Xml;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Tests
{
	/// <summary>
	/// The project, chart and SQL files are DataSet XML: written without schema (UTF-16, indented,
	/// as the DAL and DataWorks write them) and read back with XmlReadMode.ReadSchema.
	/// </summary>
	public class DataSetTests : TestSupport
	{
		/// <summary>Two rows per table, every column a distinct value; relation columns take the parent's value.</summary>
		static void Fill(DataSet ds)
		{
			int seed = 1;
			foreach (DataTable table in ds.Tables)
				for (int r = 0; r < 2; r++)
				{
					DataRow row = table.NewRow();
					foreach (DataColumn column in table.Columns)
					{
						var parent = table.ParentRelations.Cast<DataRelation>().FirstOrDefault(rel => rel.ChildColumns[0] == column);
						Type t = column.DataType;
						row[column] = parent != null ? parent.ParentTable.Rows[r][parent.ParentColumns[0]]
							: t == typeof(string) ? "v" + seed
							: t == typeof(bool) ? (object)(seed % 2 == 1)
							: t == typeof(DateTime) ? new DateTime(2020, 1, 2, 3, 4, 5).AddDays(seed)
							: Convert.ChangeType(seed, t);
						seed++;
					}
					table.Rows.Add(row);
				}
			ds.AcceptChanges();
		}

		static T RoundTrip<T>(T ds, out string text) where T : DataSet, new()
		{
			var stream = new MemoryStream();
			var writer = new XmlTextWriter(stream, Encoding.Unicode) { Formatting = Formatting.Indented, Indentation = 1, IndentChar = '\t' };
			ds.WriteXml(writer);
			writer.Flush();
			text = Encoding.Unicode.GetString(stream.ToArray());
			stream.Position = 0;
			var copy = new T();
			copy.ReadXml(new XmlTextReader(stream), XmlReadMode.ReadSchema);
			return copy;
		}

		static void AssertSameData(DataSet expected, DataSet actual)
		{
			Assert.Equal(expected.Tables.Count, actual.Tables.Count);
			foreach (DataTable table in expected.Tables)
			{
				DataTable read = actual.Tables[table.TableName];
				Assert.Equal(table.Rows.Count, read.Rows.Count);
				for (int r = 0; r < table.Rows.Count; r++)
					foreach (DataColumn column in table.Columns)
						Assert.Equal(table.Rows[r][column], read.Rows[r][column.ColumnName]);
			}
		}

		[Fact]
		public void ProjectChartAndSqlFilesKeepEveryColumnAndRelation()
		{
			// The project file: every column, the schema line and the build messages.
			var ds = new LantalorDataSet();
			Fill(ds);
			ds.Schema[0].dbSchema = 16;
			var read = RoundTrip(ds, out string text);
			AssertSameData(ds, read);

			// The DAL reads the schema version as text from the line after the first "<Schema>".
			string[] lines = text.Split('\n').Select(l => l.Trim()).ToArray();
			Assert.Equal("<dbSchema>16</dbSchema>", lines[Array.IndexOf(lines, "<Schema>") + 1]);

			// BuildInformation saves and loads the messages by column position.
			BuildInformation.Clear();
			BuildInformation.AddMessage(new BuildMessage { Index = 3, Tool = ToolType.FlowView, DocOID = new COID(0x0102030405060708UL), ObjID = 7, Message = "text", Severity = Severity.Warning, GUID = "g", AuxInfo = "a" });
			BuildInformation.Save(ds.BuildMessages);
			BuildInformation.Load(RoundTrip(ds, out _).BuildMessages);
			BuildMessage msg = BuildInformation.GetAt(0);
			Assert.Equal((ToolType.FlowView, "0102030405060708", 7, "text", Severity.Warning, "g", "a"),
				(msg.Tool, msg.DocOID.HexValue, msg.ObjID, msg.Message, msg.Severity, msg.GUID, msg.AuxInfo));
			BuildInformation.Clear();

			// A chart file: every column and relation.
			var chartDS = new FlowchartDS();
			Fill(chartDS);
			var chart = RoundTrip(chartDS, out _);
			AssertSameData(chartDS, chart);
			Assert.Equal(new[] { "FK_Flowchart_Block", "FK_Connector_Point" }, chart.Relations.Cast<DataRelation>().Select(r => r.RelationName));
			Assert.All(chart.Block, b => Assert.NotNull(b.GetParentRow("FK_Flowchart_Block")));
			Assert.All(chart.Point, p => Assert.NotNull(p.GetParentRow("FK_Connector_Point")));

			// A connector added after loading gets a new ID (CFlowchart.CreateConnectors reads it back
			// and hangs the points on it).
			var connector = chart.Connector.NewConnectorRow();
			chart.Connector.Rows.Add(connector);
			Assert.True(connector.ID > chart.Connector.Take(2).Max(c => c.ID));

			// Changing a chart's OID carries its blocks along (CFlowchart.ChangeChartID).
			chart.EnforceConstraints = false;
			chart.Flowchart[0].OID = "0000000000000099";
			chart.EnforceConstraints = true;
			Assert.Equal("0000000000000099", chart.Block[0].FlowchartOID);

			// The SQL file: every column and relation.
			var sqlDS = new LantalorSqlDataSet();
			Fill(sqlDS);
			var sql = RoundTrip(sqlDS, out _);
			AssertSameData(sqlDS, sql);
			Assert.All(sql.Param, p => Assert.Equal(p.QueryOID, ((LantalorSqlDataSet.QueryRow)p.GetParentRow("FK_Query_Param")).QueryOID));
		}
	}
}
