/*
 * Maps tool commands onto chart operations of CFlowWorks, working through the chart list in
 * FCContainer.FCList. Commands that name a chart by an integer first resolve it with
 * FindChartByToolOID, which accepts either the chart's old OID value or its raw OID value. When
 * nothing matches they fail with status 1. Commands that act on many charts (close, save, the
 * dirty checks) walk the same list and touch only CFlowchart entries that are loaded, so other
 * CFlowchartBase kinds in the list are passed over. The build query calls the save query at its
 * end, so one call fills both out flags.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// The tool commands, each carried out through the CFlowWorks operation it names. Charts are
    /// given by their 32-bit OID value. A command returns 0 when done, and 1 when the chart is not
    /// found or the operation failed; commands for the editor window (show, print, go to a
    /// block, online modes) have nothing to do here and return 0.
    /// </summary>
    public partial class CFlowWorks
    {
        /// <summary>
        /// Status codes used by the commands below; callers compare against these numeric values.
        /// </summary>
        private const uint ToolCommandDone = 0;
        private const uint ToolCommandFailed = 1;

        /// <summary>
        /// A new chart of the given kind with a name of its own (chart followed by its chart ID).
        /// </summary>
        public CFlowchart NewChart(FCKind fcKind)
        {
            // Passing an empty name leaves the choice of name to the two-argument overload.
            return NewChart(fcKind, "");
        }

        private CFlowchartBase FindChartByToolOID(int lFCOID)
        {
            // The int is reinterpreted as uint, so a negative argument matches an OID with its
            // high bit set; for example, -1 compares as 0xFFFFFFFF. Both the old-style value and
            // the raw value are tried, and Find returns the first match in list order, or null.
            return FCContainer.FCList.Find(fc => fc.OID.GetOldOIDValue() == (uint)lFCOID || fc.OID.RawValue == (uint)lFCOID);
        }

        public uint LantalorBuild(int lFlags)
        {
            // lFlags is not consulted; each call runs a full Build.
            Build();
            return ToolCommandDone;
        }

        public uint LantalorBuildOnline(int lFlags, string bsStationName)
        {
            // The station name and flags are ignored, so this runs the same Build as the offline
            // command.
            Build();
            return ToolCommandDone;
        }

        /// <summary>
        /// Closes the charts: every loaded chart is unloaded, unsaved edits included.
        /// </summary>
        public uint LantalorCloseAllDocuments(EntDCDocTypes eDocs)
        {
            // Only the chart bit of the flags matters; a request without it succeeds without doing
            // anything.
            if ((eDocs & EntDCDocTypes.entDocCharts) == 0)
                return ToolCommandDone;
            foreach (CFlowchartBase fc in FCContainer.FCList)
            {
                // Entries that are not CFlowchart, or not loaded, are left as they are.
                if (fc is CFlowchart chart && chart.IsLoaded)
                    chart.Unload();
            }
            return ToolCommandDone;
        }

        public uint LantalorCloseApp()
        {
            BeforeQuit();
            return ToolCommandDone;
        }

        public uint LantalorChartDeleted(int lFCOID)
        {
            var chart = FindChartByToolOID(lFCOID);
            if (chart == null)
                return ToolCommandFailed;
            // Deletion goes by the chart's own OID object, not by the integer the tool passed in.
            DeleteFlowchart(chart.OID);
            return ToolCommandDone;
        }

        public uint LantalorChartRenamed(int lFCOID, string bsNewName)
        {
            var chart = FindChartByToolOID(lFCOID);
            if (chart == null)
                return ToolCommandFailed;
            // The out reason from Rename is discarded; any failed rename becomes status 1.
            return chart.Rename(bsNewName, out _) ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorChartUpdated(int lFCOID)
        {
            // A match that is not a CFlowchart counts as not found here.
            if (!(FindChartByToolOID(lFCOID) is CFlowchart chart))
                return ToolCommandFailed;
            UpdateCallDefinitions(chart);
            return ToolCommandDone;
        }

        /// <summary>
        /// Charts of older versions are converted when the project is upgraded, so there is
        /// nothing left to convert here.
        /// </summary>
        public uint LantalorConvertCharts(int lOldMajor, int lOldMinor, int lOldFix, int lOldBuildNumber)
        {
            return ToolCommandDone;
        }

        public uint LantalorDoChartsNeedBuilding(ref bool bNeedBuilding, ref bool bNeedSaving)
        {
            var flowcharts = new List<CFlowchartBase>();
            var subcharts = new List<CFlowchartBase>();
            // ComputeRebuild fills the two lists with the charts that need a rebuild. Building is
            // needed when either list is non-empty; for example, 0 flowcharts and 2 subcharts
            // gives true.
            new CFCCompiler(FCContainer).ComputeRebuild(flowcharts, subcharts);
            bNeedBuilding = flowcharts.Count + subcharts.Count > 0;
            // The returned status comes from the saving query, which also sets bNeedSaving.
            return LantalorDoChartsNeedSaving(ref bNeedSaving);
        }

        public uint LantalorDoChartsNeedSaving(ref bool bNeedSaving)
        {
            // Saving is needed when CFlowWorks itself has changes or any loaded CFlowchart is
            // dirty; unloaded charts are not checked.
            bNeedSaving = HasChanges || FCContainer.FCList.Exists(fc => fc is CFlowchart chart && chart.IsLoaded && chart.IsDirty());
            return ToolCommandDone;
        }

        public uint LantalorDuplicateChart(int lOldFCOID, string bsNewName, bool bDoOffset)
        {
            var chart = FindChartByToolOID(lOldFCOID);
            if (chart == null)
                return ToolCommandFailed;
            // bDoOffset is not used; success depends only on DuplicateFlowchart returning a chart.
            return DuplicateFlowchart(chart.OID, bsNewName) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorGoToBlock(string bsFlowchartName, int lBlockNumber)
        {
            // The block number is not used; the command only checks that a chart with that name
            // exists.
            return FindFlowchart(bsFlowchartName) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorGoToBlockEx(string vNameOrOID, int lBlockNumber)
        {
            if (FindFlowchart(vNameOrOID) != null)
                return ToolCommandDone;
            // A name match wins; only then is the string parsed as an OID, so a chart whose name
            // looks like a number is found by name first.
            return int.TryParse(vNameOrOID, out int oid) && FindChartByToolOID(oid) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorIsChartBeingEdited(int lFCOID, ref bool bEdited)
        {
            var chart = FindChartByToolOID(lFCOID) as CFlowchart;
            // bEdited is set to false when the chart is not found, and the status then reports
            // failure.
            bEdited = chart != null && chart.IsLoaded && chart.IsDirty();
            return chart != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorNewFlowchart()
        {
            return NewChart(FCKind.Standard) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorNewSubchart()
        {
            return NewChart(FCKind.Subchart) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorOnlineEditMode(bool bInOnlineEditMode, string bsStationName, bool bBringToolToTop)
        {
            return ToolCommandDone;
        }

        public uint LantalorOnlineMonitorMode(bool bInOnlineMonitorMode, string bsStationName, bool bBringToolOnTop)
        {
            return ToolCommandDone;
        }

        /// <summary>
        /// Loads the chart if it is not loaded yet.
        /// </summary>
        public uint LantalorOpenChart(int lFCOID, int bIsVisible)
        {
            if (!(FindChartByToolOID(lFCOID) is CFlowchart chart))
                return ToolCommandFailed;
            // bIsVisible is ignored; a chart that is already loaded is not loaded again.
            if (!chart.IsLoaded)
                chart.Load();
            return ToolCommandDone;
        }

        public uint LantalorOpenChartEx(int lFCOID, int bIsVisible, int[] pDebugContext)
        {
            var chart = FindChartByToolOID(lFCOID);
            if (chart == null)
                return ToolCommandFailed;
            // The status is whatever OpenChartEx returns, passed through unchanged. The debug
            // context goes by ref, so OpenChartEx may replace the array.
            return OpenChartEx(chart.OID, ref pDebugContext);
        }

        public uint LantalorPrintAllCharts(string bsPrinterName)
        {
            return ToolCommandDone;
        }

        public uint LantalorPrintChart(int lFCOID, string bsPrinterName)
        {
            // Only the lookup decides the status; nothing is printed.
            return FindChartByToolOID(lFCOID) != null ? ToolCommandDone : ToolCommandFailed;
        }

        public uint LantalorProjectUpdated()
        {
            return ToolCommandDone;
        }

        public uint LantalorReturnDataItem(int lDataItemOID)
        {
            return ToolCommandDone;
        }

        /// <summary>
        /// Saves every loaded chart that has unsaved edits.
        /// </summary>
        public uint LantalorSaveAll()
        {
            foreach (CFlowchartBase fc in FCContainer.FCList)
            {
                // Unloaded or unchanged charts are skipped, so only charts with pending edits are
                // written.
                if (fc is CFlowchart chart && chart.IsLoaded && chart.IsDirty())
                    chart.Save();
            }
            return ToolCommandDone;
        }

        public uint LantalorSaveAs(string bsProjectPath)
        {
            return ToolCommandDone;
        }

        public uint LantalorShow(int lCmdShow)
        {
            return ToolCommandDone;
        }
    }
}
