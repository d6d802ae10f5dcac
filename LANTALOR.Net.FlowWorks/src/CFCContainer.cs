using System.Linq;

namespace LANTALOR.Net.FlowWorks
{
    using System;
    using System.Collections.Generic;
    using DataWorks;
    using LANTALOR.Net.Utilities;
    using Utilities.DataSets;

    /// <summary>
    /// Flowchart Container
    /// </summary>
    public class CFCContainer
    {
        private LantalorDataSet _lantalorDS;
        private CDataWorks _dataWorks;
        public CFlowchartGroups ChartGroups { get; set; }

        private bool _hasChanges;
        public bool HasChanges
        {
            get { return this._hasChanges; }
            set { this._hasChanges = value; }
        }


        public void ClearDirty()
        {
            this.HasChanges = false;
        }

        public List<CFlowchartBase> FCList { get; } = new List<CFlowchartBase>();
        public int MaxFlowchartOrder { get; private set; }
        public int MaxSubchartOrder { get; private set; }
        public UInt16 MaxChartID { get; private set; }
        public List<CallDefinition> CallDefList { get; private set; }
        private CPIDMap _pidMap;
        public EFBFileManager EFBManager { get; private set; }
        public CCallGraph CallGraph { get; private set; }
        public CMotionManager MotionManager { get; private set; }

