using System;
using System.IO;

namespace EvtaVel.Library
{
    /// <summary>
    /// Appends timestamped lines to LocalApplicationData\Synolia\EvtaVel.log, the file that
    /// "Display Logs" opens. Callers on any thread share one lock; a failed write is dropped.
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();
        private static readonly string _logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Synolia", "EvtaVel.log");

        public static void Log(string message)
        {
            Write("INFO", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        private static void Write(string level, string message)
        {
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_logFile));
                    File.AppendAllText(_logFile, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] [{level}] {message}{Environment.NewLine}");
                }
            }
            catch
            {
                // Logging must never break the launcher.
            }
        }
    }
}
