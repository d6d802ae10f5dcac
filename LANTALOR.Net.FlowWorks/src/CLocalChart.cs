using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// Local chart.
	/// </summary>
	public class CLocalChart : CFlowchartBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LANTALOR.Net.FlowWorks.CLocalChart"/> class.
		/// </summary>
		/// <param name="fcContainer">Fc container.</param>
		/// <param name="dataWorks">Data works.</param>
		/// <param name="row">Flowchart row.</param>
		/// <param name="projInfo">Proj info.</param>
		public CLocalChart(CFCContainer fcContainer, CDataWorks dataWorks, LantalorDataSet.FlowchartRow row, CProjInfo projInfo, bool bNew = false, string name = "")
			: base(row)
		{
		}
	}
}
