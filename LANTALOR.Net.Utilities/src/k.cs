/*
 * Holds the shared constants for the program and a set of static lookup dictionaries. The
 * dictionaries translate between data item types, field types, block types, display text, alias
 * prefixes, object ids, filter bits and data entry kinds. Field initializers create the
 * dictionaries empty, and the static constructor then fills them once by calling six initializer
 * methods, each of which writes only to its own maps. Several of these methods build a reverse map
 * by walking a forward map they have just filled, so the forward values must be unique or
 * Dictionary.Add throws. Reading a constant is resolved at compile time and never runs the static
 * constructor, while touching any dictionary or RUN_FILENAME_EXTS does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace LANTALOR.Net.Utilities
{   
    /// <summary>
    /// Static class, so it is never instantiated. Every dictionary here is process-wide state, and
    /// a change made through one caller's reference is seen by all others.
    /// </summary>
    public static class k
    {

        /// <summary>
        /// Object id per data item type, 17 entries. Readonly only stops the field from being
        /// reassigned; entries can still be added or removed through the public reference.
        /// </summary>
        public static readonly Dictionary<DataItemType, COID> DIType2OID = new Dictionary<DataItemType, COID>();
        /// <summary>
        /// Alias prefix per data item type, 21 entries. All come from UIResources_Invariant except
        /// Null, which is the literal "null". There is no reverse map here, so prefixes shared by
        /// several types do no harm.
        /// </summary>
        public static readonly Dictionary<DataItemType, string> DIType2Alias = new Dictionary<DataItemType, string>();
        /// <summary>
        /// Display name per data item type, 27 entries. It includes constant, date, time and
        /// Move-source kinds that have no object id in DIType2OID.
        /// </summary>
        public static readonly Dictionary<DataItemType, string> DIType2Text = new Dictionary<DataItemType, string>();
        /// <summary>
        /// Inverse of DIType2Text. Keys use the default string comparer, so a lookup must match the
        /// display text exactly, including case.
        /// </summary>
        public static readonly Dictionary<string, DataItemType> Text2DIType = new Dictionary<string, DataItemType>();

        /// <summary>
        /// Field name per field type. Three field types map to the empty string.
        /// </summary>
        public static readonly Dictionary<FieldType, string> FieldType2Text = new Dictionary<FieldType, string>();
        /// <summary>
        /// Inverse of FieldType2Text for named fields only, so None, BitValue and BitForce cannot
        /// be found by text.
        /// </summary>
        public static readonly Dictionary<string, FieldType> Text2FieldType = new Dictionary<string, FieldType>();

        /// <summary>
        /// Single-bit filter value per data item type. The values are distinct powers of two, so
        /// several of them can be ORed into one uint mask without overlapping.
        /// </summary>
        public static readonly Dictionary<DataItemType, uint> DIType2Filter = new Dictionary<DataItemType, uint>();
        /// <summary>
        /// Inverse of DIType2Filter with single-bit keys only. A combined mask such as 0x140 (Input
        /// 0x40 plus Output 0x100) is not a key, so it has to be tested bit by bit to recover its
        /// types.
        /// </summary>
        public static readonly Dictionary<uint, DataItemType> DIFilter2Type = new Dictionary<uint, DataItemType>();

        /// <summary>
        /// Short block names for 19 block types.
        /// </summary>
        public static readonly Dictionary<BlockType, string> BlkType2Text = new Dictionary<BlockType, string>();
        /// <summary>
        /// Titles for the same 19 block types as BlkType2Text. They are read from separate resource
        /// entries, so a block's name and title can differ.
        /// </summary>
        public static readonly Dictionary<BlockType, string> BlockTitle = new Dictionary<BlockType, string>();


        /// <summary>
        /// Data entry kind per data item type, 18 entries. The values are DataEntryType flags, so
        /// one entry can carry more than one kind.
        /// </summary>
        public static readonly Dictionary<DataItemType, DataEntryType> DIType2EntryMap = new Dictionary<DataItemType, DataEntryType>();

        /// <summary>
        /// These bounds match the System.Byte range, 0 to 255.
        /// </summary>
        public const int MinByteValue = 0;
        public const int MaxByteValue = 255;
        public const int MinRegisterValue = 0;
        public const int MaxRegisterValue = 9999;
        /// <summary>
        /// Counter bounds equal the 16-bit signed range, short.MinValue to short.MaxValue.
        /// </summary>
        public const int MinCounterValue = -32768;
        public const int MaxCounterValue = 32767;
        /// <summary>
        /// Number bounds equal int.MinValue and int.MaxValue, so every int value passes a range
        /// check against them.
        /// </summary>
        public const int MinNumberValue = -2147483648;
        public const int MaxNumberValue = 2147483647;
        /// <summary>
        /// Float bounds equal double.MinValue and double.MaxValue. NaN still compares false against
        /// both bounds.
        /// </summary>
        public const double MinFloatValue = -1.7976931348623157e+308;
        public const double MaxFloatValue = 1.7976931348623157e+308;
        /// <summary>
        /// MaxStringLength, DefaultStringLen and MaxStringLen each hold 255 as separate literals,
        /// so changing one does not move the others.
        /// </summary>
        public const int MaxStringLength = 255;
        public const int DefaultStringLen = 255;
        public const int DefaultLoopCount = 10;
        public const int MaxStringLen = 255;
        /// <summary>
        /// INVALID_BLOCK_NUM is LARGEST_BLOCK_NUM plus one, 999999 + 1 = 1000000, so every valid
        /// block number compares below it. One is int and the other uint, so comparing them
        /// promotes both to long.
        /// </summary>
        public const int LARGEST_BLOCK_NUM = 999999;
        public const uint INVALID_BLOCK_NUM = 1000000u;
        /// <summary>
        /// START_BLOCK_NUM and SECONDARY_BLOCK_NUM differ by one, and so do their OIDs three lines
        /// down. Both numbers lie inside the 0 to 999999 range.
        /// </summary>
        public const uint START_BLOCK_NUM = 65535u;
        public const uint SECONDARY_BLOCK_NUM = 65534u;
        public const uint START_BLOCK_OID = 269484032u;
        public const uint SECONDARY_BLOCK_OID = 269484033u;
        public const int SIZEOF_BLOCKNUM = 8;
        public const uint BigBuffSize = 255u;
        public const uint BLOCK_DESCRIPTION_SIZE = 255u;
        /// <summary>
        /// The default name has 8 characters, within MaxFlowchartNameLength.
        /// </summary>
        public const string FLOWCHART_UNTITLED_NAME = "Untitled";
        /// <summary>
        /// MaxFlowchartNameLength plus LARGEST_ADORNMENT gives 30 + 15 = 45, the value of
        /// ADORNED_FC_NAME_LEN below.
        /// </summary>
        public const int MaxFlowchartNameLength = 30;
        public const int FOOTNOTE_LENGTH = 2048;
        public const int SUBCHART_ORDER_BASE = 10000;
        public const int SUBCHART_DEPTH = 16;
        public const int MAX_SUBCHART_DEPTH = 16;
        public const int NO_CHART_BEING_UPDATED = -1;
        public const string LEFTSEPARATOR = "(";
        public const string RIGHTSEPARATOR = ")";
        public const string PARAMHEADER = "Param";
        public const string LISTSEPARATOR = ",";
        /// <summary>
        /// String and char forms of the same '$' marker, so the two must stay equal when either is
        /// changed.
        /// </summary>
        public const string DIOIDIDENTIFIER = "$";
        public const char DIOIDIDENTIFIERC = '$';
        /// <summary>
        /// Letters, digits and underscore only, with no space or punctuation.
        /// </summary>
        public const string ValidDataItemNameChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_1234567890";
        /// <summary>
        /// Adds a space and a set of punctuation to the data item set. Characters such as '.',
        /// '\\', '/', ':', '*' and '?' are still absent.
        /// </summary>
        public const string ValidFlowchartNameChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_1234567890 `~!@#$%^&()-+=[]{},;";
        /// <summary>
        /// Each suffix begins with a space and is wrapped in parentheses. The longest, "
        /// (U/S/Sub)", is 10 characters, within LARGEST_ADORNMENT of 15.
        /// </summary>
        public const string SUBCHART_SUFFIX = " (Sub)";
        public const string SIMULATION_SUFFIX = " (S)";
        public const string SIM_SUBCHART_SUFFIX = " (S/Sub)";
        public const string UNUSED_SIM_SUBCHART_SUFFIX = " (U/S/Sub)";
        public const string UNUSED_SUBCHART_SUFFIX = " (U/Sub)";
        public const string UNUSED_SUFFIX = " (U)";
        public const string UNUSED_SIM_SUFFIX = " (U/S)";
        public const string EXTERNAL_SUFFIX = " (Ext)";
        public const string NEEDS_BUILDING_SUFFIX = " (Build)";
        public const int LARGEST_ADORNMENT = 15;
        public const string XRefFileDelimiter = ",";
        public const string XRefBlockPrefix = "Blk# ";
        /// <summary>
        /// FULL_ADORNED_FC_NAME_LEN is ADORNED_FC_NAME_LEN plus PRE_FC_ADORNMENT_LEN: 45 + 5 = 50.
        /// </summary>
        public const int ADORNED_FC_NAME_LEN = 45;
        public const int PRE_FC_ADORNMENT_LEN = 5;
        public const int FULL_ADORNED_FC_NAME_LEN = 50;
        public const int MaxPIDLoops = 64;
        /// <summary>
        /// 65535 is ushort.MaxValue, far above the MaxPIDLoops count of 64.
        /// </summary>
        public const ushort UndefinedPIDLoopID = 65535;
        public const int MaxBlockNumLen = 10;
        public const int MaxBlockTypeStringLen = 30; // including the null
        public const int MaxStringConstDisplayChars = 12;

        public const int MaxLogicalIDLen = 10;
        public const uint FCTAB_NAME_MAX_LEN = 24u;
        /// <summary>
        /// A list maximum of 32 matches tab indices 0 to 31, the span up to LASTUSERDEFINEDTAB.
        /// </summary>
        public const uint FCTAB_NAME_LIST_MAX = 32u;
        /// <summary>
        /// Reserved tab flags use bits 0 to 7, one per reserved tab. MAX_LANTALOR_TABS is 8.
        /// </summary>
        public const uint FCTAB_AC_RESERVED_TAB_0 = 1u;
        public const uint FCTAB_AC_RESERVED_TAB_1 = 2u;
        public const uint FCTAB_AC_RESERVED_TAB_2 = 4u;
        public const uint FCTAB_AC_RESERVED_TAB_3 = 8u;
        public const uint FCTAB_AC_RESERVED_TAB_4 = 16u;
        public const uint FCTAB_AC_RESERVED_TAB_5 = 32u;
        public const uint FCTAB_AC_RESERVED_TAB_6 = 64u;
        public const uint FCTAB_AC_RESERVED_TAB_7 = 128u;
        public const uint MAX_LANTALOR_TABS = 8u;
        public const uint FIRST_USER_DEFINED_INDEX = 8u;
        /// <summary>
        /// Equals 1 &lt;&lt; 8, the first bit above the eight reserved flags and in line with
        /// FIRST_USER_DEFINED_INDEX of 8, so reserved and user flags never share a bit.
        /// </summary>
        public const uint FCTAB_AC_USER_TAB_0 = 256u;
        public const uint FIRSTTNDDEFINEDTAB = 0u;
        /// <summary>
        /// Named tab indices run from 0 to 4, and LASTTNDDEFINEDTAB equals UNUSEDABC. Indices 5 to
        /// 7 have reserved flag bits above but no name here.
        /// </summary>
        public const uint STD123 = 0u;
        public const uint ALLABC = 1u;
        public const uint SIMABC = 2u;
        public const uint SUBABC = 3u;
        public const uint UNUSEDABC = 4u;
        public const uint LASTTNDDEFINEDTAB = 4u;
        /// <summary>
        /// User-defined indices 8 to 31 give 24 tabs, and 1 &lt;&lt; 31 still fits in a uint.
        /// </summary>
        public const uint FIRSTUSERDEFINEDTAB = 8u;
        public const uint LASTUSERDEFINEDTAB = 31u;


        public const int FC_DESCR_LINE_SZ = 26;            // number of decription chars per line
        public const int LINES_PER_RECT_BLOCK = 9;
        public const int LINES_PER_ROUNDRECT_BLOCK = 8;
        public const int LINES_PER_DIAMOND_BLOCK = 7;
        public const int ADDLINES_PER_NHIGH_BLOCK = 2;
        public const int ADDLINES_PER_NHIGH_ROUNDRECTBLOCK = 2;
        /// <summary>
        /// Each NA_ character pairs with the replacement on the line after it: '[' becomes '(', ']'
        /// becomes ')' and '|' becomes '!'.
        /// </summary>
        public const char NA_LEFTBRACKET = '[';
        public const char LEFTBRACKET_REPLACEMENT = '(';
        public const char NA_RIGHTBRACKET = ']';
        public const char RIGHTBRACKET_REPLACEMENT = ')';
        public const char NA_VERTICALBAR = '|';
        public const char VERTICALBAR_REPLACEMENT = '!';

        /// <summary>
        /// Two characters, CR then LF, not a lone newline.
        /// </summary>
        public const string CARRIAGERETURN = "\r\n";
        public const int MAX_CONST_STR_LENGTH = 80;
        public const int MAX_DATA_TYPE_LENGTH = 10;
        public const int MAX_TAGNAME_LENGTH = 30;
        public const int DEFAULT_STR_LEN = 80; // + 1 terminator

        /// <summary>
        /// Alias of MAX_TAGNAME_LENGTH, so it follows any change to that value. SIZEOF_TAG is an
        /// independent 41.
        /// </summary>
        public const int SIZEOF_TAGNAME = MAX_TAGNAME_LENGTH;
        public const int SIZEOF_TAG = 41;
        public const int MAX_AXISID_VALUE = 128;
        public const int SIZEOF_DESCRIPTION = 255;

        // Maximum number of local and global data items allowed.
        public const int MAX_NUM_DATA_ITEMS = 65535;
        // Maximum allowed array size
        public const int MAX_ARRAY_SIZE = 65535;
        // Largest index allowed into the timer array-a maximum of 4096 timers allowed
        public const int MAX_NUM_TIMERS = 4096;
        /// <summary>
        /// Highest zero-based index for MAX_NUM_TIMERS timers: 4096 - 1 = 4095.
        /// </summary>
        public const int MAX_NUM_TIMER_INDEX = 4095;
        // Largest index allowed into the comm array-a maximum of 255 comm ports allowed
        public const int MAX_NUM_COMMS = 255;
        public const int MAX_NUM_COMM_INDEX = 254;
        public const int MIN_NUM_COMM = 1;
        public const int MIN_NUM_COMM_INDEX = 1;
        // Minimum number of data items required for compilation
        public const int MIN_NUM_DATA_ITEMS = 0;
        // Minimum index into the array of data items
        public const int MIN_NUM_DATA_ITEM_INDEX = 0;
        // Number of bytes in a block header record
        public const int SIZEOF_BLKHDR = 6;
        // Maximum allowable logic string length before compilation
        public const int MAX_SIZE_CMPLD_EXPR = 1000;
        // Buffer size in number of words
        public const int MAX_COMPILED_BUFFER_SIZE = 800;
        // Max array dimensions
        public const int MAX_ARRAY_DIMS = 3;
        // Max number of strings on the runstring stack
        public const int MAX_STRINGS_ON_STACK = 3;
        // To fill tables so don't point at anything
        public const int INVALID_COMPILE_DOCID = 0xffff;
        /// <summary>
        /// Both invalid compile ids are 0xffff, or 65535, the same number as MAX_NUM_DATA_ITEMS and
        /// MAX_ARRAY_SIZE.
        /// </summary>
        public const int INVALID_COMPILE_BLOCKID = 0xffff;
        public const int MAX_PROJECT_NAME_SIZE = 40;
        public const int MAX_WINPLC_PROJECT_NAME_SIZE = 31;
        // File extension max length
        public const int _MAX_EXT = 256;
        // File name max length
        public const int _MAX_FNAME = 256;
        /// <summary>
        /// Derived from _MAX_FNAME as 256 + 2 = 258, while nFILENAME_LENGTH stays at 256.
        /// </summary>
        public const int nFILENAME_EXTENSION = _MAX_FNAME + 2;
        public const int nFILENAME_LENGTH = _MAX_FNAME;

        /// <summary>
        /// Wildcard fragments that the constants below combine. For example, ALL_FILES_OF_SOME_TYPE
        /// plus "pdb" gives "*.pdb".
        /// </summary>
        public const string ALL_FILES_OF_TYPE = ".*";
        public const string ALL_FILES = "*";
        public const string ALL_FILES_OF_ALL_TYPES = "*.*";
        public const string ALL_FILES_OF_SOME_TYPE = "*.";
        public const string EXE_EXTENSION = ".exe";
        public const string PROJECT_BINDER = "pb.exe";
        public const string DEBUGWORKS = "apptrack.exe";
        public const string LIVEDLL = "LantaLorEx.DLL";
        public const string SOLTEREL_ZIPPED_PROJECT = "GalroNorZipped.txt";
        public const string OLDPROJECT_EXT_WO_DOT = "prj";
        /// <summary>
        /// Concatenated at compile time: "." + "prj" is ".prj", and the wildcard on the next line
        /// is "*.prj".
        /// </summary>
        public const string OLDPROJECT_EXTENSION = "." + OLDPROJECT_EXT_WO_DOT;
        public const string OLDPROJECT_WILDCARD = ALL_FILES_OF_SOME_TYPE + OLDPROJECT_EXT_WO_DOT;
        public const string PROJECT_EXT_WO_DOT = "pdb";
        public const string PROJECT_EXTENSION = "." + PROJECT_EXT_WO_DOT;
        public const string PROJECT_WILDCARD = ALL_FILES_OF_SOME_TYPE + PROJECT_EXT_WO_DOT;
        /// <summary>
        /// Resolves to "untitled.pdb", which equals the prefix on the next line plus
        /// PROJECT_EXTENSION.
        /// </summary>
        public const string DEFAULTPROJFILENAME = "untitled" + PROJECT_EXTENSION;
        public const string DEFAULTPROJFILENAMEPREFIX = "untitled";
        public const string ZIPPED_DATABASE_SUFFIX = ".zdb";
        public const string LANTALOR_DB_COMPILED_FILENAME_SUFFIX = ".cdb";
        public const string LANTALOR_DB_RUNTIME_FILENAME_SUFFIX = ".rdb";

        public const string OLDFLOWCHART_EXTENSION = ".flw";
        public const string FLOWCHART_PREFIX = "cht";
        public const string OLDFLOWCHART_EXTENSION2 = ".vsd";
        public const string FLOWCHART_EXTENSION = ".fch";
        public const string HMI_APPLICATION_EXTENSION = ".app";
        public const string HMI_SCREEN_EXTENSION = ".scr";
        public const string FLOWCHART_SPEED_BUILD_EXTENSION = ".chs";


        public const string SCREEN_EXTENSION = ".vsd";
        public const string SCREEN_RUNTIME_EXTENSION = ".srt";
        public const string SCREEN_RUNTIME_EXTENSION_SEARCH = "srt";
        public const string SCREEN_RUNTIME_DIALOG_STRING = "Solterel Screen File (*.srt)|*.srt||";
        public const string SCREEN_COMPILE_ADDITION = "-COMPILED";
        public const string SCREEN_TEMPLATE_EXTENSION = ".vst";
        /// <summary>
        /// Resolves to "cht*.flw", so it matches only old flowchart files that start with the
        /// prefix. The new wildcard on the next line is "*.fch" with no prefix.
        /// </summary>
        public const string OLDFLOWCHART_WILDCARD = FLOWCHART_PREFIX + ALL_FILES + OLDFLOWCHART_EXTENSION;
        public const string FLOWCHART_WILDCARD = ALL_FILES + FLOWCHART_EXTENSION;
        public const string FLOWCHART_COPY_FILE = "xyresvd.flw";
        public const string MEMORY_BUFFER_FILE = "membuf";

        /// <summary>
        /// File dialog filter made of description and pattern fields separated by '|', ending in
        /// '||'. "*.pdb" appears under two descriptions, so both entries list the same files.
        /// </summary>
        public const string OPEN_DIALOG_STRING = "Think & Do Project (*.pdb)|*.pdb" +
                                                                                            "|Think & Do Project Compressed (*.zip)|*.zip" +
                                                                                            "|Solterel Studio Project - Upgrade (*.pdb)|*.pdb||";
        /// <summary>
        /// Uses ZIPPED_SOURCE_FILE_SUFFIX_NO_DOT, which is declared further down; a C# constant may
        /// refer to one declared later. The result is "*.pdb; *.zip".
        /// </summary>
        public const string OPEN_DIALOG_EDIT_STRING = PROJECT_WILDCARD + "; " + ALL_FILES_OF_SOME_TYPE + ZIPPED_SOURCE_FILE_SUFFIX_NO_DOT;

        public const string SAVE_DIALOG_STRING = "Think & Do Project (*.pdb)|*.pdb" +
                                                                                            "||";
        /// <summary>
        /// Filter for the ".prj" format, the same extension as OLDPROJECT_EXTENSION.
        /// </summary>
        public const string SAVE_DIALOG_STRING_V5 = "Think & Do Live! Project (*.prj)|*.prj" +
                                                                                            "||";

        public const string ADD_LIB_DIALOG_STRING = "Think & Do Project (*.pdb)|*.pdb" +
                                                                                            "||";
        public const string ADD_LIB_DIALOG_EDIT_STRING = PROJECT_WILDCARD;
        /// <summary>
        /// The literal "*.pdb" equals PROJECT_WILDCARD but is not derived from it.
        /// </summary>
        public const string ALL_MDBS = "*.pdb";

        public const string BACKUP_DIRECTORY_PREFIX = "tdbk";
        public const string XMLDOCS_DIRECTORY = "xmldocs";
        public const string ESP = "tndesp.exe";
        public const string ESPSTATIONPARAMETER = "/s";
        public const string ZIPPED_SOURCE_FILE_SUFFIX = ".zip";
        public const string ZIPPED_SOURCE_FILE_SUFFIX_NO_DOT = "zip";
        public const string OPEN_ZIP_BACKUP_DIALOG_STRING = "Think & Do Project Compressed (*.zip)|*.zip" + "||";
        public const string PRE7_STUDIO_ZIP_COMMENT = "Think & Do Software Project Source Zip";
        public const string APPTRACK_SUFFIX = ".trk";
        public const string SERIAL_INI_FILE = "ser.ini";


        public const string PROJECT_DOCS_FOLDER = "Docs";
        public const string PROJECT_RTE_FOLDER_PREFIX = "RTE ";
        public const string PROJECT_INTERMED_FILE_FOLDER = "Intermediate";
        public const string PROJECT_SHARED_FILE_FOLDER = "Shared";
        public const string PROJECT_HMI_FOLDER = "HMI";
        /// <summary>
        /// Verbatim string, so the backslash is literal; this is a path nested under
        /// PROJECT_HMI_FOLDER.
        /// </summary>
        public const string PROJECT_HMI_BIN_FOLDER = @"HMI\bin";
        public const string PROJECT_THUMBS_FOLDER = "Thumbs";


        
        /// <summary>
        /// Absolute path ending in a backslash, so a file name can be appended directly.
        /// </summary>
        public const string OASISTempDir = "c:\\temp\\";
        /// <summary>
        /// Registry subkey paths with escaped backslashes. They name no hive, so a caller has to
        /// open them under a root key.
        /// </summary>
        public const string PB_SETTINGS_REG_KEY = "Software\\Solterel\\ProjectCenter\\Settings";        
        public const string LANTALOR_SETTINGS_REG_KEY = "Software\\RenbeTo\\Think & Do";
        public const string CheckDirFile = "chkdir.tst";
        public const string ConversionFile = "conversion.txt";
        public const string DEFAULTCFGFILENAME = "sample.cfg";
        public const string PROJWRKS_INI = "tndpb.ini";
        public const string FLOWCHART_NAMES_FILENAME = "fcnames.cnt";
        public const string FLOWCHART_NAMES_SUFFIX = ".fcn";
        public const string DATAMODEL_CFG_NAMES_FILENAME = "dmodel.mdl";
        public const string OLD_DATA_ENTITY_FILENAME = "decont.cnt";
        public const string OLD_DATA_ENTITY_OLD_FILENAME = "decont10.old";
        public const string DefaultModel = "DEFAULTS";
        public const string FLOWCHART_CONTAINER_FILENAME = "fcont.cnt";
        public const string DATA_WATCH_FILENAME_OLD = "diwatch.cnt";
        public const string DATA_WATCH_FILENAME = "watchlst.cnt";
        public const string OLD_SCREEN_SUFFIX = ".scr";
        public const string BLOCK_NUMBER_MAP = "blkmap.cnt";
        public const string BLOCK_NUMBER_MAP_SUFFIX = ".blk";
        public const string CURR_BKPT_FILENAME_SUFFIX = ".bpt";
        public const string OLD_BKPT_FILENAME_SUFFIX = ".bpd";
        public const string SWRTE_OFFSET_FILENAME_SUFFIX = ".sco";
        public const string RMU_FILENAME_SUFFIX = ".rmu";

        public const string LIVE_CONTAINER_FILE_EXT = ".dlv";
        public const string LIVE_RUNTIME_FILE_EXT = ".rlv";
        public const string DistDataArchive = "globals.arc";

        public const string LANTALOR_EFB_INI_FILE = "tndefb.ini";
        public const string LANTALOR_EFB_FILE_EXT = ".Ini";
        public const string RT_RMU_FILE_SUFFIX = ".csu";
        public const string MWORKS_LISTFILE_NM = "mworks.dld";
        public const string RMU_CONTAINER_FILENAME = "rmucont.cnt";
        public const int nNUMBER_DE_FILENAMES = 22;

        public const string DW_FILE_EXT = ".csd";
        public const string FW_FILE_EXT = ".csf";
        public const string FC_FILE_EXT = ".cpl";
        public const string RETENTIVE_FILE_EXT = ".csb";
        public const string DIMAP_FILE_EXT = ".map";
        public const string DATALOG_FILE_EXT = ".dld";

        public const int nNUMBER_OF_COMPILED_FILES = 17;

        //***** Runtime Files
        public static List<string> RUN_FILENAME_EXTS = new List<string> { FW_FILE_EXT, DW_FILE_EXT, ".css", ".csc", ".csr", RETENTIVE_FILE_EXT, ".csm", DIMAP_FILE_EXT, ".csp", ".cbd" };
        public const int nNUMBER_OF_RUN_FILES = 10;

        public const string DATA_ENTITY_NODE_FILENAME = "DENODE.CNT";
        public const string NEW_DATA_ENTITY_NODE_FILENAME = "DENODE10.OLD";
        public const string IO_MAPPING_FILENAME = "IOMAP.CNT";
        public const string IO_MAPPING_FILENAME_CW = "iomap.cw";
        public const string IO_MAPPING_FILENAME_NT = "iomap.nt";
        public const string IO_LOADFILE_EXT = ".lod";
        public const string IO_INIFILE_EXT = ".ini";
        public const string IO_HEADER_FILE = "IOHEADER.INI";
        public const string IO_CONFIGURATION_FILE_EXT = ".tio";
        /// <summary>
        /// Starts and ends with a backslash, so it can sit between a directory and a file name
        /// without adding separators.
        /// </summary>
        public const string IO_INIFILES_PATH = @"\IO_INI\";

        /// <summary>
        /// Wildcard form of XREF_FILE_EXT on the next line.
        /// </summary>
        public const string XREF_WILDCARD_FILENAME_SUFFIX = "*.xrf";
        public const string XREF_FILE_EXT = ".xrf";
        public const string SQL_FILE_EXT = ".SDB";

        public const string XREF_REPORT_FILE_DATA_TYPE = "LantalorXRefDataType.RPT";
        public const string XREF_REPORT_FILE_DOC_NAME = "LantalorXRefDocName.RPT";
        public const string PRINT_REPORT_FILE_PROJ_HEADER = "LantalorPrintProjHdr.RPT";
        public const string PRINT_REPORT_FILE_DATAITEMS = "LantalorPrintDataItems.RPT";
        public const string PRINT_REPORT_FILE_DATAITEMS_TIMERS = "LantalorPrintTimer.RPT";
        public const string PRINT_REPORT_FILE_CHART_HEADER = "LantalorPrintChartHdr.RPT";
        public const string PRINT_REPORT_FILE_SCRN_HEADER = "LantalorPrintScrnHdr.RPT";
        public const string PRINT_REPORT_FILE_IO_MAPPINGS = "LantalorPrintIO.RPT";
        public const string PRINT_PROJ_HEADER_SUBREPORT = "IODriverList";
        /// <summary>
        /// DEFAULT_DB_FILENAME and DEFAULT_LANTALOR_DB_FILENAME hold the same value as separate
        /// literals.
        /// </summary>
        public const string DEFAULT_DB_FILENAME = "dramebex.pdb";
        /// <summary>
        /// The same ".pdb" value as PROJECT_EXTENSION and LANTALOR_DB_FILENAME_SUFFIX. Changing one
        /// without the others splits project and database file matching.
        /// </summary>
        public const string XREF_DB_FILENAME_SUFFIX = ".pdb";
        public const string DEFAULT_PREFERENCE_FILENAME = "Default_FlowViewPreferences.xml";
        public const string PREFERENCE_FILENAME_SUFFIX = "_FlowViewPreferences.xml";
        public const string PREFERENCE_FILENAME_EXTENTION = ".xml"; //Used for Restore Detail Settings
        public const string XREF_DB_DATETIME_FILENAME_SUFFIX = ".dti";
        public const string DEFAULT_LANTALOR_DB_FILENAME = "dramebex.pdb";
        public const string LANTALOR_DB_FILENAME_SUFFIX = ".pdb";
        public const string LANTALOR_DB_FILENAME_SUFFIX_NO_DOT = "pdb";

        /// <summary>
        /// Refers to SWG_SCREEN_FILENAME_SUFFIX, declared on the next line, and resolves to
        /// "*.SCN".
        /// </summary>
        public const string SWG_ALL_SCREEN_FILES = ALL_FILES + SWG_SCREEN_FILENAME_SUFFIX;
        public const string SWG_SCREEN_FILENAME_SUFFIX = ".SCN";
        public const string SWG_RECIPE_FILE = "scrwrksg.rec";
        public const string SWG_RECIPE_EXTENSION = ".rec";
        public const string SWG_CONFIG_FILE = "scrwrksg.con";
        public const string SWG_CONFIG_EXTENSION = ".con";
        public const string SWG_EXPORT_FILENAME_SUFFIX = ".dat";
        public const string MESSAGE_FILENAME_SUFFIX = ".msg";
        public const string BITMAP_FILENAME_SUFFIX = ".bmp";
        public const string WMF_FILENAME_SUFFIX = ".wmf";
        public const string SWG_BITMAP_FILENAME_SUFFIX = ".tbp";
        public const string SWG_WMF_FILENAME_SUFFIX = ".twm";
        public const string XREF_SV_MAP = ".xmp";
        public const string PICTURE_OPEN_SAVE_DIALOG_STRING = "Picture (*.bmp; *.wmf) | *.bmp;*.wmf |Bitmap (*.bmp) | *.bmp |Metafile (*.wmf) | *.wmf ||";
        public const string BITMAP_OPEN_SAVE_DIALOG_STRING = "Bitmap (*.bmp) | *.bmp ||";
        public const string DT_NAME_FILENAME = "datatabl.lst";
        public const string ADDFC_LOG_FILE = "ADDCHART.LOG";
        public const string ADDSCR_LOG_FILE = "ADDSCRN.LOG";
        private const int nCHARS_PER_LINE = 75;

        public const string ScreenViewExe = "ScreenView.exe";
        public const string NotepadExe = "notepad.exe";
        public const string EasterEggExe = "tndegg.exe";
        /// <summary>
        /// CheckpointMark is CheckpointDir plus "mark", written out rather than derived, and
        /// lpszCheckpointDirNoSlash is CheckpointDir without its trailing backslash.
        /// </summary>
        public const string CheckpointMark = @"backup\mark";
        public const string CheckpointDir = @"backup\";
        public const string lpszCheckpointDirNoSlash = "backup";
        public const string LantalorHelp = @"Help\DrameBex.chm";

        /// <summary>
        /// The same extension with and without the dot. The message file name below ends in it.
        /// </summary>
        public const string lpszCOMPILE_MESSAGE_EXTENSION = ".txt";
        public const string lpszCOMPILE_MESSAGE_EXT_NO_DOT = "txt";

        public const string lpszCOMPILE_MESSAGE_FILENAME = "tndmsgs.txt"; // Compiler messages

        //Declare section constants
        public const string lpszDataSection = "DataSection";
        public const string lpszUsesRetentive = "UsesRetentive";

        public const string lpszUNTITLED_PROJECT_STRING = "Untitled Project";

        private const int SOURCE_PASSWORD_LENGTH = 30;

        /// <summary>
        /// Runs once, before the first access to any dictionary, RUN_FILENAME_EXTS or method of
        /// this class. Reading a constant does not run it because constants are inlined. Each
        /// initializer fills only its own maps, so their call order has no effect. If any Add
        /// throws, the runtime wraps the error in TypeInitializationException, and every later
        /// access to the class throws again.
        /// </summary>
        static k()
        {
            InitializeType2OIDMap();
            InitializeType2Alias();
            InitializeFieldTypeMaps();
            InitializeTypeTextMaps();
            IntializeTypeFilterMaps();
            IntializeDIType2EntryMap();
        }

        /// <summary>
        /// Builds the object id for each data item type. The (byte) casts keep only the low 8 bits
        /// of each enum value.
        /// </summary>
        private static void InitializeType2OIDMap()
        {
            // Types whose object id uses the type itself for both class and sub type
            DataItemType[] plainTypes =
            {
                DataItemType.Input, DataItemType.Flag, DataItemType.Output, DataItemType.Counter,
                DataItemType.Register, DataItemType.Number, DataItemType.Axis, DataItemType.Float,
                DataItemType.System, DataItemType.Array, DataItemType.String, DataItemType.Byte
            };
            // These 12 types each place their own value in both the class byte and the sub type
            // byte, with 0 as the last argument; for example, Input becomes COID(DataItem,
            // (byte)Input, (byte)Input, 0).
            foreach (DataItemType type in plainTypes)
            {
                DIType2OID.Add(type, new COID(ObjectType.DataItem, (byte)type, (byte)type, 0u));
            }

            // Structured types share one class id
            const byte structuredClass = 64;
            // Timer and Comm share class 64 and differ only in the sub type byte, so the class
            // byte alone cannot tell them apart.
            DIType2OID.Add(DataItemType.Timer, new COID(ObjectType.DataItem, structuredClass, (byte)DataItemType.Timer, 0u));
            DIType2OID.Add(DataItemType.Comm, new COID(ObjectType.DataItem, structuredClass, (byte)DataItemType.Comm, 0u));

            // Param, Local and SqlQuery follow the same pattern as the first group. A type listed
            // in more than one group would throw on its second Add.
            foreach (DataItemType type in new[] { DataItemType.Param, DataItemType.Local, DataItemType.SqlQuery })
            {
                DIType2OID.Add(type, new COID(ObjectType.DataItem, (byte)type, (byte)type, 0u));
            }
        }

        /// <summary>
        /// Public, but the static constructor already calls it once. A second call throws
        /// ArgumentException on its first Add, because Null is already a key.
        /// </summary>
        public static void InitializeType2Alias()
        {
            // Null gets a literal "null" instead of a resource value.
            DIType2Alias.Add(DataItemType.Null, "null");
            DIType2Alias.Add(DataItemType.Input, UIResources_Invariant.DIPrefix_Input);
            DIType2Alias.Add(DataItemType.Flag, UIResources_Invariant.DIPrefix_Flag);
            DIType2Alias.Add(DataItemType.Timer, UIResources_Invariant.DIPrefix_Timer_LantaLor);
            DIType2Alias.Add(DataItemType.Counter, UIResources_Invariant.DIPrefix_Counter);
            DIType2Alias.Add(DataItemType.Register, UIResources_Invariant.DIPrefix_Register);
            DIType2Alias.Add(DataItemType.Output, UIResources_Invariant.DIPrefix_Output);
            DIType2Alias.Add(DataItemType.Number, UIResources_Invariant.DIPrefix_Number);
            DIType2Alias.Add(DataItemType.Axis, UIResources_Invariant.DIPrefix_Axis);
            DIType2Alias.Add(DataItemType.Float, UIResources_Invariant.DIPrefix_Float);
            DIType2Alias.Add(DataItemType.System, UIResources_Invariant.DIPrefix_System);
            DIType2Alias.Add(DataItemType.Array, UIResources_Invariant.DIPrefix_Array);
            DIType2Alias.Add(DataItemType.String, UIResources_Invariant.DIPrefix_String);
            DIType2Alias.Add(DataItemType.Local, UIResources_Invariant.DIPrefix_Local);
            DIType2Alias.Add(DataItemType.Param, UIResources_Invariant.DIPrefix_Parameter);
            DIType2Alias.Add(DataItemType.Byte, UIResources_Invariant.DIPrefix_Byte);
            // The three timer kinds reuse Timer's prefix, so an alias alone does not show which
            // timer kind produced it.
            DIType2Alias.Add(DataItemType.OnDelayTimer, UIResources_Invariant.DIPrefix_Timer_LantaLor);
            DIType2Alias.Add(DataItemType.OffDelayTimer, UIResources_Invariant.DIPrefix_Timer_LantaLor);
            DIType2Alias.Add(DataItemType.RetentiveTimer, UIResources_Invariant.DIPrefix_Timer_LantaLor);
            DIType2Alias.Add(DataItemType.Comm, UIResources_Invariant.DIPrefix_ComPort);
            DIType2Alias.Add(DataItemType.SqlQuery, UIResources_Invariant.DIPrefix_SqlQuery);
        }

        /// <summary>
        /// Public, like InitializeType2Alias, so calling it after the static constructor throws on
        /// the first Add.
        /// </summary>
        public static void InitializeFieldTypeMaps()
        {
            // None, BitValue and BitForce all map to the empty string. Without the Length check
            // below, the second "" key would make Text2FieldType.Add throw.
            FieldType2Text.Add(FieldType.None, "");
            FieldType2Text.Add(FieldType.TimerAccum, "Accumulator");
            FieldType2Text.Add(FieldType.TimerPreset, "Preset");
            FieldType2Text.Add(FieldType.TimerDone, "Done");
            FieldType2Text.Add(FieldType.TimerEnable, "Enabled");
            FieldType2Text.Add(FieldType.ComReadDone, "ReadDone");
            FieldType2Text.Add(FieldType.ComWriteDone, "WriteDone");
            FieldType2Text.Add(FieldType.ComError, "Error");
            FieldType2Text.Add(FieldType.BitValue, "");
            FieldType2Text.Add(FieldType.BitForce, "");

            // Reverse lookup only for fields that have a name
            foreach (KeyValuePair<FieldType, string> entry in FieldType2Text)
            {
                // Skips the three empty names, so 10 entries in the forward map give 7 in the
                // reverse map.
                if (entry.Value.Length > 0)
                {
                    Text2FieldType.Add(entry.Value, entry.Key);
                }
            }
        }

        /// <summary>
        /// Fills four maps from UIResources. The values are read once, here, so later lookups see
        /// the text as it was when the type was initialized.
        /// </summary>
        private static void InitializeTypeTextMaps()
        {
            DIType2Text.Add(DataItemType.Input, UIResources.DIName_Input);
            DIType2Text.Add(DataItemType.Flag, UIResources.DIName_Flag);
            DIType2Text.Add(DataItemType.Output, UIResources.DIName_Output);
            DIType2Text.Add(DataItemType.Counter, UIResources.DIName_Counter);
            DIType2Text.Add(DataItemType.Register, UIResources.DIName_Register);
            DIType2Text.Add(DataItemType.Number, UIResources.DIName_Number);
            DIType2Text.Add(DataItemType.Axis, UIResources.DIName_Axis);
            DIType2Text.Add(DataItemType.Float, UIResources.DIName_Float);
            DIType2Text.Add(DataItemType.System, UIResources.DIName_System);
            DIType2Text.Add(DataItemType.Array, UIResources.DIName_Array);
            DIType2Text.Add(DataItemType.String, UIResources.DIName_String);
            DIType2Text.Add(DataItemType.Byte, UIResources.DIName_Byte);
            DIType2Text.Add(DataItemType.Timer, UIResources.DIName_Timer_LantaLor);
            DIType2Text.Add(DataItemType.Comm, UIResources.DIName_ComPort);
            DIType2Text.Add(DataItemType.Param, UIResources.DIName_Parameter);
            DIType2Text.Add(DataItemType.Local, UIResources.DIName_Local);
            DIType2Text.Add(DataItemType.SqlQuery, UIResources.DIName_SqlQuery);
            // From here on, the entries are kinds with no object id in DIType2OID: the current
            // date and time, the constant kinds and the Move sources.
            DIType2Text.Add(DataItemType.CurrentDate, UIResources.DIName_CurrentDate);
            DIType2Text.Add(DataItemType.CurrentTime, UIResources.DIName_CurrentTime);
            DIType2Text.Add(DataItemType.ByteConst, UIResources.DIName_ByteConstant);
            DIType2Text.Add(DataItemType.AsciiConst, UIResources.DIName_ASCIIConstant);
            DIType2Text.Add(DataItemType.IntegerConst, UIResources.DIName_IntegerConst);
            DIType2Text.Add(DataItemType.FloatConst, UIResources.DIName_FloatConst);
            DIType2Text.Add(DataItemType.StringConst, UIResources.DIName_StringConst);
            // The Move dialog's source kinds without a data item.
            DIType2Text.Add(DataItemType.Ascii, UIResources.DIName_ASCII);
            DIType2Text.Add(DataItemType.NullString, UIResources.DIName_NullString);

            // Every display text becomes a key, so all 27 texts must be distinct. Two equal texts
            // would make Add throw and fail the whole type initializer.
            foreach (KeyValuePair<DataItemType, string> entry in DIType2Text)
            {
                Text2DIType.Add(entry.Value, entry.Key);
            }

            // BlkType2Text and BlockTitle cover the same 19 block types in the same order, each
            // from its own set of resource entries.
            BlkType2Text.Add(BlockType.Begin, UIResources.BlockName_Begin);
            BlkType2Text.Add(BlockType.Calc, UIResources.BlockName_Calc);
            BlkType2Text.Add(BlockType.Call, UIResources.BlockName_Call);
            BlkType2Text.Add(BlockType.COM, UIResources.BlockName_Comm);
            BlkType2Text.Add(BlockType.Compare, UIResources.BlockName_Compare);
            BlkType2Text.Add(BlockType.Control, UIResources.BlockName_Control);
            BlkType2Text.Add(BlockType.Decision, UIResources.BlockName_Decision);
            BlkType2Text.Add(BlockType.DoLoop, UIResources.BlockName_DoLoop);
            BlkType2Text.Add(BlockType.Enable, UIResources.BlockName_Enable);
            BlkType2Text.Add(BlockType.Freeze, UIResources.BlockName_Freeze);
            BlkType2Text.Add(BlockType.Message, UIResources.BlockName_Message);
            BlkType2Text.Add(BlockType.Motion, UIResources.BlockName_Motion);
            BlkType2Text.Add(BlockType.Move, UIResources.BlockName_Move);
            BlkType2Text.Add(BlockType.Note, UIResources.BlockName_Note);
            BlkType2Text.Add(BlockType.PID, UIResources.BlockName_PID);
            BlkType2Text.Add(BlockType.Return, UIResources.BlockName_Return);
            BlkType2Text.Add(BlockType.RunPgm, UIResources.BlockName_Run);
            BlkType2Text.Add(BlockType.SQL, UIResources.BlockName_SQL);
            BlkType2Text.Add(BlockType.Wait, UIResources.BlockName_Wait);

            BlockTitle.Add(BlockType.Begin, UIResources.BlockTitle_Begin);
            BlockTitle.Add(BlockType.Calc, UIResources.BlockTitle_Calc);
            BlockTitle.Add(BlockType.Call, UIResources.BlockTitle_Call);
            BlockTitle.Add(BlockType.COM, UIResources.BlockTitle_Comm);
            BlockTitle.Add(BlockType.Compare, UIResources.BlockTitle_Compare);
            BlockTitle.Add(BlockType.Control, UIResources.BlockTitle_Control);
            BlockTitle.Add(BlockType.Decision, UIResources.BlockTitle_Decision);
            BlockTitle.Add(BlockType.DoLoop, UIResources.BlockTitle_DoLoop);
            BlockTitle.Add(BlockType.Enable, UIResources.BlockTitle_Enable);
            BlockTitle.Add(BlockType.Freeze, UIResources.BlockTitle_Freeze);
            BlockTitle.Add(BlockType.Message, UIResources.BlockTitle_Message);
            BlockTitle.Add(BlockType.Motion, UIResources.BlockTitle_Motion);
            BlockTitle.Add(BlockType.Move, UIResources.BlockTitle_Move);
            BlockTitle.Add(BlockType.Note, UIResources.BlockTitle_Note);
            BlockTitle.Add(BlockType.PID, UIResources.BlockTitle_PID);
            BlockTitle.Add(BlockType.Return, UIResources.BlockTitle_Return);
            BlockTitle.Add(BlockType.RunPgm, UIResources.BlockTitle_Run);
            BlockTitle.Add(BlockType.SQL, UIResources.BlockTitle_SQL);
            BlockTitle.Add(BlockType.Wait, UIResources.BlockTitle_Wait);
        }

        /// <summary>
        /// Gives each type a distinct bit: bits 0 to 12 run from Array through Timer, and bits 16
        /// to 22 cover the constant, date and time kinds. Bits 13 to 15 are unassigned.
        /// </summary>
        private static void IntializeTypeFilterMaps()
        {
            DIType2Filter.Add(DataItemType.Array, 0x1u);
            DIType2Filter.Add(DataItemType.Byte, 0x2u);
            // Constant has a filter bit but no entry in DIType2Text, DIType2OID or DIType2Alias.
            DIType2Filter.Add(DataItemType.Constant, 0x4u);
            DIType2Filter.Add(DataItemType.Counter, 0x8u);
            DIType2Filter.Add(DataItemType.Flag, 0x10u);
            DIType2Filter.Add(DataItemType.Float, 0x20u);
            DIType2Filter.Add(DataItemType.Input, 0x40u);
            DIType2Filter.Add(DataItemType.Number, 0x80u);
            DIType2Filter.Add(DataItemType.Output, 0x100u);
            DIType2Filter.Add(DataItemType.Register, 0x200u);
            DIType2Filter.Add(DataItemType.String, 0x400u);
            DIType2Filter.Add(DataItemType.System, 0x800u);
            DIType2Filter.Add(DataItemType.Timer, 0x1000u);
            DIType2Filter.Add(DataItemType.ByteConst, 0x10000u);
            DIType2Filter.Add(DataItemType.AsciiConst, 0x20000u);
            DIType2Filter.Add(DataItemType.FloatConst, 0x40000u);
            DIType2Filter.Add(DataItemType.IntegerConst, 0x80000u);
            DIType2Filter.Add(DataItemType.StringConst, 0x100000u);
            DIType2Filter.Add(DataItemType.CurrentDate, 0x200000u);
            DIType2Filter.Add(DataItemType.CurrentTime, 0x400000u);

            // Builds the inverse of DIType2Filter. Because all 20 bits are distinct, no Add here
            // can collide.
            foreach (KeyValuePair<DataItemType, uint> entry in DIType2Filter)
            {
                DIFilter2Type.Add(entry.Value, entry.Key);
            }
        }

        /// <summary>
        /// Only the types listed here have an entry kind. TryGetValue or ContainsKey is needed for
        /// other types, such as Input and Output, because the indexer would throw.
        /// </summary>
        private static void IntializeDIType2EntryMap()
        {
            // These 14 types all map to TagOrDI. Ascii and CurrentTime are included although they
            // have no object id, while CurrentDate is not.
            DataItemType[] tagOrDITypes =
            {
                DataItemType.Array, DataItemType.Byte, DataItemType.Counter, DataItemType.Float,
                DataItemType.Number, DataItemType.Register, DataItemType.String, DataItemType.System,
                DataItemType.Timer, DataItemType.Param, DataItemType.Local, DataItemType.Flag,
                DataItemType.CurrentTime, DataItemType.Ascii
            };
            foreach (DataItemType type in tagOrDITypes)
            {
                DIType2EntryMap.Add(type, DataEntryType.TagOrDI);
            }

            // ByteConst maps to IntegerConst combined with Hex, while IntegerConst maps to
            // IntegerConst alone. Among these entries, Hex appears only on ByteConst.
            DIType2EntryMap.Add(DataItemType.ByteConst, DataEntryType.IntegerConst | DataEntryType.Hex);
            DIType2EntryMap.Add(DataItemType.IntegerConst, DataEntryType.IntegerConst);
            DIType2EntryMap.Add(DataItemType.FloatConst, DataEntryType.FloatConst);
            DIType2EntryMap.Add(DataItemType.StringConst, DataEntryType.StringConst);
        }
    }
}
