/*
 * Wraps one flowchart row of the project DataSet. Private properties read and write row columns
 * directly, and the public properties add change notices through Changed_Event on top of them.
 * InjectRefs supplies the shared references to the DataSet, DataWorks, FlowWorks and the chart
 * container, and it must run before any instance is built, because the constructors use them to
 * load parameters and locals or to create rows. Besides the row, an instance caches its OID and
 * PID map objects, whose setters write their encoded values back to the row. It also keeps
 * parameter and local lists loaded from DataWorks. Static helpers validate chart names, and
 * instance methods rename the chart file, size local storage, build decorated display names and
 * gather call definitions from the container.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// One flowchart backed by a LantalorDataSet.FlowchartRow; most state is read from and written
	/// straight to that row, so changes land in the DataSet at once.
	/// </summary>
	public class CFlowchartBase
	{
		/// <summary>
		/// These references are shared by every instance and stay null until InjectRefs runs, so
		/// constructors that reach DataWorks or LantalorDS fail before then.
		/// </summary>
		private static CDataWorks	  _dataWorksRef;
		private static CFlowWorks	 _flowWorksRef;
		private static LantalorDataSet _lantalorDSRef;
		private static CFCContainer   _fcContainer;
		/// <summary>
		/// _oid and _pidMap cache objects built from the row's OID string and PID map number; the
		/// OID and PIDMap setters keep those row columns in step with them.
		/// </summary>
		private COID       _oid;
		private CPIDMap	   _pidMap;
		/// <summary>
		/// Chart file number held only in memory and used only by SetChartFileNum and
		/// GetChartFileNum; it is not stored in the row.
		/// </summary>
		private uint	   _chartNumber;
		/// <summary>
		/// Not backed by the row, so it is not saved with the DataSet; constructors start it false
		/// and the copies take it from their source.
		/// </summary>
		public	bool _isViewed;

		/// <summary>
		/// Must be called at app startup
		/// </summary>
		public static void InjectRefs(LantalorDataSet lantalorDS,
									  CFlowWorks flowWorks,
									  CDataWorks dataWorks,
									  CFCContainer fcContainer)
		{
			_lantalorDSRef = lantalorDS;
			_flowWorksRef = flowWorks;
			_dataWorksRef = dataWorks;
			_fcContainer = fcContainer;
		}

		public LantalorDataSet LantalorDS { get { return _lantalorDSRef; } }
		public CDataWorks DataWorks { get { return _dataWorksRef; } }
		public CFlowWorks FlowWorks { get { return _flowWorksRef; } }
		/// <summary>
		/// Resolved through the FlowWorks reference, so IsDuplicateName, Rename, IsCallRecursive
		/// and GetCallMap need InjectRefs to have supplied a FlowWorks whose container is set.
		/// </summary>
		public CFCContainer FCContainer { get { return FlowWorks.FCContainer; } }

		#region The row fields backing the flowchart
		/// <summary>
		/// Set once in a constructor; every private property below reads or writes a column of this
		/// row, so there is no separate copy to keep in sync.
		/// </summary>
		public LantalorDataSet.FlowchartRow Row { get; }

		private string _oidValue
		{
			get { return Row.OID; }
			set { Row.OID = value; }
		}

		private string _name
		{
			get { return Row.Name; }
			set { Row.Name = value; }
		}

		private string _fileName
		{
			get { return Row.FileName; }
			set { Row.FileName = value; }
		}

		private int _order
		{
			get { return Row.Order; }
			set { Row.Order = value; }
		}

		private bool _simulation
		{
			get { return Row.Simulation; }
			set { Row.Simulation = value; }
		}

		private bool _unused
		{
			get { return Row.Unused; }
			set { Row.Unused = value; }
		}

		/// <summary>
		/// Stored as an int column and cast without a range check, so any stored int comes back as
		/// an FCKind value even if no member matches it.
		/// </summary>
		private FCKind _kind
		{
			get { return (FCKind)Row.Kind; }
			set { Row.Kind = (int)value; }
		}

		/// <summary>
		/// Raw PID map number; ContainsPIDBlock treats a cached map value of 0 as meaning no PID
		/// block.
		/// </summary>
		private ulong _pidMapValue
		{
			get { return Row.PIDMap; }
			set { Row.PIDMap = value; }
		}

		private string _description
		{
			get { return Row.Description; }
			set { Row.Description = value; }
		}

		private bool _isPLDirty
		{
			get { return Row.PLDirty; }
			set { Row.PLDirty = value; }
		}

		private string _configDLLPath
		{
			get { return Row.ConfigDLLPath; }
			set { Row.ConfigDLLPath = value; }
		}

		private uint _grpMembership
		{
			get { return Row.GroupMembership; }
			set { Row.GroupMembership = value; }
		}

		private uint _schema
		{
			get { return Row.Schema; }
			set { Row.Schema = value; }
		}

		private bool _buildRequired
		{
			get { return Row.BuildRequired; }
			set { Row.BuildRequired = value; }
		}

		private uint _majorVersion
		{
			get { return Row.MajorVersion; }
			set { Row.MajorVersion = value; }
		}

		private uint _minorVersion
		{
			get { return Row.MinorVersion; }
			set { Row.MinorVersion = value; }
		}

		private DateTime _createDate
		{
			get { return Row.CreateDate; }
			set { Row.CreateDate = value; }
		}

		private DateTime _modifyDate
		{
			get { return Row.ModifyDate; }
			set { Row.ModifyDate = value; }
		}

		private DateTime _buildDate
		{
			get { return Row.BuildDate; }
			set { Row.BuildDate = value; }
		}
		#endregion

		public ErrorList Errors { get; } = new ErrorList();

		/// <summary>
		/// Filled by the row constructor in LogicalIndex order; UpdateParams replaces it with the
		/// caller's list, so FindParameter indexes whatever order that list has.
		/// </summary>
		public List<CDataItem> ParamList = new List<CDataItem>();

		public List<CDataItem> LocalList = new List<CDataItem>();

		public CFlowchartBase(LantalorDataSet.FlowchartRow fcRow)
		{
			Row = fcRow;

			// OID is set before the lists load because GetListOfParams and GetListOfLocals are
			// keyed by it; the OID setter also writes the COID's hex value back to the row.
			OID = new COID(_oidValue, COID.OIDType.DALSALIA);
			PIDMap = new CPIDMap(_pidMapValue);
			_isViewed = false;
			// Loading a chart clears BuildRequired in the row, so a saved true value does not
			// survive this constructor.
			_buildRequired = false;

			var paramList = DataWorks.GetListOfParams(OID);
			foreach (CDataItem param in paramList)
			{
				ParamList.Add(param);
			}
			// Sorting makes list position follow LogicalIndex: items loaded with indexes 2, 0, 1
			// end up in the order 0, 1, 2, which is what FindParameter indexes.
			ParamList.Sort((p1, p2) => p1.LogicalIndex.CompareTo(p2.LogicalIndex));

			var localList = DataWorks.GetListOfLocals(OID);
			foreach (CDataItem local in localList)
			{
				LocalList.Add(local);
			}
			LocalList.Sort((p1, p2) => p1.LogicalIndex.CompareTo(p2.LogicalIndex));
		}

		/// <summary>
		/// Creates a detached row with defaults; Order -1 marks a chart not yet placed in run
		/// order. The argument goes unused and the static LantalorDS reference supplies the table.
		/// </summary>
		public CFlowchartBase(LantalorDataSet lantalorDS)
		{
			// NewFlowchartRow only creates the row; it is not added to the Flowchart table here,
			// so it reaches the DataSet only if a caller adds it.
			Row = LantalorDS.Flowchart.NewFlowchartRow();
			OID = new COID();
			// Public setters are used, so Changed_Event may fire for several of these, but no
			// handler can be attached while the constructor is still running.
			Name = "";
			FileName = "";
			Order = -1;
			Simulation = false;
			Unused = false;
			Kind = FCKind.Standard;
			PIDMap = new CPIDMap();
			Description = "";
			_isPLDirty = false;
			_configDLLPath = "";
			_grpMembership = 0;
			// The field initializer has already run, so FLOWCHART_SCHEMA is 1 here.
			_schema = FLOWCHART_SCHEMA;
			_majorVersion = 0;
			_minorVersion = 0;
			CreateDate = DateTime.MinValue;
			ModifyDate = DateTime.MinValue;
			_isViewed = false;
			_buildRequired = false;

		}

		/// <summary>
		/// copy constructor.
		/// </summary>
		public CFlowchartBase(CFlowchartBase flowchart)
		{
			// The copy gets its own detached row, so later edits to the copy do not write to the
			// source's row.
			Row = LantalorDS.Flowchart.NewFlowchartRow();
			OID = new COID(flowchart.OID, FieldType.None);
			Name = flowchart.Name;
			FileName = flowchart.FileName;
			Order = flowchart.Order;
			Simulation = flowchart.Simulation;
			Unused = flowchart.Unused;
			Kind = flowchart.Kind;
			// A new CPIDMap object is built from the source's map instead of sharing the same
			// object.
			PIDMap = new CPIDMap(flowchart.PIDMap);
			Description = flowchart.Description;
			_isPLDirty = flowchart._isPLDirty;
			_configDLLPath = flowchart._configDLLPath;
			_grpMembership = flowchart._grpMembership;
			_schema = flowchart._schema;
			_majorVersion = flowchart._majorVersion;
			_minorVersion = flowchart._minorVersion;
			CreateDate = flowchart.CreateDate;
			ModifyDate = flowchart.ModifyDate;
			_isViewed = flowchart._isViewed;
			_buildRequired = flowchart._buildRequired;
		}

		public COID OID
		{
			get { return _oid; }
			set
			{
				// Assigning the same value does nothing; otherwise the cached object and the row's
				// hex string are updated together, and a null value throws when HexValue is read.
				if (_oid == value)
					return;
				_oid = value;
				_oidValue = value.HexValue;
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				// Name, FileName, Order, Simulation, Unused and Kind raise Changed_Event only when
				// the stored value actually changes.
				if (_name != value)
				{
					_name = value;
					Changed_Event?.Invoke("Name");
				}
			}
		}

		public string FileName
		{
			get { return _fileName; }
			set
			{
				if (_fileName != value)
				{
					_fileName = value;
					Changed_Event?.Invoke("FileName");
				}
			}
		}

		public int Order
		{
			get { return _order; }
			set
			{
				if (_order != value)
				{
					_order = value;
					Changed_Event?.Invoke("Order");
				}
			}
		}

		public bool Simulation
		{
			get { return _simulation; }
			set
			{
				if (_simulation != value)
				{
					_simulation = value;
					Changed_Event?.Invoke("Simulation");
				}
			}
		}

		public bool Unused
		{
			get { return _unused; }
			set
			{
				if (_unused != value)
				{
					_unused = value;
					Changed_Event?.Invoke("Unused");
				}
			}
		}

		public FCKind Kind
		{
			get { return _kind; }
			set
			{
				if (Kind != value)
				{
					_kind = value;
					Changed_Event?.Invoke("Kind");
				}
			}
		}

		public CPIDMap PIDMap
		{
			get { return _pidMap; }
			set
			{
				// No equality check and no event here; a null value throws when MapValue is read.
				_pidMap = value;
				_pidMapValue = _pidMap.MapValue;
			}
		}

		public string Description
		{
			get { return _description; }
			set
			{
				// From Description down, each setter raises Changed_Event on every assignment,
				// even when the stored value is the same.
				if (_description != value)
				{
					_description = value;
				}
				Changed_Event?.Invoke("Description");
			}
		}

		public bool IsPLDirty
		{
			get { return _isPLDirty; }
			set
			{
				if (_isPLDirty != value)
				{
					_isPLDirty = value;
				}
				Changed_Event?.Invoke("PLDirty");
			}
		}

		public string ConfigDLLPath
		{
			get { return _configDLLPath; }
			set
			{

				if (_configDLLPath != value)
				{
					_configDLLPath = value;
				}
				Changed_Event?.Invoke("ConfigDLL");
			}
		}

		public FCGroup GroupMembership
		{
			get { return (FCGroup)_grpMembership; }
			set
			{
				if (_grpMembership != (uint)value)
				{
					_grpMembership = (uint)value;
				}
				Changed_Event?.Invoke("Group");
			}
		}

		public uint Schema
		{
			get { return _schema; }
			set
			{
				if (_schema != value)
				{
					_schema = value;
				}
				Changed_Event?.Invoke("Schema");
			}
		}

		public bool BuildRequired
		{
			get { return _buildRequired; }
			set
			{
				if (_buildRequired != value)
				{
					_buildRequired = value;
				}
				Changed_Event?.Invoke("BuildRequired");
			}
		}

		public uint MajorVersion
		{
			get { return _majorVersion; }
			set
			{
				if (_majorVersion != value)
				{
					_majorVersion = value;
				}
				Changed_Event?.Invoke("MajorVer");
			}
		}

		public uint MinorVersion
		{
			get { return _minorVersion; }
			set
			{
				if (_minorVersion != value)
				{
					_minorVersion = value;
				}
				Changed_Event?.Invoke("MinorVer");
			}
		}

		public DateTime CreateDate
		{
			get { return _createDate; }
			set
			{
				if (_createDate != value)
				{
					_createDate = value;
				}
				Changed_Event?.Invoke("CreateDate");
			}
		}

		public DateTime ModifyDate
		{
			get { return _modifyDate; }
			set
			{
				if (_modifyDate != value)
				{
					_modifyDate = value;
				}
				Changed_Event?.Invoke("ModifyDate");
			}
		}

		public DateTime BuildDate
		{
			get { return _buildDate; }
			set
			{
				if (_buildDate != value)
				{
					_buildDate = value;
				}
				Changed_Event?.Invoke("BuildData");
			}
		}

		/// <summary>
		/// Handlers receive the key string chosen by each setter, and several keys differ from the
		/// property name (PLDirty, ConfigDLL, Group, MajorVer, MinorVer, BuildData), so comparisons
		/// must use these exact strings.
		/// </summary>
		public event Action<string> Changed_Event;

		#region Methods

		public uint ChartNumber { get; private set; }

		/// <summary>
		/// Held only in memory, separate from the row's PLDirty and BuildRequired columns; SetDirty
		/// and ClearDirty are its writers here, and IsDirty may be overridden.
		/// </summary>
		protected bool Dirty;

		public void ClearDirty()
		{
			Dirty = false;
		}

		public void SetDirty()
		{
			Dirty = true;
		}

		public virtual bool IsDirty()
		{
			return Dirty;
		}

		public string Version
		{
			get
			{
				// Example: major 2 and minor 15 give "2.15".
				return string.Format("{0}.{1}", _majorVersion, _minorVersion);
			}
		}

		public virtual void Delete()
		{
			Row.Delete();
		}

		/// <summary>
		/// Standard CObject override.
		/// Provides basic debugging tool.
		/// </summary>
		public override string ToString()
		{
			// Order is printed in hex by the {2:x} format, so order 10 shows as "a".
			string chartType = Kind == FCKind.Subchart ? "Sub:" : "Std: ";
			string isSim = Simulation ? "Sim " : "";
			string isUnused = Unused ? "Unused" : "";

			string csS = string.Format("{0} ${1} {2:x} {3} - {4} {5}",
				chartType,
				OID.HexValue, Order, Name, isSim, isUnused);
			return csS;
		}
		#endregion

		public CBlockBase StartBlock { get; protected set; }

		public CBlockBase SecondaryBlock { get; protected set; }

		/// <summary>
		/// Copies the basic flowchart attributes for a flowchart.
		/// </summary>
		public virtual bool CopyBaseValueAttributes(CFlowchartBase pFromFC, bool bMemory) // included for flow view
		{
			// A null source leaves this chart untouched and still reports success.
			if (pFromFC == null) return true;
			// Unlike the copy constructor, this assigns the source's OID and PIDMap objects by
			// reference instead of building new ones.
			OID = pFromFC._oid;
			Name = pFromFC.Name;
			FileName = pFromFC.FileName;
			Order = pFromFC.Order;
			Simulation = pFromFC.Simulation;
			Unused = pFromFC.Unused;
			Kind = pFromFC.Kind;
			PIDMap = pFromFC.PIDMap;
			Description = pFromFC.Description;
			// The underscore fields write straight to the row, so these columns change without
			// raising Changed_Event.
			_isPLDirty = pFromFC._isPLDirty;
			_configDLLPath = pFromFC._configDLLPath;
			_grpMembership = pFromFC._grpMembership;
			_schema = pFromFC._schema;
			_majorVersion = pFromFC._majorVersion;
			_minorVersion = pFromFC._minorVersion;
			CreateDate = pFromFC.CreateDate;
			ModifyDate = pFromFC.ModifyDate;
			_isViewed = pFromFC._isViewed;
			_buildRequired = pFromFC._buildRequired;
			return true;
		}

		#region Variables
		private readonly uint FLOWCHART_SCHEMA = 1;
		#endregion

		#region Public Interface
		public static bool IsFlowchartNameValid(string newName, out string csError)
		{
			/********************************
			 * Fail condition               *
			 * -------------                *
			 * empty name                   *
			 * flowchart name too long      *
			 * invalid reserved keyword     *
			 * invalid character in name    *
			 ********************************/
			if (newName == "")
			{
				csError = "Flowchart name is empty.";
				return false;
			}
			// Checks run in order and the first failure sets csError: empty, longer than 30
			// characters (exactly 30 passes), reserved name, then an invalid character. A null
			// name gets past the empty check and throws at Length.
			if (newName.Length > 30)
			{
				csError = "Flowchart name is too long.";
				return false;
			}
			// IndexOf does a substring search in the resource string, so the upper-cased name is
			// rejected if it appears anywhere inside that string, not only as a whole entry.
			if (FlowWorks_Resources.IDS_INVALID_FC_NAMES.IndexOf(newName.ToUpper()) >= 0)
			{
				csError = (newName + " cannot be used as a flowchart name.");
				return false;
			}
			// Each character is looked up in the invalid-character resource, and only the first
			// one found is reported.
			foreach (char ch in newName)
				if (FlowWorks_Resources.IDS_INVALID_FC_NAME_CHARS.IndexOf(ch) >= 0)
				{
					csError = String.Format("Invalid char {0} in flowchart name.", ch);
					return false;
				}
			csError = "";
			return true;
		}

		public static bool IsValidName(string cs)
		{
			//Test for windows reserved names as well.
			if (cs == "" || cs == "CON" || cs == "PRN" || cs == "AUX" ||
				cs == "NUL")
				return false;
			// The comparisons are case-sensitive. A name starting with COM is rejected only when
			// the rest parses as an int: COM1 fails but COMPUTE passes.
			if (cs.StartsWith("COM") ||
				cs.StartsWith("PRN"))
			{
				int n;
				return int.TryParse(cs.Substring(3), out n) == false;
			}
			return true;
		}
		public static bool IsValidNameChar(char ch)
		{
			// Only the five characters / \ | ? * are rejected; every other char passes.
			return ("/\\|?*".IndexOf(ch) < 0);
		}


		public bool IsDuplicateName(string cs)
		{
			return (FCContainer.FindFlowchart(cs) != null);
		}
		#endregion

		#region Methods

		public bool Rename(string newName, out string csError)
		{
			/********************************
			 * Fail condition               *
			 * -------------                *
			 * empty name                   *
			 * flowchart name too long      *
			 * duplicate chart name         *
			 * invalid reserved keyword     *
			 * invalid character in name    *
			 ********************************/

			if (IsFlowchartNameValid(newName, out csError) == false)
				return false;

			// Runs after the name rules, so format errors are reported before a clash; any chart
			// found under the new name counts as a clash.
			if (FCContainer.FindFlowchart((newName)) != null)
			{
				csError = "A flowchart exists with this name.";
				return false;
			}
			//Rename flowchart
			_name = newName;
			// The name goes into the row directly, without Changed_Event. The file then moves in
			// two steps: LogicDir plus the old file name goes to a .tmp file, and that file goes
			// to the new name plus the flowchart extension.
			string sFullName = App.ProjInfo.LogicDir + _fileName;
			string sTempName = sFullName + ".tmp";
			// File.Delete does nothing when the file is absent. Clearing a leftover .tmp lets the
			// first Move succeed, because File.Move throws when the destination already exists.
			System.IO.File.Delete(sTempName);
			System.IO.File.Move(sFullName, sTempName);
			_fileName = newName + Project_Resources.File_FlowchartExtension;
			sFullName = App.ProjInfo.LogicDir + _fileName;
			System.IO.File.Move(sTempName, sFullName);

			FCContainer.HasChanges = true;
			return true;
		}

		public void SetPIDLoopID(ushort loopId)
		{
			PIDMap.SetUsed(loopId);
		}

		public bool ContainsPIDBlock()
		{
			return PIDMap.MapValue != 0;
		}

		public string GetName()
		{
			return Name;
		}

		/// <summary>
		/// Returns in pName the chart's name with its marks, e.g. "chart2 (S)"; nLen goes unused.
		/// </summary>
		public void GetAdornedName(out string pName, int nLen)
		{
			string csName = Name;
			bool   bSim = _simulation;
			bool   bUnused = _unused;
			// bExt matters only in the non-standard branch, and there only when neither the
			// simulation nor the unused flag is set, because those marks are checked first.
			bool   bExt = FCKind.ExtModule == Kind;

			if (Kind == FCKind.Standard)
			{
				//it's a standard chart
				if (bSim && bUnused)
					csName += " (U/S)";
				else if (bUnused)
					csName += " (U)";
				else if (bSim)
					csName += " (S)";
			}
			else
			{
				App.DebugAssert(Kind == FCKind.Subchart ||
					Kind == FCKind.ExtModule);
				//modify name: (Label/Unused/Sub/Simul/Ext)
				if (bSim && bUnused)
					csName += " (U/S/Sub)";
				else if (bUnused)
					csName += " (U/Sub)";
				else if (bSim)
					csName += " (S/Sub)";
				else if (bExt)
				{
					// An external module adds its own name again in brackets, so "mod" becomes
					// "mod (mod)"; an empty name gives " (Ext)".
					if (Name == "")
						csName += " (Ext)";
					else
					{
						csName += " (";
						csName += Name;
						csName += ")";
					}
				}
				else
					csName += " (Sub)";
			}
			pName = csName;
		}

		public string GetFileName()
		{
			return FileName;
		}

		public bool IsChartUnused()
		{
			return Unused;
		}

		public bool IsSimulationChart()
		{
			return Simulation;
		}

		public bool IsSubchart()
		{
			return (FCKind.Subchart == Kind);
		}

		public bool IsExternalModule()
		{
			return (FCKind.ExtModule == Kind);
		}
		/// <summary>
		/// Return  TRUE  iff  External Function Block
		///     __OR__
		/// Subroutine
		/// </summary>
		public bool IsSubchartOrEFB()
		{
			return (FCKind.Subchart == Kind ||
					FCKind.ExtModule == Kind);
		}

		public bool IsStandard()
		{
			return (FCKind.Standard == Kind);
		}

		/// <summary>
		/// This computes the amount of space in bytes that must be allocated in a counter
		/// definition block that specifies this flowchart to store this flowcharts local
		/// values.  This space must be allocated according to the trunc(1, 2, 4, 8, 512) bytes
		/// required by this particular local value type.
		/// </summary>
		public int GetSizeOfInitialValue()
		{
			// Example: two registers, one float and one string give 2 + 2 + 4 + 514 = 522 bytes.
			// An unknown type adds nothing and only triggers the debug assertion.
			int nSize = 0;
			foreach (CDataItem dataItem in LocalList)
			{
				switch (dataItem.DataType)
				{
					case DataItemType.Counter:
					case DataItemType.Register:
						nSize += 2;
						break;
					case DataItemType.Number:
					case DataItemType.Float:
						nSize += 4;
						break;
					case DataItemType.FloatConst:
						nSize += 8;
						break;
					case DataItemType.String:
						nSize += 2; // for length
						nSize += 512; // for string storage
						break;
					case DataItemType.Flag:
					case DataItemType.Input:
						nSize++;
						break;
					default:
						App.DebugAssert(false, "Invalid type for local data item");
						break;
				}
			}
			return nSize;
		}

		/// <summary>
		/// Determines if a call loop exists between passed flowchart
		/// and this one.
		/// </summary>
		/// <returns>whether or not the called chart calls us</returns>
		/// <param name='calledChart'>Called chart.</param>
		public bool IsCallRecursive(CFlowchartBase calledChart)
		{
			return FCContainer.IsCallRecursive(this, calledChart);
		}

		/// <summary>
		/// returns a map of block number for calls from this chart to the called chart.
		/// </summary>
		public Dictionary<int,CallDefinition> GetCallMap()
		{
			// Call definitions whose calling-chart OID equals this chart's are keyed by block
			// number; two with the same block number make Dictionary.Add throw ArgumentException.
			List<CallDefinition> callList = FCContainer.CallDefList.FindAll(o => (o.CallingChartOID == OID));
			Dictionary<int, CallDefinition> dictionary = new Dictionary<int, CallDefinition>();
			foreach (CallDefinition callDef in callList)
			{
				dictionary.Add(callDef.BlockNumber, callDef);
			}
			return dictionary;
		}

		public CDataItem FindParameter(int nIndex)
		{
			// Valid indexes run from 0 to Count - 1; anything else, including any index on an
			// empty list, returns null.
			if (nIndex < 0 || nIndex > ParamList.Count - 1)
				return null;
			return ParamList[nIndex];
		}

		public void SetParamsOrLocalsDirty(bool bSet)
		{
			// Writes the row column directly, so no Changed_Event is raised, unlike setting
			// IsPLDirty.
			_isPLDirty = bSet;
		}

		public string GetModuleName()
		{
			return Name;
		}

		public void SetModuleName(string csPath)
		{
			Name = csPath;
		}

		/// <summary>
		/// Like SetBuildMinorNumber, this writes the row without raising Changed_Event, unlike the
		/// MajorVersion setter.
		/// </summary>
		public void SetBuildMajorNumber(uint l)
		{
			_majorVersion = l;
		}

		public void SetBuildMinorNumber(uint l)
		{
			_minorVersion = l;
		}

		public void UpdateParams(List<CDataItem> newParamList)
		{
			// DataWorks receives the old and new lists before the swap. Afterwards ParamList is
			// the caller's list itself, neither copied nor re-sorted.
			DataWorks.UpdateParams(ParamList, newParamList);
			ParamList = newParamList;
		}


		public void UpdateLocals(List<CDataItem> newLocalList)
		{
			// Same order as UpdateParams: DataWorks sees the old and new lists first, then
			// LocalList becomes the caller's list.
			DataWorks.UpdateLocals(LocalList, newLocalList);
			LocalList = newLocalList;
		}

		public void ClearXRef()
		{
			// Removes the cross-reference records stored under this chart's OID.
			DataWorks.XRef.DeleteChartRecords(OID);
		}

		public virtual bool CanEditInFlowView()
		{
			return (FCKind.ExtModule != Kind);
		}

		public uint GetBuildMajorNumber()
		{
			return _majorVersion;
		}

		public uint GetBuildMinorNumber()
		{
			return _minorVersion;
		}

		public string GetConfigDLLPath()
		{
			return _configDLLPath;
		}

		public void SetConfigDLLPath(string csPath)
		{
			_configDLLPath = csPath;
		}

		public bool HasConfigDLLPath()
		{
			// Only the empty string counts as no path; a null path returns true.
			return _configDLLPath != "";
		}

		public void SetChartFileNum(uint nNum)
		{
			_chartNumber = nNum;
		}

		public uint GetChartFileNum()
		{
			return _chartNumber;
		}

		public bool HasModuleName()
		{
			return Name != "";
		}

		public bool AreParamsOrLocalsDirty()
		{
			return _isPLDirty;
		}

		public void SetChartUnused(bool bU)
		{
			Unused = bU;
		}

		public void SetFlowchartKind(FCKind eKind)
		{
			Kind = eKind;
		}

		/// <summary>
		/// Returns in pName the adorned name numbered by order. Order is zero-based and shown
		/// one-based, with an extra space under 10 to align the columns.
		/// Charts that are not standard come back empty.
		/// </summary>
		public void GetFullyAdornedName(out string pName, int nLen)
		{
			GetAdornedName(out pName, nLen);
			string sToType = "";
			if (Kind == FCKind.Standard)
			{
				// Example: _order 0 gives "1.    chart (S)" and _order 9 gives "10.   chart (S)";
				// the spacing drops by one space so the names line up.
				int nOrder = _order + 1;
				if (nOrder < 10)
					sToType = string.Format("{0}.    {1}", nOrder, pName);
				else
					sToType = string.Format("{0}.   {1}", nOrder, pName);
			}
			pName = sToType;
		}
		#endregion
	}
}
