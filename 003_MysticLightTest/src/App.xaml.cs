/*
 * Runs at startup: it ends the process when more than one process named AmbientLink is running. It
 * then reads a one-shot request file from the system drive to choose the page that App.ShowPage
 * passes to the main window.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.IO;


namespace MysticLight_Test
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup_1(object sender, StartupEventArgs e)
        {
            Process[] PS = Process.GetProcessesByName("AmbientLink");

            if (PS.Length > 1)
            {
                System.Environment.Exit(0);
            }

            // Takes the drive root from WINDIR, so "C:\Windows" gives "C:\" and the file is looked
            // for on the system drive.
            string String_Reboot_Path = System.Environment.GetEnvironmentVariable("WINDIR").Substring(0, 3) + @"PELRAVEL\AmbientLink\path.txt";

            if (System.IO.File.Exists(String_Reboot_Path) == true)
            {
                string _Command = System.IO.File.ReadAllText(String_Reboot_Path);

                _Command = _Command.Replace("pelravel-al://", "");

                if (_Command != "")
                {
                    // After the prefix is stripped, only the first '/'-separated segment is used:
                    // "page=Lights/extra" yields "Lights", and a segment without '=' leaves
                    // ShowPage empty.
                    string[] _CmdStr = _Command.Split('/');

                    if (_CmdStr[0] != "")
                    {
                        string[] _SubStr = _CmdStr[0].Split('=');

                        if (_SubStr.Length > 1)
                        {
                            ShowPage = _SubStr[1];
                        }

                    }
                }

                // The file is deleted once read, so the request applies to a single launch.
                System.IO.File.Delete(String_Reboot_Path);
            }

        }

        public static string ShowPage = "";
    }

}
