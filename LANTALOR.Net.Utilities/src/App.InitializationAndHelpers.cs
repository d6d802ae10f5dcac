using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace LANTALOR.Net.Utilities
{
    // -----------------------------------------------------------------------
    // This class contains static routines and constants for use by the applicatons. 
    // -----------------------------------------------------------------------
    // Routine Name:    App (Constructor)
    // Versions:        LANTALOR 3.0
    // Description:     App Constructor

    public static partial class App
    {

        #region public-interface
        #region constants

        public const string UserPreferencesFile = "UserPreferences.xml";
        public const string DefaultProjectPreferencesFile = "Default_FlowViewPreferences.xml";

        #endregion constants

        #region variables
        #region field-descriptions

        // -----------------------------------------------------------------------
        //       Field Names         Field Description
        // -----------------------------------------------------------------------
        //       AppPath             Full path to application, no filename
        //     InstallDir            Full path to application, no filename, without Offline or Online upgrade folder name
        //        HelpDir            Path to help folder
        //     SupportDir            Path to support folder
        //        EFBDir             Path to Emergency Fallback files. 
        // UserPreferencesPath        Folder for user preferences files
        //     StopWatch              Timer used to display elapsed times
        //     ColumnNames            Array of Column header names
        //     BlockNames             A list of block names in blocktype order
        //     HelpTopics             List of help keys
        //
        // Lookup Tables
        //     DbgBlockNames          A list of block names in BlockType order
        //     DbgAnchorNames         A list of anchor names in Anchor order
        //
        // Trace Switches
        //     PC_AppTraceSwitch         All about the application
        //     PC_EventsTraceSwitch      All application form events
        //     FV_AutoRouteTraceSwitch   Routing
        //     FV_DebugEventsTraceSwitch Debug events traced before start and after stop of animation
        //     FV_EditEventsTraceSwitch  All editing changes
        //     FV_ImportTraceSwitch      Clipboard and Mirror Traces
        //     FV_MouseTraceSwitch       Mouse events
        //     FV_PaintTraceSwitch       Paint events traced during project paint routine.
        //     LantaLorCommandsTraceSwitch    All *.lantalor commands sent to server
        //
        // Operating System
        //   Machine               Computer name
        //   UserName              User name 
        // Verification
        //   NoDateDate            Null value for dates
        // Application preferences
        //     Preferences         Class manager for preference files
        //     Product             Manages display options in the product information dialog box

        #endregion field-descriptions
        #endregion variables

        #region initialization

        static App()
        {
            DebugWriteLine("ProjectCenter:Utilities:App Constructor");

            try
            {
                #region ctor-instantiation
                StopWatch = new Stopwatch();
                FirstRow = 0;
                ConfigDisplayBlockNumbers = true;
                ColumnNames = new string[104];

                // Set the column names
                ColumnNames[0] = UIResources_Invariant.Col00_Head;
                ColumnNames[1] = UIResources_Invariant.Col01_Head;
                ColumnNames[2] = UIResources_Invariant.Col02_Head;
                ColumnNames[3] = UIResources_Invariant.Col03_Head;
                ColumnNames[4] = UIResources_Invariant.Col04_Head;
                ColumnNames[5] = UIResources_Invariant.Col05_Head;
                ColumnNames[6] = UIResources_Invariant.Col06_Head;
                ColumnNames[7] = UIResources_Invariant.Col07_Head;
                ColumnNames[8] = UIResources_Invariant.Col08_Head;
                ColumnNames[9] = UIResources_Invariant.Col09_Head;
                ColumnNames[10] = UIResources_Invariant.Col10_Head;
                ColumnNames[11] = UIResources_Invariant.Col11_Head;
                ColumnNames[12] = UIResources_Invariant.Col12_Head;
                ColumnNames[13] = UIResources_Invariant.Col13_Head;
                ColumnNames[14] = UIResources_Invariant.Col14_Head;
                ColumnNames[15] = UIResources_Invariant.Col15_Head;
                ColumnNames[16] = UIResources_Invariant.Col16_Head;
                ColumnNames[17] = UIResources_Invariant.Col17_Head;
                ColumnNames[18] = UIResources_Invariant.Col18_Head;
                ColumnNames[19] = UIResources_Invariant.Col19_Head;
                ColumnNames[20] = UIResources_Invariant.Col20_Head;
                ColumnNames[21] = UIResources_Invariant.Col21_Head;
                ColumnNames[22] = UIResources_Invariant.Col22_Head;
                ColumnNames[23] = UIResources_Invariant.Col23_Head;
                ColumnNames[24] = UIResources_Invariant.Col24_Head;
                ColumnNames[25] = UIResources_Invariant.Col25_Head;

                // Builds the two-letter spreadsheet-style headers from the 26 single headers.
                // Index i+26 is header 0 followed by header i, i+52 is header 1 followed by header
                // i, and i+78 is header 2 followed by header i, which fills indices 26 to 103 of
                // the 104 slots.
                for (int i = 0; i < 26; i++)
                {
                    ColumnNames[i + 26] = ColumnNames[0] + ColumnNames[i];
                    ColumnNames[i + 52] = ColumnNames[1] + ColumnNames[i];
                    ColumnNames[i + 78] = ColumnNames[2] + ColumnNames[i];
                }

                BlockNames = new SortedList<BlockType, string>()
            {
                {BlockType.Begin, UIResources.BlockName_Begin},
                {BlockType.Calc, UIResources.BlockName_Calc},
                {BlockType.Call, UIResources.BlockName_Call},
                {BlockType.COM, UIResources.BlockName_Comm},
                {BlockType.Compare, UIResources.BlockName_Compare},
                {BlockType.Control, UIResources.BlockName_Control},
                {BlockType.Decision, UIResources.BlockName_Decision},
                {BlockType.DoLoop, UIResources.BlockName_DoLoop},
                {BlockType.Enable, UIResources.BlockName_Enable},
                {BlockType.Freeze, UIResources.BlockName_Freeze},
                {BlockType.Message, UIResources.BlockName_Message},
                {BlockType.Motion, UIResources.BlockName_Motion},
                {BlockType.Move, UIResources.BlockName_Move},
                {BlockType.Note, UIResources.BlockName_Note},
                {BlockType.PID, UIResources.BlockName_PID},
                {BlockType.Return, UIResources.BlockName_Return},
                {BlockType.RunPgm, UIResources.BlockName_Run},
                {BlockType.SQL, UIResources.BlockName_SQL},
                {BlockType.Wait, UIResources.BlockName_Wait}
            };

                // The keys must match the BlockNames keys. The values are fixed strings used only
                // in trace output, so they are not localized.
                DbgBlockNames = new SortedList<BlockType, string>()
            {
                {BlockType.Begin, "BeginBlock"},
                {BlockType.Calc, "CalcBlock"},
                {BlockType.Call, "CallBlock"},
                {BlockType.COM, "CommBlock"},
                {BlockType.Compare, "CompareBlock"},
                {BlockType.Control, "ControlBlock"},
                {BlockType.Decision, "DecisionBlock"},
                {BlockType.DoLoop, "DoLoopBlock"},
                {BlockType.Enable, "EnableBlock"},
                {BlockType.Freeze, "FreezeBlock"},
                {BlockType.Message, "MessageBlock"},
                {BlockType.Motion, "MotionBlock"},
                {BlockType.Move, "MoveBlock"},
                {BlockType.Note, "NoteBlock"},
                {BlockType.PID, "PIDBlock"},
                {BlockType.Return, "ReturnBlock"},
                {BlockType.RunPgm, "RunBlock"},
                {BlockType.SQL, "SQLBlock"},
                {BlockType.Wait, "WaitBlock"}
            };

                DbgAnchorNames = new SortedList<Anchor, string>()
            {
                {Anchor.None, "none"},
                {Anchor.TopCenter, "C.TC"},
                {Anchor.TopLeft, "C.TL"},
                {Anchor.MidLeft, "C.ML"},
                {Anchor.BottomLeft, "C.BL"},
                {Anchor.BottomCenter, "C.BC"},
                {Anchor.BottomRight, "C.BR"},
                {Anchor.MidRight, "C.MR"},
                {Anchor.TopRight, "C.TR"},
                {Anchor.MidCenter, "C.MC"},
                {Anchor.BlockTop, "B.Top"},
                {Anchor.BlockBottom, "B.Bot"},
                {Anchor.BlockRight, "B.Rt"},
                {Anchor.BlockRightBottom, "B.RtB"},
                {Anchor.BlockLeft, "B.Lf"},
                {Anchor.NullAnchor, "Null"}
            };

                    // Each Anchor value needs a debug name, or RouteDescriptor.ToString throws on
                    // lookup. This check catches enum additions that were not added here.
                    DebugAssert(DbgAnchorNames.Count == Enum.GetNames(typeof(Anchor)).Length,
                        "DbgAnchorNames.Count == Enum.GetNames(typeof(Anchors)).Length");

                HelpTopics = new SortedList<HelpID, string>()
            {
                {HelpID.Dialog_NoteBlock, @"FlowView/Flowcharts/FlowchartBlocks/NoteBlock/Note_Block.htm"},
                {HelpID.Dialog_Preferences, @"Reference/Setting_Preferences.htm"},
                {HelpID.Dialog_PreferencesSave, @"Reference/Setting_Preferences.htm"}
            };

                // Each HelpID must have a topic path. Adding an enum value without an entry here
                // trips this assert at startup.
                DebugAssert(HelpTopics.Count == Enum.GetNames(typeof(HelpID)).Length, "HelpKeywords.Count == Enum.GetNames(HelpID).Length");


                NoDateDate = new DateTime(1900, 1, 1);
                MonitorMode = false;
                // Same order as CRuntimeTarget.SupportedTargets; ProjectPanel fills its combo from it.
                SupportedTargets = new List<TargetType>(CRuntimeTarget.SupportedTargets);
                #endregion ctor-instantiation

                #region define-application-and-preference-paths

                // Initialize String Constants
                // AppPath is the executable's folder with no trailing separator.
                AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                // InstallDir drops the last folder of AppPath, so it is the parent of the
                // executable's folder, with a trailing separator. For example, C:\Prog\LANTALOR\Bin
                // gives C:\Prog\LANTALOR\.
                InstallDir = Path.GetDirectoryName(AppPath) + Path.DirectorySeparatorChar;

                // Leave these two separate because both might change
                HelpDir = Path.Combine(InstallDir, "Help") + Path.DirectorySeparatorChar;
                SupportDir = Path.Combine(InstallDir, "Support") + Path.DirectorySeparatorChar;
                EFBDir = Path.Combine(InstallDir, "EFB") + Path.DirectorySeparatorChar;
                // HelpFile is built from AppPath, the executable's folder, while HelpDir is built
                // from InstallDir, one level higher, so the two can point at different Help
                // folders.
                HelpFile = Path.Combine(AppPath, "Help", "thinkndo.chm");

                // Create the user preferences path
                UserPreferencesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VelteZa Software", "DALSALIA",
                                      Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString());

                DebugWriteLine("  App.ctor: PreferencesPath: " + UserPreferencesPath);

                if (!Directory.Exists(UserPreferencesPath))
                {
                    DebugWriteLine("  App.ctor: Create PreferencePath directory");
                    Directory.CreateDirectory(UserPreferencesPath);
                }

                #endregion define-application-and-preference-paths

                #region read-preferences-files
                // Copy the default preferences file if there are no files in the user profile
                string defaultPath = Path.GetDirectoryName(Application.ExecutablePath);
                string supportPath = SupportDir;

                // Copy the default preferences file if there are no files in the user profile
                string userPrefsAddr = Path.Combine(UserPreferencesPath, UserPreferencesFile);
                string defUserPrefsAddr = Path.Combine(supportPath, UserPreferencesFile);

                // A file the user already has is never overwritten. Only a missing file is
                // restored from Support. If the Support copy is missing, File.Copy throws and the
                // catch below ends the rest of construction.
                if (!File.Exists(userPrefsAddr))
                {
                    DebugWriteLine("  App.ctor: Copy " + defUserPrefsAddr + " to " + userPrefsAddr);
                    // Fails if the Support file is absent. The catch block then skips the
                    // user-name split, the trace sources, the preferences and the route tables, so
                    // those stay unset.
                    File.Copy(defUserPrefsAddr, userPrefsAddr);
                }

                string projectPrefsAddr = Path.Combine(UserPreferencesPath, DefaultProjectPreferencesFile);
                string defProjectPrefsAddr = Path.Combine(supportPath, DefaultProjectPreferencesFile);

                // Same rule as above: the default project preferences are copied only when no copy
                // exists in the user profile.
                if (!File.Exists(projectPrefsAddr))
                {
                    DebugWriteLine("  App.ctor: Copy " + defProjectPrefsAddr + " to " + projectPrefsAddr);
                    File.Copy(defProjectPrefsAddr, projectPrefsAddr);
                }

                #endregion read-preferences-files

                #region get-machine-and-user-strings

                // The principal policy must be set before Thread.CurrentPrincipal is read. Without
                // it, the cast to WindowsPrincipal on the next line fails.
                AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                string strUserName = ((WindowsIdentity)((WindowsPrincipal)Thread.CurrentPrincipal).Identity).Name;

                // A name with no DOMAIN\ part (as on Linux) or with the backslash first has no
                // machine part.
                if (strUserName.LastIndexOf("\\") <= 0)
                {
                    Machine = String.Empty;
                    UserName = strUserName;
                }
                else
                {
                    // The text before the last backslash is taken as the machine or domain, and
                    // the text after it as the user. For example, "HOST\jdoe" gives Machine "HOST"
                    // and UserName "jdoe".
                    Machine = strUserName.Substring(0, strUserName.LastIndexOf("\\"));
                    UserName = strUserName.Substring(strUserName.LastIndexOf("\\") + 1);
                }

                #endregion get-machine-and-user-strings

                #region define-trace-switches-and-enum-types

                // Trace switches set to default values.
                PC_AppTraceSwitch = false;
                PC_EventsTraceSwitch = false;	// All application form events
                FV_AutoRouteTraceSwitch = false;
                FV_DebugEventsTraceSwitch = false;
                FV_EditEventsTraceSwitch = false;
                FV_ImportTraceSwitch = false;
                FV_MouseTraceSwitch = false;
                FV_PaintTraceSwitch = false;
                LantaLorCommandsTraceSwitch = false;

                // Trace data
                PC_AppTrace = new TraceSource("Application_Diagnostics");
                FV_AutoRouteTrace = new TraceSource("AutoRoute_Diagnostics");
                FV_DebugEventsTrace = new TraceSource("DebugEvents_Diagnostics");
                FV_EditEventsTrace = new TraceSource("EditEvents_Diagnostics");
                FV_ImportTrace = new TraceSource("Import_Diagnostics");
                FV_MouseTrace = new TraceSource("Mouse_Diagnostics");
                FV_PaintTrace = new TraceSource("Painting_Diagnostics");
                PC_EventsTrace = new TraceSource("PBEvents_Diagnostics");
                EditEventsTraceIndent = String.Empty;
                EditEventsTraceCount = 0;

                #endregion define-trace-switches-and-enum-types

                #region instantiate-preferences-structures

                // Establish preference file management objects.
                Preferences = new PreferencesManager();
                // Preferences must be created after UserPreferencesPath exists and the default
                // file has been copied, because Load reads from that folder.
                Preferences[PrefType.User].Load(UserPreferencesPath, UserPreferencesFile, false);
                Product = (ProductPreferences)new ProductPreferences(InstallDir);
                AdjacentCellAutoroutes routeText = new AdjacentCellAutoroutes();
                // AdjacentRoutes must exist before the two generators below run, because they fill
                // it.
                AdjacentRoutes = new List<KeyValuePair<RouteDescriptor, RouteList>>();
                // The adjacent-cell routes are generated before the block-left-side routes. Keep
                // this order unless the generators are known to be independent.
                AutoRoute_GenerateRoutes(routeText);
                AutoRoute_GenerateBlockLeftSideRoutes();

                #endregion instantiate-preferences-structures

                #region other-preferences-structures

                LastPrinter = String.Empty;
                #endregion other-preferences-structures
            }
            catch (Exception e)
            {
                // Any failure above is only written to the debug output. Members assigned after
                // the failing step keep their default values, so later code can meet nulls.
                Debug.WriteLine(e.Message);
            }
        }
        #endregion initialization
        #region object-destruction

        /// <summary>
        /// Only five of the trace sources are closed here. The edit-events, debug-events and import
        /// sources are not flushed or closed by this method.
        /// </summary>
        public static void ShutDown()
        {
            PC_AppTrace.TraceEvent(TraceEventType.Information, 1, "Shutdown " + UserName + " at " + Machine);
            PC_AppTrace.Flush();
            PC_AppTrace.Close();

            FV_PaintTrace.TraceEvent(TraceEventType.Information, 1, "Shutdown " + UserName + " at " + Machine);
            FV_PaintTrace.Flush();
            FV_PaintTrace.Close();

            FV_AutoRouteTrace.TraceEvent(TraceEventType.Information, 1, "Shutdown " + UserName + " at " + Machine);
            FV_AutoRouteTrace.Flush();
            FV_AutoRouteTrace.Close();

            FV_MouseTrace.TraceEvent(TraceEventType.Information, 1, "Shutdown " + UserName + " at " + Machine);
            FV_MouseTrace.Flush();
            FV_MouseTrace.Close();

            PC_EventsTrace.TraceEvent(TraceEventType.Information, 1, "Shutdown " + UserName + " at " + Machine);
            PC_EventsTrace.Flush();
            PC_EventsTrace.Close();
        }
        #endregion object-destruction

        #region helper-routines

        #region debug-routines

        // -----------------------------------------------------------------------
        // Routine Name:    App.FormatTraceMessage
        // Versions:        LANTALOR 3.0
        // Description:     Formats the message parameter for use by the preprocessor debug Trace method
        // -----------------------------------------------------------------------
        public static string FormatTraceMessage(string message,
                                               [CallerLineNumber]int lineNumber = 0,
                                               [CallerMemberName] string caller = null)
        {
            return string.Format("{0} ({1}:{2})", message, caller, lineNumber);
        }

        // -----------------------------------------------------------------------
        // Routine Name:    DebugWriteLine
        // Versions:        LANTALOR 3.0
        // Description:     Formats the message parameter for use by the preprocessor debug Trace method
        // -----------------------------------------------------------------------
        public static void DebugWriteLine(string message,
                                 [CallerLineNumber]int lineNumber = 0,
                                 [CallerMemberName] string caller = null,
                                 [CallerFilePath] string file = null)
        {
            file = Path.GetFileName(file);

            System.Diagnostics.Debug.WriteLine(string.Format("{0} ({1}:{2})", message, file, lineNumber));
        }

        // -----------------------------------------------------------------------
        // Routine Name:    DebugAssert
        // Versions:        LANTALOR 3.0
        // Description:     Displays abort, retry, ignore message box
        // -----------------------------------------------------------------------
        public static void DebugAssert(bool assertResult, string message = "",
                                       [CallerLineNumber]int lineNumber = 0,
                                       [CallerMemberName] string caller = null,
                                       [CallerFilePath] string filePath = null)
        {
            // Returns at once when the condition holds. Otherwise a modal dialog appears. Abort
            // throws ApplicationException, Retry breaks into the debugger, and Ignore continues.
            if (assertResult) return;

            StringBuilder buffer = new StringBuilder();
            buffer.Append("DALSALIA Assert at\n\n");
            buffer.Append("File:   " + Path.GetFileName(filePath) + "\n");
            buffer.Append($"Line:  {lineNumber}\n");
            // An empty message adds nothing, so the dialog shows only the file and line.
            if (message != "") buffer.Append("\n\n" + message); 
            DialogResult result = MessageBox.Show(buffer.ToString(),
                "DALSALIA Assert", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);

            if (result == DialogResult.Abort) throw new ApplicationException();
            if (result == DialogResult.Retry) Debugger.Break();
        }

        #endregion debug-routines
        #region strings

        // -----------------------------------------------------------------------
        // Routine Name: RichTextFormat
        //
        // Description:  Replaces virtual carriage controls with actual carriage controls
        //
        // Inputs:       The message
        //
        // Outputs:      Updated message
        // -----------------------------------------------------------------------
        public static string RichTextFormat(string message)
        {
            string temp = message;
            // "~n" is a line break, "~b" is a line break plus an indented bullet, and "~t" is a
            // line break plus a deeper indent. For example, "A~bB" becomes "A\n  - B".
            temp = temp.Replace("~n", "\n");
            temp = temp.Replace("~b", "\n  - ");
            temp = temp.Replace("~t", "\n     ");
            return temp;
        }

        #endregion strings
        #region Flowview and UtilityControl Debug Traces

        // -----------------------------------------------------------------------
        // Routine Name:    App.IndentEditEventsTrace
        // Versions:        LANTALOR 3.0
        // Description:     Indent EditEventsTrace string
        // -----------------------------------------------------------------------
        public static void IndentEditEventsTrace()
        {
            EditEventsTraceIndent = EditEventsTraceIndent + "  ";
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.UnIndentEditEventsTrace
        // Versions:        LANTALOR 3.0
        // Description:     Unindent EditEventsTrace string
        // -----------------------------------------------------------------------
        public static void UnIndentEditEventsTrace()
        {
            // Removes the two spaces that IndentEditEventsTrace added. The length check keeps
            // extra unindent calls from throwing at zero.
            if (EditEventsTraceIndent.Length > 0)
                EditEventsTraceIndent = EditEventsTraceIndent.Substring(0, EditEventsTraceIndent.Length - 2);
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.TraceEditEvent
        // Versions:        LANTALOR 3.0
        // Description:     Used by edit event routines for WriteLine diagnostics
        // -----------------------------------------------------------------------
        /// <summary>Joins the parts' text into one string (a null part adds nothing).</summary>
        public static string BuildString(params object[] parts) => string.Concat(parts);

        public static void TraceEditEvent(TraceEventType type, EditEventID id, string message)
        {
            EditEventsTraceCount++;
            // The edit-event id is passed as the trace event id, so listeners can filter on it.
            // The count increases even when no listener is attached.
            FV_EditEventsTrace.TraceEvent(type, (int)id, EditEventsTraceIndent + message);
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.ErrorListToMsgBox
        // Versions:        LANTALOR 3.0
        // Description:     Takes error list and concatenates it into a single string.
        // -----------------------------------------------------------------------
        public static string ErrorListToMsgBox(ErrorList ErrorList)
        {
            StringBuilder ErrorLines = new StringBuilder();

            IEnumerator ErrorEnum = ErrorList.GetEnumerator();
            while (ErrorEnum.MoveNext())
            {
                ErrorLines.Append(ErrorEnum.Current);
                ErrorLines.Append(Environment.NewLine);
            }
            return ErrorLines.ToString();
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.SplitExpressionString
        // Versions:        LANTALOR 3.0
        // Description:     Split routine used to perform a compile of expression strings
        // -----------------------------------------------------------------------
        public static List<string> SplitExpressionString(string csInput)
        {
            csInput = csInput.Trim();
            List<string> oReturnList = new List<string>();

            // Each GetNextField call must take at least one character off the input, or this loop
            // never ends.
            while (csInput.Length > 0)
            {
                string csField = GetNextField(ref csInput);
                oReturnList.Add(csField);
            }

            return oReturnList;
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.GetNextField
        // Versions:        LANTALOR 3.0
        // Description:     Break the next component off the front of the input string
        // -----------------------------------------------------------------------
        public static string GetNextField(ref string csInput)
        {
            string csRetVal = "";

            // An empty char array removes only whitespace characters. An empty input makes the
            // csInput[0] read below throw, so callers must pass non-empty text.
            csInput = csInput.TrimStart(new char[] { });	// Trim all the spaces
            int index = 0;		// Length of the variable name or number

            // Constant types special strings.
            switch (csInput[0])
            {
                case '(':
                case ')':
                case ',':
                case '=':
                    csRetVal = csInput.Substring(0, 1).Trim();
                    csInput = csInput.Substring(1);
                    return csRetVal;
                case '\'':
                    // A quoted character constant is taken as exactly three characters, such as
                    // 'A'. Input shorter than three characters throws.
                    csRetVal = csInput.Substring(0, 3).Trim();
                    csInput = csInput.Substring(3);
                    return csRetVal;
                case '|':
                    App.DebugAssert(csInput[1] == '~');
                    // Takes everything up to and including the closing "~|". If that marker is
                    // missing, IndexOf returns -1, end becomes 1, and the assert fires.
                    int end = csInput.IndexOf("~|", 2) + 2;
                    App.DebugAssert(end >= 2);
                    csRetVal = csInput.Substring(0, end);
                    csInput = csInput.Substring(end);
                    return csRetVal;
                case '$':
                    while (index < csInput.Length)
                    {
                        // A hex address token covers $, hex digits, dots and square brackets. For
                        // example, "$1F.[2]+x" gives "$1F.[2]".
                        if ("$0123456789abcdefABCDEF.[]".IndexOf(csInput[index]) < 0)
                        {
                            break;
                        }
                        ++index;
                    }
                    csRetVal = csInput.Substring(0, index).Trim();
                    csInput = csInput.Substring(index);
                    return csRetVal;
                case '*':
                case '+':
                case '-':
                case '/':
                case '<':
                case '>':
                case '^':
                    // Two-character operators such as "<=", ">=", "<>", "<<" and ">>" are taken
                    // whole. All others are one character.
                    index = GetLengthOfOperator(csInput);
                    csRetVal = csInput.Substring(0, index);
                    csInput = csInput.Substring(index);
                    return csRetVal;
            }

            // Reached only for characters not handled by the switch. Digits start a number,
            // letters start a name, and any other run of symbols is taken until a letter, digit or
            // space.
            if (char.IsDigit(csInput[index]))
            {
                ParseOutNumberField(csInput, ref index);
            }
            else if (char.IsLetter(csInput[index]))
            {
                // This is either a variable or a function
                while (index < csInput.Length && (char.IsLetterOrDigit(csInput[index]) || csInput[index] == '_' || ".[]".IndexOf(csInput[index]) >= 0))
                {
                    ++index;
                }
            }
            else
            {
                while (index < csInput.Length && !char.IsLetterOrDigit(csInput[index]) && !char.IsWhiteSpace(csInput[index]))
                {
                    ++index;
                }
            }
            csRetVal = csInput.Substring(0, index);
            csInput = csInput.Substring(index);

            return csRetVal;
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.ParseOutNumberField
        // Versions:        LANTALOR 3.0
        // Description:     Splits out values with the following formats:
        //                    integers         decimal
        //                    floating points  decimal
        // -----------------------------------------------------------------------
        private static void ParseOutNumberField(string csInput, ref int index)
        {
            bool hex = string.Compare(csInput, index, "0x", 0, 2, StringComparison.OrdinalIgnoreCase) == 0;
            while (index < csInput.Length)
            {
                // 'x' is accepted so that "0x1F" starts as one field, and after "0x" the letters A
                // to F continue it, so "0x1F" stays one field.
                if (char.IsDigit(csInput[index]) || csInput[index] == 'x' || csInput[index] == 'X' || csInput[index] == '.' || (hex && Uri.IsHexDigit(csInput[index])))
                {
                    ++index;
                }
                else if (csInput[index] == 'e' || csInput[index] == 'E')
                {
                    // A sign after an exponent marker is consumed with it, so the sign in "1e-5"
                    // stays in the number. A trailing "e" ends the field.
                    ++index;
                    if (index < csInput.Length && (csInput[index] == '+' || csInput[index] == '-')) ++index;
                }
                else
                {
                    break;
                }
            }
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.GetLengthOfOperator
        // Versions:        LANTALOR 3.0
        // Description:     Determines if the operator is a one or two character operator
        // -----------------------------------------------------------------------
        public static int GetLengthOfOperator(string csInput)
        {
            if (csInput.Length > 1)
            {
                if (csInput.Substring(0, 2) == "<="
                    || csInput.Substring(0, 2) == ">="
                    || csInput.Substring(0, 2) == "<>"
                    || csInput.Substring(0, 2) == "<<"
                    || csInput.Substring(0, 2) == ">>")
                {
                    return 2;
                }
            }
            return 1;
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.IsValidConstChar
        // Versions:        LANTALOR 3.0
        // Description:     Test character for valid constant
        // -----------------------------------------------------------------------
        public static bool IsValidConstChar(DataItemType type, char ch, string currentText)
        {
            return IsValidConstChar(type.ToString(), ch, currentText);
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.IsValidConstChar
        // Versions:        LANTALOR 3.0
        // Description:     Test character for valid constant of the named data type
        // -----------------------------------------------------------------------
        public static bool IsValidConstChar(string csType, char ch, string currentText)
        {
            if (currentText == null) currentText = "";
            string newText = currentText + ch.ToString();
            // Hex mode is chosen from the text with the new character, so "0x" itself is accepted
            // and "0x1F" is parsed as the hex digits after the prefix.
            bool isHex = newText.ToLower().StartsWith("0x");
            byte byteValue;

            switch (csType)
            {
                case "Input":
                case "Output":
                case "Flag":
                    int flagValue;
                    if (!int.TryParse(newText, out flagValue)) return false;
                    return flagValue == 0 || flagValue == 1;

                case "Byte":
                    switch (newText.Length)
                    {
                        case 1:
                            // The first character of a byte accepts any printable ASCII character,
                            // so a character constant can begin with '.
                            return ch >= ' ' && ch <= '~';
                        case 2:
                            // A two-character value is accepted when it is "0x", or when it parses
                            // as a decimal byte.
                            return isHex || byte.TryParse(newText, out byteValue);
                        default:
                            return isHex
                                ? byte.TryParse(newText.Substring(2), NumberStyles.HexNumber, null, out byteValue)
                                : byte.TryParse(newText, out byteValue);
                    }

                case "Counter":
                    short shortValue;
                    return short.TryParse(newText, out shortValue);

                case "Number":
                    int intValue;
                    return int.TryParse(newText, out intValue);

                case "Timer":
                    uint uintValue;
                    return uint.TryParse(newText, out uintValue);

                case "Float":
                    double doubleValue;
                    return double.TryParse(newText, NumberStyles.Float, null, out doubleValue);

                case "String":
                    // The limit is checked against the text after the new character. Up to 255
                    // printable ASCII characters are allowed.
                    return newText.Length < 256 && ch >= ' ' && ch <= '~';

                default:
                    return false;
            }
        }

        // -----------------------------------------------------------------------
        // Routine Name:     App.CoalesceUnaryOperatorWithConstant
        // Versions:        LANTALOR 3.0
        // Description:     Looks for a + or - operator preceding a constant. When found, it
        //                  grabs the operator with the constant and removes the unary operator
        //                  from the field list, thereby eliminating the need for evaluate to have
        //                  to handle the + and - sign at the expressions place.
        // -----------------------------------------------------------------------
        public static void CoalesceUnaryOperatorWithConstant(List<string> fields)
        {
            // The loop walks from the end. index++ offsets the loop's index-- after a merge, so
            // the loop checks the same position again. For example, ["(","-","5"] becomes
            // ["(","-5"], while the binary minus in ["a","-","5"] stays a field of its own.
            for (int index = fields.Count - 1; index >= 0; index--)
            {
                if (index > 0)
                {
                    // The sign is unary when it starts the list or follows an operator (any field
                    // that is not a name, number, $ reference, quoted constant or closing
                    // parenthesis), and it is merged only into a number.
                    if ((fields[index - 1] == "+" || fields[index - 1] == "-") && char.IsDigit(fields[index][0])
                        && (index == 1 || !char.IsLetterOrDigit(fields[index - 2][0]) && "$')|".IndexOf(fields[index - 2][0]) < 0))
                    {
                        fields[index - 1] = fields[index - 1] + fields[index];
                        fields.RemoveAt(index);
                        index++;
                    }
                }
            }
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.IsValidCharacter
        // Versions:        LANTALOR 3.0
        // Description:     Verifies that the character would be valid if typed based on
        //                  current data edit textbox value.
        // -----------------------------------------------------------------------
        public static bool IsValidCharacter(char newChar, string text, DataItemType diType, int maxStrLen = 255)
        {
            bool isValid = false;

            switch (diType)
            {
                case DataItemType.Flag:
                    // A flag takes one digit, 0 or 1, typed into an empty text box.
                    isValid = (text.Length == 0 && "01".IndexOf(newChar) >= 0);
                    break;

                case DataItemType.Byte:
                case DataItemType.ByteConst:
                    {
                        switch (text.Length)
                        {
                            // Byte entry follows three patterns, checked one character position at
                            // a time: a quoted character such as 'A', hex such as 0x1F, or decimal
                            // digits. The length check stops at four characters.
                            case 0: isValid = char.IsDigit(newChar) || (newChar == '\''); break;
                            case 1: isValid = (text[0] == '\'' && newChar >= ' ') ||
                                              (text[0] == '0' && char.ToLower(newChar) == 'x') ||
                                              (char.IsDigit(newChar)); break;
                            case 2: isValid = (text[0] == '\'' && newChar == '\'') ||
                                              (char.ToLower(text[1]) == 'x' && LantalorExtensions.IsHexDigit(newChar)) ||
                                              (char.IsDigit(newChar)); break;
                            case 3: isValid = (char.ToLower(text[1]) == 'x' && LantalorExtensions.IsHexDigit(newChar)); break;
                            default: isValid = false; break;
                        }
                    }
                    break;

                case DataItemType.Timer:
                case DataItemType.Counter:
                case DataItemType.Number:
                case DataItemType.IntegerConst:
                    int testInt;
                    // Each type is checked against its own range, as IsValidConstChar does: Timer as
                    // uint, Counter as short, Number and IntegerConst as int. A lone "-" starts a
                    // negative value of the signed types.
                    isValid = IsValidDecimalChar(newChar) && (diType == DataItemType.Timer ? uint.TryParse(text + newChar, out _)
                              : text + newChar == "-" || (diType == DataItemType.Counter ? short.TryParse(text + newChar, out _)
                                                                                      : int.TryParse((text + newChar).ToString(), out testInt)));
                    break;

                case DataItemType.Float:
                case DataItemType.FloatConst:
                    double testDouble;
                    isValid = IsValidFloatChar(newChar) && double.TryParse((text + newChar).ToString(), out testDouble);
                    break;

                case DataItemType.String:
                case DataItemType.StringConst:
                    // Characters above 127 are rejected. The length allows at most maxStrLen - 1
                    // characters; the default is 254.
                    isValid = newChar < 128 && text.Length < maxStrLen - 1;
                    break;
            }

            return isValid;
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.IsValidDecimalChar
        // Versions:        LANTALOR 3.0
        // Description:     Test a character for valid decimal inclusion.
        // -----------------------------------------------------------------------
        public static bool IsValidDecimalChar(char ch)
        {
            return (char.IsDigit(ch)
                    || "-+'".Contains(ch.ToString()));
        }

        // -----------------------------------------------------------------------
        // Routine Name:    App.IsValidFloatChar
        // Versions:        LANTALOR 3.0
        // Description:     Test a character for valid floating point inclusion.
        // -----------------------------------------------------------------------
        public static bool IsValidFloatChar(char ch)
        {
            return (IsValidDecimalChar(ch)
                    || ".eE".Contains(ch.ToString()));
        }

        #endregion Flowview and UtilityControl Debug Traces
        #region Display timing

        // -----------------------------------------------------------------------
        // Routine Name:    App.WriteElapsedTime
        // Versions:        LANTALOR 3.0
        // Description:     Display Stopwatch elapsed time in debug window.
        // -----------------------------------------------------------------------
        public static void WriteElapsedTime(string msg)
        {
            long time = StopWatch.ElapsedMilliseconds;
            // The time is shown as seconds and milliseconds. For example, 12345 ms shows as "
            // 12.345". Values under 100 ms in the remainder are space-padded, not zero-padded.
            Debug.WriteLine(string.Format("{0,4}.{1,3} {2}", (int)(time / 1000), time % 1000, msg));
        }

        #endregion Display timing
        #endregion helper-routines

        #endregion public-interface

        #region private-members
        #region nested-structures

        public struct AdjacentCellRoute : IComparable
        {

            // Called with no path to search into.
            public static Directions StartBias = Directions.None;
            public RouteDescriptor Descriptor;
            public RouteList DirectionList;

            public AdjacentCellRoute(RouteDescriptor routeDescriptor, RouteList routeList)
            {
                Descriptor = routeDescriptor;
                DirectionList = routeList;
            }

            // sort descending - see https://msdn.microsoft.com/en-us/library/0s390fas%28v=vs.80%29.aspx
            public int CompareTo(object obj)
            {
                if (obj is App.AdjacentCellRoute)
                {
                    AdjacentCellRoute routeToCompare = (AdjacentCellRoute)obj;

                    // Descriptor equality ignores RouteCode and RoutePriority, so two routes are
                    // treated as the same only when their anchors, their direction and their
                    // priority all match.
                    if (this.Descriptor == routeToCompare.Descriptor
                        && this.Descriptor.RoutePriority == routeToCompare.Descriptor.RoutePriority)
                        return 0;       // Not the same route, but the same priority

                    // A route with two steps always sorts first, whatever the other route is. If
                    // both have two steps, each reports itself as smaller.
                    if (this.DirectionList.Count == 2)
                        return -1;

                    // With no start bias, or with the same first direction, routes are ordered by
                    // descriptor priority.
                    if ((this.DirectionList[0] == routeToCompare.DirectionList[0])
                        || StartBias == Directions.None)
                        return this.Descriptor.CompareTo(routeToCompare.Descriptor);

                    // A route that begins in the StartBias direction sorts before one that does
                    // not.
                    if (this.DirectionList[0] == StartBias)
                        return -1;

                    return (routeToCompare.DirectionList[0] == StartBias) ? 1 : this.Descriptor.CompareTo(routeToCompare.Descriptor);
                }

                throw new ArgumentException("obj must be an AdjacentCellRoute");
            }

            public override string ToString()
            {
                // Reads DirectionList[0], so it throws on an empty list.
                return string.Format("Route#={0}, Direction={1}, Priority={2}]",
                    Descriptor.RouteCode, DirectionList[0].ToString(), Descriptor.RoutePriority);
            }
        } // Struct AdjacentCellRoute

        /// <summary>
        /// This key is built from StartAnchor, EndAnchor and DestinationDirection only. RouteCode
        /// and RoutePriority are not part of equality or the hash, so routes that differ only in
        /// those collide as keys.
        /// </summary>
        public struct RouteDescriptor : IComparable
        {
            // This structure was created to facilitatie search against a hash table.
            // It is a compound key that uniquely identifies an entry from its starting point and ending point and how the endpoint is reached.
            public AdjacentCellDirections DestinationDirection;
            public uint RouteCode;
            public uint RoutePriority;
            public Anchor StartAnchor;
            public Anchor EndAnchor;

            public RouteDescriptor(uint number, Anchor start, Anchor end, AdjacentCellDirections adjacentcell, uint driveCase)
            {
                RouteCode = number;
                StartAnchor = start;
                EndAnchor = end;
                DestinationDirection = adjacentcell;
                RoutePriority = driveCase;
            }

            /*
            // The next overloads were written to eliminate the compiler warning that occurs 
            // when you override the ValueType.Equals() but not == and !=.
            */
            public override bool Equals(object obj)
            {
                if (obj == null || GetType() != obj.GetType()) return false;
                RouteDescriptor key = (RouteDescriptor)obj;
                return ((StartAnchor == key.StartAnchor)
                        && (EndAnchor == key.EndAnchor)
                        && (DestinationDirection == key.DestinationDirection));
            }

            public static bool operator ==(App.RouteDescriptor C1, App.RouteDescriptor C2)
            {
                return ((C1.StartAnchor == C2.StartAnchor)
                        && (C1.EndAnchor == C2.EndAnchor)
                        && (C1.DestinationDirection == C2.DestinationDirection));
            }

            public static bool operator !=(App.RouteDescriptor C1, App.RouteDescriptor C2)
            {
                return !(C1 == C2);
            }

            public int CompareTo(object obj)
            {
                if (obj is App.RouteDescriptor)
                {
                    App.RouteDescriptor objAasRouteDescriptor = (App.RouteDescriptor)obj;
                    // Descriptors for different endpoints compare as equal (0), so only routes to
                    // the same destination get an ordering by priority.
                    if (this != objAasRouteDescriptor)
                        return 0;   // This really shouldn't happen because we only want to sort routes to the same destination

                    return this.RoutePriority.CompareTo(objAasRouteDescriptor.RoutePriority);
                }

                throw new ArgumentException("obj must be an RouteDescriptor");
            }

            public override int GetHashCode()
            {
                // The hash is an XOR of the same three fields used by Equals, which keeps Equals
                // and GetHashCode consistent.
                return StartAnchor.GetHashCode() ^ EndAnchor.GetHashCode() ^ DestinationDirection.GetHashCode();
            }

            public override string ToString()
            {
                // The debug names come from DbgAnchorNames, so this needs the static constructor
                // to have filled that table.
                return string.Format("#{0} From {1} to {2} {3}", RouteCode, DbgAnchorNames[StartAnchor], DestinationDirection.ToString(), DbgAnchorNames[EndAnchor]);
            }
        } // Struct RouteDescriptor

        public class RouteList : List<Directions>
        {
            /// <summary>
            /// Copies the directions in array order. The first element is the starting direction
            /// that AdjacentCellRoute.CompareTo reads.
            /// </summary>
            public RouteList(params Directions[] path)
            {
                for (int i = 0; i < path.Length; i++)
                    this.Add((Directions)path[i]);
            }

            public RouteList():base()
            {
            }
        } // Class RouteList

        #endregion nested-structures
    } // App
    #endregion private-members
} // LANTALOR.Net.Utilities
