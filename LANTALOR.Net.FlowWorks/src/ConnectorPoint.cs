/*
 * Value type pairing a grid address with an anchor and a line type for one point on a connector.
 * Row and Col read straight from Address, and ToString joins all three.
 */
using System;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
	public struct ConnectorPoint
	{
		public BlockAddress Address;
		public Anchor Anchor;
		public LineType Type;

		public int Row { get { return Address.Row; } }
		public int Col { get { return Address.Col; } }

		public ConnectorPoint(BlockAddress newAddress, Anchor newAnchor, LineType newType)
		{
			Address = newAddress;
			Anchor = newAnchor;
			Type = newType;
		}
		public override string ToString()
		{
			return string.Format("{0} : {1} : {2}", Address.ToString(), Anchor.ToString(), Type.ToString());
		}
	}
}
