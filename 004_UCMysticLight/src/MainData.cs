/*
 * Holds the process-wide static state of the lighting control, shared by MainEntry, MainWindow and
 * the device classes. It keeps references to the hosting control and window, the UI dispatcher,
 * device helper objects and detection flags. It also provides registry helpers for values under
 * LocalMachine. The shared fields are filled in as loading goes on: MainEntry's constructor sets
 * the entry, resources and dispatcher, and ProcessLoading sets the window and logger.
 */
using Microsoft.Win32;
using MLModule;
using MysticLight_AllDevice;
using MysticLight_AllDevice.Device.Monitor.MPG;
using NORMEDEX;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;

namespace UC_Mystic_Light
{
    public static class MainData
    {
        /// <summary>
        /// Set by MainEntry.ProcessLoading, which builds the window even when WindowState is 0 and
        /// then leaves it unshown.
        /// </summary>
        public static MainWindow main_window;
        public static MainEntry main_entry;
        public static MainEntry.Delegate_CloseMessageBox _Delegate_CloseMessageBox;
        public static MainEntry.Delegate_ShowMessageBox _Delegate_ShowMessageBox;
        public static MainEntry.Delegate_ExecuteCommand _Delegate_ExecuteCommand;

        /// <summary>
        /// Taken from MainEntry's resources after the language dictionaries are merged, so lookups
        /// through it see the localized strings.
        /// </summary>
        public static ResourceDictionary rMainWindow = null;
        public static Dispatcher dispatcher = null;

        internal static string CurrentWorkPath = AppDomain.CurrentDomain.BaseDirectory;
        public static CultureInfo CultureInfoUS = new System.Globalization.CultureInfo("en-US");
        public static Class_Fun_MB mb_control = new Class_Fun_MB();
        public static PELRAVEL_MLC Device_PELRAVEL_MLC = new PELRAVEL_MLC();
        public static Class_LogMessage LogMessage = null;
        public static Class_INI Ini_Profile = null;

        public static int iEnterCallBackIndex = -1;
        public static int iLeaveCallBackIndex = -1;
        public static int iCheckedCallBackIndex = -1;

        public static int iApacerIndex = 161;
        public static string ApacerPart = "";
        /// <summary>
        /// The first three characters of WINDIR are the drive root, so "C:\Windows" gives
        /// "C:\PELRAVEL\Ambient_Light\Profile\" and profiles stay on the system drive.
        /// </summary>
        public static string DirPath = Environment.GetEnvironmentVariable("WINDIR").Substring(0, 3) + "PELRAVEL\\Ambient_Light\\Profile\\";
        public static string System_Product = "";

        public static bool bMonitor_MAG = false;
        public static bool bRazerDevice = false;
        public static bool bX299 = false;

        private static RegistryKey Registry_Base = Registry.LocalMachine;
        private static RegistryKey Registry_Path = null;
        /// <summary>
        /// InitFeatures returns this value to the host, and ProcessLoading shows the window only
        /// when it is greater than 0.
        /// </summary>
        public static int WindowState = 0; //0:不顯示 1:Show

        /// <summary>
        /// Passes the call straight to CRegistry; Kind defaults to a string value.
        /// </summary>
        public static void SetRegKey(string KeyPath, string KeyName, object KeyValue, RegistryValueKind Kind = RegistryValueKind.String)
        {
            CRegistry.SetKeyValue(KeyPath, KeyName, KeyValue, Kind);
        }

        public static string GetRegKey(string KeyPath, string KeyName)
        {
            return CRegistry.GetKeyValue(KeyPath, KeyName);
        }

        //Base: LocalMachine
        public static bool SetExternalKeyValue(string ExternalKeyPath, string KeyName, object KeyValue, RegistryValueKind Kind)
        {
            try
            {
                // Registry_Path is a shared field, so each call replaces the key handle left by
                // the previous Set or Get call.
                Registry_Path = Registry_Base.OpenSubKey(ExternalKeyPath, true);

                if (Registry_Path == null)
                {
                    Registry_Path = Registry_Base.CreateSubKey(ExternalKeyPath);
                    if (Registry_Path != null)
                    {
                        Registry_Path.SetValue(KeyName, KeyValue, Kind);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Registry_Path.SetValue(KeyName, KeyValue, Kind); //重新寄入 
                }

                return true;
            }
             catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string when the key is missing or the read throws, so callers cannot
        /// tell a missing key from an empty value.
        /// </summary>
        public static string GetExternalKeyValue(string ExternalKeyPath, string KeyName)
        {
            try
            {

                Registry_Path = Registry_Base.OpenSubKey(ExternalKeyPath);
                if (Registry_Path == null)
                {
                    return "";
                }
                // The "" default covers a missing value name, and ToString turns numeric values
                // into their decimal text.
                return Registry_Path.GetValue(KeyName, "").ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Runs a WMI query over Plug and Play entities and sets bRazerDevice when at least one
        /// PNPDeviceID contains VID_1532. Query errors are not caught here.
        /// </summary>
        public static void CheckRazerByWMI()
        {
            System.Management.ManagementObjectSearcher s = new System.Management.ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE '%VID_1532%'");
            bRazerDevice = (s.Get().Count > 0);
        }

        public static List<LightObjEx> lightobjEx_list = null;
        public static Dictionary<string, string> loader = null;
        public static Dictionary<string, string> all_switch = null;
        public static string ShowPage = "";
    }


 
}
