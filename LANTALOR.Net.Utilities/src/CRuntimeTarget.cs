/*
 * Answers per-target questions for project runtime targets identified by TargetType: which
 * features a target supports, its scan interval and screen size limits, which data item types it
 * accepts, whether a computer name is valid, which files a download includes, what a project zip
 * should contain, its runtime folder name, and whether a project's INI version matches a runtime
 * version. Most members are static predicates or switches over TargetType, backed by the constant
 * tables at the top. Several return a bool status and raise App.DebugAssert for types they do not
 * handle. Download extensions are walked like an iterator: GetFirstDownloadExtension resets a
 * position the caller holds, GetNextDownloadExtension advances it, and the optional and wildcard
 * queries read the parallel flag table at that position. Each of these chooses the with-screens or
 * without-screens tables through CanProjectTypeHaveScreens, while GetZippedFilespecList and
 * GetRuntimeDirectoryPath build on GetRuntimeDirectoryName.
 */
using LANTALOR.Net.Utilities.Resources;
namespace LANTALOR.Net.Utilities
{
	public partial class CRuntimeTarget
	{
		public const int kCHOOSE_TARGET_MESSAGE_LENGTH			= 256;

		/// <summary>
		/// Download flags are bit masks: bit 0x0001 marks an extension optional and bit 0x0010
		/// allows a wildcard, while kDL_REQUIRED is the absence of both.
		/// IsDownloadExtenstionOptional and IsDownloadExtenstionWildcard each test one bit, so
		/// kDL_OPTIONAL_WILDCARD (0x0011) answers true to both.
		/// </summary>
		public const int kDL_REQUIRED							= 0x0000;
		public const int kDL_OPTIONAL							= 0x0001;
		public const int kDL_WILDCARD_EXT						= 0x0010;    // set this bit if this particular ext should support wildcards - e.g. display *.cll, etc. 
		public const int kDL_OPTIONAL_WILDCARD					= kDL_WILDCARD_EXT|kDL_OPTIONAL;

		/// <summary>
		/// GetDefaultScreenSize subtracts these from the base size; for SelroRiaNT that gives 640-5
		/// = 635 wide and 480-41 = 439 high.
		/// </summary>
		public const int kWIDTH_ADJUST_NT						=   5;		 //  This is how much we keep the current screen size dialog from 
																			 //  exceeding the screen
		public const int kHEIGHT_ADJUST_NT						=  41;
																			
		/// <summary>
		/// Used for SelroRiaRuntimePC and DynaProPC: 800-0 = 800 wide and 600-44 = 556 high.
		/// </summary>
		public const int kWIDTH_ADJUST_CE						=   0;		 //  This is how much we keep the current screen size dialog from 
		public const int kHEIGHT_ADJUST_CE						=  44;		 //  exceeding the screen

		static public readonly int nErrorMessageLen				= 255;	//	Maximum error message length
		static public readonly int nProjectTargetLen			= 80;   //	Maximum project target string length
																		
		/// <summary>
		/// IsValidComputerName rejects any name longer than this, or empty.
		/// </summary>
		static public readonly int nCOMPUTER_NAME_LEN			= 15;					// length of NT computer name

		public const int kSCREEN_WIDTH_NT						= 640;
		public const int kSCREEN_HEIGHT_NT						= 480;
		public const int kSCREEN_WIDTH_CE1						= 800;
		public const int kSCREEN_HEIGHT_CE1						= 600;

		/// <summary>
		/// GetScanIntervalRange returns 2..500 for SelroRiaNT; CE targets reuse kNTSCANMAX as their
		/// upper bound, giving 3..500.
		/// </summary>
		public const int kNTSCANMIN								= 2;
		public const int kNTSCANMAX								= 500;
		public const int kCESCANMIN								= 3;

        /// <summary>
        /// GetRuntimeDirectoryName prefixes these display strings with "RTE " to form runtime
        /// folder names, so editing one also changes the folder name produced for that target.
        /// </summary>
        public const string szSelroRiaNT						= "Certified PC";
		public const string szSelroRiaWinPLC					= "Windows CE - Think & Do WinPLC";
		public const string szSelroRiaRuntimePC				= "Windows CE - AAT RUNtimePC";
		public const string szExorPC							= "Windows CE - Exor PC";
		public const string szExorCEngine						= "Windows CE - Exor CEngine";
		public const string szMomentumCE						= "Windows CE - Momentum M1CE";
		public const string szDynaProPC							= "Windows CE - DynaPro PC";
	    public const string szFC2000CE							= "Windows CE - GE FC2000";
		public const string szEDASCE							= "Windows CE - EDAS CE";
		public const string szPhoenixContactCE					= "Windows CE - Phoenix Contact CE";
        public const string szOLDSelroRiaNT                   = "Windows 2000 or NT Certified PC";
        public const string szOLDSelroRiaWinPLC               = "Windows CE - Think & Do WinPLC";
        public const string szOLDSelroRiaRuntimePC            = "Windows CE - AAT RUNtimePC";
        public const string szOLDExorPC                         = "Windows CE - Exor PC";
        public const string szOLDExorCEngine                    = "Windows CE - Exor CEngine";
        public const string szOLDMomentumCE                     = "Windows CE - Momentum M1CE";
        public const string szOLDDynaProPC                      = "Windows CE - DynaPro PC";
        public const string szOLDFC2000CE                       = "Windows CE - GE FC2000";
        public const string szOLDEDASCE                         = "Windows CE - EDAS CE";
        public const string szOLDSolterelWinPLC                 = "Windows CE - Solterel WinPLC";

