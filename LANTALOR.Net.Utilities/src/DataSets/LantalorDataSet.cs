/*
 * Holds the project file as fourteen tables in one DataSet, with a typed accessor and a typed row
 * class for each. The constructor fixes the order of Tables, and with it the order in which the
 * tables' rows are written. No relations are declared, so columns that hold another row's OID
 * (FCOID, CallerOID, LogSetOID, ProjectOID and the like) are plain values that nothing checks.
 * Only Flowchart and DV_DataItem offer lookup by OID. Some tables have New…Row helpers, only
 * DataLogItems has an add helper, and rows of the rest go in through Rows directly.
 */
using System;
using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// The project file (&lt;name&gt;.lantalor). The Schema table comes first, so its version is the
	/// first &lt;Schema&gt; element of the file, where the DAL reads it as text.
	/// </summary>
	public class LantalorDataSet : DataSet
	{
		/// <summary>
		/// DataSetName becomes LantalorDataSet, the root element of the written XML.
		/// </summary>
		public LantalorDataSet() : base("LantalorDataSet")
		{
			// Adding any table above this line would move the version row out of first place,
			// which the DAL's text read depends on.
			Tables.Add(new SchemaDataTable());
			Tables.Add(new ProjectDataTable());
			Tables.Add(new ProjectPreferencesDataTable());
			Tables.Add(new FlowchartDataTable());
			Tables.Add(new FlowchartCallsDataTable());
			Tables.Add(new FlowchartGroupsDataTable());
			Tables.Add(new DV_DataItemDataTable());
			Tables.Add(new DV_TypeDefDataTable());
			Tables.Add(new DV_ArrayInitialValueDataTable());
			Tables.Add(new ExternalFunctionDataTable());
			Tables.Add(new DataLogSetsDataTable());
			Tables.Add(new DataLogItemsDataTable());
			Tables.Add(new BuildMessagesDataTable());
			Tables.Add(new MotionControllersDataTable());
		}

		/// <summary>
		/// Each accessor casts the table found by name, so a name that differs from the one the
		/// table class passes to base yields null.
		/// </summary>
		public SchemaDataTable Schema => (SchemaDataTable)Tables["Schema"];
		public ProjectDataTable Project => (ProjectDataTable)Tables["Project"];
		public ProjectPreferencesDataTable ProjectPreferences => (ProjectPreferencesDataTable)Tables["ProjectPreferences"];
		public FlowchartDataTable Flowchart => (FlowchartDataTable)Tables["Flowchart"];
		public FlowchartCallsDataTable FlowchartCalls => (FlowchartCallsDataTable)Tables["FlowchartCalls"];
		public FlowchartGroupsDataTable FlowchartGroups => (FlowchartGroupsDataTable)Tables["FlowchartGroups"];
		public DV_DataItemDataTable DV_DataItem => (DV_DataItemDataTable)Tables["DV_DataItem"];
		public DV_TypeDefDataTable DV_TypeDef => (DV_TypeDefDataTable)Tables["DV_TypeDef"];
		public DV_ArrayInitialValueDataTable DV_ArrayInitialValue => (DV_ArrayInitialValueDataTable)Tables["DV_ArrayInitialValue"];
		public ExternalFunctionDataTable ExternalFunction => (ExternalFunctionDataTable)Tables["ExternalFunction"];
		public DataLogSetsDataTable DataLogSets => (DataLogSetsDataTable)Tables["DataLogSets"];
		public DataLogItemsDataTable DataLogItems => (DataLogItemsDataTable)Tables["DataLogItems"];
		public BuildMessagesDataTable BuildMessages => (BuildMessagesDataTable)Tables["BuildMessages"];
		public MotionControllersDataTable MotionControllers => (MotionControllersDataTable)Tables["MotionControllers"];

		public class SchemaDataTable : TypedTable<SchemaRow>
		{
			public SchemaDataTable() : base("Schema") { }
		}

		public class SchemaRow : TypedRow
		{
			internal SchemaRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// The version is an int. Unlike the SQL file's Schema table, this one has no
			/// AddSchemaRow helper.
			/// </summary>
			public int dbSchema { get => Get<int>(); set => Set(value); }
		}

		public class ProjectDataTable : TypedTable<ProjectRow>
		{
			public ProjectDataTable() : base("Project") { }
		}

		public class ProjectRow : TypedRow
		{
			internal ProjectRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public string Title { get => Get<string>(); set => Set(value); }
			public string FileName { get => Get<string>(); set => Set(value); }
			public DateTime CreateDate { get => Get<DateTime>(); set => Set(value); }
			public DateTime ModifyDate { get => Get<DateTime>(); set => Set(value); }
			public DateTime BuildDate { get => Get<DateTime>(); set => Set(value); }
			/// <summary>
			/// MajorVersion and MinorVersion are uint, so they range from 0 to 4294967295 and
			/// cannot be negative.
			/// </summary>
			public uint MajorVersion { get => Get<uint>(); set => Set(value); }
			public uint MinorVersion { get => Get<uint>(); set => Set(value); }
			public string GUID { get => Get<string>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
			public string Flags { get => Get<string>(); set => Set(value); }
			/// <summary>
			/// The tool version is kept as text, while the project's own version is split into two
			/// numbers.
			/// </summary>
			public string LANTALOR_Version { get => Get<string>(); set => Set(value); }
		}

		public class ProjectPreferencesDataTable : TypedTable<ProjectPreferencesRow>
		{
			public ProjectPreferencesDataTable() : base("ProjectPreferences") { }
		}

		public class ProjectPreferencesRow : TypedRow
		{
			internal ProjectPreferencesRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// No relation to Project exists, so a preferences row naming an absent project OID is
			/// accepted.
			/// </summary>
			public string ProjectOID { get => Get<string>(); set => Set(value); }
			public int TargetType { get => Get<int>(); set => Set(value); }
			/// <summary>
			/// TagnameLength, TagnamesRequired and UniqueTagnames are stored settings only, and no
			/// constraint in this DataSet applies them to DV_DataItem.Tagname.
			/// </summary>
			public int TagnameLength { get => Get<int>(); set => Set(value); }
			public bool TagnamesRequired { get => Get<bool>(); set => Set(value); }
			public bool UniqueTagnames { get => Get<bool>(); set => Set(value); }
			/// <summary>
			/// This is likewise a stored limit, and Flowchart rows are not counted against it here.
			/// </summary>
			public int MaxFlowcharts { get => Get<int>(); set => Set(value); }
			public bool ColorFlowcharts { get => Get<bool>(); set => Set(value); }
			public int FlowchartCols { get => Get<int>(); set => Set(value); }
			public int FlowchartRows { get => Get<int>(); set => Set(value); }
			public int ControlExpressions { get => Get<int>(); set => Set(value); }
			public int DiscreteExpressions { get => Get<int>(); set => Set(value); }
			public int BlockNumIncrement { get => Get<int>(); set => Set(value); }
			public int InitialBlockNum { get => Get<int>(); set => Set(value); }
			public string TrueLabel { get => Get<string>(); set => Set(value); }
			public string FalseLabel { get => Get<string>(); set => Set(value); }
			public int StartBlockCol { get => Get<int>(); set => Set(value); }
			public int StartBlockRow { get => Get<int>(); set => Set(value); }
			public int SecondaryBlockCol { get => Get<int>(); set => Set(value); }
			public int SecondaryBlockRow { get => Get<int>(); set => Set(value); }
			public bool UseBitmaps { get => Get<bool>(); set => Set(value); }
			public int ScanInterval { get => Get<int>(); set => Set(value); }
		}

		public class FlowchartDataTable : TypedTable<FlowchartRow>
		{
			/// <summary>
			/// FindByOID searches the key set here by Key("OID") and returns null when no flowchart
			/// has that OID.
			/// </summary>
			public FlowchartDataTable() : base("Flowchart") { Key("OID"); }
			public FlowchartRow NewFlowchartRow() => NewTypedRow();
			public FlowchartRow FindByOID(string oid) => (FlowchartRow)Rows.Find(oid);
		}

		public class FlowchartRow : TypedRow
		{
			internal FlowchartRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public string Name { get => Get<string>(); set => Set(value); }
			public string FileName { get => Get<string>(); set => Set(value); }
			public int Order { get => Get<int>(); set => Set(value); }
			public bool Simulation { get => Get<bool>(); set => Set(value); }
			public bool Unused { get => Get<bool>(); set => Set(value); }
			public int Kind { get => Get<int>(); set => Set(value); }
			public ulong PIDMap { get => Get<ulong>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
			public bool PLDirty { get => Get<bool>(); set => Set(value); }
			public string ConfigDLLPath { get => Get<string>(); set => Set(value); }
			public uint GroupMembership { get => Get<uint>(); set => Set(value); }
			/// <summary>
			/// This is a per-flowchart uint, separate from the dataset-wide version in the Schema
			/// table despite the shared name. The flowchart file's own FlowchartRow holds its
			/// Schema as ushort.
			/// </summary>
			public uint Schema { get => Get<uint>(); set => Set(value); }
			public bool BuildRequired { get => Get<bool>(); set => Set(value); }
			public uint MajorVersion { get => Get<uint>(); set => Set(value); }
			public uint MinorVersion { get => Get<uint>(); set => Set(value); }
			public DateTime CreateDate { get => Get<DateTime>(); set => Set(value); }
			public DateTime ModifyDate { get => Get<DateTime>(); set => Set(value); }
			public DateTime BuildDate { get => Get<DateTime>(); set => Set(value); }
		}

		public class FlowchartCallsDataTable : TypedTable<FlowchartCallsRow>
		{
			/// <summary>
			/// Caller and called flowcharts are named by OID only. Nothing ties them to the
			/// Flowchart table, whose FindByOID can resolve them and returns null for an OID that
			/// is absent.
			/// </summary>
			public FlowchartCallsDataTable() : base("FlowchartCalls") { }
			public FlowchartCallsRow NewFlowchartCallsRow() => NewTypedRow();
		}

		public class FlowchartCallsRow : TypedRow
		{
			internal FlowchartCallsRow(DataRowBuilder builder) : base(builder) { }
			public string CallerOID { get => Get<string>(); set => Set(value); }
			public string CalledOID { get => Get<string>(); set => Set(value); }
			public int CallerBlkNum { get => Get<int>(); set => Set(value); }
		}

		public class FlowchartGroupsDataTable : TypedTable<FlowchartGroupsRow>
		{
			/// <summary>
			/// With no key, group IDs may repeat.
			/// </summary>
			public FlowchartGroupsDataTable() : base("FlowchartGroups") { }
		}

		public class FlowchartGroupsRow : TypedRow
		{
			internal FlowchartGroupsRow(DataRowBuilder builder) : base(builder) { }
			public int ID { get => Get<int>(); set => Set(value); }
			public string Text { get => Get<string>(); set => Set(value); }
		}

		public class DV_DataItemDataTable : TypedTable<DV_DataItemRow>
		{
			/// <summary>
			/// This follows the same pattern as Flowchart: FindByOID searches the key set by
			/// Key("OID") and returns null when it is absent.
			/// </summary>
			public DV_DataItemDataTable() : base("DV_DataItem") { Key("OID"); }
			public DV_DataItemRow NewDV_DataItemRow() => NewTypedRow();
			public DV_DataItemRow FindByOID(string oid) => (DV_DataItemRow)Rows.Find(oid);
		}

		public class DV_DataItemRow : TypedRow
		{
			internal DV_DataItemRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			/// <summary>
			/// No relation links this OID to Flowchart, so an item may name a flowchart that is
			/// missing.
			/// </summary>
			public string FCOID { get => Get<string>(); set => Set(value); }
			public string TypeOID { get => Get<string>(); set => Set(value); }
			public string RTID { get => Get<string>(); set => Set(value); }
			public int LogicalIndex { get => Get<int>(); set => Set(value); }
			public int DisplayOrder { get => Get<int>(); set => Set(value); }
			public string Tagname { get => Get<string>(); set => Set(value); }
			public string InitialValue { get => Get<string>(); set => Set(value); }
			public bool ReadOnly { get => Get<bool>(); set => Set(value); }
			public bool Retentive { get => Get<bool>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
			public string IOMapping { get => Get<string>(); set => Set(value); }
			public int RefCount { get => Get<int>(); set => Set(value); }
			public int MaxStringLen { get => Get<int>(); set => Set(value); }
			public int ArrayType { get => Get<int>(); set => Set(value); }
			public string ArraySize { get => Get<string>(); set => Set(value); }
			public string ArrayRTID { get => Get<string>(); set => Set(value); }
			public int PassBy { get => Get<int>(); set => Set(value); }
		}

		public class DV_TypeDefDataTable : TypedTable<DV_TypeDefRow>
		{
			/// <summary>
			/// With no key and no New…Row helper, nothing in this table enforces unique OIDs, and
			/// rows are added through Rows.
			/// </summary>
			public DV_TypeDefDataTable() : base("DV_TypeDef") { }
		}

		public class DV_TypeDefRow : TypedRow
		{
			internal DV_TypeDefRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public string TypeName { get => Get<string>(); set => Set(value); }
			public int FieldCount { get => Get<int>(); set => Set(value); }
			public int MinValue { get => Get<int>(); set => Set(value); }
			public int MaxValue { get => Get<int>(); set => Set(value); }
			public int CurrentIndex { get => Get<int>(); set => Set(value); }
			public uint NextRTIndex { get => Get<uint>(); set => Set(value); }
		}

		public class DV_ArrayInitialValueDataTable : TypedTable<DV_ArrayInitialValueRow>
		{
			/// <summary>
			/// With no key, several rows may share an OID, and nothing here checks the three
			/// indexes for repeats.
			/// </summary>
			public DV_ArrayInitialValueDataTable() : base("DV_ArrayInitialValue") { }
			public DV_ArrayInitialValueRow NewDV_ArrayInitialValueRow() => NewTypedRow();
		}

		public class DV_ArrayInitialValueRow : TypedRow
		{
			internal DV_ArrayInitialValueRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			/// <summary>
			/// Index1 to Index3 are uint, so no index can be negative.
			/// </summary>
			public uint Index1 { get => Get<uint>(); set => Set(value); }
			public uint Index2 { get => Get<uint>(); set => Set(value); }
			public uint Index3 { get => Get<uint>(); set => Set(value); }
			public string InitialValue { get => Get<string>(); set => Set(value); }
		}

		public class ExternalFunctionDataTable : TypedTable<ExternalFunctionRow>
		{
			/// <summary>
			/// Rows carry no OID or key; EFBConfigFile is the only text that tells them apart, and
			/// nothing enforces that it is unique.
			/// </summary>
			public ExternalFunctionDataTable() : base("ExternalFunction") { }
			public ExternalFunctionRow NewExternalFunctionRow() => NewTypedRow();
		}

		public class ExternalFunctionRow : TypedRow
		{
			internal ExternalFunctionRow(DataRowBuilder builder) : base(builder) { }
			public string EFBConfigFile { get => Get<string>(); set => Set(value); }
			public bool Enabled { get => Get<bool>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
		}

		public class DataLogSetsDataTable : TypedTable<DataLogSetsRow>
		{
			public DataLogSetsDataTable() : base("DataLogSets") { }
			public DataLogSetsRow NewDataLogSetsRow() => NewTypedRow();
		}

		public class DataLogSetsRow : TypedRow
		{
			internal DataLogSetsRow(DataRowBuilder builder) : base(builder) { }
			public string OID { get => Get<string>(); set => Set(value); }
			public bool Enabled { get => Get<bool>(); set => Set(value); }
			public bool WriteHeader { get => Get<bool>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
			/// <summary>
			/// FilenameOID, ResetOID, ErrorOID and TriggerOID are plain strings, and no relation
			/// checks what they name.
			/// </summary>
			public string FilenameOID { get => Get<string>(); set => Set(value); }
			public string Filename { get => Get<string>(); set => Set(value); }
			public string ResetOID { get => Get<string>(); set => Set(value); }
			public string ErrorOID { get => Get<string>(); set => Set(value); }
			public string Delimiter { get => Get<string>(); set => Set(value); }
			public uint Type { get => Get<uint>(); set => Set(value); }
			public string TriggerOID { get => Get<string>(); set => Set(value); }
			public int Interval { get => Get<int>(); set => Set(value); }
		}

		public class DataLogItemsDataTable : TypedTable<DataLogItemsRow>
		{
			public DataLogItemsDataTable() : base("DataLogItems") { }
			public DataLogItemsRow NewDataLogItemsRow() => NewTypedRow();
			/// <summary>
			/// This only calls Rows.Add, which throws if the row already belongs to a table.
			/// </summary>
			public void AddDataLogItemsRow(DataLogItemsRow row) => Rows.Add(row);
		}

		public class DataLogItemsRow : TypedRow
		{
			internal DataLogItemsRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// LogSetOID and ItemOID are unchecked references, and Index carries no uniqueness
			/// rule.
			/// </summary>
			public string LogSetOID { get => Get<string>(); set => Set(value); }
			public string ItemOID { get => Get<string>(); set => Set(value); }
			public int Index { get => Get<int>(); set => Set(value); }
			public string ItemText { get => Get<string>(); set => Set(value); }
		}

		/// <summary>Read and written by column position (BuildInformation, ProjectMessages).</summary>
		public class BuildMessagesDataTable : TypedTable<BuildMessagesRow>
		{
			public BuildMessagesDataTable() : base("BuildMessages") { }
		}

		public class BuildMessagesRow : TypedRow
		{
			internal BuildMessagesRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// Positional readers see columns in table order, so a named property and a positional
			/// index agree only while that order stays unchanged.
			/// </summary>
			public int Index { get => Get<int>(); set => Set(value); }
			public string Tool { get => Get<string>(); set => Set(value); }
			public string Message { get => Get<string>(); set => Set(value); }
			public string DocOID { get => Get<string>(); set => Set(value); }
			public int ObjID { get => Get<int>(); set => Set(value); }
			public int Severity { get => Get<int>(); set => Set(value); }
			public string GUID { get => Get<string>(); set => Set(value); }
			public string AuxInfo { get => Get<string>(); set => Set(value); }
		}

		public class MotionControllersDataTable : TypedTable<MotionControllersRow>
		{
			public MotionControllersDataTable() : base("MotionControllers") { }
			public MotionControllersRow NewMotionControllersRow() => NewTypedRow();
		}

		public class MotionControllersRow : TypedRow
		{
			internal MotionControllersRow(DataRowBuilder builder) : base(builder) { }
			/// <summary>
			/// Name is the only identifier and has no key, so duplicate names are accepted.
			/// </summary>
			public string Name { get => Get<string>(); set => Set(value); }
			public bool Enabled { get => Get<bool>(); set => Set(value); }
			public string Description { get => Get<string>(); set => Set(value); }
		}
	}
}
