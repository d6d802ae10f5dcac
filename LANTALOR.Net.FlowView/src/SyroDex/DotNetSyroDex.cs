/*
 * Declares two interfaces of runtime-engine operations: project queries, EasyTrac, execution
 * control, data-item reads and writes, forcing, breakpoints and the security lock. ISyroDexDebug
 * repeats a debug-mode subset but addresses forced items differently. Most members return a short
 * and hand further results back through ref parameters. Several names appear on both interfaces
 * with different parameter types, so an implementer must match each interface's signatures
 * separately.
 */
namespace SyroDex
{
  // ISyroDex interface exposes the SyroDex functions to the DotNet COM client FlowChartEditor
  #region ISyroDex Interface Definition
  public interface ISyroDex
  {
    bool IsProjectLoaded();
    bool IsSameProject(string lpctstrProjectNameAndTimestamp);
    bool IsProjectByNameLoaded(string lptstrProjectPathAndName);
    /// <summary>
    /// The three lp*Status results come back through ref ints. The three var* arguments are plain
    /// uint values passed in, so nothing returns through them.
    /// </summary>
    short GetFlowchartStatus(short nFCContexts, ref int lpDStatus, ref int lpPStatus, ref int lpCurFCStatus, 
                             uint varCurContext, uint varFCStatusContext, uint varFCStatusOut);
    string GetProjectName();
    string GetProjectNameTimestamp();
    string GetProjectPath();
    short GetRteVersionInfo(ref int plVersionInfo);
    short GetTypeIndexFromTagname(string lpszTagname, ref short nType, ref short nIndex);
    bool Visible();

    void Close();
    //
    // EasyTrac
    //
    short EasyTracOn(short FlowchartNumber);
    short EasyTracOff(short FlowchartNumber);
    /// <summary>
    /// Here the three lists are ref uint, whereas ISyroDexDebug declares the same method with ref
    /// object. A class that implements both interfaces therefore needs two separate methods.
    /// </summary>
    short EasyTracUpdateStatus(ref uint FlowchartList, ref uint BlockCountList,
                               ref uint StateBuffer, bool bHistoricalMode);
    short EasyTracClearHistory(uint FlowchartList);

    //
    // Execution Control
    //
    short DebugHalt();
    short DebugRun();
    short DebugStepBlock();
    short DebugStepInto();
    short DebugStepFlowchart();
    short DebugStepScan();
    /// <summary>
    /// Names the target by chart number and block number together, as DebugSetBreakpoint and
    /// DebugRemoveBreakpoint below do.
    /// </summary>
    short DebugStepToBlock(short wChartNumber, short wBlockNumber);
    //
    // DataItem
    //
    short ReadDataItem(string lpcstrTagName, ref int lValue);
    /// <summary>
    /// Alongside ReadDataItem, these reads locate items by a variant handle, a whole list, a type
    /// and index pair, or a tag plus type. The single-value forms return the value through their
    /// ref argument.
    /// </summary>
    short ReadDataItemByVariant(uint varDataItem);
    short ReadDataItems(uint varDataItems);
    short ReadDataItemByTypeIndex(short nType, short nIndex, ref int lValue);
    short ReadDataItemByTagType(string lpcstrTagName, short nType, ref int lValue);
    short ReadFloat(string lpctstrTagName, ref float fValue);
    short ReadFloatByIndex(short nIndex, ref float fValue);

    short ReadString(string lpcstrTagName, ref string ptrStrValue);
    short ReadStringByIndex(short nIndex, ref string ptrStrVal);

    short WriteDataItem(string lpcstrTagName, int lValue);
    short WriteDataItemByVariant(uint varDataItem);
    short WriteDataItems(uint varDataItems);
    short WriteDataItemByTypeIndex(short nType, short nIndex, int lValue);
    short WriteDataItemByTagType(string lpcstrTagName, short nType, int lValue);
    short WriteFloat(string lpctstrTagName, float fValue);
    short WriteFloatByIndex(short nIndex, float fValue);

    /// <summary>
    /// String writes pass the value by ref even though they only write, matching the ref form of
    /// ReadString.
    /// </summary>
    short WriteString(string lpcstrTagName, ref string varStrValue);
    short WriteStringByIndex(short nType, ref string ptrStrVal);
    //
    // Project/Debug Mode
    //
    short EnterDebugMode(string lptstrDebugUserName);
    short LeaveDebugMode();

    short StartExecution(string lpcszPathName);
    short StopExecution();
    short RestartExecution(string lpcszPathName);

    // This is JUST another entry point to DebugMode
    // Should be more effecient for REV-UP StartUp time
    void StartInDebugStopped();

