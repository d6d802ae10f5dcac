/*
 * Defines the program's exception types, an append-only log file and two ways of reporting errors
 * in a Windows Forms message box. CException takes a caught exception, reads the file and line
 * from the first frame of its stack trace, puts them in front of the message, logs the text and
 * shows it. CError32 gets the file and line from values the compiler fills in at the call site,
 * and shows a box without logging. Both map a Severity to an icon, and every severity gets a
 * single OK button. Log lines are written only after SetLogFilePath has been given a path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;    // for MessageBox
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LANTALOR.Net.Utilities
{
public class LantalorException : Exception
{
    public LantalorException( string message ) : base( message ) { }
}

public class LantalorParseException : LantalorException
{
    /// <summary>
    /// The prefix has no trailing space, so "bad token" becomes "Internal Error:bad token". The
    /// Validate and Build exceptions below build their messages the same way.
    /// </summary>
    public LantalorParseException( string message ) : base( string.Concat( "Internal Error:", message ) ) { }
}

public class LantalorValidateException : LantalorException
{
    public LantalorValidateException( string message ) : base( string.Concat( "Internal Error:", message ) ) { }
}

public class LantalorBuildException : LantalorException
{
    public LantalorBuildException( string message ) : base( string.Concat( "Internal Error:", message ) ) { }
}

public class LantalorDataItemException : LantalorException
{
    /// <summary>
    /// This type and the two after it pass the message through unchanged, with no prefix.
    /// </summary>
    public LantalorDataItemException( string message ) : base( message ) { }
}

public class LantalorInternalErrorException : LantalorException
{
    public LantalorInternalErrorException( string message ) : base( message ) { }
}

public class LantalorProjectUpdateException : LantalorException
{
    public LantalorProjectUpdateException( string message ) : base( message ) { }
}


public static class LantalorLogFile
{
    /// <summary>
    /// This static path is shared by every caller in the process and stays null until
    /// SetLogFilePath is called.
    /// </summary>
    private static string _filePath = null;
    static LantalorLogFile() {}

    public static void SetLogFilePath( string filePath )
    {
        _filePath = filePath;
    }

    /// <summary>
    /// File.Exists returns false for a null path, so calling this before a path is set does
    /// nothing.
    /// </summary>
    public static void ClearLogFile()
    {
        if( File.Exists( _filePath ) )
            File.Delete( _filePath );
    }

    public static void WriteLine( string message )
    {
        // Nothing is logged before a project sets the path.
        if( _filePath == null )
            return;
        // Passing true opens the file for appending and creates it if it is missing. The file is
        // opened and closed on each call, so nothing stays locked between messages.
        using( var writer = new StreamWriter( _filePath, true ) )
        {
            // WriteLine already ends the line, so the extra "\n" leaves a blank line between
            // entries.
            writer.WriteLine( message + "\n" );
        }
    }
}

//
// Error handling support functions
//

public class LantalorError
{
    /// <summary>
    /// Severity only chooses the message box icon. DefaultException, Severe and SevereNoFile all
    /// show the Error icon.
    /// </summary>
    public enum Severity
    {
        DefaultException,
        Severe,
        SevereNoFile,
        Warning,
        Information
    }

    private static Dictionary<string, string> _errorMap;
    static LantalorError() => _errorMap = new Dictionary<string, string>();

    public static void CException( Exception e, bool displaySource = false )
    {
        DisplayError( e, LantalorError.Severity.DefaultException, e.Message, displaySource );
    }

    public static void CException( Exception e, Severity severity, string message, bool displaySource = false )
    {
        DisplayError( e, severity, message, displaySource );
    }

    /// <summary>
    /// The message is used as a composite format string, so "Cannot open {0}" with "a.txt" gives
    /// "Cannot open a.txt". A stray brace that is not a placeholder makes string.Format throw
    /// FormatException.
    /// </summary>
    public static void CException( Exception e, Severity severity, string message, string param, bool displaySource = false )
    {
        message = string.Format( message, param );
        DisplayError( e, severity, message, displaySource );
    }

    public static void CException( Exception e, Severity severity, string message, string param1, string param2, bool displaySource = false )
    {
        message = string.Format( message, param1, param2 );
        DisplayError( e, severity, message, displaySource );
    }

    private static void DisplayError( Exception e, Severity severity, string message, bool displaySource )
    {
        //
        // Get information about the source file and show it together with the error message.
        //
        StackTrace st = new StackTrace( e, true );
        // Frame 0 is the method where the exception was thrown. The file name and line number come
        // from debug symbols, and without them the line is 0 and the file name is empty.
        StackFrame frame = st.GetFrame( 0 );
        int lineNumber = frame.GetFileLineNumber();
        string fileName = Path.GetFileName( frame.GetFileName() );
        message = string.Format( "Exception in file {0} at line {1}\n{2}", fileName, lineNumber, message );

        // Parse and Build exceptions get their own captions. Every other exception, including the
        // other Lantalor types, keeps this default.
        string caption = "DALSALIA Internal Error";

        // The is checks also match subclasses, so anything derived from these two types gets the
        // same caption.
        if( e is LantalorParseException )
            caption = "DALSALIA Parse Exception";
        else if( e is LantalorBuildException )
            caption = "DALSALIA Compile Exception";

        var icon = MessageBoxIcon.Asterisk;
        var buttons = MessageBoxButtons.OK;

        switch( severity )
        {
            case Severity.DefaultException:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Severe:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.SevereNoFile:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Warning:
                icon = MessageBoxIcon.Warning;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Information:
                icon = MessageBoxIcon.Asterisk;
                buttons = MessageBoxButtons.OK;
                break;
        }

        // The message is logged before the box appears, so it reaches the log even though Show
        // blocks until the user closes the box.
        LantalorLogFile.WriteLine( message );
        MessageBox.Show( message, caption, buttons, icon );
    }

    /// <summary>
    /// When the caller leaves out the last three arguments, the compiler supplies the calling
    /// file's full path, the line number and the member name. Passing them explicitly overrides
    /// those values.
    /// </summary>
    public static void CError32( Severity severity, string message,
                                    bool displaySource = false,
                                    [CallerFilePath] string filePath = null,
                                    [CallerLineNumber] int lineNumber = 0,
                                    [CallerMemberName] string caller = null )
    {
        DisplayError( severity, message, displaySource, filePath, lineNumber, caller );
    }

    public static void CError32( Severity severity, string message, string param,
                                    bool displaySource = false,
                                    [CallerFilePath] string filePath = null,
                                    [CallerLineNumber] int lineNumber = 0,
                                    [CallerMemberName] string caller = null )
    {
        message = string.Format( message, param );

        DisplayError( severity, message, displaySource, filePath, lineNumber, caller );
    }

    public static void CError32( Severity severity, string message, string param1, string param2,
                                    bool displaySource = false,
                                    [CallerFilePath] string filePath = null,
                                    [CallerLineNumber] int lineNumber = 0,
                                    [CallerMemberName] string caller = null )
    {
        message = string.Format( message, param1, param2 );

        DisplayError( severity, message, displaySource, filePath, lineNumber, caller );
    }

    /// <summary>
    /// Unlike the exception path, this one uses a fixed caption and writes nothing to the log file.
    /// </summary>
    private static void DisplayError( Severity severity, string message, bool displaySource,
                                        string filePath, int lineNumber, string caller )
    {
        var icon = MessageBoxIcon.Asterisk;
        var buttons = MessageBoxButtons.OK;

        switch( severity )
        {
            case Severity.DefaultException:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Severe:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.SevereNoFile:
                icon = MessageBoxIcon.Error;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Warning:
                icon = MessageBoxIcon.Warning;
                buttons = MessageBoxButtons.OK;
                break;
            case Severity.Information:
                icon = MessageBoxIcon.Asterisk;
                buttons = MessageBoxButtons.OK;
                break;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append( "DALSALIA Message @\n\n" );
        // The compile-time path is a full path, and GetFileName trims it to the file name alone.
        sb.Append( "File:   " + Path.GetFileName( filePath ) + "\n" );
        sb.Append( $"Line:  {lineNumber}\n" );

        // When the message is empty, the box shows only the header with the file and line.
        if( message != "" )
            sb.Append( "\n\n" + message );

        MessageBox.Show( sb.ToString(), "DALSALIA Error", buttons, icon );
    }
}
}
