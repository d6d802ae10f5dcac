namespace WelreNor
{
  #region IWelreNor Interface
  // Added at Version 7.3.18000 for support of FlowView7.3.35100 to 7.3.99999
  public interface IWelreNor
  {
    /// <summary>
    /// Matches ISollaDor except where noted, so keep the two in step when adding members.
    /// </summary>
    bool Visible();
    int ProjectType();
    short ReadDataItem(string lpcstrTagName, ref int lValue);
    short WriteDataItem(string lpcstrTagName, int lValue);
    short Disconnect();
    /// <summary>
    /// Takes an explicit port number instead of ISollaDor's flag for an IP address.
    /// </summary>
    short Connect(string lpctstrStationNameOrIPAddr, int port);
    short ReadDataItems(uint varDataItems);
    short WriteDataItems(uint varDataItems);
    string GetProjectPath();
    string GetProjectName();
    bool IsProjectLoaded();
    short GetTypeIndexFromTagname(string lpctstrTagname, ref short nType, ref short nIndex);
    short ReadString(string lpctstrTagName, ref string ptrStrValue);
    short ReadStringByIndex(short nIndex, ref string ptrStrVal);
    short WriteString(string lpctstrTagname, ref string ptrStrVal);
    short WriteStringByIndex(short nIndex, ref string ptrStrVal);
    short ReadDataItemByVariant(uint varDataItems);
    short ReadDataItemByTypeIndex(short nType, short nIndex, ref int lValue);
    short WriteDataItemByVariant(uint varDataItem);
    short WriteDataItemByTagType(string lpctstrTagName, short nType, int lValue);
    short WriteDataItemByTypeIndex(short nType, short nIndex, int lValue);
    short EnterDebugMode(string lpctstrDebugUserName);
    short LeaveDebugMode();
    short StopExecution();
    short DebugRun();
    short DebugRunUntilBreakpoint();
    short DebugHalt();
    short DebugReset();
    short StartExecution(string lpctstrPathName);
    short RestartExecution(string lpctstrPathName);
    short DebugGetBreakpointCount(ref short lpnNumBreakpoints);
    short DebugGetBreakpoint(short nBreakpointNumber, ref short lpnFlowchartNumber, ref short lpnBlockNumber);
    short DebugRemoveBreakpoint(short nFlowchartNumber, short nBlockNumber);
    short DebugSetBreakpoint(short nFlowchartNumber, short nBlockNumber);
    short DebugStepBlock();
    short DebugStepFlowchart();
    short DebugStepScan();
    short OnlineChangeChart(short nChartExecutionOrder);
    short ForceDataItem(short nType, short nIndex, short btValue);
    short EasyTracOn(short nFlowchartNumber);
    short EasyTracOff(short nFlowchartNumber);
    /// <summary>
    /// Updates one chart per call from a byte buffer, the shape EasyTracUpdateStatus in IEasyTrac
    /// carries per chart.
    /// </summary>
    short EasyTracUpdateStatus(int nFlowchartNumber, byte[] stateInfo,
                               bool bHistoricalMode);
    /// <summary>
    /// Clears one chart by number, while ISollaDor takes a handle to a flowchart list.
    /// </summary>
    short EasyTracClearHistory(short nFlowchartNumber);
    bool IsProjectByNameLoaded(string lpctstrProjectPathAndName);
    bool IsSameProject(string lpctstrProjectNameAndTimestamp);
    string GetProjectNameTimestamp();
    string DebugGetDebugUser();
    short DebugClearDebugUser(string lpctstrNewDebugUserName);
    short GetNextForcedItem(short nType, ref short nIndex);
    void StartInDebugStopped();
    void Close();
    short ReadLocalDataItemGroup(uint varLocalDataItems);
    short WriteLocalDataItemGroup(uint varLocalDataItemGroup);
    short StartSubchartEasyTrac(short nSubchartNumber, uint varContext);
    short GetFlowchartStatus(short nFCContexts, ref int lpDStatus, ref int lpPStatus, ref int lpCurFCStatus,
                            uint varCurContext, uint varFCStatusContext, uint varFCStatusOut);
    short DebugStepInto();
    short DisableFlowchart(short nExecutionOrder);
    short DebugStepToBlock(short wChartNumber, short wBlockNumber);
    short DebugCommand(short wCommand, short wInParam1, short wInParam2, ref short pOutParam1, ref short pOutParam2);
    short ForceUnforceLocalDataItemGroup(int bForce, uint varLocalDataItems, short btForceValue);
    bool SecurityLock(string lpctstrPassword);
    bool SecurityUnlock(string lpctstrPassword);
    short ReadFloat(string lpctstrTagName, ref float fValue);
    short ReadFloatByIndex(short nIndex, ref float fValue);
    short WriteFloat(string lpctstrTagName, float fValue);
    short WriteFloatByIndex(short nIndex, float fValue);
    short DownloadFile(string lpctstrFullFilePathAndName);
    short GetRTEVersionInfo(ref int plVersionInfo);
    short BeginProjectDownload();
    short EndProjectDownload();
    short ReadDataItemByTagType(string lpctstrTagName, short nType, ref int lValue);
    short UnForceDataItem(short nType, short nIndex);
    short UploadFile(string lpctstrSourceFile, string lpctstrDestinationFile);
    string GetFirstTagForType(short nType);
    string GetNextTagForType(short nType);
    short Ping(string lpctstrStationName);
    uint ReadByTagName(string lpctstrTagName);
    /// <summary>
    /// Call after a failed load to get the text of the last error.
    /// </summary>
    string GetLastLoadError();

    // Added at Version 7.3.18100 for FlowView 7.3.35100
    // updated at 7.3.18150 and 18200
    short ClearProjectFiles();
    string GetStoredProjectName();
    string GetRTEDescription();
    short GetRTESwitchInfo(ref int plSwitchInfo);
    short GetRTEMemoryInfo(ref int plTotalMemory, ref int plAvailableMemory, 
                                          ref int plTotalStorage, ref int plAvailableStorage);

    // Added at Version 7.3.18200
    // Security lock on the RTE/RTD. This is for securing and flowchart or the whole project
    bool IsSecurityLocked();

    // Added at Version 7.3.20000
    // This will check if a file exists in the RTE's project folder
    // (the same folder as the .prj). It won't check subfolders.
    bool DoesFileExist(string lpctstrFileName);

    // Added at version 7.3.30000 (Milepost 10 iFix Integration)
    short RemoteCommOpen(int lBaudRate, short nParity, short nStopBits, short nByteSize);
    short RemoteCommClose();
    short RemoteCommReadStatus(ref int pErrors, ref int pBytesInOutputQueue, ref int pBytesInInputQueue);
    short RemoteCommControl(int lFunction);
    short RemoteCommRead(uint varReadBuffer);
    short RemoteCommWrite(uint varWriteBuffer);
    short CEStationIdentify(bool bIndicateIdentification);

    // Added at Version 7.3.35500 (Milepost 11 iFix Integration)
    bool EnableRemoteIOScan();

    // Added at Version 7.3.50000 (Linux-based Target/RTD)
    short GetRTETargetType(ref int plTargetType);

    // Added at Version 7.3.81000 (On-the-Fly-Download)
    short CancelProjectDownload();
    /// <summary>
    /// Listed after CancelProjectDownload, which can end a download started with
    /// BeginProjectDownload.
    /// </summary>
    short DownloadTnDRTE(string lpctstrFullFilePathAndName);

    // Added at Version 7.3.86000 (Automatic project selection at RTE startup)
    short FindFiles(ref string pStrSearchString, short nFirstFlag);

    // Added at Version 7.3.110000 (Milepost 12 DB)
    short RemoteCommXXOpen(int lComm, int lBaudRate, short nParity, short nStopBits, short nByteSize);
    short RemoteCommXXClose(int lComm);
    short RemoteCommXXControl(int lComm, int lFunction);
    short RemoteCommXXReadStatus(int lComm, ref int pErrors, ref int pBytesInOutputQueue, ref int pBytesInInputQueue);
    short RemoteCommXXWrite(int lComm, uint varWriteBuffer);
    short RemoteCommXXRead(int lComm, uint varReadBuffer);

    // Added at Version 7.3.110000 (Milepost 13 LantaLor V6 Project Support
    short ReadLocalDataItemGroupV6(uint varLocalDataItems);
    short WriteLocalDataItemGroupV6(uint varLocalDataItemGroup);
    short ForceUnforceLocalDItemGroupV6(int bForce, uint varLocalDataItems, short btForcedValue);
    short WriteDoubleByIndex(short nIndex, double dblValue);
    short ReadDoubleByIndex(short nIndex, ref double dblValue);
    short ReadDataItemsV6(uint varDataItems);
    short WriteDataItemsV6(uint varDataItems);
    short GetArrayInfoGivenTag(string lpctstrTagname, ref int pArrayType, ref int pNDims, ref int pNDim1,
                        ref int pNDim2, ref int pNDim3, ref int pNTotalElements, ref int pFirstElementRTID);
    short WriteDataItemByTypeRTIndex(short nType, short nIndex, int lValue);
    short WriteDoubleByRTIndex(short nIndex, double dblValue);
    short WriteStringByRTIndex(short nRTIndex, ref string ptrStrVal);
    short GetCEVersion(ref int major, ref int minor);
    short ReadDoubleByRTIndex(short nIndex, ref double dblValue);
    short ReadStringByRTIndex(short nIndex, ref string ptrStrVal);
    short ReadDataItemByTypeRTIndex(short nType, short nIndex, ref int lValue);

    /// <summary>
    /// The members after this point were added in later versions, so older runtimes may lack them.
    /// </summary>
    string GetProjectGUID();

    // Added at Version 7.3.12200 (LantaLor v6.x function support to TNDRTE)
    short EvaluateExpressions(uint varExpressions);

    // Added at Version 7.3.12400 (LantaLor v6.0 function support to TNDRTE)
    short IOAccess(int lFunction, uint varInputBuffer, ref uint varOutputBuffer);

    // Added at the end of V6 milestones. Returns the number of times a project has been loaded since RTD/RTE start.
    int GetProjectLoadCount();

    // Added at version 7.3.15000 to close the handle to the RTE tagnames database.  
    // This will allow another application to safely open the database, allowing multiple sessions.
    short CloseTagDatabase();

    // Added at version 7.3.16000 for improved accuracy in user configuration of double variables
    short ReadDouble(string lpctstrTagName, ref double dbValue);
    short WriteDouble(string lpctstrTagName, double dbValue);

    // Added at version 7.3.16500 for FlowView/RSView integration for passing common security lock state.
    short SecurityClear();

    // Version's 7.3.18200 for RTE/RTD versioning
    short GetDiskProjectInfo(ref string NameTimeStamp, ref int VersionMajor, ref int VersionMinor);

    // Added for Version 7.3.18500 for non-project download in support of 
    // .NET RTE/RTD/VisualGateway and project file utilities
    short DownloadMisc(string lpctstrFullFilePathAndName);
    /// <summary>
    /// Sets how many times the runtime retries before reporting a failure.
    /// </summary>
    void SetRetryCount(int nRetries);

    // Added at version 8.1 for FlowView to supports RTE Project Selection (FindInFilesForFile)
    short FindMiscFiles(ref string pStrSearchString, int nFirstFlag);

    // Added at version 8.1 for a universal RTXX.exe utility
    short UploadMiscFile(string lpctstrSourceFile, string lpctstrDestinationFile);
  }
  #endregion
}
