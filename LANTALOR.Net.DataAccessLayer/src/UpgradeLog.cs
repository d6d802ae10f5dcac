/*
 * Writes timed, indented log lines to a file, an in-memory list and, optionally, debug output. The
 * constructor truncates the file, StartStopWatch must run before any WriteLine, and Close releases
 * the file.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace LANTALOR.Net.DataAccessLayer
{
	public class UpgradeLog
	{
		/// <summary>
		/// Twelve spaces, two per indent level.
		/// </summary>
		private const string _spaces = "            ";
		private int _logIndent = 0;
		private readonly string _logFilePath;
		private readonly bool _debugOutput;
		private Stopwatch _stopwatch;
		private StreamWriter _sw;

		public enum Indenting
		{
			None,
			In,
			Out,
		}

		/// <summary>
		/// Every written line is kept here for the life of the object.
		/// </summary>
		public List<string> LogBuffer = new List<string>();

		//===============================================================================
		public UpgradeLog( string path, bool debugOutput )
		{
			_logFilePath = path;
			_debugOutput = debugOutput;
			_sw = new StreamWriter( _logFilePath, false );
		}

		//===============================================================================
		public void StartStopWatch()
		{
			_stopwatch = new Stopwatch();
			_stopwatch.Start();
		}

		//===============================================================================
		public void StopStopWatch()
		{
			_stopwatch.Start();
			_stopwatch = null;
		}

		//===============================================================================
		public void Indent()
		{
			// Capped at five levels, which gives ten spaces.
			if (_logIndent < 5)
				_logIndent++;
		}

		//===============================================================================
		public void Outdent()
		{
			if (_logIndent > 0)
				_logIndent--;
		}

		//===============================================================================
		public void WriteLine( string text = "", Indenting indenting = Indenting.None )
		{
			// Elapsed ticks divided by ten million, printed in a seven-character field with three
			// decimals. At indent 2 the text follows four spaces.
			double ss = _stopwatch.ElapsedTicks / 10000000.0;
			string result = $"{ss,7:f3} {_spaces.Substring( 0, 2 * _logIndent )}{text}";

			LogBuffer.Add( result );
			_sw.WriteLine( result );
			// Flushing after each line keeps the file current if the process stops.
			_sw.Flush();
			if (_debugOutput)
				Debug.WriteLine( result );

			// The indent change applies from the next line onward.
			switch (indenting)
			{
				case Indenting.None:
					break;
				case Indenting.In:
					_logIndent++;
					break;
				case Indenting.Out:
					_logIndent--;
					break;
			}
		}

		//===============================================================================
		public void Close()
		{
			_sw.Close();
		}
	}
}
