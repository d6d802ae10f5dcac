/*
 * Converts an older project database and its flowchart XML files into the current project dataset
 * and flowchart format. Upgrade8XProject drives a fixed sequence: it loads the old .pdb through
 * AccessDbLoader, copies mapped tables into LantalorDS, and rewrites the flowchart, call, data
 * item and data log rows. It then rebuilds each .fch file block by block and finally turns the
 * collected SQL blocks into queries and data items. The table and column maps from InitializeMaps
 * steer the copying. Dictionaries filled in the early row passes (subchart, chart name, array,
 * field and local/parameter OID maps) are read later when block expressions are rewritten, so the
 * step order inside Upgrade8XProject must be kept. Progress and problems go to an UpgradeLog, and
 * counts are gathered in UpgradeStats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.DataAccessLayer.Dialogs;

namespace LANTALOR.Net.DataAccessLayer
{
  /// <summary>
  /// One instance upgrades into the LantalorDataSet given to the constructor. Upgrade8XProject
  /// rebuilds every map field on each call. The exception is _stringWarningShown, which stays set
  /// for the life of the instance, so the reserved-sequence message box appears at most once per
  /// instance.
  /// </summary>
  public  class                         Lantalor8xUpgrader
  {
    /// <summary>
    /// Handed to the UpgradeLog constructor when each upgrade creates its log.
    /// </summary>
    private bool                        _debugOutput = true;
    /// <summary>
    /// Flag set that starts from zero in each upgrade. UpgradeDataItemTable writes the retentive,
    /// counter and register flags, and Upgrade8XProject adds the rest before storing the set as 16
    /// hex digits in Project.Flags.
    /// </summary>
    private CProjectSettings            _projSettings;
    /// <summary>
    /// Table and column maps keyed "lantalor.&lt;table&gt;" or "fch.&lt;table&gt;". InitializeMaps
    /// fills it and a successful upgrade sets it to null at the end, so GetMap only works between
    /// those two points.
    /// </summary>
    private Dictionary< string, Dictionary< string, string > > _mapDictionary;
    /// <summary>
    /// Maps an old flowchart OID to the new OID that carries the chart kind. UpgradeFlowchartTable
    /// fills it, and it is read for FlowchartCalls caller OIDs and for Call block targets.
    /// </summary>
    private Dictionary< COID, COID >    _subchartMap;
    /// <summary>
    /// Maps a chart-qualified local or parameter OID (ChartID already set) to its new data item
    /// OID. It is seeded from the external-function files and extended by CopyLocalParamCommon;
    /// UpgradeLocalParamOID resolves references through it.
    /// </summary>
    private Dictionary< COID, COID >    _paramLocalMap;
    /// <summary>
    /// Keyed by the raw value of each kept old flowchart OID. UpgradeFlowchartCallsTable only tests
    /// key presence, to tell subchart calls from other called targets.
    /// </summary>
    private Dictionary< ulong, COID >   _flowchartOIDMap;
    /// <summary>
    /// Maps an old array OID from DV_ArrayDefinition to the data item OID with Info2 set.
    /// UpgradeObjectID swaps in the new OID for any matching reference found in a block expression.
    /// </summary>
    private Dictionary< COID, COID >    _arrayOIDMap;
    /// <summary>
    /// Maps an old structure field instance OID to the field OID rebuilt in GetFieldInstanceInfo.
    /// It is used for expression references that are neither locals nor parameters.
    /// </summary>
    private Dictionary< COID, COID >    _fieldOIDMap;
    /// <summary>
    /// Maps a timer OID (with its field cleared) to the preset text from the DataField column. That
    /// text becomes the InitialValue of timer data items.
    /// </summary>
    private Dictionary< COID, string >  _timerPresetValMap;
    /// <summary>
    /// Maps lower-cased old OID text to lower-cased new hex. UpgradeExpressionOID records an entry
    /// the first time it resolves each reference.
    /// </summary>
    private Dictionary< string, string >_oidMap;
    /// <summary>
    /// Maps a chart ID to its flowchart name and is used to label SQL query log entries. Add throws
    /// if two kept charts share a chart ID.
    /// </summary>
    private Dictionary< int, string >   _chartNameMap;
    /// <summary>
    /// SQL blocks keyed by their block GUID, gathered while block tables are upgraded. When a GUID
    /// repeats, only the first block is kept.
    /// </summary>
    private Dictionary< string, QueryInfo > _sqlBlockMap;
    /// <summary>
    /// Query objects built from _sqlBlockMap and keyed by query OID. AddAuxInfoToSqlBlocks reads
    /// them to rewrite the SQL blocks.
    /// </summary>
    private Dictionary< COID, CSqlQuery > _sqlQueryMap;
    /// <summary>
    /// Per-upgrade caches of answers keyed by data source name. Both are created empty in
    /// UpgradeFlowchartFiles, before any connect string is converted.
    /// </summary>
    private Dictionary< string, string > _dataSourceNameToIpAddress;
    private Dictionary< string, string > _dataSourceNameToInitialCatalog;
    /// <summary>
    /// Limits the reserved-sequence message box to one showing per upgrader instance. The log still
    /// gets one line for each affected block.
    /// </summary>
    private bool                        _stringWarningShown;
    
    private string                      _projectPath;
    private string                      _projectDir;
    private string                      _projectName;
    /// <summary>
    /// Name of the chart being processed. It appears in the log line written by
    /// UpgradeEmbeddedStrings.
    /// </summary>
    private string                      _flowchartName;
    /// <summary>
    /// Number column of the block being upgraded, used in the same log line.
    /// </summary>
    private int                         _blockNumber;
    /// <summary>
    /// Read from the user's registry options at the start of each upgrade. When true, charts
    /// flagged Unused are deleted instead of converted.
    /// </summary>
    private bool                        _excludeUnusedCharts;

    /// <summary>
    /// Created for each upgrade in the new project directory. It is also handed to CSqlQuery, so
    /// query parsing writes into the same file.
    /// </summary>
    private UpgradeLog                  _log;

    // Data that will be store from upgrade
    public UpgradeStats                 Stats { get; private set; } 

    public LantalorDataSet                   LantalorDS { get; private set; }

    // constructor
    public Lantalor8xUpgrader(LantalorDataSet lantalorDS)
    {
      LantalorDS             = lantalorDS;
    }

    /// <summary>
    /// Returns false when the old .pdb cannot be read; other failures are not caught here. On
    /// success the old .pdb is deleted and only its copy with "bak" appended remains (Plant.pdb
    /// becomes Plant.pdbbak). The .fch files have by then been moved into the Logic folder and
    /// rewritten.
    /// </summary>
    public bool Upgrade8XProject(string oldProjPath, string newProjPath)
    {
      // Opening the key for write lets CreateSubKey add the options key when it is absent. A
      // missing ExcludeUnusedCharts value reads as 0, so unused charts are kept by default.
      var regKey      = Registry.CurrentUser.OpenSubKey("Software", true);
      var velteZaKey = regKey?.CreateSubKey( @"VelteZa Software\DALSALIA\Upgrade\Options");
      _excludeUnusedCharts = (int)(velteZaKey?.GetValue( "ExcludeUnusedCharts",0)??0) != 0;

      // Must run before any GetMap call, because each successful upgrade discards the map
      // dictionary at its end.
      InitializeMaps();

      Stats         = new UpgradeStats();

      // new project settings
      _projSettings = new CProjectSettings(0UL);

      _projectPath  = newProjPath;
      // The trailing separator lets later code build paths by plain concatenation, such as
      // _projectDir + "Logic".
      _projectDir   = Path.GetDirectoryName(_projectPath) + Path.DirectorySeparatorChar;
      // Taken from the old path, so the log, the stats and the .ret file names all use the old
      // project's base name.
      _projectName  = Path.GetFileNameWithoutExtension(oldProjPath);

      // The backup sits beside the old file with "bak" appended. An earlier backup is removed
      // first because File.Copy does not overwrite.
      if (File.Exists(oldProjPath + "bak")) File.Delete(oldProjPath + "bak");
      File.Copy(oldProjPath, oldProjPath + "bak");
      
      string runtimeCertifiedDirPath = _projectDir + "RTE Certified PC";
      if (File.Exists(runtimeCertifiedDirPath))
      {
        // The existing folder is kept under a name with " org" appended, unless that name is
        // already taken. A fresh folder is then created, and only the project's .ret file is
        // carried over into it.
        string namimngRoot = runtimeCertifiedDirPath + " org";
        if(Directory.Exists(namimngRoot) == false)
          Directory.Move(runtimeCertifiedDirPath,namimngRoot);

        Directory.CreateDirectory(runtimeCertifiedDirPath);
        string orgRetFile = Path.Combine(namimngRoot, _projectName + ".ret");
        if (File.Exists(orgRetFile))
          File.Copy(orgRetFile , Path.Combine(runtimeCertifiedDirPath, _projectName + ".ret"));        
      }

      Stats.ProjectName = _projectName;
      // The log goes into the new project's directory. Stats carries the path so the summary can
      // point to it.
      string logFilePath = Path.Combine(Path.GetDirectoryName(newProjPath), "LANTALOR10Upgrade.log");
      Stats.LogFilePath = logFilePath;
      _log = new UpgradeLog(logFilePath, _debugOutput);
      _log.StartStopWatch();

      _log.WriteLine($"Upgrade Log {DateTime.Now}", UpgradeLog.Indenting.None);
      _log.WriteLine("Upgrading project " + _projectName, UpgradeLog.Indenting.In);
      _log.WriteLine(_projectPath ?? "", UpgradeLog.Indenting.Out);
      // CSqlQuery writes to this log through a static setter, so the setter must be called before
      // UpdateSqlQueries runs.
      CSqlQuery.SetLog( _log );

      _oidMap       = new Dictionary< string, string >();

      _log.WriteLine("Opening " + _projectName + ".pdb file", UpgradeLog.Indenting.None);
      DataSet oldDB = null;
      try
      {
        // Every later pass that reads the old project reads this DataSet. Its Access table names
        // are bracketed, for example "[Flowchart]".
        oldDB       = AccessDbLoader.LoadFromFile(oldProjPath);
      }
      catch (Exception ex)
      {
        string msg  = "Error reading " + _projectName + ".pdb file";
        _log.WriteLine(msg, UpgradeLog.Indenting.None);
        _log.WriteLine("  " + ex.Message, UpgradeLog.Indenting.None);
        // The log is closed here too, so a later upgrade in this session can write it again.
        _log.Close();
        msg        += "\n\n" + ex.Message;
        MessageBox.Show( msg, "Project Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Error );
        // The .pdb is left in place with its bak copy beside it, and no table has been copied into
        // LantalorDS yet.
        return false;
      }

      // Map of new table name versus old table name
      var tableMap = GetMap( "lantalor.TableMap" );
      App.DebugAssert(tableMap != null, "");

      // The passes from here on depend on each other's order. The flowchart pass builds
      // _subchartMap, _flowchartOIDMap and _chartNameMap, and the data item pass builds
      // _arrayOIDMap, _fieldOIDMap and _paramLocalMap. The block rewrite in UpgradeFlowchartFiles
      // and the SQL pass read all of them.
      CopyDataTables(oldDB, tableMap);

      // Pairs old and new Flowchart rows by position. This relies on CopyDataTables having
      // appended the rows in the old table's order.
      UpgradeSchemaSpecificData(oldDB);

      UpgradeFlowchartTable();
      UpgradeFlowchartCallsTable();
      UpgradeDataItemTable(oldDB);
      // Reads DV_DataItem after UpgradeDataItemTable has rewritten the array OIDs.
      UpgradeDataLogItemTable();

      // Upgrade 8x flowcharts
      // Until this point, upgrades are all done to the in-memory LANTALOR.Net dataset.
      // Now, the flowchart XML files are read in, upgraded, and then written out.

      // Delete intermediate directory if it already exists so there isn't any crap left over
      if (Directory.Exists(_projectDir + "Intermediate"))
      {
        Directory.Delete(_projectDir + "Intermediate", true);
      }

      // Create Logic directory
      Directory.CreateDirectory(_projectDir + "Logic");

      // Move all fch files from the project's source directory to the Logic sub directory
      var flowCharts = Directory.GetFiles(_projectDir, "*.fch");
      // File.Move throws if Logic already holds a file with the same name.
      foreach (var flowchart in flowCharts)
      {
        var fcName = Path.GetFileName(flowchart);
        File.Move(flowchart, Path.Combine(_projectDir, "Logic", fcName));
      }

      // Needs all the maps built above. It also fills _sqlBlockMap, which UpgradeSql then
      // consumes.
      UpgradeFlowchartFiles();

      // Clean up SQL blocks
      UpgradeSql();

      // Set project flags
      _projSettings.SetFlag(eProjFlags.PlcgenAddStartupTransition);
      _projSettings.SetFlag(eProjFlags.GenerateLANTALORRuntime);
      _projSettings.SetFlag(eProjFlags.ClearMembersBeforeCall);
      // Tells the Project Center to show the upgrade log when it opens the converted project.
      _projSettings.SetFlag(eProjFlags.JustUpgraded);

      // The x16 format writes the flag set as 16 hex digits. Project row 0 is the row copied from
      // the old project's Project table, after the defaults were cleared.
      LantalorDS.Project[0].Flags = $"{_projSettings:x16}";

      // release memory
      _mapDictionary = null;

      // Deleted only after every earlier step has succeeded; the bak copy made at the start
      // remains.
      File.Delete(oldProjPath);

      _log.WriteLine("Upgrade done", UpgradeLog.Indenting.None);
      _log.WriteLine(Stats.ToString(), UpgradeLog.Indenting.None);

      _log.Close();

      _log.StopStopWatch();

      Debug.WriteLine(Stats.ToString());

      return true;
    }

    /// <summary>
    /// Equivalent tables are copied from old database into new database
    /// </summary>
    ///
    /// <remarks>
    /// Some tables are to be copied in their entirety. For those tables the new table name and 
    /// the old table name are identical.
    /// 
    /// For the tables being copied, a map is needed between the old and new column names. This
    /// map is also specific to the table being copied.
    /// </remarks> 
    private static void CopyTable(DataTable oldTable, DataTable newTable, Dictionary<string, string> fieldMap)
    {
      // no old data copy
      if (ClearTableList.Contains(newTable.TableName))
        newTable.Rows.Clear();

      // Rows for which RowSkipTest returns true never reach the new table. Every other old row
      // adds exactly one new row, in the same order, and later code relies on this when it pairs
      // rows by index.
      for (int i = 0; i < oldTable.Rows.Count; i++)
      {
        var oldRow = oldTable.Rows[i];

        if (RowSkipTest(newTable.TableName, oldRow))
          continue;

        var newRow = newTable.NewRow();

        for (int j = 0; j < oldTable.Columns.Count; j++)
        {
          var oldCol = oldTable.Columns[j];
          // The conversions below are chosen by the old column's type, not by the type of the
          // target column.
          var newColType = oldCol.DataType;   

          string newColNameName  = null;               

          // With no field map, columns are matched by position, so old column j lands in new
          // column j. With a map, old columns missing from it are dropped.
          if (fieldMap == null)
          {
            newColNameName = newTable.Columns[j].ColumnName;
          }
          else
          {
            if (!fieldMap.ContainsKey(oldCol.ColumnName))
              continue;

            newColNameName = fieldMap[oldCol.ColumnName];
          }

          // NULL
          if (oldRow[j] == DBNull.Value)
          {
            // DBNull becomes a default for its type: "" for strings, false, 0, null for a Guid and
            // a fixed DateTime. A column of any other type is left at the new row's default value.
            switch (newColType.Name)
            {
            case "String":  newRow[newColNameName] =  "";     break;
            case "Boolean": newRow[newColNameName] =  false;  break;
            case "Int32":   newRow[newColNameName] =  0;      break;
            case "Guid":    newRow[newColNameName] =  null;   break;
            case "DateTime": newRow[newColNameName]=  new DateTime(2019,1,1,0,0,0);   break;
            }

            continue;
          }

          // Any target column whose name contains "OID" receives the hex text of a COID built from
          // the 32-bit value. A negative Int32 keeps its bit pattern, so -1 becomes 0xFFFFFFFF
          // before the conversion.
          if (newColNameName.Contains("OID"))
          {
            uint    u = 0;
            switch (newColType.Name)
            {
            case "Int32": u = unchecked((uint)(int)oldRow[j]);     break;
            case "UInt32": u = (uint)oldRow[j];     break;
            // An Int64 value keeps only its low 32 bits.
            case "Int64": u = unchecked((uint)(Int64)oldRow[j]);     break;
            default:
              App.DebugAssert(false, "");
              break;
            }
            var oid = new COID(u);
            newRow[newColNameName] = oid.HexValue;
            continue;
          }

          // RTID columns expect an Int32 source; the same unchecked cast keeps the bit pattern of
          // negative values.
          if (newColNameName.Contains("RTID"))
          {
            var rtid = new CRTID(unchecked((uint)(int)oldRow[j]));
            newRow[newColNameName] = rtid.HexValue;
            continue;
          }

            // Every other value is copied unchanged, so the new column must accept the old value's
            // type.
            newRow[newColNameName] = oldRow[j];
        }

        newTable.Rows.Add(newRow);
      }
    }

    // Tables that are different enough that they
    // are not copied at all, or otherwise handled.
    static bool RowSkipTest(string tableName, DataRow row)
    {
      // For DV_DataItem, a row whose first column (an Int32) decodes to an SqlQuery OID is
      // dropped. Every DV_TypeDef row is dropped. Rows of all other tables are kept.
      switch (tableName)
      {
        case "DV_DataItem":
          if (COID.GetDITypeFromOldOID((int)row[0]) != DataItemType.SqlQuery)
            break;
          return true;

        // Do not copy TypeDef table
        case "DV_TypeDef":
          return true;
      }

      return false;
    }

    // Creates a copy of the required tables in the in-memory LANTALOR.Net dataset
    // from the tables in the old PDB file dataset.
    private void CopyDataTables( DataSet oldDB, Dictionary<string, string> tableMap )
    {
      _log.WriteLine("Copy data from old table to new.", UpgradeLog.Indenting.In);

      foreach (DataTable oldTable in oldDB.Tables)
      {
        // Access table names arrive bracketed, as in "[Flowchart]". The brackets are stripped so
        // the names match the map keys.
        string name             = oldTable.TableName.Replace("[", "").Replace("]", "");

        switch (name)
        {
        // The two data log tables change shape, so they are converted column by column instead of
        // through a field map.
        case "DataLogging":
          CopyDataLogSetsTable(oldTable);
          continue;

        case "DataLoggingItems":
          CopyDataLogItemsTable(oldTable);
          continue;

        default:
          // Mapped tables that the new data set does not have (Messages, Recipes, Screen...) are
          // left out too.
          if (!tableMap.ContainsKey(name) || !LantalorDS.Tables.Contains(tableMap[name]))
          {
            continue;
          }
          break;
        }

        string newTableName     = tableMap[name];
        var newTable            = LantalorDS.Tables[newTableName];
        App.DebugAssert(newTable != null, "");

        _log.WriteLine("Copy " + name + " to " + newTableName, UpgradeLog.Indenting.None);
        // GetMap returns null for a table without a column map, which makes CopyTable copy its
        // columns by position.
        var fieldMap = GetMap( "lantalor." + newTableName );
        CopyTable(oldTable, newTable, fieldMap);
      }
      _log.Outdent();
    }

    /// <summary>
    /// Reads the old DataLogging columns by position: 0 OID, 1 enabled, 2 header, 3 description, 4
    /// and 5 the file name or its OID, 6 reset, 7 error, 8 delimiter, 9 to 11 type flags, 12
    /// trigger and 13 interval. Every OID column must hold an Int32.
    /// </summary>
    private void CopyDataLogSetsTable(DataTable oldTable)
    {
      var newTable = LantalorDS.DataLogSets;

      for (int i = 0; i < oldTable.Rows.Count; i++)
      {
        var oldRow  = oldTable.Rows[i];
        var newRow  = newTable.NewDataLogSetsRow();

        // Copy logical signal
        var oid     = new COID((UInt32)(int)oldRow[0]);
        newRow.OID  = oid.HexValue;


        newRow.Enabled      = (bool)oldRow[1];
        newRow.WriteHeader  = (bool)oldRow[2];
        newRow.Description  = (string)oldRow[3];

        // StringColumn
        var useOid = (bool)oldRow[4];
        // Column 4 says whether column 5 holds an OID number or the file name itself. OID text
        // that does not parse gives fnOID 0.
        if(useOid)
        {
          uint.TryParse( (string)oldRow[5], out var fnOID);
          oid               = new COID( fnOID );
          newRow.FilenameOID = oid.HexValue??"";
          newRow.Filename   = "";
        }
        else
        {
          oid               = new COID(0UL);
          newRow.FilenameOID = oid.HexValue??"";
          newRow.Filename   = (string)oldRow[5]??"";
        }
   
        oid               = new COID((UInt32)(int)oldRow[6]);
        newRow.ResetOID    = oid.HexValue;

        oid               = new COID((UInt32)(int)oldRow[7]);

        newRow.ErrorOID    = oid.HexValue;
        // True selects a comma separator and false selects a tab.
        newRow.Delimiter   = (bool)oldRow[8]? ",":"\t";

        // The first set flag wins, checked in the order 9, 10, 11. With none set, Type keeps the
        // new row's default.
        if ((bool) oldRow[9])
          newRow.Type = (UInt32)DataLogType.NewFileOnTrigger;
        else 
          if ((bool) oldRow[10])
            newRow.Type = (UInt32)DataLogType.IntervalReset;
          else 
            if ((bool) oldRow[11])
              newRow.Type = (UInt32)DataLogType.Interval;

        oid               = new COID((UInt32)(int)oldRow[12]);
        newRow.TriggerOID  = oid.HexValue;

        newRow.Interval    = (int)oldRow[13];

        newTable.Rows.Add(newRow);
      }
    }

    private void CopyDataLogItemsTable(DataTable oldTable)
    {
      LantalorDataSet.DataLogItemsDataTable newTable = LantalorDS.DataLogItems;

      for (int i = 0; i < oldTable.Rows.Count; i++)
      {
        var oldRow = oldTable.Rows[i];
        var newRow = newTable.NewDataLogItemsRow();

        // A zero item OID in column 1 marks a row with nothing to log, so no new row is added for
        // it.
        if ((int) oldRow[1] == 0)
          continue;

        var oid   = new COID( (uint)(int)oldRow[0] );
        newRow.LogSetOID = oid.HexValue;

        newRow.Index      = (int)oldRow[4];

        bool timeStamp    = (bool) oldRow[2];
        bool seqNbr       = (bool) oldRow[3];

        string userText   = oldRow[5] == DBNull.Value ? "": (string)oldRow[5];
        newRow.ItemText    = userText??"";

        COID oid1;
        // The special items take priority over the stored OID. Timestamp and sequence together
        // give LogSequenceTimestamp, then timestamp alone gives CurrentDateTime and sequence alone
        // gives LogSequence, and any user text gives a Message item. Only when none of these apply
        // is column 1 used.
        if (timeStamp && seqNbr)
          oid1 = new COID(DataItemType.LogSequenceTimestamp, 0);
        else if (timeStamp)
          oid1 = new COID(DataItemType.CurrentDateTime, 0);
        else if (seqNbr)
          oid1 = new COID(DataItemType.LogSequence, 0);
        else if (userText != "")
          oid1 = new COID(DataItemType.Message , 0);
        else
        {
          oid1      = new COID( (uint)(int)oldRow[1] );
          // A timer structure is logged as the timer item with the same ID.
          if(oid1.BaseType == DataItemType.Struct && oid1.RootType == DataItemType.Timer)
            oid1 = new COID(DataItemType.Timer, (uint)oid1.ID);
        }

        newRow.ItemOID = oid1.HexValue;
        newRow.ItemText = userText;

        newTable.Rows.Add(newRow);
      }
    }

    private void UpgradeSchemaSpecificData( DataSet oldDB )
    {
      _log.WriteLine("Update schema specific data", UpgradeLog.Indenting.In);

      // Update project schema

      // This will have to be redone when implementing new adapters

      int schemaVersion             = (int)oldDB.Tables["[Schema]"].Rows[0][0];
      Stats.OriginalSchema          = schemaVersion;
      // Only schemas 12 and 13 are handled. Any other value is recorded in Stats and nothing else
      // changes.
      switch (schemaVersion)
      {
      case 12:    // LANTALORLogic 7.x
      case 13:    // LANTALORLogic 7.2
        _log.WriteLine(string.Format("Schema = {0}", DAL.CurrentProjectSchema), UpgradeLog.Indenting.None);
        LantalorDS.Schema[0].dbSchema   = DAL.CurrentProjectSchema;

        // Update flowchart rows

        _log.WriteLine("Update flowchart rows", UpgradeLog.Indenting.None);
        // Rows are paired by index with the old [Flowchart] table. This holds because CopyTable
        // appended them in order and RowSkipTest never skips Flowchart rows.
        for (var i = 0; i < LantalorDS.Flowchart.Rows.Count; i++)
        {
          DataRow newRow    = LantalorDS.Flowchart.Rows[i];

          // Placeholder dates. UpgradeFchFlowchartTable replaces them from each chart file; a
          // chart whose file fails to load keeps MinValue.
          newRow["CreateDate"]  = DateTime.MinValue;
          newRow["ModifyDate"]  = DateTime.MinValue;

          DataRow oldRow    = oldDB.Tables["[Flowchart]"].Rows[i];
          // Old PID columns come from Access as signed int. The low half goes through uint so a
          // negative value does not sign-extend into the high half; the high half's sign
          // extension is shifted out below.
          UInt64 pid1       = (UInt64)(uint)(int)oldRow["FlowchartPIDsUsed1"];
          UInt64 pid2       = (UInt64)(int)oldRow["FlowchartPIDsUsed2"];
          // Example: a low half of -1 and a high half of 2 give 0xFFFFFFFF + (2 << 32) =
          // 0x00000002FFFFFFFF.
          newRow["PIDMap"]  = pid1 + (pid2 << 32);
        }

        var version     = typeof( DAL ).Assembly.GetName().Version;
        var s           = version.ToString();
        _log.WriteLine("DALSALIA version: " + s, UpgradeLog.Indenting.None);

        // The assembly version of DAL, as text, becomes the project's version string.
        LantalorDS.Project[0].LANTALOR_Version = s;

        break;
      }
      _log.Outdent();
    }

    /// <summary>
    /// Updates the flowchart table rows in the LANTALOR.Net dataset and
    /// remaps the OIDs so they store the chart kind and chart id.
    /// </summary>
    private void UpgradeFlowchartTable()
    {
      _log.WriteLine("Update Flowchart table", UpgradeLog.Indenting.In);
      _log.WriteLine(_excludeUnusedCharts ? "Unused charts NOT included" : "Unused charts included", UpgradeLog.Indenting.None);
      _subchartMap                  = new Dictionary< COID, COID >();
      _chartNameMap                 = new Dictionary< int, string >();
      _flowchartOIDMap              = new Dictionary< ulong, COID >();
      var unusedFCs                 = new List< LantalorDataSet.FlowchartRow >();
      var usedFCs                   = new List< LantalorDataSet.FlowchartRow >();
      // Highest Order value for each chart kind, kept for the renumbering loop after the main
      // loop.
      int highestStdOrder           = 0;
      int highestSubOrder           = 0;
      ushort chartID                = 0;
      // Each kept chart gets the next chartID (0, 1, 2, ...) in table order for its
      // _flowchartOIDMap entry. Excluded unused charts do not use up a number.
      foreach (var fc in LantalorDS.Flowchart)
      {
        _flowchartName              = fc.Name;
        // Excluded charts are only collected here and deleted after the loop, because deleting an
        // added row inside the foreach would remove it from the collection being enumerated.
        if (fc.Unused && _excludeUnusedCharts)
        {
          _log.WriteLine(_flowchartName + " is Unused" , UpgradeLog.Indenting.None );
          unusedFCs.Add( fc );
          continue;
        }
        _log.WriteLine(_flowchartName, UpgradeLog.Indenting.None);

        // Change flowchart file name
        //   8x projects used a .vsd extension
        fc.FileName                 = fc.FileName.Replace(".vsd", ".fch");

        var oldFcOID                = new COID(fc.OID, COID.OIDType.DALSALIA);
        var newFcOID                = new COID(oldFcOID, FieldType.None);
        // The indexed OID is stored only as a map value. The OID written back to the row is built
        // again from the old OID on the next line, carrying the row's Kind as its chart kind.
        newFcOID                    = newFcOID.SetIndex(chartID++);
        _flowchartOIDMap.Add(oldFcOID.RawValue, newFcOID);

        newFcOID                    = oldFcOID.SetChartKind((FCKind) fc.Kind);

        // Create maps from new flowchart OIDs to various old values. These maps will be used
        // to update DataItems and any other things related to the flowcharts
        _chartNameMap.Add((int) newFcOID.ChartID, _flowchartName);
        _subchartMap.Add( new COID( fc.OID, COID.OIDType.DALSALIA), newFcOID);

        // Update flowchart table with new OID
        fc.OID                      = newFcOID.HexValue;

        if(fc.Kind == 0)  // standard 123
        {
          if (fc.Order > highestStdOrder)
          {
            highestStdOrder         = fc.Order;
          }
        }
        else if (fc.Kind == 1)  // SubChart
        {
          if (fc.Order > highestSubOrder)
          {
            highestSubOrder         = fc.Order;
          }
        }

        // Clear the old group bits and map the other columns.
        var fcGroupMembership       = (FCGroup) ( fc.GroupMembership & ~(UInt32) 0x1F );
        fcGroupMembership          |= FCGroup.AllABC;
        if (fc.Kind == 0) // standard 123
          fcGroupMembership        |= FCGroup.Standard123;
        else
          fcGroupMembership        |= FCGroup.Subchart;
  
        if (fc.Simulation)
          fcGroupMembership        |= FCGroup.Simulation;

        // An unused chart gets the Unused bit and loses Standard123, while a subchart keeps its
        // Subchart bit.
        if (fc.Unused)
        {
          fcGroupMembership        |= FCGroup.Unused;
          fcGroupMembership        &= ~FCGroup.Standard123;
        }

        fc.GroupMembership          = (UInt32)fcGroupMembership;
      }

        // Fix up order of subcharts
        // orders not continuous due to unused fcs
        foreach (var fc in usedFCs )
        {
          if (fc.Kind == 0)  // standard 123
            fc.Order              = ++highestStdOrder;
          else
            fc.Order              = ++highestSubOrder;
        }


      // Needs at least five FlowchartGroups rows, which come from the copied FlowTabText table.
      // The texts are overwritten by position.
      LantalorDS.FlowchartGroups[0].Text   = "Standard 123...";
      LantalorDS.FlowchartGroups[1].Text   = "Subcharts";
      LantalorDS.FlowchartGroups[2].Text   = "All abc...";
      LantalorDS.FlowchartGroups[3].Text   = "Simulation";
      LantalorDS.FlowchartGroups[4].Text   = "Unused";

      foreach( var fc in unusedFCs )
        fc.Delete();

      // Removes the deleted rows for good and marks all edits as current before the later passes
      // read the table.
      LantalorDS.Flowchart.AcceptChanges();
      _log.Outdent();
    }


    private void UpgradeFlowchartCallsTable()
    {
      _log.WriteLine("Update FlowchartCalls table", UpgradeLog.Indenting.In);

      // Fix the OIDs in the call table. Do not use the table mapping data here.
      foreach (var row in LantalorDS.FlowchartCalls)
      {
        // Fix subchart call spot in table
        var oldOID                  = new COID(row.CallerOID, COID.OIDType.DALSALIA);
        // Callers missing from _subchartMap, such as excluded charts, keep their old OID text.
        if (_subchartMap.ContainsKey(oldOID))
          row.CallerOID             = _subchartMap[oldOID].HexValue;

        // Add flags
        COID newCalledOID            = new COID(row.CalledOID, COID.OIDType.DALSALIA);
        // A called OID that matches a kept chart is marked as a subchart call. Any other called
        // OID is marked as a communication chart and its chart ID is raised by 0x8000, so 0x0005
        // becomes 0x8005.
        if( _flowchartOIDMap.ContainsKey( newCalledOID.RawValue )) // flowchart
        {
          newCalledOID               = newCalledOID.SetChartKind(FCKind.Subchart);
        }
        else          // Peerwise communications
        {
          newCalledOID               = newCalledOID.SetChartKind(FCKind.CommChart);
          newCalledOID               = newCalledOID.SetChartID(newCalledOID.ChartID + 0x8000 );
        }

        row.CalledOID                = newCalledOID.HexValue;
      }

      LantalorDS.FlowchartCalls.AcceptChanges();
      _log.Outdent();
    }

    private void UpgradeDataItemTable(DataSet oldDB)
    {
      _log.WriteLine("Update DataItem table", UpgradeLog.Indenting.In);
      _paramLocalMap                = new Dictionary< COID, COID >();

      var hasRetentive              = false;
      var hasCounterTypes           = false;
      var hasRegisterTypes          = false;

      // The external-function files in the project directory supply the first local and parameter
      // entries. They replace the empty dictionary created just above.
      var efbFileManager            = new EFBFileManager(Path.GetDirectoryName(_projectPath));
      _paramLocalMap                = efbFileManager.GetParamLocalMap(LantalorDS.ExternalFunction);

      // Must come before pass 1, which reads _timerPresetValMap to set timer initial values.
      GetFieldInstanceInfo(oldDB);

      // Pass 1 - Single Datarow fixup. Upgrades cannot require more than one row to be upgraded at a time! 
      //
      foreach (var dataItem in LantalorDS.DV_DataItem)
      {
        // Keeps only letters, digits and underscores, so "Motor-1 Speed" becomes "Motor1Speed".
        string tagname                = CleanUpTagname(dataItem.Tagname);

        dataItem.Tagname              = tagname;

        // The description is trimmed and every double quote removed, so ' "Main" pump ' becomes
        // 'Main pump'.
        string description            = dataItem.Description.Trim();
        if (description.Contains('"')) description = description.Replace("\"", "");
        dataItem.Description       = description;


        var rtid                      = new CRTID(dataItem.RTID);
        var oid1                      = new COID( dataItem.OID, COID.OIDType.DALSALIA); // OID of DataItem

        // Set OID flag values
        if(dataItem.Retentive)
        {
          // Each of the three findings is logged once, the first time a matching item appears. The
          // boolean then sets the matching project flag after the loop.
          if(!hasRetentive) _log.WriteLine("Project contains Retentive items", UpgradeLog.Indenting.None);
          hasRetentive                = true;
        }

        if (oid1.BaseType == DataItemType.Counter )
        {
          if (!hasCounterTypes ) _log.WriteLine("Project contains Counters", UpgradeLog.Indenting.None);
          hasCounterTypes             = true;
        }

        if (oid1.BaseType == DataItemType.Register)
        {
          if (!hasRegisterTypes) _log.WriteLine("Project contains Registers", UpgradeLog.Indenting.None);
          hasRegisterTypes            = true;
        }


        // Root types that UpgradeStats does not list (e.g. System) are counted too, but not printed.
        Stats.DICounts[oid1.RootType] = Stats.DICounts.TryGetValue(oid1.RootType, out int count) ? count + 1 : 1;

        // Struct and StructDef items take their root type as base type, and their OID column is
        // rewritten. Counters and registers instead get that root type pushed into their TypeOID.
        switch( oid1.BaseType )
        {
        case DataItemType.Array:
          // This code does not dovetail with the normal initial value code in PhysicalIO.cs.
          // It places the value in a array. Just set it to an empty string when copying the
          // project.
          dataItem.InitialValue    = "";
          break;
        case DataItemType.Struct:
        case DataItemType.StructDef:
          oid1                = oid1.SetBaseType( oid1.RootType ); // Fix type problem
          dataItem.OID           = oid1.HexValue;
          break;
        case DataItemType.Counter:
          var oid2            = new COID(dataItem.TypeOID, COID.OIDType.DALSALIA);
          oid2                = oid2.SetBaseType(oid1.RootType);
          dataItem.TypeOID       = oid2.HexValue;
          hasCounterTypes     = true;
          break;
        case DataItemType.Register:
          var oid3            = new COID(dataItem.TypeOID, COID.OIDType.DALSALIA);
          oid3                = oid3.SetBaseType(oid1.RootType);
          dataItem.TypeOID       = oid3.HexValue;
          hasRegisterTypes    = true;
          break;
        case DataItemType.Axis:
          dataItem.InitialValue    = ""; // Axis structures can no longer preset values.
          break;
        }

        // Runs after the switch. A timer without a preset entry starts at "0".
        if(oid1.BaseType == DataItemType.Timer)
        {
          dataItem.InitialValue      = _timerPresetValMap.ContainsKey(oid1)? _timerPresetValMap[oid1] : "0";
        }
      }

      // The order matters here. Array definitions must fill _arrayOIDMap before
      // UpgradeArrayInitialValues rewrites the initial value rows, and locals and parameters are
      // added only after pass 1, so pass 1 never sees them.
      CopyStringLengths( oldDB );
      CopyArrayDefinitions(oldDB);
      UpgradeArrayInitialValues();

      CopyLocals(oldDB);
      CopyParams(oldDB);

      _projSettings.WriteFlag(eProjFlags.Retentive, hasRetentive);
      _projSettings.WriteFlag(eProjFlags.EnableCounters, hasCounterTypes);
      _projSettings.WriteFlag(eProjFlags.EnableRegisters, hasRegisterTypes);

      // Only writes findings to the log; no row is changed.
      ValidateLogicalIDAndRTID();

      _log.Outdent();
    }

    private void UpgradeDataLogItemTable()
    {
      // For each logged array item, the first array data item with the same Index supplies its
      // root type. Items with no match are left unchanged.
      foreach ( var logItemRow in LantalorDS.DataLogItems )
      {
        var typ                     = new COID(logItemRow.ItemOID, COID.OIDType.DALSALIA);
        if (typ.BaseType != DataItemType.Array) continue;

        foreach ( var dvItemRow in LantalorDS.DV_DataItem )
        {
          var dvOID             = new COID(dvItemRow.OID, COID.OIDType.DALSALIA);
          if (dvOID.BaseType != DataItemType.Array ) continue;

          if ( dvOID.Index != typ.Index) continue;

          typ                   = typ.SetRootType(dvOID.RootType);
          logItemRow.ItemOID    = typ.HexValue;
          break;
        }
      }
    }
    private void UpgradeSql()
    {
      _log.WriteLine("Updating SQL Queries", UpgradeLog.Indenting.None);
      _log.Indent();

      // The order is fixed: the queries are built first, then their data item rows, then the block
      // rewrite that reads _sqlQueryMap.
      UpdateSqlQueries();
      CreateSqlQueryDataItems();
      AddAuxInfoToSqlBlocks();

      _log.Outdent();
    }

    // Creates all SqlQuery objects to be copied in next two functions
    // New objects are added to the _sqlQueryMap
    private void UpdateSqlQueries()
    {
      _sqlQueryMap            = new Dictionary<COID, CSqlQuery>();

      foreach (var q in _sqlBlockMap.Values)
      {
        var sqlStore          = q.MiscStore;
        var queryInfo         = new CSqlQuery(LantalorDS, sqlStore);

        queryInfo.QueryOID    = q.QueryOID;
        queryInfo.QueryName   = q.MiscStore.QueryName;

        var connectString     = q.MiscStore.ConnectString;
        // A non-empty connect string is made to end with ';', so "DSN=A" becomes "DSN=A;".
        if (connectString.Length > 0 && connectString[connectString.Length - 1] != ';') connectString += ";";
        queryInfo.ConnectString = connectString;
        queryInfo.DSN         = q.MiscStore.DSN;

        // The query text is trimmed and its spaces tightened. One pass turns double spaces into
        // single ones, then spaces before ';' and ',' are removed, so "SELECT a ,  b" becomes
        // "SELECT a, b".
        connectString         = sqlStore.QueryString.Trim().Replace("  ", " ");
        connectString         = connectString.Replace(" ;", ";");
        connectString         = connectString.Replace(" ,", ",");
        queryInfo.QueryString  = connectString;
        // The query type is the first word, such as "SELECT". Text with no space makes IndexOf
        // return -1, and Substring then throws.
        queryInfo.SetQueryType(connectString.Substring(0, connectString.IndexOf(' ')));

        queryInfo.SetSelectType(q.MiscStore.SelectType);

        queryInfo.RetFlagOID    = q.FlagOID;
        queryInfo.RetNumberOID  = q.NumberOID;
        queryInfo.RetStringOID  = q.StringOID;

        // ArrayIndexOID holds up to two comma-separated OIDs, the select index and then the where
        // index. Each has its first two characters dropped before parsing, and a blank part gives
        // an empty COID.
        var tempOIDs          = sqlStore.ArrayIndexOID.Split(new char[] {','});
        queryInfo.SelectIndexOID = tempOIDs[0].Trim() == ""? new COID() : new COID(tempOIDs[0].Substring(2), COID.OIDType.LantaLor8x); 
        queryInfo.WhereIndexOID = new COID();
        if (tempOIDs.Length > 1)  
          queryInfo.WhereIndexOID = tempOIDs[1].Trim() == "" ? new COID() : new COID(tempOIDs[1].Substring(2), COID.OIDType.LantaLor8x);
        _sqlQueryMap.Add(q.QueryOID, queryInfo );
      }

      // foreach CSqlQuery, make 8x flowchart changes      
      foreach (var query in _sqlQueryMap.Values)
      {
        // The lookup throws if the query's chart ID is not in _chartNameMap.
        var cid = query.QueryOID.ChartID;
        var name = _chartNameMap[cid];
        _log.WriteLine("Chart: " + name, UpgradeLog.Indenting.None);
        _log.Indent();
        query.UpdateFromSqlString();
        _log.Outdent();
      }

    }

    // The 8x project xml file has no way to store information traditionally
    // stored in DataItems. We need to create such data items for each sql
    // by reading sqlblock query and connection strings.
    // Create new DataItems for each key OID and add to dataitems table
    private void CreateSqlQueryDataItems()
    {
      // LogicalIndex and DisplayOrder count up from 0 across all queries, in _sqlBlockMap order.
      int i = 0;
      foreach (var query in _sqlBlockMap.Values)
      {
        LantalorDataSet.DV_DataItemRow newRow = LantalorDS.DV_DataItem.NewDV_DataItemRow();
        newRow.OID = query.QueryOID.HexValue; 
        newRow.FCOID = "";
        newRow.RTID = "";
        // value for type was obtained by comparing converted projects
        newRow.TypeOID = "0557570000000000";
        newRow.LogicalIndex = i++;
        // Example: chart ID 0x12 and index 3 give "SQL_0012_0003".
        newRow.Tagname = string.Format("SQL_{0:x4}_{1:x4}", query.QueryOID.ChartID, query.QueryOID.Index);
        newRow.DisplayOrder = newRow.LogicalIndex;
        newRow.InitialValue = "";
        newRow.ReadOnly = true;
        newRow.Retentive = false;
        newRow.Description = "";
        newRow.IOMapping = "";
        newRow.MaxStringLen = 0;
        newRow.ArrayType = 0;
        newRow.ArraySize = "";
        newRow.ArrayRTID = "";
        newRow.PassBy = 1;

        LantalorDS.DV_DataItem.Rows.Add(newRow);
      }
    }

    private void AddAuxInfoToSqlBlocks()
    {
      foreach(var query in _sqlBlockMap.Values)
      {
        // FindByOID runs before the file check, so the query's chart must still be in the
        // Flowchart table. A missing file only skips that query.
        var flowchartRow            = LantalorDS.Flowchart.FindByOID(query.ChartOID.HexValue);
        var fcFilepath              = Path.Combine(_projectDir, "Logic", flowchartRow.FileName);
        var flowchartDS             = new FlowchartDS();
        if (!File.Exists(fcFilepath)) continue;
        // Each query reads and writes its chart file once. A chart with several SQL blocks is
        // therefore rewritten several times, and each write keeps the earlier edits.
        flowchartDS.ReadXml(fcFilepath);
        var flowchartBlockRow       = flowchartDS.Block.FindByOID(query.BlockOID.HexValue);

        CSqlQuery sqlQueryMapEntry  = _sqlQueryMap[query.QueryOID];
        flowchartBlockRow.Expression = sqlQueryMapEntry.GetBlockExpression();
        var queryString             = sqlQueryMapEntry.GetQueryString();

        // The connect string is converted before AuxInfo is built, so the stored text already has
        // the new provider form.
        sqlQueryMapEntry.ConnectString = ConvertConnectString(sqlQueryMapEntry.ConnectString);

        // AuxInfo holds five lines separated by '\n': name, connect string, DSN, select type and
        // query text. It replaces the Misc_Store text that CopyTable placed in AuxInfo.
        var auxInfo   = sqlQueryMapEntry.QueryName            + '\n' +
                        sqlQueryMapEntry.ConnectString        + '\n' + 
                        sqlQueryMapEntry.DSN                  + '\n' +
                        sqlQueryMapEntry.SelectType.ToString()+ '\n' +
                        queryString;
        flowchartBlockRow.AuxInfo   = auxInfo;
        flowchartBlockRow.Comments  = "";
        flowchartBlockRow.GUID      = "";
        flowchartDS.WriteXml(fcFilepath);
      }
    }

    // Some datasets contain this connection string:
    //   'Provider=MSDASQL.1;Persist Security Info=False;Extended Properties="DSN=SqlTest;Initial Catalog=Db0";User ID=root;Data Source=172.16.0.23'
    // This is no longer supported by SQL blocks. The new format wants something like this:
    //   'Provider=MySqlConnector;User ID=root;Data Source=172.16.0.23;Initial Catalog=Db0'
    private string ConvertConnectString( string connectString )
    {
      // If connect string does not contain more just return it.
      if (connectString.ToUpper().Contains("MSDASQL") == false )
        return connectString;

      // mySql is fixed to true, so only the ODBC branch (the else below) runs.
      bool mySql = true;

      if (!mySql)
      {
        var newConnect = "";
        _log.WriteLine("SQL - make connect string changes for MYSQL",UpgradeLog.Indenting.None);
        var oldSubStrings = connectString.Split(new char[] { ';' });

        bool hasCatalog = false;
        string dataSourceName = "";

        foreach (var s in oldSubStrings)
        {
          if (s.Contains("Initial Catalog")) hasCatalog = true;

          if (s.Contains("Provider="))
          {
            newConnect += "Provider=MySqlConnector;";
          }
        
          else if (s.Contains("Data Source="))
          {
            var ds = s.Replace("Data Source=", "");
            dataSourceName = ds;

            // Check if data source is an ip address, if so handle normally
            string[] array = ds.Split(new char[] { '.' });
            if ( array.Length == 4 && IsNumeric( array[0]) && IsNumeric(array[1]) && IsNumeric(array[2]) && IsNumeric(array[3]))
            {
              newConnect += s + ";";
              continue;
            }

            // If we haven't seen the server name, find out the associated ip address.
            if ( !_dataSourceNameToIpAddress.ContainsKey(ds))
            {
              // If it doesn't exist, ask user to look it up.
              var dialog = new DlgSqlBlock();
              dialog.u_infoNeededDescription.Text     = $"Ip address (x.x.x.x) needed in place of data source '{ds}'";
              dialog.StartPosition                    = FormStartPosition.CenterParent;
              if (dialog.ShowDialog() == DialogResult.OK)
              {
                _dataSourceNameToIpAddress.Add(ds, dialog.u_neededInformation.Text);
              }
              else
                _dataSourceNameToIpAddress.Add(ds, "0.0.0.0");
                
                _log.WriteLine($"SQL - Using Ip address {_dataSourceNameToIpAddress[ds]} in place of {ds}", UpgradeLog.Indenting.None);
            }
   
            newConnect += "Data Source=" + _dataSourceNameToIpAddress[ds] + ";";
          }
          else
          {
            if (s.Contains("Persist Security Info")) 
            {
              continue;
            }
            if (!string.IsNullOrEmpty(s))
            {
              newConnect += s + ";";
            }
          }
        }

        // Many connect strings we see do not contain the catalog (database name). Find out the
        // name of the database from the user.
        if ( !hasCatalog )
        {
          _log.WriteLine($"SQL - missing initial catalog in this query", UpgradeLog.Indenting.None);
          if (!_dataSourceNameToInitialCatalog.ContainsKey(dataSourceName))
          {
            var dialog = new DlgSqlBlock();
            dialog.u_infoNeededDescription.Text = $"Database name needed for data source '{dataSourceName}'";
            dialog.StartPosition = FormStartPosition.CenterParent;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
              _dataSourceNameToInitialCatalog.Add(dataSourceName, dialog.u_neededInformation.Text);
            }
            else
              _dataSourceNameToInitialCatalog.Add(dataSourceName, "unknown");

            _log.WriteLine($"SQL - Using database {_dataSourceNameToInitialCatalog[dataSourceName]} for data source {dataSourceName}", UpgradeLog.Indenting.None);
          }
          newConnect += "Initial Catalog=" + _dataSourceNameToInitialCatalog[dataSourceName] + ";";

        }
        _log.WriteLine($"SQL - original connect string = {connectString}", UpgradeLog.Indenting.None);
        _log.WriteLine($"SQL - new connect string = {newConnect}", UpgradeLog.Indenting.None);


        return newConnect;
      }


      // Change provider to 'Odbc'
      else
      {
        //Provider=Odbc;User ID=root;Data Source=172.16.0.23;Initial Catalog=Db0
        var newConnect = "";
        _log.WriteLine("SQL - make connect string changes for ODBC", UpgradeLog.Indenting.None);
        var oldSubStrings = connectString.Split(new char[] { ';' });

        // Each ';' segment is rewritten on its own. Provider becomes ODBC, Data Source becomes DSN
        // and Initial Catalog becomes Database; Persist Security Info and empty segments are
        // dropped and all other segments are kept. Example: "Provider=MSDASQL.1;Data
        // Source=Plant;Initial Catalog=Db0;User ID=root" gives
        // "Provider=ODBC;DSN=Plant;Database=Db0;User ID=root;".
        foreach (var s in oldSubStrings)
        {
          if (s.Contains("Provider="))
          {
            newConnect += "Provider=ODBC;";
          }
          else if (s.Contains("Data Source="))
          {
            // Replace removes "Data Source=" and leaves the value, which becomes the DSN.
            var ds = s.Replace("Data Source=", "");
            newConnect += "DSN=" + ds + ";";
          }
          else if (s.Contains("Initial Catalog="))
          {
            var ic = s.Replace("Initial Catalog=", "");
            newConnect += "Database=" + ic + ";";
          }
          else
          {
            if (s.Contains("Persist Security Info"))
            {
              continue;
            }
            if (!string.IsNullOrEmpty(s))
              newConnect += s + ";";
          }
        }
        _log.WriteLine($"SQL - original connect string = {connectString}", UpgradeLog.Indenting.None);
        _log.WriteLine($"SQL - new connect string = {newConnect}", UpgradeLog.Indenting.None);
        return newConnect;
      }
    }

    private bool IsNumeric(string testString)
    {
      return int.TryParse(testString, out _);
    }

   // All OIDs (note not RTIDs) are stored in the mysql database in database projects. These old mysql dbs
   // also had no restrictions on the value that someone could store there, so for example if a C# app did
   // an insert into the OID column a totally invalid OID value could get stored. Today, all programs that
   // work with LANTALOR.Net databases will be inserting valid-looking OIDs. But we need this validation to find
   // out that some DataItems have invalid data there.
    private void ValidateLogicalIDAndRTID()
    {
      _log.WriteLine("Update DataItem table", UpgradeLog.Indenting.In);
      var validateTable        = new SortedDictionary<UInt64, CRTID>();

      foreach (var row in LantalorDS.DV_DataItem)
      {
        var oid            = new COID(row.OID, COID.OIDType.DALSALIA);
        // Locals, array parameters and parameters take no part in either check.
        if (oid.BaseType == DataItemType.Local
         || oid.BaseType == DataItemType.ArrayParam
         || oid.BaseType == DataItemType.Param)
          continue;

        var rtid           = new CRTID(row.RTID);
        // The key keeps the OID's middle bits and replaces the low 16 bits with the logical index;
        // Recovery items also clear bits 40 to 47. Example: raw 0x0012345678ABCDEF with index 5,
        // not Recovery, gives 0x0012345678AB0005.
        var key            = (UInt64)(oid.BaseType == DataItemType.Recovery?
                                     ((long)oid.RawValue & 0x00FF00FFFFFF0000L) + row.LogicalIndex : 
                                     ((long)oid.RawValue & 0x00FFFFFFFFFF0000L) + row.LogicalIndex);

        // A repeated key is logged, and the first row seen is kept for the RTID check.
        if (validateTable.ContainsKey(key))
          _log.WriteLine($@"{oid.HexValue}'s LID {row.LogicalIndex} is a duplicate. RTID={rtid.HexValue}  LID found", UpgradeLog.Indenting.None);
        else
          validateTable.Add(key, rtid);
      }

      // validateRTIDs
      int runIdx          = -1;
      int runID           = 0;

      // Keys are walked in ascending order. Keys with the same value above bit 20 form one run,
      // whose RTID indexes are expected to be 0, 1, 2 and so on; array RTIDs are skipped. Example:
      // indexes 0, 1, 3, 4 log a message at 3 only, because the run continues from the actual
      // index.
      foreach ( var pair in validateTable )
      {
        if (pair.Value.RootType == DataItemType.Array)
          continue;
        var t = (int)(pair.Key >> 20);
        if (t != runID)
        {
          runIdx          = -1;
          runID           = t;
        }
        if ((long)pair.Value.Index != runIdx+1 )
        {
          // 8x variable calc ignored RTIDs. RTIDs for analog project are still not continuous.
          _log.WriteLine($@"RTID {pair.Value.HexValue} for {pair.Key:x16} in not consecutive with prior RTID", UpgradeLog.Indenting.None );
        }

        runIdx            = (int)pair.Value.Index;
      }
      _log.Outdent();
    }

    private static string CleanUpTagname(string oldTagname)
    {
      StringBuilder sb               = new StringBuilder();
      string t                  = oldTagname;

      for(int i = 0; i < t.Length; i++)
      {
        char c                  = t[i];
        // Every other character is dropped, so a tagname made only of symbols becomes empty.
        if( !char.IsLetterOrDigit(c) && c != '_')
          continue;

        sb.Append(c);
      }

      return sb.ToString();
    }

    private void GetFieldInstanceInfo(DataSet oldDB)
    {
      _fieldOIDMap                = new Dictionary< COID, COID >();
      DataTable fieldTable        = oldDB.Tables["[DV_StructureFieldInstance]"];

      _timerPresetValMap          = new Dictionary< COID, string >();

      for (int i = 0, j = fieldTable.Rows.Count; i < j; i++)
      {
        var row                   = fieldTable.Rows[i];
        var oldOID                = new COID((UInt32)(int)row["OID"]);
        var oldStructOID          = new COID((UInt32)(int)row["ParentInstance"]);
        var definitionOID         = new COID((UInt32)(int)row["DefinitionOID"]);
        var rtid                  = new CRTID((UInt32)(int)row["RTID"]);
        var baseIndex             = (Byte)definitionOID.RootType; // relative index stored against wrong structure def, need to
                                                                  // use base type of structure definition.
        
        var offset                = (Byte)(int)row["RelativeIndex"];
        // Only the low 12 bits of the parent's index are kept, so 0x1234 becomes 0x234.
        var structIndex           = (ushort)(oldStructOID.Index & 0xFFF);  // Index of old structure object

        // there is no value for structure def oid or runtime id in the dbs, preset value seems to be in wrong struct
        // instance oid
        var newOID                = new COID(ObjectType.DataItem, baseIndex, baseIndex, offset, structIndex);
        // Add throws on a repeated field instance OID.
        _fieldOIDMap.Add(oldOID, newOID);

        // Only timer preset fields are recorded. The key has its field cleared so that it matches
        // the timer OID looked up in pass 1.
        switch (rtid.RootType )
        {
        case DataItemType.TimerPreset:
          var timerFieldOID = new COID(newOID, FieldType.None);
          timerFieldOID.Field = FieldType.None;
          _timerPresetValMap.Add(timerFieldOID, (string)row["DataField"]);
          break;
        }
      }

    }

    private void CopyStringLengths(DataSet oldDB)
    {
      DataTable strLenTable       = oldDB.Tables["[DV_StringDefinition]"];
      for (var i = 0; i < strLenTable.Rows.Count; i++)
      {
        DataRow row              = strLenTable.Rows[i];
        var oid                  = new COID((UInt32)(int)row["OID"]);
        var dataItemRow          = LantalorDS.DV_DataItem.FindByOID( oid.HexValue );
        // Rows with no matching data item are logged and skipped. The length is cast through byte,
        // so only values from 0 to 255 arrive unchanged.
        if (dataItemRow == null)
          _log.WriteLine(string.Format("Warning: No DataItem found with OID of 0x{0:x} from DV_StringDefinition table.", oid), UpgradeLog.Indenting.None );
        else 
          dataItemRow.MaxStringLen = (Byte)(int)row["Length"];
      }

    }

    private void CopyArrayDefinitions(DataSet oldDB)
    {
      _arrayOIDMap = new Dictionary< COID, COID >();
      DataTable arrayDefTable     = oldDB.Tables["[DV_ArrayDefinition]"];
      for( var i = 0; i < arrayDefTable.Rows.Count; i++ )
      {
        DataRow row               = arrayDefTable.Rows[i];

        var oid                   = new COID( (UInt32)(int)row["OID"] );
        var dataItemRow           = LantalorDS.DV_DataItem.FindByOID( oid.HexValue );

        if( dataItemRow == null )
        {
          _log.WriteLine(string.Format("Warning: No DataItem found with OID of 0x{0:x} from DV_ArrayDefinition table.", oid), UpgradeLog.Indenting.None );
          continue;
        }

        dataItemRow.MaxStringLen  = (Byte)(int)row["MaxStringLength"];

        // FirstDim becomes the decimal ArraySize text, and BeginsAt is formatted into the
        // ArrayRTID text.
        var size                  = (Int32)row["FirstDim"];
        dataItemRow.ArraySize     = string.Format( "{0}", size );
        dataItemRow.ArrayRTID     = string.Format( "{0:x8}", row["BeginsAt"] );

        var newOID                = new COID( dataItemRow.OID, COID.OIDType.DALSALIA );
        // The array's element type comes from the root type of the ArrayType column. Its Info2 is
        // copied into the data item OID, and the old and new OIDs are recorded in _arrayOIDMap.
        var arrayType             = new COID((UInt32)(int)row["ArrayType"]);
        dataItemRow.ArrayType     = (int)arrayType.RootType;
        newOID                    = newOID.SetInfo2(arrayType.Info2);

        dataItemRow.OID           = newOID.HexValue;
        // Add throws if DV_ArrayDefinition lists the same OID twice.
        _arrayOIDMap.Add( oid, newOID );
      }
    }

    private void UpgradeArrayInitialValues()
    {
      foreach( var arrayValueRow in LantalorDS.DV_ArrayInitialValue )
      {
        var oid                   = new COID( arrayValueRow.OID, COID.OIDType.DALSALIA );
        App.DebugAssert( _arrayOIDMap.ContainsKey( oid ), "Invalid OID in Array Initial Value." );
        // Rows whose OID has no array definition keep their old OID text.
        if( !_arrayOIDMap.ContainsKey( oid ))
          continue;
        arrayValueRow.OID         = _arrayOIDMap[oid].HexValue;
      }
    }

    private void CopyLocals( DataSet oldDB )
    {
      DataTable localTable        = oldDB.Tables["[LocalDataItem]"];

      for( int i = 0, j = localTable.Rows.Count; i < j; i++ )
      {
        LantalorDataSet.DV_DataItemRow dataItemRow = LantalorDS.DV_DataItem.NewDV_DataItemRow();

        // Each old local becomes a new DV_DataItem row, added after pass 1 has run.
        CopyLocalParamCommon( "Local", localTable.Rows[i], dataItemRow );
        LantalorDS.DV_DataItem.Rows.Add( dataItemRow );
      }
    }

    private void CopyParams(DataSet oldDB)
    {
      DataTable arrayDefTable     = oldDB.Tables["[ParameterDataItem]"];

      for (int i = 0, j = arrayDefTable.Rows.Count; i < j; i++)
      {
        DataRow row              = arrayDefTable.Rows[i];
        LantalorDataSet.DV_DataItemRow dataItemRow = LantalorDS.DV_DataItem.NewDV_DataItemRow();
        
        COID newOID = CopyLocalParamCommon("Parameter", row, dataItemRow);

        int tPassAs                  = (int)row["ParameterPassedAs"];
        // ParameterPassedAs 0 gives PassBy 1 and any other value gives 0, overriding the 0 set by
        // CopyLocalParamCommon.
        dataItemRow.PassBy           = tPassAs == 0 ? 1 : 0;


        // For arrays, the OID becomes an ArrayParam whose root type is the element type, with
        // Info3 cleared. The TypeOID and ArrayType columns then describe that element type.
        if ( newOID.RootType == DataItemType.Array)
        {
          // Array type is different place for locals and parameters
          COID arrayType            = new COID(ObjectType.DataTypeDef, (byte)DataItemType.Array, (byte)((int)row["ParameterArrayType"]), 0);

          dataItemRow.TypeOID       = arrayType.HexValue;
          dataItemRow.ArrayType     = (int)arrayType.RootType;

          newOID                    = newOID.SetBaseType( DataItemType.ArrayParam );
          newOID                    = newOID.SetRootType( arrayType.RootType );
          newOID                    = newOID.SetInfo3( 0 );

          dataItemRow.OID           = newOID.HexValue;
        }
        LantalorDS.DV_DataItem.Rows.Add(dataItemRow);
      }
    }

    /// <summary>
    /// type is the column prefix, "Local" or "Parameter", so columns such as LocalOID or
    /// ParameterTagname are read. Every numeric column must hold an Int32.
    /// </summary>
    private COID CopyLocalParamCommon(string type, DataRow oldRow, LantalorDataSet.DV_DataItemRow newRow)
    {
      var oldFcOID = new COID((UInt32)(int)oldRow["FlowchartOID"]);
      // The owning chart is taken as a subchart, and its chart ID is written into the item OID, so
      // locals of different charts get different OIDs.
      oldFcOID = oldFcOID.SetChartKind(FCKind.Subchart);

      var oid = new COID((UInt32)(int)oldRow[type + "OID"]);
      oid = oid.SetChartID(oldFcOID.ChartID );

      COID newOID = new COID(oid, FieldType.None); ;

      var diType = (DataItemType)((byte)(int)oldRow[type + "Type"]);

      newOID = newOID.SetRootType(diType);

      // Local arrays keep their element type in Info3, where ParseParams and ParseOutDataItemOID
      // read it later.
      if (diType == DataItemType.Array)
      {
        newOID = newOID.SetInfo3((byte)(int)oldRow[type + "ArrayType"]); // set array type for local arrays
      }

      string value;
      // Strings and floats take their initial value from DefaultStringValue, falling back to ""
      // and "0". Other types format DefaultValue, and DBNull formats as "".
      if ((int)oldRow[type + "Type"] == (int)DataItemType.String)
      {
        value = "";
        if ( !(oldRow[type + "DefaultStringValue"] == DBNull.Value))
          value = (string)oldRow[type + "DefaultStringValue"];
      }
      else if ((int)oldRow[type + "Type"] == (int)DataItemType.Float )
      {
        value = "0";
        if ( !(oldRow[type + "DefaultStringValue"] == DBNull.Value))
          value = (string)oldRow[type + "DefaultStringValue"];
      }
      else
      { 
        value = $"{oldRow[type + "DefaultValue"]}";
      }

      newRow.OID              = newOID.HexValue;
      newRow.FCOID            = oldFcOID.HexValue;
      newRow.LogicalIndex     = (Int32)oldRow[type + "Index"];
      newRow.DisplayOrder     = (Int32)oldRow[type + "Index"];
      newRow.Tagname          = (string)oldRow[type + "Tagname"];

      var typeOID             = new COID( ObjectType.DataTypeDef, (byte)(int)oldRow[type + "Type"], (byte)0, 0 );
      newRow.TypeOID          = typeOID.HexValue;

      newRow.InitialValue     = value;
      newRow.MaxStringLen     = (Int32)oldRow[type + "StringLength"];
      newRow.ReadOnly         = false;
      newRow.Retentive        = false;
      newRow.Description      = "";
      newRow.RTID             = "0";
      newRow.IOMapping        = "";

      newRow.ArrayRTID        = "";
      newRow.ArraySize        = "";
      newRow.ArrayType        = 0;

      newRow.PassBy           = 0;

      // The key is the chart-qualified old OID, the same key UpgradeLocalParamOID builds. A
      // repeated key throws.
      _paramLocalMap.Add( oid, newOID );
      return newOID;
    }

    /////////////////////////////////////////////////////////////////////
    // Flowchart files in Physical Project
    /////////////////////////////////////////////////////////////////////
    private void UpgradeFlowchartFiles()
    {

      _log.WriteLine("Update flowchart files", UpgradeLog.Indenting.In);

      var logicDir                 = Path.Combine(_projectDir, "Logic") + Path.DirectorySeparatorChar;

      // These are created before UpgradeSql runs. UpgradeFchBlockTable fills _sqlBlockMap, and the
      // two data source caches serve ConvertConnectString.
      _sqlBlockMap                 = new Dictionary<string, QueryInfo>();

      _dataSourceNameToIpAddress   = new Dictionary<string, string>();
      _dataSourceNameToInitialCatalog = new Dictionary<string, string>();

      // Copy block information
      var blockTableMap           = GetMap("fch.TableMap");

      var blockMap                = new Dictionary<long, string>();
      var fcFileNames             = new List<string>();
      // Every .fch in Logic starts in fcFileNames. Each chart in the Flowchart table removes its
      // own file name, and the files still listed at the end are renamed .unused.
      var fcFiles                  = Directory.GetFiles(logicDir, "*.fch");

      foreach (var s in fcFiles)
        fcFileNames.Add(Path.GetFileName(s));

      Stats.FlowchartCount       = LantalorDS.Flowchart.Count();

      foreach (LantalorDataSet.FlowchartRow fc in LantalorDS.Flowchart)
      {
        _flowchartName = fc.Name;

        _log.WriteLine("Updating flowchart " + fc.FileName, UpgradeLog.Indenting.In);
        blockMap.Clear();
        string fcFilePath         = logicDir + fc.FileName;
        if (fcFilePath.Contains( ".vsd" ))
        fcFilePath                = fcFilePath.Replace( ".vsd", ".fch" );

        // The name is removed before the read, so a file that fails to load is neither converted
        // nor renamed .unused.
        fcFileNames.Remove( Path.GetFileName( fcFilePath ));

        var oldDS                 = new OldFlowchartDS();
        try
        {
          // IgnoreSchema reads only the elements that match the OldFlowchartDS tables.
          oldDS.ReadXml(fcFilePath, XmlReadMode.IgnoreSchema);
        }
        catch (Exception ex)
        {
          Debug.WriteLine("Error converting FC " + fcFilePath);
          Debug.WriteLine(ex.Message ?? "");
          _log.WriteLine("Error converting FC " + fcFilePath, UpgradeLog.Indenting.None);
          _log.WriteLine(ex.Message ?? "", UpgradeLog.Indenting.None);
          _log.Outdent();
          // The failed chart's file stays as it was, and the loop moves on to the next chart.
          continue;
        }



        if (File.Exists(fcFilePath + "bak")) File.Delete(fcFilePath + "bak");
        // The old file is kept with "bak" appended, so Main.fch becomes Main.fchbak. The new file
        // starts as a copy of the empty flowchart template.
        File.Move(fcFilePath, fcFilePath + "bak");

        var chartOID              = new COID(fc.OID, COID.OIDType.DALSALIA);
        var newFcDS               = new FlowchartDS();
        File.Copy(App.SupportDir + Project_Resources.File_EmptyFlowchart, fcFilePath);
        newFcDS.ReadXml(fcFilePath, XmlReadMode.IgnoreSchema);
        // The template's rows are removed so that the copied rows are the only ones. Constraints
        // stay off until every table is filled, because connection rows point at block rows from
        // another table.
        newFcDS.Block.Rows.Clear();
        newFcDS.Flowchart.Rows.Clear();
        newFcDS.EnforceConstraints= false;
        // A block with no Block_ID in the 8.x file gets "", which the AuxBlockOID pass skips.
        newFcDS.Block.Columns["AuxBlockOID"].DefaultValue = "";

        // In this map the key is the new table name and the value the old one. Block must be
        // handled before Connection, because Connection rows resolve block IDs through blockMap.
        foreach (var block in blockTableMap )
        {
          var newTableName          = block.Key;

          var newTable              = newFcDS.Tables[newTableName];
          Debug.Assert(newTable != null, "UpgradeFchFlowchartFiles newTable is null");

          var oldTableName          = block.Value;
          var oldTable              = oldDS.Tables[oldTableName];
          Debug.Assert(oldTable != null, "UpgradeFchFlowchartFiles oldTable is null");

          var fieldMap              = GetMap("fch." + newTableName);
          CopyTable(oldTable, newTable, fieldMap);

          switch (newTableName)
          {
          case "Point":
            break;
          case "Flowchart":
            UpgradeFchFlowchartTable(chartOID, newFcDS, fc, oldTable);
            break;
          case "Block":
            UpgradeFchBlockTable(chartOID, newFcDS,fc, oldTable, newTable, blockMap);
            break;
          // Connector and note rows take the chart's new OID.
          case "Connector":
            for (var idx = 0; idx < newTable.Rows.Count; idx++)
              newTable.Rows[idx]["FlowchartOID"] = fc.OID;
            break;
          case "Notes": // Not a routed arrow from 'shape' in visio
            for (var idx = 0; idx < newTable.Rows.Count; idx++)
              newTable.Rows[idx]["FlowchartOID"] = fc.OID;
            break;
          case "Connection": // Arrows between shapes in visio
            for (var idx = 0; idx < newTable.Rows.Count; idx++)
            {
              // Old block IDs are replaced with new block OIDs. An ID missing from blockMap
              // throws.
              string srcOID = blockMap[(long)oldTable.Rows[idx]["Block_ID"]];
              newTable.Rows[idx]["SourceBlockOID"] = srcOID;
              string dstOID = blockMap[(long)oldTable.Rows[idx]["Connection_Block_ID"]];
              newTable.Rows[idx]["DestBlockOID"] = dstOID;
            }
            break;
          default:
            App.DebugAssert(false, "");
            break;
          }
        }

        // Throws if any copied row breaks a constraint, and the exception is not caught here.
        newFcDS.EnforceConstraints = true;
        newFcDS.WriteXml(fcFilePath);
        // Commits the date edits that UpgradeFchFlowchartTable made to the chart's project row.
        LantalorDS.AcceptChanges();
        oldDS.Dispose();
        newFcDS.Dispose();
        _log.Outdent();
      }

      Stats.UnusedFCFiles         = fcFileNames.Count;
      // Some users have cleaned up their project, such that they have fch files in the directory
      // that are no longer in use. This causes a problem because the project load assumes every fch
      // in the directory is in use (for logic generation purposes). So any unused fchs need to be
      // renamed before they get stuck into a project.

      if ( fcFileNames.Count > 0 )
      {
        _log.WriteLine($@"{fcFileNames.Count} flowchart files found that are not included in project", UpgradeLog.Indenting.None );
        _log.WriteLine("Renamed to xxx.fch.unused", UpgradeLog.Indenting.In);
        foreach (string s in fcFileNames)
        {
          _log.WriteLine(s, UpgradeLog.Indenting.None );
          // File.Move throws if a .unused file with that name already exists.
          File.Move(logicDir + s, logicDir + s + ".unused");
        }
        _log.Outdent();
      }

      _log.Outdent();
    }


    private static void UpgradeFchFlowchartTable(COID fcOID, FlowchartDS newFcDS, LantalorDataSet.FlowchartRow lantalorFlowchartRow, DataTable oldTable)
    {
      // Uses row 0 of both tables. CopyTable copied the new row from the old one just before this
      // call, and the three dates replace the placeholders set in UpgradeSchemaSpecificData.
      newFcDS.Flowchart[0].Schema = (UInt16)DAL.CurrentFlowchartSchema;
      newFcDS.Flowchart[0].OID    = fcOID.HexValue;
      lantalorFlowchartRow.CreateDate  = (DateTime) oldTable.Rows[0]["Create_Date"];
      lantalorFlowchartRow.ModifyDate  = (DateTime) oldTable.Rows[0]["Last_Edit_Date"];
      lantalorFlowchartRow.BuildDate   = (DateTime) oldTable.Rows[0]["Last_Compile_Date"];
    }

    // NextBlockIndex updated here
    private void UpgradeFchBlockTable(COID chartOID, FlowchartDS newFcDS, LantalorDataSet.FlowchartRow lantalorFlowchartRow, 
                                       DataTable oldTable, DataTable newTable, 
                                       Dictionary<long, string> blockMap)
    {
      blockMap.Clear();
      UInt32 maxBlockID                 = 0;
      int i                             = 0;
      // New and old block rows are paired by index. This holds because CopyTable appends one new
      // block row for each old row, in order.
      for (; i < newTable.Rows.Count; i++)
      {
        DataRow newBlockRow;
        DataRow oldBlockRow;

        {
          var row1                      = newTable.Rows[i];
          var row2                      = oldTable.Rows[i];
          Debug.Assert(row1 != null);
          Debug.Assert(row2 != null);
          newBlockRow                   = row1;
          oldBlockRow                   = row2;
        }

        // Kept in a field so that UpgradeEmbeddedStrings can name the block in its log line.
        _blockNumber                    = (Int32)newBlockRow["Number"];
        COID blockOID                   = new COID((string)newBlockRow["OID"] , COID.OIDType.DALSALIA);

        // The 8x projects' oid's for block is incomplete. It did not need a peer reference.
        var blockType                   = (BlockType) (Int32)newBlockRow["BlockTypeID"];
        // The block type and the chart ID are written into the block OID, so every block OID in
        // the file carries its chart.
        blockOID                        = blockOID.SetBlockType(blockType);

        blockOID                        = blockOID.SetChartID(chartOID.ChartID);
        newBlockRow["OID"]              = blockOID.HexValue;

        // Set block flowchart
        newBlockRow["FlowchartOID"]     = lantalorFlowchartRow.OID;
        // Extract sql data from misc_store column
        if(blockType == BlockType.SQL)
        {
          // Misc_Store holds the SQL block's settings, and its return OIDs are parsed in the old
          // OID text form.
          var sqlStore                  = new SqlMiscStore((string)oldBlockRow["Misc_Store"]);
          var flagOID                   = new COID(sqlStore.RetFlagOID, COID.OIDType.LantaLor8x);
          var numOID                    = new COID(sqlStore.RetNumberOID, COID.OIDType.LantaLor8x);
          var stringOID                 = new COID(sqlStore.RetStringOID, COID.OIDType.LantaLor8x);

          var queryInfo                 = new QueryInfo(chartOID, blockOID,
                                                        flagOID,   numOID,   stringOID,
                                                        sqlStore);
          queryInfo.GUID                = (string)oldBlockRow["GUID"];
          // A repeated GUID is logged and ignored, so only the first block with that GUID gets
          // AuxInfo from AddAuxInfoToSqlBlocks.
          if (_sqlBlockMap.ContainsKey(queryInfo.GUID))
          {
            _log.WriteLine($"SQL GUID = {queryInfo.GUID} Duplicate GUID Blk:{blockOID.HexValue}", UpgradeLog.Indenting.None);
          }
          else
          {
            _log.WriteLine("SQL GUID = " + queryInfo.GUID, UpgradeLog.Indenting.None);
            _sqlBlockMap.Add((string) oldBlockRow["GUID"], queryInfo);
          }
        }

        // Attempt to update 7x flowchart expression into 8x flowchart expression
        string oldExpression            = (string)newBlockRow["Expression"];

        var expressionString            = UpgradeBlockExpression(oldExpression, chartOID, blockOID);
        newBlockRow["Expression"]       = expressionString;

        // blockMap is keyed by old block ID, and Add throws on a repeated ID. It feeds the
        // AuxBlockOID pass below and the Connection rows.
        blockMap.Add((long)oldBlockRow["ID"], blockOID.HexValue);
        maxBlockID                      = Math.Max(maxBlockID, (uint)blockOID.Index);

      }

      // Example: block indexes 3, 7 and 5 give NextBlockIndex 8. With no blocks it is 1.
      newFcDS.Flowchart[0].NextBlockIndex = maxBlockID + 1;

      // Update AuxBlockOID of each block according to blockmap
      for (int j = 0; j < newTable.Rows.Count; ++j)
      {
        // aux:block_oid = old:block_id = new:ID | new:block_oid
        string auxBlockOID            = (string)newTable.Rows[j]["AuxBlockOID"];
        // AuxBlockOID holds the old Block_ID copied by CopyTable. A blank or non-hex value is left
        // as it is. A hex value is replaced by that block's new OID, and the lookup throws if
        // blockMap lacks it.
        if (auxBlockOID == "")
          continue;

        if (!long.TryParse(auxBlockOID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long key))
          continue;

        newTable.Rows[j]["AuxBlockOID"] = blockMap[key];
      }
    }

    // This function makes the proper changes for each block
    private string UpgradeBlockExpression(string oldExpression, COID fcOID, COID blockOID)
    {
      // note: most active comm blocks don't have expressions in the fch. These may be generated when
      // the flowchart expressions are updated. So check for this case.
      if (oldExpression.Trim() == "" )
      {
        // A blank SQL expression still goes through the conversion below. A blank Wait becomes
        // "Wait(0)", and any other blank expression is returned as "".
        switch(blockOID.BlockType)
        {
          case BlockType.SQL: break;
          case BlockType.Wait: return "Wait(0)";
        default: return "";
        }
      }

      // String literals are turned into the |~...~| form first, so the type-specific passes can
      // step over them.
      var retExpression               = UpgradeEmbeddedStrings(oldExpression, blockOID.BlockType);
      switch(blockOID.BlockType) 
      {
      case BlockType.Call:
        retExpression = UpgradeCallExpression(retExpression, fcOID, blockOID);
        break;
      case BlockType.COM:
        retExpression = UpgradeComExpression(retExpression, fcOID);
        break;
      case BlockType.Control:
        retExpression = UpgradeControlExpression(retExpression , fcOID);
        break;
      case BlockType.DoLoop:
        retExpression  = UpgradeDoLoopExpression(retExpression, fcOID);
        break;
      case BlockType.Move:
        retExpression = UpgradeMoveExpression(retExpression , fcOID);
        break;
      case BlockType.Motion:
        retExpression = UpgradeMotionExpression(retExpression , fcOID);
        break;
      case BlockType.PID:
        retExpression = UpgradePIDExpression(retExpression , fcOID);
        break;
      case BlockType.SQL:
        // A "$0" argument between commas becomes the empty string literal "|~~|".
        retExpression = retExpression.Replace(",$0,", ",|~~|,");
        break;
      case BlockType.Message:
        retExpression = UpgradeExpression(retExpression , fcOID);
        retExpression = retExpression.Replace(",$0,", ",|~~|,");
        break;
      default:
        retExpression = UpgradeExpression(retExpression , fcOID);
        break;
      }
      return retExpression;
    }

    private string UpgradeEmbeddedStrings(string csExpression, BlockType blkType)
    {
      // Allowing these escape sequences in string literals will allow them to be parsed easier
      if (csExpression.Contains("|~") || csExpression.Contains("~|"))
      {
        if (!_stringWarningShown)
        {
          MessageBox.Show("|~ and ~| are reserved character sequences. They have been replaced with |`~ and ~`|", "DALSALIA Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
          _stringWarningShown           = true;
        }

        _log.WriteLine($"flowchart {_flowchartName}, block {_blockNumber}: |~ or ~| replaced with |`~ or ~`|",UpgradeLog.Indenting.None);

        // Example: "A|~B" becomes "A|`~B".
        csExpression                    = csExpression.Replace("|~", "|`~");
        csExpression                    = csExpression.Replace("~|", "~`|");
      }

      // Non-breaking spaces are 0xA0 in unicode. Replace with plain old space.
      csExpression                      = csExpression.Replace('\u00A0',' '); 

      switch (blkType)
      {
      // Embedded String quotes are delimited with ""  e.g.  Copy("" Main Hydraulics "",$Copy"abcdefghij",Ssize($Copy"abcdefghij"))
      case BlockType.Print:
      case BlockType.Calc:
      case BlockType.PID:
      case BlockType.SQL:
        var sb                          = new StringBuilder();
        int i                           = 0;
        csExpression                    = csExpression.Replace($"\\\"\"", "\"");  // e.g. Copy("Single \"quoted\" string",$Copy"abc",6)
                                                                                  // --accomodate bad text->string transform
        int j;
        // Each "" pair is a delimiter, and pairs are read alternately as opening and closing, so
        // Calc(""abc"",1) becomes Calc(|~abc~|,1). An opening pair with no closing pair makes
        // IndexOf return -1, and Substring then throws.
        while((j=csExpression.IndexOf( "\"\"",i)) >=0)
        {
          App.DebugAssert((j >= 0), "");
          // Find matching pair of "" characters. The first "" mark of the pair is j.
          sb.Append(csExpression.Substring(i, j-i));  // original RTE
          sb.Append("|~");              // new LANTALOR

          j                            += 2;  // Skip over the DblQuote pair
          var k                         = csExpression.IndexOf("\"\"", j);
          App.DebugAssert((k >= 0), "");  // expecting matching closing ""

          var n                         = k - j;
          sb.Append(csExpression.Substring(j, n)); // string without the double quotes
          sb.Append("~|");              // new LANTALOR

          i                             = k + 2;
        }
        sb.Append(csExpression.Substring(i));   // Trailing portion of the input string

        return sb.ToString();

      // $S"" with no space is a null string
      case BlockType.Move:
      case BlockType.Message:
        // Example: Move($S""ab""$S,$X) becomes Move(|~ab~|,$X). Any remaining "" pair collapses to
        // a single quote.
        csExpression                    = csExpression.Replace("$S\"\"", "|~");  // for MoveTo/From
        csExpression                    = csExpression.Replace("\"\"$S", "~|");
        csExpression                    = csExpression.Replace("\"\"", "\"");
        return csExpression;

        // "" elsewhere is an empty string
        // "X""Y" Hmi trigger has an embedded pair of "" characters
      case BlockType.Motion:
        // Pairs alternate between |~ and ~|, so ""X"" becomes |~X~|. An odd number of pairs makes
        // the second IndexOf return -1, and Remove then throws.
        while (csExpression.Contains("\"\""))
        {
          var m                         = csExpression.IndexOf("\"\"");
          csExpression                  = csExpression.Remove(m, 2).Insert(m, "|~");
          App.DebugAssert( csExpression.Contains("\"\""), "");
          m                             = csExpression.IndexOf("\"\"");
          csExpression                  = csExpression.Remove(m, 2).Insert(m, "~|");
        }
        break;
    }
    // Other block types get only the reserved-sequence and space changes made above.
    return csExpression;
  }

    // This one splits a block expression into it's separate arguments
    // 8x project parameters that are strings are changed to use
    // the new string format "|~..~|"
    private List<string> SplitExpression(string csExpression)
    {
      var segments                    = new List<string>();
      int i                           = 0;
      int j                           = 0;

      while (j < csExpression.Length)
      {
        // Text from |~ to the matching ~| is skipped whole, so commas inside strings do not split:
        // "$A,|~a,b~|,3" gives "$A", "|~a,b~|" and "3". A literal with no closing ~| runs j past
        // the end, and Substring throws.
        if (csExpression.Substring(j).StartsWith("|~"))
        {
          while (!csExpression.Substring(j).StartsWith("~|"))
          {
            j++;
          }
          j                          += 2;
        }
        else if (csExpression[j] == ',')
        {
          segments.Add(csExpression.Substring(i, j - i));
          j++;
          i                           = j;
        }
        else
          j++;
      }

      // The last segment is always added, so an empty input yields one empty segment.
      segments.Add(csExpression.Substring(i, csExpression.Length - i));
      return segments;
    }

    private string UpgradeExpression(string csExpression, COID fcOID)
    {
      var sb                       = new StringBuilder();

      int i                        = 0;
      while (i < csExpression.Length)
      {
        var ch                     = csExpression[i++];
        COID oid;

        switch( ch )
        {
        // Separate out text strings
        case '|':
          {
            // A |~...~| literal is copied unchanged, delimiters included.
            if (csExpression[i] == '~')
            {
              int start            = i - 1;
              var end              = csExpression.IndexOf("~|", start + 2) + 2;
              sb.Append(csExpression.Substring(start, end - start));
              i                    = end;
            }
            break;
          }

        case '$':
          {
            // The hex digits after '$' are replaced by the upgraded OID. When no item is found,
            // the reference is left out of the output and logged.
            oid                    = UpgradeExpressionOID(csExpression, ref i, fcOID);
            if (oid == null)
              _log.WriteLine($"***** Missing DataItem referenced in {fcOID}.", UpgradeLog.Indenting.None);
            else
              sb.Append("$" + oid.HexValue);
          }
          break;

        default:
          sb.Append(ch);
          break;

        }
      }

      var retString                 = RemoveExtraSpaces(sb.ToString());
      return retString;
    }

    private string UpgradeCallExpression(string csExpression, COID callingChartOID, COID blockOID)
    {
      var sb                          = new StringBuilder();

      // Test if there is a SN
      int i                           = 0;
      int sNbrIdx                     = -1;
      // An optional leading "$<oid>=" names the item that receives the call's serial number. Its
      // start is saved here and resolved later against the calling chart's locals and parameters,
      // and the result is inserted at the front of the output.
      if (csExpression[i] == '$')

      {
        // serial# is optional for 'Call' blocks.
        i++;                            // skip '$'
        sNbrIdx                       = i;
        UpgradeObjectID(csExpression, ref i);  // skip over dataitem reference
        App.DebugAssert(csExpression[i] == '=', "");
        i++;                            // skip '='
      }
      App.DebugAssert(csExpression.IndexOf("Call ") == i, "");
      sb.Append("Call ");
      i                              += 5;
      App.DebugAssert(csExpression[i] == '$', "");
      i++;                            // Skip '$'

      // Here we have the first data item reference, which should be the subchart name.
      var newCalledChartOID          = UpgradeObjectID(csExpression, ref i);  // Base+Subchart
      // Only logged; the call expression is still rebuilt.
      if (!_subchartMap.ContainsKey(newCalledChartOID) && newCalledChartOID.ChartKind != FCKind.CommChart)
      {
        var msg = "Subchart 0x" + newCalledChartOID.HexValue + " does not exist. Call expression deleted.";
        _log.WriteLine("***** " + msg, UpgradeLog.Indenting.None);
      }
      // Communication charts get their chart ID raised by 0x8000, as in
      // UpgradeFlowchartCallsTable.
      if(newCalledChartOID.ChartKind == FCKind.Subchart)
        newCalledChartOID            = newCalledChartOID.SetChartKind(FCKind.Subchart);
      else if (newCalledChartOID.ChartKind == FCKind.CommChart )
        newCalledChartOID            = newCalledChartOID.SetChartID(newCalledChartOID.ChartID + 0x8000);

      // Here is where the return SN is handled
      if (sNbrIdx >= 0)
      {
        var sNbrOID                 = UpgradeLocalParamOID(csExpression, ref sNbrIdx, callingChartOID);
        if(sNbrOID.BaseType == DataItemType.Local || sNbrOID.BaseType == DataItemType.Param)
          sNbrOID                    = sNbrOID.SetChartID(callingChartOID.ChartID);
        sb.Insert(0, "$" + sNbrOID.HexValue + "=");
      }

      sb.Append("$" + newCalledChartOID.HexValue);

      App.DebugAssert(csExpression[i] == '(', "");
      i++;  // skip '('
      sb.Append('(');

      // A chart ID whose high byte is 0x0B, such as 0x0B03, marks a call to an SQL query. Its
      // parameters are copied instead of being matched to subchart parameters.
      bool isSqlQuery = (newCalledChartOID.ChartID & 0xFF00) == 0x0B00;

      string csArguments;
      if (isSqlQuery)
      {
        csArguments = ParseSqlBlockParams(csExpression, ref i, callingChartOID);
      }
      else
      {
        var success               = ParseParams(csExpression, ref i, newCalledChartOID, callingChartOID, out csArguments);
        if (!success)
          return "";
      }
      sb.Append(csArguments);


      App.DebugAssert(csExpression[i] == ')', "");
      sb.Append(')');

      return sb.ToString();
    }

    // Format of Com init values changed. Supplemental info always now
    // in key.
    private string UpgradeComExpression(string csExpression, COID fcOID)
    {
      csExpression                = UpgradeExpression(csExpression, fcOID);  // Upgrade DataItem oids
      string retVal               = csExpression;
      // Splitting on '(', ')' and ',' puts the keyword at [0] and the arguments from [1] onward,
      // so no argument may contain those characters.
      string[] csParams           = csExpression.Split(new char[] { '(', ')', ',' });
      switch(csParams[0])
      {
      case "COMRead":
        // COMRead keeps arguments 1, 2, 4, 5, 6 and 9. The bit flag is argument 8 when argument 3
        // is "1", otherwise argument 7.
        string bFlag = csParams[3] == "1" ? csParams[8] : csParams[7];
        csExpression = csParams[0] + "(" + csParams[1] + "," + csParams[2] + "," + bFlag + "," + csParams[4] + "," +
                       csParams[5] + "," + csParams[6] + "," + csParams[9] + ")";
        break;
      // COMWrite uses argument 4 as the bit flag unless it is "0", in which case argument 3 is
      // used. Argument 5 is an options byte: bit 0 gives silence and bit 1 gives synch, so 3 gives
      // "1","1" and 2 gives "0","1".
      case "COMWrite":
        // Bit flag optional for writes
        var bbFlag = csParams[4] == "0" ? csParams[3] : csParams[4];
        byte options = byte.Parse(csParams[5]);
        string silence = ((options & 0x01) == 1) ? "1" : "0";
        string synch = ((options & 0x02) == 2) ? "1" : "0";
        csExpression = csParams[0] + "(" + csParams[1] + "," + csParams[2] + "," + bbFlag + "," + silence + "," + 
                       synch + "," + csParams[6]
                       + ")";
        break;
      case "COMControl":
        // No change
        break;
      }
      return csExpression;
    }

    private string UpgradeControlExpression(string csExpression, COID fcOID)
    {
      var sb                          = new StringBuilder();

      int i                           = 0;
      while (i < csExpression.Length)
      {
        // Computed before each character is read. It is true when "Reset" appears anywhere from
        // this position on, and it later picks the timer field.
        var boolean                   = csExpression.Substring(i).Contains( "Reset" );

        var ch                        = csExpression[i++];

        switch (ch)
        {
        case '$':
          {
            // A '$' followed directly by '~' starts a run that is copied unchanged up to and
            // including the next "~|".
            if (csExpression[i] == '~')
            {
              int j                   = csExpression.IndexOf("~|", i);
              sb.Append(csExpression.Substring(i - 1, j + 3 - i));
              i                       = j + 2;
              continue;
            }
              var oldOID              = UpgradeExpressionOID(csExpression, ref i, fcOID);
              // Non-DataItem OIDs, such as flowcharts and blocks, are written as upgraded without
              // any further lookup.
              if (oldOID.ObjType != ObjectType.DataItem)
              {
                sb.Append("$" + oldOID.HexValue);
                continue;
              }
              switch (oldOID.BaseType)
              {
              // Locals are looked up again among DV_DataItem rows with the same base type, chart
              // ID and index. A timer local then selects AxisReset when "Reset" follows, otherwise
              // AxisEnableFlags.
              case DataItemType.Local:
                COID dataOID        = null;
                foreach (LantalorDataSet.DV_DataItemRow row in LantalorDS.DV_DataItem)
                {
                  dataOID           = new COID(row.OID, COID.OIDType.DALSALIA);
                  if (dataOID.BaseType == oldOID.BaseType && dataOID.ChartID == fcOID.ChartID && dataOID.Index == oldOID.Index)
                  {
                    break;
                  }
                  dataOID           = null;
                }

                App.DebugAssert(dataOID != null, "");

                // A timer local selects the AxisReset or AxisEnableFlags field.
                if (oldOID.RootType == DataItemType.Timer)
                {
                  var axisFieldOID = boolean ? FieldType.AxisReset : FieldType.AxisEnableFlags;
                  dataOID         = dataOID.SetField(axisFieldOID);
                }
                oldOID            = dataOID;
                break;
              case DataItemType.Param:
                COID dataOID1     = null;
                foreach (LantalorDataSet.DV_DataItemRow row in LantalorDS.DV_DataItem)
                {
                  dataOID1          = new COID(row.OID, COID.OIDType.DALSALIA);
                  if (dataOID1.BaseType == oldOID.BaseType && dataOID1.ChartID == fcOID.ChartID && dataOID1.Index == oldOID.Index)
                  {
                    break;
                  }
                  dataOID1          = null;
                }

                App.DebugAssert(dataOID1 != null, "");

                oldOID            = dataOID1;
                break;

              default:
                if (_fieldOIDMap.ContainsKey(oldOID))
                {
                  oldOID = _fieldOIDMap[oldOID];
                  // Only field oid's are in table. Don't try to remap other items!
                }
                break;
            }
            sb.Append("$" + oldOID.HexValue);
            continue;
          }
        default:
          sb.Append(ch);
          break;
        }
      }

      // Final cleanup
      var ret = RemoveExtraSpaces(sb.ToString());
      return ret;
    }

    // 'Do Until()' in 7x project is replaced by 'DoUntil({serial#})' in 8x project
    // If no serial# is found, 10 is used.
    private string UpgradeDoLoopExpression(string csExpression, COID fcOID)
    {
      var args              = App.SplitExpressionString(csExpression);
      // Only the serial count survives. With 4 arguments it is read from [2] and with 6 from [4];
      // any other shape or a non-numeric value gives 10. Example: a 4-argument DoUntil with "25"
      // at [2] becomes "DoUntil(25)".
      bool isNewFormat      = (args.Count == 4 || args.Count == 6) && args[0] == "DoUntil";
      var serial            = (UInt32) 10;

      if (isNewFormat)
      {
        var i = args.Count == 4 ? 2 : 4;
        if (!UInt32.TryParse(args[i], out serial))
          serial            = 10;
      }

      return $"DoUntil({serial})";
    }

    // Sprawling and ungainly function correcting to a bunch of changes
    private string UpgradeMoveExpression(string csExpression, COID fcOID)
    {
      csExpression                      = UpgradeExpression(csExpression, fcOID);

      csExpression                      = RemoveExtraSpaces(csExpression);

      int parenIdx                      = csExpression.IndexOf('(');
      // The arguments are taken between the first '(' and the last character, which is expected to
      // be ')'.
      var csFields                      = SplitExpression(csExpression.Substring(parenIdx + 1, csExpression.Length - parenIdx - 2));

      // Inject base types into oids for scalar data items
      for( int i = 0; i < csFields.Count; i++ )
      {
        if( !csFields[i].StartsWith( "$" ))
          continue;

        // An argument shorter than '$' plus 16 hex digits is not a full OID and is left alone.
        // Anything after the 16 digits, such as an index or member suffix, is kept as trailer.
        if( csFields[i].Length < 17 )
          continue;   // It's just an empty string

        COID csOID                = new COID( csFields[i].Substring( 1, 16 ), COID.OIDType.DALSALIA );
        var trailer               = csFields[i].Substring(17);

        // Counter and Float references have Info3 cleared.
        if( csOID.RootType == DataItemType.Counter || csOID.RootType == DataItemType.Float )
          csOID                   = csOID.SetInfo3( 0 );

        csFields[i]               = "$" + csOID.HexValue + trailer;
      }

      // Shift and Rotate return the text as upgraded above, so the edits to csFields apply only to
      // the rebuilt Move forms.
      switch (csExpression.Substring(0, parenIdx))
      {
      case "Move":
        return CleanUpOneToOneMove(csExpression, csFields, parenIdx);
      case "MovemanyTo":
        return CleanUpOneToManyMove(csExpression, csFields, parenIdx);
      case "MovemanyFrom":
        return CleanUpManyToOneMove(csExpression, csFields, parenIdx);
      case "Movemany":
        return CleanUpManyToManyMove(csExpression, csFields, parenIdx);
      case "Shift":
        return csExpression;
      case "Rotate":
        return csExpression;
      default:
        App.DebugAssert(false, "Unknown Move keyword");
        return csExpression;
      }
    }

    private string UpgradeMotionExpression(string csExpression, COID fcOID )
    {

      csExpression                    = UpgradeExpression( csExpression, fcOID);

      csExpression                    = RemoveExtraSpaces(csExpression);

      int parenIdx                    = csExpression.IndexOf('(');

      var sb                          = new StringBuilder();
      sb.Append( csExpression.Substring( 0, parenIdx + 1 ));

      var csFields                    = SplitExpression(csExpression.Substring(parenIdx + 1, csExpression.Length - parenIdx - 2));

      for (int i = 0; i < csFields.Count; i++)
      {
        uint dummy;
        // Data item references and arguments containing a '.' are copied. Unsigned numbers are
        // rewritten as signed, so "007" becomes "7" and "4294967295" becomes "-1".
        if (csFields[i].StartsWith("$") || csFields[i].Contains( '.' ))
        {
          sb.Append( csFields[i] );
        }
        else if (UInt32.TryParse(csFields[i],out dummy))
        {
          sb.Append($"{(int) dummy}");
        }
        else
        {
          // The argument is not a number. It must be an enum name; it is copied as it is.
          sb.Append(csFields[i]);
        }

        if (i < csFields.Count - 1)
          sb.Append(',');
      }

      sb.Append(')');

      return sb.ToString();
    }

    private string UpgradePIDExpression(string csExpression, COID fcOID )
    {
      csExpression                    = UpgradeExpression( csExpression, fcOID);

      StringBuilder fixedExpression   = new StringBuilder( csExpression );
      // Each enum name becomes its position number. Replace works on the whole text, so a name is
      // replaced wherever it appears.
      fixedExpression                 = fixedExpression.Replace( "Direct", "0" );            // 1st Enum
      fixedExpression                 = fixedExpression.Replace( "Reverse", "1" );
      fixedExpression                 = fixedExpression.Replace( "Velocity", "0" );          // 2nd Enum
      fixedExpression                 = fixedExpression.Replace( "Position", "1" );
      fixedExpression                 = fixedExpression.Replace( "TrackProcessVariable", "0" );  // 3rd Enum
      fixedExpression                 = fixedExpression.Replace( "HoldCurrentValue", "1" );
      fixedExpression                 = fixedExpression.Replace( "BasedOnError", "0" );      // 4th Enum
      fixedExpression                 = fixedExpression.Replace( "BasedOnProcessVariable", "1" );
      fixedExpression                 = fixedExpression.Replace( "ErrorDeadBand", "2" );     // 5th Enum
      fixedExpression                 = fixedExpression.Replace( "ErrorSquared", "3" );
      fixedExpression                 = fixedExpression.Replace( "BasedOnError", "0" );       // 6th Enum
      fixedExpression                 = fixedExpression.Replace( "BasedOnProcessVariable", "1" );

      return fixedExpression.ToString();
    }

    // After elemninatiing the 'to' and 'from' parts a 1-to-1 move is indistinguishable from a
    // shift list, or rotatelist.
    private static string CleanUpOneToOneMove(string csExpression, List<string> fields, int parenIdx)
    {
      // 0 == 1
      return "MoveOneToOne(" + fields[0] + "," + fields[1] + ")";
    }

    /// <summary>
    /// The arguments are source, first target and last target. Equal targets collapse to a
    /// one-to-one move.
    /// </summary>
    private static string CleanUpOneToManyMove(string csExpression, List<string> fields, int parenIdx)
    {
      if (fields[1] == fields[2])
        return "MoveOneToOne(" + fields[0] + "," + fields[1] + ")";

      return "MoveOneToMany(" + fields[0] + "," + fields[1] + "," + fields[2] + ")";
    }
    /// <summary>
    /// The arguments are first source, last source and target. Equal sources collapse to a
    /// one-to-one move.
    /// </summary>
    private static string CleanUpManyToOneMove(string csExpression, List<string> fields, int parenIdx)
    {
      if (fields[0] == fields[1])
        return "MoveOneToOne(" + fields[0] + "," + fields[2] + ")";

      return "MoveManyToOne(" + fields[0] + "," + fields[1] + "," + fields[2] + ")";
    }
    /// <summary>
    /// The arguments are two ranges: first source, last source, first target, last target. A range
    /// whose ends match is treated as a single item, so Movemany($A,$A,$B,$C) gives
    /// MoveOneToMany($A,$B,$C).
    /// </summary>
    private static string CleanUpManyToManyMove(string csExpression, List<string> fields, int parenIdx)
    {
      if (fields[0] == fields[1] && fields[2] == fields[3])
        return "MoveOneToOne(" + fields[0] + "," + fields[2] + ")";

      if (fields[0] == fields[1])
        return "MoveOneToMany(" + fields[0] + "," + fields[2] + "," + fields[3] + ")";

      if (fields[2] == fields[3])
        return "MoveManyToOne(" + fields[0] + "," + fields[1] + "," + fields[2] + ")";

      return "MoveManyToMany(" + fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ")";
    }

    /// <summary>
    /// Consumes consecutive "Param($formal,actual)" groups starting at index, and leaves index on
    /// the first character after them, normally the call's ')'. The formal is resolved against the
    /// called chart's parameters and the actual against the calling chart.
    /// </summary>
    private bool ParseParams(string csExpression, ref int index, COID calledChartOID, COID callingChartOID, out string csParam)
    {
      csParam                     = "";
      var sb                      = new StringBuilder();

      int paramCount              = 0;
      while(csExpression.Substring(index).IndexOf("Param(") == 0)
      {
        paramCount++;
        index += 6;
        App.DebugAssert(csExpression[index] == '$', "");
        index += 1;
        var csProcVariationOID   = UpgradeLocalParamOID(csExpression, ref index, calledChartOID);

        // A parameter that is not defined for the called subchart is dropped from the expression.
        if (csProcVariationOID == null)
        {
          var msg = $"Param {paramCount} is not defined for subchart 0x{calledChartOID.HexValue}";
          _log.WriteLine($"***** {msg}", UpgradeLog.Indenting.None); // This is a serious problem.

          _log.WriteLine($"***** Parameter will be ignored.", UpgradeLog.Indenting.None);

          // skip intermediate values in call
          while (csExpression[index] != ')') index++; // skip over prior values

          // If the dropped parameter was the last one, the comma already written before it is
          // removed, so "Param(a),Param(bad)" keeps "Param(a)".
          index++;
          // If there is a comma in csExpression[index], skip it. If it is not there, remove the one in the end of sb
          if (csExpression[index] == ',')
            index++; // if a comma follows skip it, other removed the extra comma prior to the ignored parameter
          else if (sb.Length > 0 && sb[sb.Length - 1] == ',')
            sb.Length -= 1;

          continue;
        }

        // Build data for param block of 8x project
        sb.Append("Param(");

        // A local array used as formal parameter is rewritten as an ArrayParam whose root type is
        // the element type stored in Info3.
        if ( csProcVariationOID.RootType == DataItemType.Array )
        {
          csProcVariationOID      = csProcVariationOID.SetBaseType( DataItemType.ArrayParam );
          csProcVariationOID      = csProcVariationOID.SetRootType( (DataItemType)(int)csProcVariationOID.Info3 );
          csProcVariationOID      = csProcVariationOID.SetInfo3( 0 );
        }

        sb.Append("$" + csProcVariationOID.HexValue);
        App.DebugAssert(csExpression[index] == ',', "");
        index                    += 1;
        sb.Append(',');

        // The passed parameter is either a data item reference like
        //   1)      "$0E657C440000D87B"
        // or a constant like
        //   2)      "'t'"    for a character constant or "0" for integer constant
        if (csExpression[index] == '$')
        {
          sb.Append(ParseOutDataItemOID(csExpression, ref index, callingChartOID));
        }
        else
        {
          sb.Append(ParseOutConstant(csExpression, ref index));
        }

        App.DebugAssert(csExpression[index] == ')', "");
        index                    += 1;
        sb.Append(')');
        if (csExpression[index] == ',')
        {
          index                  += 1;
          sb.Append(',');
        }
      }
      csParam                     = sb.ToString();
      return true;
    }

    // Sql query parameters are copied as they are, only data item references inside
    // the Param(,) statements are upgraded.
    private string ParseSqlBlockParams(string csExpression, ref int index, COID callingChartOID)
    {
      var sb = new StringBuilder();

      while (csExpression.Substring(index).IndexOf("Param(") == 0)
      {
        // Each group is copied character by character through its first ')', with '$' references
        // resolved in the calling chart. A comma after the group is copied too.
        while (csExpression[index] != ')')
        {
          if (csExpression[index] == '$')
            sb.Append(ParseOutDataItemOID(csExpression, ref index, callingChartOID));
          else
            sb.Append(csExpression[index++]);
        }
        sb.Append(csExpression[index++]);
        if (csExpression[index] == ',')
          sb.Append(csExpression[index++]);
      }
      return sb.ToString();
    }

    private COID UpgradeObjectID( string csOID )
    {
      UInt32 oldOID;

      // There are three id forms: "FC" followed by hex, "B" followed by decimal ORed with
      // 0x10100000 ("B12" gives 0x1010000C), or plain hex. Any text starting with "FC" is read as
      // the first form, and more than eight hex digits make UInt32.Parse throw.
      if (csOID.IndexOf("FC") == 0)
      {
        csOID                       = csOID.Substring(2);
        oldOID                      = UInt32.Parse(csOID, NumberStyles.HexNumber);
      }
      else if (csOID.IndexOf("B") == 0)
      { 
        csOID                       = csOID.Substring(1);
        oldOID                      = UInt32.Parse(csOID, NumberStyles.Integer);

        oldOID                     |= 0x10100000u;
      }
      else
      {
        oldOID                      = UInt32.Parse(csOID, NumberStyles.HexNumber);
      }

      var oid                       = new COID(oldOID);

      if (oid.ObjType == ObjectType.DataItem)
      {
        // Struct and StructDef references take their root type as base type, matching the change
        // pass 1 made to the data item rows.
        if ((oid.BaseType == DataItemType.Struct || oid.BaseType == DataItemType.StructDef) )
          oid                       = oid.SetBaseType(oid.RootType);
      }

      // Array references are replaced by the OID that CopyArrayDefinitions wrote.
      if (_arrayOIDMap.ContainsKey(oid))
        oid                         = _arrayOIDMap[oid];

      return oid;
    }

    private COID UpgradeObjectID(string csExpression, ref int index)
    {
      int start                     = index;
      // Scans hex digits from index and leaves index on the first other character; the "B" and
      // "FC" prefixes are hex digits too. An empty run makes the parse throw.
      while (index < csExpression.Length && "0123456789abcdefABCDEF".Contains(csExpression[index]))
      {
        index++;
      }

      var csOID                     = csExpression.Substring(start, index - start);

      return UpgradeObjectID( csOID );
    }

    // Upgrade expressions and build and add entry to dictionary used by blocks like copy and SQL
    // to keep track of strings being used.
    COID UpgradeExpressionOID(string csExpression, ref int index, COID callingChartOID)
    {
      int start                     = index;
      while (index < csExpression.Length && "0123456789abcdefABCDEF".Contains(csExpression[index]))
      {
        index += 1;
      }

      var csOID                     = csExpression.Substring(start, index - start);
      var oid                       = UpgradeObjectID(csOID);
      // Locals and parameters are matched among DV_DataItem rows by index and by the calling
      // chart's ID. A local also matches an ArrayParam row. With no match, null is returned.
      if (oid.ObjType == ObjectType.DataItem && (oid.BaseType == DataItemType.Local || oid.BaseType == DataItemType.Param) )
      {
        // COID==null means expression has a syntax error
        COID newOID                   = null;

        foreach (LantalorDataSet.DV_DataItemRow row in LantalorDS.DV_DataItem)
        {
          newOID                    = new COID(row.OID, COID.OIDType.DALSALIA);
          bool typeOk               = false;

          if( oid.BaseType == DataItemType.Local)
            typeOk                  = newOID.BaseType == DataItemType.Local || newOID.BaseType == DataItemType.ArrayParam;
          else typeOk               = newOID.BaseType == oid.BaseType;

          if( typeOk && newOID.Index == oid.Index && newOID.ChartID == callingChartOID.ChartID)
          {
            break;
          }

          newOID = null;
        }
        oid                          = newOID;
        // A ".n" suffix sets Info3 to the single digit n and consumes it, so ".3" gives Info3 3.
        if (index < csExpression.Length && csExpression[index] == '.')
        {
          index                      += 1;
          var a                       = byte.Parse(csExpression.Substring(index, 1)); // Only a single digit member index is handled
          oid                         = oid.SetInfo3(a);             // Fields used as position status is in the info 3
          index                      += 1;
        }
      }
      else if (_fieldOIDMap.ContainsKey(oid))
      {
        oid                          = _fieldOIDMap[oid];
      }

      // Add to map
      if (oid != null && !_oidMap.ContainsKey(csOID.ToLower()))
      {
        // Only the first resolution of each id text is recorded.
        _oidMap.Add(csOID.ToLower(), oid.HexValue.ToLower());
      }

      return oid;
    }

    // Locals and parameters are looked up in the map of the given chart; other items are returned as they are.
    private COID UpgradeLocalParamOID(string csExpression, ref int index, COID fcOID)
    {
      var oid                       = UpgradeObjectID(csExpression, ref index);
      if (oid.BaseType != DataItemType.Local && oid.BaseType != DataItemType.Param)
        return oid;

      // The chart ID is set before the lookup, matching the keys CopyLocalParamCommon built. An
      // unknown local or parameter returns null.
      oid                           = oid.SetChartID(fcOID.ChartID);
      if (!_paramLocalMap.ContainsKey(oid))
        return null;

      return _paramLocalMap[oid];
    }

    private string ParseOutDataItemOID(string csExpression, ref int index, COID fcOID)
    {
      var sb                        = new StringBuilder();
      App.DebugAssert(csExpression[index] == '$', "");
      index                        += 1;

      var oid                       = UpgradeLocalParamOID(csExpression, ref index, fcOID);
      // An unresolved reference is written as an empty COID.
      if (oid == null)
      {
        oid                         = new COID();
      }
      else if (oid.BaseType == DataItemType.Local && oid.RootType == DataItemType.Array)
      {
        // A local array becomes an ArrayParam with the element type taken from Info3 and array
        // type Null.
        oid                         = oid.SetBaseType(DataItemType.ArrayParam);
        oid                         = oid.SetRootType((DataItemType)(int)oid.Info3);
        oid                         = oid.SetArrayType(DataItemType.Null);
      }
      sb.Append("$" + oid.HexValue);

      // Array index
      if (csExpression[index] == '[')
      {
        // An index is either a '$' reference, resolved the same way, or literal digits and dots,
        // copied up to ']'.
        sb.Append(csExpression[index++]);
        if (csExpression[index] == '$')
        {
          index                    += 1;
          oid                       = UpgradeLocalParamOID(csExpression, ref index, fcOID);
          sb.Append("$" + oid.HexValue);
        }
        else
        {
          while ("0123456789.".Contains(csExpression[index]))
            sb.Append(csExpression[index++]);
        }
        App.DebugAssert(csExpression[index] == ']', "");
        sb.Append(csExpression[index++]);
      }

      // Structure member
      if (csExpression[index] == '.')
      {
        // A member suffix such as ".2" is copied as it is.
        while ("0123456789.".Contains(csExpression[index]))
          sb.Append(csExpression[index++]);
      }

      return sb.ToString();
    }

    private static string ParseOutConstant(string csExpression, ref int index)
    {
      var sb                        = new StringBuilder();

      // There are three forms. A char constant is exactly three characters, like 't'. A
      // double-quoted string lets a backslash carry the next character along, so \" does not end
      // it. A number is built from "+-0123456789.x" after any leading spaces. In each case index
      // is left just after the constant.
      switch (csExpression[index])
      {
      case '\'':
        // character constant
        sb.Append(csExpression[index++]);
        sb.Append(csExpression[index++]);
        App.DebugAssert(csExpression[index] == '\'', "");
        sb.Append(csExpression[index++]);
        break;

      case '"':
        // string constant
        sb.Append(csExpression[index++]);
        while (csExpression[index] != '"')
        {
          if (csExpression[index] == '\\')
            sb.Append(csExpression[index++]);
          sb.Append(csExpression[index++]);
        }
        sb.Append(csExpression[index++]);
        break;

      default:
        // numeric constant
        while (csExpression[index] == ' ')
          index                    += 1;
        while ("+-0123456789.x".Contains(csExpression[index]))
        {
          sb.Append(csExpression[index]);
          index                    += 1;
        }
        break;
      }

      return sb.ToString();
    }

    // Removes redundant spaces outside of |~..~| strings
    private static string RemoveExtraSpaces(string exprString)
    {
      var expr                      = exprString.Trim();
      if (expr.Length == 0)
        return expr;

      var sb                        = new StringBuilder();
      char prev                     = '\0';
      bool inString                 = false;

      int i                         = 0;
      // Outside |~...~| strings, a space is dropped before a space, ',' or ')' and after ',' or
      // '('. Skipped spaces do not update prev, so a run of spaces after a comma vanishes whole:
      // "Move( $A ,  $B )" becomes "Move($A,$B)".
      while (i < expr.Length - 1)
      {
        char ch                     = expr[i++];
        char next                   = expr[i];

        if (prev == '|' && ch == '~')
          inString                  = true;
        else if (prev == '~' && ch == '|')
          inString                  = false;

        if (!inString)
        {
          // spaces before a space, a comma or a closing parenthesis
          if (ch == ' ' && (next == ' ' || next == ',' || next == ')'))
            continue;

          // spaces after a comma or an opening parenthesis
          if ((prev == ',' || prev == '(') && ch == ' ')
            continue;
        }

        sb.Append(ch);
        prev                        = ch;
      }

      // The last character is appended outside the loop; after Trim it is never a space.
      sb.Append(expr[expr.Length - 1]);
      return sb.ToString();
    }

    void InitializeMaps()
    {
      // Keys are "lantalor." or "fch." followed by the new table name. GetMap returns null for unlisted
      // tables, which makes them copy by position.
      _mapDictionary         = new Dictionary<string, Dictionary< string, string >>
      {{"lantalor.TableMap"     , GetProjectTableMap()           },
       {"fch.TableMap"     , GetFlowchartDsTableMap()       },
       {"lantalor.DV_DataItem"  , GetLantalorDataItemFieldMap()       },
       {"lantalor.Flowchart"    , GetLantalorFlowchartFieldMap()      },
       {"lantalor.Project"      , GetLantalorProjectFieldMap()        },
       {"lantalor.ProjectPreferences", GetLantalorProjectPreferencesFieldMap() },
       {"lantalor.FlowchartGroups", GetLantalorChartGroupsFieldMap()  },
       {"lantalor.ScreenGroups"  , GetLantalorScreenGroupsFieldMap()   },
       {"fch.Flowchart"    , GetFchFlowchartFieldMap()      },
       {"fch.Block"        , GetFchBlockFieldMap()          },
      };
    }

    Dictionary<string, string> GetMap(string mapID)
    {
      if (_mapDictionary.ContainsKey(mapID))
        return _mapDictionary[mapID];

      return null;
    }

    // Map of old table name to new table name
    private static Dictionary<string, string> GetProjectTableMap()
    {
      // Old tables not listed here are not copied, and neither are listed tables whose new name
      // the dataset lacks. DataLogging and DataLoggingItems are converted by their own methods
      // before this map is checked.
      return new Dictionary<string, string>
        {
          {"DataLogging",                  "DataLogSets"          },
          {"DataLoggingItems",             "DataLogItems"         },
          {"DV_ArrayInitialValue",         "DV_ArrayInitialValue" },
          {"DV_DataItem",                  "DV_DataItem"          },
          {"DV_TypeDefinition",            "DV_TypeDef"           },
          {"Flowchart",                    "Flowchart"            },
          {"FlowchartCalls",               "FlowchartCalls"       },
          {"FlowTabText",                  "FlowchartGroups"      },
          {"IODriver",                     "IODriver"             },
          {"IOInformation",                "IOInformation"        },
          {"Messages",                     "Messages"             },
          {"MessageSets",                  "MessageSets"          },
          {"Project",                      "Project"              },
          {"ProjectPreferences",           "ProjectPreferences"   },
          {"OutputMessages",               "OutputMessages"       },
          {"Recipes",                      "Recipes"              },
          {"RecipeElements",               "RecipeElements"       },
          {"Schema",                       "Schema"               },
          {"ScreenContainer",              "ScreenContainer"      },
          {"ScreenGlobalSettings",         "ScreenGlobalSettings" },
          {"ScreenSets",                   "ScreenSets"           },
          {"ScreenTabText",                "ScreenGroups"         },
    };
    }

    private static Dictionary<string, string> GetFlowchartDsTableMap()
    {
      // Unlike the project map, the keys here are the new flowchart table names and the values the
      // old ones, which is how UpgradeFlowchartFiles reads them.
      return new Dictionary<string, string>
      {
        {"Flowchart",         "FlowChart"               },
        {"Block",             "Block"                   },
        {"Connector",         "Connector"               },
        {"Point",             "Point"                   },
        {"Connection",        "Connection"              },
        {"Notes",             "FlowChart_Notes"         },
      };
    }

    // Column maps, old column name to new column name

    private static Dictionary<string, string> GetLantalorDataItemFieldMap()
    {
      // Keys are old column names and values new ones; old columns not listed are not copied.
      return new Dictionary<string, string>
      {
        {"OID",                           "OID"                 },
        {"Index",                         "LogicalIndex"        },
        {"Tagname",                       "Tagname"             },
        {"Order",                         "DisplayOrder"        },
        {"InitialValue",                  "InitialValue"        },
        {"ReadOnly",                      "ReadOnly"            },
        {"Retentive",                     "Retentive"           },
        {"Description",                   "Description"         },
        {"RefCount",                      "RefCount"            },
        {"Type",                          "TypeOID"             },
        {"RuntimeID",                     "RTID"                },
        {"PhysicalIOMapping",             "IOMapping"           },
      };
    }

    private static Dictionary<string, string> GetLantalorFlowchartFieldMap()
    {
      // FlowchartPIDUsed1 maps to PIDMap, which UpgradeSchemaSpecificData then overwrites with
      // both PID columns combined.
      return new Dictionary<string, string>
      {
        {"FlowchartOID",                  "OID"                 },
        {"FlowchartName",                 "Name"                },
        {"FlowchartFileName",             "FileName"            },
        {"FlowchartOrder",                "Order"               },
        {"FlowchartIsSimulation",         "Simulation"          },
        {"FlowchartIsUnused",             "Unused"              },
        {"FlowchartKind",                 "Kind"                },
        {"FlowchartPIDUsed1",             "PIDMap"              },
        {"FlowchartDescription",          "Description"         },
        {"FlowchartPLDirty",              "PLDirty"             },
        {"FlowchartConfigDLLPath",        "ConfigDLLPath"       }, 
        {"FlowchartGroupMembership",      "GroupMembership"     }, 
        {"FlowchartSchema",               "Schema"              }, 
        {"FlowchartNeedsCompile",         "BuildRequired"       }, 
        {"FlowchartTempVersion",          "MinorVersion"        },
      };
    }

    private static Dictionary<string, string> GetLantalorProjectFieldMap()
    {
      return new Dictionary<string, string>
      {
        {"ProjectOID",                    "OID"                 },
        {"ProjectName",                   "Title"               },
        {"ProjectFileName",               "FileName"            },
        {"ProjectCreateDate",             "CreateDate"          },
        {"ProjectModifyDate",             "ModifyDate"          },
        {"MajorNumber",                   "MajorVersion"        },
        {"MinorNumber",                   "MinorVersion"        },
        {"ProjectGUID",                   "GUID"                },
        {"ProjectDescription",            "Description"         },
      };
    }

    private static Dictionary<string, string> GetLantalorProjectPreferencesFieldMap()
    {
      return new Dictionary<string, string>
      {
        {"ProjectOID",                    "ProjectOID"          },
        {"PrefProjectType",               "TargetType"          },
        {"PrefTagnameLength",             "TagnameLength"       },
        {"PrefTagnamesRequired",          "TagnamesRequired"    },
        {"PrefUniqueTagnames",            "UniqueTagnames"      },
        {"PrefMaxFlowcharts",             "MaxFlowcharts"       },
        {"PrefColoredFlowcharts",         "ColorFlowcharts"     },
        {"PrefNumFlowchartColumns",       "FlowchartCols"       },
        {"PrefNumFlowchartRows",          "FlowchartRows"       },
        {"PrefNumberControlExpressions",  "ControlExpressions"  },
        {"PrefNumberDiscreteExpressions", "DiscreteExpressions" },
        {"PrefBlockNumberIncrement",      "BlockNumIncrement"   },
        {"PrefBlockStartBlockNumber",     "InitialBlockNum"     },
        {"PrefTrueLabel",                 "TrueLabel"           },
        {"PrefFalseLabel",                "FalseLabel"          },
        {"PrefStartBlockColumn",          "StartBlockCol"       },
        {"PrefStartBlockRow",             "StartBlockRow"       },
        {"PrefSecondaryBlockColumn",      "SecondaryBlockCol"   },
        {"PrefSecondaryBlockRow",         "SecondaryBlockRow"   },
        {"PrefAlwaysUseBitmaps",          "UseBitmaps"          },
      };
    }

    private static Dictionary<string, string> GetLantalorChartGroupsFieldMap()
    {
      // TabNumber becomes ID and TabText becomes Text; the screen group map below is the same.
      return new Dictionary<string, string>
      {
        {"TabNumber",                     "ID"                  },
        {"TabText",                       "Text"                },
      };
    }

    private static Dictionary<string, string> GetLantalorScreenGroupsFieldMap()
    {
      return new Dictionary<string, string>
      {
        {"TabNumber",                     "ID"                  },
        {"TabText",                       "Text"                },
      };
    }

    private static Dictionary<string, string> GetFchFlowchartFieldMap()
    {
      return new Dictionary<string, string>
      {
        {"ObjectIdentifier",              "OID"                 },
        {"Schema",                        "Schema"              },
        {"AutoRoute_OnOpen",              "AutoRouteOnOpen"     },
        {"Zoom_Factor",                   "ZoomFactor"          },
        {"Number_Of_Columns",             "NumberOfColumns"     },
      };
    }

    private static Dictionary<string, string> GetFchBlockFieldMap()
    {
      // Block_ID lands in AuxBlockOID and Misc_Store in AuxInfo. UpgradeFchBlockTable and
      // AddAuxInfoToSqlBlocks rewrite these two columns later.
      return new Dictionary<string, string>
      {
        {"ObjectIdentifier",              "OID"                 },
        {"FlowChart_ID",                  "FlowchartOID"        },
        {"BlockType_ID",                  "BlockTypeID"         },
        {"Block_ID",                      "AuxBlockOID"         },
        {"Number",                        "Number"              },
        {"Comments",                      "Comments"            },
        {"Col",                           "Col"                 },
        {"Row",                           "Row"                 },
        {"Height",                        "Height"              },
        {"Expression",                    "Expression"          },
        {"Misc_Store",                    "AuxInfo"             },
        {"GUID",                          "GUID"                },
      };
    }

    /// <summary>
    /// These tables are emptied before copying, so their rows come only from the old project
    /// instead of being added to rows already in the dataset.
    /// </summary>
    private static readonly List<string> ClearTableList = new List<string>
      {
        "DataLoggingGlobal"       ,
        "DV_FieldDefinition"      ,
        "FlowchartContainer"      ,
        "FlowchartGroups"         ,
        "Project"                 ,
        "ProjectBuildOptions"     ,
        "ProjectPreferences"      ,
        "Schema"                  ,
        "ScreenGroups"            ,
        "ScreensGlobal"
      };

    /// <summary>
    /// Summary filled during Upgrade8XProject. At the end it is written to the log and to the debug
    /// output.
    /// </summary>
    public class UpgradeStats
    {
      // dlgSelectFile
      public string ProjectName;
      public string ProjectDir;
      public string LogFilePath;

      // dlgUpgradeInfo
      public int OriginalSchema;

      // data items
      public Dictionary< DataItemType, int > DICounts;

      // flowcharts
      public int FlowchartCount;
      public int UnusedFCFiles;

      // constructor
      public UpgradeStats()
      {

        // The types printed by ToString start at 0; others are added when first counted.
        DICounts = new Dictionary< DataItemType, int >()
        {{ DataItemType.Array                 , 0 },
         { DataItemType.Axis                  , 0 },
         { DataItemType.Byte                  , 0 },
         { DataItemType.Comm                   , 0 },
         { DataItemType.Counter               , 0 },
         { DataItemType.Flag                  , 0 },
         { DataItemType.Float                 , 0 },
         { DataItemType.Input                 , 0 },
         { DataItemType.Output                , 0 },
         { DataItemType.Number                , 0 },
         { DataItemType.Register              , 0 },
         { DataItemType.String                , 0 },
         { DataItemType.SqlQuery           , 0 },
         { DataItemType.Timer                 , 0 },
         { DataItemType.Local                 , 0 },
         { DataItemType.Param             , 0 },
         { DataItemType.ArrayParam            , 0 }
        };
      }

      /// <summary>
      /// Prints thirteen of the counted types. All thirteen are seeded in the constructor, so the
      /// indexer never throws here.
      /// </summary>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();

        sb.Append("Update Statistics for " + ProjectName + '\n');
        sb.Append(string.Format("  Original Schema = {0}\n",OriginalSchema));

        sb.Append("DataItems\n");
        sb.Append(string.Format("  {0,5} Arrays\n",      DICounts[DataItemType.Array] ));
        sb.Append(string.Format("  {0,5} Axis\n",        DICounts[DataItemType.Axis] ));
        sb.Append(string.Format("  {0,5} Bytes\n" ,      DICounts[DataItemType.Byte] ));
        sb.Append(string.Format("  {0,5} COMs\n",        DICounts[DataItemType.Comm] ));
        sb.Append(string.Format("  {0,5} Counters\n",    DICounts[DataItemType.Counter] ));
        sb.Append(string.Format("  {0,5} Flags\n",       DICounts[DataItemType.Flag] ));
        sb.Append(string.Format("  {0,5} Floats\n",      DICounts[DataItemType.Float] ));
        sb.Append(string.Format("  {0,5} Inputs\n",      DICounts[DataItemType.Input] ));
        sb.Append(string.Format("  {0,5} Outputs\n",     DICounts[DataItemType.Output] ));
        sb.Append(string.Format("  {0,5} Numbers\n",     DICounts[DataItemType.Number] ));
        sb.Append(string.Format("  {0,5} Registers\n",   DICounts[DataItemType.Register] ));
        sb.Append(string.Format("  {0,5} Strings\n",     DICounts[DataItemType.String] ));
        sb.Append(string.Format("  {0,5} Timers\n",      DICounts[DataItemType.Timer] ));

        sb.Append("Flowcharts\n");
        sb.Append(string.Format("  {0,5} Flowcharts\n",  FlowchartCount));
        sb.Append(string.Format("  {0,5} flowchart files not in project\n", UnusedFCFiles));

        sb.Append("\n");
        sb.Append("See " + LogFilePath + " for details.");

        return sb.ToString();
      }
    }
  }
}
