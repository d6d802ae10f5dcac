/*
 * Describes an external function block as a flowchart. Its module name, command ID, timeout,
 * visibility and return data live in plain fields, not in dataset rows.
 */
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	public class CExternalModule : CFlowchartBase
	{
		public string ModuleName;
		public uint CommandID;
		public uint Timeout;
		public bool Hidden;
		public DataItemType ReturnType;
		public CDataItem ReturnDI;

		public CExternalModule(LantalorDataSet lantalorDS, CFCContainer fcContainer) : base(lantalorDS)
		{
		}

		public override string ToString()
		{
			return "EFB: " + ModuleName + "->" + Name;
		}
	}
}
