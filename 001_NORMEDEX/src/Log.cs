/*
 * Appends timestamped lines to a shared SDK log under the application's base directory,
 * serialising writers through a static lock and optionally tagging lines as errors.
 */
using System;
using System.IO;

namespace NORMEDEX
{
    public class Log
    {
        private static object Liblocker = new object();
        /// <summary>
        /// Built once when the type initialises, so every call in one process writes to the file
        /// named with the MM_dd_yyyy of the start date.
        /// </summary>
        private static string sLibLogPath = string.Format("{0}\\Log\\SDK_{1}.log", AppDomain.CurrentDomain.BaseDirectory, System.DateTime.Now.ToString("MM_dd_yyyy"));
        public static void LibLogWriter(string sMessage, bool bFailed = false)
        {
            if (!File.Exists(sLibLogPath))
            {
                Directory.CreateDirectory(string.Format("{0}\\Log\\", AppDomain.CurrentDomain.BaseDirectory));
                using (File.Create(sLibLogPath)) { }
            }
            lock (Liblocker)
            {
                // Each call opens, writes, flushes and closes its own writer, so no file handle is
                // held between calls.
                System.IO.TextWriter tw = System.IO.TextWriter.Synchronized(File.AppendText(sLibLogPath));

                if (bFailed)
                {
                    tw.WriteLine(string.Format("{0} | [ERROR] {1}", System.DateTime.Now.ToString("MM-dd-yyyy hh:mm:ss.fff"), sMessage));
                }
                else
                {
                    tw.WriteLine(string.Format("{0} | {1}", System.DateTime.Now.ToString("MM-dd-yyyy hh:mm:ss.fff"), sMessage));
                }

                tw.Flush();
                tw.Dispose();
                tw.Close();
            }
        }
    }
}
