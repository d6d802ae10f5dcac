/*
 * Keeps the build's message log and its tallies in static state that every caller shares.
 * Producers call the per-tool wrappers, which format the text with string.Format and pass it to
 * AddMessage(ToolType, ...). That method prefixes the current indent, appends the message to
 * Messages and passes its severity and document id to UpdateCounts. UpdateCounts raises the error
 * and warning totals, the per-tool array and dictionary counters, and the flowchart, subchart,
 * screen and data-set counts. Save writes the log to a DataTable and Load reads it back,
 * recomputing the totals from the rows. Clear resets the log between builds, while OutputList and
 * the indent prefix are managed separately.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.Utilities
{
    public static class BuildInformation
    {
        /// <summary>
        /// Read by BuildResultText to choose the summary text; nothing in this class assigns it.
        /// </summary>
        public static BuildStatus.BuildState BuildState;
        public static int FlowchartCount;
        public static int SubchartCount;
        public static int ScreenCount;
        public static int DataSetCount;
        /// <summary>
        /// ErrorCount counts messages of severity Error or Fault, and WarningCount counts Warning;
        /// both are public fields, so writes from outside bypass UpdateCounts.
        /// </summary>
        public static int ErrorCount     = 0;
        public static int WarningCount   = 0;

        /// <summary>
        /// Bumped once for each added message and reset by Clear; through the ToolType overload of
        /// AddMessage the first message after a Clear gets index 1.
        /// </summary>
        private static int _index        = 0;

        /// <summary>
        /// Indexed by (int)tool, so a ToolType passed to UpdateCounts or to the per-tool getters
        /// must have a numeric value from 0 to 9, or the access throws IndexOutOfRangeException.
        /// </summary>
        private static readonly int[]    ToolErrorCount   = new int[10];
        private static readonly int[]    ToolWarningCount = new int[10];

        /// <summary>
        /// Every tool is seeded as a key in the static constructor.
        /// </summary>
        private static readonly Dictionary<ToolType, int> ErrorsByTool   = new Dictionary<ToolType, int>();
        /// <summary>
        /// Unlike the arrays, these dictionaries are keyed by the enum value itself, and Load adds
        /// to them as well as UpdateCounts.
        /// </summary>
        private static readonly Dictionary<ToolType, int> WarningsByTool = new Dictionary<ToolType, int>();
        private static readonly List<BuildMessage>        Messages       = new List<BuildMessage>();

        /// <summary>
        /// The names give column positions, but columns 2, 3 and 4 are addressed by number, and
        /// there Save and Load both use the order Message, DocOID, ObjID; only Index, Tool,
        /// Severity, GUID and AuxInfo are reached through these names.
        /// </summary>
        public enum FieldID
        {
            Index = 0,
            Tool = 1,
            DocOID = 2,
            ObjID = 3,
            Message = 4,
            Severity = 5,
            GUID = 6,
            AuxInfo = 7
        }

        //-----------------------------------------------------------------------------
        public static string BuildResultText()
        {
            // Only the three completed states have summary text; every other state, NumberOfStates
            // included, falls through to the empty string below.
            switch( BuildState)
            {
                case BuildStatus.BuildState.CompletedSuccessfully:                 return Project_Resources.BuildMessage_BuildDoneNoErrors;
                case BuildStatus.BuildState.CompletedSuccessfullyWithErrors:       return Project_Resources.BuildMessage_BuildDoneWithErrors;
                case BuildStatus.BuildState.CompletedSuccessfullyWithWarnings:     return Project_Resources.BuildMessage_BuildDoneWithWarnings;
                case BuildStatus.BuildState.NotApplicable:
                case BuildStatus.BuildState.Ready:
                case BuildStatus.BuildState.Building:
                case BuildStatus.BuildState.UserCancelled:
                case BuildStatus.BuildState.ToolCancelled:
                    break;
            }
            return "";
        }
        //-----------------------------------------------------------------------------
        private const string IndentAmount = "    ";
        /// <summary>
        /// A separate free-text log: Clear and Load leave it untouched, and AddOutputMessage adds
        /// no indent.
        /// </summary>
        public static List<string> OutputList = new List<string>();
        /// <summary>
        /// Starts as null. IncreaseIndent and AddMessage still work then, because C# string
        /// concatenation treats null as empty, but DecreaseIndent needs a non-null value.
        /// </summary>
        private static string _indentString;
        //-----------------------------------------------------------------------------
        public static int Count => Messages.Count;
        //-----------------------------------------------------------------------------
        public static BuildMessage GetAt( int index)
        {
            App.DebugAssert( index >= 0 && index <= Count);
            // Messages keeps insertion order, so index 0 is the oldest message added since the
            // last Clear or Load.
            return Messages[index];
        }
        //-----------------------------------------------------------------------------
        public static string Format( string fmt, string doc, int loc)
        {
            // doc fills {0} and loc fills {1}; for example, "{0} at {1}" with "Main" and 12 gives
            // "Main at 12".
            return string.Format( fmt, doc, loc);
        }
        //-----------------------------------------------------------------------------
        static BuildInformation()
        {
            // Seeding each enum value with 0 lets the ++ in UpdateCounts and Load index the
            // dictionaries without a missing-key check.
            foreach( ToolType tool in Enum.GetValues( typeof( ToolType)))
            {
                ErrorsByTool[   tool] = 0;
                WarningsByTool[ tool] = 0;
            }
        }
        //-----------------------------------------------------------------------------
        public static void ClearOutput()
        {
            // Only OutputList is emptied; the message log and counters are reset by Clear.
            OutputList.Clear();
        }
        //-----------------------------------------------------------------------------
        public static void AddOutputMessage(string message)
        {
            OutputList.Add(message);
        }
        //-----------------------------------------------------------------------------
        public static void SetIndent(int indent)
        {
            // Rebuilds the prefix from scratch as indent times four spaces: SetIndent(2) gives
            // eight spaces, and 0 or a negative value gives an empty prefix.
            var builder = new System.Text.StringBuilder();
            for( int i = 0; i < indent; i++)
                builder.Append( IndentAmount);
            _indentString = builder.ToString();
        }
        //-----------------------------------------------------------------------------
        public static void IncreaseIndent()
        {
            _indentString += IndentAmount;
        }
        //-----------------------------------------------------------------------------
        public static void DecreaseIndent()
        {
            // Removes one four-space level from the front. With fewer than four characters,
            // Substring throws ArgumentOutOfRangeException, and before any SetIndent or
            // IncreaseIndent the null field throws NullReferenceException. Each decrease therefore
            // needs an earlier matching increase.
            _indentString = _indentString.Substring( IndentAmount.Length);
        }
        //-----------------------------------------------------------------------------
        public static void Clear()
        {
            // The chained assignment sets all seven values to 0; the indent, OutputList and
            // BuildState keep their values.
            _index            =
            ErrorCount        =
            WarningCount      =
            FlowchartCount    =
            SubchartCount     =
            ScreenCount       =
            DataSetCount      = 0;

            Messages.Clear();

            for( int i = 0; i < 9; i++)
            {
                ToolErrorCount[ i] = ToolWarningCount[i] = 0;
            }
        }
        //-----------------------------------------------------------------------------
        public static void Load( DataTable table)
        {
            // Load replaces the log rather than merging into it: Clear empties it and resets the
            // totals before any row is read.
            Clear();

            foreach( DataRow row in table.Rows)
            {
                // The parse is case-sensitive because ignoreCase is false. A row whose Tool text
                // names no ToolType is skipped silently. Enum.TryParse also accepts numeric text.
                if ( !Enum.TryParse( (string)row[(int)FieldID.Tool], false, out ToolType tool))
                {
                    continue;
                }
                         
                // Each explicit cast throws InvalidCastException when the cell holds DBNull or
                // another type, which ends Load with only the earlier rows in Messages. The stored
                // Index is kept as read while _index stays 0, so messages added afterwards are
                // numbered from 1 again.
                var msg = new BuildMessage()
                {
                    Index    = (int)         row[(int)FieldID.Index],
                    Tool     = tool,
                    Message  = (string)      row[2],
                    DocOID   = new COID(     (string)row[3], COID.OIDType.DALSALIA),
                    ObjID    = (int)         row[4],
                    Severity = (Severity)(int)    row[(int)FieldID.Severity],
                    GUID     = (string)        row[(int)FieldID.GUID],
                    AuxInfo  = (string)        row[(int)FieldID.AuxInfo]
                };

                Messages.Add( msg);
            }

            // Commits any pending row changes in the source table.
            table.AcceptChanges();

            // Counting runs only after every row is in, so a bad row above aborts before any
            // totals change, and a fault counts as an error, as in UpdateCounts. The
            // ToolErrorCount and ToolWarningCount arrays are not touched here, so the
            // GetCompilerErrorCount overloads stay at 0 after a Load.
            foreach( BuildMessage msg in Messages)
            {
                switch( msg.Severity)
                {
                    case Severity.Error:
                    case Severity.Fault:
                        ++ErrorCount;
                        ++ErrorsByTool[msg.Tool];
                        break;
                    case Severity.Warning:
                        ++WarningCount;
                        ++WarningsByTool[msg.Tool];
                        break;
                    case Severity.DocInfo:
                        // Item counts are keyed on the document object type, as UpdateCounts
                        // keys them: flowcharts from DocInfo, screens and data sets from ToolInfo.
                        if ( msg.DocOID.ObjType == ObjectType.Flowchart)
                        {
                            if ( msg.DocOID.ChartKind == FCKind.Standard)
                                ++FlowchartCount;
                            else if ( msg.DocOID.ChartKind == FCKind.Subchart)
                                ++SubchartCount;
                        }
                        break;
                    // No null check is needed on DocOID here, because the object initialiser above
                    // always builds a new COID for it.
                    case Severity.ToolInfo:
                        if ( msg.DocOID.ObjType == ObjectType.Screen)
                        {
                            ++ScreenCount;
                        }
                        else if ( msg.DocOID.ObjType == ObjectType.DataLogSet)
                        {
                            ++DataSetCount;
                        }
                        break;
                }
            }
        }
        //-----------------------------------------------------------------------------
        public static void Save( DataTable table)
        {
            // Rows are renumbered from 0 in list order, so the saved Index ignores each message's
            // own Index: three messages with Index 1, 2 and 3 are saved as 0, 1 and 2.
            int index = 0;

            // Existing rows are removed first, so the table ends up holding exactly the current
            // log.
            table.Rows.Clear();

            foreach( BuildMessage msg in Messages)
            {
                DataRow row = table.NewRow();

                row[(int)FieldID.Index]    = index++;
                // Load reads this cell back with a string cast, so the table's Tool column must
                // store text.
                row[(int)FieldID.Tool]     = msg.Tool;
                row[2]                     = msg.Message;
                // DocOID is written in hex form. Load rebuilds it from that string as a DALSALIA
                // id.
                row[3]                     = msg.DocOID.HexValue;
                row[4]                     = msg.ObjID;
                // Load reads this cell back with an int cast, so the Severity column must hold an
                // integer.
                row[(int)FieldID.Severity] = msg.Severity;
                row[(int)FieldID.GUID]     = msg.GUID;
                row[(int)FieldID.AuxInfo]  = msg.AuxInfo;

                table.Rows.Add( row);
            }

            table.AcceptChanges();
        }
        //-----------------------------------------------------------------------------
        private static void UpdateCounts(ToolType tool, Severity type, COID docOID)
        {
            // Problems keep three tallies in step: the per-tool array slot, the per-tool
            // dictionary entry and the overall total. A Fault is counted exactly like an Error,
            // and any severity not listed here changes no count.
            switch (type)
            {
                case Severity.Error:
                case Severity.Fault:
                    ++ToolErrorCount[(int)tool];
                    ++ErrorsByTool[tool];
                    ++ErrorCount;
                    break;
                case Severity.Warning:
                    ++ToolWarningCount[(int)tool];
                    ++WarningsByTool[tool];
                    ++WarningCount;
                    break;
                case Severity.DocInfo:
                    // DocInfo counts only flowchart documents, split by chart kind. It reads
                    // docOID with no null check, so a DocInfo message needs a document id; other
                    // object types return without counting.
                    if (docOID.ObjType != ObjectType.Flowchart)
                        return;

                    // A flowchart whose kind is neither Standard nor Subchart is not counted.
                    if (docOID.ChartKind == FCKind.Standard)
                        ++FlowchartCount;
                    else
                        if (docOID.ChartKind == FCKind.Subchart)
                        ++SubchartCount;
                    break;
                case Severity.ToolInfo:
                    // ToolInfo accepts a null id and then counts nothing; a non-null id adds to
                    // ScreenCount for screens or to DataSetCount for data log sets.
                    if (docOID != null)
                    {
                        if (docOID.ObjType == ObjectType.Screen)
                            ++ScreenCount;
                        else
                        if (docOID.ObjType == ObjectType.DataLogSet)
                            ++DataSetCount;

                    }
                    break;
            }
        }
        //-----------------------------------------------------------------------------
        public static string CreateMessage(string msg, Severity severity)
        {
            // Only Warning and Error get a localized label plus a space in front. Any other
            // severity, Fault included, gets five spaces instead, so a Fault with text "X" becomes
            // "     X".
            switch (severity)
            {
                case Severity.Warning:
                    return IDECom_Resources.IDS_WARNING_STR + " " + msg;

                case Severity.Error:
                    return IDECom_Resources.IDS_ERROR_STR + " " + msg;

                default:
                    return "     " + msg;
            }
        }
        //-----------------------------------------------------------------------------
        public static void AddMessage(BuildMessage msg)
        {
            // _index advances, but this overload does not give it to msg, which keeps whatever
            // Index it already has; the current indent is prepended to its text.
            ++_index;
            msg.Message = _indentString + msg.Message;
            Messages.Add( msg);
            UpdateCounts( msg.Tool, msg.Severity, msg.DocOID);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessage(ToolType tool, CompilerContext context, string msgText, Severity severity)
        {
            // Because of the pre-increment, the first message after Clear gets index 1. Counting
            // reads context.DocOID, so context must not be null.
            ++_index;
            var msg = new BuildMessage(_index, tool, context, _indentString + msgText, severity);

            Messages.Add( msg);
            UpdateCounts( msg.Tool, msg.Severity, context.DocOID);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageFW(CompilerContext context, string msg, Severity severity)
        {
            // The wrappers without str arguments pass msg on unformatted, so braces in it stay
            // literal. Those with str1 or str2 run string.Format, which throws FormatException for
            // an unmatched brace or for a placeholder beyond the supplied arguments. For example,
            // "{0} not found" with "X" gives "X not found".
            var msgStr = msg;
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageFW(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageFW(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddGenericMessageFW(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddGenericMessageFW(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddGenericMessageFW(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddGenericMessageFW(CompilerContext context, string msg, string str1, string str2, string str3, uint rID2, Severity severity)
        {
            // str1, str2 and str3 fill {0}, {1} and {2} of msg.
            var msgStr = string.Format(msg, str1, str2, str3);
            AddMessage(ToolType.FlowView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageIO(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.IOView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageIO(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.IOView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageIO(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.IOView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDW(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.DataView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDW(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.DataView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDW(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.DataView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddGenericMessageDW(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.DataView, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageSW(CompilerContext context, string msg, Severity severity, string csGUID = "", string csAdditionalInformation = "")
        {
            var msgStr = msg;
            AddMessage(ToolType.ScreenWorksG, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageSW(CompilerContext context, string msg, string str1, Severity severity, string csGUID = "", string csAdditionalInformation = "")
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.ScreenWorksG, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageSW(CompilerContext context, string msg, string str1, string str2, Severity severity, string csGUID = "", string csAdditionalInformation = "")
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.ScreenWorksG, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageSW(CompilerContext context, string str1, string str2, string str3, string msg, uint rID2, Severity severity, string csGUID = "",string csAdditionalInformation = "")
        {
            // Here the format string is the fourth argument, after str1, str2 and str3, whereas
            // AddGenericMessageFW takes msg first; swapping the order formats the wrong text.
            var msgStr = string.Format(msg, str1, str2, str3);
            AddMessage(ToolType.ScreenWorksG, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessagePW(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.ProjectCenter, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessagePW(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.ProjectCenter, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessagePW(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.ProjectCenter, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDL(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.DataLog, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDL(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.DataLog, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageDL(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.DataLog, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageNoTool(CompilerContext context, string msg, Severity severity)
        {
            var msgStr = msg;
            AddMessage(ToolType.Unknown, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageNoTool(CompilerContext context, string msg, string str1, Severity severity)
        {
            var msgStr = string.Format(msg, str1);
            AddMessage(ToolType.Unknown, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageNoTool(CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            var msgStr = string.Format(msg, str1, str2);
            AddMessage(ToolType.Unknown, context, msgStr, severity);
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageAnytool(ToolType tool, CompilerContext context, string msg, Severity severity)
        {
            // Routes to the per-tool wrapper so the message is counted under that tool. IOView,
            // DataLog, Live, CrossRef and Unknown all go through AddMessageNoTool, so they are
            // recorded and counted as ToolType.Unknown. A tool with no case here, AppTracker
            // included, adds no message.
            switch( tool)
            {
                case ToolType.ProjectCenter:   AddMessagePW(context, msg, severity);    break;
                case ToolType.FlowView:        AddMessageFW(context, msg, severity);     break;
                case ToolType.DataView:        AddMessageDW(context, msg, severity);     break;
                case ToolType.ScreenWorksG:    AddMessageSW(context, msg, severity);     break;
                case ToolType.IOView:
                case ToolType.DataLog:
                case ToolType.Live:
                case ToolType.CrossRef:
                case ToolType.Unknown:         AddMessageNoTool(context, msg, severity); break;
            }
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageAnytool(ToolType tool, CompilerContext context, string msg, string str1, Severity severity)
        {
            switch( tool)
            {
                case ToolType.ProjectCenter: AddMessagePW  (context, msg, str1, severity); break;
                case ToolType.FlowView:      AddMessageFW  (context, msg, str1, severity); break;
                case ToolType.DataView:      AddMessageDW  (context, msg, str1, severity); break;
                // AppTracker has a case, but it adds and counts nothing.
                case ToolType.AppTracker:    break;
                case ToolType.ScreenWorksG:  AddMessageSW  (context, msg, str1, severity); break;
                case ToolType.IOView:
                case ToolType.DataLog:
                case ToolType.Live:
                case ToolType.CrossRef:
                case ToolType.Unknown:       AddMessageNoTool(context, msg, str1, severity); break;
            }
        }
        //-----------------------------------------------------------------------------
        public static void AddMessageAnytool(ToolType tool, CompilerContext context, string msg, string str1, string str2, Severity severity)
        {
            switch (tool)
            {
                case ToolType.ProjectCenter: AddMessagePW  (context, msg, str1, str2, severity);      break;
                case ToolType.FlowView:      AddMessageFW  (context, msg, str1, str2, severity);      break;
                case ToolType.DataView:      AddMessageDW  (context, msg, str1, str2, severity);      break;
                case ToolType.AppTracker:    break;
                case ToolType.ScreenWorksG:  AddMessageSW  (context, msg, str1, str2, severity);      break;
                case ToolType.IOView:
                case ToolType.DataLog:
                case ToolType.Live:
                case ToolType.CrossRef:
                case ToolType.Unknown:       AddMessageNoTool(context, msg, str1, str2, severity);    break;
            }
        }
        //-----------------------------------------------------------------------------
        public static void GetCompilerErrorAndWarningCount(ref int totalErrorCount, ref int totalWarningCount)
        {
            // Both totals come from the per-tool arrays, not from ErrorCount and WarningCount, so
            // they can differ from those fields, for example after Load or after one of the
            // ClearCompiler calls.
            totalErrorCount = GetCompilerErrorCount();
            totalWarningCount = GetCompilerWarningCount();
        }
        //-----------------------------------------------------------------------------
        public static void ClearCompilerWarningCount(ToolType tool)
        {
            // Zeroes just this tool's array slot; WarningCount and WarningsByTool keep their
            // values.
            ToolWarningCount[(int)tool] = 0;
        }
        //-----------------------------------------------------------------------------
        public static int GetCompilerErrorCount()
        {
            // Adds up the slots of ToolErrorCount, which only UpdateCounts fills; Fault messages
            // are included because UpdateCounts adds them to the error slot.
            int totalErrors = 0;

            for (var i = 0; i < 9; i++)
            {
                totalErrors += ToolErrorCount[i];
            }

            return totalErrors;
        }
        //-----------------------------------------------------------------------------
        public static int GetCompilerErrorCount(ToolType tool)
        {
            // Throws IndexOutOfRangeException if the tool's numeric value falls outside the
            // array's ten slots.
            return ToolErrorCount[(int)tool];
        }
        //-----------------------------------------------------------------------------
        public static void ClearCompilerErrorCount(ToolType tool)
        {
            // Zeroes just this tool's error slot; ErrorCount and ErrorsByTool keep their values.
            ToolErrorCount[(int)tool] = 0;
        }
        //-----------------------------------------------------------------------------
        public static int GetCompilerWarningCount()
        {
            int total = 0;

            for (var i = 0; i < 9; i++)
            {
                total += ToolWarningCount[i];
            }

            return total;
        }
        //-----------------------------------------------------------------------------
        public static int GetCompilerWarningCount(ToolType tool)
        {
            return ToolWarningCount[(int)tool];
        }
    }
}