    short DebugClearDebugUser(string lpctstrNewDebugUserName);
    string DebugGetDebugUser();
    short DebugCommand(short wCommand, short wInParam1, short wInParam2, ref short pOutParam1, ref short pOutParam2);
    short DebugSetBreakpoint(short nFlowchartNumber, short nBlockNumber);
    short DebugGetBreakpoint(short nBreakpointNumber, ref short lpnFlowchartNumber, ref short lpnBlockNumber);
    short DebugGetBreakpointCount(ref short lpnNumBreakpoints);
    short DebugRemoveBreakpoint(short nFlowchartNumber, short nBlockNumber);
    short DebugRunUntilBreakpoint();
    short DebugReset();
    short DisableFlowchart(short nChartExecutionOrder);
    /// <summary>
    /// Here a data item is named by type and index; ISyroDexDebug names it by a single int RTID
    /// instead.
    /// </summary>
    short ForceDataItem(short nType, short nIndex, short btValue);
    short UnForceDataItem(short nType, short nIndex);
    short GetNextForcedItem(short nType, ref short nIndex);
    /// <summary>
    /// The force flag is a bool here but an int on ISollaDor and IWelreNor.
    /// </summary>
    short ForceUnforceLocalDataItemGroup(bool bForce, uint varLocalDataItems, short btForceValue);
    short OnlineChangeChart(short nChartExecutionOrder);

    /// <summary>
    /// Unlike the other reads, this returns a uint directly instead of a short with a ref value.
    /// </summary>
    uint ReadByTagName(string lpcszTagName);
    short ReadLocalDataItemGroup(uint varLocalDataItems);
    short WriteLocalDataItemGroup(uint varLocalDataItems);


    // Lock/Unlock the debug mode
    // Lock will prevent the debug mode from being exited, effectively securing
    // the controller.
    bool SecurityLock(string lpctstrPassword);
    bool SecurityUnlock(string lpctstrPassword);

    // Start Easytrac on a subchart.
    short StartSubchartEasyTrac(short nSubchartNumber, uint varContext);
  }

  /// <summary>
  /// Where member names match ISyroDex, the parameters may not, so check each signature before
  /// using one interface in place of the other.
  /// </summary>
  public interface ISyroDexDebug
  {
    // Same Functionality as on ISyroDex
    short EnterDebugMode(string lptstrDebugUserName);
    short LeaveDebugMode();

    short GetFlowchartStatus(short nFCContexts, ref int lpDStatus, ref int lpPStatus, ref int lpCurFCStatus, 
                             uint varCurContext, uint varFCStatusContext, uint varFCStatusOut);
    short EasyTracOn(short nChartNumber);
    short EasyTracOff(short nChartNumber);
    short EasyTracClearHistory(uint FlowchartList);
    short EasyTracUpdateStatus(ref object FlowchartList, ref object BlockCountList,
                               ref object StateBuffer, bool bHistoricalMode);
    short ReadLocalDataItemGroup(uint varLocalDataItems);
    short WriteLocalDataItemGroup(uint varLocalDataItems);

    void StartInDebugStopped();
    string DebugGetDebugUser();
    short DebugClearDebugUser(string lpctstrNewDbugUserName);
    short DebugCommand(short wCommand, short wInParam1, short wInParam2, ref short pOutParam1, ref short pOutParam2);
    short DisableFlowchart(short nChartNumber);

    // Start Easytrac on a subchart.
    short StartSubchartEasyTrac(short nSubchartNumber, uint varContext); 
    /// <summary>
    /// Forcing here takes one int RTID instead of the type and index pair that ISyroDex uses.
    /// UnForceDataItem and GetNextForcedItem below use the same addressing.
    /// </summary>
    short ForceDataItem(int dwRTID, short btValue);
    short UnForceDataItem(int dwRTID);
    /// <summary>
    /// Adds a bFirst flag and returns the item through a ref int RTID, rather than through the ref
    /// short index that ISyroDex uses.
    /// </summary>
    short GetNextForcedItem(short nType, bool bFirst, ref int dwRTID);
    short ForceUnforceLocalDataItemGroup(bool bForce, uint varLocalDataItems, short btForceValue);
    /// <summary>
    /// Here the chart is named by its number, while ISyroDex passes the execution order.
    /// </summary>
    short OnlineChangeChart(short nChartNumber);
    /// <summary>
    /// Declared only on this interface; ISyroDex has no member for screen online changes.
    /// </summary>
    short OnlineChangeScreens(int lVersion);
  }
  #endregion
}
