using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// Subchart.
	/// </summary>
	public class CSubchart : CFlowchartBase
	{
	
		/// <summary>
		/// Each subchart owns its own context, set to the container and then cleaned on
		/// construction.
		/// </summary>
		CSubContext context = new CSubContext();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="LANTALOR.Net.FlowWorks.CSubchart"/> class.
		/// </summary>
		/// <param name="row">Flowchart row.</param>
		/// <param name="fcContainer">Fc container.</param>
		/// <param name="dataWorks">Data works.</param>
		/// <param name="projInfo">Proj info.</param>
		public CSubchart(LantalorDataSet.FlowchartRow row, CFCContainer fcContainer, CDataWorks dataWorks, CProjInfo projInfo, bool bNew = false, string name = "")
			: base(row)
		{
			// The base row constructor never sets SecondaryBlock, so this makes the null explicit
			// for subcharts.
			SecondaryBlock = null;
			context.SetFlowchartContainer(fcContainer);
			context.Clean();
		}
	}
}
