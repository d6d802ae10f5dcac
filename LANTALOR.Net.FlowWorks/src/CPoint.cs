/*
 * Wraps one PointRow: a point along a connector, ordered by Sequence within its ConnectorID.
 * Private properties map each column, and the anchor and line type are kept as integer IDs cast to
 * enums. The public properties pass through the private ones, so every read and write hits the
 * row.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	public class CPoint
	{
	  FlowchartDS.PointRow _pointRow;

    long _id { get { return _pointRow.ID;} set { _pointRow.ID = value; } }
    long _connectorID { get { return _pointRow.ConnectorID;} set { _pointRow.ConnectorID = value; } }
    int _sequence { get { return _pointRow.Sequence;} set { _pointRow.Sequence = value; } }
    int _row { get { return _pointRow.Row;} set { _pointRow.Row = value; } }
    int _col { get { return _pointRow.Col;} set { _pointRow.Col = value; } }
    Anchor _anchor { get { return (Anchor)_pointRow.AnchorTypeID;} set { _pointRow.AnchorTypeID = (int)value; } }
    LineType _lineType { get { return (LineType)_pointRow.LineTypeID;} set { _pointRow.LineTypeID = (int)value; } }

    public long ID { get { return _id;} set { _id = value; } }
    public long ConnectorID { get { return _connectorID;} set { _connectorID = value; } }
    public int Sequence { get { return _sequence;} set { _sequence = value; } }
    public int Row { get { return _row;} set { _row = value; } }
    public int Col { get { return _col;} set { _col = value; } }
    public Anchor Anchor { get { return _anchor;} set { _anchor = value; } }
    public LineType LineType { get { return _lineType;} set { _lineType = value; } }

    /// <summary>
    /// A new BlockAddress is built on each read, so changing its Row or Col changes only that copy.
    /// Assigning the property writes both columns.
    /// </summary>
    public BlockAddress Address { get { return new BlockAddress(_row,_col);} set { _row = value.Row; _col = value.Col;}}

		public CPoint(FlowchartDS.PointRow row)
		{
			_pointRow = row;
		}
		public override string ToString()
		{
			return string.Format("{0}: {1},{2}", ID, ConnectorID, Sequence);
		}
	}
}
