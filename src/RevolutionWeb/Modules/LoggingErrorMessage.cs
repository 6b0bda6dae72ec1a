/*
 * Appends one line with a sortable local timestamp, the page and the function to Error.log in the
 * given folder, creating the folder first if needed.
 */
using System;
using System.IO;

namespace LoggingErrorMessage
{
    public class LoggingErrorMessage
    {
        public static void WriteErrorLog(string folder, string pageName, string functionName, string message)
        {
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "Error.log"), DateTime.Now.ToString("s") + " " + pageName + " " + functionName + ": " + message + Environment.NewLine);
        }
    }
}