		public const string szFIND_CE_RUNTIME					= "Find CE Runtime...";
		/// <summary>
		/// VersionsMatch appends this to the uppercased project path when the path does not already
		/// contain it.
		/// </summary>
		public const string szINIExtension						= ".INI";
		public const string szINISection						= "Project Status";
		public const string szINIVersionEntry					= "Version";

		/// <summary>
		/// IsValidComputerName sets this message for every rejected name on a target it recognises.
		/// </summary>
		public const string szInvalidTCPIPName					= "The computer name is invalid. The name can contain up to 15 alphanumeric and dash characters. The first and the last character must be alphanumeric.";
		public const string szInvalidNTName						= "The computer name is invalid. The name can contain 15 characters.";

		/// <summary>
		/// Returned by VersionsMatch; UnknownError covers an unreadable version and a version
		/// string that does not split into exactly two parts.
		/// </summary>
		public enum VersionMatchCodes
		{
			UnknownError						= -1
			, ProjectNewerThanRuntime			= 0
			, RuntimeAndProjectVersionsMatch	= 1
			, RuntimeNewerThanProject			= 2
		};

        /// <summary>
        /// Read by GetRuntimeTargetString. ControlSuiteRT, OFL and SolterelWinPLC map to an empty
        /// string, which is the same result as a type with no entry.
        /// </summary>
        public static System.Collections.Generic.Dictionary<TargetType, string> TargetStringMap = new System.Collections.Generic.Dictionary<TargetType, string>()
        {
            { TargetType.ControlSuiteRT, ""  },
		    { TargetType.SelroRiaNT, CRuntimeTarget.szSelroRiaNT },
            { TargetType.OFL, "" },
		    { TargetType.SelroRiaWinPLC, szSelroRiaWinPLC  }, 
		    { TargetType.SelroRiaRuntimePC, szSelroRiaRuntimePC  },
            { TargetType.FC2000CE, szFC2000CE  },
		    { TargetType.ExorPC, szExorPC  },
            { TargetType.ExorCEngine, szExorCEngine  },
            { TargetType.DynaProPC ,szDynaProPC  },
            { TargetType.MomentumCE ,szMomentumCE  },
            { TargetType.EDASCE ,szEDASCE  },
            { TargetType.PhoenixContactCE, szPhoenixContactCE },
		    { TargetType.SolterelWinPLC, "" }
        };

		/// <summary>
		/// nNumberTargetsInProduct is computed from this array during static initialisation, which
		/// runs in declaration order, so the count must stay declared after the array or it would
		/// read a null array.
		/// </summary>
		static public readonly TargetType [] SupportedTargets =
		{
			TargetType.SelroRiaNT,
			TargetType.SelroRiaWinPLC,
			TargetType.PhoenixContactCE
		};

		static public readonly int nNumberTargetsInProduct = SupportedTargets.Length;

		/// <summary>
		/// nNumberLegacyTargets depends on this array for the same reason and must stay declared
		/// after it.
		/// </summary>
		static public readonly TargetType[] LegacyTargets =
		{
			TargetType.SolterelWinPLC,
			TargetType.EDASCE
		};

		static public readonly int nNumberLegacyTargets = LegacyTargets.Length;

		/// <summary>
		/// GetChangingTypeWarning indexes this array by the integer value of TargetType, so each
		/// message's position must equal its target's value; inserting or reordering an entry
		/// shifts every warning after it.
		/// </summary>
		static public readonly string[] szChoosingTarget =
		{	
			"Invalid Target Selection: ControlSuiteRT no longer supported.",
			"Choosing Certified PC has the following affects: possible loss of your I/O mappings and different I/O.",
			"Invalid Target Selection: OFL.",
			"Choosing WinPLC has the following effects: possible loss of I/O mappings; No SQL or Run Program Blocks; No Data Logging; different I/O.",
			"Choosing RUNtimePC has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging or Live!; " +
				"Screens without metafiles and limited fonts / screen sizes; different I/O. Press F1 for help.",
			"Choosing GE FC2000 has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging; "+
				"different I/O selections. Press F1 for help.",			
			"Choosing Exor PC has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging or Live!; " +
				"Screens without metafiles and limited fonts / screen sizes; different I/O. Press F1 for help.",
			"Choosing Exor CEngine has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging or Live!; " +
				"different I/O selections. Press F1 for help.",
			"Choosing DynaPro PC has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging or Live!; " +
				"Screens without metafiles and limited fonts / screen sizes; different I/O. Press F1 for help.",
			"Choosing Momentum M1CE has the following effects: possible loss of I/O mappings; No SQL or Run Program or Motion Blocks; No Data Logging or Live!; " +
				"Screens without metafiles and limited fonts / screen sizes; different I/O. Press F1 for help.",
			"Choosing EDAS CE has the following effects: possible loss of I/O mappings; No SQL or Run Program Blocks; No Data Logging or Live!; " +
				"different I/O. Please choose the Flat blocks as your default flowchart stencil.",
            	"Choosing Phoenix Contact CE has the following effects: possible loss of I/O mappings; No SQL Blocks; No Data Logging; different I/O."
			};					
		
