/*
 * Holds one flowchart as six in-memory tables, two pairs of which are linked by relations so child
 * rows can be reached and checked from their parent. The constructor adds every table before any
 * relation, because the relations reach their columns through the typed accessors, which look
 * tables up by name. A table missing at that point would leave the accessor returning null. Rows
 * are made with each table's New…Row helper and belong to the table only once passed to Rows.Add.
 * Lookup by OID exists only for blocks.
 */
using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// One flowchart file (.fch): the chart row, its blocks, connections, connectors with their
	/// points, and notes.
	/// </summary>
	public class FlowchartDS : DataSet
	{
		/// <summary>
		/// The name given to base becomes DataSetName, which DataSet writes as the root element of
		/// its XML.
		/// </summary>
		public FlowchartDS() : base("FlowchartDS")
		{
			Tables.Add(new FlowchartDataTable());
			Tables.Add(new BlockDataTable());
			Tables.Add(new ConnectionDataTable());
			Tables.Add(new ConnectorDataTable());
			Tables.Add(new PointDataTable());
			Tables.Add(new NotesDataTable());
			// Relations.Add with two columns also creates constraints. Flowchart.OID becomes
			// unique, and a Block whose FlowchartOID is not null must match an existing Flowchart
			// OID, so a chart's row goes in before its blocks. Parent and child columns must share
			// a data type.
			Relations.Add("FK_Flowchart_Block", Flowchart.Columns["OID"], Block.Columns["FlowchartOID"]);
			// The same rule holds for points, and the default cascade means deleting Connector row
			// 3 also removes every Point row with ConnectorID 3.
			Relations.Add("FK_Connector_Point", Connector.Columns["ID"], Point.Columns["ConnectorID"]);
		}

		/// <summary>
		/// Each cast works on the table found by name, so the string must equal the name the table
		/// class passes to base, or the getter returns null.
		/// </summary>
		public FlowchartDataTable Flowchart => (FlowchartDataTable)Tables["Flowchart"];
		public BlockDataTable Block => (BlockDataTable)Tables["Block"];
		public ConnectionDataTable Connection => (ConnectionDataTable)Tables["Connection"];
		public ConnectorDataTable Connector => (ConnectorDataTable)Tables["Connector"];
		public PointDataTable Point => (PointDataTable)Tables["Point"];
		public NotesDataTable Notes => (NotesDataTable)Tables["Notes"];

		public class FlowchartDataTable : TypedTable<FlowchartRow>
		{
			/// <summary>
			/// There is no Key call or FindByOID here, yet FK_Flowchart_Block still makes OID
			/// unique.
			/// </summary>
			public FlowchartDataTable() : base("Flowchart") { }
		}

		public class FlowchartRow : TypedRow
		{
			internal FlowchartRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public ushort Schema { get => Get<ushort>(); set => Set(value); }
			public bool AutoRouteOnOpen { get => Get<bool>(); set => Set(value); }
			public string ZoomFactor { get => Get<string>(); set => Set(value); }
			public int NumberOfColumns { get => Get<int>(); set => Set(value); }
			public uint NextBlockIndex { get => Get<uint>(); set => Set(value); }
		}

		public class BlockDataTable : TypedTable<BlockRow>
		{
			/// <summary>
			/// FindByOID searches the key set by Key("OID"), and Rows.Find gives null when no block
			/// has that OID.
			/// </summary>
			public BlockDataTable() : base("Block") { Key("OID"); }
			public BlockRow NewBlockRow() => NewTypedRow();
			/// <summary>
			/// Rows.Add throws if the row already sits in a table, or if its FlowchartOID names no
			/// Flowchart row.
			/// </summary>
			public void AddBlockRow(BlockRow row) => Rows.Add(row);
			public BlockRow FindByOID(string oid) => (BlockRow)Rows.Find(oid);
		}

		public class BlockRow : TypedRow
		{
			internal BlockRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public string FlowchartOID { get => Get<string>(); set => Set(value); }
			public int BlockTypeID { get => Get<int>(); set => Set(value); }
			public string AuxBlockOID { get => Get<string>(); set => Set(value); }
			public int Number { get => Get<int>(); set => Set(value); }
			public string Comments { get => Get<string>(); set => Set(value); }
			public int Col { get => Get<int>(); set => Set(value); }
			public int Row { get => Get<int>(); set => Set(value); }
			public int Height { get => Get<int>(); set => Set(value); }
			public string Expression { get => Get<string>(); set => Set(value); }
			public string AuxInfo { get => Get<string>(); set => Set(value); }
			public string GUID { get => Get<string>(); set => Set(value); }
		}

		public class ConnectionDataTable : TypedTable<ConnectionRow>
		{
			/// <summary>
			/// Unlike Block, there is no add or find helper, so rows go in through Rows.Add.
			/// </summary>
			public ConnectionDataTable() : base("Connection") { AutoIncrement("ID"); }
			public ConnectionRow NewConnectionRow() => NewTypedRow();
		}

		public class ConnectionRow : TypedRow
		{
			internal ConnectionRow(DataRowBuilder builder) : base(builder) { }
			public long ID { get => Get<long>(); set => Set(value); }
			/// <summary>
			/// Blocks are named by OID value only, and no relation ties these to Block, so nothing
			/// here checks that they exist.
			/// </summary>
			public string SourceBlockOID { get => Get<string>(); set => Set(value); }
			public string DestBlockOID { get => Get<string>(); set => Set(value); }
			public int SrcAnchorID { get => Get<int>(); set => Set(value); }
			public int DestAnchorID { get => Get<int>(); set => Set(value); }
			public int ConnectionTypeID { get => Get<int>(); set => Set(value); }
			public bool OneScanWait { get => Get<bool>(); set => Set(value); }
		}

		public class ConnectorDataTable : TypedTable<ConnectorRow>
		{
			public ConnectorDataTable() : base("Connector") { AutoIncrement("ID"); }
			public ConnectorRow NewConnectorRow() => NewTypedRow();
		}

		public class ConnectorRow : TypedRow
		{
			internal ConnectorRow(DataRowBuilder builder) : base(builder) { }
			public long ID { get => Get<long>(); set => Set(value); }
			/// <summary>
			/// This is likewise unchecked against the Flowchart table.
			/// </summary>
			public string FlowchartOID { get => Get<string>(); set => Set(value); }
			public int ConnectorNumber { get => Get<int>(); set => Set(value); }
		}

		public class PointDataTable : TypedTable<PointRow>
		{
			public PointDataTable() : base("Point") { AutoIncrement("ID"); }
			public PointRow NewPointRow() => NewTypedRow();
		}

		public class PointRow : TypedRow
		{
			internal PointRow(DataRowBuilder builder) : base(builder) { }
			public long ID { get => Get<long>(); set => Set(value); }
			/// <summary>
			/// As the child key of FK_Connector_Point, this must match a Connector ID or be null
			/// when the row is added.
			/// </summary>
			public long ConnectorID { get => Get<long>(); set => Set(value); }
			public int Sequence { get => Get<int>(); set => Set(value); }
			public int Row { get => Get<int>(); set => Set(value); }
			public int Col { get => Get<int>(); set => Set(value); }
			public int AnchorTypeID { get => Get<int>(); set => Set(value); }
			public int LineTypeID { get => Get<int>(); set => Set(value); }
		}

		public class NotesDataTable : TypedTable<NotesRow>
		{
			/// <summary>
			/// Notes has no AutoIncrement call and no key, so nothing in this constructor fills ID
			/// or rejects a repeat.
			/// </summary>
			public NotesDataTable() : base("Notes") { }
			public NotesRow NewNotesRow() => NewTypedRow();
			public void AddNotesRow(NotesRow row) => Rows.Add(row);
		}

		public class NotesRow : TypedRow
		{
			internal NotesRow(DataRowBuilder builder) : base(builder) { }
			public long ID { get => Get<long>(); set => Set(value); }
			public string FlowchartOID { get => Get<string>(); set => Set(value); }
			public string Note { get => Get<string>(); set => Set(value); }
			public string FontInfo { get => Get<string>(); set => Set(value); }
			public int Alignment { get => Get<int>(); set => Set(value); }
			public bool AutoSize { get => Get<bool>(); set => Set(value); }
			public bool Border { get => Get<bool>(); set => Set(value); }
			public int Row { get => Get<int>(); set => Set(value); }
			public int Col { get => Get<int>(); set => Set(value); }
			public int X { get => Get<int>(); set => Set(value); }
			public int Y { get => Get<int>(); set => Set(value); }
			public int W { get => Get<int>(); set => Set(value); }
			public int H { get => Get<int>(); set => Set(value); }
		}
	}
}
