using System;
using System.IO;

namespace melriVik
{
    /// <summary>
    /// melriVik's event log: time-stamped lines appended to &lt;name&gt;.log beside the program and
    /// echoed to the console. The query threads share one log.
    /// </summary>
    public class EventLog : LantalorDataTable.IEventLog
    {
        private readonly object _lock = new object();
        private readonly string _path;

        public EventLog(string name)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log");
        }

        public void AddEvent(string text)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, text);
            lock (_lock)
            {
                Console.WriteLine(line);
                try
                {
                    File.AppendAllText(_path, line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
