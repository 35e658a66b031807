/*
 * Appends one line per call to a fixed file in the temp folder, creating the file when it is
 * absent.
 */
using System;
using System.IO;

namespace MMLibL
{
    /// <summary>
    /// Appends activity lines to EvroNo.log in the temp folder.
    /// </summary>
    public static class LogToFile
    {
        private const string myClass = "LogToFile";
        private static readonly string logFile = Path.Combine(Path.GetTempPath(), "EvroNo.log");

        public static void LogActivity(string text)
        {
            // Until a caller sets the keyword it is empty, which leaves two spaces between the
            // time and the text.
            string line = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Variables.executableKeyword + " " + text;
            File.AppendAllText(logFile, line + Environment.NewLine);
        }
    }
}
