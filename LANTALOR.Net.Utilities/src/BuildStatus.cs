/*
 * Tracks one status record per build tool for progress and error totals. Callers register a record
 * with Add, which maps the tool's display name to a BuildTool, or let UpdateBuildState create one
 * on first use. Error and warning counts enter only through Add, while UpdateBuildState updates
 * the state, message, object name and progress position. The query methods read those records, and
 * the launch-tool overload first translates a ToolType into a BuildTool. Clear empties the records
 * and must run before a tool can be added again.
 */
using System;
using System.Collections.Generic;


namespace LANTALOR.Net.Utilities
{
    public static class BuildStatus
    {
        /// <summary>
        /// A struct, so reading one out of Messages yields a copy; a change takes effect only once
        /// the copy is stored back.
        /// </summary>
        public struct StatusMessage
        {
            public string ToolName;
            public BuildStatus.BuildState State;
            public string Message;
            public string ObjectName;
            public int Index;
            public int Max;
            public int ErrorCount;
            public int WarningCount;

            public StatusMessage(string toolName, BuildStatus.BuildState state, string message,
                string objName, int index, int max, int errorCount, int warningCount)
            {
                ToolName = toolName;
                State = state;
                Message = message;
                ObjectName = objName;
                Index = index;
                Max = max;
                ErrorCount = errorCount;
                WarningCount = warningCount;
            }
        }

        public enum BuildState
        {
            NotApplicable,
            Ready,
            Building,
            UserCancelled,
            ToolCancelled,
            CompletedSuccessfully,
            CompletedSuccessfullyWithWarnings,
            CompletedSuccessfullyWithErrors,
            /// <summary>
            /// Not a real state: its value, 8, is the number of entries before it.
            /// </summary>
            NumberOfStates
        }

        public enum BuildTool
        {
            /// <summary>
            /// Unknown is -1 and has no entry in the name maps below.
            /// </summary>
            Unknown   = -1,
            DataView  = 0,
            DataLog   = 1,
            Live      = 2,
            IOView    = 3,
            FlowView  = 4,
            ScreenView = 5
        }

        //=================================================================================
        private static readonly Dictionary<BuildTool, string> ToolToNameMap = new Dictionary<BuildTool, string>
        {
            { BuildTool.FlowView,   "Flow Charts" },
            { BuildTool.DataView,   "Data Items" },
            { BuildTool.ScreenView, "HMI Components" },
            { BuildTool.IOView,     "IO Mappings" },
            { BuildTool.DataLog,    "Data Log Sets" },
            { BuildTool.Live,       "Live Capture Sets" }
        };

        /// <summary>
        /// Inverse of ToolToNameMap, so the two must list the same six pairs. Lookups use the
        /// default case-sensitive string comparer, so a name must match exactly; "Flow charts", for
        /// instance, is not found.
        /// </summary>
        private static readonly Dictionary<string, BuildTool> NameToToolMap = new Dictionary<string, BuildTool>
        {
            { "Flow Charts",      BuildTool.FlowView },
            { "Data Items",       BuildTool.DataView },
            { "HMI Components",   BuildTool.ScreenView },
            { "IO Mappings",      BuildTool.IOView },
            { "Data Log Sets",    BuildTool.DataLog },
            { "Live Capture Sets",BuildTool.Live }
        };

        /// <summary>
        /// Only these six launch types have a BuildTool; any other ToolType, such as ProjectCenter
        /// or AppTracker, is missing.
        /// </summary>
        private static readonly Dictionary<ToolType, BuildTool> LaunchTypeToToolMap = new Dictionary<ToolType, BuildTool>
        {
            { ToolType.FlowView,       BuildTool.FlowView },
            { ToolType.DataView,       BuildTool.DataView },
            { ToolType.ScreenWorksG,   BuildTool.ScreenView },
            { ToolType.IOView,         BuildTool.IOView },
            { ToolType.Live,           BuildTool.Live },
            { ToolType.DataLog,        BuildTool.DataLog },
        };

        /// <summary>
        /// Starts as Ready; UpdateBuildState and IsCompileCancelled read it.
        /// </summary>
        private static BuildState _buildState = BuildState.Ready;
        /// <summary>
        /// The private setter keeps the same dictionary object, and Clear empties it in place.
        /// </summary>
        public static Dictionary<BuildTool, StatusMessage> Messages { get; private set; } = new Dictionary<BuildTool, StatusMessage>();

