using System;

namespace NORMEDEX
{
    /// <summary>
    /// The back end's start: logs through LogMessage, runs CGame_SyncHandle until Enter is
    /// pressed or standard input ends, then closes it.
    /// </summary>
    public static class App
    {
        public static Class_LogMessage LogMessage;

        public static void Main()
        {
            LogMessage = new Class_LogMessage("NORMEDEX", AppDomain.CurrentDomain.BaseDirectory);
            CGame_SyncHandle syncHandle = new CGame_SyncHandle();
            Console.ReadLine();
            syncHandle.Close();
        }
    }
}
