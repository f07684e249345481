using System;
using System.Configuration;
using System.IO;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        // "ON" writes each logged exception's stack trace too
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }

    public static class ErrorLog
    {
        /// <summary>
        /// Appends the page, method and message of an exception to the log file of the ERROR_LOG_PATH
        /// setting, a path relative to the application's folder.
        /// </summary>
        public static void WriteLog(string strPageName, string strMethodName, string strStackTraceStatus, Exception error)
        {
            string strLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ERROR_LOG_PATH"]);
            Directory.CreateDirectory(Path.GetDirectoryName(strLogPath));
            string strEntry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPageName + " " + strMethodName + ": " + error.Message + Environment.NewLine;
            if (strStackTraceStatus == "ON")
            {
                strEntry += error.StackTrace + Environment.NewLine;
            }
            File.AppendAllText(strLogPath, strEntry);
        }
    }
}
