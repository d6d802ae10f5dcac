/*
 * Holds the shared tokens of a text format. These are the header words that open entries, such as
 * Move, Wait, Call or PID, and option words such as Velocity, ErrorSquared or
 * TrackProcessVariable. It also holds the separator characters for parentheses, lists, quotes and
 * equals signs, and the $-prefixed markers for ids and string constants. Many single-character
 * tokens come both as a string and as a char, so callers can use either string or char APIs. The
 * last group adds the header texts and integer lengths for the state, RGB, action, event and
 * expression parts of screen strings.
 */
namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// Every member is static readonly rather than const, so none can be used as a switch case
    /// label or an attribute argument; compare them with if tests or equality calls instead.
    /// </summary>
    public static class BLD
    {
        // Flowchart specific Strings -------------------------------------

        public static readonly string FCCALLS = "Calls";
        public static readonly string CALLDEF = "CallDef";
        public static readonly string BEGINHEADER = "Begin";
        public static readonly string CONTROLHEADER = "ActionList";
        public static readonly string ACTIONHEADER = "Action";
        public static readonly string MOVEHEADER = "Move";
        public static readonly string MOVEMANYHEADER = "Movemany";
        public static readonly string MOVEMANYFROMHEADER = "MovemanyFrom";
        public static readonly string MOVEMANYTOHEADER = "MovemanyTo";
        public static readonly string SHIFTHEADER = "Shift";
        public static readonly string ROTATEHEADER = "Rotate";
        public static readonly string WAITHEADER = "Wait";
        public static readonly string DOUNTILHEADER = "DoUntil";
        public static readonly string CALLHEADER = "Call";
        public static readonly string PARAMHEADER = "Param";
        public static readonly string RUNHEADER = "Run";
        public static readonly string PIDHEADER = "PID";
        public static readonly string PIDHEADER2 = "PID2";
        public static readonly string DIRECTTOKEN = "Direct";
        public static readonly string REVERSETOKEN = "Reverse";
        public static readonly string VELOCITYTOKEN = "Velocity";
        public static readonly string POSITIONTOKEN = "Position";
        public static readonly string TRACKPVTOKEN = "TrackProcessVariable";
        public static readonly string HOLDCURTOKEN = "HoldCurrentValue";
        public static readonly string BASEDERRTOKEN = "BasedOnError";
        public static readonly string BASEDPVTOKEN = "BasedOnProcessVariable";
        public static readonly string ERRDBTOKEN = "ErrorDeadBand";
        public static readonly string ERRSQTOKEN = "ErrorSquared";
        /// <summary>
        /// The value is three characters: two double quotes, then a comma.
        /// </summary>
        public static readonly string BEFOREPIDUSEDTOKEN = "\"\",";
        public static readonly string COMREADHEADER = "COMRead";
        public static readonly string COMWRITEHEADER = "COMWrite";
        public static readonly string COMCONTORLHEADER = "COMControl";
        public static readonly string LIVEHEADER = "Live";
        /// <summary>
        /// The %lu markers are printf-style placeholders; string.Format only replaces {n} items, so
        /// it leaves them as literal text.
        /// </summary>
        public static readonly string LIVEFORMAT = "Live" + "(" + "%lu,%lu,%lu;";
        public static readonly string MOTIONHEADER = "Motion";
        public static readonly string RIGHTTOKEN = "Right";
        public static readonly string LEFTTOKEN = "Left";
        public static readonly string TRUETOKEN = "True";
        public static readonly string FALSETOKEN = "False";
        public static readonly string NONETOKEN = "None";
        public static readonly string DATETOKEN = "Date";
        public static readonly string TIMETOKEN = "Time";
        /// <summary>
        /// The $B, $FC and $S markers below all begin with this same character, so a test on
        /// DIOIDIDENTIFIERC alone matches every one of them.
        /// </summary>
        public static readonly string DIOIDIDENTIFIER = @"$";
        public static readonly char DIOIDIDENTIFIERC = '$';
        public static readonly int DIOIDLENGTH = 8;
        public static readonly string BLKOIDIDENTIFIER = @"$B";
        public static readonly string FCOIDIDENTIFIER = @"$FC";
        public static readonly string LEFTSEPARATOR = @"(";
        public static readonly string RIGHTSEPARATOR = @")";
        /// <summary>
        /// Despite the C suffix this field is a string, unlike RIGHTSEPARATORC and the other ...C
        /// fields, which are char; comparing it with a char value won't compile.
        /// </summary>
        public static readonly string LEFTSEPARATORC = @"(";
        public static readonly char RIGHTSEPARATORC = ')';
        public static readonly string LISTSEPARATOR = @",";
        public static readonly string QUOTESEPARATOR = "\"";
        public static readonly char QUOTESEPARATORC = '\"';
        public static readonly string EQUALSEPARATOR = @"=";
        public static readonly char EQUALSEPARATORC = '=';
        public static readonly string STRCONSTDELIMETER = @"$S";

        // These are the string constants found in the parsed strings of both task and action screens
        public static readonly string STATE_HEADER = @"State(";
        public static readonly int STATE_LENGTH = 5;
        public static readonly char PARSE_QUOTE = '\"';
        /// <summary>
        /// Same character as LISTSEPARATOR, but typed as a char.
        /// </summary>
        public static readonly char SCREEN_SEPARATOR = ',';
        /// <summary>
        /// The literal '\\' is a single backslash character.
        /// </summary>
        public static readonly char PARSE_SPECIAL = '\\';
        public static readonly char SCREEN_TRAILER = ';';
        public static readonly char SCREEN_SPACE = ' ';
        public static readonly string PARSE_RGB_HEADER = "RGB" + "(";
        public static readonly int RGB_LENGTH = 4;
        /// <summary>
        /// The set holds a space and the ten digits and nothing else: no comma, sign or decimal
        /// point.
        /// </summary>
        public static readonly string VALID_RGB_NUMBERS = @" 0123456789";
        public static readonly string ACTION_HEADER = @"Action(";
        public static readonly int ACTION_LENGTH = 6;
        public static readonly string EVENT_HEADER = @"Event(";
        public static readonly int EVENT_LENGTH = 6;
        public static readonly string EXPRESSION_HEADER = @"Expression(";
        public static readonly int EXPRESSION_LENGTH = 11;
    }
}
