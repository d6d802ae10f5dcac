/*
 * Wraps one ConnectionRow of a FlowchartDS so a link between two blocks can be read and edited
 * through typed properties. Every getter and setter goes straight to the row, so nothing is cached
 * and each change lands in the dataset at once.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	public class CConnection
	{
		readonly FlowchartDS.ConnectionRow _row;
		public long Id { get { return _row.ID;} set { _row.ID = value; } }
		/// <summary>
		/// Block OIDs are stored as hex strings and rebuilt as a COID on each read.
		/// </summary>
		public COID SrcOID { get { return new COID(_row.SourceBlockOID);} set { _row.SourceBlockOID = value.HexValue; } }
		public COID DestOID { get { return new COID(_row.DestBlockOID);} set { _row.DestBlockOID = value.HexValue; } }
		public Anchor SrcAnchor { get { return (Anchor) _row.SrcAnchorID;} set { _row.SrcAnchorID = (int) value; } }
		public Anchor DestAnchor { get { return (Anchor) _row.DestAnchorID;} set { _row.DestAnchorID = (int) value; } }
		public bool OneScanWait { get { return _row.OneScanWait;} set { _row.OneScanWait = value; } }
		public ConnectionType ConType { get { return (ConnectionType) _row.ConnectionTypeID;} set { _row.ConnectionTypeID = (int) value; } }

		public CConnection(FlowchartDS.ConnectionRow row)
		{
			_row = row;
		}
		public override string ToString()
		{
			return SrcOID.HexValue + " -> " + DestOID.HexValue;
		}
	}
}
