using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;

using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.DataAccessLayer;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;
using LANTALOR.Net.Utilities.DataSets;
using Resources = LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.Project
{
    /// <summary>Project class.</summary>
    public class CProject : IProject
    {
        #region Private variables

        /// <summary>Local storage for data access layer</summary>
        private DAL _dal;

        /// <summary>Local storage for project row.</summary>
        private LantalorDataSet.ProjectRow _row;

        /// <summary>Local storage for project object - CMO = "Project"</summary>
        private COID _oid;

        /// <summary>Local storrage for project GUID</summary>
        private Guid _guid;

        /// <summary>Project settings (from flags word)</summary>
        private CProjectSettings _settings;

        /// <summary>List of error messages.</summary>
        private readonly ErrorList _errors;

        /// <summary>Local storage for project file path</summary>
        private string _projPath;

        private RTConfigFile _rtConfig;

        public FlowChartPasteBuffer FCPasteBuffer;

        public List<string> BuildOutput;

        /// <summary>iovMutex object to synchronize with PPL</summary>
        private readonly Mutex _iovMutex;

        #endregion  // private variables

        #region Row Properties

        /// <summary> Property to Get/Set project OID - external representation as string (in hex).</summary>
        private string _oidValue
        {
            get => _row.OID;
            set => _row.OID = value;
        }

        /// <summary>Property to Get/Set project GUID - external representation as string.</summary>
        private string _guidValue
        {
            get => _row.GUID;
            set => _row.GUID = value;
        }

        /// <summary>Property to Get/Set project flags.</summary>
        private string _flagsValue
        {
            get => _row.Flags;
            set => _row.Flags = value;
        }

        /// <summary>Property to Get/Set project title.</summary>
        private string _title
        {
            get => _row.Title;
            set => _row.Title = value;
        }

        /// <summary>Property to Get/Set project version.</summary>
        private string _version
        {
            get => _row.LANTALOR_Version;
            set => _row.LANTALOR_Version = value;
        }

        /// <summary>Property to Get/Set project file.</summary>
        /// <remarks>This is the name of the .lantalor file.</remarks>
        private string _fileName
        {
            get => _row.FileName;
            set => _row.FileName = value;
        }

        /// <summary>Property to Get/Set project creation date.</summary>
        private DateTime _createDate
        {
            get => _row.CreateDate;
            set => _row.CreateDate = value;
        }

        /// <summary>Property to Get/Set project last modification date.</summary>
        private DateTime _modifyDate
        {
            get => _row.ModifyDate;
            set => _row.ModifyDate = value;
        }

        /// <summary>Property to Get/Set project build date.</summary>
        private DateTime _buildDate
        {
            get => _row.BuildDate;
            set => _row.BuildDate = value;
        }

        /// <summary>Property to Get/Set program major version.</summary>
        private uint _majorVersion
        {
            get => _row.MajorVersion;
            set => _row.MajorVersion = value;
        }

        /// <summary>Property to Get/Set program minor version</summary>
        private uint _minorVersion
        {
            get => _row.MinorVersion;
            set => _row.MinorVersion = value;
        }

        /// <summary>Property to Get/Set program description.</summary>
        private string _description
        {
            get => _row.Description;
            set => _row.Description = value;
        }

        #endregion  // Row properties

        #region Public properties

        /// <summary>Properties to Get/Set the GUID for this project.</summary>
        public Guid GUID
        {
            get => _guid;
            set
            {
                // The row holds the GUID in upper-case braced form, e.g. "{0A1B...}"; writing is
                // skipped when the text already matches, which avoids marking the row modified.
                if (_guid == value)
                    return;

                _guid = value;
                if (_guidValue != value.ToString("B").ToUpper())
                    _guidValue = value.ToString("B").ToUpper();
            }
        }

        /// <summary>Property to Get/Set project OID value.</summary>
        public COID OID
        {
            get => _oid;
            set
            {
                if (_oid == value)
                    return;

                _oid = value;
                if (_oidValue != value.HexValue)
                    _oidValue = value.HexValue;
            }
        }

        /// <summary>Property to Get/Set project settings value.</summary>
        public CProjectSettings Settings
        {
            get => _settings;
            set
            {
                // Compared by reference, so assigning an equal but distinct settings object still
                // replaces it and rewrites the flags text.
                if ((object)_settings == (object)value)
                    return;

                _settings = value;
                if (_flagsValue != value.HexValue)
                    _flagsValue = value.HexValue;
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public string Title
        {
            get => _title;
            set
            {
                if (_title == value) return;
                _title = value;
                Changed_Event?.Invoke("Title");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public string Version
        {
            get => _version;
            set
            {
                if (_version == value) return;
                _version = value;
                Changed_Event?.Invoke("Version");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public string FileName
        {
            get => _fileName;
            set
            {
                if (_fileName == value) return;
                _fileName = value;
                Changed_Event?.Invoke("FileName");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public DateTime CreateDate
        {
            get => _createDate;
            set
            {
                if (_createDate == value) return;
                _createDate = value;
                Changed_Event?.Invoke("CreateDate");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public DateTime ModifyDate
        {
            get => _modifyDate;
            set
            {
                if (_modifyDate == value) return;
                _modifyDate = value;
                Changed_Event?.Invoke("ModifyDate");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public DateTime BuildDate
        {
            get => _buildDate;
            set
            {
                if (_buildDate == value) return;
                _buildDate = value;
                Changed_Event?.Invoke("BuildDate");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public uint MajorVersion
        {
            get => _majorVersion;
            set
            {
                if (_majorVersion == value) return;
                _majorVersion = value;
                Changed_Event?.Invoke("MajorVer");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public uint MinorVersion
        {
            get => _minorVersion;
            set
            {
                if (_minorVersion == value) return;
                _minorVersion = value;
                Changed_Event?.Invoke("MinorVer");
            }
        }

        /// <summary>Property isn't used on the project tab, so this just triggers the Changed_Event delegate.</summary>
        public string Description
        {
            get => _description;
            set
            {
                if (_description == value) return;
                _description = value;
                Changed_Event?.Invoke("Description");
            }
        }

        /// <summary>Property to Get/Set the project scan interval (in ms).</summary>
        /// <remarks>Setting this property value actually sets/gets the corresponding value in the project prefs object.</remarks>
        public int ScanInterval
        {
            get => ProjPrefs.ScanInterval;
            set
            {
                if (ProjPrefs.ScanInterval == value) return;
                ProjPrefs.ScanInterval = value;
                // Both prefs and runtime config are updated so the next WriteRTConfigFile carries
                // the new interval.
                _rtConfig.ScanInterval = value;
            }
        }

        /// <summary>Property to Get/Set the runtime target.</summary>
        /// <remarks>Setting this property value actually sets/gets the corresponding value in the project prefs object.</remarks>
        public TargetType RuntimeTarget
        {
            get => ProjPrefs.RuntimeTarget;
            set
            {
                if (ProjPrefs.RuntimeTarget == value) return;
                ProjPrefs.RuntimeTarget = value;

            }
        }

        #endregion  // Public properties

        /// <summary>
        /// And exported version of the project DataSet.
        /// </summary>
        public LantalorDataSet LantalorDS { get; private set; }

        /// <summary>
        /// And exported version of the project Cross-Reference DataSet.
        /// </summary>
        public LantalorXref LantalorXref { get; private set; }

        /// <summary>
        /// Projects collection of Relay Ladder Logic (RLL) flowcharts.
        /// </summary>
        public CFlowchartGroups ChartTabs { get; set; }

        /// <summary>
        /// Exported version of the project's ProjInfo struct
        /// </summary>
        public CProjInfo ProjInfo { get; private set; }

        /// <summary>
        /// Project's Flow Works DLL.  This DLL maintains all the flowchart information
        /// for the project.
        /// </summary>
        public CFlowWorks FlowWorks { get; private set; }

        /// <summary>
        /// Project's Data Works DLL.  This DLL maintains all the data info for the
        /// project, with the exception of the Cross-Refrence data.
        /// </summary>
        public CDataWorks DataWorks { get; private set; }

        /// <summary>
        ///  Project's Motion Manager for maintiaining the various kinds of motion controllers.
        /// </summary>
        public CMotionManager MotionManager { get; private set; }

        /// <summary>
        /// Exported version of the projec's SQL manager
        /// </summary>
        public CSqlManager SqlManager { get; private set; }

        /// <summary>
        /// Project's Data Log Manager
        /// </summary>
        public CDataLogManager DataLogManager { get; private set; }

        /// <summary>
        /// Project's Preferences object
        /// </summary>
        public CProjectPrefs ProjPrefs { get; private set; }

        public bool ForceSave => DataWorks.ForceSave;

        #region Project modified events

        public event Action<string> Changed_Event;
        public event Action CallTreeChanged;

        #endregion  // Project modified events

        /// <summary> Property to Get/Set the FlowChart Paste Buffer.  </summary>
        public FlowChartPasteBuffer PasteBuffer
        {
            get => FCPasteBuffer;
            set => FCPasteBuffer = value;
        }

        public ErrorList ErrorList => _errors;

        public Modes Mode { get; set; }

        /// <summary>Property to indicate whether the project has errors - Outputs saved in ErrorList.</summary>
        public bool Errors => _errors.HasErrors;

        /// <summary>Property to return the block count: the blocks of all the project's charts.</summary>
        public int BlockCount => FlowWorks.FCContainer.FCList.OfType<CFlowchart>().Sum(ChartBlockCount);

        /// <summary>The blocks of one chart; a chart that is not loaded is loaded only to count them.</summary>
        private static int ChartBlockCount(CFlowchart fc)
        {
            if (fc.IsLoaded)
                return fc.BlockCount;

            fc.Load();
            int count = fc.BlockCount;
            fc.Unload();
            return count;
        }

        /// <summary>
        /// A row whose state is anything other than Unchanged (Added, Modified, Deleted, Detached)
        /// counts as a project change.
        /// </summary>
        public bool HasChanges => 
                        !_row.RowState.HasFlag(DataRowState.Unchanged) 
                    || ProjPrefs.HasChanges
                    || DataLogManager.HasChanges
                    || FlowWorks.HasChanges
                    || DataWorks.HasChanges;


        public void DumpChanges()
        {
            Debug.WriteLine("Project.DumpChanges");
            Debug.WriteLine($"  Project    : {!_row.RowState.HasFlag(DataRowState.Unchanged)}");
            Debug.WriteLine($"  ProjPrefs  : {ProjPrefs.HasChanges}");
            Debug.WriteLine($"  DataLog    : {DataLogManager.HasChanges}");

            if (DataLogManager.HasChanges)
                DataLogManager.DumpChanges();

            Debug.WriteLine($"  FlowWorks  : {FlowWorks.HasChanges}");
            if (FlowWorks.HasChanges)
                FlowWorks.DumpChanges();

            Debug.WriteLine($"  DataWorks  : {DataWorks.HasChanges}");
            if (DataWorks.HasChanges)
                DataWorks.DumpChanges();

        }
        #region Create and Open project methods

        /// <summary>Constructor to create a project object.</summary>
        public CProject(string projPath, Modes mode)
        {
            // Save the project path
            _projPath = projPath;

            // Save the program mode
            Mode = mode;

            // Create a list to store errors
            _errors = new ErrorList();

            //Get/Create the copy/paste object
            FCPasteBuffer = new FlowChartPasteBuffer();

            // Create the mutex object
            _iovMutex = new Mutex(false, "IOViewMutex");

            BuildOutput = new List<string>();

        }

        /// <summary>Determines if the given file was create in an 8.0 release.</summary>
        /// <param name="filePath">File path to check.</param>
        /// <returns>true if 8.0 release</returns>
        public bool Is8XProject(string filePath)
        {
            string fileExt = Path.GetExtension(filePath);

            // Only the exact lower-case ".pdb" extension counts; ".PDB" returns false.
            return (fileExt == ".pdb");
        }


        /// <summary>Converts the project from an 8.0 version (.pdb file) to a runmtime 10 project (.lantalor file).</summary>
        /// <param name="orgFilePath">Full path file name to 8.0 project.</param>
        /// <returns>true if successful conversion</returns>
        public bool UpgradeFrom8X(string orgFilePath)
        {
            string newDbFilePath;

            // Construct the path to the database file name
            newDbFilePath = (orgFilePath).Replace(".pdb", ".lantalor");

            // Delete it if it already exists
            if (File.Exists(newDbFilePath))
                File.Delete(newDbFilePath);

            // Copy the empty master project file from the support directory.
            File.Copy(App.SupportDir + Resources.Project_Resources.File_EmptyProject, newDbFilePath);

            // Create the DB object from the original (8.0) project
            _dal = new DAL(orgFilePath);

            // Upgrade the DB
            if (!_dal.UpgradeFrom8x(newDbFilePath))
            {

                // There was a problem.
                System.IO.File.Delete(newDbFilePath);
                return false;
            }

            // Get the Project Row.
            _row = _dal.LantalorDS.Project[0];

            // Save the project path
            _projPath = newDbFilePath;

            // Table has been extended, store the new Settings data
            _dal.Save();

            // Only the converted file is produced; Open must still be called to load it.
            _dal = null;

            return true;
        }


        /// <summary>Method to create a new project.</summary>
        /// <param name="projPath">Path for the new project.</param>
        /// <param name="hmiFlags">Specifies whether or not the HMI is enabled</param>
        public static void CreateNewProject(string projPath, eProjFlags hmiFlags)
        {
            string projDir = Path.GetDirectoryName(projPath) + "\\";
            string projName = Path.GetFileNameWithoutExtension(projPath);
            string simDir = projDir + Resources.Project_Resources.Directory_Runtime + "\\";
            string hmiDir = projDir + Resources.Project_Resources.Directory_HMI + "\\";

            // Directory_Logic is combined without a trailing separator, unlike the other directory
            // strings built above.
            string logicDir = Path.Combine(projDir, Resources.Project_Resources.Directory_Logic);

            // Generate project branch directories
            Directory.CreateDirectory(projDir);
            Directory.CreateDirectory(Path.Combine(projDir, Resources.Project_Resources.Directory_Intermediate));
            Directory.CreateDirectory(Path.Combine(projDir, Resources.Project_Resources.Directory_Documents));
            Directory.CreateDirectory(hmiDir);
            Directory.CreateDirectory(logicDir);
            Directory.CreateDirectory(simDir);

            // Copy efb config settings to project directory
            File.Copy(App.EFBDir + "tndefb.ini", projDir + "tndefb.ini");

            // Copy empty PPL project files to project path
            File.Copy(App.SupportDir + "EmptyProject.ini", projDir + projName + ".ini");
            File.Copy(App.SupportDir + "EmptyProject.tio", projDir + projName + ".tio");
            File.Copy(App.SupportDir + "EmptyProject.xml", projDir + projName + ".lantalor");

            // Copy empty PPL project files to simulation directory
            File.Copy(App.SupportDir + "EmptyProject.cfg", simDir + projName + ".cfg");
            File.Copy(App.SupportDir + "EmptyProject.ini", simDir + projName + ".ini");

            // Open the new project
            CProject proj = new CProject(projPath, Modes.Existing);
            // Open reads the copied empty files, so every copy above must be finished before this
            // call.
            proj.Open();

            // Fill in the project details
            proj.Title = projName;
            proj.Version = typeof(CProject).Assembly.GetName().Version.ToString();
            proj.FileName = Path.GetFileName(projPath);
            proj.CreateDate = DateTime.Now;
            proj.ModifyDate = DateTime.Now;
            proj.BuildDate = DateTime.MinValue;
            // Set through the property, so the row's GUID text gets the new value too.
            proj.GUID = Guid.NewGuid();

            // Create the runtime config object for the new project.
            proj._rtConfig = new RTConfigFile(projPath, 50) { ConfigName = projName };

            // Copy empty HMI project files to HMI path and set the edge flag - only if we are dealing with AVEVA Edge
            if ((hmiFlags & eProjFlags.AvevaEdge23) != 0)
            {
                CopyEmptyEdgeProject(hmiDir);
                File.Move(hmiDir + "EmptyProject.app", hmiDir + projName + ".app");
                proj.Settings.SetFlag(eProjFlags.AvevaEdge23);
            }

            // Set media type to secure digital card be default
            proj.Settings.SetFlag(eProjFlags.ImageLoc_SD_Card);

            // Save must come before Close because Close drops the data access object that Save
            // writes through.
            proj.Save();
            proj.Close();
        }


        // Copy the AVEVA Edge HMI files to the HMI directory for a project
        public static void CopyEmptyEdgeProject(string hmiDir)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(App.SupportDir + @"\" + @"Aveva Edge HMI");
            DirectoryInfo targetDir = new DirectoryInfo(hmiDir);

            CopyAll(sourceDir, targetDir);
        }

        // Copy the AVEVA Edge files. Recursive because subdirectories are used.
        private static void CopyAll(DirectoryInfo sourceDir, DirectoryInfo targetDir)
        {
            // Copy files.
            foreach (FileInfo file in sourceDir.GetFiles())
            {
                Console.WriteLine(@"Copying {0}\{1}", targetDir.FullName, file.Name);
                // Existing files in the target are overwritten.
                file.CopyTo(Path.Combine(targetDir.FullName, file.Name), true);
            }
            // Create subdirectory if one exists, then call CopyAll again. 
            foreach (DirectoryInfo subDir in sourceDir.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = targetDir.CreateSubdirectory(subDir.Name);
                CopyAll(subDir, nextTargetSubDir);
            }
        }


        /// <summary>Method to open a project.</summary>
        public bool Open()
        {
            // Create database access object
            _dal = new DAL(_projPath);

            // Load the DBet and create the Project and Xref datsets
            try
            {
                _dal.Load();
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, so a load failure leaves the project unopened
                // and the caller must handle it.
                throw;
            }

            // Save the typed DataSets for local access
            LantalorDS = _dal.LantalorDS;
            LantalorXref = _dal.LantalorXref;

            // This acepts any changes made in the DataSet processing. (i.e. GUID changes)
            LantalorDS.AcceptChanges();

            // Get the Project Row.
            _row = LantalorDS.Project[0];

            // Get the Project's Object ID.
            _oid = new COID(_oidValue, COID.OIDType.DALSALIA);

            // Get the Project's GUID
            try
            {
                // An unparsable GUID text gets a new GUID; the row is then written in
                // Guid.ToString() form, without braces or upper case.
                _guid = new Guid(_guidValue);
            }
            catch (Exception)
            {
                _guid = Guid.NewGuid();

                // And update the row to reflect the new value.
                _row.GUID = _guid.ToString();
            }

            // Debug - Time how long it takes to open a project.
            App.StopWatch.Start();

            // accept changes
            _row.AcceptChanges();

            // Get the project Settings
            Settings = new CProjectSettings(_flagsValue);

            // Always clear motion simulation flag on load
            Settings.ClearFlag(eProjFlags.SimTest);

            // Extract the project path
            string projDir = Path.GetDirectoryName(_projPath);

            // Extract the project name
            string projName = Path.GetFileNameWithoutExtension(_projPath);

            // Create and and pre-populate the runtime config file.  The .config file will be written at various
            // times during the project management.
            _rtConfig = new RTConfigFile(_projPath);

            // read it in; its ProjectName is always this project's name
            _rtConfig.ReadRTConfigFile();
            _rtConfig.ConfigName = projName;

            // Create the project prefs object. This is initialized from the project data in the .lantalor file
            // except project sof which values are stored in the config .rtConfig file and refreshed when
            // a project is loaded.
            ProjPrefs = new CProjectPrefs(_dal.LantalorDS);

            // Now update the Scan Interval Entry from the .cfg file.
            ProjPrefs.ScanInterval = _rtConfig.ScanInterval;

            // Table has been extended, store the new Settings data
            ProjPrefs.AcceptChanges();

            // Fill out the Project Info object... this is used so much throughout the application,
            // as well as for communication with AVs DLLs, that it becomes necessary to simply keep a
            // copy updated as necessary.
            ProjInfo = new CProjInfo
            {
                ProjectPath = _projPath,
                ProjectDir = projDir + "\\",
                LogicDir = projDir + "\\" + Resources.Project_Resources.Directory_Logic + "\\",
                HMIDir = projDir + "\\" + Resources.Project_Resources.Directory_HMI + "\\",
                IntermediateDir = projDir + "\\" + Resources.Project_Resources.Directory_Intermediate + "\\",
                RuntimeDir = projDir + "\\" + Resources.Project_Resources.Directory_Runtime + "\\",

                MajorVersion = MajorVersion,
                MinorVersion = MinorVersion,
                BuildDateTime = BuildDate,

                Settings = Settings,
                Target = ProjPrefs.RuntimeTarget,

                GUID = GUID,
                Name = projName
            };

            // Refresh the project info in the app
            App.ProjInfo = ProjInfo;

            // Make sure the runtime directory exists
            if (!Directory.Exists(ProjInfo.RuntimeDir))
                Directory.CreateDirectory(ProjInfo.RuntimeDir);

            // Table has been extended, store the new Settings data
            _dal.Save();

            // We need to read the last build errors immediately, because there is at least one case where the DataWorks
            // load method is called from outside the project, i.e. the Extended Function checkbox in the Project tab
            // can load the extended function... and it is entirely possible that the build messages may be saved
            // in the message buffer BEFORE we handle the post-load of the data works data.. so we need to complete the
            // datawork load now, before the build messages load process occurs.
            App.WriteElapsedTime("BuildMessages");
            // Must run before DataWorks is created; see the comment above.
            BuildInformation.Load(LantalorDS.BuildMessages);

            // Setting the flags property immediately updates the project row
            Settings.ChangedEvent += FlagsChange_CallBack;

            // Create the motion controller manager object
            MotionManager = new CMotionManager(LantalorDS.MotionControllers);


            // Call the load method for data works.  This loads the DB and labels, and label sets, and the like
            App.WriteElapsedTime("DataWorks Load");
            // DataWorks must exist before FlowWorks and the data log manager, which both take it
            // in their constructors.
            DataWorks = new CDataWorks(_dal);
            DataWorks.Load();


            // Create the flow works object - This object maintains the FC links
            App.WriteElapsedTime("FlowWorks Load");
            EFBFileManager efbMgr = new EFBFileManager(ProjInfo.ProjectDir);
            FlowWorks = new CFlowWorks(LantalorDS, DataWorks, efbMgr, MotionManager);
            FlowWorks.Load();

            // Connect Callback - Note this can only be done AFTER flowworks are loaded
            FlowWorks.CallDefListChanged += CallDefsChanged_CallBack;

            // Load DataLogManager
            App.WriteElapsedTime("Load DataLogManager");
            DataLogManager = new CDataLogManager(LantalorDS, DataWorks);


            // Handle Extended Function DLLs that are available within the project itself.
            // The Extended Parameters are intialized by the DataWorks object, and the
            // Extended Functions are initialzie by the FlowWorks object.
            App.WriteElapsedTime("Load EFB Defs");
            // Definitions are read first so both DataWorks and FlowWorks initialise from the same
            // list of enabled extensions.
            efbMgr.ReadInExternalDefs(LantalorDS.ExternalFunction);
            DataWorks.LoadEFBParameters(efbMgr);
            FlowWorks.LoadEFBFunctions(efbMgr);

            // Write this project out to the log file
            string logFilePath = ProjInfo.ProjectDir + ProjInfo.Name + ".Log";
            LantalorLogFile.SetLogFilePath(logFilePath);
            LantalorLogFile.WriteLine(string.Format("{0} Opened project '{1}'", DateTime.Now, ProjInfo.Name));

            App.WriteElapsedTime("Load Project Done");

            // We've completed all initialization
            return true;
        }

        /// <summary>Method to handle the CallDef List Changed events from the FlowWorks.</summary>
        private void CallDefsChanged_CallBack()
        {
            // Every call definition change saves the whole project before listeners are told the
            // call tree changed.
            Save();
            CallTreeChanged?.Invoke();
        }

        /// <summary>Method to handle the Onchange event for the settings flags object.</summary>
        private void FlagsChange_CallBack(eProjFlags flags)
        {
            // The flags are stored as 16 lowercase hex digits, e.g. flag value 0x5 becomes
            // "0000000000000005".
            _flagsValue = $"{(ulong) flags:x16}"; 

            return;
        }



        private void DumpRow()
        {
            Debug.WriteLine("OID\t    : " + _oidValue);
            Debug.WriteLine("Flags     : " + _flagsValue);
            Debug.WriteLine("GUID      : " + _guidValue);

            Debug.WriteLine($"Flags     : {Settings}");
            Debug.WriteLine("Title     : " + Title);
            Debug.WriteLine("Version   : " + Version);
            Debug.WriteLine("FileName  : " + FileName);
            Debug.WriteLine($"CreateDate: {CreateDate}");
            Debug.WriteLine($"ModifyDate: {ModifyDate}");
            Debug.WriteLine($"BuildDate : {BuildDate}");
            Debug.WriteLine($"MajorVer  : {MajorVersion}");
            Debug.WriteLine($"MinorVer  : {MinorVersion}");
            Debug.WriteLine("Desc      : " + Description);
        }

        /// <summary>Method to save a project back out to project file.</summary>
        public void Save()
        {
            // Prepare the Build Messages table data for save by converting the extracted items back
            // to DataSet rows.
            BuildInformation.Save(LantalorDS.BuildMessages);

            // Force the row and XRef records to reset their change flag.
            LantalorDS.AcceptChanges();
            LantalorXref.AcceptChanges();

            // Force some of the data to resave regardless of changed
            DataWorks.Save();
            DataLogManager.Save();
            // The chart list is in the data set just written, so FlowWorks has no unsaved change.
            FlowWorks.FCContainer.ClearDirty();

            // Write all this out to the runtime config file
            _rtConfig.WriteRTConfigFile();

            // Save the project and charts
            _dal.Save();
        }

        /// <summary>Clean up storage after closing a program.</summary>
        public void Close()
        {
            // Drop the database object...
            _dal = null;
        }

        #endregion  // Create and Open project methods

        #region Build methods



        /// <summary>Method to build the project.</summary> 
        public void Build()
        {
            // Clear out the errors table.
            LantalorDS.BuildMessages.Clear();
            LantalorDS.BuildMessages.AcceptChanges();

            // Clear also the internal buffer of previous build messages
            BuildInformation.Clear();

            // Clear the previous build processor out
            BuildOutput.Clear();

            //////////////////////////////////
            // Build process - start section
            //////////////////////////////////


            // Rebuild every CallDef if the tags used for building them have changed.
            if (Settings.HasFlag(eProjFlags.BuildCallDefs))
            {
                FlowWorks.RebuildAllCallDefs();
                Settings.ClearFlag(eProjFlags.BuildCallDefs);
                Save();
            }

            // If clear modes or data have changed, force a rebuild.
            if ( Settings.HasFlag(eProjFlags.ClearModeChanged) || Settings.HasFlag(eProjFlags.ClearExpressionsChanged) || DataWorks.HasChanges)
            {
                // Cleared again at the end of the build, with the other build flags.
                Settings.SetFlag(eProjFlags.BuildAll);
            }

            // Prepare to the log the start of the build process.
            BuildInformation.AddMessagePW(new CompilerContext(new COID(), 0), "Project Compile", Severity.ProjInfo);

            // Update any 'dirty' CMO from the an external IOView
            ProcessIOViewChanges();

            // Establish a SQL connection
            DataWorks.SqlManager.Open();

            // Compile the DataItem list.
            DataWorks.Build();

            // Compile the DataLog list.
            DataLogManager.Build();

            // Compile All Flowcharts
            FlowWorks.Build();


            // Generate IO XRef Data Tables
            DataWorks.GenerateIOMapXRef();

            // Close the connection to the database.
            DataWorks.SqlManager.Close();

            // Build Apptrack data
            var appTrack = new AppTrackDataBuilder(this);
            appTrack.Build();


            //////////////////////////////////
            // Build process - end section
            //////////////////////////////////

            // Save the DataSour data as a new IOView
            CreateIOViewDataSet();

            // Load the tio path.
            IODll32 iodll32 = new IODll32();
            string ioMapPath = App.ProjInfo.ProjectPath.Replace(".lantalor", ".tio");

            // This call populated the IOMap memory structure.
            iodll32.LoadIOMap(ioMapPath, out int errCount);
            // The map is saved back only when loading renumbered some RTIDs.
            if (errCount > 0)
                iodll32.SaveIOMap(ioMapPath);

            // Clear out all the flags... they should have been used by now.
            Settings.ClearFlag(eProjFlags.ProjectChanged);
            Settings.ClearFlag(eProjFlags.ClearModeChanged);
            Settings.ClearFlag(eProjFlags.BuildAll);

            // Write out all the build .INI files and .tio (project) file to the simulation folder.
            _rtConfig.WriteRTConfigFile();
            WriteRTIniFile();
            // Only the .tio file is copied; the .ini is written straight into the runtime
            // directory by WriteRTIniFile.
            CopyRteFile("tio");


            // Save build date
            BuildDate = DateTime.Now;
            App.ProjInfo.BuildDateTime = BuildDate;
        }


        public void BuildFlowchart(COID fcOID)
        {
            // As Build does, the chart's messages replace the last build's in the build messages table.
            BuildInformation.Clear();
            FlowWorks.BuildFlowchart(fcOID);
            BuildInformation.Save(LantalorDS.BuildMessages);
        }
        /// <summary>Internal method to copy a runtime file from the project directory to the simulation directory.</summary>
        private void CopyRteFile(string fileExtension)
        {
            string temp = App.ProjInfo.ProjectDir + ProjInfo.Name + "." + fileExtension;
            if (!File.Exists(temp))
            {
                // A missing source file is only a warning, and the build continues.
                BuildInformation.AddMessagePW(new CompilerContext(new COID(), 0), "Missing Project ." + fileExtension + " file", Severity.Warning);
                return;
            }

            try
            {
                string destName = App.ProjInfo.RuntimeDir + ProjInfo.Name + "." + fileExtension;
                if (File.Exists(destName))
                    File.Delete(destName);

                File.Copy(temp, destName);
            }
            catch (Exception)
            {
                // The error text always names .tio, whatever extension was passed.
                BuildInformation.AddMessagePW(new CompilerContext(new COID(), 0), "Unable to copy .tio file to runtime directory", Severity.Error);
            }
        }

        /// <summary>Internal method to process any CMO changes from an external IOView application.</summary>
        private void ProcessIOViewChanges()
        {

            string iovName;

            // Form the file path to the program's IOView file.  If the IOView file doesn't exist,
            // then we don't (or can't) make any changes.
            iovName = App.ProjInfo.ProjectDir + App.ProjInfo.Name + ".iov";
            if (!File.Exists(iovName))
                return;

            // Open the IOView file and get a string array of the contents in it
            int retryCount = 0;
            for (; retryCount < 3; retryCount++)
            {
                // Up to three waits of 2000 ms each, so an IO view holding the mutex can delay the
                // build by about six seconds before the file is skipped.
                if (_iovMutex.WaitOne(2000))
                    break;
            }

            // We didn't get through, so just exit
            if (retryCount == 3)
                return;
            // The file is read while the mutex is held and parsed only after release, so the
            // external IO view is blocked just for the read.
            string[] readStrings = File.ReadAllLines(iovName);

            // and release the mutex
            _iovMutex.ReleaseMutex();

            // Are there any rows?
            if (readStrings.Length == 0)
                return;

            // Parse through the read strings and store the data into the DataWorks
            foreach (string iovString in readStrings)
            {
                // create array of known size
                string[] iovArray = iovString.Split(',');
                // Lines are expected to have exactly six comma-separated fields; in release builds
                // a shorter line throws IndexOutOfRangeException when the fields below are
                // indexed.
                Debug.Assert(iovArray.Length == 6);

                // since a ushort won't convert from a string... convert it to a byte then to a ushort
                byte.TryParse(iovArray[0], out byte tempStorTypeB);
                // A status byte that fails to parse becomes 0; when the motion simulation bit is
                // set, every line is forced to status 2 whatever the file says, so the parsed
                // value is ignored.
                var storType = (IOVItemStatus)(ushort)
                    (!App.ProjInfo.Settings.HasFlag(eProjFlags.SimTest) ? tempStorTypeB : 2);

                // create an comand object identifer
                uint.TryParse(iovArray[1], System.Globalization.NumberStyles.AllowHexSpecifier, null, out uint tempOID);
                COID oid = new COID(tempOID);

                // get RTID value
                uint.TryParse(iovArray[2], System.Globalization.NumberStyles.AllowHexSpecifier, null, out tempOID);
                Int32.TryParse(iovArray[3], out Int32 logIndex);
                string tagname = iovArray[4]; // store tagname
                string IOaddress = iovArray[5];

                // check for command object existance in the project data
                CDataItem iovDataItem = DataWorks.FindByOID(oid);

                // case 1 is for new IO
                // case 2 is for projects that already have the IO assigned
                switch (storType)
                {
                    // New items keep the OID from the file so later IO view round trips match on
                    // the same value.
                    case IOVItemStatus.New:
                        {
                            //if new IO doesn't exist in project
                            if (iovDataItem == null)
                            {
                                // Create a new CMO object
                                iovDataItem = DataWorks.CreateNewDataItem(oid.RootType, oid.RootType);
                                iovDataItem.OID = oid;
                                iovDataItem.LogicalIndex = logIndex;
                                iovDataItem.Tagname = tagname;
                                // no RTID is required because new IO doesn't exist in project
                                iovDataItem.IOMapping = IOaddress;

                                // Add the new CMO to the project
                                DataWorks.AddDataItem(iovDataItem);
                            }
                            //this is for IO added onto existing projects
                            else
                                iovDataItem.IOMapping = IOaddress;
                        }
                        break;

                    // An update of an item no longer in the project is dropped.
                    case IOVItemStatus.Modified:
                        if (iovDataItem != null)
                            iovDataItem.IOMapping = IOaddress;
                        break;

                    // If marked for deletion, then it doesn't belong in this project anymore
                    case IOVItemStatus.Delete:
                        DataWorks.DeleteDataItem(oid);
                        break;
                }
            }
        }


        private void CreateIOViewDataSet()
        {
            int retryCount = 0;
            // Same three-try, 2000 ms wait as the reader side; when the mutex is not acquired the
            // .iov file is left untouched from the previous build.
            for (; retryCount < 3; retryCount++)
            {
                if (_iovMutex.WaitOne(2000))
                    break;
            }

            // We didn't get through, so just exit
            if (retryCount == 3)
                return;
            // Form the file path to the program's IOView file.
            using (StreamWriter iovRteFile = new StreamWriter(App.ProjInfo.ProjectDir + App.ProjInfo.Name + ".iov"))
            {
                // Collect the data items that belong in the IOView file.
                List<CDataItem> newList = new List<CDataItem>();

                foreach (CDataItem item in DataWorks.DataItemList)
                {
                    if (item.BaseType == DataItemType.Datasource ||
                        item.BaseType == DataItemType.SerialIn ||
                        item.BaseType == DataItemType.Step ||
                        item.BaseType == DataItemType.Timer ||
                        item.BaseType == DataItemType.MotionDwellTime ||
                        item.BaseType == DataItemType.MotionPlanner ||
                        item.BaseType == DataItemType.SubCriteria ||
                        item.BaseType == DataItemType.Criteria ||
                        item.BaseType == DataItemType.MotionSimProfile ||
                        // and the kinds that IOView adds
                        item.BaseType == DataItemType.Input ||
                        item.BaseType == DataItemType.Output ||
                        item.BaseType == DataItemType.Flag ||
                        item.BaseType == DataItemType.Number ||
                        item.BaseType == DataItemType.Float ||
                        item.BaseType == DataItemType.Byte ||
                        item.BaseType == DataItemType.String ||
                        item.BaseType == DataItemType.Counter ||
                        item.BaseType == DataItemType.Register ||
                        item.BaseType == DataItemType.Struct ||   // Timer, Comm
                        item.BaseType == DataItemType.Axis)
                    {
                        newList.Add(item);
                    }
                }

                // Sort the list by OID
                newList.Sort(CompareByOID);

                // reuse the string objects
                StringBuilder iovString = new StringBuilder();

                // Loops through the list and write a line for each IO
                foreach (CDataItem item in newList)
                {
                    // sanity check on the item type
                    Debug.Assert((UInt32)item.BaseType != 0);

                    iovString.Clear();
                    // Every item is written with status 0 in the first field, so a fresh .iov file
                    // carries no pending New/Update/Delete requests back into the next build.
                    iovString.Append($"{0},");
                    // The OID is written in the old 32-bit form as eight hex digits, matching the
                    // hex parse in ProcessIOViewChanges.
                    iovString.Append($"{item.OID.GetOldOIDValue():x8},");

                    iovString.Append($"{item.RTID.RawValue:x8},");

                    // Continuing the .iov format - now we are adding tag LogicalIndex.
                    iovString.Append($"{item.LogicalIndex,4},");

                    iovString.Append(item.Tagname + ",");
                    // A null mapping is written as an empty sixth field so every line still has
                    // six fields.
                    iovString.Append(item.IOMapping ?? "");
                    iovRteFile.WriteLine(iovString);
                }

                // Close the output file.
                iovRteFile.Close();
            }
            // Released after the StreamWriter is disposed, so the reader never sees a partially
            // written file.
            _iovMutex.ReleaseMutex();
        }

        /// <summary>
        /// Explicit comparisons instead of subtraction, because subtracting two UInt32 values would
        /// wrap and give the wrong sign.
        /// </summary>
        private int CompareByOID(CDataItem di1, CDataItem di2)
        {
            // Get the old OID values, and compare them
            UInt32 oid1 = di1.OID.GetOldOIDValue();
            UInt32 oid2 = di2.OID.GetOldOIDValue();

            if (oid1 == oid2)
                return 0;

            if (oid1 < oid2)
                return -1;

            return 1;
        }


        /// <summary>Method called by the Build command to write the runtime .ini file.</summary>
        public void WriteRTIniFile()
        {
            #region Initialize file

            string iniName = ProjInfo.RuntimeDir + ProjInfo.Name + ".ini";

            using (StreamWriter writeStream = new StreamWriter(iniName))

            {

                #endregion

                #region Configuration

                // Write the file out

                // First the config information
                writeStream.WriteLine("[Project Status]");
                // The version comes from the executing assembly, not from the project's stored
                // version.
                string versionStr = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                writeStream.WriteLine("Version=" + versionStr);

                writeStream.WriteLine("[DataSection]");
                string usesRentive = ProjInfo.Settings.Retentive == true ? "1" : "0";
                writeStream.WriteLine("UsesRetentive=" + usesRentive);

                writeStream.WriteLine("[Certified PC]");
                writeStream.WriteLine("DefaultStation=0");

                #endregion

            }
        }
        #endregion  // Build methods

        #region Compare/Rename project methods

        /// <summary>Method to validate the suggested project name.</summary>
        private bool IsProjectNameValid(string newName)
        {
            // Ensure the name isn't too long
            int maxLength = ProjPrefs.RuntimeTarget == TargetType.SelroRiaNT ? 40 : 31;

            // Make sure the new name isn't empty
            if (newName == "")
            {
                //Add error
                LantalorError.CError32(LantalorError.Severity.Warning, Resources.Project_Resources.IDS_PROJ_NAME_EMPTY);
                return false;
            }

            if (newName.Length > maxLength)
            {
                //Add error
                LantalorError.CError32(LantalorError.Severity.Warning, Resources.Project_Resources.IDS_PROJ_NAME_TOO_LONG, newName.Length.ToString(), ProjPrefs.RuntimeTarget.ToString());
                return false;
            }

            // It shouldn't contain any invalid characters
            for (int i = 0; i < newName.Length; ++i)
            {
                if (newName[i] == ' ')
                    continue; // spaces are allowed, "_" are best though. 

                // Any character found in the resource string is rejected; all others, including
                // spaces, are allowed.
                if (Resources.Project_Resources.IDS_PROJ_NAME_INVALID_CHARACTERS.IndexOf(newName[i]) < 0) continue;
                //There was an error - add it
                LantalorError.CError32(LantalorError.Severity.Warning, Resources.Project_Resources.IDS_PROJ_NAME_INVALID, $"{newName[i]}", Resources.Project_Resources.IDS_PROJ_NAME_INVALID_CHARACTERS);
                return false;
            }

            return true;
        }

        /// <summary>Method to rename a project.</summary>
        public bool Rename(string newName)
        {
            //Validate newName
            if (!IsProjectNameValid(newName))
                return false;

            // Set the new name into the project title
            Title = newName;
            return true;
        }

        #endregion  // Compare/Rename project methods

        #region Comparison methods

        /// <summary>Regenerate all project crossrefs.</summary>
        /// <param name="includeSimulation">Regenerate the simulation flowcharts</param>
        /// <param name="includeUnused">Regenerate the unused flowcharts</param>
        public void RegenXRef(bool includeSimulation, bool includeUnused)
        {

            DataWorks.XRef.ClearAll();

            // Connect to every flowchart and regenerate crossref info.
            foreach (CFlowchartBase tab in FlowWorks.FCContainer.FCList)
            {
                // Don't want to regenerate simulation flowcharts or unused flowcharts unless asked
                CFlowchart fc = tab as CFlowchart;
                if (fc == null || (fc.Simulation && !includeSimulation) || (fc.Unused && !includeUnused))
                    continue;

                // A flowchart not loaded yet is loaded only for XRef generation and unloaded
                // afterwards to limit memory use; one open in FlowView stays loaded.
                bool loaded = fc.IsLoaded;
                fc.Load();
                fc.GenerateXRef();
                if (!loaded)
                    fc.Unload();
            }

            DataLogManager.GenerateXRef();
            // Data log references are added before saving so the saved XRef covers flowcharts and
            // data logs.
            DataWorks.XRef.Save();

        }

        /// <summary>Clear all project crossrefs.</summary>
        public void ClearXRef()
        {

            DataWorks.XRef.ClearAll();
            DataWorks.XRef.Save();

        }

        #endregion  // Comparison methods

        #region Extended function methods

        /// <summary>Method to return a list of external function DLLs (in the EFB folder).</summary>
        public List<SelectorListItem> GetExtendedFunctionList()
        {
            #region Init pathing items

            // The EFB folder of the installation (beside bin), where CreateNewProject copies tndefb.ini from.
            string efbDir = App.EFBDir;

            List<string> disabledEFBs = File.ReadAllLines(efbDir + "tndefb.ini").ToList();

            #endregion

            #region Read in the EFB directories and create .

            List<string> efbList = new List<string>();

            // Skip the first one, as that is the default file called "TNDEFB.ini" which isn't an EFB.
            for (int i = 1; i < disabledEFBs.Count; i++)
                efbList.Add(Path.GetFileNameWithoutExtension(disabledEFBs[i]));

            var returnList = new List<SelectorListItem>();

            foreach (var row in LantalorDS.ExternalFunction)
            {
                // Rows whose EFB is no longer listed are deleted; the AcceptChanges below removes
                // them from the table.
                if (efbList.Contains(row.EFBConfigFile))
                    returnList.Add(new SelectorListItem(row.EFBConfigFile, row.Enabled, row.Description));
                else
                    row.Delete();
            }

            foreach (string key in efbList)
            {
                // Single quotes are doubled so names containing an apostrophe still form a valid
                // DataTable filter.
                string filterExpression = $"EFBConfigFile = '{key.Replace("'", "''")}'";
                DataRow[] rows = LantalorDS.ExternalFunction.Select(filterExpression);
                if (rows.Length > 0)
                    continue;

                string[] iniContents = File.ReadAllLines(efbDir + key + ".ini");

                LantalorDataSet.ExternalFunctionRow newRow = LantalorDS.ExternalFunction.NewExternalFunctionRow();
                newRow.Enabled = false;
                // Assumes the fourth line of the EFB .ini is "key = value"; the text starts two
                // characters after '=', skipping the '=' and one space.
                newRow.Description = iniContents[3].Substring(iniContents[3].IndexOf('=') + 2);
                newRow.EFBConfigFile = key;

                LantalorDS.ExternalFunction.Rows.Add(newRow);
                returnList.Add(new SelectorListItem(newRow.EFBConfigFile, newRow.Enabled, newRow.Description));
            }
            // Accepting here makes the deletions and added rows look unchanged, so they don't
            // count toward HasChanges.
            LantalorDS.ExternalFunction.AcceptChanges();

            #endregion

            returnList.Sort((o1, o2) => String.Compare(o1.Text, o2.Text));
            return returnList;
        }

        public void UpdateExtendedFunctionEnables(List<SelectorListItem> list)
        {
            foreach (var row in LantalorDS.ExternalFunction)
            {
                // Matched by config file name; rows not in the list keep their current enabled
                // state.
                var item = list.Find(o => o.Text == row.EFBConfigFile);

                if (item != null)
                    row.Enabled = item.Enabled;
            }
            LantalorDS.ExternalFunction.AcceptChanges();

            // Definitions are re-read after the enables change so FlowWorks and DataWorks reload
            // only the enabled extensions.
            EFBFileManager efbMgr = new EFBFileManager(ProjInfo.ProjectDir);
            efbMgr.ReadInExternalDefs(LantalorDS.ExternalFunction);
            FlowWorks.ReloadEFBFunctions(efbMgr);
            DataWorks.ReloadEFBParameters(efbMgr);
        }

        #endregion

        #region Motion Controllers methods


        /// <summary>Method to return a list of available motion controllers (runtime and simulation).</summary>
        public List<SelectorListItem> GetMotionControllersList()
        {
            var returnList = new List<SelectorListItem>();
            foreach (var row in LantalorDS.MotionControllers)
                returnList.Add(new SelectorListItem(row.Name, row.Enabled, row.Description));

            returnList.Sort((o1, o2) => String.Compare(o1.Text, o2.Text));
            return returnList;
        }

        public void ChangeSelectedMotionController(string name)
        {
            MotionManager.ChangeActiveController(name);
        }


        #endregion

        /// <summary>
        /// The explicit interface implementation does no work and always returns true; callers
        /// using IProject do not run the build above.
        /// </summary>
        bool IProject.Build()
        {
            return true;
        }

        /// <summary>
        /// Internal only function called by Cflow to remove a flowchart from the flowchart list
        /// </summary>
        /// <param name="moose"></param>
        /// <remarks>
        /// Only really usefully for diff and merge operations
        /// </remarks>
        public void RemoveFlowChart( CFlowchart moose)
        {
            FlowWorks.DeleteFlowchart(moose.OID);
            // The Project Center refills its flowchart tree on this event.
            CallTreeChanged?.Invoke();
        }
    }
}
