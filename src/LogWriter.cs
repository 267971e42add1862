/*
 * Appends timestamped lines to Program.log in the application's base directory. Both public
 * methods pass through Write, which opens, appends to and closes the file on every call.
 */
using System;
using System.IO;

namespace eBuzz.Common
{
    public static class LogWriter
    {
        private static readonly string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program.log");
        public static void WriteInfoLog(string source, string text)
        {
            // The two spaces pad INFO so it lines up with the six-character ERROR prefix.
            Write("INFO  " + source + ": " + text);
        }
        public static void WriteErrorLog(string file, string className, string method, string text)
        {
            Write("ERROR " + file + " " + className + "." + method + ": " + text);
        }
        private static void Write(string line)
        {
            File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + Environment.NewLine);
        }
    }
}
