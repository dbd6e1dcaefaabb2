/*
 * Turns registry values under HKEY_LOCAL_MACHINE into commands for a MainLoopForSDK instance,
 * using one WMI RegistryValueChangeEvent watcher per watched value. When a value changes, its
 * handler reads it through CRegistry, blanks it so that the same command is not run twice, and
 * calls the matching MainLoopForSDK method. Some of these calls are queued on the thread pool.
 * Most Ambient handlers also write "AmbientLink" into a shared multi-device key. A separate
 * watcher on that key turns this program's output off when another value appears there. The
 * constructor builds the SDK loop before it starts the watchers, and Close stops the watchers
 * before it releases the loop.
 */
using System;
using Microsoft.Win32;
using MLModule;
using System.Management;
using System.Linq;
using System.Threading.Tasks;

namespace NORMEDEX
{
    public class CGame_SyncHandle
    {
        /// <summary>
        /// The watcher fields are static, so every instance shares them. Creating a second instance
        /// therefore stops the first instance's watchers and replaces them, and only the newest
        /// instance receives events after that.
        /// </summary>
        private static ManagementEventWatcher RegEvent_GameSync_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientLink_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientConnectHueMsg_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientConnectNanoMsg_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientRequest_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientBrightness_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientSound_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientStartDiscover_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientRemoveHue_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientRemoveNano_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientControllerOffset_Watcher = null;
        private static ManagementEventWatcher RegEvent_LEDControlState_Watcher = null;
        private static string Project_Name = "AmbientLink";
        /// <summary>
        /// Builds the per-project root that the WMI queries watch. On a 64-bit OS it is
        /// SOFTWARE\Wow6432Node\PELRAVEL\AmbientLink, and otherwise SOFTWARE\PELRAVEL\AmbientLink.
        /// The "\SDKv2" or "\LED" subkey is appended to it.
        /// </summary>
        public static string PELRAVEL_Project_Path => Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\PELRAVEL\" + Project_Name : @"SOFTWARE\PELRAVEL\" + Project_Name;

