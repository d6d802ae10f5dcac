using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using System.Data;
using Microsoft.Win32;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LantalorDataTable;

namespace NSPlugin
{
    public class AppPlugin : GenericServer
    {
        /// <summary>
        /// Values are not in declaration order. BrowseOnly is 3 and Connected is 2.
        /// </summary>
        enum Mode
        {
            Unknown = 0, 
            Unconnected = 1,
            BrowseOnly = 3,
            Connected = 2
        }

        private static Thread _refreshThread;
        private static ManualResetEvent _stopThread;
        private static bool _lantalorRunning = false;
        private static int _opcLantalorStoppedID = 0;
        private static LantalorDataItem _lantalorOpcStatusItem;

        private string _projDir;
        private string _projName;
        private string _mapPath = "";
        private syroDexMapDS _lantalorMap;
        private Mode _mode = Mode.Unconnected;
        private List<LantalorDataItem> _lantalorItemList;
        private List<LantalorDataItem> _lantalorRefreshList;
        private bool _isUaServer = false; 
        /// <summary>
        /// Starts as true, so an unconnected server counts as licensed until ConnectToRuntime runs
        /// its check.
        /// </summary>
        bool _licenseOK = true;

        // User setable options.
        string _defaultProject;
        bool _loggingEnabled;
        string _logPath;
        string _logFile;
        int _logMaxSize;
        string _logFilePath;
        int _refreshPeriod;

        /// <summary>
        /// Create the OPC server tag items. 
        /// </summary>
        /// <param name="cmdParams">Not used.</param>
        ///
        public int CreateServerItems(string cmdParams)
        {
            // This must be read before ConnectToRuntime, because the licence check and the choice
            // of status tag depend on it.
            _isUaServer = GenericServer.IsUA;

            // Create the registry entries if they don't exist.
            // Get the user setable server options. 
            GetServerOptions();

            ResetLogFile();
            WriteToLog("DALSALIA OPC Server started.");

            _lantalorMap = new syroDexMapDS();
            _lantalorItemList = new List<LantalorDataItem>();
            _lantalorRefreshList = new List<LantalorDataItem>();

            // Try to connect to LANTALOR Runtime shared memory. If that fails, 
            //   try to read project info for registry. 
            WriteToLog("Connecting to DALSALIA Runtime.");
            _mode = ConnectToRuntime();
            switch (_mode)
            {
                case Mode.Unknown:
                    break;
                case Mode.Unconnected:
                    WriteToLog("  Unconnected Mode. Runtime not running.");
                    WriteToLog("    No default project.");
                    WriteToLog("    No data items available.");
                    break;
                case Mode.BrowseOnly:
                    WriteToLog("  Browse only mode. Runtime not running.");
                    WriteToLog("    Using default project.");
                    WriteToLog("    Creating Server Items from default project.");
                    WriteToLog("    " + _defaultProject);
                    LoadLantalorItems();
                    break;
                case Mode.Connected:
                    WriteToLog("  Connected Mode.");
                    WriteToLog("    Creating Server Items from running project.");
                    WriteToLog("    " + _projDir+_projName);
                    LoadLantalorItems();
                    break;
            }

            // _lantalorOpcStatusItem is static and never cleared, so it holds whatever the last load
            // set.
            if (_lantalorOpcStatusItem == null)
                WriteToLog("  OPCStatus item not found. Project needs to be re-built.");

            // Publish the licence result to every item before any read or write happens.
            LantalorDataItem.LicenseOK = _licenseOK;
            if (_isUaServer && !_licenseOK)
                WriteToLog("  DALSALIA OPC-UA License not found.");

            // Initialize server
            int numItems, refreshRate, reserved;
            char refreshRateUnits;
            GetServerParameters(out refreshRate, out numItems, out reserved, out refreshRateUnits);

            // Only when the host has no cached items is every item added and placed on the refresh
            // list. Otherwise the refresh list stays empty.
            if (numItems == 0)
            {
                // There is no data item cache. 
                // Buid cache with all LANTALOR items.
                LoadServerCacheWithAllDataItems();
            }

            // Read Lantalor values and mark as good.
            if (_mode == Mode.Connected)
            {
                _refreshThread = new Thread(RefreshThread) { Name = "Item Refresh"};
                _refreshThread.Start();
            }

            return 0;
        }

