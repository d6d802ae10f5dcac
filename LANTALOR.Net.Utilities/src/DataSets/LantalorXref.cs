/*
 * Holds the project's cross-reference table as a typed DataSet. The constructor adds one
 * CrossReference table, whose rows expose seven columns as typed properties read and written
 * through TypedRow's Get and Set. A row made by NewCrossReferenceRow belongs to the table only
 * after it is passed to AddCrossReferenceRow.
 */
using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>The project's cross reference file (&lt;name&gt;.xref).</summary>
	public class LantalorXref : DataSet
	{
		public LantalorXref() : base("LantalorXref")
		{
			Tables.Add(new CrossReferenceDataTable());
		}

		/// <summary>
		/// Looks the table up by the name its constructor passes to the base. If the two names ever
		/// differ, the lookup finds no table and this property returns null.
		/// </summary>
		public CrossReferenceDataTable CrossReference => (CrossReferenceDataTable)Tables["CrossReference"];

		public class CrossReferenceDataTable : TypedTable<CrossReferenceRow>
		{
			public CrossReferenceDataTable() : base("CrossReference") { }
			public CrossReferenceRow NewCrossReferenceRow() => NewTypedRow();
			public void AddCrossReferenceRow(CrossReferenceRow row) => Rows.Add(row);
		}

		public class CrossReferenceRow : TypedRow
		{
			internal CrossReferenceRow(DataRowBuilder builder) : base(builder) { }
			public int DocumentType { get => Get<int>(); set => Set(value); }
			public string DocumentOID { get => Get<string>(); set => Set(value); }
			public string ItemOID { get => Get<string>(); set => Set(value); }
			public int ItemType { get => Get<int>(); set => Set(value); }
			public string LocationID { get => Get<string>(); set => Set(value); }
			public string LocationDesc { get => Get<string>(); set => Set(value); }
			public string LocationUse { get => Get<string>(); set => Set(value); }
		}
	}
}