        /// <summary>
        /// Writes one value under HKLM, creating the key when it is missing. It returns true only
        /// when SetValue is reached without an exception. A missing write right makes OpenSubKey(…,
        /// true) throw, and the catch turns that into false.
        /// </summary>
        public bool SetExternalKeyValue(string ExternalKeyPath, string KeyName, object KeyValue, RegistryValueKind Kind)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(ExternalKeyPath, true); // 帶true => 可讀寫, 無此節點預設是唯獨
                if (Registry_Path == null)
                {
                    // CreateSubKey returns a writable key, so the new value can be set on it
                    // directly. A null result is reported as false.
                    Registry_Path = Registry_Base.CreateSubKey(ExternalKeyPath);
                    if (Registry_Path != null)
                        Registry_Path.SetValue(KeyName, KeyValue, Kind);
                    else
                        return false;
                }
                else
                    Registry_Path.SetValue(KeyName, KeyValue, Kind);
                return true;
            }
            catch
            {
                // Any failure, such as a permission, path or type mismatch, is swallowed, so
                // callers see only false.
                return false;
            }
        }
        /// <summary>
        /// Reads one value under HKLM as a string. A missing key, a missing value and any exception
        /// all come back as "". Callers therefore cannot tell an absent value from a blank one.
        /// </summary>
        public string GetExternalKeyValue(string ExternalKeyPath, string KeyName)
        {
            try
            {
                Registry_Path = Registry_Base.OpenSubKey(ExternalKeyPath);
                if (Registry_Path == null)
                    return "";
                // A missing value falls back to the "" default. Values that are not strings are
                // returned through ToString.
                return Registry_Path.GetValue(KeyName, "").ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Example on 64-bit Windows: SOFTWARE\Wow6432Node\PELRAVEL\LED_Sync. This key is shared
        /// with other lighting tools, unlike the per-project path.
        /// </summary>
        public string MultiDeviceKey = string.Format(@"SOFTWARE{0}\PELRAVEL\LED_Sync", Environment.Is64BitOperatingSystem ? @"\Wow6432Node" : "");
        private RegistryKey Registry_Base = Registry.LocalMachine;
        /// <summary>
        /// A single field that SetExternalKeyValue and GetExternalKeyValue both reassign. It holds
        /// whichever key was opened last and carries no meaning between calls.
        /// </summary>
        private RegistryKey Registry_Path = null;
        /// <summary>
        /// The loop that every handler forwards to. It is created in the constructor before any
        /// watcher starts, and it is released in Close.
        /// </summary>
        private MainLoopForSDK mainLoopForSDK = null;
        /// <summary>
        /// Blanks five command values before any watcher is started, so these writes cannot reach a
        /// handler. It then creates the SDK loop and starts the twelve watchers.
        /// </summary>
        public CGame_SyncHandle()
        {
            #region AmbientLink
            //將SW Reg先清值, 以前9月開機後常有ghost狀況
            CRegistry.SetKeyValue("LED", "Ambi_ConnectHueSet", "", RegistryValueKind.String);
            CRegistry.SetKeyValue("LED", "Ambi_ConnectNanoSet", "", RegistryValueKind.String);
            CRegistry.SetKeyValue("LED", "Ambi_request", "", RegistryValueKind.String);
            CRegistry.SetKeyValue("LED", "Ambi_Brightness", "", RegistryValueKind.String);
            CRegistry.SetKeyValue("LED", "Ambi_Mode_Music", "", RegistryValueKind.String);
            // Must come before the StartWatcher calls. A handler that fired while this field was
            // still null would throw when it dereferences mainLoopForSDK.
            mainLoopForSDK = new MainLoopForSDK();
            #endregion

            // Each call hands over a handler method. StartWatcher finds out from that method's
            // name which registry value to watch and which static field should hold the watcher.
            StartWatcher(RegEvent_GameSyncWatcher_EventArrived);
            StartWatcher(RegEvent_AmbientLinkWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientConnectHueMsgWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientConnectNanoMsgWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientRequestWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientBrightnessWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientSoundWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientStartDiscoverWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientRemoveHueWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientRemoveNanoWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_AmbientControllerOffsetWatcher_EventArrived); //AmbientLink
            StartWatcher(RegEvent_LEDControlStateWatcher_EventArrived); //AmbientLink
        }
        /// <summary>
        /// Stops every watcher first, so no handler can reach the loop after Release. The string
        /// names must begin exactly with each handler's method name, because StopWatcher matches
        /// them as prefixes.
        /// </summary>
        public void Close()
        {//關閉
            #region Reg Event
            StopWatcher("RegEvent_GameSyncWatcher_EventArrived");
            StopWatcher("RegEvent_AmbientLinkWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientConnectHueMsgWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientConnectNanoMsgWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientRequestWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientBrightnessWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientSoundWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientStartDiscoverWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientRemoveHueWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientRemoveNanoWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_AmbientControllerOffsetWatcher_EventArrived"); //AmbientLink
            StopWatcher("RegEvent_LEDControlStateWatcher_EventArrived"); //AmbientLink
            #endregion

            // Runs after the watchers are gone. The field is not cleared, so calling Close or a
            // forwarding method again still reaches the released loop.
            mainLoopForSDK.Release();
        }
        public void ReConnectHue()
        {
            mainLoopForSDK.ReConnectHue();
        }
        /// <summary>
        /// Has the same signature as EventArrivedEventHandler, so the Invoke method of a delegate
        /// can be added to a watcher's EventArrived event.
        /// </summary>
        public delegate void Delegate_EventWatcher(object sender, EventArrivedEventArgs e);
        #region Reg Event for MLInit
        /// <summary>
        /// Reads the GameSync command from the SDKv2 section. "ON" sets the static
        /// MainLoopForSDK.bGlobalOnOff to true and "OFF" sets it to false. Any other non-empty text
        /// changes nothing, but it is still blanked.
        /// </summary>
        public void RegEvent_GameSyncWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {//Get Game Sync Value 
            string GameSync = CRegistry.GetKeyValue("SDKv2", "GameSync");
            if (!string.IsNullOrEmpty(GameSync))
            {
                try
                {
                    switch (GameSync)
                    {
                        case "ON":
                            MainLoopForSDK.bGlobalOnOff = true;
                            break;
                        case "OFF":
                            MainLoopForSDK.bGlobalOnOff = false;
                            break;
                        default:
                            break;
                    }
                    // Blanking happens after the switch and inside the try block. An exception
                    // thrown by the setter would therefore leave the command in place. Blanking
                    // the value changes it again, and that second read finds "" and stops at the
                    // IsNullOrEmpty check.
                    CRegistry.SetKeyValue("SDKv2", "GameSync", "", RegistryValueKind.String);
                }
                catch
                {
                }
            }
        }
        ////AmbientLink===>
        public void RegEvent_AmbientLinkWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // "ModeOn" and "ModeOff" go to SetAmbiModeOnOff with a second argument of 0. Any other
            // non-empty text is passed whole to Set9Mode, so "Rainbow" would become
            // Set9Mode("Rainbow").
            string strAmbi_Mode = CRegistry.GetKeyValue("LED", "Ambi_Mode");
            if (!string.IsNullOrEmpty(strAmbi_Mode))
            {
                switch (strAmbi_Mode)
                {
                    case "ModeOn":
                    case "ModeOff":
                        mainLoopForSDK.SetAmbiModeOnOff(strAmbi_Mode, 0);
                        break;
                    default:
                        mainLoopForSDK.Set9Mode(strAmbi_Mode);
                        break;
                }
                CRegistry.SetKeyValue("LED", "Ambi_Mode", "", RegistryValueKind.String);
            }

            // Runs even when Ambi_Mode was blank. It claims the shared LED_Ambi_state for this
            // program, which also means RegEvent_LEDControlStateWatcher_EventArrived sees its own
            // name and does nothing.
            SetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state", "AmbientLink", RegistryValueKind.String);
        }

        public void RegEvent_AmbientConnectHueMsgWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Only the exact text "SetHueConnect" starts a Hue connection. Any other non-empty
            // text is blanked and then ignored.
            string Ambi_ConnectHueSet = CRegistry.GetKeyValue("LED", "Ambi_ConnectHueSet");
            if (!string.IsNullOrEmpty(Ambi_ConnectHueSet))
            {
                // The value is blanked before the work is queued. A repeated "SetHueConnect"
                // written while a scan is still running therefore queues a second scan.
                CRegistry.SetKeyValue("LED", "Ambi_ConnectHueSet", "", RegistryValueKind.String);
                if (Ambi_ConnectHueSet == "SetHueConnect")
                {
                    // The task is queued so that the watcher's event thread returns at once. First
                    // it switches ambient mode off with a second argument of 1, where the Nanoleaf
                    // path passes 2, and then it starts the Hue IP scan. No exception is caught
                    // inside this task.
                    Task.Factory.StartNew(() =>
                    {
                        mainLoopForSDK.SetAmbiModeOnOff("ModeOff", 1);
                        mainLoopForSDK.bt_philips_scan_ip_Click();
                    });
                }
            }

            SetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state", "AmbientLink", RegistryValueKind.String);
        }

        public void RegEvent_AmbientConnectNanoMsgWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Works like the Hue connect handler, but it matches "SetNanoConnect", passes 2 to
            // SetAmbiModeOnOff and starts the Nanoleaf IP scan.
            string Ambi_ConnectNanoSet = CRegistry.GetKeyValue("LED", "Ambi_ConnectNanoSet");
            if (!string.IsNullOrEmpty(Ambi_ConnectNanoSet))
            {
                CRegistry.SetKeyValue("LED", "Ambi_ConnectNanoSet", "", RegistryValueKind.String);
                if (Ambi_ConnectNanoSet == "SetNanoConnect")
                {
                    Task.Factory.StartNew(() =>
                    {
                        mainLoopForSDK.SetAmbiModeOnOff("ModeOff", 2);
                        mainLoopForSDK.bt_nanoleaf_scan_ip_Click();
                    });
                }
            }

            SetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state", "AmbientLink", RegistryValueKind.String);
        }

        public void RegEvent_AmbientRequestWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // The request is a comma-separated command followed by its arguments. It is blanked
            // before it is parsed, so a malformed request is dropped and not retried.
            string Ambi_request = CRegistry.GetKeyValue("LED", "Ambi_request");
            if (!string.IsNullOrEmpty(Ambi_request))
            {
                CRegistry.SetKeyValue("LED", "Ambi_request", "", RegistryValueKind.String);
                // Example: "SetHueLightLR,2,Left" splits into ["SetHueLightLR","2","Left"], which
                // leads to SetHueLightLR(2, true). Any third argument other than "Left", compared
                // case-sensitively, gives false.
                string[] sArg = Ambi_request.Split(',');
                if (sArg.Count() > 0)
                {
                    switch(sArg[0])
                    {
                        case "SetNanoDegree":
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // The argument is converted inside the task.
                                    // "SetNanoDegree,45" calls SetNanoDegree(45). A missing or
                                    // non-numeric argument throws IndexOutOfRange or
                                    // FormatException, and the empty catch swallows it.
                                    mainLoopForSDK.SetNanoDegree(Convert.ToInt32(sArg[1]));
                                }
                                catch { }
                            }); 
                            break;
                        case "SetDisplayHueLight":
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    mainLoopForSDK.SetDisplayHueLight(Convert.ToInt32(sArg[1]));
                                }
                                catch { }
                            });
                            break;
                        case "SetHueLightLR":
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // Both arguments are read inside the try block, so
                                    // "SetHueLightLR,2" with no side throws at sArg[2] and is
                                    // dropped without a call.
                                    mainLoopForSDK.SetHueLightLR(Convert.ToInt32(sArg[1]), sArg[2] == "Left");
                                }
                                catch { }
                            }); 
                            break;
                    }

                }
            }

            SetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state", "AmbientLink", RegistryValueKind.String);
        }

        public void RegEvent_AmbientBrightnessWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Unlike the handlers above, this one neither queues a task nor writes LED_Ambi_state.
            // Brightness is applied on the watcher's event thread.
            string Ambi_Brightness = CRegistry.GetKeyValue("LED", "Ambi_Brightness");
            if (!string.IsNullOrEmpty(Ambi_Brightness))
            {
                CRegistry.SetKeyValue("LED", "Ambi_Brightness", "", RegistryValueKind.String);
                try
                {
                    mainLoopForSDK.SetBrightness(Convert.ToDouble(Ambi_Brightness));
                }
                catch { }
            }
        }

        public void RegEvent_AmbientSoundWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string Ambi_Mode_Music = CRegistry.GetKeyValue("LED", "Ambi_Mode_Music");
            if (!string.IsNullOrEmpty(Ambi_Mode_Music))
            {
                CRegistry.SetKeyValue("LED", "Ambi_Mode_Music", "", RegistryValueKind.String);
                try
                {
                }
                catch { }
            }
        }

        public void RegEvent_AmbientStartDiscoverWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // "SetHueDiscover" and "SetNanoleafDiscover" start discovery directly on the watcher's
            // event thread. Other text is blanked and ignored.
            string Ambi_DiscoverSet = CRegistry.GetKeyValue("LED", "Ambi_DiscoverSet");
            if (!string.IsNullOrEmpty(Ambi_DiscoverSet))
            {
                CRegistry.SetKeyValue("LED", "Ambi_DiscoverSet", "", RegistryValueKind.String);
                try
                {
                    switch (Ambi_DiscoverSet)
                    {
                        case "SetHueDiscover":
                            // This call runs synchronously, so this watcher delivers no further
                            // events until discovery returns.
                            mainLoopForSDK.hue_Discover();
                                break;
                        case "SetNanoleafDiscover":
                            mainLoopForSDK.nanoleaf_Discover();
                            break;
                    }
                }
                catch {  }
            }
        }

        public void RegEvent_AmbientRemoveHueWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // The value is a device index to remove. For example, "3" gives SetRemoveHueInfo(3),
            // while "-1" or any negative number is skipped. Text that is not a number throws
            // FormatException, which the catch swallows.
            string HueRemove = CRegistry.GetKeyValue("LED", "Ambi_HueRemove");
            if (!string.IsNullOrEmpty(HueRemove))
            {
                CRegistry.SetKeyValue("LED", "Ambi_HueRemove", "", RegistryValueKind.String);
                try
                {
                    Int32 index = -1;
                    // The -1 set just before this line is replaced at once. Only the check that
                    // follows decides whether removal runs.
                    index = Convert.ToInt32(HueRemove);
                    if(index > -1)
                        mainLoopForSDK.SetRemoveHueInfo(index);
                }
                catch { }
            }
        }

        public void RegEvent_AmbientRemoveNanoWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Uses the same index rules as the Hue remove handler, but it reads
            // Ambi_NanoleafRemove and calls SetRemoveNanoInfo.
            string NanoleafRemove = CRegistry.GetKeyValue("LED", "Ambi_NanoleafRemove");
            if (!string.IsNullOrEmpty(NanoleafRemove))
            {
                CRegistry.SetKeyValue("LED", "Ambi_NanoleafRemove", "", RegistryValueKind.String);
                try
                {
                    Int32 index = -1;
                    index = Convert.ToInt32(NanoleafRemove);
                    if (index > -1)
                        mainLoopForSDK.SetRemoveNanoInfo(index);
                }
                catch { }
            }
        }

        public void RegEvent_AmbientControllerOffsetWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // The raw offset text goes unparsed to SetControllerOffset. Its format is defined
            // there, and any exception it throws is swallowed here.
            string NanoleafXYOffset = CRegistry.GetKeyValue("LED", "Ambi_NanoleafXYOffset");
            if (!string.IsNullOrEmpty(NanoleafXYOffset))
            {
                CRegistry.SetKeyValue("LED", "Ambi_NanoleafXYOffset", "", RegistryValueKind.String);
                try
                {
                    mainLoopForSDK.SetControllerOffset(NanoleafXYOffset);
                }
                catch { }
            }
        }

        public void RegEvent_LEDControlStateWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Reads the shared multi-device state, not a per-project command, and never blanks it,
            // because the value stands for whoever currently owns the LEDs.
            string LEDOutControlState = GetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state");
            if (!string.IsNullOrEmpty(LEDOutControlState))
            {
                // A blank value or "AmbientLink" is left alone. Any other name means another
                // program has taken over the LEDs, so this one steps back.
                if (LEDOutControlState != "AmbientLink")
                {
                    // Sends a JSON body that turns isenablesdk off to the local SDK settings
                    // endpoint. Ambient mode is then switched off with a second argument of 0.
                    WebClient.WebRequestPost("http://localhost:1462/sdk/setting", "{\"isenablesdk\":false}");
                    mainLoopForSDK.SetAmbiModeOnOff("ModeOff", 0);
                }
            }
        }
        #endregion
        /// <summary>
        /// Chooses which registry value to watch from the handler's method name and stores the new
        /// watcher in the matching static field. A method whose name matches none of the twelve
        /// names makes StartWatcher stop nothing and start nothing.
        /// </summary>
        public void StartWatcher(Delegate_EventWatcher In_CallbackFun)
        {
            // MethodInfo.ToString gives a signature such as "Void
            // RegEvent_GameSyncWatcher_EventArrived(System.Object, …)". For that reason the checks
            // below test whether the name is contained, using IndexOf > -1, rather than whether it
            // appears at position 0.
            string strWatcherName = Convert.ToString(In_CallbackFun.Method);
            // Any watcher already held for this name is stopped before its field is replaced;
            // StopWatcher takes the bare method name, as Close passes it.
            StopWatcher(In_CallbackFun.Method.Name);
            // The checks run in order and the first match wins. None of the twelve names is
            // contained in another, so the order does not change which branch is taken.
            if (strWatcherName.IndexOf("RegEvent_GameSyncWatcher") > -1)
            {
                // WQL string literals need doubled backslashes. The key path
                // SOFTWARE\Wow6432Node\PELRAVEL\AmbientLink\SDKv2 is therefore sent as
                // SOFTWARE\\Wow6432Node\\PELRAVEL\\AmbientLink\\SDKv2. The event fires only for
                // the GameSync value under that key.
                RegEvent_GameSync_Watcher = new ManagementEventWatcher(
                     new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\SDKv2").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'GameSync'"));
                // The handler runs on a thread that WMI delivers events on, not on the thread that
                // called StartWatcher. Start begins listening straight away.
                RegEvent_GameSync_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_GameSync_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientLinkWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientLink_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_Mode'"));
                RegEvent_AmbientLink_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientLink_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientConnectHueMsgWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientConnectHueMsg_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_ConnectHueSet'"));
                RegEvent_AmbientConnectHueMsg_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientConnectHueMsg_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientConnectNanoMsgWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientConnectNanoMsg_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_ConnectNanoSet'"));
                RegEvent_AmbientConnectNanoMsg_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientConnectNanoMsg_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientRequestWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientRequest_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_request'"));
                RegEvent_AmbientRequest_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientRequest_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientBrightnessWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientBrightness_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_Brightness'"));
                RegEvent_AmbientBrightness_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientBrightness_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientSoundWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientSound_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_Mode_Music'"));
                RegEvent_AmbientSound_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientSound_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientStartDiscoverWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientStartDiscover_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_DiscoverSet'"));
                RegEvent_AmbientStartDiscover_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientStartDiscover_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientRemoveHueWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientRemoveHue_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_HueRemove'"));
                RegEvent_AmbientRemoveHue_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientRemoveHue_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientRemoveNanoWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientRemoveNano_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_NanoleafRemove'"));
                RegEvent_AmbientRemoveNano_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientRemoveNano_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_AmbientControllerOffsetWatcher") > -1)
            {//AmbientLink
                RegEvent_AmbientControllerOffset_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + (PELRAVEL_Project_Path + @"\LED").Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'Ambi_NanoleafXYOffset'"));
                RegEvent_AmbientControllerOffset_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_AmbientControllerOffset_Watcher.Start();
            }
            else if (strWatcherName.IndexOf("RegEvent_LEDControlStateWatcher") > -1)
            {//AmbientLink
                // This watcher is the only one that watches MultiDeviceKey rather than the
                // per-project path. It therefore also sees LED_Ambi_state changes written by other
                // programs that use that key.
                RegEvent_LEDControlState_Watcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent " +
                        "WHERE Hive = 'HKEY_LOCAL_MACHINE' " +
                        "AND KeyPath = '" + MultiDeviceKey.Replace(@"\", @"\\") + @"'" +
                        @" AND ValueName = 'LED_Ambi_state'"));
                RegEvent_LEDControlState_Watcher.EventArrived += In_CallbackFun.Invoke;
                RegEvent_LEDControlState_Watcher.Start();
            }
        }
        /// <summary>
        /// Stops, disposes and clears at most one watcher, chosen by whether MethodName starts with
        /// a handler name. Passing the full signature string from StartWatcher would match nothing,
        /// because it begins with "Void ". If the field is already null, nothing happens.
        /// </summary>
        public void StopWatcher(string MethodName)
        {
            if (MethodName.IndexOf("RegEvent_GameSyncWatcher") == 0 && RegEvent_GameSync_Watcher != null)
            {
                // Stop is called before Dispose so that no further events are delivered. Setting
                // the field to null lets a later StopWatcher call skip this watcher, and lets
                // StartWatcher create a new one.
                RegEvent_GameSync_Watcher.Stop();
                RegEvent_GameSync_Watcher.Dispose();
                RegEvent_GameSync_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientLinkWatcher") == 0 && RegEvent_AmbientLink_Watcher != null)
            {
                RegEvent_AmbientLink_Watcher.Stop();
                RegEvent_AmbientLink_Watcher.Dispose();
                RegEvent_AmbientLink_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientConnectHueMsgWatcher") == 0 && RegEvent_AmbientConnectHueMsg_Watcher != null)
            {
                RegEvent_AmbientConnectHueMsg_Watcher.Stop();
                RegEvent_AmbientConnectHueMsg_Watcher.Dispose();
                RegEvent_AmbientConnectHueMsg_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientConnectNanoMsgWatcher") == 0 && RegEvent_AmbientConnectNanoMsg_Watcher != null)
            {
                RegEvent_AmbientConnectNanoMsg_Watcher.Stop();
                RegEvent_AmbientConnectNanoMsg_Watcher.Dispose();
                RegEvent_AmbientConnectNanoMsg_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientRequestWatcher") == 0 && RegEvent_AmbientRequest_Watcher != null)
            {
                RegEvent_AmbientRequest_Watcher.Stop();
                RegEvent_AmbientRequest_Watcher.Dispose();
                RegEvent_AmbientRequest_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientBrightnessWatcher") == 0 && RegEvent_AmbientBrightness_Watcher != null)
            {
                RegEvent_AmbientBrightness_Watcher.Stop();
                RegEvent_AmbientBrightness_Watcher.Dispose();
                RegEvent_AmbientBrightness_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientSoundWatcher") == 0 && RegEvent_AmbientSound_Watcher != null)
            {
                RegEvent_AmbientSound_Watcher.Stop();
                RegEvent_AmbientSound_Watcher.Dispose();
                RegEvent_AmbientSound_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientStartDiscoverWatcher") == 0 && RegEvent_AmbientStartDiscover_Watcher != null)
            {
                RegEvent_AmbientStartDiscover_Watcher.Stop();
                RegEvent_AmbientStartDiscover_Watcher.Dispose();
                RegEvent_AmbientStartDiscover_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientRemoveHueWatcher") == 0 && RegEvent_AmbientRemoveHue_Watcher != null)
            {
                RegEvent_AmbientRemoveHue_Watcher.Stop();
                RegEvent_AmbientRemoveHue_Watcher.Dispose();
                RegEvent_AmbientRemoveHue_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientRemoveNanoWatcher") == 0 && RegEvent_AmbientRemoveNano_Watcher != null)
            {
                RegEvent_AmbientRemoveNano_Watcher.Stop();
                RegEvent_AmbientRemoveNano_Watcher.Dispose();
                RegEvent_AmbientRemoveNano_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_AmbientControllerOffsetWatcher") == 0 && RegEvent_AmbientControllerOffset_Watcher != null)
            {
                RegEvent_AmbientControllerOffset_Watcher.Stop();
                RegEvent_AmbientControllerOffset_Watcher.Dispose();
                RegEvent_AmbientControllerOffset_Watcher = null;
            }
            else if (MethodName.IndexOf("RegEvent_LEDControlStateWatcher") == 0 && RegEvent_LEDControlState_Watcher != null)
            {
                RegEvent_LEDControlState_Watcher.Stop();
                RegEvent_LEDControlState_Watcher.Dispose();
                RegEvent_LEDControlState_Watcher = null;
            }
        }
    }
}
