/*
 * Drives the panel's Hue and Nano connection flows against a local SDK command service, which is
 * polled over HTTP GET and sent JSON over HTTP POST. It also reacts to registry values under the
 * LED key that three static WMI watchers monitor. A connect call posts a start flag and then polls
 * the service once a second, mapping each returned message code to a text from HueMessages or
 * NanoMessages. While a code waits on the user, a 30-second countdown thread runs. Once connected,
 * the rotation buttons (Nano) or the L/R light assignment loop (Hue) are enabled. All control
 * updates are queued onto the WPF dispatcher, because the polling, watcher and countdown code runs
 * off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Management;
using System.Threading.Tasks;
using System.Windows;

using Microsoft.Win32;
using NORMEDEX;

namespace UC_Mystic_Light.UC_TabPages
{
    public partial class UC_Panel_AmbiConnect
    {
        #region - Var -

        /// <summary>
        /// Static, so all panel instances share these three watchers; StartWatcher and StopWatcher
        /// hold at most one watcher per callback kind.
        /// </summary>
        private static ManagementEventWatcher RegEvent_AmbientConnectHueMsg_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientConnectNanoMsg_Watcher = null;
        private static ManagementEventWatcher RegEvent_AmbientResponse_Watcher = null;

        /// <summary>
        /// Get PELRAVEL Ambient Link registry path
        /// </summary>
        public static string PELRAVEL_Project_Path
        {
            get
            {
                // On a 64-bit OS the path points at the key that 32-bit programs are redirected to
                // under Wow6432Node. The WMI queries in StartWatcher use this path as written, so
                // they watch the same key either way.
                if (System.Environment.Is64BitOperatingSystem)
                    return @"SOFTWARE\Wow6432Node\PELRAVEL\" + Project_Name;
                else
                    return @"SOFTWARE\PELRAVEL\" + Project_Name;
            }
        }

        /// <summary>
        /// Last path segment of PELRAVEL_Project_Path; the watchers append LED to it.
        /// </summary>
        private static string Project_Name = "AmbientLink";
        /// <summary>
        /// Indexed directly by the service's connect message code: 0 connected, 1 discovering, 2
        /// found and connecting, 3 waiting for the bridge button, 4 failed, 5 not found. The order
        /// of the Add calls in the constructor therefore fixes the code meanings.
        /// </summary>
        private List<string> HueMessages = new List<string>();
        /// <summary>
        /// Same code order as HueMessages. The {0} placeholders are filled with the selected device
        /// name through string.Format wherever these texts are shown.
        /// </summary>
        private List<string> NanoMessages = new List<string>();

        /// <summary>
        /// Current Nano rotation in degrees, kept in 0..330 in steps of 30 by the rotation buttons
        /// and posted back to the service as inanoleaf_rotation.
        /// </summary>
        private int degree = 0;
        /// <summary>
        /// Light currently being assigned a side. It is set from several places: the registry
        /// callbacks, the L/R polling tasks and HueConnect's follow-up task.
        /// </summary>
        private int HueIndex = 0 ;

        /// <summary>
        /// Last countdown-worthy code (1 or 3) shown. The countdown threads read it to decide what
        /// to print, and -1/0 mean no countdown state. iNanoMsgIndex plays the same role for Nano.
        /// </summary>
        private int iHueMsgIndex = -1;
        private int iNanoMsgIndex = -1;

        /// <summary>
        /// Countdown threads for the codes that wait on the user. They are aborted and recreated
        /// whenever the code changes, so at most one runs per flow when all paths go through these
        /// fields.
        /// </summary>
        private ThreadStart ThreadStart_TimerHueCountDown;
        private Thread Thread_TimerHueCountDown;
        private ThreadStart ThreadStart_TimerNanoCountDown;
        private Thread Thread_TimerNanoCountDown;

        #endregion 

        #region - Construct -
        /// <summary>
        /// The order of the Add calls is significant: the list position is the numeric code the
        /// service and the registry callbacks send.
        /// </summary>
        public UC_Panel_AmbiConnect()
        {
            InitializeComponent();

            HueMessages.Add("Connect finish!");
            HueMessages.Add("Start discover Philips Hue bridge.");
            HueMessages.Add("Find philips hue bridge and start to connect...");
            HueMessages.Add("Please press the physical button in bridge ...");
            HueMessages.Add("Connect failed, please try again.");
            HueMessages.Add("Philips hue bridge not found.");
            NanoMessages.Add("Connection complete!");
            NanoMessages.Add("Start discovery of Nanoleaf controller(s)");
            NanoMessages.Add("Searching for Nanoleaf controller(s) and will connect automatically...");
            NanoMessages.Add("Connected to {0}. Press and hold the power button for 5-7 seconds until the LEDs flash in a pattern...");
            NanoMessages.Add("Connection failed, please try again.");
            NanoMessages.Add("Nanoleaf controller {0} could not be found on your network.");
        }

        /// <summary>
        /// Aborts any running countdown threads and clears both the thread and the ThreadStart so a
        /// later connect builds fresh ones. The polling tasks started by the connect methods are
        /// not touched here.
        /// </summary>
        public void Release()
        {
            // release thread

            if (Thread_TimerHueCountDown != null)
            {
                Thread_TimerHueCountDown.Abort();
                ThreadStart_TimerHueCountDown = null;
                Thread_TimerHueCountDown = null;
            }

            if (Thread_TimerNanoCountDown != null)
            {
                Thread_TimerNanoCountDown.Abort();
                ThreadStart_TimerNanoCountDown = null;
                Thread_TimerNanoCountDown = null;
            }
        }

        /// <summary>
        /// Locks the rotation and L/R buttons until a connect reports code 0. It then restores the
        /// stored Nano rotation from the service's current command state.
        /// </summary>
        public void initial()
        {
            Button_Counterclockwise.IsEnabled = false;
            Button_Clockwise.IsEnabled = false;
            Button_HueL.IsEnabled = false;
            Button_HueR.IsEnabled = false;

            string sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            // An empty reply skips the restore, leaving the rotation at its field default of 0.
            if (sCommand != "")
            {
                CommandSDK cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);
                degree = cmd.inanoleaf_rotation;

                // The drawing turns opposite to the stored value. A stored 90 renders as a
                // 270-degree transform, matching what the clockwise button produces.
                System.Windows.Media.RotateTransform rt = new System.Windows.Media.RotateTransform(360 - cmd.inanoleaf_rotation);
                Nano.RenderTransformOrigin = new Point(0.5, 0.5);
                Nano.RenderTransform = rt;
            }

        }

        #endregion 

        #region - Reg Function -

        /// <summary>
        /// Watch ambient Message
        /// </summary>
        /// <param name="In_CallbackFun">Function when Registry arrived</param>

        public static void StartWatcher(Delegate_EventWatcher In_CallbackFun)
        {
            // Converting the MethodInfo gives its signature text, which contains the method name.
            // The checks below match on that substring, so the callback's name alone selects the
            // watcher.
            string sMethodName = Convert.ToString(In_CallbackFun.Method);
            // Stopping first means a repeated StartWatcher with the same callback replaces the old
            // watcher instead of leaving a second one subscribed.
            StopWatcher(sMethodName);

            // The callback's name picks the watcher; a name matching none of the three starts
            // nothing.
            if (sMethodName.IndexOf("RegEvent_AmbientConnectHueMsgWatcher") > -1)
            {
                // A WQL string literal needs doubled backslashes. Replace doubles the path, and
                // the verbatim @"\\LED" is already doubled. For example,
                // SOFTWARE\Wow6432Node\PELRAVEL\AmbientLink becomes
                // SOFTWARE\\Wow6432Node\\PELRAVEL\\AmbientLink\\LED.
                RegEvent_AmbientConnectHueMsg_Watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + PELRAVEL_Project_Path.Replace("\\", "\\\\") + @"\\LED" + "' AND ValueName = '" + "Ambi_ConnectHueGet" + "'"));
                RegEvent_AmbientConnectHueMsg_Watcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                RegEvent_AmbientConnectHueMsg_Watcher.Start();
            }
            else if (sMethodName.IndexOf("RegEvent_AmbientConnectNanoMsgWatcher") > -1)
            {
                // Same query as the Hue watcher except for the watched value name.
                RegEvent_AmbientConnectNanoMsg_Watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + PELRAVEL_Project_Path.Replace("\\", "\\\\") + @"\\LED" + "' AND ValueName = '" + "Ambi_ConnectNanoGet" + "'"));
                RegEvent_AmbientConnectNanoMsg_Watcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                RegEvent_AmbientConnectNanoMsg_Watcher.Start();
            }
            else if (sMethodName.IndexOf("RegEvent_AmbientResponseWatcher") > -1)
            {
                // Watches the service's reply value, which
                // RegEvent_AmbientResponseWatcher_EventArrived parses as a comma-separated
                // command.
                RegEvent_AmbientResponse_Watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + PELRAVEL_Project_Path.Replace("\\", "\\\\") + @"\\LED" + "' AND ValueName = '" + "Ambi_response" + "'"));
                RegEvent_AmbientResponse_Watcher.EventArrived += new EventArrivedEventHandler(In_CallbackFun);
                RegEvent_AmbientResponse_Watcher.Start();
            }
        }

        /// <summary>
        /// Close ambient Watcher
        /// </summary>
        /// <param name="MethodName">Callback method's name let System know which watcher you want to close</param>
        public static void StopWatcher(string MethodName)
        {
            // Matches the same name substrings as StartWatcher. The null checks make repeated or
            // premature calls harmless, and unknown names are ignored.
            if (MethodName.IndexOf("RegEvent_AmbientConnectHueMsgWatcher") > -1)
            {
                if (RegEvent_AmbientConnectHueMsg_Watcher != null)
                {
                    RegEvent_AmbientConnectHueMsg_Watcher.Stop();
                    RegEvent_AmbientConnectHueMsg_Watcher.Dispose();
                    RegEvent_AmbientConnectHueMsg_Watcher = null;
                }
            }
            else if (MethodName.IndexOf("RegEvent_AmbientConnectNanoMsgWatcher") > -1)
            {
                if (RegEvent_AmbientConnectNanoMsg_Watcher != null)
                {
                    RegEvent_AmbientConnectNanoMsg_Watcher.Stop();
                    RegEvent_AmbientConnectNanoMsg_Watcher.Dispose();
                    RegEvent_AmbientConnectNanoMsg_Watcher = null;
                }
            }
            else if (MethodName.IndexOf("RegEvent_AmbientResponseWatcher") > -1)
            {
                if (RegEvent_AmbientResponse_Watcher != null)
                {
                    RegEvent_AmbientResponse_Watcher.Stop();
                    RegEvent_AmbientResponse_Watcher.Dispose();
                    RegEvent_AmbientResponse_Watcher = null;
                }
            }
        }

        #endregion

        #region - Reg Callback Function -

        /// <summary>
        /// Delegate_EventWatcher callback
        /// </summary>
        public delegate void Delegate_EventWatcher(object sender, EventArrivedEventArgs e);

        /// <summary>
        /// Handles a change of Ambi_ConnectHueGet, whose value is a HueMessages index written as a
        /// string.
        /// </summary>
        public void RegEvent_AmbientConnectHueMsgWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string sArg = MainData.GetRegKey("LED", "Ambi_ConnectHueGet");
            if (!string.IsNullOrEmpty(sArg))
            {
                // Clearing the value lets the same code be written again later and still count as
                // a change. The change caused by this clear fires the event again, but that pass
                // reads an empty string and stops at the check above.
                MainData.SetRegKey("LED", "Ambi_ConnectHueGet", "");

                // WMI raises EventArrived on a non-UI thread, so all control access is queued to
                // the dispatcher.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBlock_HueMsg.Inlines.Clear();
                    TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[Convert.ToInt32(sArg)]));

                    // Code 0 means connected: side assignment starts at light 1 and the L/R
                    // buttons become usable.
                    if(Convert.ToInt32(sArg) == 0)
                    {
                        HueIndex = 1;
                        Button_HueL.IsEnabled = true;
                        Button_HueR.IsEnabled = true;

                        // Queued behind the current dispatcher work, so the "Set Light 1" prompt
                        // replaces "Connect finish!" right after it is shown.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBlock_HueMsg.Inlines.Clear();
                            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Set Light " + HueIndex.ToString() + " L or R"));

                        }));

                        // HueIndex is one-based, as the service's select index and the side
                        // buttons take it: HueIndex 1 shows "Set Light 1" and requests display of
                        // light 0.
                        MainData.SetRegKey("LED", "Ambi_request", "SetDisplayHueLight," + (HueIndex - 1));
                    }

                }));
            }
        }

        /// <summary>
        /// Nano counterpart of the Hue callback. It clears the value the same way, shows the
        /// indexed text unformatted, and enables rotation on code 0.
        /// </summary>
        public void RegEvent_AmbientConnectNanoMsgWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string sArg = MainData.GetRegKey("LED", "Ambi_ConnectNanoGet");
            if (!string.IsNullOrEmpty(sArg))
            {
                MainData.SetRegKey("LED", "Ambi_ConnectNanoGet", "");

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextBlock_NanoMsg.Inlines.Clear();
                    TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(NanoMessages[Convert.ToInt32(sArg)]));

                    if (Convert.ToInt32(sArg) == 0)
                    {
                        Button_Counterclockwise.IsEnabled = true;
                        Button_Clockwise.IsEnabled = true;
                    }

                }));
            }
        }

        /// <summary>
        /// Handles the service's reply value, formatted as a command name followed by
        /// comma-separated arguments; only SetHueLightLR is acted on.
        /// </summary>
        public void RegEvent_AmbientResponseWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string sArg = MainData.GetRegKey("LED", "Ambi_response");
            if (!string.IsNullOrEmpty(sArg))
            {
                MainData.SetRegKey("LED", "Ambi_response", "");

                string[] sArgParts = sArg.Split(',');
                if(sArgParts.Count() > 0)
                {
                    switch (sArgParts[0])
                    {
                        case "SetHueLightLR":
                            // The second part is a zero-based light index, and -1 marks that no
                            // lights are left to assign. A reply without a second part would fail
                            // at the index here.
                            if(Convert.ToInt32(sArgParts[1]) != -1)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    TextBlock_HueMsg.Inlines.Clear();
                                    // Shown one-based: "SetHueLightLR,2" prints "Set Light 3 L or
                                    // R" and asks the service to display light 2.
                                    TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Set Light " + (Convert.ToInt32(sArgParts[1]) + 1).ToString() + " L or R"));

                                }));

                                MainData.SetRegKey("LED", "Ambi_request", "SetDisplayHueLight," + sArgParts[1]);
                                // Incremented right away on the watcher thread, while the text
                                // update above is only queued.
                                HueIndex ++;                                
                            }
                            else
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    TextBlock_HueMsg.Inlines.Clear();
                                    TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Lights setting finished."));

                                }));
                            }

                            break;
                        default:
                            break;
                    }
                }

            }
        }
        #endregion

        #region - GUI Function -
        /// <summary>
        /// Each click adds 30 degrees and wraps 360 back to 0, so degree cycles 0, 30, ... 330, 0.
        /// </summary>
        private void Button_Counterclockwise_Click(object sender, RoutedEventArgs e)
        {
            degree += 30;
            if (degree >= 360) { degree = 0; }

            // A negative angle turns the drawing counterclockwise. It is equivalent to the 360 -
            // degree form used elsewhere, so a value of 30 renders the same from either button.
            System.Windows.Media.RotateTransform rt = new System.Windows.Media.RotateTransform(-degree);
            Nano.RenderTransformOrigin = new Point(0.5, 0.5);
            Nano.RenderTransform = rt;

            // Persists the new rotation in the service as a one-field JSON command.
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_rotation\":" + degree.ToString() + "}");
        }

        /// <summary>
        /// Subtracts 30 and wraps negatives up by 360. For example, from 0 degree becomes 330 and
        /// the drawing is transformed by 30, a clockwise turn.
        /// </summary>
        private void Button_Clockwise_Click(object sender, RoutedEventArgs e)
        {
            degree -= 30;
            if (degree < 0) { degree += 360; }

            System.Windows.Media.RotateTransform rt = new System.Windows.Media.RotateTransform(360 - degree);
            Nano.RenderTransformOrigin = new Point(0.5, 0.5);
            Nano.RenderTransform = rt;

            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_rotation\":" + degree.ToString() + "}");
        }

        /// <summary>
        /// Posts a one-entry map from the zero-based light index (HueIndex - 1) to side 0. HueR
        /// sends 1 for the other side.
        /// </summary>
        private void Button_HueL_Click(object sender, RoutedEventArgs e)
        {
            //SDK Philips side
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"dicphilips_select_side\":{\"" + (HueIndex-1).ToString() + "\":0}}");

            // Polls the service every 500 ms until it reports a select index different from
            // HueIndex. That way the prompt advances only after the service has taken the side
            // choice.
            Task.Factory.StartNew(() =>
            {
                string sCommand = "";
                while (true)
                {
                    sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                    CommandSDK cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);

                    // A select index of 0 means assignment is over, so the prompt is replaced and
                    // both side buttons are locked again.
                    if (cmd.iphilips_select_index == 0)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBlock_HueMsg.Inlines.Clear();
                            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Lights setting finished."));

                            Button_HueL.IsEnabled = false;
                            Button_HueR.IsEnabled = false;

                        }));

                        break;
                    }
                    else if (cmd.iphilips_select_index != HueIndex)
                    {
                        // A new index moves the prompt to that light. For example, with HueIndex 1
                        // and a reported index 2, the text becomes "Set Light 2 L or R" and
                        // HueIndex becomes 2.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            HueIndex = cmd.iphilips_select_index;
                            TextBlock_HueMsg.Inlines.Clear();
                            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Set Light " + cmd.iphilips_select_index.ToString() + " L or R"));

                        }));

                        break;
                    }

                    // While the index still equals HueIndex the service has not moved on, so the
                    // task waits and asks again.
                    Thread.Sleep(500);
                }
            });

        }

        /// <summary>
        /// Same flow as Button_HueL_Click, but posts side 1 for the current light.
        /// </summary>
        private void Button_HueR_Click(object sender, RoutedEventArgs e)
        {
            //SDK Philips side
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"dicphilips_select_side\":{\"" + (HueIndex - 1).ToString() + "\":1}}");

            Task.Factory.StartNew(() =>
            {
                string sCommand = "";
                while (true)
                {
                    sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                    CommandSDK cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);

                    if (cmd.iphilips_select_index == 0)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            TextBlock_HueMsg.Inlines.Clear();
                            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Lights setting finished."));

                            Button_HueL.IsEnabled = false;
                            Button_HueR.IsEnabled = false;

                        }));

                        break;
                    }
                    else if (cmd.iphilips_select_index != HueIndex)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            HueIndex = cmd.iphilips_select_index;
                            TextBlock_HueMsg.Inlines.Clear();
                            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Set Light " + cmd.iphilips_select_index.ToString() + " L or R"));

                        }));

                        break;
                    }

                    Thread.Sleep(500);
                }
            });

        }

        #endregion

        #region - Ambi Connect -

        /// <summary>
        /// Does not connect by itself. It mutes sound, refreshes the device list and shows the
        /// device selection panel, and the connection starts in NanoConnect.
        /// </summary>
        private void Button_NanoConnect_Click(object sender, RoutedEventArgs e)
        {
            TextBlock_NanoMsg.Inlines.Clear();

            MainData.main_window.SetSoundOnOff(false);
            MainData.main_window.AmbiDeviceSelect.RefreshDevice(2);
            MainData.main_window.Canvas_DeviceSelect_Panel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Posts the start flag, then polls the service once a second on a worker task until the
        /// connect message reaches a final code: 0, 4 or 5.
        /// </summary>
        public void NanoConnect()
        {
            TextBlock_NanoMsg.Inlines.Clear();
            TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run("Start connecting..."));

            //SDK Nano connect
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"isstart_nanoleaf_connect\":true}");

            // Starting from 0 guarantees that the first report of code 1 or 3 differs from it and
            // so starts a countdown.
            iNanoMsgIndex = 0;

            Task.Factory.StartNew(() =>
            {
                // Gives the service a moment to act on the start flag before the first poll.
                Thread.Sleep(100);
                string sCommand = "";

                while (true)
                {
                    sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                    // cmd is declared inside the loop, so each queued UI action below sees the
                    // reply from its own pass.
                    CommandSDK cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Codes outside the message list are ignored for display, though the
                        // final-code check below still runs on them.
                        if ((cmd.inanoleaf_connect_message > -1) && (cmd.inanoleaf_connect_message < NanoMessages.Count))
                        {
                            // Codes 1 and 3 wait on discovery or on the user, so they get a
                            // 30-second countdown.
                            if((cmd.inanoleaf_connect_message == 1) || (cmd.inanoleaf_connect_message == 3))
                            {
                                // A repeated 1 or 3 leaves the running countdown alone. Only a
                                // change of code restarts it, so the timer is not reset every
                                // second.
                                if(cmd.inanoleaf_connect_message != iNanoMsgIndex)
                                {
                                    if (Thread_TimerNanoCountDown != null)
                                    {
                                        Thread_TimerNanoCountDown.Abort();
                                        ThreadStart_TimerNanoCountDown = null;
                                        Thread_TimerNanoCountDown = null;
                                    }

                                    iNanoMsgIndex = cmd.inanoleaf_connect_message;

                                    TextBlock_NanoMsg.Inlines.Clear();
                                    TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(string.Format(NanoMessages[cmd.inanoleaf_connect_message], MainData.main_window.AmbiDeviceSelect.Nanoleaf_Device_Name)));

                                    if(ThreadStart_TimerNanoCountDown == null)
                                        ThreadStart_TimerNanoCountDown = new ThreadStart(TimerNanoCountDown);

                                    Thread_TimerNanoCountDown = new Thread(ThreadStart_TimerNanoCountDown);
                                    Thread_TimerNanoCountDown.Start();
                                }
                            }
                            else
                            {
                                // Any other code ends the wait state: the countdown is stopped and
                                // the plain message replaces the counting text.
                                if (Thread_TimerNanoCountDown != null)
                                {
                                    Thread_TimerNanoCountDown.Abort();
                                    ThreadStart_TimerNanoCountDown = null;
                                    Thread_TimerNanoCountDown = null;
                                }

                                TextBlock_NanoMsg.Inlines.Clear();
                                TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(string.Format(NanoMessages[cmd.inanoleaf_connect_message], MainData.main_window.AmbiDeviceSelect.Nanoleaf_Device_Name)));
                            }

                            // Connected: rotation can now be changed and saved.
                            if(cmd.inanoleaf_connect_message == 0)
                            {
                                Button_Counterclockwise.IsEnabled = true;
                                Button_Clockwise.IsEnabled = true;
                            }
                        }
                    }));

                    // Codes 0, 4 and 5 end the poll. The countdown is also stopped here in case
                    // the queued UI action has not run yet.
                    if ((cmd.inanoleaf_connect_message == 0) || (cmd.inanoleaf_connect_message == 4) || (cmd.inanoleaf_connect_message == 5))
                    {
                        if (Thread_TimerNanoCountDown != null)
                        {
                            Thread_TimerNanoCountDown.Abort();
                            ThreadStart_TimerNanoCountDown = null;
                            Thread_TimerNanoCountDown = null;
                        }

                        break;
                    }

                    Thread.Sleep(1000);
                }

            });
        }

        /// <summary>
        /// Hue counterpart of Button_NanoConnect_Click: it mutes sound, refreshes the device list
        /// and shows the device selection panel.
        /// </summary>
        private void Button_HueConnect_Click(object sender, RoutedEventArgs e)
        {
            TextBlock_HueMsg.Inlines.Clear();

            MainData.main_window.SetSoundOnOff(false);
            MainData.main_window.AmbiDeviceSelect.RefreshDevice(1);
            MainData.main_window.Canvas_DeviceSelect_Panel.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// Same polling scheme as NanoConnect, with unformatted texts. On code 0 it hands off to a
        /// second task that waits for the first light to assign.
        /// </summary>
        public void HueConnect()
        {
            TextBlock_HueMsg.Inlines.Clear();
            TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Start connecting..."));

            //SDK Hue connect
            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"isstart_philips_connect\":true}");

            // As in NanoConnect, 0 makes the first code 1 or 3 start a countdown.
            iHueMsgIndex = 0;

            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                string sCommand = "";

                while (true)
                {
                    sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                    CommandSDK cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if ((cmd.iphilips_connect_message > -1) && (cmd.iphilips_connect_message < HueMessages.Count))
                        {
                            if((cmd.iphilips_connect_message == 1) || (cmd.iphilips_connect_message == 3))
                            {
                                if(cmd.iphilips_connect_message != iHueMsgIndex)
                                {
                                    if (Thread_TimerHueCountDown != null)
                                    {
                                        Thread_TimerHueCountDown.Abort();
                                        ThreadStart_TimerHueCountDown = null;
                                        Thread_TimerHueCountDown = null;
                                    }

                                    iHueMsgIndex = cmd.iphilips_connect_message;

                                    TextBlock_HueMsg.Inlines.Clear();
                                    TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[cmd.iphilips_connect_message]));

                                    if(ThreadStart_TimerHueCountDown == null)
                                        ThreadStart_TimerHueCountDown = new ThreadStart(TimerHueCountDown);

                                    Thread_TimerHueCountDown = new Thread(ThreadStart_TimerHueCountDown);
                                    Thread_TimerHueCountDown.Start();
                                }
                            }
                            else
                            {
                                if (Thread_TimerHueCountDown != null)
                                {
                                    Thread_TimerHueCountDown.Abort();
                                    ThreadStart_TimerHueCountDown = null;
                                    Thread_TimerHueCountDown = null;
                                }

                                TextBlock_HueMsg.Inlines.Clear();
                                TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[cmd.iphilips_connect_message]));
                            }

                            if(cmd.iphilips_connect_message == 0)
                            {
                                Button_HueL.IsEnabled = true;
                                Button_HueR.IsEnabled = true;
                            }
                        }
                    }));

                    // Failure codes end the poll and the countdown without a follow-up.
                    if ((cmd.iphilips_connect_message == 4) || (cmd.iphilips_connect_message == 5))
                    {
                        if (Thread_TimerHueCountDown != null)
                        {
                            Thread_TimerHueCountDown.Abort();
                            ThreadStart_TimerHueCountDown = null;
                            Thread_TimerHueCountDown = null;
                        }

                        break;
                    }
                    else if(cmd.iphilips_connect_message == 0)
                    {
                        // Polls every 100 ms until the service reports a select index. It shares
                        // sCommand and cmd with the outer loop, which stops right after starting
                        // it.
                        Task.Factory.StartNew(() =>
                        {
                            while (true)
                            {
                                sCommand = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                                cmd = MainData.main_window.JavaScriptDeserialize<CommandSDK>(sCommand);

                                // With HueIndex reset to 0 on each pass, any nonzero select index
                                // ends the wait, and HueIndex then takes that value on the UI
                                // thread.
                                HueIndex = 0;

                                if (cmd.iphilips_select_index != HueIndex)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        HueIndex = cmd.iphilips_select_index;
                                        TextBlock_HueMsg.Inlines.Clear();
                                        TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run("Set Light " + cmd.iphilips_select_index.ToString() + " L or R"));
                                    }));

                                    break;
                                }

                                Thread.Sleep(100);
                            }
                        });

                        // The countdown is stopped here on the polling thread as well, since code
                        // 0 is final for this loop.
                        if (Thread_TimerHueCountDown != null)
                        {
                            Thread_TimerHueCountDown.Abort();
                            ThreadStart_TimerHueCountDown = null;
                            Thread_TimerHueCountDown = null;
                        }

                        break;

                    }

                    // One poll per second while the connect is still in progress.
                    Thread.Sleep(1000);
                }

            });
        }

        /// <summary>
        /// Runs as its own thread and waits one second first, so the plain message set by
        /// NanoConnect is seen before counting starts.
        /// </summary>
        private void TimerNanoCountDown()
        {
            Thread.Sleep(1000);
            int Count = 30;
            while (Count > 0)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Re-checked on every tick: if the code moved on before this tick is drawn,
                    // the countdown text is not written.
                    if((iNanoMsgIndex == 1) || (iNanoMsgIndex == 3))
                    {
                        TextBlock_NanoMsg.Inlines.Clear();
                        TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(string.Format(NanoMessages[iNanoMsgIndex], MainData.main_window.AmbiDeviceSelect.Nanoleaf_Device_Name) + "(" + Count.ToString() + ")"));
                    }
                }));

                Count--;
                Thread.Sleep(1000);
            }

            // Reached after 30 ticks, about 31 seconds after the thread started, unless it was
            // aborted first.
            if(Count == 0)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A timeout while discovering (1) shows the not-found text (5), and a timeout
                    // while waiting on the device (3) shows the failure text (4).
                    if(iNanoMsgIndex == 1)
                    {
                        TextBlock_NanoMsg.Inlines.Clear();
                        TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(string.Format(NanoMessages[5], MainData.main_window.AmbiDeviceSelect.Nanoleaf_Device_Name)));
                    }
                    else if(iNanoMsgIndex == 3)
                    {
                        TextBlock_NanoMsg.Inlines.Clear();
                        TextBlock_NanoMsg.Inlines.Add(new System.Windows.Documents.Run(string.Format(NanoMessages[4], MainData.main_window.AmbiDeviceSelect.Nanoleaf_Device_Name)));
                    }

                }));
            }
        }

        /// <summary>
        /// Hue copy of TimerNanoCountDown: it counts 30 ticks with a suffix such as "(30)" and then
        /// falls back to code 5 or 4.
        /// </summary>
        private void TimerHueCountDown()
        {
            Thread.Sleep(1000);
            int Count = 30;
            while (Count > 0)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if((iHueMsgIndex == 1) || (iHueMsgIndex == 3))
                    {
                        TextBlock_HueMsg.Inlines.Clear();
                        TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[iHueMsgIndex] + "(" + Count.ToString() + ")"));
                    }
                }));

                Count--;
                Thread.Sleep(1000);
            }

            if (Count == 0)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // For example, a bridge left waiting at code 3 for the whole countdown ends
                    // showing "Connect failed, please try again."
                    if (iHueMsgIndex == 1)
                    {
                        TextBlock_HueMsg.Inlines.Clear();
                        TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[5]));
                    }
                    else if (iHueMsgIndex == 3)
                    {
                        TextBlock_HueMsg.Inlines.Clear();
                        TextBlock_HueMsg.Inlines.Add(new System.Windows.Documents.Run(HueMessages[4]));
                    }
                }));
            }
        }
        #endregion

    }
}
