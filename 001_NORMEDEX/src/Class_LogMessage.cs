/*
 * Appends timestamped entries to a per-project text log inside a Log folder under the given work
 * path, and adds message-box and process-exit helpers. Both WriteErrLog overloads run the same
 * steps: create the folder if absent, delete the log once it exceeds 5 MB, then append one line.
 * Errors from the delete or the append are passed to CRegistry.SetKeyValue rather than thrown.
 */
using MLModule;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace NORMEDEX
{
    public class Class_LogMessage
    {
        string ProjectName = "";
        string CurrentWorkPath = "";
        string Log_File = "";

        public Class_LogMessage(string _ProjectName, string _CurrentWorkPath)
        {
            ProjectName = _ProjectName;
            CurrentWorkPath = _CurrentWorkPath;

            // Plain concatenation, so the work path must end with a separator: C:\App\ with
            // project Proj gives C:\App\Log\Proj.txt, while C:\App would give C:\AppLog\Proj.txt.
            Log_File = CurrentWorkPath + "Log\\" + ProjectName + ".txt"; 
        }

        public void WriteErrLog(Exception ex)
        {
            // Directory.GetParent of the log path is the Log folder, and creating it here lets
            // StreamWriter open the file on first use.
            if (!Directory.Exists(Directory.GetParent(Log_File).FullName))
            {
                Directory.CreateDirectory(Directory.GetParent(Log_File).FullName);
            }

            DateTime dt_Now = DateTime.Now;

            if (File.Exists(Log_File))
            {
                // 5 * 1024 * 1024 = 5,242,880 bytes; above that the whole file is removed and the
                // append below starts a fresh one.
                if ((new FileInfo(Log_File)).Length > (1024 * 1024 * 5))
                {
                    try
                    {
                        File.Delete(Log_File);
                    }
                    catch(Exception ex1)
                    {
                        // A failed delete is recorded, and the method still goes on to append to
                        // the existing file.
                        CRegistry.SetKeyValue("LOG", "WriteErrLog Exception ex", dt_Now.ToLocalTime().ToString() + "        " + ex1.ToString(), RegistryValueKind.String);
                    }
                }
            }

            try
            {
                dt_Now = DateTime.Now;
                // The true argument opens in append mode, creating the file if it was deleted or
                // never existed; using closes it after each entry.
                using (StreamWriter w = new StreamWriter(Log_File, true))
                {
                    w.WriteLine(dt_Now.ToLocalTime().ToString() + "        " + ex.ToString());
                }
            }
            catch(Exception ex2) 
            {
                CRegistry.SetKeyValue("LOG", "WriteErrLog Exception ex1", dt_Now.ToLocalTime().ToString() + "        " + ex2.ToString(), RegistryValueKind.String);
            }         
        }
        
        public void WriteErrLog(String Content)
        {
            if (!Directory.Exists(Directory.GetParent(Log_File).FullName))
            {
                Directory.CreateDirectory(Directory.GetParent(Log_File).FullName);
            }

            DateTime dt_Now = DateTime.Now;

            if (File.Exists(Log_File))
            {
                if ((new FileInfo(Log_File)).Length > (1024 * 1024 * 5))
                {
                    try
                    {
                        File.Delete(Log_File);
                    }
                    catch (Exception ex1)
                    {
                        CRegistry.SetKeyValue("LOG", "WriteErrLog Exception", dt_Now.ToLocalTime().ToString() + "        " + ex1.ToString(), RegistryValueKind.String);
                    }
                }
            }

            try
            {
                dt_Now = DateTime.Now;
                using (StreamWriter w = new StreamWriter(Log_File, true))
                {
                    w.WriteLine(dt_Now.ToLocalTime().ToString() + "        " + Content + "\r");
                }
            }
            catch(Exception ex2) 
            {
                CRegistry.SetKeyValue("LOG", "WriteErrLog Exception1", dt_Now.ToLocalTime().ToString() + "        " + ex2.ToString(), RegistryValueKind.String);
            }
        }

        public void PrintValueLog(String Content)
        {
        }

        public void PrintMonitor(String Content)
        {
        }
        
        public void ShowMessageBox(String Content)
        {
            System.Windows.MessageBox.Show(Content, "PELRAVEL AmbientLight");
        }
       
        public void DebugCloseAPP()
        {
            // Ends the whole process at once with exit code 0, so this call never returns to its
            // caller.
            Environment.Exit(0);
        }
    }
}
