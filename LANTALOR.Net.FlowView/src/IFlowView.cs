using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// What the Project Center asks of FlowView: open, close and save charts, and show a block.
    /// </summary>
    public interface IFlowView
    {
        void OpenChart(COID chartOID, ChartOptions options, ChartVisibility visibility);
        /// <summary>Opens an existing chart (or brings its window forward).</summary>
        void OpenFlowchart(COID chartOID, ChartVisibility visibility);
        void CloseChart(COID chartOID);
        /// <summary>Closes every chart window; cancelled is true when the user kept one open.</summary>
        void CloseAllCharts(out bool cancelled);
        bool DoChartsNeedSaving();
        void SaveModifiedCharts();
        void GoToBlock(COID chartOID, int blockNumber);
    }
}