        /// <summary>
        /// Checks that the item Ids specified by the client are available on the OPC server. 
        /// </summary>
        /// <param name="instanceHandle">Identifier for the client request that is calling the plug-in.</param>
        /// <param name="fullItemId">Tag names of the items the client has requested as an array, where each element contains one item's tag name to verify. The tag name is the fully qualified item ID.</param>
        /// <param name="reason">The reason of the request.</param>
        /// <param name="errors">Bad HRESULTs as an array of values with the same dimension as the array specified for fullItemId. This array's value is returned to the OPC client.   An error code of Success (0x00000000) indicates the item is available on the PLC server.</param>
        /// <returns></returns>
        public int ValidateItems(int instanceHandle, string[] fullItemId, int reason, out int[] errors)
        {
            // Every requested ID is reported as available, with S_OK for each.
            var retval = 0;
            
            errors = new int[fullItemId.Length]; // bad HRESULTs 0 = S_OK = success

            for (var i = 0; i < fullItemId.Length; i++)
                errors[i] = 0;

            return retval;
        }

        /// <summary>
        /// Called once when the OPC server shuts down. 
        /// Used to instruct some application to gracefully stop communications with an external source.
        /// </summary>
        public void ShutdownSignal()
        {
            Debug.WriteLine("DALSALIA.OPCDA ShutdownSignal");

            // Writing 0 to the status tag tells the runtime that the OPC server has stopped.
            if (_lantalorRunning && _lantalorOpcStatusItem!= null)
                _lantalorOpcStatusItem.Write(0);

            // Creating the event is the stop request the refresh thread polls for. The wait is
            // capped at 1 s, so a longer sleep period may return before the thread has finished.
            _stopThread = new ManualResetEvent(false);
            _stopThread.WaitOne(1000,true); // this halts execution until the method is done executing.
            _stopThread.Close();
            _stopThread = null;
        }
        
        /// <summary>
        /// Client writes a list of tag items, including new values to send to the Lantalor Runtime.
        /// </summary>
        /// <param name="instanceHandle">Identifier for the client request that is calling the plug-in.</param>
        /// <param name="values">Array of items to be written. Each device item structure contains a value, a handle, and timestamp.</param>
        /// <param name="errors">Array of HRESULTs returned to the OPC client </param>
        /// <returns>0 indicates no errors. Positive values indicate warnings. Negative values indicate errors.</returns>
        public int WriteItems(int instanceHandle, DeviceItemValue[] values, out int[] errors)
        {
            WriteToLog("WriteItems");
            ServerInstanceInfo[] pInfo;
            GetServerInstanceInfo(instanceHandle, out pInfo);

            // Errors default to success, so every item reports 0 when nothing is written because
            // the server is not connected.
            errors = new int[values.Length];

            for (var i = 0; i < values.Length; i++)
                errors[i] = 0;

            if (_mode != Mode.Connected)
                return 0;

            var written = 0;
            try
            {
                WriteToLog(string.Format("  values.Length: {0} ", values.Length));

                for (var i = 0; i < values.Length; i++)
                {
                    written = i;
                    // The handle is used directly as the list index. This relies on OPCID
                    // equalling the item's position in _lantalorItemList, as LoadLantalorItems assigns them.
                    var item = _lantalorItemList[values[i].Handle];
                    if (item.ReadOnly)
                    {
                        WriteToLog("  Write to read-only item rejected: " + item.OPCName);
                        errors[i] = unchecked((int)0xC0040006); // OPC_E_BADRIGHTS
                        continue;
                    }
                    errors[i] = item.Write(values[i].Value);
                }
            }
            catch (Exception e)
            {
                WriteToLog("  Exception: " + e.Message);
                for (var j = written; j < values.Length; j++)
                    errors[j] = unchecked((int)0x80004005); // E_FAIL
                return unchecked((int)0x80004005);
            }

            return 0;
        }

