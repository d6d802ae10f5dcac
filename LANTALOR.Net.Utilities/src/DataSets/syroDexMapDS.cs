using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// The data item map of the runtime folder (&lt;name&gt;.map.xml) that the OPC plug-in reads.
	/// Every column has a default, because the plug-in also builds items from new rows that only
	/// have OID and Tagname set.
	/// </summary>
	public class syroDexMapDS : DataSet
	{
		public syroDexMapDS() : base("syroDexMapDS")
		{
			Tables.Add(new DataItemDataTable());
		}

		public DataItemDataTable DataItem => (DataItemDataTable)Tables["DataItem"];

		public class DataItemDataTable : TypedTable<DataItemRow>
		{
			public DataItemDataTable() : base("DataItem") { DefaultValues(); }
			public DataItemRow NewDataItemRow() => NewTypedRow();
		}

		public class DataItemRow : TypedRow
		{
			internal DataItemRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public string Tagname { get => Get<string>(); set => Set(value); }
			public string RTID { get => Get<string>(); set => Set(value); }
			public bool ReadOnly { get => Get<bool>(); set => Set(value); }
			public bool Retentive { get => Get<bool>(); set => Set(value); }
			public string InitialValue { get => Get<string>(); set => Set(value); }
			public int MaxStrlen { get => Get<int>(); set => Set(value); }
			public string ArrayRTID { get => Get<string>(); set => Set(value); }
			public int ArraySize { get => Get<int>(); set => Set(value); }
			public int ArrayType { get => Get<int>(); set => Set(value); }
		}
	}
}