        public static int Count => Messages.Count;

        public static void Clear()
        {
            Messages.Clear();
        }

        public static void Add( string toolName, 
                                BuildState buildState, 
                                string message, 
                                string objectName, 
                                int index, int max, 
                                int errorCount, 
                                int warningCount)
        {
            var msg = new StatusMessage( toolName, 
                                         buildState, 
                                         message, 
                                         objectName,
                                         index,
                                         max,
                                         errorCount,
                                         warningCount);

            // The map lookup throws KeyNotFoundException for an unknown name. Dictionary.Add
            // throws ArgumentException if the tool already has a record, including one that
            // UpdateBuildState created, so Clear must come first.
            Messages.Add( NameToToolMap[toolName], msg);
        }
        //---------------------------------------------------------------------------------
        public static BuildTool GetToolTypeFromLaunchToolType(ToolType eLaunchToolType)
        {
            // Throws KeyNotFoundException for a ToolType outside the six mapped launch types.
            return LaunchTypeToToolMap[eLaunchToolType];
        }
        //---------------------------------------------------------------------------------
        public static void GetToolErrorCount(BuildTool eToolIndex, out int lErrors, out int lWarnings)
        {
            // The indexer throws KeyNotFoundException when the tool has no record yet, unlike the
            // string overload below.
            lErrors = Messages[eToolIndex].ErrorCount;
            lWarnings = Messages[eToolIndex].WarningCount;
        }
        //---------------------------------------------------------------------------------
        public static void GetLaunchToolErrorCount(ToolType eLaunchToolType, out int lErrors, out int lWarnings)
        {
            GetToolErrorCount(GetToolTypeFromLaunchToolType(eLaunchToolType), out lErrors, out lWarnings);
        }
        //---------------------------------------------------------------------------------
        public static void GetToolErrorCount(string csTool, out int lErrors, out int lWarnings)
        {
            App.DebugAssert(NameToToolMap.ContainsKey(csTool));

            // Both outputs start at 0, so if execution continues past the assert, an unknown name
            // returns zero counts.
            lErrors = 0;
            lWarnings = 0;
            if (!NameToToolMap.ContainsKey(csTool)) return;

            GetToolErrorCount(NameToToolMap[csTool], out lErrors, out lWarnings);
        }
        //---------------------------------------------------------------------------------
        public static void GetTotalErrorAndWarningCount(out int erorCount, out int warningCount)
        {
            erorCount = 0;
            warningCount = 0;

            // Sums over every registered tool; with no records, both totals stay 0.
            foreach( var msg in Messages.Values)
            {
                erorCount   += msg.ErrorCount;
                warningCount += msg.WarningCount;
            }
        }
        //---------------------------------------------------------------------------------
        public static bool IsCompileCancelled(string szTool)
        {
            App.DebugAssert( NameToToolMap.ContainsKey( szTool));
            // An unknown name gives false; a known name defers to the BuildTool overload, which
            // compares the shared _buildState with ToolCancelled.
            return (NameToToolMap.ContainsKey(szTool) && IsCompileCancelled(NameToToolMap[szTool]));
        }
        //---------------------------------------------------------------------------------
        public static bool IsCompileCancelled(BuildTool eToolIndex)
        {
            return (_buildState == BuildState.ToolCancelled);
        }
        //---------------------------------------------------------------------------------
        public static bool UpdateBuildState(BuildTool tool, BuildState eState, string szMessageString, string szObjName, int lIndex, int lMax)
        {
            // While the shared state is UserCancelled, updates are ignored, but the method still
            // returns true.
            if( _buildState != BuildState.UserCancelled)
            {
                // A missing tool first gets a default record with zero counts and null strings, so
                // an update never fails on a new tool.
                if ( !Messages.ContainsKey(tool))
                    Messages.Add( tool, new StatusMessage());

                StatusMessage msg = Messages[tool];

                msg.State      = eState;
                msg.Message    = szMessageString;
                msg.ObjectName = szObjName;
                msg.Index      = lIndex;
                msg.Max        = lMax;

                // Writes the modified copy back; without this store, the changes to the struct
                // would be lost.
                Messages[tool] = msg;
            }

            return true;
        }
    }
}
