/*
 * Declares commands for building, opening, editing notices, navigation, online edit and monitor
 * modes, printing and saving; every member returns a uint value. Charts are mostly addressed by an
 * int object id, and the query methods report answers through ref bool parameters.
 */
namespace LANTALOR.Net.FlowWorks
{
    public interface ILantalorToolCommand
    {
        uint LantalorBuild(int lFlags);
        uint LantalorBuildOnline(int lFlags, string bsStationName);
        /// <summary>
        /// eDocs is a bit flag set, so kinds combine; entDocCharts | entDocScreens passes 5, while
        /// entDocAllSolterel covers all but Visio.
        /// </summary>
        uint LantalorCloseAllDocuments(EntDCDocTypes eDocs);
        uint LantalorCloseApp();
        uint LantalorChartDeleted(int lFCOID);
        uint LantalorChartRenamed(int lFCOID, string bsNewName);
        uint LantalorChartUpdated(int lFCOID);
        uint LantalorConvertCharts(int lOldMajor, int lOldMinor, int lOldFix, int lOldBuildNumber);
        /// <summary>
        /// Both answers return through ref parameters, which C# requires the caller to initialize
        /// before the call.
        /// </summary>
        uint LantalorDoChartsNeedBuilding(ref bool bNeedBuilding, ref bool bNeedSaving);
        uint LantalorDoChartsNeedSaving(ref bool bNeedSaving);
        uint LantalorDuplicateChart(int lOldFCOID, string bsNewName, bool bDoOffset);
        uint LantalorGoToBlock(string bsFlowchartName, int lBlockNumber);
        /// <summary>
        /// vNameOrOID lets a chart be named by text, unlike LantalorGoToBlock.
        /// </summary>
        uint LantalorGoToBlockEx(string vNameOrOID, int lBlockNumber);
        uint LantalorIsChartBeingEdited(int lFCOID, ref bool bEdited);
        uint LantalorNewFlowchart();
        uint LantalorNewSubchart();
        uint LantalorOnlineEditMode(bool bInOnlineEditMode, string bsStationName, bool bBringToolToTop);
        uint LantalorOnlineMonitorMode(bool bInOnlineMonitorMode, string bsStationName, bool bBringToolOnTop);
        /// <summary>
        /// bIsVisible is an int, not a bool like the mode flags.
        /// </summary>
        uint LantalorOpenChart(int lFCOID, int bIsVisible);
        uint LantalorOpenChartEx(int lFCOID, int bIsVisible, int[] pDebugContext);
        uint LantalorPrintAllCharts(string bsPrinterName);
        uint LantalorPrintChart(int lFCOID, string bsPrinterName);
        uint LantalorProjectUpdated();
        uint LantalorReturnDataItem(int lDataItemOID);
        uint LantalorSaveAll();
        uint LantalorSaveAs(string bsProjectPath);
        uint LantalorShow(int lCmdShow);
    }
}