        /// <summary>
        /// Clients can call this function when the server registers multiple versions of a plug-in DLL.
        /// This method gives a server the opportunity to call different versions of a plug-in dll depending upon 
        /// the clients requirements. 
        /// </summary>
        /// <param name="clientUpdateMode">The type of update to be carried out: ‘many item changes’ allows for several items to have changed state,
        /// while ‘many item updates’ allows for items to be detected as changing. Plugin writers are 
        /// recommended to use the many item update mode that provides the best performance for most 
        /// customer applications.</param>
        /// <param name="writeCacheUpdateMode">Not yet used.</param>
        /// <param name="exeStartupMode">Operation mode that can allow for multiple versions of the same platform.
        /// Modbus server uses mode 0x2 to have a partial start up where only items the client has wished will be verified and pushed into cache. This saves 
        /// some start up time in the server as well as lower runtime memory if not all items are needed. </param>
        /// <param name="lookupMode">Not yet used.</param>
        /// <param name="itemNameSpecialsMode">Not yet used.</param>
        /// <param name="notYetUsed4">Not yet used.</param>
        /// <param name="notYetUsed5">Not yet used.</param>
        /// <param name="notYetUsed6">Not yet used.</param>
        /// <returns></returns>
        public int GetModeDefinitions(out int clientUpdateMode, out int writeCacheUpdateMode, 
            out int exeStartupMode, out int lookupMode, out int itemNameSpecialsMode, 
            out int notYetUsed4, out int notYetUsed5, out int notYetUsed6)
        {

            // Flag 0x0010 makes the host strip device and publication prefixes so WriteItems sees
            // plain item IDs.
            itemNameSpecialsMode = 0x0010; //Dictate that the runtime engine removes dev: 
                                            // and pub. from ItemId’s before being received 
                                            // in WriteItems to the plugin. 
                                            // Otherwise tag name would be <deviceName>. <publicationName> .<tagName>

            clientUpdateMode = 0; // ClientUpdateHandlingMode.ManyChanges
            writeCacheUpdateMode = 0; // WriteToCacheHandlingMode.ImmediateExecuteOnDevice
            exeStartupMode = 0; // ExeStartMode.Partial;

            lookupMode = 0;  // BROWSEMODE.REAL (browse server item list)
            notYetUsed4 = 0;
            notYetUsed5 = 0;
            notYetUsed6 = 0;
            return 0;
        }

        /// <summary>
        /// Each cycle first publishes LANTALOR_STOPPED, then status and item values only while the
        /// runtime table is valid. The stop check runs only after the sleep.
        /// </summary>
        private void RefreshThread()
        {
            Debug.Assert(_mode == Mode.Connected);

            while (true)
            {
                _lantalorRunning = lantalorDataTable.IsValid();
                // LANTALOR_STOPPED is always posted with quality 0xC0, and it mirrors the runtime's
                // validity.
                SetItemValue(_opcLantalorStoppedID, !(_lantalorRunning), 0xC0, DateTime.UtcNow);
                
                if (_lantalorRunning)
                {
                    // Write OPC Status info to Lantalor. 
                    if (_lantalorOpcStatusItem != null)
                    {
                        if (GenericServer.IsUA)
                        {
                            // The UA status carries 1 and bypasses the licence so it is written
                            // even when unlicensed. For DA, the status carries the client count.
                            _lantalorOpcStatusItem.Write(1, true);
                        }
                        else
                        {
                            int clientCount;
                            OpcServerState serverState;
                            int[] bandwidths;
                            GenericServer.GetServerInfo(out serverState, out clientCount, out bandwidths);
                            _lantalorOpcStatusItem.Write(clientCount);
                        }
                    }

                    // Unlicensed items still refresh, with zero values and OUT_OF_SERVICE quality.
                    var quality = _licenseOK ? OPCQuality.GOOD : OPCQuality.OUT_OF_SERVICE;

                    foreach (var item in _lantalorRefreshList)
                    {
                        item.ReadItem();

                        if (item.OID.BaseType != DataItemType.Array)
                        {
                            SetItemValue(item.OPCID, item.OPCValue, (short)quality, DateTime.UtcNow);
                        }
                        else
                        {
                            // Array item
                            switch (item.OID.RootType)
                            {
                                case DataItemType.Flag:
                                case DataItemType.Input:
                                case DataItemType.Output:
                                case DataItemType.TimerDone:
                                case DataItemType.TimerEnable:
                                    SetItemValue(item.OPCID, item.BoolValues, (short) quality, DateTime.UtcNow);
                                    break;
                                case DataItemType.Byte:
                                    SetItemValue(item.OPCID, item.ByteValues, (short) quality, DateTime.UtcNow);
                                    break;
                                case DataItemType.Counter:
                                case DataItemType.Register:
                                    SetItemValue(item.OPCID, item.ShortValues, (short) quality, DateTime.UtcNow);
                                    break;
                                case DataItemType.Number:
                                case DataItemType.Timer:
                                case DataItemType.TimerPreset:
                                    SetItemValue(item.OPCID, item.IntValues, (short) quality, DateTime.UtcNow);
                                    break;
                                case DataItemType.Float:
                                    SetItemValue(item.OPCID, item.FloatValues, (short) quality, DateTime.UtcNow);
                                    break;
                                case DataItemType.String:
                                    SetItemValue(item.OPCID, item.StringValues, (short) quality, DateTime.UtcNow);
                                    break;
                            }
                        }
                    }
                }

                Thread.Sleep(_refreshPeriod);

                // _stopThread stays null until ShutdownSignal creates it. Set lets that wait end
                // early.
                if (_stopThread == null)
                    continue;

                _stopThread.Set();
                return;
            }
        }