        // Track chartnumbers for all Empty Charts touched before a file is saved
        public List<uint> UnsavedFCs { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CFCContainer()
        {
            // Starts at -1 so the first GetNextOrder(FCKind.Standard) returns 0. MaxSubchartOrder
            // starts at 0, so the first subchart order handed out is 1.
            this.MaxFlowchartOrder = -1;
        }




        /// <summary>
        /// Load Flowchart Table
        /// </summary>
        /// <param name="lantalorDS"></param>
        /// <param name="dataWorks"></param>
        /// <param name="efbManager"></param>
        /// <param name="motionManager"></param>
        public void Load(LantalorDataSet lantalorDS, CDataWorks dataWorks, EFBFileManager efbManager, CMotionManager motionManager)
        {
            _lantalorDS = lantalorDS;
            _dataWorks = dataWorks;
            this.EFBManager = efbManager;
            this.MotionManager = motionManager;

            foreach (LantalorDataSet.FlowchartRow fcRow in lantalorDS.Flowchart)
            {
                // This instance is only used to read Kind. A new instance is built for each chart
                // that is added, and rows of any other kind are skipped.
                CFlowchart temp = new CFlowchart(fcRow);
                switch (temp.Kind)
                {
                    case FCKind.Standard:
                        AddFlowchart(new CFlowchart(fcRow));
                        break;
                    case FCKind.Subchart:
                        AddFlowchart(new CFlowchart(fcRow));
                        break;
                }
            }
            // Runs after every chart has been added, because the PID map is built from the charts
            // already in FCList.
            RebuildPIDMap();

            // The table is handed to CallDefinition before any CallDefinition is built from its
            // rows.
            CallDefinition.SetCallDefTableRef(lantalorDS.FlowchartCalls);
            CallDefList = new List<CallDefinition>();
            foreach (LantalorDataSet.FlowchartCallsRow callsRow in lantalorDS.FlowchartCalls)
            {
                CallDefinition callDef = new CallDefinition(callsRow);
                this.CallDefList.Add(callDef);
            }
            // The call graph is built from this container, so it has to come after CallDefList is
            // filled.
            this.CallGraph = new CCallGraph(this);

            // Loading goes through AddFlowchart, which sets HasChanges, so the flag is cleared
            // here so that a freshly loaded project is not dirty.
            this.ClearDirty();

            this.ChartGroups = new CFlowchartGroups(lantalorDS);

            this.UnsavedFCs = new List<uint>();
        }

        /// <summary>
        /// Load EFB from Manager
        /// </summary>
        public void LoadEFBFunctions()
        {
            foreach (var efb in this.EFBManager.FuncList)
            {
                CExternalModule extModule = new CExternalModule(_lantalorDS, this)
                {
                    OID = efb.OID,
                    Name = efb.Name,
                    FileName = efb.DLLPath,
                    Kind = FCKind.ExtModule,
                    Description = efb.Desc,
                    ConfigDLLPath = efb.DLLPath,
                    MajorVersion = efb.Version
                };
                extModule.ModuleName = efb.ModuleName;
                // A module's order is taken from its chart ID, and AddFlowchart leaves
                // MaxFlowchartOrder, MaxSubchartOrder and MaxChartID unchanged for modules.
                extModule.Order = extModule.OID.ChartID;
                extModule.CommandID = efb.ID;               // This is internal command id (for efb modules this is the id passed to TownParms)
                extModule.Timeout = efb.Timeout;
                foreach (CDataItem param in _dataWorks.GetListOfParams(extModule.OID))
                {
                    extModule.ParamList.Add(param);
                }
                AddFlowchart(extModule);

            }
            // Adding modules sets HasChanges, so it is cleared again because they come from the
            // manager and are not user edits.
            this.ClearDirty();
        }
        /// <summary>
        /// Add Flowchart to Container
        /// </summary>
        /// <param name="fc"></param>
        public void AddFlowchart(CFlowchartBase fc)
        {
            // Only flowcharts and subcharts raise the order maxima and MaxChartID, so later
            // GetNextOrder and GetNextChartID calls do not reuse their values.
            switch (fc.Kind)
            {
                case FCKind.Standard:
                    this.MaxFlowchartOrder = Math.Max(this.MaxFlowchartOrder, fc.Order);
                    this.MaxChartID = Math.Max(this.MaxChartID, fc.OID.ChartID);
                    break;
                case FCKind.Subchart:
                    this.MaxSubchartOrder = Math.Max(this.MaxSubchartOrder, fc.Order);
                    this.MaxChartID = Math.Max(this.MaxChartID, fc.OID.ChartID);
                    break;
                case FCKind.ExtModule:
                    break;
            }
            this.FCList.Add(fc);
            this.HasChanges = true;
        }

        /// <summary>
        /// Removes the chart from the PID map and deletes every call definition in which it is the
        /// caller or the callee. It then renumbers the remaining charts of the same kind.
        /// </summary>
        public void DeleteFlowchart(CFlowchartBase fc)
        {
            // Clear the XRefs
            fc.ClearXRef();

            // Remove this flowchart's pid loops from the pid map
            _pidMap.RemoveMap(fc.PIDMap);

            // All Flowchart Calls defined are deleted when charts are deleted
            List<CallDefinition> removeList = new List<CallDefinition>();
            foreach (CallDefinition item in this.CallDefList)
            {
                if (item.CalledChartOID == fc.OID ||
                    item.CallingChartOID == fc.OID)
                {
                    item.Delete();
                    removeList.Add(item);
                }
            }
            // Matching definitions are gathered first and removed afterwards, because removing
            // from CallDefList while looping over it with foreach would throw.
            foreach (CallDefinition def in removeList)
            {
                this.CallDefList.Remove(def);
            }

            this.FCList.Remove(fc);
            this.ReorderCharts(fc.Kind);
            this.HasChanges = true;
        }

        /// <summary>
        /// Re-sequences all Chart's` Order
        /// </summary>
        /// <param name="kind"></param>
        private void ReorderCharts(FCKind kind)
        {
            // FindAll returns a new list, so sorting it leaves FCList in its stored order; only
            // the Order values of the charts themselves change.
            List<CFlowchartBase> list = FCList.FindAll(o => o.Kind == kind); // using copy
            list.Sort(CompareByOrder);
            // Flowcharts are renumbered from 0 and every other kind from 10000, the threshold
            // GetFlowchartByExecOrder uses. With three used subcharts the orders become 10000,
            // 10001 and 10002, and MaxSubchartOrder becomes 10002.
            int i = (kind == FCKind.Standard) ? 0 : k.SUBCHART_ORDER_BASE;

            foreach (CFlowchartBase fc in list)
            {
                // Unused charts get no new order, so the used charts of this kind stay numbered
                // without gaps.
                if (fc.Unused) continue;
                if (fc.Kind == kind)
                {
                    fc.Order = i++;
                }
            }
            // If no chart of the kind is used, the maximum becomes the start value minus one: -1
            // for flowcharts and 9999 for subcharts. Modules have no maximum to set.
            if (kind == FCKind.Subchart)
                this.MaxSubchartOrder = i - 1;
            else if (kind == FCKind.Standard)
                this.MaxFlowchartOrder = i - 1;
        }

        /// <summary>
        /// Returns one more than the largest chart ID seen so far; it does not check which IDs are
        /// free. MaxChartID is a ushort, so adding one to 65535 wraps to 0.
        /// </summary>
        public ushort GetNextChartID()
        {
            this.MaxChartID++;
            return this.MaxChartID;
        }

        /// <summary>
        /// Each call reserves the next order by raising the maximum. Any kind other than Flowchart
        /// or Subchart returns 0 and changes nothing.
        /// </summary>
        public int GetNextOrder(FCKind fcKind)
        {
            switch (fcKind)
            {
                case FCKind.Standard:
                    this.MaxFlowchartOrder++;
                    return this.MaxFlowchartOrder;
                case FCKind.Subchart:
                    this.MaxSubchartOrder++;
                    return this.MaxSubchartOrder;
            }
            return 0;
        }

        public bool IsCallRecursive(CFlowchartBase callerChart, CFlowchartBase calledChart)
        {
            return CallGraph.IsCallRecursive(callerChart.OID, calledChart.OID);
        }

        /// <summary>
        /// Extracts and Adds Flowchart PID loops to Container's PID Map
        /// </summary>
        public void RebuildPIDMap()
        {
            // A new map replaces the old one, so loop IDs that were marked used only through
            // AddPIDLoopID are not kept. Modules are left out of the map.
            _pidMap = new CPIDMap();
            foreach (CFlowchartBase fc in FCList)
            {
                if (fc.Kind == FCKind.Standard
                    || fc.Kind == FCKind.Subchart)
                    _pidMap.AddMap(fc.PIDMap);
            }
        }

        public ushort GetNextPIDLoopID()
        {
            return _pidMap.GetNextFreeID();
        }

        /// <summary>
        /// Indicates PID Loop ID is no longer in used
        /// </summary>
        /// <param name="loopID"></param>
        public void RemovePIDLoopID(ushort loopID)
        {
            _pidMap.SetUnused(loopID);
        }

        /// <summary>
        /// Indicates PID Loop ID is now in used
        /// </summary>
        /// <param name="loopID"></param>
        public void AddPIDLoopID(ushort loopID)
        {
            _pidMap.SetUsed(loopID);
        }

        /// <summary>
        /// Returns a list of groups which have one or more members
        /// </summary>
        /// <returns></returns>
        public List<FCGroup> GetActiveGroups()
        {
            return this.ChartGroups.GetActiveGroups();
        }


        public string GetGroupText(FCGroup fcGroup)
        {
            return this.ChartGroups.GetGroupText(fcGroup);
        }


        public List<CFlowchartBase> GetGroupMembers(FCGroup fcGroup)
        {
            // GroupMembership is a set of flags, so a chart can belong to several groups at once.
            // Only the Flowchart group is ordered by execution order; every other group is ordered
            // by name.
            List<CFlowchartBase> list = this.FCList.FindAll(o => o.GroupMembership.HasFlag(fcGroup));

            // Order by this.Order=all charts equal 0
            if (fcGroup == FCGroup.Standard123)
                list.Sort(CFCContainer.CompareByOrder);
            else
                list.Sort(CFCContainer.CompareByName);
            return list;
        }
        /// <summary>
        /// Adds a new FCGroup and returns its index in the group list
        /// </summary>
        /// <param name="tabText"></param>
        /// <returns></returns>
        public int AddGroup(string tabText)
        {
            return (this.ChartGroups.AddGroup(tabText));
        }

        /// <summary>
        /// Will remove the group @this index and remove members associated with the group
        /// </summary>
        /// <param name="fcGroup"></param>
        public void RemoveGroup(FCGroup fcGroup)
        {
            App.DebugAssert(fcGroup != FCGroup.None,
                @"error removing group index must exit in the group List", 265, @"RemoveGroup", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            this.RemoveTabMembershipForAllCharts(fcGroup);
            this.ChartGroups.ClearGroupText(fcGroup);
        }

        /// <summary>
        /// Adds a chart to a particular group
        /// </summary>
        /// <param name="fcGroup">The group the chart is added to</param>
        /// <param name="chart">The object to be added to the group</param>
        /// <returns></returns>
        public bool AddChartToGroup(FCGroup fcGroup, CFlowchartBase chart)
        {
            App.DebugAssert(fcGroup != FCGroup.None, @"error adding chart to group", 272, @"AddChartToGroup", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            chart.GroupMembership |= fcGroup;
            return true;
        }

        /// <summary>
        /// Will remove @this chart from the @this group
        /// </summary>
        /// <param name="fcGroup"></param>
        /// <param name="chart"></param>
        /// <returns></returns>
        public bool RemoveChartFromGroup(FCGroup fcGroup, CFlowchartBase chart)
        {
            App.DebugAssert(fcGroup != FCGroup.None,
                @"error removing chart from group", 279, @"RemoveChartFromGroup", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            // remove from group
            chart.GroupMembership &= ~fcGroup;
            return true;
        }

        /// <summary>
        /// . Removes the group for all the charts in group
        /// </summary>
        /// <param name="fcGroup"></param>
        public void RemoveTabMembershipForAllCharts(FCGroup fcGroup)
        {
            App.DebugAssert(fcGroup != FCGroup.None,
                @"error removing chart removing charts from group", 286, @"RemoveTabMembershipForAllCharts", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            // The members are collected into a separate list first and then their flags are
            // cleared.
            List<CFlowchartBase> list = this.GetGroupMembers(fcGroup);
            foreach (CFlowchartBase cd in list)
                cd.GroupMembership &= ~fcGroup;
        }

        public void MoveUp(CFlowchartBase fc1)
        {
            if (fc1.Kind != FCKind.Standard) return;
            // Order 0 is already the first position.
            if (fc1.Order == 0) return;

            // The chart just above is the used flowchart of order Order-1; subcharts number
            // their own orders.
            CFlowchartBase fc2 = FCList.Find(o => o.Kind == FCKind.Standard && o.Order == fc1.Order - 1 && !o.Unused);

            // Swap orders
            int x = fc2.Order;
            fc2.Order = fc1.Order;
            fc1.Order = x;
            this.HasChanges = true;
        }

        public void MoveDown(CFlowchartBase fc1)
        {
            if (fc1.Kind != FCKind.Standard) return;
            // The last position equals the number of used flowcharts minus one; simulation charts
            // keep their place in the order.
            if (fc1.Order == GetSortedList(FCKind.Standard, FCSortOrder.ByOrder, true).Count - 1)
                return;

            // As in MoveUp, the chart just below is the used flowchart of the next order.
            CFlowchartBase fc2 = FCList.Find(o => o.Kind == FCKind.Standard && o.Order == fc1.Order + 1 && !o.Unused);
            // Swap orders
            int x = fc2.Order;
            fc2.Order = fc1.Order;
            fc1.Order = x;
            this.HasChanges = true;
        }

        public void ChangeOrder(CFlowchartBase fc, int newOrder)
        {
            if (fc.Kind != FCKind.Standard)
                return;

            // The last position is the number of used flowcharts minus one, as in MoveDown.
            if (newOrder < 0 || newOrder >= GetSortedList(FCKind.Standard, FCSortOrder.ByOrder, true).Count)
                return;

            // The list is indexed by position, which assumes that the Order values run without
            // gaps from 0. For example, moving the chart at 4 to 1 raises the orders at 1, 2 and 3
            // to 2, 3 and 4.
            List<CFlowchartBase> fcList = GetSortedList(FCKind.Standard, FCSortOrder.ByOrder, true);

            if (newOrder < fc.Order)
            {
                for (int i = newOrder; i < fc.Order; i++)
                    fcList[i].Order++;
                fc.Order = newOrder;
            }

            // This block compares against fc.Order after it may already have been set to newOrder,
            // so at most one of the two blocks takes effect.
            if (newOrder > fc.Order)
            {
                for (int i = newOrder; i > fc.Order; i--)
                    fcList[i].Order--;
                fc.Order = newOrder;

            }
            HasChanges = true;
        }

        /// <summary>
        /// Adds the definition to CallDefList and adds its row to the FlowchartCalls table, so both
        /// stay in step.
        /// </summary>
        public void AddNewCallDefinition(COID callerOID, COID calledOID, int blkNumber)
        {
            CallDefinition callDef = new CallDefinition(callerOID, calledOID, blkNumber);
            this.CallDefList.Add(callDef);
            _lantalorDS.FlowchartCalls.Rows.Add(callDef.Row);
        }

        public void AddCallDefinition(CallDefinition callDef)
        {
            this.CallDefList.Add(callDef);
            _lantalorDS.FlowchartCalls.Rows.Add(callDef.Row);
        }

        /// <summary>
        /// IComparer Implementation to sort list by Order
        /// </summary>
        /// <param name="fc1"></param>
        /// <param name="fc2"></param>
        /// <returns></returns>
        public static int CompareByOrder(CFlowchartBase fc1, CFlowchartBase fc2)
        {
            return fc1.Order.CompareTo(fc2.Order);
        }

        /// <summary>
        /// IComparer Implementation to sort list by Name
        /// </summary>
        /// <param name="fc1"></param>
        /// <param name="fc2"></param>
        /// <returns></returns>
        public static int CompareByName(CFlowchartBase fc1, CFlowchartBase fc2)
        {
            // This is string.CompareTo, which uses culture-sensitive ordering.
            return fc1.Name.CompareTo(fc2.Name);
        }

        public List<CFlowchartBase> GetSortedList(FCKind fcKind, FCSortOrder sortBy, bool bIncludeSimulation = false, bool bIncludeUnused = false)
        {
            List<CFlowchartBase> list;

            switch (fcKind)
            {
                case FCKind.AllCharts:    // 0xFFF1
                    // ToList copies the list, so the RemoveAll and Sort below leave FCList
                    // unchanged.
                    list = this.FCList.ToList(); // Using copy
                    break;
                case FCKind.Standard:
                    list = this.FCList.FindAll(o => o.Kind == FCKind.Standard);
                    break;
                case FCKind.Subchart:
                    list = this.FCList.FindAll(o => o.Kind == FCKind.Subchart);
                    break;
                case FCKind.ExtModule:
                    list = this.FCList.FindAll(o => o.Kind == FCKind.ExtModule);
                    break;
                case FCKind.Simulation: // 0xFFF2
                    list = this.FCList.FindAll(o => o.Simulation);
                    break;
                case FCKind.Unused: // 0xFFF3
                    list = this.FCList.FindAll(o => o.Unused);
                    break;
                default:
                    App.DebugAssert(false, "invalid FCKind", 398, "GetSortedList", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
                    list = new List<CFlowchartBase>();
                    break;
            }

            // The filters apply after the kind is chosen, so OnlyHiddenList with bIncludeUnused
            // false always comes back empty.
            if (!bIncludeUnused)
                list.RemoveAll(o => o.Unused);
            if (!bIncludeSimulation)
                list.RemoveAll(o => o.Simulation);

            // Comparer
            if (sortBy == FCSortOrder.ByName)
                list.Sort(CFCContainer.CompareByName);
            else
                list.Sort(CFCContainer.CompareByOrder);

            return list;
        }


        //
        //	CreateAndOrderSubchartsArray()
        //
        //	Call this function when opening a LANTALOR8 file to ensure the 
        //	subcharts are properly sorted. Since the user could have converted
        //  subcharts to from sims to subchart the sim ordering could of been
        //	modified
        //
        public bool CreateAndOrderSubchartsArray(List<CFlowchartBase> fcList, bool bIncludeSim)
        {
            // Subcharts that are not simulations come first, then, for a simulation build,
            // simulation subcharts, each group sorted by name.
            List<CFlowchartBase> newList = new List<CFlowchartBase>();

            //
            // Reload our global subchart array ordered by chart name
            //
            foreach (CFlowchartBase fc in GetSortedList(FCKind.Subchart, FCSortOrder.ByName, false))
            {
                if (!fc.IsSimulationChart())					// Standard Chart?
                    newList.Add(fc);
            }

            foreach (CFlowchartBase fc in GetSortedList(FCKind.Subchart, FCSortOrder.ByName, bIncludeSim))
            {
                if (fc.IsSimulationChart())
                    newList.Add(fc);
            }

            // BR: 22043 The chart order for subcharts can't be modified so don't resequence
            // Now reset the subcharts's order property
            if (App.ProjInfo.Settings.HasFlag(eProjFlags.SyranexPLCFileTransfer) ||
                App.ProjInfo.Settings.HasFlag(eProjFlags.AlreRexAdvFxns))
            {
                return true;
            }

            // Subcharts are numbered from 10000, the same threshold GetFlowchartByExecOrder uses
            // to tell them apart from flowcharts. Three subcharts become 10000, 10001 and 10002.
            int chartOrder = 10000;
            foreach (CFlowchartBase chart in newList)
            {
                chart.Order = chartOrder++;
            }

            return true;
        }

        /// <summary>
        /// Returns all kind of charts
        /// </summary>
        /// <param name="fcKind"></param>
        /// <returns></returns>
        public List<CFlowchartBase> GetAll(FCKind fcKind)
        {
            return FCList.FindAll(o => o.Kind == fcKind).ToList();
        }

        public CFlowchartBase FindByOID(COID oid)
        {
            CFlowchartBase fc = this.FCList.Find(o => o.OID == oid);
            return fc;
        }

        /// <summary>
        /// This function assumes there is never a case where charts AND subcharts have the same name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CFlowchartBase FindByName(string name)
        {
            // Returns the first chart with this name, skipping modules. If a flowchart and a
            // subchart share the name, the one earlier in FCList wins.
            CFlowchartBase fc = this.FCList.Find(o => (o.Kind != FCKind.ExtModule) && o.Name == name);
            App.DebugAssert(fc != null, @"null function", 474, @"FindByName", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return fc;
        }

        public CFlowchartBase FindByOrder(int order)
        {
            CFlowchartBase fc = this.FCList.Find(o => o.Order == order && o.Unused == false);
            return fc;
        }

        /// <summary>
        /// Finds CFlowchart that matches @this chart OID 
        /// Note: Does NOT search unused flowcharts
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public CFlowchart FindFlowchart(COID oid)
        {
            // This search also matches unused charts and modules. The cast throws if the match is
            // not a CFlowchart.
            CFlowchart flowchart = (CFlowchart)this.FCList.Find(o => o.OID == oid);
            App.DebugAssert(flowchart != null, "null function", 487, "FindFlowchart", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return flowchart;
        }

        /// <summary>
        /// Finds CFlowchart that matches the name
        /// Note: Does NOT search unused flowcharts
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CFlowchart FindFlowchart(string name)
        {
            CFlowchart flowchart = (CFlowchart)this.FCList.Find(o => o.Kind == FCKind.Standard && o.Name == name);
            return flowchart;
        }

        /// <summary>
        /// Finds CFlowchart that matches @this chart OID
        /// 
        /// Note: Does NOT search unused charts (see FindUnusedFlowchart())
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public CFlowchart FindSubchart(COID oid)
        {
            CFlowchart subchart = (CFlowchart)FCList.Find(o => o.Kind == FCKind.Subchart && o.OID == oid);
            App.DebugAssert(subchart != null, @"null subchart", 499, @"FindSubchart", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return subchart;
        }

        /// <summary>
        /// Finds CFlowchart that matches the name
        /// Note: Does NOT search unused charts (see FindUnusedFlowchart())
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CFlowchart FindSubchart(string name)
        {
            CFlowchart subchart = (CFlowchart)this.FCList.Find(o => o.Kind == FCKind.Subchart && o.Name == name);
            App.DebugAssert(subchart != null, "null chart", 505, "FindSubchart", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return subchart;
        }

        /// <summary>
        /// Searches for unused charts of kind either Chart or Subchart 
        /// Note: this function never search for modules
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public CFlowchart FindUnusedFlowchart(COID oid)
        {
            //
            //Finds the first chart that matches with expression
            //
            CFlowchart chartResult = (CFlowchart)this.FCList.Find(o => o.Unused && o.OID == oid);
            App.DebugAssert(chartResult != null,
                @"Unused chart not found", 512, "FindUnusedFlowchart", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return chartResult;
        }

        /// <summary>
        /// Searches for unused charts of kind either Chart or Subchart 
        /// Note: this function never search for modules
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CFlowchart FindUnusedFlowchart(string name)
        {
            //
            //Finds the first chart that matches with expression
            //
            CFlowchart chartResult = (CFlowchart)this.FCList.Find(o => o.Unused && o.Name == name);
            App.DebugAssert(chartResult != null,
                @"Unused chart not found", 518, "FindUnusedFlowchart", @"D:\.DALSALIA\LANTALOR.Net\FlowWorks\FlowchartContainer.cs");
            return chartResult;
        }

        public void ChangeUnusedState(CFlowchartBase fc, bool bUnused)
        {
            if (bUnused == fc.Unused) return;
            if (fc.Kind == FCKind.ExtModule) return;

            fc.Unused = bUnused;
            if (fc.Unused)
            {
                // Order 0 is set first, and then the used charts are renumbered. A chart that is
                // made used again goes to the end of its kind.
                fc.Order = 0;
                ReorderCharts(fc.Kind);
            }
            else
            {
                fc.Order = fc.IsStandard() ? ++this.MaxFlowchartOrder : ++this.MaxSubchartOrder;
            }

            // Hidden membership always tracks the unused state, and the chart's normal tab group
            // always takes the opposite state.
            SetGroupMembership(fc, FCGroup.Unused, bUnused);
            if (fc.IsStandard())
                SetGroupMembership(fc, FCGroup.Standard123, !bUnused);
            else
                SetGroupMembership(fc, FCGroup.Subchart, !bUnused);
            this.HasChanges = true;
        }

        public void ChangeSimulationState(CFlowchartBase fc, bool bSimulation)
        {
            if (bSimulation == fc.Simulation) return;
            if (fc.Kind == FCKind.ExtModule) return;

            fc.Simulation = bSimulation;

            SetGroupMembership(fc, FCGroup.Simulation, bSimulation);
            this.HasChanges = true;
        }

        public void SetGroupMembership(CFlowchartBase fc, FCGroup fcGroup, bool membership)
        {
            if (membership)
                fc.GroupMembership |= fcGroup;
            else
                fc.GroupMembership &= ~fcGroup;
        }




        public bool AddToUnsavedChartNumArr(uint uChartNum)
        {
            UnsavedFCs.Add(uChartNum);
            return true;
        }

        public bool RemoveFromUnsavedChartNumArr(uint uChartNum)
        {
            UnsavedFCs.Remove(uChartNum);
            return true;
        }

        /// <summary>
        /// Returns the functions in Chart's execution order (ie. ordered by Chart.Order)
        /// </summary>
        /// <returns></returns>
        public List<CFlowchartBase> CreateExecutionOrderArray(bool bIncludeSim, bool bSubcharts)
        {
            FCKind fcKind = (bSubcharts ? FCKind.Subchart : FCKind.Standard);

            List<CFlowchartBase> fcList = GetSortedList(fcKind, FCSortOrder.ByOrder, bIncludeSim);
            return fcList;
        }

        public bool GetFlowchartByExecOrder(UInt16 order, out CFlowchartBase flowchart)
        {
            flowchart = null;
            List<CFlowchartBase> fcList;
            // Orders below 10000 are looked up among flowcharts and all others among subcharts.
            // Unused and simulation charts are not searched.
            if (order < 10000)
                fcList = GetSortedList(FCKind.Standard, FCSortOrder.ByOrder);
            else
                fcList = GetSortedList(FCKind.Subchart, FCSortOrder.ByOrder);
            foreach (CFlowchartBase fc in fcList)
            {
                if (fc.Order == order)
                {
                    flowchart = fc;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the charts called by @this chart, ordered by Order
        /// </summary>
        /// <param name="chart"></param>
        /// <returns></returns>
        public List<CFlowchartBase> GetListOfCalledSubcharts(CFlowchartBase chart)
        {
            List<COID> calledOIDs = new List<COID>();
            foreach (CallDefinition callDef in this.CallDefList)
            {
                // Each called chart is listed once, even when it is called from several blocks.
                if (callDef.CallingChartOID == chart.OID && !calledOIDs.Contains(callDef.CalledChartOID))
                {
                    calledOIDs.Add(callDef.CalledChartOID);
                }
            }

            List<CFlowchartBase> list = new List<CFlowchartBase>();
            foreach (COID oid in calledOIDs)
                list.Add(FindByOID(oid));
            list.Sort(CFCContainer.CompareByOrder);
            return list;
        }
    }
}
