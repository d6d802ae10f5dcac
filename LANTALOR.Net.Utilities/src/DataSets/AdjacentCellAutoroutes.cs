using System.Data;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.Utilities
{
	/// <summary>
	/// The auto-route table as XML (App.DumpRoutesXML writes it, App.AutoRoute_GenerateRoutes reads
	/// it): one row per route, the anchors and direction as their enum numbers and the steps as
	/// letters U, D, L, R.
	/// </summary>
	public class AdjacentCellAutoroutes : DataSet
	{
		public AdjacentCellAutoroutes() : base("AdjacentCellAutoroutes")
		{
			Tables.Add(new RouteDescriptorDataTable());
		}

		public RouteDescriptorDataTable RouteDescriptor => (RouteDescriptorDataTable)Tables["RouteDescriptor"];

		public class RouteDescriptorDataTable : TypedTable<RouteDescriptorRow>
		{
			public RouteDescriptorDataTable() : base("RouteDescriptor") { }
			public RouteDescriptorRow NewRouteDescriptorRow() => NewTypedRow();
		}

		public class RouteDescriptorRow : TypedRow
		{
			internal RouteDescriptorRow(DataRowBuilder builder) : base(builder) { }
			public ushort RouteCode { get => Get<ushort>(); set => Set(value); }
			public short StartAnchor { get => Get<short>(); set => Set(value); }
			public short EndAnchor { get => Get<short>(); set => Set(value); }
			public short DestCellDirection { get => Get<short>(); set => Set(value); }
			public ushort RoutePriority { get => Get<ushort>(); set => Set(value); }
			public string DirectionList { get => Get<string>(); set => Set(value); }
		}
	}
}