		/// <summary>
		/// Download extensions for targets without screens. bOptionalExtentensionsWithoutScreens
		/// holds one flag word at the same index for each entry, so both arrays must keep the same
		/// 11 entries in matching order.
		/// </summary>
		static public readonly string[] szTargetExtensionsWithoutScreens =
		{
			".cfg", ".csb", ".csd", ".csf", ".csp", ".map", ".tio", ".zdb", ".ini", ".csi", ".zip",
		};
		/// <summary>
		/// Positions 0, 2, 3 and 5 (.cfg, .csd, .csf, .map) are required, and every other position
		/// is optional.
		/// </summary>
		static public readonly ushort[] bOptionalExtentensionsWithoutScreens =
		{
			kDL_REQUIRED, kDL_OPTIONAL, kDL_REQUIRED, kDL_REQUIRED, kDL_OPTIONAL, kDL_REQUIRED, kDL_OPTIONAL,
			kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL, 
		};
		/// <summary>
		/// Used when CanProjectTypeHaveScreens is true. The first seven entries match the list
		/// without screens, the screen files .css through .tbp follow, and .zdb, .ini, .csi and
		/// .zip end the list. The flag array must keep the same 16 positions.
		/// </summary>
		static public readonly string[] szTargetExtensionsWithScreens =
		{
			".cfg", ".csb", ".csd", ".csf", ".csp", ".map", ".tio", ".css", ".csm", ".csc", ".csr", ".tbp", ".zdb", ".ini", ".csi", ".zip",
		};

		/// <summary>
		/// Index 11 (.tbp) is the only entry that carries the wildcard bit.
		/// </summary>
		static public readonly ushort[] bOptionalExtentensionsWithScreens =
		{
		    kDL_REQUIRED, kDL_OPTIONAL, kDL_REQUIRED, kDL_REQUIRED, kDL_OPTIONAL, kDL_REQUIRED, kDL_OPTIONAL,
			kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL_WILDCARD, kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL, kDL_OPTIONAL
		};

		/// <summary>
		/// GetFamilyAndModTypeFromProjType gives WinPLC family 2 and module type 2, and gives
		/// family 128 to every other defined type.
		/// </summary>
		static public readonly byte btLANTALOR_CE_PC_FAMILY	= 128;
		static public readonly byte btLANTALOR_WINPLC_FAMILY = 2;
		static public readonly byte btLANTALOR_WINPLC_TYPE	= 2;
        

		/// <summary>
		/// Every runtime family this tool knows except OFL and SolterelWinPLC.
		/// </summary>
		static public bool IsControlSuite(TargetType eType)
		{
			// Checks eleven explicit values; a new TargetType member is not recognised until it is
			// added here by hand.
			return (   TargetType.ControlSuiteRT == eType || TargetType.SelroRiaNT == eType
				    || TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}
		
		/// <summary>
		/// Same set as IsControlSuite without ControlSuiteRT; IsValidNTProjectType checks the
		/// identical ten types.
		/// </summary>
		static public bool IsSelroRia(TargetType eType)
		{
			return (   TargetType.SelroRiaNT == eType || TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType
				    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}

		static public bool IsControlSuiteRT(TargetType eType)
		{
			return (TargetType.ControlSuiteRT == eType);
		}

		static public bool IsControlSuiteNT(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType);
		}

		/// <summary>
		/// Only OFL counts as incompatible, so UndefinedRT and SolterelWinPLC return false here.
		/// </summary>
		static public bool IsNotCompatible(TargetType eType)
		{
			return (TargetType.OFL == eType);
		}

		static public bool IsWinPLC(TargetType eType)
		{
			return (TargetType.SelroRiaWinPLC == eType);
		}

		static public bool RuntimePC(TargetType eType)
		{
			return (TargetType.SelroRiaRuntimePC == eType);
		}

		static public bool IsFC2000CE(TargetType eType)
		{
			return (TargetType.FC2000CE == eType);
		}
		/// <summary>
		/// Returns an empty string for a type with no map entry instead of throwing
		/// KeyNotFoundException.
		/// </summary>
		static public string GetRuntimeTargetString(TargetType eType)
		{
            return TargetStringMap.ContainsKey(eType) ? TargetStringMap[eType] : "";
		}
					  
		static public bool IsValidNTProjectType(TargetType eType)
		{
			return (   TargetType.SelroRiaNT == eType || TargetType.SelroRiaWinPLC == eType|| TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType 
				    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}

		/// <summary>
		/// Every download-extension method and GetZippedFilespecList branch on this result: true
		/// selects the 16-entry with-screens tables and adds the screen file specs.
		/// </summary>
		static public bool CanProjectTypeHaveScreens(TargetType eType)
		{
			return (   TargetType.SelroRiaNT == eType || TargetType.SelroRiaRuntimePC == eType|| TargetType.ExorPC == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.PhoenixContactCE == eType);
		}

		/// <summary>
		/// Metafiles, SQL, data logging and Live each accept only SelroRiaNT.
		/// </summary>
		static public bool CanProjectTypeHaveMetafiles(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType);
		}

		static public bool CanProjectTypeHaveMotion(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType || TargetType.SelroRiaWinPLC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}

		static public bool CanProjectTypeHaveRunProgram(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType || TargetType.PhoenixContactCE == eType);
		}

