using System;
using System.Data;

namespace LANTALOR.Net.Utilities.DataSets
{
	/// <summary>
	/// A flowchart file of an 8.x project, read with XmlReadMode.IgnoreSchema by the 8.x upgrader,
	/// so only the tables and columns declared here are loaded. The upgrader copies Connection,
	/// Connector, Point and FlowChart_Notes to the new tables by column position, so those follow
	/// the column order of the FlowchartDS tables.
	/// </summary>
	public class OldFlowchartDS : DataSet
	{
		public OldFlowchartDS()
		{
			AddTable("FlowChart", "ObjectIdentifier", typeof(long), "Schema", typeof(int), "AutoRoute_OnOpen", typeof(bool),
				"Zoom_Factor", typeof(string), "Number_Of_Columns", typeof(int), "Create_Date", typeof(DateTime),
				"Last_Edit_Date", typeof(DateTime), "Last_Compile_Date", typeof(DateTime));
			AddTable("Block", "ID", typeof(long), "ObjectIdentifier", typeof(long), "FlowChart_ID", typeof(long),
				"BlockType_ID", typeof(int), "Block_ID", typeof(long), "Number", typeof(int), "Comments", typeof(string),
				"Col", typeof(int), "Row", typeof(int), "Height", typeof(int), "Expression", typeof(string),
				"Misc_Store", typeof(string), "GUID", typeof(string));
			AddTable("Connection", "ID", typeof(long), "Block_ID", typeof(long), "Connection_Block_ID", typeof(long),
				"SrcAnchorID", typeof(int), "DestAnchorID", typeof(int), "ConnectionTypeID", typeof(int), "OneScanWait", typeof(bool));
			AddTable("Connector", "ID", typeof(long), "FlowChart_ID", typeof(long), "ConnectorNumber", typeof(int));
			AddTable("Point", "ID", typeof(long), "ConnectorID", typeof(long), "Sequence", typeof(int), "Row", typeof(int),
				"Col", typeof(int), "AnchorTypeID", typeof(int), "LineTypeID", typeof(int));
			AddTable("FlowChart_Notes", "ID", typeof(long), "FlowChart_ID", typeof(long), "Note", typeof(string),
				"FontInfo", typeof(string), "Alignment", typeof(int), "AutoSize", typeof(bool), "Border", typeof(bool),
				"Row", typeof(int), "Col", typeof(int), "X", typeof(int), "Y", typeof(int), "W", typeof(int), "H", typeof(int));
		}

		private void AddTable(string name, params object[] columns)
		{
			DataTable table = Tables.Add(name);
			for (int i = 0; i < columns.Length; i += 2)
				table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
		}
	}
}
