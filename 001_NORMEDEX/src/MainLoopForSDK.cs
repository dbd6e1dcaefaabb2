/*
 * Drives device and ambient lighting from data that other processes write into registry values.
 * Four WMI registry-change watchers pick up effect events, per-key keyboard colours, a state-bar
 * image and raw dynamic colour frames; each handler empties its value and passes the payload to
 * setVFX, LightDevice or setDynamicLight. The static LightDevice, PhilipsHue and nanolight objects
 * are set up on a background task under initializelocker, which Release takes again before freeing
 * them. Scene modes either call one effect on PhilipsHue and nanolight or start a thread that
 * feeds them frames every 100 ms. The remaining methods discover, register, lay out and remove
 * devices, reading the selection from a local command endpoint and saving the device dictionaries
 * to the registry as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.Net;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using MysticLight_AllDevice;
using CoreAudioApi;
using API_PhilipsHue;
using API_Nanoleaf;



namespace NORMEDEX
{
    /// <summary>
    /// Instance state holds the current effect, the watchers, the worker threads and the audio
    /// levels, while device handles and gate flags are static. A second instance therefore shares
    /// the same LightDevice, and its own startup task replaces PhilipsHue and nanolight.
    /// </summary>
    public class MainLoopForSDK
    {
        /// <summary>
        /// Master switch read only by setVFX and setDynamicLight: while it is false, both return at
        /// once and incoming effects or frames are dropped, not queued. Scene modes, keyboard and
        /// state-bar handlers, discovery and registration do not check it.
        /// </summary>
        public static bool bGlobalOnOff = true;


        /// <summary>
        /// Created when the type is first used, but it only drives hardware after the startup task
        /// has called Init_AllDevice. Release closes it through Close_AllDevice under
        /// initializelocker.
        /// </summary>
        private static MysticLight_AllDevice.Device.AllDevice LightDevice = new MysticLight_AllDevice.Device.AllDevice();

        /// <summary>
        /// Both stay null until the constructor's background task builds them from the saved
        /// registry dictionaries. Every method that uses them needs that task to have finished
        /// first.
        /// </summary>
        private static API_PhilipsHue.Hue PhilipsHue = null;
        private static API_Nanoleaf.Nanoleaf nanolight = null;

        private static string sPhilipsHueIp = "";
        private static string sPhilipsHueToken = "";
        private static string sPhilipsHueClientKey = "";
        private static string sNanoleafIp = "";
        private static string sNanoleafToken = "";

        /// <summary>
        /// Serialises the startup task with Release, so the devices are never released while
        /// Init_AllDevice or the PhilipsHue and nanolight setup is still running.
        /// </summary>
        private static readonly object initializelocker = new object();
        /// <summary>
        /// _lockNZoneOtherDeviceFlag is a try-enter gate around writes to the non-keyboard
        /// LightDevice zones. CompareExchange moves it from 0 to 1 for one caller; any caller that
        /// finds 1 skips its write instead of waiting, and Interlocked.Decrement sets it back to 0
        /// afterwards.
        /// </summary>
        private static readonly object NZoneOtherDeviceLocker = new object();
        private static int _lockNZoneOtherDeviceFlag = 0;
        private static readonly object philipshueupdatelocker = new object();
        private static int _lockPhilipsHueUpdateFlag = 0;
        private static readonly object nanoleafupdatelocker = new object();
        private static int _lockNanoleafUpdateFlag = 0;
        /// <summary>
        /// hotkeylocker serialises the per-key keyboard writes and statebarlocker the state-bar
        /// writes. When registry events overlap, their tasks apply one after another rather than
        /// interleaving on the device.
        /// </summary>
        private static readonly object hotkeylocker = new object();
        private static readonly object statebarlocker = new object();

        /// <summary>
        /// Each discovery polling task holds its lock for its whole run. hue_Discover and
        /// nanoleaf_Discover take the same lock with an empty body, which simply waits until an
        /// earlier polling task has exited.
        /// </summary>
        private static readonly object HueLocker = new object();
        private static readonly object NanoLocker = new object();
        

        /// <summary>
        /// Colour of the last dynamic frame, taken from bytes 5 to 7. The 0xFF effect restores the
        /// non-keyboard zones to it, and the 0x01 effect resets it to black.
        /// </summary>
        RGBColor DynamicDefaultColor = new RGBColor();
        /// <summary>
        /// Last effect passed to setVFX. setDynamicLight drives LightDevice only while this vfx_id
        /// is 0x00, 0x01 or 0xFF, so any other effect keeps control of those devices until a later
        /// effect replaces it.
        /// </summary>
        private VFXInfo _CurrentVfxInfo = new VFXInfo();
        private RegistryEventWatcher AmbilightConnectWatcher;
        /// <summary>
        /// Each watcher fires on a WMI RegistryValueChangeEvent for one value under
        /// SDKv2\DataTransformation. They are created and started at the end of the constructor and
        /// stopped in Release.
        /// </summary>
        private ManagementEventWatcher EventEffectDataWatcher;
        private ManagementEventWatcher KeyboardEffectDataWatcher;
        private ManagementEventWatcher StateBarEffectDataWatcher;
        private ManagementEventWatcher DynamicColorDataWatcher;

        /// <summary>
        /// The music-level thread runs for the life of the object. At most one of the audio and
        /// movie threads runs at a time: Set9Mode starts it, and Set9Mode,
        /// SetAmbiModeOnOff("ModeOff") or Release aborts it.
        /// </summary>
        ThreadStart ThreadStart_TimerMusic = null;
        Thread Thread_TimerMusic = null;
        ThreadStart ThreadStart_TimerAudio = null;
        Thread Thread_TimerAudio = null;
        ThreadStart ThreadStart_TimerMovie = null;
        Thread Thread_TimerMovie = null;

        /// <summary>
        /// Render endpoint sampled by TimerObtainMusicValumn. That thread sets it back to null
        /// after about three seconds of unmuted silence, so the default endpoint is looked up
        /// again.
        /// </summary>
        private MMDevice _selectedDevice;
        /// <summary>
        /// OS64 and project_path hold doubled backslashes for the WQL KeyPath strings, which need
        /// escaped separators. OS64A and project_pathA hold single ones for Registry.GetValue and
        /// SetValue paths. On a 64-bit OS both pairs insert the Wow6432Node segment.
        /// </summary>
        private string OS64 = "";
        private string OS64A = "";
        private string project_path = "";
        private string project_pathA = "";
        /// <summary>
        /// Peak levels scaled to 0–100 by the music thread and read by TimerAudio on another
        /// thread. iMusicVolumeCount counts consecutive zero master readings.
        /// </summary>
        private int iMusicVolume = 0;
        private int iMusicVolumeL = 0;
        private int iMusicVolumeR = 0;
        private int iMusicVolumeCount = 0;
        /// <summary>
        /// Name of the last scene given to Set9Mode. SetAmbiModeOnOff("ModeOn") and ReConnectHue
        /// replay it; while it is still empty, replaying it does nothing.
        /// </summary>
        private string CurMode = "";

        /// <summary>
        /// A new discovery call sets its flag to true so the previous polling loop ends after its
        /// current one-second step. The new polling task sets it back to false once it holds the
        /// lock.
        /// </summary>
        private bool bCancelHueDiscover = false;
        private bool bCancelNanoDiscover = false;

        /// <summary>
        /// The order of steps matters. The music thread and the startup task start first, then the
        /// four transport values are emptied, and only after that are the watchers started, so data
        /// left from before construction never reaches a handler. Device setup runs on a task, so
        /// the constructor returns before PhilipsHue and nanolight exist.
        /// </summary>
        public MainLoopForSDK()
        {
            this.DynamicDefaultColor.r = 0;
            this.DynamicDefaultColor.g = 0;
            this.DynamicDefaultColor.b = 0;

            if (Environment.Is64BitOperatingSystem)
            {
                OS64 = @"Wow6432Node\\";
                OS64A = @"Wow6432Node\";
            }
            else
            {
                OS64 = "";
                OS64A = "";
            }
            project_path = @"AmbientLink\\";
            project_pathA = @"AmbientLink\";


            // TimerObtainMusicValumn loops until the thread is aborted or an exception ends it, so
            // this thread normally lives until Release.
            if (Thread_TimerMusic == null)
            {
                this.ThreadStart_TimerMusic = new ThreadStart(this.TimerObtainMusicValumn);
                this.Thread_TimerMusic = new Thread(this.ThreadStart_TimerMusic);
                this.Thread_TimerMusic.Start();
            }


            // Runs under initializelocker so Release waits for it. It initialises LightDevice,
            // reads the saved brightness and device dictionaries, builds PhilipsHue and nanolight,
            // waits one second, then replays the saved mode.
            Task task = Task.Factory.StartNew(() =>
            {
                lock (initializelocker)
                {
                    LightDevice.Init_AllDevice();
                    // Cleared at startup, so the state bar stays off until a state-bar event with
                    // enable set to true arrives.
                    LightDevice.IsHpBarWorking = false;
                    // Falls back to 100 when Ambi_Brightness is absent or empty. A value that
                    // Convert.ToInt32 cannot parse is swallowed by the catch and also leaves 100.
                    int iAmbilightBright = 100;
                    try
                    {
                        if (Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_Brightness", "")) != "")
                        {
                            iAmbilightBright = Convert.ToInt32(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_Brightness", ""));
                        }

                    }
                    catch
                    {

                    }
                    // These start empty, so a missing or unreadable saved value still yields
                    // working PhilipsHue and nanolight objects with no known devices. A JSON error
                    // is swallowed and the empty dictionary is kept.
                    Dictionary<string, HueInfo> dicHueInfos = new Dictionary<string, HueInfo>();
                    Dictionary<string, NanoleafInfo> dicNanoleafInfos = new Dictionary<string, NanoleafInfo>();
                    string regkey = "";
                    try
                    {
                        regkey = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", ""));
                        if (regkey != "")
                            dicHueInfos = JavaScriptDeserialize<Dictionary<string, HueInfo>>(regkey);
                    }
                    catch
                    {
                    }

                    try
                    {
                        regkey = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", ""));
                        if (regkey != "")
                            dicNanoleafInfos = JavaScriptDeserialize<Dictionary<string, NanoleafInfo>>(regkey);
                    }
                    catch
                    {
                    }
                    // The same brightness goes to both objects. SetBrightness later changes it at
                    // runtime without writing it back to Ambi_Brightness.
                    PhilipsHue = new Hue(iAmbilightBright, dicHueInfos);
                    nanolight = new Nanoleaf(iAmbilightBright, dicNanoleafInfos);

                    Thread.Sleep(1000);

                    // The saved CommandSDK JSON under SDKv2 decides the startup mode. An empty
                    // value skips the replay and leaves the lights as the objects were created.
                    string matchedString = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "SDKv2", "CommandSDK", ""));
                    if (matchedString != "")
                    {

                        CommandSDK command = JavaScriptDeserialize<CommandSDK>(matchedString);
                        // Restores the saved side assignments in dictionary order: the value of
                        // the i-th entry is applied to position i.
                        for (int i = 0; i < command.dicphilips_select_side.Count; i++)
                            PhilipsHue.setLeftRightSide(command.ihue_select.ToString(), i, command.dicphilips_select_side.ElementAt(i).Value);
                        // imode_select 0 turns the ambient lights off and 2 to 10 pick a scene by
                        // name; for example, 7 starts the audio thread through
                        // Set9Mode("rdbAudio"). The value 1, or any value outside this list,
                        // leaves the lights untouched.
                        switch (command.imode_select)
                        {
                            case 0:
                                SetAmbiModeOnOff("ModeOff", 0);
                                break;
                            case 2:
                                Set9Mode("rdbSky");
                                break;
                            case 3:
                                Set9Mode("rdbForest");
                                break;
                            case 4:
                                Set9Mode("rdbMeteorShower");
                                break;
                            case 5:
                                Set9Mode("rdbCampfire");
                                break;
                            case 6:
                                Set9Mode("rdbClub");
                                break;
                            case 7:
                                Set9Mode("rdbAudio");
                                break;
                            case 8:
                                Set9Mode("rdbMovie");
                                break;
                            case 9:
                                Set9Mode("rdbSea");
                                break;
                            case 10:
                                Set9Mode("rdbRainbow");
                                break;
                        }
                    }
                }
            });

            // Emptied before the watchers start, so data written while no instance was listening
            // is discarded. DynamicEffectData is written as an empty byte array, which stores it
            // as a binary value and keeps the byte[] cast in DynamicColorDataWatcher_EventArrived
            // valid.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "EventEffectData", "");
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "KeyboardEffectData", "");
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "StateBarEffectData", "");
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "DynamicEffectData", new byte[0]);

            // The WQL filter matches a single value name on the key path. Backslashes are doubled
            // because WQL string literals treat a backslash as an escape, which is why OS64 and
            // project_path are used here instead of the single-backslash variants.
            WqlEventQuery EventEffectDataEventQuery = new WqlEventQuery(@"SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_LOCAL_MACHINE' AND KeyPath='SOFTWARE\\" + OS64 + @"PELRAVEL\\" + project_path + @"SDKv2\\DataTransformation' AND ValueName='EventEffectData'");
            EventEffectDataWatcher = new ManagementEventWatcher(EventEffectDataEventQuery);
            EventEffectDataWatcher.EventArrived += new EventArrivedEventHandler(EventEffectDataWatcher_EventArrived);
            EventEffectDataWatcher.Start();
            WqlEventQuery KeyboardEffectDataEventQuery = new WqlEventQuery(@"SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_LOCAL_MACHINE' AND KeyPath='SOFTWARE\\" + OS64 + @"PELRAVEL\\" + project_path + @"SDKv2\\DataTransformation' AND ValueName='KeyboardEffectData'");
            KeyboardEffectDataWatcher = new ManagementEventWatcher(KeyboardEffectDataEventQuery);
            KeyboardEffectDataWatcher.EventArrived += new EventArrivedEventHandler(KeyboardEffectDataWatcher_EventArrived);
            KeyboardEffectDataWatcher.Start();
            WqlEventQuery StateBarEffectDataEventQuery = new WqlEventQuery(@"SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_LOCAL_MACHINE' AND KeyPath='SOFTWARE\\" + OS64 + @"PELRAVEL\\" + project_path + @"SDKv2\\DataTransformation' AND ValueName='StateBarEffectData'");
            StateBarEffectDataWatcher = new ManagementEventWatcher(StateBarEffectDataEventQuery);
            StateBarEffectDataWatcher.EventArrived += new EventArrivedEventHandler(StateBarEffectDataWatcher_EventArrived);
            StateBarEffectDataWatcher.Start();
            WqlEventQuery DynamicEffectDataEventQuery = new WqlEventQuery(@"SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_LOCAL_MACHINE' AND KeyPath='SOFTWARE\\" + OS64 + @"PELRAVEL\\" + project_path + @"SDKv2\\DataTransformation' AND ValueName='DynamicEffectData'");
            DynamicColorDataWatcher = new ManagementEventWatcher(DynamicEffectDataEventQuery);
            DynamicColorDataWatcher.EventArrived += new EventArrivedEventHandler(DynamicColorDataWatcher_EventArrived);
            DynamicColorDataWatcher.Start();
        }

        /// <summary>
        /// Stops the worker threads first, then the watchers so no handler starts new work, and
        /// frees the devices last. Taking initializelocker for that last step also waits for a
        /// startup task that is still running. The watchers and the light objects must already
        /// exist when this is called.
        /// </summary>
        public void Release()
        {
            if (Thread_TimerMusic != null)
            {
                Thread_TimerMusic.Abort();
                ThreadStart_TimerMusic = null;
                Thread_TimerMusic = null;
            }
            if (Thread_TimerAudio != null)
            {
                Thread_TimerAudio.Abort();
                ThreadStart_TimerAudio = null;
                Thread_TimerAudio = null;
            }
            if (Thread_TimerMovie != null)
            {
                Thread_TimerMovie.Abort();
                ThreadStart_TimerMovie = null;
                Thread_TimerMovie = null;
            }
            // Stopping the watchers before the devices are released means no later registry change
            // can dispatch into setVFX or setDynamicLight once the light objects are gone.
            EventEffectDataWatcher.Stop();
            KeyboardEffectDataWatcher.Stop();
            StateBarEffectDataWatcher.Stop();
            DynamicColorDataWatcher.Stop();
            lock (initializelocker)
            {
                PhilipsHue.Release();
                nanolight.Release();
                LightDevice.Close_AllDevice();
            }
        }


        /// <summary>
        /// Dispatches one effect by vfx_id. 0xFF clears PhilipsHue and nanolight and restores the
        /// last dynamic colour on LightDevice, 0x01 turns everything black, and other ids choose an
        /// entry from the table for type 2 or type 3. In the table, PhilipsHue and nanolight run on
        /// a separate task while LightDevice runs on the caller's thread, so each case's catch only
        /// sees LightDevice failures; an exception inside a started task stays in that task.
        /// </summary>
        private void setVFX(VFXInfo _vfxinfo)
        {
            if (bGlobalOnOff == false)
                return;
          
            // Stored before the id is examined and even when no case below matches, so
            // setDynamicLight's ownership test sees the newest effect straight away.
            this._CurrentVfxInfo = _vfxinfo;
            if(_vfxinfo.vfx_id == 0xFF)
            {
                try
                {
                    // Both the clear of PhilipsHue and nanolight and the LightDevice restore run
                    // on tasks, so the 0xFF path returns at once and the catch below only covers
                    // starting those tasks.
                    Task.Factory.StartNew(() =>
                    {
                        PhilipsHue.SetClear();
                        nanolight.SetClear();
                    });
                    Task.Factory.StartNew(() =>
                    {
                        // Non-blocking gate: if setDynamicLight or another clear already holds the
                        // flag, this clear skips the colour restore instead of waiting, and the
                        // zones keep what that other update writes.
                        if (Interlocked.CompareExchange(ref _lockNZoneOtherDeviceFlag, 1, 0) == 0)
                        {
                            lock (NZoneOtherDeviceLocker)
                            {
                                try
                                {
                                    // Restores the colour of the last dynamic frame. It is black
                                    // if no frame has arrived yet, or if a 0x01 effect came after
                                    // the last frame.
                                    LightDevice.Set_Style_StaticWithOutKeyboard((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, DynamicDefaultColor.r, DynamicDefaultColor.g, DynamicDefaultColor.b);
                                }
                                catch (Exception ex)
                                {
                                    App.LogMessage.WriteErrLog(string.Format("API Error : {0}", ex.Source));
                                }
                            }
                            Interlocked.Decrement(ref _lockNZoneOtherDeviceFlag);
                        }
                        try
                        {
                            // KeyboardEffectDataWatcher_EventArrived sets IsHotKeyWorking while a
                            // per-key effect is active. While the flag is set, the keyboard keeps
                            // its per-key colours and only the other devices are cleared.
                            if (LightDevice.IsHotKeyWorking == false)
                            {
                                LightDevice.Set_LED_Static_Keyboard_Thread((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, 0, 0, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            App.LogMessage.WriteErrLog(string.Format("API Error : {0}", ex.Source));
                        }
                    });
                }
                catch (Exception)
                {                    
                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : clear."));
                }
            }
            else if (_vfxinfo.vfx_id == 0x01) //none
            {
                try
                {
                    Task.Factory.StartNew(() =>
                    {
                        // Fades PhilipsHue and nanolight to black on a task, while LightDevice is
                        // switched off on the calling thread.
                        PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(0, 0, 0), 0, 5, 0, 0, 1);
                        nanolight.SetColor(new API_Nanoleaf.RGBColor(0, 0, 0), 0, 5, 0, 0, 1);
                    });
                    LightDevice.Set_Style_Off();
                    // Because the stored colour goes back to black, a later 0xFF clear restores
                    // black until the next dynamic frame arrives.
                    this.DynamicDefaultColor.r = 0;
                    this.DynamicDefaultColor.g = 0;
                    this.DynamicDefaultColor.b = 0;
                }
                catch (Exception)
                {
                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : none (black)."));
                }
            }      
            else //ACOD
            {               
                // current_profile indexes three parallel lists. The effect runs only if colors,
                // colors_ambilight and profiles all hold that index; otherwise the call just
                // records the effect. Example: current_profile 2 needs at least three entries in
                // each list.
                int iProfileIndex = _vfxinfo.current_profile;
                if (_vfxinfo.colors.Count > iProfileIndex && _vfxinfo.colors_ambilight.Count > iProfileIndex && _vfxinfo.profiles.Count > iProfileIndex) 
                {
                    // Types 2 and 3 share most device calls but number their effects
                    // independently. Any other type, or an id missing from its switch, leaves the
                    // lights as they are.
                    if (_vfxinfo.type == 2) //ACOD VFX.
                    {
                        switch (_vfxinfo.vfx_id)
                        {
                            // Breath effects need three ambilight colours (Count > 2) and use the
                            // first three. With fewer colours, PhilipsHue and nanolight are
                            // skipped, while LightDevice still runs from the first device colour
                            // and the profile.
                            case 0x02: //Login,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        // The task captures _vfxinfo and iProfileIndex, so it
                                        // reads this event's data even if a newer effect replaces
                                        // _CurrentVfxInfo before the task runs.
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });

                                    // The LightDevice style takes the first device colour and the
                                    // profile at the same index. An empty colour list skips the
                                    // style without affecting PhilipsHue or nanolight.
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_AnimusLogin(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Same calls and arguments as 0x02: the same three-colour breath on
                            // PhilipsHue and nanolight and Set_Style_AnimusLogin on LightDevice.
                            case 0x03: //Teleport,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_AnimusLogin(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Needs two ambilight colours: PhilipsHue runs SetDoubleFlash and
                            // nanolight runs SetWaveEx with the first two. LightDevice gets
                            // Set_Style_LevelUp with the first device colour and the profile.
                            case 0x04: //Level up,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 1, 13, 0, 0, 1);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 4, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_LevelUp(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Passes the first ambilight colour twice to SetDoubleFlash on both
                            // devices, so one colour is enough here (Count > 0).
                            case 0x05: //Low HP alert,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 0)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 5, 5, 0, 1, 10);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 5, 5, 0, 1, 10);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_LowHP(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Scales the first colour by percentage. Up to 50, every channel rises
                            // linearly: (200,100,50) at 25 gives (100,50,25). Above 50, red stays
                            // full while green and blue scale by 100 minus percentage: at 75 it
                            // gives (200,50,25) and at 100 (200,0,0). A percentage of 0 or below
                            // leaves black. Convert.ToByte rounds each result, and above 100 the
                            // factor turns negative and ToByte throws.
                            case 0x06: //Health regen,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 0)
                                        {
                                            byte r = 0;
                                            byte g = 0;
                                            byte b = 0;
                                            if (_vfxinfo.percentage > 0 && _vfxinfo.percentage <= 50)
                                            {
                                                r = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].r / 50.0 * _vfxinfo.percentage);
                                                g = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].g / 50.0 * _vfxinfo.percentage);
                                                b = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].b / 50.0 * _vfxinfo.percentage);
                                            }
                                            else if (_vfxinfo.percentage > 50)
                                            {
                                                r = _vfxinfo.colors_ambilight[iProfileIndex][0].r;
                                                g = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].g / 50.0 * (100 - _vfxinfo.percentage));
                                                b = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].b / 50.0 * (100 - _vfxinfo.percentage));
                                            }
                                            PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(r, g, b), 0, 1, 0, 1, 1);
                                            nanolight.SetColor(new API_Nanoleaf.RGBColor(r, g, b), 0, 1, 0, 1, 1);
                                        }
                                    });
                                    // Applies the same scaling to the device colour and writes the
                                    // result as one static colour to every LightDevice zone. Here
                                    // a conversion failure reaches the catch and is logged with
                                    // the description.
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0)
                                    {
                                        byte r = 0;
                                        byte g = 0;
                                        byte b = 0;
                                        if (_vfxinfo.percentage > 0 && _vfxinfo.percentage <= 50)
                                        {
                                            r = Convert.ToByte(_vfxinfo.colors[iProfileIndex][0].r / 50.0 * _vfxinfo.percentage);
                                            g = Convert.ToByte(_vfxinfo.colors[iProfileIndex][0].g / 50.0 * _vfxinfo.percentage);
                                            b = Convert.ToByte(_vfxinfo.colors[iProfileIndex][0].b / 50.0 * _vfxinfo.percentage);
                                        }
                                        else if (_vfxinfo.percentage > 50)
                                        {
                                            r = _vfxinfo.colors[iProfileIndex][0].r;
                                            g = Convert.ToByte(_vfxinfo.colors[iProfileIndex][0].g / 50.0 * (100 - _vfxinfo.percentage));
                                            b = Convert.ToByte(_vfxinfo.colors[iProfileIndex][0].b / 50.0 * (100 - _vfxinfo.percentage));
                                        }
                                        // Unlike most table entries, this one ignores profiles and
                                        // uses Set_Style_Static, so the result stays until another
                                        // effect or a dynamic frame replaces it.
                                        LightDevice.Set_Style_Static((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, r, g, b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // A two-colour double flash on both light objects; the LightDevice
                            // style Set_Style_sta_high_lv_npc is reused by type 3 id 0x11.
                            case 0x08: //Slow High LV NPC attack,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_sta_high_lv_npc(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // PhilipsHue alternates the first two ambilight colours while
                            // nanolight gets the first colour twice. Both still need two colours,
                            // because the Count > 1 check is shared.
                            case 0x09: //Headshot,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 3, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_HeadShot(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // 0x0A, 0x0B and 0x0C are identical: a three-colour breath on
                            // PhilipsHue and nanolight, and a plain Set_Style_Breath of the first
                            // device colour on every LightDevice zone. The profile is not passed
                            // to the device in these cases.
                            case 0x0A: //Skill cast,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0)
                                    {
                                        LightDevice.Set_Style_Breath((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, _vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Identical to 0x0A, but kept as its own case, so editing one of the
                            // three skill cases leaves the others as they are.
                            case 0x0B: //Damage skill cast,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0)
                                    {
                                        LightDevice.Set_Style_Breath((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, _vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x0C: //Shield skill cast,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0)
                                    {
                                        LightDevice.Set_Style_Breath((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, _vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Single-colour double flash that uses the first ambilight colour on
                            // both sides (Count > 0). The class effects 0x0E to 0x10 use the same
                            // timing but need two colours.
                            case 0x0D: //Hunter,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 0)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_hunter(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // 0x0E, 0x0F and 0x10 share one two-colour flash pattern and differ
                            // only in the LightDevice style: warrior, assassin and health.
                            case 0x0E: //Warrior,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_warrior(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x0F: //Assassin,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_assassin(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x10: //Healer,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_health(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // 0x11 and 0x12 are identical: a two-colour double flash and
                            // Set_Style_cast_loot on LightDevice.
                            case 0x11: //Looting Item,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_cast_loot(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x12: //Get Gold,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_cast_loot(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Uses the flash with its two timing arguments in the opposite order
                            // to 0x11 (12, 3 instead of 3, 12) and reuses Set_Style_LevelUp for
                            // LightDevice. Type 3 id 0x0F repeats this combination.
                            case 0x13: //Etc col.,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 12, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 12, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_LevelUp(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // PhilipsHue flashes only the first colour while nanolight runs
                            // SetWaveEx with the first two, so the guard still requires two
                            // ambilight colours. Type 3 id 0x10 repeats these calls.
                            case 0x14: //Pulse,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], 0, 13, 1, 0, 1);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 6, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_AnimusPulse(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Scales the first ambilight colour linearly by percentage out of 100
                            // for PhilipsHue and nanolight; for example, (255,128,0) at 40 gives
                            // (102,51,0). LightDevice receives the raw percentage with the
                            // unscaled colour. A percentage above 100 can push a channel past 255,
                            // and Convert.ToByte then throws.
                            case 0x15: //Circle,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 0)
                                        {
                                            byte r = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].r / 100.0 * _vfxinfo.percentage);
                                            byte g = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].g / 100.0 * _vfxinfo.percentage);
                                            byte b = Convert.ToByte(_vfxinfo.colors_ambilight[iProfileIndex][0].b / 100.0 * _vfxinfo.percentage);
                                            PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(r, g, b), 0, 1, 0, 1, 1);
                                            nanolight.SetColor(new API_Nanoleaf.RGBColor(r, g, b), 0, 1, 0, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        // Convert.ToByte(percentage) throws for values below 0 or
                                        // above 255; that exception is caught and logged here,
                                        // while the ambilight task handles its own values.
                                        LightDevice.Set_Style_Circle((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, Convert.ToByte(_vfxinfo.percentage), _vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Two-colour double flash with Set_Style_Assassination, the same pair
                            // that type 3 id 0x0A uses.
                            case 0x16: //Assassination,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Assassination(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Two-colour double flash with Set_Style_atk_parry. Type 3 id 0x06
                            // uses the same style with 1 instead of 0 as the seventh flash
                            // argument.
                            case 0x17: //Atk-Parry,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_atk_parry(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // 0x18, 0x19 and 0x1A share the three-colour breath of 0x02 and differ
                            // only in the LightDevice style: burn, poison and low oxygen.
                            case 0x18: //Burn,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Burn(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x19: //Poison,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Poison(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x1A: //De-Buff-Low Oxygen,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_debuff_low_oxygen(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // PhilipsHue flashes the first colour while nanolight runs SetWaveEx
                            // with the first two. Type 3 id 0x04 uses exactly these calls and the
                            // same LightDevice style.
                            case 0x1B: //De-Buff-Death,
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], 0, 13, 1, 1, 5);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 4, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_debuff_death(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("ACOD VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                        }//end of - switch (_vfxinfo.vfx_id)
                    }
                    else if (_vfxinfo.type == 3)//td 2
                    {
                        // Type 3 ids are numbered independently of the type 2 table, so the same
                        // id can select a different effect. For example, 0x02 here runs the
                        // level-up calls, not the login calls.
                        switch (_vfxinfo.vfx_id)
                        {
                            // Matches type 2 id 0x04 except that the seventh SetDoubleFlash
                            // argument is 1 instead of 0.
                            case 0x02://LevelUp
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 1, 13, 0, 1, 1);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 4, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_LevelUp(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Same calls and arguments as the type 2 teleport.
                            case 0x03://Teleport
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_AnimusLogin(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x04://Player Death
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], 0, 13, 1, 1, 5);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 4, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_debuff_death(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x05://Low Oxygenation
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_debuff_low_oxygen(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Like type 2 id 0x17, but with 1 as the seventh SetDoubleFlash
                            // argument.
                            case 0x06://Attack-Parry
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 1, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_atk_parry(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x07://Burn
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Burn(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Same flash and LightDevice style as type 2 id 0x0E.
                            case 0x08://Warrior
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_warrior(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x09://Poison
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 2, 15, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Poison(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x0A://Assassin
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_Assassination(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Same as the type 2 looting entries: a two-colour double flash and
                            // Set_Style_cast_loot.
                            case 0x0B://Looting
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 12, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_cast_loot(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            case 0x0C://Hunter
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 0)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][0], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_hunter(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Unlike the type 2 gold entry, this one uses the class-style flash
                            // timing and Set_Style_basic_assassin on LightDevice.
                            case 0x0D://Get Gold
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_assassin(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // A three-colour breath plus a plain Set_Style_Breath on every zone,
                            // as in the type 2 skill casts. The profile is not passed.
                            case 0x0E://Personal col.
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 2)
                                        {
                                            PhilipsHue.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                            nanolight.SetBreath(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], _vfxinfo.colors_ambilight[iProfileIndex][2], 0, 0, 26, 1, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0)
                                    {
                                        LightDevice.Set_Style_Breath((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, _vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Matches type 2 id 0x13: the reversed flash timing and
                            // Set_Style_LevelUp.
                            case 0x0F://Pulse
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 12, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 12, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_LevelUp(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Matches type 2 id 0x14: a single-colour flash on PhilipsHue,
                            // SetWaveEx on nanolight and Set_Style_AnimusPulse on LightDevice.
                            case 0x10://Blow up
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], 0, 13, 1, 0, 1);
                                            nanolight.SetWaveEx(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 15, 6, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_AnimusPulse(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Reuses the flash of type 2 id 0x08 together with
                            // Set_Style_sta_high_lv_npc.
                            case 0x11://Injury
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 3, 0, 0, 1);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_sta_high_lv_npc(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                            // Unlike type 2 id 0x06, no percentage scaling happens here: it is the
                            // two-colour class flash with Set_Style_basic_health.
                            case 0x12://Health recover
                                try
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        if (_vfxinfo.colors_ambilight[iProfileIndex].Count > 1)
                                        {
                                            PhilipsHue.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                            nanolight.SetDoubleFlash(_vfxinfo.colors_ambilight[iProfileIndex][0], _vfxinfo.colors_ambilight[iProfileIndex][1], 0, 3, 5, 0, 1, 5);
                                        }
                                    });
                                    if (_vfxinfo.colors[iProfileIndex].Count > 0 && _vfxinfo.profiles.Count > 0)
                                    {
                                        LightDevice.Set_Style_basic_health(_vfxinfo.colors[iProfileIndex][0].r, _vfxinfo.colors[iProfileIndex][0].g, _vfxinfo.colors[iProfileIndex][0].b, _vfxinfo.profiles[iProfileIndex]);
                                    }
                                }
                                catch
                                {
                                    App.LogMessage.WriteErrLog(string.Format("TD2 VFX : {0}.", _vfxinfo.vfx_description));
                                }
                                break;
                        }//end of - switch (_vfxinfo.vfx_id)
                    }
                }
            }                        
        }

        /// <summary>
        /// Applies one dynamic colour frame. The whole array goes to nanolight and PhilipsHue with
        /// byte 2 as the second argument, bytes 5 to 7 become the fallback colour, and LightDevice
        /// follows only while no effect owns it. Byte 8 counts the three-byte entries that follow
        /// the 9-byte header, so a frame must hold at least 9 + 3 × count bytes; with count 13 that
        /// is 48.
        /// </summary>
        public void setDynamicLight(byte[] data)
        {
            if (bGlobalOnOff == false)
                return;
            // Arrays of 9 bytes or fewer are ignored, and this check also makes sure data[8]
            // exists before it is read.
            if (data.Count() > 9)
            {
                // Example: a count of 2 needs 15 bytes, so a 12-byte frame returns here without
                // touching any light or the fallback colour.
                if (data.Count() < data[8] * 3 + 9)
                {
                    return;
                }
                nanolight.setDynamicLight(data, Convert.ToInt32(data[2]));
                PhilipsHue.setDynamicLight(data, Convert.ToInt32(data[2]));
                this.DynamicDefaultColor.r = data[5];
                this.DynamicDefaultColor.g = data[6];
                this.DynamicDefaultColor.b = data[7];
                // Only the ids 0x00, 0x01 and 0xFF let frames drive LightDevice. During any other
                // effect only PhilipsHue and nanolight follow the frame, and the stored colour is
                // used when a later 0xFF clear arrives.
                if (this._CurrentVfxInfo.vfx_id == 0x00 || this._CurrentVfxInfo.vfx_id == 0x01 || this._CurrentVfxInfo.vfx_id == 0xFF)
                {
                    Task.Factory.StartNew((_data) =>
                    {
                        // Frames that arrive while the flag is held are dropped, not queued. The
                        // 500 ms sleep runs before the flag is released, so LightDevice takes at
                        // most about two frames per second, while PhilipsHue and nanolight above
                        // still get every frame.
                        if (Interlocked.CompareExchange(ref _lockNZoneOtherDeviceFlag, 1, 0) == 0)
                        {
                            lock (NZoneOtherDeviceLocker)
                            {
                                try
                                {
                                    // Reads the captured data array of this call, so each task
                                    // writes its own frame's colour. Device errors here are
                                    // swallowed without logging.
                                    LightDevice.Set_Style_StaticWithOutKeyboard((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, data[5], data[6], data[7]);
                                }
                                catch (Exception)
                                {
                                }
                                System.Threading.Thread.Sleep(500);
                            }
                            Interlocked.Decrement(ref _lockNZoneOtherDeviceFlag);
                        }

                    }, data);
                }
            }
        }

        /// <summary>
        /// Reads the value, empties it, and only then parses it. Emptying the value fires this
        /// watcher again; that second event finds an empty string and returns, which is why the
        /// empty check is needed.
        /// </summary>
        private void EventEffectDataWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string retVal = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "EventEffectData", ""));
            if (retVal != "")
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "EventEffectData", "");

                try
                {
                    // Bad JSON, or an exception from the synchronous part of setVFX, is swallowed,
                    // so a malformed event changes nothing.
                    VFXInfo vfxinfo = JavaScriptDeserialize<VFXInfo>(retVal);
                    if (vfxinfo != null)
                    {
                        setVFX(vfxinfo);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A non-empty keycolors list switches the keyboard to per-key mode and applies the colours
        /// on a task under hotkeylocker. An empty list only clears IsHotKeyWorking, which lets the
        /// next 0xFF clear blank the keyboard again; it writes no colours itself.
        /// </summary>
        private void KeyboardEffectDataWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string retVal = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "KeyboardEffectData", ""));
            if (retVal != "")
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "KeyboardEffectData", "");
                try
                {
                    Task task = null;
                    // A payload without a keycolors list fails at the Count check, and the outer
                    // catch swallows that exception.
                    KeyboardLED hotkey = JavaScriptDeserialize<KeyboardLED>(retVal);
                    if (hotkey.keycolors.Count > 0)
                    {
                        task = Task.Factory.StartNew(() =>
                        {
                            lock (hotkeylocker)
                            {
                                try
                                {
                                    if (LightDevice.IsHotKeyWorking == false)
                                    {
                                        LightDevice.IsHotKeyWorking = true;
                                    }
                                    // The whole per-key list is applied in one call for every
                                    // supported device; errors inside the task are swallowed.
                                    LightDevice.Set_Color_PerKeyRGB((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, hotkey.keycolors);
                                }
                                catch
                                {

                                }
                            }
                        });
                    }
                    else
                    {
                        if (LightDevice.IsHotKeyWorking == true)
                        {
                            LightDevice.IsHotKeyWorking = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same pattern for the state bar: enable set to true raises IsHpBarWorking and sends the
        /// base64-decoded data to Set_Color_HpBarRGB under statebarlocker. enable set to false only
        /// clears the flag and leaves the bar's last colours in place.
        /// </summary>
        private void StateBarEffectDataWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            string retVal = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "StateBarEffectData", ""));
            if (retVal != "")
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "StateBarEffectData", "");

                try
                {
                    Task task = null;
                    OptixMonitorLED optixMonitorLed = JavaScriptDeserialize<OptixMonitorLED>(retVal);
                    if (optixMonitorLed.enable == true)
                    {
                        task = Task.Factory.StartNew(() =>
                        {
                            lock (statebarlocker)
                            {
                                try
                                {
                                    if (LightDevice.IsHpBarWorking == false)
                                    {
                                        LightDevice.IsHpBarWorking = true;
                                    }
                                    // Invalid base64 makes Convert.FromBase64String throw inside
                                    // the task, where the empty catch swallows it and no colours
                                    // are written.
                                    LightDevice.Set_Color_HpBarRGB((int)MysticLight_AllDevice.Device.AllDevice.Enum_SupportDevices.All_Device, Convert.FromBase64String(optixMonitorLed.data));
                                }
                                catch
                                {

                                }
                            }
                        });
                    }
                    else
                    {
                        if (LightDevice.IsHpBarWorking == true)
                        {
                            LightDevice.IsHpBarWorking = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The value was created as binary in the constructor, so it is cast straight to byte[].
        /// Resetting it to an empty array fires this handler again, and that event stops at the
        /// Count check.
        /// </summary>
        private void DynamicColorDataWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            byte[] data = (byte[])Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "DynamicEffectData", "");
            if (data.Count() > 0)
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + @"SDKv2\DataTransformation", "DynamicEffectData", new byte[0]);
                setDynamicLight(data);
            }
        }

        /// <summary>
        /// Creates a new JavaScriptSerializer on every call. It maps JSON property names onto
        /// public members of T, throws on malformed input, and enforces the serializer's default
        /// maximum JSON length.
        /// </summary>
        public T JavaScriptDeserialize<T>(string jsonString)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return serializer.Deserialize<T>(jsonString);
        }

        /// <summary>
        /// Produces the JSON strings that are saved under Ambi_HueInfos and Ambi_NanoleafInfos,
        /// which the startup task reads back through JavaScriptDeserialize.
        /// </summary>
        public string JavaScriptSerialize<T>(T t)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return serializer.Serialize(t);
        }



        /// <summary>
        /// Read and replaced by the music thread. An outside setter can choose another endpoint,
        /// and the thread falls back to the default render endpoint once the value becomes null.
        /// </summary>
        public MMDevice SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                _selectedDevice = value;
            }
        }
        
        /// <summary>
        /// Samples the endpoint every 30 ms. With no endpoint, it takes the default multimedia
        /// render device if at least one render endpoint is active. While unmuted, it stores the
        /// master, left and right peaks scaled to 0–100; while muted, it sets all three to 0. After
        /// 100 consecutive zero master readings, about three seconds, it drops the endpoint so that
        /// a changed default device is picked up. Any exception ends the loop and the thread
        /// silently.
        /// </summary>
        private void TimerObtainMusicValumn()
        {
            try
            {
                MMDeviceEnumerator DevEnum = new MMDeviceEnumerator();
                while (true)
                {
                    if (SelectedDevice == null)
                    {
                        // A new enumerator is made on every retry, so a device plugged in after
                        // startup is found on the next 30 ms pass.
                        DevEnum = new MMDeviceEnumerator();
                        if (DevEnum.EnumerateAudioEndPoints(EDataFlow.eRender, EDeviceState.DEVICE_STATE_ACTIVE).Count > 0)
                            SelectedDevice = DevEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                    }
                    else
                    {
                        if (SelectedDevice.AudioEndpointVolume.Mute == false)
                        {
                            // MasterPeakValue is a fraction from 0 to 1, so 0.456 gives 45.6,
                            // which Convert.ToInt32 rounds to 46. The left and right readings take
                            // channels 0 and 1.
                            iMusicVolume = Convert.ToInt32(SelectedDevice.AudioMeterInformation.MasterPeakValue * 100);
                            iMusicVolumeL = Convert.ToInt32(SelectedDevice.AudioMeterInformation.PeakValues[0] * 100);
                            iMusicVolumeR = Convert.ToInt32(SelectedDevice.AudioMeterInformation.PeakValues[1] * 100);
                            if (iMusicVolume == 0)
                                iMusicVolumeCount++;
                            else
                                iMusicVolumeCount = 0;
                            // The count only grows on unmuted samples with a zero master level;
                            // muting leaves it unchanged, so a muted device is never dropped this
                            // way.
                            if (iMusicVolumeCount > 99)
                            {
                                iMusicVolumeCount = 0;
                                SelectedDevice = null;
                            }
                        }
                        else
                        {
                            iMusicVolume = 0;
                            iMusicVolumeL = 0;
                            iMusicVolumeR = 0;
                        }
                    }                    
                    System.Threading.Thread.Sleep(30);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Audio scene: every 100 ms it turns the master level into a shade between black and
        /// (255,128,0) and sends that colour in every slot of a synthetic frame. Example: level 50
        /// gives r = 255·50/100 = 127 and g = 128·50/100 = 64 with integer division, while level 0
        /// gives black. The loop runs until Set9Mode, SetAmbiModeOnOff or Release aborts the
        /// thread.
        /// </summary>
        private void TimerAudio()
        {
            try
            {
                while (true)
                {
                    byte r = (byte)(255 * iMusicVolume / 100);
                    byte g = (byte)(128 * iMusicVolume / 100);
                    byte b = 0;
                    // Built to the frame layout that setDynamicLight checks: byte 8 is 13 and 13
                    // colour triples follow, 48 bytes in all, with the colour also in bytes 5 to
                    // 7. The literal 2 passed below equals byte 2.
                    byte[] FakeData = new byte[]{ 20, 98, 2, 65, 67, r, g, b, 13, r, g, b, r, g, b, r, g, b,
                        r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b };
                    PhilipsHue.setDynamicLight(FakeData, 2);
                    nanolight.setDynamicLight(FakeData, 2);                    
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Movie scene: every 100 ms it captures the primary screen into a new bitmap, takes the
        /// most frequent non-dark colour through AnalysisPixel, and sends it as a uniform frame to
        /// PhilipsHue and nanolight, disposing the bitmap and the Graphics object each round.
        /// Aborting the thread raises ThreadAbortException here; the catch logs it and the runtime
        /// rethrows it when the catch ends.
        /// </summary>
        private void TimerMovie()
        {
            try
            {
                byte r = 0;
                byte g = 0;
                byte b = 0;
                Bitmap bitmap = null;
                System.Drawing.Size s;
                Graphics g1 = null;
                while (true)
                {                    
                    // The bitmap is sized to the current primary screen bounds on every pass, so a
                    // resolution change is picked up on the next capture.
                    bitmap = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
                    s = new System.Drawing.Size(bitmap.Width, bitmap.Height);
                    g1 = Graphics.FromImage(bitmap);
                    g1.CopyFromScreen(0, 0, 0, 0, s);                    
                    AnalysisPixel(bitmap, out r, out g, out b);
                    byte[] FakeData = new byte[]{ 20, 98, 2, 65, 67, r, g, b, 13, r, g, b, r, g, b, r, g, b,
                        r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b, r, g, b };
                    PhilipsHue.setDynamicLight(FakeData, 2);
                    nanolight.setDynamicLight(FakeData, 2);                    
                    if(bitmap!=null)
                    {
                        // Both objects are disposed every round, because a new full-screen bitmap
                        // is allocated on each pass of the loop.
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    if (g1 != null)
                        g1.Dispose();
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                App.LogMessage.WriteErrLog(String.Format("TimerMovie {0}", ex.Message));
            }
        }

        /// <summary>
        /// Samples every tenth pixel along each axis, which gives 192 × 108 = 20,736 samples on a
        /// 1920 × 1080 screen. Pixels whose channels are all below 5 are skipped, and the most
        /// frequent exact colour is returned through the out parameters. If every sample was dark,
        /// the result is black. The bitmap itself is returned unchanged.
        /// </summary>
        private Bitmap AnalysisPixel(Bitmap srcBitmap, out byte _r, out byte _g, out byte _b)
        {
            int width = srcBitmap.Width;
            int height = srcBitmap.Height;
            Color pixel;
            Dictionary<Color, int> pixels = new Dictionary<Color, int>();
            for (int y = 0; y < height; y += 10)
            {
                for (int x = 0; x < width; x += 10)
                {
                    pixel = srcBitmap.GetPixel(x, y);
                    if (pixel.R < 5 && pixel.G < 5 && pixel.B < 5)
                    {
                        continue;
                    }
                    // Counts exact Color values, so shades that differ by a single unit in any
                    // channel are counted separately.
                    if (pixels.ContainsKey(pixel))
                        pixels[pixel] += 1;
                    else
                        pixels.Add(pixel, 1);
                }
            }
            var dic = from objDic in pixels orderby objDic.Value descending select objDic;
            if (dic.Count() > 0)
            {
                // After the descending sort, the first element has the highest count. Ties between
                // colours are settled by the dictionary's enumeration order.
                Color pixce = dic.ElementAt(0).Key;
                _r = pixce.R;
                _g = pixce.G;
                _b = pixce.B;
            }
            else
            {
                _r = 0;
                _g = 0;
                _b = 0;
            }
            return srcBitmap;
        }

        /// <summary>
        /// Remembers the scene in CurMode, stops any audio or movie thread, then applies the scene.
        /// Seven names call one SetBreath or SetRainbow on both PhilipsHue and nanolight, while
        /// rdbAudio and rdbMovie clear them and start TimerAudio or TimerMovie. An unknown name
        /// still stops the threads and is stored, so a later ModeOn replays it and again only stops
        /// the threads. Exceptions from the light objects are logged.
        /// </summary>
        public void Set9Mode(string strReg)
        {
            if (!String.IsNullOrEmpty(strReg))
            {
                CurMode = strReg;
                // Stopping both threads first keeps at most one frame thread running, so switching
                // from rdbMovie to rdbAudio never leaves the screen sampler feeding the lights.
                if (Thread_TimerAudio != null)
                {
                    Thread_TimerAudio.Abort();
                    ThreadStart_TimerAudio = null;
                    Thread_TimerAudio = null;
                }
                if (Thread_TimerMovie != null)
                {
                    Thread_TimerMovie.Abort();
                    ThreadStart_TimerMovie = null;
                    Thread_TimerMovie = null;
                }
                try
                {
                    switch (strReg)
                    {
                        case "rdbSky":
                            PhilipsHue.SetBreath(new API_PhilipsHue.RGBColor(225, 150, 0), new API_PhilipsHue.RGBColor(255, 192, 0), new API_PhilipsHue.RGBColor(255, 255, 255), 0, 4, 7, 1, 1);
                            nanolight.SetBreath(new API_Nanoleaf.RGBColor(225, 150, 0), new API_Nanoleaf.RGBColor(255, 192, 0), new API_Nanoleaf.RGBColor(255, 255, 255), 0, 4, 7, 1, 1);
                            break;
                        case "rdbForest":
                            PhilipsHue.SetBreath(new API_PhilipsHue.RGBColor(130, 179, 114), new API_PhilipsHue.RGBColor(191, 255, 87), new API_PhilipsHue.RGBColor(42, 84, 0), 0, 3, 10, 1, 1);
                            nanolight.SetBreath(new API_Nanoleaf.RGBColor(130, 179, 114), new API_Nanoleaf.RGBColor(191, 255, 87), new API_Nanoleaf.RGBColor(42, 84, 0), 0, 3, 10, 1, 1);
                            break;
                        // In this scene PhilipsHue and nanolight get different timing arguments;
                        // every other breath or rainbow scene passes identical arguments to both.
                        case "rdbMeteorShower":
                            PhilipsHue.SetBreath(new API_PhilipsHue.RGBColor(225, 150, 0), new API_PhilipsHue.RGBColor(255, 192, 0), new API_PhilipsHue.RGBColor(255, 255, 255), 0, 2, 15, 1, 1);
                            nanolight.SetBreath(new API_Nanoleaf.RGBColor(225, 150, 0), new API_Nanoleaf.RGBColor(255, 192, 0), new API_Nanoleaf.RGBColor(255, 255, 255), 0, 5, 8, 1, 1);
                            break;
                        case "rdbCampfire":
                            PhilipsHue.SetBreath(new API_PhilipsHue.RGBColor(255, 0, 0), new API_PhilipsHue.RGBColor(242, 101, 34), new API_PhilipsHue.RGBColor(248, 154, 43), 0, 3, 5, 1, 1);
                            nanolight.SetBreath(new API_Nanoleaf.RGBColor(255, 0, 0), new API_Nanoleaf.RGBColor(242, 101, 34), new API_Nanoleaf.RGBColor(248, 154, 43), 0, 3, 5, 1, 1);
                            break;
                        case "rdbClub":
                            PhilipsHue.SetRainbow(1, 5, 1, 1);
                            nanolight.SetRainbow(1, 5, 1, 1);
                            break;
                        case "rdbAudio":
                            PhilipsHue.SetClear();
                            nanolight.SetClear();
                            // ThreadStart_TimerAudio was set to null when the thread was stopped
                            // above, so choosing this scene creates a new delegate and a new
                            // Thread each time.
                            if (ThreadStart_TimerAudio == null)
                                this.ThreadStart_TimerAudio = new ThreadStart(this.TimerAudio);
                            this.Thread_TimerAudio = new Thread(this.ThreadStart_TimerAudio);
                            this.Thread_TimerAudio.Start();
                            break;
                        case "rdbMovie":
                            PhilipsHue.SetClear();
                            nanolight.SetClear();
                            if (ThreadStart_TimerMovie == null)
                                this.ThreadStart_TimerMovie = new ThreadStart(this.TimerMovie);
                            this.Thread_TimerMovie = new Thread(this.ThreadStart_TimerMovie);
                            this.Thread_TimerMovie.Start();
                            break;
                        case "rdbSea":
                            PhilipsHue.SetBreath(new API_PhilipsHue.RGBColor(0, 62, 168), new API_PhilipsHue.RGBColor(169, 228, 239), new API_PhilipsHue.RGBColor(55, 140, 235), 0, 3, 10, 1, 1);
                            nanolight.SetBreath(new API_Nanoleaf.RGBColor(0, 62, 168), new API_Nanoleaf.RGBColor(169, 228, 239), new API_Nanoleaf.RGBColor(55, 140, 235), 0, 3, 10, 1, 1);
                            break;
                        case "rdbRainbow":
                            PhilipsHue.SetRainbow(0, 10, 1, 1);
                            nanolight.SetRainbow(0, 10, 1, 1);
                            break;
                    }
                }
                catch (Exception err)
                {
                    App.LogMessage.WriteErrLog("Set9Mode : " + err.Message);
                }
            }
        }

        /// <summary>
        /// ModeOn replays CurMode through Set9Mode. ModeOff stops the frame threads and turns
        /// lights black: select 0 turns off both PhilipsHue and nanolight, 1 only PhilipsHue, and 2
        /// only nanolight, while any other value stops the threads but turns neither off. CurMode
        /// is kept, so a later ModeOn restores the same scene; any other name does nothing.
        /// </summary>
        public void SetAmbiModeOnOff(string strReg, int select=0)
        {
            if (!String.IsNullOrEmpty(strReg))
            {
                switch (strReg)
                {
                    case "ModeOn":
                        Set9Mode(CurMode);
                        break;
                    case "ModeOff":
                        if (Thread_TimerAudio != null)
                        {
                            Thread_TimerAudio.Abort();
                            ThreadStart_TimerAudio = null;
                            Thread_TimerAudio = null;
                        }
                        if (Thread_TimerMovie != null)
                        {
                            Thread_TimerMovie.Abort();
                            ThreadStart_TimerMovie = null;
                            Thread_TimerMovie = null;
                        }
                        try
                        {
                            if (select==0 || select==1)
                                PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(0, 0, 0), 0, 5, 0, 0, 1);
                            if (select == 0 || select == 2)
                                nanolight.SetColor(new API_Nanoleaf.RGBColor(0, 0, 0), 0, 5, 0, 0, 1);
                        }
                        catch (Exception err)
                        {
                            App.LogMessage.WriteErrLog("ModeOff : " + err.Message);
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Accepts 0 to 100 inclusive and ignores anything else. The value reaches PhilipsHue and
        /// nanolight only when the local command endpoint answers with a non-empty body.
        /// Convert.ToInt32 rounds to the nearest integer with ties to even, so 48.5 becomes 48.
        /// </summary>
        public void SetBrightness(double bright)
        {
            if (bright < 0 || bright > 100)
                return;
            string reqData = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (reqData != "")
            {
                CommandSDK command = JavaScriptDeserialize<CommandSDK>(reqData);
                PhilipsHue.SetBrightness(Convert.ToInt32(bright), "");
                nanolight.SetBrightness(Convert.ToInt32(bright), "");
            }
        }
        

        /// <summary>
        /// Registers the entry chosen by the Ambi_HueSelect registry value and reports to the local
        /// command endpoint through iphilips_connect_message. It posts 0 after success, 5 when the
        /// entry is unavailable, 3 before waiting, and 4 when the entry is still available but
        /// unregistered after the wait. On success it saves the dictionary and flashes the first
        /// light through SetDisplayHueLight(0). The caller is blocked throughout, for about 30
        /// seconds in the retry loop.
        /// </summary>
        public void bt_philips_scan_ip_Click()
        {
            int selectindex;
            string regedit;
            selectindex = Convert.ToInt32(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueSelect", ""));
            // An index at or past the end of the dictionary makes the method return without
            // posting any message.
            if (PhilipsHue.dicHueInfos.Count > selectindex)
            {
                // The first attempt succeeds when the entry can register straight away; the
                // dictionary is then saved, because registering can change the stored entry data.
                if (PhilipsHue.Register(PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.id))
                {
                    if (PhilipsHue.dicHueInfos.Count > 0)
                    {
                        regedit = "";
                        regedit = JavaScriptSerialize<Dictionary<string, HueInfo>>(PhilipsHue.dicHueInfos);
                        Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                    }
                    System.Threading.Thread.Sleep(1000);
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":0}");
                    System.Threading.Thread.Sleep(1000);
                    SetDisplayHueLight(0);
                }
                else
                {
                    if (!PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.available)
                    {
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":5}");
                    }
                    else
                    {
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":3}");
                        int i = 0;
                        // Retries Register once per second, at most 30 times, while the entry
                        // stays available. Register is called once more after the loop, so a
                        // success on the last attempt is still acted on.
                        do
                        {
                            i++;
                            System.Threading.Thread.Sleep(1000);
                        } while ((PhilipsHue.Register(PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.id) == false && PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.available == true) && i < 30);
                        if (PhilipsHue.Register(PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.id))
                        {
                            if (PhilipsHue.dicHueInfos.Count > 0)
                            {
                                regedit = "";
                                regedit = JavaScriptSerialize<Dictionary<string, HueInfo>>(PhilipsHue.dicHueInfos);
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                            }
                            System.Threading.Thread.Sleep(1000);
                            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":0}");
                            System.Threading.Thread.Sleep(1000);
                            SetDisplayHueLight(0);
                        }
                        else
                        {
                            // The entry's available flag is read again after the wait, so an entry
                            // that became unavailable during the retries reports 5 rather than 4.
                            if (PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.available)
                            {
                                System.Threading.Thread.Sleep(1000);
                                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":4}");
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(1000);
                                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_connect_message\":5}");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restarts discovery. Setting the cancel flag and taking HueLocker with an empty body
        /// waits until an earlier polling task finishes its current second and exits. A new task
        /// then polls for up to 30 seconds, writing the whole dictionary to Ambi_HueInfos as JSON
        /// each second, or an empty string while none is known. It stops early once
        /// PhilipsHue.bCancelDiscover or a newer call sets a cancel flag.
        /// </summary>
        public void hue_Discover()
        {
            bCancelHueDiscover = true;
            lock (HueLocker)
            {
                
            }
            PhilipsHue.Discover();
            Task.Factory.StartNew(() =>
            {
                lock (HueLocker)
                {
                    try
                    { 
                        // Reset only once this task holds the lock, which is after any earlier
                        // polling task has released it.
                        bCancelHueDiscover = false;
                        int i = 0;
                        do
                        {
                            i++;
                            System.Threading.Thread.Sleep(1000);
                            string regedit;
                            if (PhilipsHue.dicHueInfos.Count > 0)
                            {
                                regedit = "";
                                regedit = JavaScriptSerialize<Dictionary<string, HueInfo>>(PhilipsHue.dicHueInfos);
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                            }
                            else
                            {
                                // Writing an empty string while nothing has been found means a
                                // later startup skips deserialisation and starts with no saved
                                // devices.
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", "", Microsoft.Win32.RegistryValueKind.String);
                            }
                        } while (i < 30 && PhilipsHue.bCancelDiscover == false && bCancelHueDiscover==false);
                    }
                    catch
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Refreshes the lights of every entry whose connection flag is set, waits a second, and
        /// reapplies CurMode when the saved imode_select is above 1, which in the startup mapping
        /// covers the scene modes 2 to 10. Nothing happens when the command endpoint returns an
        /// empty body.
        /// </summary>
        public void ReConnectHue()
        {
            string reqData = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (reqData != "")
            {
                CommandSDK command = JavaScriptDeserialize<CommandSDK>(reqData);
                for (int j = 0; j < PhilipsHue.dicHueInfos.Count; j++)
                {
                    if (PhilipsHue.dicHueInfos.ElementAt(j).Value.connection)
                        PhilipsHue.UpdateAllLights(PhilipsHue.dicHueInfos.ElementAt(j).Value.id);
                }
                System.Threading.Thread.Sleep(1000);
                if (command.imode_select > 1)
                    Set9Mode(CurMode);
            }
        }

        /// <summary>
        /// Same registration flow as bt_philips_scan_ip_Click, using Ambi_NanoleafSelect and
        /// inanoleaf_connect_message. After a success it posts 0 without the second wait and
        /// without a light flash.
        /// </summary>
        public void bt_nanoleaf_scan_ip_Click()
        {
            int selectindex;
            string regedit;
            selectindex = Convert.ToInt32(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafSelect", ""));
            if (nanolight.dicNanoleafInfos.Count > selectindex)
            {
                if (nanolight.Register(nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.id))
                {
                    if (nanolight.dicNanoleafInfos.Count > 0)
                    {
                        regedit = "";
                        regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                        Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                    }
                    System.Threading.Thread.Sleep(1000);
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":0}");
                }
                else
                {
                    if (!nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.available)
                    {
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":5}");
                    }
                    else
                    {
                        WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":3}");
                        int i = 0;
                        do
                        {
                            i++;
                            // Up to 30 one-second retries while the entry remains available; as in
                            // the PhilipsHue flow, Register is tried once more after the loop.
                            System.Threading.Thread.Sleep(1000);
                        } while (nanolight.Register(nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.id) == false && nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.available == true && i < 30);
                        if (nanolight.Register(nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.id))
                        {
                            if (nanolight.dicNanoleafInfos.Count > 0)
                            {
                                regedit = "";
                                regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                            }
                            System.Threading.Thread.Sleep(1000);
                            WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":0}");
                        }
                        else
                        {
                            if (nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.available)
                            {
                                System.Threading.Thread.Sleep(1000);
                                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":4}");
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(1000);
                                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"inanoleaf_connect_message\":5}");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same restart-and-poll scheme as hue_Discover, using NanoLocker and bCancelNanoDiscover
        /// and saving to Ambi_NanoleafInfos.
        /// </summary>
        public void nanoleaf_Discover()
        {
            bCancelNanoDiscover = true;
            lock (NanoLocker)
            {                
            }
            nanolight.Discover();
            Task.Factory.StartNew(() =>
            {                
                lock (NanoLocker)
                {                    
                    try
                    {
                        bCancelNanoDiscover = false;
                        int i = 0;
                        do
                        {
                            i++;
                            System.Threading.Thread.Sleep(1000);
                            string regedit;
                            if (nanolight.dicNanoleafInfos.Count > 0)
                            {
                                regedit = "";
                                regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                            }
                            else
                            {
                                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", "", Microsoft.Win32.RegistryValueKind.String);
                            }
                        } while (i < 30 && nanolight.bCancelDiscover == false && bCancelNanoDiscover==false);
                    }
                    catch
                    {
                    }
                }
            });
        }


        /// <summary>
        /// Takes the entry index from inanoleaf_select in the command endpoint's reply. An empty
        /// reply leaves -1, and an index outside the dictionary also changes nothing. The degree is
        /// passed on unchanged, and the updated dictionary is saved.
        /// </summary>
        public void SetNanoDegree(int degree)
        {
            int selectindex = -1;
            string reqData = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (reqData != "")
            {
                CommandSDK command = JavaScriptDeserialize<CommandSDK>(reqData);
                selectindex = command.inanoleaf_select;
            }
            if (selectindex > -1 && selectindex < nanolight.dicNanoleafInfos.Count)
            {
                nanolight.SetDegrees(nanolight.dicNanoleafInfos.ElementAt(selectindex).Value.id, degree);
                if (nanolight.dicNanoleafInfos.Count > 0)
                {
                    string regedit = "";
                    regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Shows which light is being configured. All PhilipsHue lights go black; after 100 ms the
        /// 1-based position HueIndex + 1 is posted as iphilips_select_index, and an orange flash is
        /// sent with lights_index[HueIndex] + 1 of the selected entry. Example: HueIndex 0 with
        /// lights_index[0] = 3 posts 1 and passes 4 to SetFlash.
        /// </summary>
        public void SetDisplayHueLight(int HueIndex)
        {
            int selectindex = -1;
            string reqData = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (reqData != "")
            {
                CommandSDK command = JavaScriptDeserialize<CommandSDK>(reqData);
                selectindex = command.ihue_select;
            }
            if (selectindex > -1 && selectindex < PhilipsHue.dicHueInfos.Count && HueIndex < PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.lights_index.Count)
            {
                // Blacking out every light first leaves only the flashed light lit.
                PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(0, 0, 0), 0, 1, 0, 0, 1);
                System.Threading.Thread.Sleep(100);
                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_select_index\":" + (HueIndex + 1).ToString() + "}");
                PhilipsHue.SetFlash(new API_PhilipsHue.RGBColor(255, 128, 0), PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.lights_index[HueIndex] + 1, 10, 0, 1, 5);
            }
        }

        /// <summary>
        /// Stores the side of one light (0 for left, 1 for right) and moves to the next light. With
        /// num_lights 3, HueIndex 0 and 1 go on to positions 1 and 2 through SetDisplayHueLight,
        /// while HueIndex 2 ends the sequence by turning all lights black and posting index 0. The
        /// dictionary is then saved.
        /// </summary>
        public void SetHueLightLR(int HueIndex, bool IsLeft)
        {
            int selectindex = -1;
            string reqData = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
            if (reqData != "")
            {
                CommandSDK command = JavaScriptDeserialize<CommandSDK>(reqData);
                selectindex = command.ihue_select;
            }
            if (selectindex > -1 && selectindex < PhilipsHue.dicHueInfos.Count)
            {
                PhilipsHue.setLeftRightSide(PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.id, HueIndex, IsLeft ? 0 : 1);
                if (HueIndex >= PhilipsHue.dicHueInfos.ElementAt(selectindex).Value.num_lights - 1)
                {
                    PhilipsHue.SetColor(new API_PhilipsHue.RGBColor(0, 0, 0), 0, 5, 0, 0, 1);
                    WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"iphilips_select_index\":0}");
                }
                else
                {
                    SetDisplayHueLight(HueIndex + 1);
                }
                if (PhilipsHue.dicHueInfos.Count > 0)
                {
                    string regedit = "";
                    regedit = JavaScriptSerialize<Dictionary<string, HueInfo>>(PhilipsHue.dicHueInfos);
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Removes the entry at this position by its id and rewrites Ambi_NanoleafInfos. When the
        /// last entry is gone it stores an empty string, which the startup task treats as no saved
        /// devices.
        /// </summary>
        public void SetRemoveNanoInfo(int index)
        {
            if(index< nanolight.dicNanoleafInfos.Count)
            {
                nanolight.RemoveInfos(nanolight.dicNanoleafInfos.ElementAt(index).Value.id);
                if (nanolight.dicNanoleafInfos.Count > 0)
                {
                    string regedit = "";
                    regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                }
                else
                {
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", "", Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Same as SetRemoveNanoInfo, but for the PhilipsHue dictionary and Ambi_HueInfos.
        /// </summary>
        public void SetRemoveHueInfo(int index)
        {
            if (index < PhilipsHue.dicHueInfos.Count)
            {
                PhilipsHue.RemoveInfos(PhilipsHue.dicHueInfos.ElementAt(index).Value.id);
                if (PhilipsHue.dicHueInfos.Count > 0)
                {
                    string regedit = "";
                    regedit = JavaScriptSerialize<Dictionary<string, HueInfo>>(PhilipsHue.dicHueInfos);
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                }
                else
                {
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_HueInfos", "", Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Parses a NanoleafInfo JSON object and applies only its id, x_offset and y_offset. Input
        /// that cannot be parsed leaves info null and changes nothing; otherwise the whole
        /// dictionary is saved afterwards.
        /// </summary>
        public void SetControllerOffset(string str)
        {
            NanoleafInfo info = null;
            try
            {
                 info = JavaScriptDeserialize<NanoleafInfo>(str);
            }
            catch
            { 
            }
            if (info != null)
            {
                nanolight.setControllerOffset(info.id, info.x_offset, info.y_offset);
                if (nanolight.dicNanoleafInfos.Count > 0)
                {
                    string regedit = "";
                    regedit = JavaScriptSerialize<Dictionary<string, NanoleafInfo>>(nanolight.dicNanoleafInfos);
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + OS64A + @"PELRAVEL\" + project_pathA + "LED", "Ambi_NanoleafInfos", regedit, Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }
    }
}
