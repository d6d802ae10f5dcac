using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// Standard flowchart.
	/// </summary>
	public class CStdFlowchart : CFlowchart
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LANTALOR.Net.FlowWorks.CStdFlowchart"/> class.
		/// </summary>
		/// <param name="row">Flowchart row.</param>
		/// <param name="projInfo">Proj info.</param>
		/// <param name="fcContainer">Fc container.</param>
		public CStdFlowchart(LantalorDataSet.FlowchartRow row, CProjInfo projInfo, CFCContainer fcContainer, bool bNew = false)
			: base(row, bNew, "")
		{
		}

		#region Properties

		/// <summary>
		/// Neither property is assigned in the code here, so both stay null.
		/// </summary>
		public CEnableBlock EnableBlock { get; private set; }

		public CFreezeBlock FreezeBlock { get; private set; }
		#endregion
	}
}
