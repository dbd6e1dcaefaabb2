/*
 * Appends one line per Log_Write call to the named file in the application base directory,
 * prefixed with a millisecond timestamp, a tab and "//".
 */
using System;
using System.IO;

namespace MysticLight_AllDevice
{
    class LogWriter
    {
        string FileName = "";

        public LogWriter(string _FileName)
        {
            FileName = _FileName;
        }

        public void Log_Write(string writeData)
        {
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + FileName, DateTime.Now.ToString("yyyy-MM-dd H:mm:ss.fff") + "\t//" + writeData + Environment.NewLine);
        }
    }
}
