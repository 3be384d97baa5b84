// Stand-in for the ATrust.Logging framework, which no registry serves: only the members the libraries call.
// Each entry goes out through System.Diagnostics.Trace, so the host's configuration decides where the log goes.
using System;
using System.Diagnostics;

namespace ATrust.Logging
{
    public class MetaLogging
    {
        private static readonly MetaLogging instance = new MetaLogging();

        public static MetaLogging Instance()
        {
            return instance;
        }

        public void LogDebug(string message) { Write("DEBUG", "", message, null); }
        public void LogDebug(string sid, string context, string message) { Write("DEBUG", sid + " " + context, message, null); }
        public void LogMessage(string message) { Write("INFO", "", message, null); }
        public void LogMessage(string context, string message) { Write("INFO", context, message, null); }
        public void LogWarning(string context, string message) { Write("WARN", context, message, null); }
        public void LogError(string message) { Write("ERROR", "", message, null); }
        public void LogError(string message, Exception e) { Write("ERROR", "", message, e); }
        public void LogError(string context, string message, Exception e) { Write("ERROR", context, message, e); }

        internal static void Write(string level, string context, string message, Exception e)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + context.Trim() + " " + message
                + (e == null ? "" : Environment.NewLine + e));
        }
    }

    public static class Log
    {
        public static void Error(string message) { MetaLogging.Write("ERROR", "", message, null); }
        public static void Error(string sid, string message) { MetaLogging.Write("ERROR", sid, message, null); }
    }
}