		static public bool CanProjectTypeHaveSQL(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType);
		}
	
		/// <summary>
		/// Checks nine types: every IsSelroRia type except SelroRiaNT. MustProjectBeDownloaded and
		/// IsWinCETarget test the same nine.
		/// </summary>
		static public bool CanProjectBeDownloaded(TargetType eType)
		{
			return (   TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType
				    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}

		/// <summary>
		/// Its set matches CanProjectBeDownloaded, so every target that can be downloaded must be.
		/// CanRunOnLocal is its negation.
		/// </summary>
		static public bool MustProjectBeDownloaded(TargetType eType)
		{
			return (   TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType 
				    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}

		/// <summary>
		/// True for SelroRiaNT, and also for any type outside the download set, such as OFL or
		/// UndefinedRT.
		/// </summary>
		static public bool CanRunOnLocal(TargetType eType)
		{
			return !MustProjectBeDownloaded(eType);
		}

		static public bool IsWinCETarget(TargetType eType)
		{			 
			return (   TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType
                    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.MomentumCE == eType || TargetType.DynaProPC == eType || TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}
		static public bool SupportsDataLogging(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType);
		}
		static public bool SupportsLive(TargetType eType)
		{
			return (TargetType.SelroRiaNT == eType);
		}
		/// <summary>
		/// Among the IsSelroRia types, only MomentumCE and DynaProPC are left out here.
		/// </summary>
		static public bool CanProjectBeZipped(TargetType eType)
		{
			return (   TargetType.SelroRiaNT == eType	|| TargetType.SelroRiaWinPLC == eType || TargetType.SelroRiaRuntimePC == eType || TargetType.FC2000CE == eType 
				    || TargetType.ExorPC == eType || TargetType.ExorCEngine == eType
					|| TargetType.EDASCE == eType || TargetType.PhoenixContactCE == eType);
		}
		/// <summary>
		/// On success writes both bounds. For an unhandled type it asserts, returns false and
		/// leaves nMin and nMax as the caller set them.
		/// </summary>
		static public bool GetScanIntervalRange(TargetType eType, ref int nMin, ref int nMax)
		{
			bool bStatus = true;

			switch (eType)
			{
				case (TargetType.SelroRiaNT):
				{
					nMin = kNTSCANMIN;
					nMax = kNTSCANMAX;
					break;
				}
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.FC2000CE):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.MomentumCE):
				case (TargetType.DynaProPC):
				case (TargetType.EDASCE):
				case (TargetType.PhoenixContactCE):
				{
					nMin = kCESCANMIN;
					nMax = kNTSCANMAX;
					break;
				}
				default:
				{
					App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 237, "GetScanIntervalRange",
												 "D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
					bStatus = false;
					break;
				}
			}
			return bStatus;
		}
		/// <summary>
		/// Gives the width and height to subtract from the base screen size. PhoenixContactCE and
		/// any unlisted type reach the default branch, which asserts and returns false with the ref
		/// values unchanged.
		/// </summary>
		static public bool GetScreenSizeDiff(TargetType eType, ref int nWidth, ref int nHeight)
		{
			bool bStatus = true;
			switch (eType)
			{
				case (TargetType.SelroRiaNT):
				{
					nWidth  = kWIDTH_ADJUST_NT;
					nHeight = kHEIGHT_ADJUST_NT;
					break;
				}
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.DynaProPC):
				{
					nWidth  = kWIDTH_ADJUST_CE;
					nHeight = kHEIGHT_ADJUST_CE;
					break;
				}
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.FC2000CE):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.MomentumCE):
				case (TargetType.EDASCE):
				{
					nWidth  = 0;
					nHeight = 0;
					break;
				}
				default:
				{
						App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 273, "GetScreenSizeDiff",
														"D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
						bStatus = false;
						break;
					}
			}
			return bStatus;
		}
		
		static public bool GetDefaultScreenSize(TargetType eType, ref int nWidth, ref int nHeight)
		{
			bool bStatus = true;

			int  nWidthDiff = 0, nHeightDiff = 0;
			// The status is not checked. If the call fails, the differences stay 0 and the switch
			// below decides the result on its own.
			GetScreenSizeDiff(eType, ref nWidthDiff, ref nHeightDiff);
			
			switch (eType)
			{
				// For example, SelroRiaNT gives 640-5 = 635 by 480-41 = 439.
				case (TargetType.SelroRiaNT):
				{
					nWidth  = kSCREEN_WIDTH_NT  - nWidthDiff;
					nHeight = kSCREEN_HEIGHT_NT - nHeightDiff;
					break;
				}
				// SelroRiaRuntimePC and DynaProPC give 800-0 = 800 by 600-44 = 556.
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.DynaProPC):
				{
					nWidth  = kSCREEN_WIDTH_CE1  - nWidthDiff;
					nHeight = kSCREEN_HEIGHT_CE1 - nHeightDiff;
					break;
				}
				// These targets report 0 by 0. FC2000CE and PhoenixContactCE are not listed here,
				// so they reach the default branch and return false.
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.MomentumCE):
				case (TargetType.EDASCE):
				{
						nWidth  = 0;
						nHeight = 0;
						break;
					}
				default:
				{
						App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 311, "GetDefaultScreenSize",
														"D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
						bStatus = false;
						break;
					}
			}
			
			return bStatus;
		}

		/// <summary>
		/// For a type outside IsValidNTProjectType it asserts and returns an empty string.
		/// </summary>
		static public string GetChangingTypeWarning(TargetType eType)
		{
			string szString = "";
			if (IsValidNTProjectType(eType))  
				szString = szChoosingTarget[(int)eType];
			else 
				App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 326, "GetChangingTypeWarning",
												"D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
			return szString;
		}


		/// <summary>
		/// SelroRiaNT accepts whatever IsSelroRiaNTType accepts. The CE targets run the same check
		/// and also reject type 12. Unlisted targets assert and return false.
		/// </summary>
		static public bool IsDataTypeValidForTargetType(TargetType eType, int nDataItemType)
		{
			bool bStatus = true;
			switch (eType)
			{
				case (TargetType.SelroRiaNT):
				{
					bStatus = IsSelroRiaNTType(nDataItemType);
					break;
				}
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.FC2000CE):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.MomentumCE):
				case (TargetType.DynaProPC):
				case (TargetType.EDASCE):
				case (TargetType.PhoenixContactCE):
				{				
					bStatus = IsSelroRiaNTType(nDataItemType);
					if (bStatus)
					{
						// make sure that we are not using a data type not allowed in WinPLC and RT
						switch (nDataItemType)
						{
							// For example, type 12 passes IsSelroRiaNTType because neither of its
							// reject lists contains it, yet it is refused here for CE targets.
							case 12:
							{
								bStatus = false;
								break;
							}
						}
					}
					break;
				}
				default:
				{
						App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 365, "IsDataTypeValidForTargetType",
													"D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
						bStatus = false;
						break;
					}
			}
			return bStatus;
		}
		
		/// <summary>
		/// Starts an extension walk: sets nPosition to 0 and returns the first entry, which is .cfg
		/// in both tables. Always returns true.
		/// </summary>
		static public bool GetFirstDownloadExtension(TargetType eType, ref int nPosition, ref string szExtension, int nLen)
		{
			bool bStatus = true;

			if (CanProjectTypeHaveScreens(eType))
			{
				nPosition  = 0;
				szExtension = szTargetExtensionsWithScreens[nPosition];
			}
			else
			{
				nPosition  = 0;
				szExtension = szTargetExtensionsWithoutScreens[nPosition];
			}

			return bStatus;
		}
		/// <summary>
		/// Advances the caller's nPosition and returns the extension at the new position. When the
		/// index leaves the table it returns false and leaves szExtension unchanged, although
		/// nPosition has still moved. For example, without screens, calls from positions 0 to 9
		/// succeed, and the call from position 10 returns false with nPosition at 11. eType must
		/// match the value passed to GetFirstDownloadExtension so that the same table is walked.
		/// </summary>
		static public bool GetNextDownloadExtension(TargetType eType, ref int nPosition, ref string szExtension, int nLen)
		{
			bool bStatus = true;

			if (CanProjectTypeHaveScreens(eType))
			{
				nPosition ++;		// advance to the next position
				if (nPosition >= szTargetExtensionsWithScreens.Length || nPosition < 0) 
					bStatus = false; 
				else 
					szExtension = szTargetExtensionsWithScreens[nPosition];
			}
			else
			{
				nPosition ++;		// advance to the next position
				if (nPosition >= szTargetExtensionsWithoutScreens.Length || nPosition < 0) 
					bStatus = false; 
				else 
					szExtension = szTargetExtensionsWithoutScreens[nPosition];
			}

			return bStatus;		
		}
		/// <summary>
		/// Returns 16 for screen-capable targets and 11 otherwise; valid positions run from 0 to
		/// this count minus one.
		/// </summary>
		static public int GetNumberDownloadExtensions(TargetType eType)
		{
			int nWhatToReturn = 0;
			if (CanProjectTypeHaveScreens(eType))
				nWhatToReturn = szTargetExtensionsWithScreens.Length;
			else
				nWhatToReturn = szTargetExtensionsWithoutScreens.Length;
			return nWhatToReturn;
		}
		/// <summary>
		/// Tests only the kDL_OPTIONAL bit, so kDL_OPTIONAL_WILDCARD also reads as optional. An
		/// out-of-range position returns false and leaves bOptional unchanged.
		/// </summary>
		static public bool IsDownloadExtenstionOptional(TargetType eType, int nPosition, ref bool bOptional)
		{
			bool bStatus = true;
			if (CanProjectTypeHaveScreens(eType))
			{
				if (nPosition >= bOptionalExtentensionsWithScreens.Length || nPosition < 0) 
					bStatus = false;
				else 
					bOptional = (bOptionalExtentensionsWithScreens[nPosition] & kDL_OPTIONAL) != 0;
			}
			else
			{
				if (nPosition >= bOptionalExtentensionsWithoutScreens.Length || nPosition < 0) 
					bStatus = false;
				else
					bOptional = (bOptionalExtentensionsWithoutScreens[nPosition] & kDL_OPTIONAL) != 0;
			}
			return bStatus;
		}

		/// <summary>
		/// Bounds are checked against the extension array but the flag array is read, which is why
		/// both must keep the same length. With screens, position 11 (.tbp) gives true and every
		/// other position gives false.
		/// </summary>
		static public bool IsDownloadExtenstionWildcard(TargetType eType, int nPosition, ref bool bWildcard)
		{
			bool bStatus = true;
			if (CanProjectTypeHaveScreens(eType))
			{
				if (nPosition >= szTargetExtensionsWithScreens.Length || nPosition < 0) 
					bStatus = false;
				else
					bWildcard = ((bOptionalExtentensionsWithScreens[nPosition] & kDL_WILDCARD_EXT) != 0);
			}
			else
			{
				if (nPosition >= szTargetExtensionsWithoutScreens.Length || nPosition < 0) 
					bStatus = false;
				else
					bWildcard = ((bOptionalExtentensionsWithoutScreens[nPosition] & kDL_WILDCARD_EXT) != 0);
			}
			return bStatus;
		}

		/// <summary>
		/// Only the ten IsSelroRia types can pass. ControlSuiteRT and unlisted types return false
		/// without setting szMessage.
		/// </summary>
		static public bool IsValidComputerName(TargetType eType, string szCompName, ref string szMessage, int nMsgLen)
		{
			bool bStatus = true;

			string szCompNameCpy = szCompName;
			switch(eType)
			{
				case (TargetType.SelroRiaNT):
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.FC2000CE):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.DynaProPC):
				case (TargetType.MomentumCE):
				case (TargetType.EDASCE):
				case (TargetType.PhoenixContactCE):
				{
					// names must be between 1 and kCOMPUTER_NAME_LEN
					int nLength = szCompNameCpy.Length;
					// For example, an empty name or one of 16 characters fails here before any
					// character is examined.
					if (nLength < 1 || nLength > nCOMPUTER_NAME_LEN)
					{
						bStatus = false;
					}
					else
					{
						// first and last char must be alpha
						bool bAlphaFirst   = char.IsLetter(szCompNameCpy[0]);
						// char.IsLetter on both ends means a leading or trailing digit fails:
						// "PC1" is rejected while "PC-A" passes. A one-character name uses the
						// same character for both checks and skips the loop.
						bool bAlphaLast    = char.IsLetter(szCompNameCpy[nLength-1]);
						if (bAlphaFirst && bAlphaLast) 
						{
							// Checks only the inner characters, from index 1 to nLength-2. Any
							// character other than a letter, digit or '-' clears bStatus, and the
							// loop keeps going after the first failure.
							int i = 1;
							while (i < (nLength-1))
							{
								if (char.IsLetterOrDigit(szCompNameCpy[i]) || '-' == szCompNameCpy[i])
								{

								}
								else
									bStatus = false;
								i++;
							}
						}
						else
						{
							bStatus = false;
						}
					}
					
					// show incorrect dialog
					if (!bStatus)
					{
						szMessage = szInvalidTCPIPName;
					}
					break;
				}
				case (TargetType.ControlSuiteRT):
				default:				// invalid name
				{
					bStatus = false;
					break;
				}
			}
			return bStatus;
		}


		/// <summary>
		/// Builds quoted file specifications for zipping a project. csProjectPath is joined to
		/// names with no separator added, so it must end with one. Each spec starts with the quote
		/// carried in sz_cPP and ends with its own closing quote, and specs in one string are
		/// separated by spaces.
		/// </summary>
		static public bool GetZippedFilespecList(TargetType eType , string  csProjectPath, string  csProjectFileName,
															ref string  csFileSpec, ref string  csAddnlFilesSpec,
															ref string  csIncludeOnlyFollowing)
		{
			bool bStatus = true;

			string sz_cPP = "\"" + csProjectPath;							// Project path with opening quote
			string sz_cPN = sz_cPP + csProjectFileName;						// Path and project name - no extensions

			switch (eType)
			{
				// Zips the whole root and limits subfolders to Docs, any folder matching "RTE *",
				// HMI and Thumbs.
				case (TargetType.SelroRiaNT):
				{
					csFileSpec = sz_cPP  + "*.*\"";  // zip root diretory
					csAddnlFilesSpec = sz_cPP + "*.*\"";	// zip root diretory
					// build include list depending on current RTE directory name
					string sz_RTDir = "RTE ";
					sz_RTDir += "*";
					csIncludeOnlyFollowing = "\"Docs\\*.*\" \"" + sz_RTDir + "\\*.*\" \"HMI\\*\" \"Thumbs\\*.*\"";
					break;
				}
				// These targets include only their own runtime folder and HMI.
				// GetRuntimeDirectoryName handles all three, giving "RTE " followed by the
				// target's display string; its status is not checked.
				case (TargetType.SelroRiaWinPLC):
				case (TargetType.EDASCE):
				case (TargetType.PhoenixContactCE):
				{
					csFileSpec = sz_cPP  + "*.*\"";		// zip root diretory
					csAddnlFilesSpec = sz_cPP  + "*.*\"";	// zip root diretory
					string sz_RTDir;
					GetRuntimeDirectoryName(eType, out sz_RTDir);
					csIncludeOnlyFollowing = "\"" + sz_RTDir + "\\*.*\" \"HMI\\*\"";
					break;
				}
				// Lists each project file separately as quoted path, project name and extension.
				// For example, path "X\" and name "Job" give "X\Job.prj" in quotes followed by a
				// space. These cases leave csIncludeOnlyFollowing unset and assign
				// csAddnlFilesSpec only when the target has screens.
				case (TargetType.SelroRiaRuntimePC):
				case (TargetType.FC2000CE):
				case (TargetType.ExorPC):
				case (TargetType.ExorCEngine):
				case (TargetType.DynaProPC):
				case (TargetType.MomentumCE):
				{
					csFileSpec = sz_cPN + ".prj\" " + sz_cPN + ".cfg\" " + sz_cPN + ".fcn\" ";
					csFileSpec = csFileSpec + sz_cPN + ".ini\" " + sz_cPN + ".trk\" " + sz_cPN + ".mdb\" " + sz_cPN + ".csb\" ";
					csFileSpec = csFileSpec + sz_cPN + ".csd\" " + sz_cPN + ".csf\" " + sz_cPN + ".csp\" " + sz_cPN + ".map\" ";
					
					//  ControlSuite.DL will have extensions of .css, .csm, .csc, .csr, .tbp, .twm
					//  Also note that if some of these files do not exist this will put the zip operation into 
					//  a failiure mode and make the download situation available
					//  do not include these extensions if ControlSuiteRT
					csFileSpec = csFileSpec + sz_cPN + ".tio\" " + sz_cPP + "fcont.cnt\" " + sz_cPP + "de*.cnt\" " + sz_cPP + "cht*.flw\" " + sz_cPP + "cht*.cpl\" ";

					// Among this case's targets, screens add the .SCN, .tbp, .rec, .msg and screen
					// files. The metafile branch never runs here, because only SelroRiaNT has
					// metafiles.
					if (CanProjectTypeHaveScreens(eType))
					{
						// For the targets in this case that CanProjectTypeHaveScreens accepts,
						// csAddnlFilesSpec is replaced by the .SCN spec rather than appended to.
						csAddnlFilesSpec = sz_cPP + "*.SCN\" ";
						csFileSpec = csFileSpec + sz_cPP + "*.tbp\" " + sz_cPP + "*.rec\" " + sz_cPN + ".msg\" " + sz_cPP + "scrwrksg.con\" ";
						csFileSpec = csFileSpec + sz_cPN + ".css\" " + sz_cPN + ".csm\" " + sz_cPN + ".csc\" " + sz_cPN + ".csr\" ";
						if (CanProjectTypeHaveMetafiles(eType))
						{
							csFileSpec = csFileSpec + sz_cPN + "*.twm\" ";
						}
					}
					break;
				}
				default:
				{
					bStatus = false;
					App.DebugAssert(false, Project_Resources.IDS_INTERNAL_ERROR, 604, "GetZippedFilespecList",
										 "D:\\.DALSALIA\\LANTALOR.Net\\Utilities\\RuntimeTarget.cs");
					break;
				}
			}
			return bStatus;
		}

		/// <summary>
		/// WinPLC maps to its own family and type, and UndefinedRT fails with the refs unchanged.
		/// Every other value, including OFL and ControlSuiteRT, gets family 128, with the enum's
		/// integer value cast to a byte as the module type.
		/// </summary>
		static public bool GetFamilyAndModTypeFromProjType(TargetType eType, ref byte btFamily, ref byte btModType)
		{
			bool bStatus = true;
			if (eType == TargetType.SelroRiaWinPLC)
			{
				btFamily  = btLANTALOR_WINPLC_FAMILY;
				btModType = btLANTALOR_WINPLC_TYPE;
			}
			else if (eType != TargetType.UndefinedRT)
			{
				btFamily  = btLANTALOR_CE_PC_FAMILY;
				btModType = (byte)eType;
			}
			else
			{
				bStatus = false;
			}
			return bStatus;
		}
					
		//  compare the project's version from its ini file with the runtime's version
		public static VersionMatchCodes VersionsMatch
		(
			string csProjectPathAndName,
			uint dwRTVersion
		)
		{
			// Starts as a match, so only a readable version that differs changes the result.
			VersionMatchCodes nWhatToReturn = VersionMatchCodes.RuntimeAndProjectVersionsMatch;
			string csPandN = csProjectPathAndName;
			csPandN = csPandN.ToUpper();		// this thing is case sensitive!!
			// IndexOf searches the whole uppercased path, so a path that already contains ".INI"
			// anywhere is left as it is. For example, "C:\Job" becomes "C:\JOB.INI".
			if (-1 == csPandN.IndexOf(CRuntimeTarget.szINIExtension))
			    csPandN = csPandN + CRuntimeTarget.szINIExtension;
			// A zero status from GetVersionString counts as failure and gives UnknownError.
			int nStatus = GetVersionString(out string szVersionString, csPandN);
			if (nStatus == 0)
			{
				nWhatToReturn = VersionMatchCodes.UnknownError;
			}
			else
			{
				// translate dwRTVersion into character string of
				// the form <major version number . minor version number>

				ushort wRTVersion =(ushort)((dwRTVersion >>  CRuntimeTarget.kDL_WILDCARD_EXT) & 0xffff);
				
				// Major version => upper 8 bits of short
				int nRTMajorVersion = (wRTVersion >> 8) & 0xff;

				// Minor version => lower 8 bits of short
				int nRTMinorVersion = wRTVersion & 0xff;

				// The decoding above takes bits 16 to 31 of dwRTVersion, because kDL_WILDCARD_EXT
				// is 0x10 and so acts as a 16-bit shift. For example, 0x02030000 gives major 2 and
				// minor 3.
				int nProjectMajorVersion = 0, nProjectMinorVersion = 0;
				// The project version must be exactly "major.minor": "2.3" gives two parts, while
				// "2" or "2.3.1" give UnknownError. int.Parse throws FormatException on a
				// non-numeric part such as "2.x".
				string[] words = szVersionString.Split('.');
				if (words.Length != 2) 
				{  
					nWhatToReturn = VersionMatchCodes.UnknownError;
				}
				else
				{
					nProjectMajorVersion = int.Parse(words[0]);
					nProjectMinorVersion = int.Parse(words[1]);
					
					if (nProjectMajorVersion != nRTMajorVersion || nProjectMinorVersion != nRTMinorVersion)
					{
						// Major is compared first, then minor. With runtime 2.3, project 2.4 or
						// 3.0 is newer than the runtime, while 2.2 or 1.9 is older.
						if (nProjectMajorVersion > nRTMajorVersion || (nProjectMajorVersion == nRTMajorVersion && nProjectMinorVersion > nRTMinorVersion))
							nWhatToReturn = VersionMatchCodes.ProjectNewerThanRuntime;
						else
							nWhatToReturn = VersionMatchCodes.RuntimeNewerThanProject;
					}
				}
			}
			return nWhatToReturn;
		}
		
		/// <summary>
		/// Returns "RTE " plus the display string for six targets. Any other type gets an empty
		/// name and false, and GetZippedFilespecList and GetRuntimeDirectoryPath depend on this.
		/// </summary>
		public static bool GetRuntimeDirectoryName(TargetType eType, out string csDirectoryName)
		{
			bool bStatus = true;

			csDirectoryName = "RTE ";
			switch(eType)
			{
				case (TargetType.SelroRiaNT):
				{
					csDirectoryName = csDirectoryName + szSelroRiaNT;
					break;
				}	
				case (TargetType.SelroRiaWinPLC):
				{
					csDirectoryName = csDirectoryName + szSelroRiaWinPLC;
					break;
				}	
				case (TargetType.SelroRiaRuntimePC):
				{
					csDirectoryName = csDirectoryName + szSelroRiaRuntimePC;
					break;
				}	
				case (TargetType.FC2000CE):
				{
					csDirectoryName = csDirectoryName + szFC2000CE;
					break;
				}	
				case (TargetType.EDASCE):
				{
					csDirectoryName = csDirectoryName + szEDASCE;
					break;
				}	
				case (TargetType.PhoenixContactCE):
				{
					csDirectoryName = csDirectoryName + szPhoenixContactCE;
					break;
				}
				default:				// invalid name
				{
					csDirectoryName = "";
					bStatus = false;
					break;
				}
			}

			return bStatus;
		}
		/// <summary>
		/// Appends the folder name directly to csProjectPath, so the path must end with a
		/// separator. On failure, csFullPath is left untouched.
		/// </summary>
		public static bool GetRuntimeDirectoryPath(TargetType eType, string csProjectPath, ref string csFullPath)
		{
			bool bStatus = true;
			string csDirectoryName;

			// Get the new directory
			bStatus = GetRuntimeDirectoryName(eType, out csDirectoryName);
			if (bStatus)
			{
				// Build a new path
				csFullPath = csProjectPath + csDirectoryName;			
			}
			return bStatus;
		}
		
		// Convenience function for testing whether an item is a LANTALOR data type
		public static bool IsSelroRiaType(int nDataItemType)
		{
			// Check for data types that LANTALOR does not support
			switch (nDataItemType)
			{
				// The listed types fall through to return false, and every other value, including
				// negatives, returns true.
				case 11:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 20:
				case 30:
				case 31:
				case 32:
				break;

				default:
				return true;                                 
			}
			return false;
		}
 
		public static bool IsSelroRiaNTType(int nDataItemType)			
		{
			// Types 20 and 21 are accepted on NT even though the base check rejects 20. Types 9,
			// 18, 38 and 40 are rejected. Everything else falls back to IsSelroRiaType.
			switch (nDataItemType)
			{
				case 20:
				case 21:
				break;

				// These are NOT acceptable!
				case 9:
				case 18:
				case 38:
				case 40:
				return false;

				default:
				// For example, 11 reaches this default and IsSelroRiaType rejects it, while 12 is
				// accepted by both methods.
				return IsSelroRiaType(nDataItemType);    // do it like this for inheritance of data types
			}
			return true;
		}              
	}

}
