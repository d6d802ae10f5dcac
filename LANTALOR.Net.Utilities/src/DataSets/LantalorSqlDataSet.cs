/*
 * Holds the runtime SQL file as three tables: a version row, one row per query, and each query's
 * parameters tied to it by QueryOID. The constructor adds the tables before the relation, since
 * the relation reaches its columns through the typed accessors, which look tables up by name.
 * AddSchemaRow creates and attaches a row in one call. Queries and parameters are made with
 * New…Row and then added through Rows.
 */
using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// The runtime SQL file (&lt;name&gt;.css): the queries of the project's SQL blocks and their
	/// parameters, written by DataWorks and read by melriVik.
	/// </summary>
	public class LantalorSqlDataSet : DataSet
	{
		public LantalorSqlDataSet() : base("LantalorSqlDataSet")
		{
			Tables.Add(new SchemaDataTable());
			Tables.Add(new QueryDataTable());
			Tables.Add(new ParamDataTable());
			// The relation makes Query.QueryOID unique and requires each Param's QueryOID to match
			// an existing query. Queries therefore go in before their parameters, and deleting a
			// query cascades to them.
			Relations.Add("FK_Query_Param", Query.Columns["QueryOID"], Param.Columns["QueryOID"]);
		}

		public SchemaDataTable Schema => (SchemaDataTable)Tables["Schema"];
		public QueryDataTable Query => (QueryDataTable)Tables["Query"];
		public ParamDataTable Param => (ParamDataTable)Tables["Param"];

		public class SchemaDataTable : TypedTable<SchemaRow>
		{
			public SchemaDataTable() : base("Schema") { }

			/// <summary>
			/// AddSchemaRow builds the row, sets its version and attaches it, so AddSchemaRow(3)
			/// leaves a row with dbSchema 3 in Rows. Each call adds another row, and nothing stops
			/// a second version row.
			/// </summary>
			public SchemaRow AddSchemaRow(int dbSchema)
			{
				SchemaRow row = NewTypedRow();
				row.dbSchema = dbSchema;
				Rows.Add(row);
				return row;
			}
		}

		public class SchemaRow : TypedRow
		{
			internal SchemaRow(DataRowBuilder builder) : base(builder) { }
			public int dbSchema { get => Get<int>(); set => Set(value); }
		}

		public class QueryDataTable : TypedTable<QueryRow>
		{
			public QueryDataTable() : base("Query") { }
			public QueryRow NewQueryRow() => NewTypedRow();
		}

		public class QueryRow : TypedRow
		{
			internal QueryRow(DataRowBuilder builder) : base(builder) { }
			public string QueryOID { get => Get<string>(); set => Set(value); }
			public string QueryName { get => Get<string>(); set => Set(value); }
			public string ConnectString { get => Get<string>(); set => Set(value); }
			public string DSN { get => Get<string>(); set => Set(value); }
			public string QueryString { get => Get<string>(); set => Set(value); }
			public string QueryRTID { get => Get<string>(); set => Set(value); }
			public string RetFlagRTID { get => Get<string>(); set => Set(value); }
			public string RetNumberRTID { get => Get<string>(); set => Set(value); }
			public string RetStringRTID { get => Get<string>(); set => Set(value); }
			public string SelectIndexRTID { get => Get<string>(); set => Set(value); }
			public string WhereIndexRTID { get => Get<string>(); set => Set(value); }
		}

		public class ParamDataTable : TypedTable<ParamRow>
		{
			public ParamDataTable() : base("Param") { }
			public ParamRow NewParamRow() => NewTypedRow();
		}

		public class ParamRow : TypedRow
		{
			internal ParamRow(DataRowBuilder builder) : base(builder) { }
			public string QueryOID { get => Get<string>(); set => Set(value); }
			/// <summary>
			/// Sequence has no uniqueness rule within a query in this code.
			/// </summary>
			public int Sequence { get => Get<int>(); set => Set(value); }
			public int ItemType { get => Get<int>(); set => Set(value); }
			public string ItemName { get => Get<string>(); set => Set(value); }
			public string ItemRTID { get => Get<string>(); set => Set(value); }
		}
	}
}
