/*
 * Coordinates the project's flowcharts over one shared dataset. It creates, duplicates, deletes,
 * orders and finds charts in a single chart container, builds external-module charts from an EFB
 * function list, and starts builds. It also keeps the list of call definitions (which chart calls
 * which subchart from which block) in step with the charts' blocks. Load must run first, because
 * it creates the container and hands the dataset, this object, the data works and the container to
 * the chart and block base classes. Any change to a chart's call definitions raises
 * CallDefListChanged.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.DataWorks;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace LANTALOR.Net.FlowWorks
{
    public partial class CFlowWorks : IFlowWorks, ILantalorToolCommand
    {
        // called by projectCmd.mergeFflList(), to signal chart tabs update
        public event System.Action CallDefListChanged;

        /// <summary>
        /// Null until Load runs, so HasChanges and every member that reaches the container need
        /// Load first.
        /// </summary>
        public CFCContainer FCContainer { get; private set; }
        public bool HasChanges { get => FCContainer.HasChanges; }
        private LantalorDataSet.FlowchartDataTable _dtFlowchart { get => _lantalorDS.Flowchart; }
        private LantalorDataSet.FlowchartCallsDataTable _dtFlowchartCalls { get => _lantalorDS.FlowchartCalls; }

        private readonly LANTALOR.Net.DataWorks.CDataWorks _dataWorks;
        private readonly CMotionManager _motionManager;
        private readonly EFBFileManager _efbManager;
        private readonly LantalorDataSet _lantalorDS;

        public CFlowWorks(LantalorDataSet lantalorDS, CDataWorks dataWorks, EFBFileManager efbManager, CMotionManager motionManager)
        {
            _dataWorks = dataWorks;
            _lantalorDS = lantalorDS;
            _motionManager = motionManager;
            _efbManager = efbManager;
        }

        public void Load()
        {
            FCContainer = new CFCContainer();
            // The static references are set before FCContainer.Load, so they are already in place
            // for any chart or block created during the load.
            CFlowchartBase.InjectRefs(_lantalorDS, this, _dataWorks, FCContainer);
            CBlockBase.SetDataWorksRef(_dataWorks);
            FCContainer.Load(_lantalorDS, _dataWorks, _efbManager, _motionManager);
        }

        // per function
        public void LoadEFBFunctions(EFBFileManager efbFile)
        {

            // Builds one external-module chart per function and fills its parameters from the data
            // works, looked up by the chart's OID. Each chart is then added to the container.
            foreach (EFBFileManager.CFuncDef func in efbFile.FuncList)
            {


                CExternalModule chart = new CExternalModule(_lantalorDS, FCContainer)
                {
                    OID = func.OID,
                    Name = func.Name,
                    FileName = func.DLLPath,
                    Kind = FCKind.ExtModule,
                    Description = func.Desc,
                    ConfigDLLPath = func.DLLPath,
                    MajorVersion = func.Version,
                    ModuleName = func.ModuleName
                };

                // The display order is taken from the chart id inside the function's OID.
                chart.Order = chart.OID.ChartID;
                chart.CommandID = func.ID;
                chart.Timeout = func.Timeout;
                chart.ReturnType = func.ReturnType;

                foreach (CDataItem item in _dataWorks.GetListOfParams(chart.OID))
                {
                    chart.ParamList.Add(item);
                }

                FCContainer.AddFlowchart(chart);

            }
            // Clears the dirty state after all charts are added, so adding them does not leave the
            // container marked as changed.
            FCContainer.ClearDirty();
        }

        public void ReloadEFBFunctions(EFBFileManager efbFile)
        {
            // Walks backwards so that RemoveAt never shifts an entry that has not been checked
            // yet. Charts whose chart id is 0x8000 or more are dropped, and LoadEFBFunctions then
            // adds charts for efbFile's functions.
            for (int i = FCContainer.FCList.Count - 1; i >= 0; --i)
            {
                if (FCContainer.FCList[i].OID.ChartID >= 0x8000)
                    FCContainer.FCList.RemoveAt(i);
            }

            LoadEFBFunctions(efbFile);
        }

        public CFlowchart CreateNewChart(FCKind kind, string fcName)
        {
            // The new chart's row goes into the Flowchart table as well as into the container.
            CFlowchart flowchart = new CFlowchart(kind, fcName, _lantalorDS);
            this._dtFlowchart.Rows.Add(flowchart.Row);
            FCContainer.AddFlowchart(flowchart);
            return flowchart;
        }

        public void UpdateCallDefinitions(CFlowchart chart)
        {
            // FindAll returns a separate list, so the loop below can remove entries from
            // CallDefList without changing the list it is iterating over.
            List<CallDefinition> callsWithBlksOfThisChart = FCContainer.CallDefList.FindAll(o => o.CallingChartOID == chart.OID);

            // Remove any call definitions for this chart.
            foreach (CallDefinition callDef in callsWithBlksOfThisChart)
            {
                FCContainer.CallDefList.Remove(callDef);
                callDef.Delete();
            }

            // Add the new list of called charts to FCContainer.
            foreach (CBlockBase block in chart.BlockList)
            {
                if (block.Type == BlockType.Call)
                {
                    CCallExpression callExpr = (CCallExpression)block.Expression;
                    if (null != callExpr.Subchart)
                    {
                        CallDefinition callDef = new CallDefinition(chart.OID, callExpr.Subchart.OID, block.Number);
                        FCContainer.AddCallDefinition(callDef);
                    }
                }
            }

            // Raised on every call, even when the chart had no calls before and has none now.
            CallDefListChanged?.Invoke();
        }

        public void RebuildAllCallDefs()
        {
            List<CallDefinition> callDefsOfAllCharts = new List<CallDefinition>();

            // Unused charts and external modules are skipped, and every other entry is expected to
            // be a CFlowchart for the cast below.
            foreach (CFlowchartBase fcBase in FCContainer.FCList)
            {
                if (fcBase.Unused || fcBase.IsExternalModule())
                    continue;

                CFlowchart chart = (CFlowchart)fcBase;

                // need to load the chart to have the datafiles available.
                chart.Load();

                foreach (CBlockBase block in chart.BlockList)
                {
                    if (block.Type != BlockType.Call) continue;

                    CCallExpression callExpr = (CCallExpression)block.Expression;
                    if (null == callExpr.Subchart) continue;

                    CallDefinition d = new CallDefinition(chart.OID, callExpr.Subchart.OID, block.Number);
                    callDefsOfAllCharts.Add(d);
                }
            }

            // Writes the new list to debug output before the old definitions are replaced.
            DumpCallDefList(callDefsOfAllCharts);

            // The old definitions are deleted and the FlowchartCalls table's pending changes are
            // accepted before the list is cleared. The rebuilt definitions are then added on top
            // of a committed table.
            foreach (CallDefinition callDef in FCContainer.CallDefList)
            {
                callDef.Delete();
            }

            _lantalorDS.FlowchartCalls.AcceptChanges();
            FCContainer.CallDefList.Clear();

            foreach (CallDefinition callDef in callDefsOfAllCharts)
            {
                // calls CallDefinition.Add(), adds the entries to the datafile (datatable)
                FCContainer.AddCallDefinition(callDef);
            }
        }

        private void DumpCallDefList(List<CallDefinition> callDefList)
        {
            foreach (CallDefinition callDef in callDefList)
            {
                // Each line holds the calling OID and the called OID as eight hex digits, then the
                // block number, separated by tabs. For example, raw values 42 and 49 with block 7
                // print as 0x0000002a, 0x00000031 and 7.
                System.Diagnostics.Debug.WriteLine(string.Format("0x{0:x8}\t0x{1:x8}\t{2}", callDef.CallingChartOID.RawValue, callDef.CalledChartOID.RawValue, callDef.BlockNumber));
            }
        }

        public void Build()
        {
            CFCCompiler compiler = new CFCCompiler(FCContainer);
            compiler.Build();
        }

        public void BuildFlowchart(COID fcOID)
        {
            CFCCompiler compiler = new CFCCompiler(FCContainer);
            CFlowchart found = FCContainer.FindFlowchart(fcOID);
            // An unknown OID builds nothing.
            if (found == null)
                return;

            // A loaded chart is saved if it is dirty, then compiled from its current blocks. An
            // unloaded chart is loaded only for the compile and unloaded afterwards, so the chart
            // ends in the same loaded state it started in.
            if (found.IsLoaded)
            {
                if (found.IsDirty())
                    found.Save();

                // As in the project build, a loaded chart's blocks are taken from its block list,
                // which the editor keeps up to date.
                found.ReloadBlockContainer();
                compiler.CompileSingleChart(found);
            }
            else
            {
                found.Load();
                compiler.CompileSingleChart(found);
                found.Unload();
            }
        }

        public void DumpChanges()
        {
            System.Diagnostics.Debug.WriteLine(string.Format(" FCContainer:{0}", FCContainer.HasChanges));
        }

        public void AddChart(CFlowchart flowchart)
        {
            FCContainer.AddFlowchart(flowchart);
        }

        public CFlowchart DuplicateFlowchart(COID orgFCOID, string newName)
        {
            CFlowchartBase orgChart = FCContainer.FindByOID(orgFCOID);
            App.DebugAssert(orgChart != null);
            // The copy is made from the chart file, so unsaved edits of a loaded chart are saved
            // first, as BuildFlowchart does.
            if (orgChart is CFlowchart loaded && loaded.IsLoaded && loaded.IsDirty())
                loaded.Save();

            // The source chart file is looked up in the project's logic directory. If it is
            // missing, nothing is created and null is returned.
            string srcFileName = App.ProjInfo.LogicDir + orgChart.FileName;
            App.DebugAssert(File.Exists(srcFileName), "DuplicateChart: source chart " + srcFileName + ".");
            if (!File.Exists(srcFileName))
                return null;

            // The new chart and its table row exist before any file is copied.
            CFlowchart newChart = CreateNewChart(orgChart.Kind, newName);

            // duplicate source flowchart content
            string newFileName = App.ProjInfo.LogicDir + newName + ".fch";
            // Any file already at the target name is deleted first, because File.Copy without the
            // overwrite flag throws when the target exists.
            if (File.Exists(newFileName))
                File.Delete(newFileName);
            File.Copy(srcFileName, newFileName);

            // duplicate source chart thumbnail
            string origThumbFileName = App.ProjInfo.ProjectDir + "Thumbs\\" + orgChart.Name + ".thumb";
            string newThumbFileName = App.ProjInfo.ProjectDir + "Thumbs\\" + newChart.Name + ".thumb";
            if (File.Exists(newThumbFileName))
                File.Delete(newThumbFileName);
            // A missing source thumbnail is skipped without error.
            if (File.Exists(origThumbFileName))
                File.Copy(origThumbFileName, newThumbFileName, false);

            // this handles duplocating param and local records.
            foreach (CDataItem srcParam in _dataWorks.GetListOfParams(orgFCOID))
            {
                CDataItem newParam = _dataWorks.DuplicateParamOrLocal(srcParam, newChart.OID);
                _dataWorks.AddDataItem(newParam);
                newChart.ParamList.Add(newParam);
            }

            foreach (CDataItem srcLocal in _dataWorks.GetListOfLocals(orgFCOID))
            {
                CDataItem newLocal = _dataWorks.DuplicateParamOrLocal(srcLocal, newChart.OID);
                _dataWorks.AddDataItem(newLocal);
                newChart.LocalList.Add(newLocal);
            }

            // update datafile references, reassigns various block sub-types' Refs/OIDs, and fixes up their memory layout in the new chart.
            newChart.Load();
            // The chart is loaded so its blocks can be rewritten for the new OID, then saved back
            // over the copied file.
            newChart.UpdateDuplicateChart(newChart.OID);
            newChart.Save();

            return newChart;
        }

        public void DeleteFlowchart(COID fcOID)
        {
            CFlowchartBase found = FCContainer.FindByOID(fcOID);
            App.DebugAssert(found != null);
            // The chart is removed from the container first, and then it deletes its own data.
            FCContainer.DeleteFlowchart(found);
            found.Delete();
        }

        public CFlowchart NewChart(FCKind fcKind, string fcName)
        {
            CFlowchart pFC = CreateNewChart(fcKind, fcName);
            return pFC;
        }

        public CFlowchart FindFlowchart(COID fcOID)
        {
            CFlowchart pFC = FCContainer.FindFlowchart(fcOID);
            // This OID overload asserts in debug builds that the chart exists. The name overload
            // below returns whatever the container finds, which may be null.
            App.DebugAssert(pFC != null);
            return pFC;
        }

        public CFlowchart FindFlowchart(string fcName)
        {
            CFlowchart pFC = FCContainer.FindFlowchart(fcName);
            return pFC;
        }

        public void BeforeQuit()
        {

        }

        public void MoveChartUp(CFlowchartBase fc)
        {
            FCContainer.MoveUp(fc);
        }

        public void MoveChartDown(CFlowchartBase fc)
        {
            FCContainer.MoveDown(fc);
        }

        public void ChangeOrder(CFlowchartBase fc, int newOrder)
        {
            FCContainer.ChangeOrder(fc, newOrder);
        }

        public List<FCGroup> GetActiveGroups()
        {
            return FCContainer.GetActiveGroups();
        }

        public string GetGroupText(FCGroup fcGroup)
        {
            return FCContainer.GetGroupText(fcGroup);
        }

        public List<CFlowchartBase> GetGroupMembers(FCGroup fcGroup)
        {
            return FCContainer.GetGroupMembers(fcGroup);
        }

        public CCallGraph GetCallGraph() { return FCContainer.CallGraph; }

        public void SwapYesNo(CFlowchart flowchart, CBlockBase block)
        {
            // Blocks that are not two-destination blocks are left unchanged.
            if (block is CTwoDestinationBlock tdb)
                tdb.SwapYesNo();
        }

        public uint OpenChartEx(COID lFCOID, ref int[] pDebugContext)
        {
            return 0;
        }
    }
}
