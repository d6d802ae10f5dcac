/*
 * Typed view over one ConnectorRow: its ID, the owning flowchart's OID kept as hex text, and the
 * connector number. Each property reads or writes the row directly.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	public class CConnector
	{
	  readonly FlowchartDS.ConnectorRow _row;
		public long ID { get { return _row.ID;} set { _row.ID = value; } }
		public COID FlowchartOID { get { return new COID(_row.FlowchartOID);} set { _row.FlowchartOID = value.HexValue; } }
		public int Number { get { return _row.ConnectorNumber;} set { _row.ConnectorNumber = value; } }

		public CConnector(FlowchartDS.ConnectorRow row)
		{
			_row = row;
		}
		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", ID, FlowchartOID.HexValue, Number);
		}
	}
}