        /// <summary>
        /// Initialize user configurable server options and create the options registry entries if they don't exist. 
        /// </summary>
        private void GetServerOptions()
        {
            // The options keys are created if missing. Any failure to open them leaves every
            // option at its default.
            var key = Registry.CurrentUser.OpenSubKey("Software", true);

            var subKey = key?.CreateSubKey(@"VelteZa Software\DALSALIA\OPCDA");
            if (subKey == null) return;
            _defaultProject = (string) subKey.GetValue("DefaultProject", "");
            // These casts assume DWORD values. A registry value of another type throws.
            _refreshPeriod = (int) subKey.GetValue("RefreshPeriod", 100);

            subKey = key?.CreateSubKey(@"VelteZa Software\DALSALIA\Logs\OPCDA");
            if (subKey == null) return;
            _loggingEnabled = ((int) subKey.GetValue("Enabled", 0)) != 0;
            _logPath = (string) subKey.GetValue("LogPath", "");
            _logFile = (string) subKey.GetValue("FileName", "OPCDA.Log");
            _logMaxSize = (int) subKey.GetValue("MaxSize", 512);
            // Never empty, because of the added backslash, so the check below never disables
            // logging.
            _logFilePath = _logPath + @"\" + _logFile;

            if (_logFilePath == "")
                _loggingEnabled = false;
        }

        /// <summary>
        /// Connect to Lantalor Runtime.
        /// </summary>
        /// <returns>The Lantalor project info.</returns>
        private Mode ConnectToRuntime()
        {
            // Read project name from running Lantalor
            if (lantalorDataTable.IsConnected())
            {
                _projDir = lantalorDataTable.ReadProjectDirectory();
                // Only the first ".lantalor" is intended, but Replace removes every occurrence in the
                // name.
                _projName = lantalorDataTable.ReadProjectFileName().Replace(".lantalor", "");
                
                _licenseOK = true;

                if (_isUaServer)
                {
                    // The UA licence is bit 0x100 of system item 40.
                    var license =  lantalorDataTable.ReadDataItem(DataItemType.System, 40);
                    _licenseOK = (license & 0x100) != 0;
                }

                _mapPath = _projDir + _projName + ".map.xml";
                return Mode.Connected;
            }

            // If not connected and there is a valid default project, 
            //    create items from default project.
            if (_defaultProject != "")
            {
                // In browse mode the map is taken from the "RTE Certified PC" folder next to the
                // default project file.
                _projDir = Path.GetDirectoryName(_defaultProject) + @"\RTE Certified PC\";
                _projName = Path.GetFileNameWithoutExtension(_defaultProject);
                _mapPath = _projDir + _projName + ".map.xml";
                if (File.Exists(_mapPath))
                    return Mode.BrowseOnly;
            }

            return Mode.Unconnected;
        }

        private void LoadLantalorMap() 
        {
            _lantalorMap.Clear();

            if (_mode != Mode.Connected && _mode != Mode.BrowseOnly)
                return;

            WriteToLog("Loading data item map.");
            try
            {
                using (var fileMap = new FileStream(_mapPath, FileMode.Open))
                {
                    var readerMap = new XmlTextReader(fileMap);
                    // With a null resolver, external entities and DTDs are not fetched while
                    // parsing.
                    readerMap.XmlResolver = null;
                    _lantalorMap.ReadXml(readerMap, XmlReadMode.ReadSchema);
                }
            }
            catch (Exception e)
            {
                WriteToLog("  Error loading " + _mapPath + " file. " + e.Message);
                return;
            }

            WriteToLog(string.Format("  {0} data items in map file", _lantalorMap.DataItem.Count));
        }

