using System;
using System.IO;

namespace iMonDisplayPluginCommon
{
    /// <summary>
    /// Appends one time-stamped line a call to iMonDisplayPlugin_LogName.log in the user's temp
    /// folder while Enabled. Calls come from several threads at once, so writes are serialized.
    /// </summary>
    public static class Logger
    {
        #region members
        private static readonly object mLock = new object();
        #endregion

        #region properties
        public static String LogName { get; set; } = String.Empty;

        public static Boolean Enabled { get; set; } = false;
        #endregion

        #region public method
        public static void Log(String message)
        {
            if (!Enabled)
            {
                return;
            }
            String line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine;
            String path = Path.Combine(Path.GetTempPath(), "iMonDisplayPlugin_" + LogName + ".log");
            lock (mLock)
            {
                // A failed write loses the line rather than the caller's work.
                try { File.AppendAllText(path, line); } catch { }
            }
        }
        #endregion
    }
}