        /// <summary>
        /// Create a list of LantalorItems from lantalor xml file.
        /// </summary>
        private void LoadLantalorItems()
        {
            LoadLantalorMap();

            _lantalorItemList.Clear();
            WriteToLog("Add data items to OPC ItemList");

            var cnt = 0;

            WriteToLog("  Creating LANTALOR_STOPPED Flag.");
            // LANTALOR_STOPPED is added first so it always gets OPCID 0.
            var lantalorStoppedItem = CreateLantalorDataItem(DataItemType.Flag, 0xFFFF, "LANTALOR_STOPPED");
            lantalorStoppedItem.OPCID = cnt++;
            lantalorStoppedItem.ReadOnly = true;
            _lantalorItemList.Add(lantalorStoppedItem);
            _opcLantalorStoppedID = lantalorStoppedItem.OPCID;
            
            foreach (syroDexMapDS.DataItemRow row in _lantalorMap.DataItem)
            {
                var lantalorItem = new LantalorDataItem(row);

                // The status tag for the other server type is still published as a normal item.
                // Only the matching one is held back.
                if (!_isUaServer && lantalorItem.Tagname == "OPCDAServerStatus")
                {
                    _lantalorOpcStatusItem = lantalorItem;
                    continue;
                }
                if (_isUaServer && lantalorItem.Tagname == "OPCUAServerStatus")
                {
                    _lantalorOpcStatusItem = lantalorItem;
                    continue;
                }

                // Skip SqlQuery items
                if (lantalorItem.OID.RootType == DataItemType.SqlQuery)
                    continue;

                // If not viewable, then don't create OPC item.
                if (!lantalorItem.Viewable()) 
                    continue;
                
                // Add data item to OPC cache
                lantalorItem.OPCID = cnt++;
                _lantalorItemList.Add(lantalorItem);

                // Create hidden OPC item with timer.PRE or .ACC info. 
                if (lantalorItem.OID.RootType == DataItemType.Array && lantalorItem.OID.BaseType == DataItemType.Timer)
                {
                    lantalorItem = new LantalorDataItem(row, FieldType.TimerPreset);
                    lantalorItem.OPCID = cnt++;
                    _lantalorItemList.Add(lantalorItem);

                    lantalorItem = new LantalorDataItem(row, FieldType.TimerDone);
                    lantalorItem.OPCID = cnt++;
                    _lantalorItemList.Add(lantalorItem);

                    lantalorItem = new LantalorDataItem(row, FieldType.TimerEnable);
                    lantalorItem.OPCID = cnt++;
                    _lantalorItemList.Add(lantalorItem);

                }
            }
        }

        private LantalorDataItem CreateLantalorDataItem(DataItemType diType, uint index, string tagName)
        {
            // The new row is never added to the table, so it does not count in the map. Fields not
            // set here keep the row's defaults.
            var row = _lantalorMap.DataItem.NewDataItemRow();
            var oid = new COID(diType, index);
            row.OID = oid.HexValue;
            row.Tagname = tagName;
            return new LantalorDataItem(row);
        }

        private void LoadServerCacheWithAllDataItems()
        {
            // Create OPC item for each data item. 
            foreach (var item in _lantalorItemList)
            {
                item.InCache = true;
                _lantalorRefreshList.Add(item);

                var value = item.GetInitVals();

                AddItem(
                    item.OPCID, 
                    item.OPCName, 
                    (short) item.OPCAccess, 
                    value, 
                    (short)item.OPCQuality, 
                    item.OPCTimeStamp, 
                    _refreshPeriod);
            }
        }

        private void ResetLogFile()
        {
            // Creating the directory can throw here, which is not caught, unlike the writes below.
            if (!_loggingEnabled) return;

            if (!string.IsNullOrEmpty(_logPath) && !Directory.Exists(_logPath))
                Directory.CreateDirectory(_logPath);

            WriteToLog("================================================================================");
        }

        private void WriteToLog(string message)
        {
            Debug.WriteLine(message);

            if (!_loggingEnabled)
                return;

            try
            {
                using (var sw = new StreamWriter(_logFilePath, true))
                {
                    var date = DateTime.Now;
                    sw.WriteLine(string.Format("{0:s} {1}", date, message));
                }
            }
            catch (Exception)
            {
                // The first write failure turns logging off for the rest of the run.
                _loggingEnabled = false;
                return;
            }
        }

    }
}
